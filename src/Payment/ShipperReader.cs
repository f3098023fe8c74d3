/*
 * Reads order data in two shapes: key=value text wrapped in a PaymentData, and an XML string
 * listing downloadable files. The two factories build the PaymentData from '&'-separated response
 * text or newline-separated shipper text and leave the XML string empty. The public constructor
 * stores only the XML string. The named properties look up fixed keys; those that use GetValue
 * throw when the key is missing, and those that use GetValueWithDefault return "unknown".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Payment
{
    public class ShipperReader
    {
        private string _shipperString;
        private PaymentData _paymentData;

        /// <summary>
        /// Sets only the XML string and leaves _paymentData null, so GetValue, GetValueWithDefault
        /// and the properties need a reader built by a factory.
        /// </summary>
        public ShipperReader(string shipperString)
        {
            _shipperString = shipperString;
        }

        //............................................................
        public static ShipperReader NewPaymentReader(string responseText)
        {
            ShipperReader reader = new ShipperReader("");
            reader._paymentData = PaymentData.NewFromResponseText(responseText);
            return reader;
        }

        public static ShipperReader NewUpLoadReader(string shipperText)
        {
            ShipperReader reader = new ShipperReader("");
            reader._paymentData = PaymentData.NewFromShipperText(shipperText);
            return reader;
        }

        public string Invoice
        {
            get
            {
                return GetValue("invoice");
            }
        }

        //...............................................................
        public string OptionName1
        {
            get { return GetValueWithDefault("option_name1"); }
        }

        //...............................................................
        public string OptionName2
        {
            get { return GetValueWithDefault("option_name2"); }
        }

        //...............................................................
        public string TransactionId
        {
            get { return GetValue("txn_id"); }
        }

        //...............................................................
        public string PayerEMailAddress
        {
            get { return GetValue("payer_email"); }
        }

        //...............................................................
        public string PayerFirstName
        {
            get { return GetValueWithDefault("first_name"); }
        }

        //...............................................................
        public string PayerLastName
        {
            get { return GetValueWithDefault("last_name"); }
        }

        //...............................................................
        public string Quantity
        {
            get { return GetValue("quantity"); }
        }

        //...............................................................
        public string ItemName
        {
            get { return GetValue("item_name"); }
        }

        /// <summary>
        /// Scans forward to the first Downloads element and hands the reader to ParseDownloads, or
        /// returns the empty array when no such element exists. Example:
        /// &lt;Order&gt;&lt;Downloads&gt;&lt;Download value="a.zip"/&gt;&lt;Download
        /// value="b.zip"/&gt;&lt;/Downloads&gt;&lt;/Order&gt; yields ["a.zip", "b.zip"].
        /// </summary>
        public string[] GetDownloadFiles()
        {
            string[] files = new string[] {};

            XmlReader reader = XmlReader.Create(new StringReader(_shipperString));
            while( reader.Read() )
            {
                if( reader.NodeType == XmlNodeType.Element &&
                    reader.LocalName.Equals(@"Downloads") )
                {
                    files = ParseDownloads(reader);
                    break;
                }
            }

            return files;
        }

        /// <summary>
        /// Unlike PaymentData.GetValue, a missing key throws InvalidOperationException instead of
        /// returning a default.
        /// </summary>
        public string GetValue(string key)
        {
            string resultValue = "";

            if( _paymentData.Contains(key) )
            {
                resultValue = _paymentData[key];
                Trace.WriteLine("Key[" + key + "]=" + resultValue);
            }
            else
            {
                string message = "Failed to find key=" + key + " in PaymenData";
                throw new InvalidOperationException(message);
            }

            return resultValue;
        }

        /// <summary>
        /// Returns "unknown" for a missing key, and the trace logs whichever value is returned.
        /// </summary>
        public string GetValueWithDefault(string key)
        {
            string resultValue = "unknown";

            if( _paymentData.Contains(key) )
            {
                resultValue = _paymentData[key];
            }

            Trace.WriteLine("Key[" + key + "]=" + resultValue);
            return resultValue;
        }

        private string[] ParseDownloads(XmlReader reader)
        {
            List<string> result = new List<string>();
            // Reads to the end of the whole document, not only to the closing Downloads tag, so
            // any Download element that comes after it is collected too.
            while( reader.Read() )
            {
                if( reader.NodeType == XmlNodeType.Element &&
                    reader.LocalName.Equals(@"Download") )
                {
                    // If the element has no value attribute, MoveToAttribute returns false and the
                    // reader stays on the element, whose Value is an empty string, so an empty
                    // entry is added.
                    reader.MoveToAttribute("value");
                    result.Add(reader.Value);
                }
            }
            return result.ToArray();
        }
    }
}
