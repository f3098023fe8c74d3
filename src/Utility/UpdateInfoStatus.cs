namespace Utility
{
    /// <summary>
    /// State of a NetUpdate request: Pending until the answer is read, then Complete, or Failed
    /// when there was no usable answer.
    /// </summary>
    public enum UpdateInfoStatus
    {
        Pending,
        Complete,
        Failed
    }
}
