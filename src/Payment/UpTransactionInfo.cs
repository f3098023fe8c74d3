/*
 * Holds one item's upload state: name, image file, selection flag, Guid, transaction id and
 * response message. Setting Message parses the text as newline-separated key=value pairs through
 * ShipperReader and caches the trimmed invoice value, which InvoiceNumber then returns.
 */
using System;
using System.Diagnostics;

namespace Payment
{
    public class UpTransactionInfo
    {
        private string _name;
        private bool _selected;
        private string _imageFileName;
        /// <summary>
        /// The constructor does not set it, so it stays Guid.Empty until assigned.
        /// </summary>
        private Guid _guid;
        private string _transactionId;
        private string _message;
        private string _invoiceNumber;

        //----------------------------------------------------------------------
        public UpTransactionInfo(string name, string imageFileName, bool selected)
        {
            _name = name;
            _imageFileName = imageFileName;
            _selected = selected;
        }

        //----------------------------------------------------------------------
        public string Message
        {
            get { return _message; }
            set
            {
                // The message is stored before parsing. If the invoice key is missing, the
                // InvalidOperationException from ShipperReader.GetValue leaves Message set while
                // InvoiceNumber keeps its old value. Setting null also keeps the previous
                // InvoiceNumber.
                _message = value;

                if( _message != null )
                {
                    Trace.WriteLine("UpTransactionInfo.set_Message");
                    _invoiceNumber = Trim(ParseInvoiceFromMessage());
                }
                else
                {
                    Trace.WriteLine("UpTransactionInfo.set_Message: EMPTY");
                }

            }
        }

        //----------------------------------------------------------------------
        private string ParseInvoiceFromMessage()
        {
            // Builds a reader over the message; Invoice throws, rather than returning a default,
            // when the key is absent.
            ShipperReader reader = ShipperReader.NewUpLoadReader(_message);
            return reader.Invoice;
        }

        //----------------------------------------------------------------------
        public string TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }

        //----------------------------------------------------------------------
        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        //----------------------------------------------------------------------
        public string ImageFileName
        {
            get { return _imageFileName; }
            set { _imageFileName = value; }
        }

        //----------------------------------------------------------------------
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        //----------------------------------------------------------------------
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        //----------------------------------------------------------------------
        public string InvoiceNumber
        {
            get {return _invoiceNumber; }
        }

        /// <summary>
        /// Trim strips these characters from both ends; for example, " 1234\r" becomes "1234",
        /// which removes the '\r' left by splitting CRLF lines.
        /// </summary>
        private static readonly char[] trimChars = new char[] { '\n', '\r', ' ' };

        private string Trim(string value)
        {
            return value.Trim(trimChars);
        }
    }
}
