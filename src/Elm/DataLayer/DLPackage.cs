/*
 * Serializable DLType subclass whose constructors only pass an id and name to DLType.
 */
using System;

namespace Elm.DataLayer
{
    [Serializable]
    public class DLPackage : DLType
    {
        /// <summary>
        /// Passes id 0 to DLType.
        /// </summary>
        public DLPackage(string name) : base(0, name) { }

        public DLPackage(int id, string name) : base(id, name) { }
    }
}
