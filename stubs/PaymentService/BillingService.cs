// Stand-in for the outside billing (payment) service that takes the payment for a DVD order.
// That service can't be had here, so this plain stand-in answers UNPAID to every request. Only a
// test's own call to SetPaid makes it answer paid, with the transaction id and the return data
// (the key=value lines holding "invoice=") that the test gives it.
namespace PaymentService
{
    /// <summary>What the billing service answers to one payment request.</summary>
    public class BillingAnswer
    {
        private readonly bool _paid;
        private readonly string _transactionId;
        private readonly string _returnData;

        public BillingAnswer(bool paid, string transactionId, string returnData)
        {
            _paid = paid;
            _transactionId = transactionId;
            _returnData = returnData;
        }

        public bool Paid
        {
            get { return _paid; }
        }

        public string TransactionId
        {
            get { return _transactionId; }
        }

        /// <summary>The payment's return data: key=value lines, one of them "invoice=".</summary>
        public string ReturnData
        {
            get { return _returnData; }
        }
    }

    public static class BillingService
    {
        private static readonly object _lock = new object();
        private static BillingAnswer _answer = Unpaid();

        /// <summary>Asks for the payment of one order item. Answers unpaid unless set paid.</summary>
        public static BillingAnswer RequestPayment(string itemName)
        {
            lock (_lock)
            {
                return _answer;
            }
        }

        /// <summary>For tests only: the next requests answer paid with these values.</summary>
        public static void SetPaid(string transactionId, string returnData)
        {
            lock (_lock)
            {
                _answer = new BillingAnswer(true, transactionId, returnData);
            }
        }

        /// <summary>For tests only: back to the unpaid answer.</summary>
        public static void SetUnpaid()
        {
            lock (_lock)
            {
                _answer = Unpaid();
            }
        }

        private static BillingAnswer Unpaid()
        {
            return new BillingAnswer(false, null, null);
        }
    }
}
