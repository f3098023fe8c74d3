/*
 * Holds the data for one download: the URL file name given to the constructor, plus a transaction
 * id and a message that stay null until set. IOrderTransaction.Download takes it.
 */
namespace Payment
{
    public class DownTransactionInfo
    {
        private string _transactionId;
        private string _message;
        private string _urlFileName;

        public DownTransactionInfo(string urlFileName)
        {
            _urlFileName = urlFileName;
        }

        public string UrlFileName
        {
            get { return _urlFileName; }
            set { _urlFileName = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }
    }
}
