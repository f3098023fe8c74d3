using System;

namespace Elm.DataLayer
{
    /// <summary>
    /// Enum that are simlar to operationType in DLOperation,
    /// but miht be slightly different.  This is used by the 
    /// objects to determine what operation should modify
    /// the object.  This is a bit simpler that using an
    /// operation, because with larger objects, there might be
    /// many changed within objecs.
    /// </summary>
    public enum DLStatus
    {
        /// <summary>
        /// DLCurrent means in sync with the database; the save methods set it after they write.
        /// New, NEW and Added are other names for DLNew, and DIRTY for DLUpdated.
        /// </summary>
        DLNew,DLUpdated,DLDelete,DLCurrent,
        New = DLNew, NEW = DLNew, Added = DLNew, DIRTY = DLUpdated
    }
}
