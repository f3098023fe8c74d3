/*
 * Takes an UpTransactionInfo to add to an upload through its single method.
 */
namespace Payment
{
    public interface IUpLoader
    {
        void AddToUpLoad(UpTransactionInfo info);
    }
}
