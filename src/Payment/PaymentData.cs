/*
 * Parses key=value text into a dictionary with one pair per segment and looks values up by key.
 * NewFromShipperText splits on newlines and NewFromResponseText splits on '&'; both keep the raw
 * text for RawText. The constructor is private, so the map is filled only by these factories and
 * is not changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Payment
{
    public class PaymentData
    {
        public static readonly String SHIPPER_FILE_NAME = "shipper.txt";

        private string _rawData;

        //......................................................................................
        public static PaymentData NewFromShipperText(string shipperText)
        {
            PaymentData paymentData = new PaymentData(shipperText);
            // delimiter is '\n'
            paymentData.InitializeMap('\n');
            

            return paymentData;
        }

        public static PaymentData NewFromResponseText(string responseText)
        {
            PaymentData paymentData = new PaymentData(responseText);
            //delimiter is '&'
            paymentData.InitializeMap('&');

            return paymentData;
        }

        private IDictionary<String, String> _map = new Dictionary<String, String>();
        private PaymentData(string rawData)
        {
            _rawData = rawData;
        }

        //.....................................................
        public string RawText
        {
            get { return _rawData; }
        }

        /// <summary>
        /// Returns defaultValue when the key is absent; lookups are case-sensitive, as with a
        /// default Dictionary.
        /// </summary>
        public string GetValue(string key, string defaultValue)
        {
            string resultValue = defaultValue;

            if( _map.Keys.Contains(key) )
            {
                resultValue = _map[key];
                Trace.WriteLine("PaymentData: Key[" + key + "]=" + resultValue);
            }
            else
            {
                Trace.WriteLine("Key=" + key + " not found in payment data.");
            }

            return resultValue;
        }

        //.........................................................
        public bool Contains(string key)
        {
            return _map.Keys.Contains(key);
        }

        //.........................................................
        public string this[string key]
        {
            get
            {
                // Throws KeyNotFoundException for a missing key, so callers check Contains first,
                // as ShipperReader does.
                return _map[key];
            }
        }

        //..........................................................
        private void InitializeMap(char delim)
        {
            string lineItem;

            string lValue;
            string rValue;

            // Segments without '=' are skipped, so empty input leaves the map empty. Example:
            // "a=1=2&b" split on '&' gives key "a" with value "1=2", and "b" is dropped. A key
            // that repeats in the text makes Add throw ArgumentException. Values are not
            // URL-decoded.
            foreach( string keyValue in _rawData.Split(delim) )
            {
                lineItem = keyValue;
                if( lineItem.IndexOf("=") > -1 ) // Split at the first '=' only.
                {
                    lValue = lineItem.Substring(0, lineItem.IndexOf("="));
                    rValue = lineItem.Remove(0, lineItem.IndexOf("=") + 1);
                    _map.Add(lValue, rValue);
                }
            }
        }
    }
}
