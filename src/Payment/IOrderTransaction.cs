/*
 * Operations on UpTransactionInfo items (verify, pack through IAlbumPacker, upload), a download
 * from a DownTransactionInfo, and Complete, Failed or Cancel.
 */
using System.Windows.Forms;

namespace Payment
{
    public interface IOrderTransaction
    {
        UpTransactionInfo[] GetTransactionInfo();
        bool Verify(UpTransactionInfo info);
        IAlbumPacker PackAlbum(UpTransactionInfo info);
        void UpLoad(UpTransactionInfo info);
        void Download(DownTransactionInfo info);
        void Cancel();
        void Complete();
        void Failed();
    }
}
