/*
 * Started with an UpTransactionInfo, it reports progress by event and through the PercentComplete
 * and IsComplete queries.
 */
using System;

namespace Payment
{
    public interface IAlbumPacker 
    {
        event EventHandler Progress;

        void Start(UpTransactionInfo info);
        int PercentComplete();
        bool IsComplete();
    }
}
