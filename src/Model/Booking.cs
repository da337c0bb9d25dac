/*
 * Holds one booking as downloaded from the server and stored as a SQLite row keyed by Id. It
 * carries transaction numbers, status, waste and tip fee data, and customer details. BookingNum
 * joins the two transaction numbers with a dot, and GetTransNumsFromBookingNum splits either the
 * dot or the bar form back into numbers.
 */
using System;

namespace WeighbridgeModule.Model
{
    [Serializable]
    class Booking
    {
        /// <summary>
        /// The server id: "TransNum|TransSeqNum".
        /// </summary>
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TruckNumber { get; set; }
        public int TransNum { get; set; }
        public int TransSeqNum { get; set; }

        /// <summary>
        /// O(pen), P(ending), V or I.
        /// </summary>
        public string TransStatus { get; set; }
        public DateTime LastUpdatedTime { get; set; }
        public DateTime TransDate { get; set; }
        public string ServiceCode { get; set; }
        public string ContainerType { get; set; }
        public string WasteType { get; set; }

        /// <summary>
        /// The tip fee record as JSON.
        /// </summary>
        public string TipFee { get; set; }
        public string TicketNum { get; set; }
        public decimal Weight { get; set; }
        public string WeightUom { get; set; }
        public decimal CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress { get; set; }
        public string PurchaseOrderNum { get; set; }
        public string RemovedBinIDs { get; set; }
        public string SiteNumber { get; set; }
        public bool GeneratedFromLandfillTicket { get; set; }

        /// <summary>
        /// The booking number a ticket refers to: "TransNum.TransSeqNum".
        /// </summary>
        public string BookingNum => string.Format("{0}.{1}", TransNum, TransSeqNum);

        /// <summary>
        /// Accepts either separator, so "1234.2" and "1234|2" both give 1234 and 2. Null, empty, or
        /// text that is not exactly two integer parts returns false; when only the second part
        /// fails to parse, transNum still keeps the first number.
        /// </summary>
        public static bool GetTransNumsFromBookingNum(string bookingNum, out int transNum, out int transSeqNum)
        {
            // Set first so both outs are assigned even when the length check fails before any
            // parse.
            transNum = transSeqNum = 0;
            string[] parts = (bookingNum ?? string.Empty).Split('.', '|');
            return parts.Length == 2 && int.TryParse(parts[0], out transNum) && int.TryParse(parts[1], out transSeqNum);
        }
    }
}
