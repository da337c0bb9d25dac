using GenLib.Periphery.Scale;
using GenLib.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace WeighbridgeModule.Model
{
    /// <summary>
    /// Class Ticket.
    /// </summary>
    [Serializable]
    class Ticket
    {
        private static readonly String LogSource = "Ticket";
        /// <summary>
        /// Initializes a new instance of the <see cref="Ticket" /> class.
        /// </summary>
        public Ticket()
        {
            // MaxValue keeps ModifiedAfterCompleted false until a real confirmation time is
            // stored.
            Sync = new SyncInfo();
            CompletedStatusConfirmedTimeUTC = DateTime.MaxValue;
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public TicketStatus Status 
        { 
            get
            {
                return m_status;
            }

            set
            {
                m_status = value;
            }
        }

        public int RowVersion { get; set; }
        
        public bool HasCompleted
        {
            // Any status other than these four counts as completed, so a newly added status is
            // treated as completed unless it is listed here.
            get { return Status != TicketStatus.Open && Status != TicketStatus.New && Status != TicketStatus.AcceptedBySpotter && Status != TicketStatus.RejectedBySpotter; }
        }

        public DateTime CompletedStatusConfirmedTimeUTC { get; set; }

        public bool ModifiedAfterCompleted
        {
            // A null LocalModifiedTimeUTC makes the lifted comparison false.
            get { return Sync.LocalModifiedTimeUTC > CompletedStatusConfirmedTimeUTC; }
        }

        /// <summary>
        /// Gets or sets the id from server.
        /// </summary>
        /// <value>The id from server.</value>
        public string IdFromServer
        {
            get
            {
                return m_idFromServer;
            }

            set
            {
                m_idFromServer = value;
            }
        }
        /// <summary>
        /// Gets or sets the site number.
        /// </summary>
        /// <value>The site number.</value>
        public string SiteNumber { get; set; }
        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        [SQLite.PrimaryKey]
        [SQLite.Unique]
        public string TicketNumber { get; set; }

        /// <summary>
        /// The master ticket number
        /// </summary>
        public string MasterTicketNumber { get; set; }

        /// <summary>
        /// Gets a list of sub tickets.
        /// </summary>
        public List<Ticket> SubTickets
        {
            get
            {
                if (m_subTickets == null)
                    m_subTickets = new List<Ticket>();
                return m_subTickets;
            }
        }

        /// <summary>
        /// Identify as sub ticket or not.
        /// </summary>
        public bool IsSubTicket
        {
            // Both an empty string and "0" mean the ticket has no master.
            get { return !String.IsNullOrEmpty(MasterTicketNumber) && MasterTicketNumber != "0"; }
        }

        /// <summary>
        /// The default is the local time when the ticket is constructed. Reads and writes both pass
        /// through Shared.EnsureLocalTime.
        /// </summary>
        private DateTime? m_generationTime = DateTime.Now;
        /// <summary>
        /// Gets or sets the generation time.
        /// </summary>
        /// <value>The generation time.</value>
        public DateTime? GenerationTime
        {
            get
            {
                return Shared.EnsureLocalTime(m_generationTime);
            }

            set
            {
                m_generationTime = Shared.EnsureLocalTime(value);
            }
        }

        /// <summary>
        /// These default to empty strings rather than null, so string operations on a new ticket
        /// work without null checks.
        /// </summary>
        public string ContainerType { get; set; } = string.Empty;

        public string WasteType { get; set; } = string.Empty;

        public string SubLocationId { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the update time stamp.
		/// </summary>
		/// <value>The update time stamp.</value>
		public DateTime? UpdateTimeStamp { get; set; }

        /// <summary>
        /// Last update time for display.
        /// </summary>
        public DateTime? UpdateTimeForDisplayUtc { get; set; }
		
		/// <summary>
		/// Gets or sets the sync information.
		/// </summary>
		/// <value>The sync information.</value>
		[SQLite.Ignore]
		public SyncInfo Sync { get; set; }

        /// <summary>
        /// Sync is excluded from the SQLite row by [SQLite.Ignore], so only this id is stored with
        /// the ticket.
        /// </summary>
        public int SyncInfoId { get; set; }

		/// <summary>
		/// Gets or sets the save status.
		/// </summary>
		/// <value>The save status.</value>
		public SyncStatus SyncStatus { get; set; }

		/// <summary>
		/// Gets or sets the truck number.
		/// </summary>
		/// <value>The truck number.</value>
		public string TruckNumber { get; set; }

		/// <summary>
		/// Gets or sets the truck plate number.
		/// </summary>
		/// <value>The truck plate number.</value>
		public string TruckPlateNumber { get; set; }

		/// <summary>
		/// Gets or sets the hauler number.
		/// </summary>
		/// <value>The hauler number.</value>
		public decimal HaulerNumber { get; set; }

		/// <summary>
		/// Gets or sets the service function.
		/// </summary>
		/// <value>The service function.</value>
		public TicketServiceFunction ServiceFunction { get; set; }

		public string CustomerName { get; set; }

		public string CustomerAddress { get; set; }
		/// <summary>
		/// CustomerNumber 1 means domestic and any other value means recurring. The default of 1
		/// makes new tickets domestic, and IsDomestic and IsRecurring are always opposites.
		/// </summary>
		public decimal CustomerNumber { get; set; } = 1;

        public Boolean IsDomestic
        {
            get
            { 
				return CustomerNumber == 1;
			}
        }
        public Boolean IsRecurring
        {
            get
            {
                return CustomerNumber != 1;
            }
        }

                /// <summary>
                /// Gets or sets the waste flow number.
                /// </summary>
                /// <value>The waste flow number.</value>
        public string WasteFlowNumber { get; set; }


                /// <summary>
                /// Gets or sets the currency.
                /// </summary>
                /// <value>The currency.</value>
        public string Currency { get; private set; }

		/// <summary>
		/// Gets or sets the booking num.
		/// </summary>
		/// <value>The booking num.</value>
		public String BookingNum
		{
			get
			{
				return m_bookingNum;
			}

			set
			{
				m_bookingNum = value;
			}
		}

        public bool LinkedToExistingBooking{ get; set; }

		public String RouteSumId { get; set; }

		/// <summary>
		/// Gets or sets the type of the reference.
		/// </summary>
		/// <value>The type of the reference.</value>
        public TicketReferenceType ReferenceType { get; set; }

		/// <summary>
		/// Gets or sets the weight gross text.
		/// </summary>
		/// <value>The weight gross text.</value>
		public string WeightGrossText
		{
			get
			{
                // WeightGross itself is ignored by SQLite, so this text is its stored form. A zero
                // weight is stored as an empty string, and other weights are written in the
                // billing unit.
                return GetWeightText(WeightGross);
			}
			set
			{
				// w is seeded with Zero before parsing, so an empty string produces a zero weight.
				WeightData w = WeightData.Zero;
				WeightData.TryParse(value, ref w);
				WeightGross = w;
			}
		}

		/// <summary>
		/// Gets the weight gross.
		/// </summary>
		/// <value>The weight gross.</value>
		[SQLite.Ignore]
        public WeightData WeightGross { get; private set; }

		/// <summary>
		/// Gets the weight gross time.
		/// </summary>
		/// <value>The weight gross time.</value>
		public DateTime? WeightGrossTime { get; private set; }

		/// <summary>
		/// Gets or sets the weight tare text.
		/// </summary>
		/// <value>The weight tare text.</value>
		public string WeightTareText
		{
			get
			{
                return GetWeightText(WeightTare);
			}
			set
			{
				WeightData w = WeightData.Zero;
				WeightData.TryParse(value, ref w);
				WeightTare = w;
			}
		}

		/// <summary>
		/// Gets the weight tare.
		/// </summary>
		/// <value>The weight tare.</value>
		[SQLite.Ignore]
		public WeightData WeightTare { get; private set; }

		/// <summary>
		/// Gets the weight tare time.
		/// </summary>
		/// <value>The weight tare time.</value>
		public DateTime? WeightTareTime { get; private set; }

		/// <summary>
		/// Gets or sets the weight source of Weigh Tare.
		/// </summary>
		/// <value>The weight tare source.</value>
		public TicketWeightSource WeightTareSource
		{
			get
			{
				// For Out tickets the tare is taken at weigh-in; for every other function,
				// including ones that are neither In nor Out, it is taken at weigh-out.
				return ServiceFunction == TicketServiceFunction.Out ? WeightInSource : WeightOutSource;
			}
		}

		/// <summary>
		/// Gets or sets the weight source of Weigh Gross.
		/// </summary>
		/// <value>The weight gross source.</value>
		public TicketWeightSource WeightGrossSource
		{
            get { return ServiceFunction == TicketServiceFunction.Out ? WeightOutSource : WeightInSource; }
		}

		/// <summary>
		/// Gets the weight net.
		/// </summary>
		/// <value>The weight net.</value>
		public WeightData WeightNet
		{
			get
			{
				// Net stays zero until both weighings exist. The difference is rounded to 3
				// decimals away from zero, for example 10.12345 becomes 10.123.
				if (WeightGross.IsZero || WeightTare.IsZero)
					return WeightData.Zero;
				var weight = WeightGross - WeightTare;
				weight.Amount = (float) Math.Round(weight.Amount, 3, MidpointRounding.AwayFromZero);
				return weight;
			}
		}

		private String GetWeightText(WeightData w)
		{
			if (w.IsZero)
				return String.Empty;
			// GetBillingUnitForWeight ignores the parse result, so an unrecognised BillingUnit
			// converts to whatever unit the parser leaves in its out value.
			return w.ConvertTo(GetBillingUnitForWeight()).ToString();
		}

		/// <summary>
		/// Gets or sets the weigh in.
		/// </summary>
		/// <value>The weigh in.</value>
		[SQLite.Ignore]
		public WeightData WeightIn
		{
            get
            {
                // In maps weigh-in to gross and Out maps it to tare. Any other function reads Zero
                // and ignores writes; the matching time and weigh-out properties follow the same
                // mapping.
                if (ServiceFunction == TicketServiceFunction.In)
                    return WeightGross;
                else if (ServiceFunction == TicketServiceFunction.Out)
                    return WeightTare;
                else
                    return WeightData.Zero;
            }
            set
            {
                if (ServiceFunction == TicketServiceFunction.In)
                    WeightGross = value;
                else if (ServiceFunction == TicketServiceFunction.Out)
                    WeightTare = value;
                
            }
		}

		/// <summary>
		/// Gets or sets the weigh in time.
		/// </summary>
		/// <value>The weigh in time.</value>
        public DateTime? WeightInTime
        {
            get
            {
                if (ServiceFunction == TicketServiceFunction.In)
                    return WeightGrossTime;
                else if (ServiceFunction == TicketServiceFunction.Out)
                    return WeightTareTime;
                else
                    return null;
            }

            set
            {
                if (ServiceFunction == TicketServiceFunction.In)
                    WeightGrossTime = Shared.EnsureLocalTime(value);
                else if (ServiceFunction == TicketServiceFunction.Out)
                    WeightTareTime = Shared.EnsureLocalTime(value);
            }
        }

		/// <summary>
		/// Gets or sets the weigh in source.
		/// </summary>
		/// <value>The weigh in source.</value>
		public TicketWeightSource WeightInSource { get; set; }

		/// <summary>
		/// Discards the weight in.
		/// </summary>
		public void DiscardWeightIn()
		{
            Logger.Info(LogSource, String.Format("Ticket #{0}: Weight In is discarded.", TicketNumber));
            // Only the slot mapped to weigh-in is cleared, but the log entry and the source reset
            // to ScaleIndicator happen for every function.
            if (ServiceFunction == TicketServiceFunction.In)
            {
                WeightGross = WeightData.Zero;
                WeightGrossTime = null;
            }
            else if (ServiceFunction == TicketServiceFunction.Out)
            {
                WeightTare = WeightData.Zero;
                WeightTareTime = null;
            }

            WeightInSource = TicketWeightSource.ScaleIndicator;
		}

		/// <summary>
		/// Gets or sets the weigh out.
		/// </summary>
		/// <value>The weigh out.</value>
		[SQLite.Ignore]
		public WeightData WeightOut 
        {
            get
            {
                if (ServiceFunction == TicketServiceFunction.Out)
                    return WeightGross;
                else if (ServiceFunction == TicketServiceFunction.In)
                    return WeightTare;
                else
                    return WeightData.Zero;
            }
            set
            {
                if (ServiceFunction == TicketServiceFunction.Out)
                    WeightGross = value;
                else if (ServiceFunction == TicketServiceFunction.In)
                    WeightTare = value;

            }
		}

		/// <summary>
		/// Gets or sets the weigh out time.
		/// </summary>
		/// <value>The weigh out time.</value>
        public DateTime? WeightOutTime
        {
            get
            {
                if (ServiceFunction == TicketServiceFunction.Out)
                    return WeightGrossTime;
                else if (ServiceFunction == TicketServiceFunction.In)
                    return WeightTareTime;
                else
                    return null;
            }
            set
            {
                if (ServiceFunction == TicketServiceFunction.Out)
                    WeightGrossTime = Shared.EnsureLocalTime(value);
                else if (ServiceFunction == TicketServiceFunction.In)
                    WeightTareTime = Shared.EnsureLocalTime(value);
            }
        }
        
		/// <summary>
		/// Gets or sets the weigh out source.
		/// </summary>
		/// <value>The weigh out source.</value>
		public TicketWeightSource WeightOutSource { get; set; }

        public int Quantity { get; set; }

        public decimal VolumeAmount { get; set; }

		/// <summary>
		/// Discards the weight out.
		/// </summary>
		public void DiscardWeightOut()
		{
            Logger.Info(LogSource, String.Format("Ticket #{0}: Weight Out is discarded.", TicketNumber));
            if (ServiceFunction == TicketServiceFunction.Out)
            {
                WeightGross = WeightData.Zero;
                WeightGrossTime = null;
            }
            else if (ServiceFunction == TicketServiceFunction.In)
            {
                WeightTare = WeightData.Zero;
                WeightTareTime = null;
            }

            WeightOutSource = TicketWeightSource.ScaleIndicator;
		}

        /// <summary>
        /// The billing type is derived from the BillingUnit text, which defaults to "kg".
        /// </summary>
        public TicketBillingType BillingUnitType { get { return BillingInfo.GetBillingUnitType(this.BillingUnit); } }

        private string _billingUnit = "kg";
        public String BillingUnit
        {
            get { return _billingUnit; }
            set { _billingUnit = value; }
        }
        
        public UnitOfMessure GetBillingUnitForWeight()
        {
            UnitOfMessure u;
            WeightData.TryParseUnitOfMeasurement(BillingUnit, out u);
            return u;
        }

        public Boolean BillingRateOverriden { get; set; }
        /// <summary>
        /// Gets or sets the billing rate 1.
        /// </summary>
        /// <value>The billing rate 1.</value>
        public decimal BillingRate { get; set; }

        /// <summary>
        /// Gets or sets the billing min weight.
        /// </summary>
        /// <value>The billing min weight.</value>
        public decimal BillingMinWeight { get; set; }

        /// <summary>
        /// Snapshot of the rate stored on the ticket. Manual override is always allowed for it.
        /// </summary>
        public BillingInfo GetEmbeddedRate()
        {
            return new BillingInfo(BillingInfoSource.Ticket)
            {
                BillingRate1 = BillingRate, BillingUnit = BillingUnit, MinWeight = BillingMinWeight,
                WasteType = this.WasteType, ServiceFunction = this.ServiceFunction,
                AllowManualOverride = true, TaxRate = this.TaxRate
            };
        }

        /// <summary>
        /// Gets the total charge information of this ticket.
        /// </summary>
        public TicketChargeInfo GetTotalChargeInfo()
        {
            return new TicketChargeInfo
            {
                TotalChargeExcTax = TotalChargeExcTax, MaxTieredPriceApplied = MaxTieredPriceApplied,
                TieredPriceDetail = TieredPriceDetail
            };
        }

        /// <summary>
        /// Sets the total charge of this ticket.
        /// </summary>
        /// <param name="charge">The charge information.</param>
        public void SetTicketTotalCharge(TicketChargeInfo charge)
        {
            TotalChargeExcTax = charge.TotalChargeExcTax;
            MaxTieredPriceApplied = charge.MaxTieredPriceApplied;
            TieredPriceDetail = charge.TieredPriceDetail;
        }

        /// <summary>
        /// Gets or sets the total charge exc tax.
        /// </summary>
        /// <value>The total charge exc tax.</value>
        public decimal TotalChargeExcTax { get; set; }

        // Note these are in addition to actual charge in the master ticket
        public decimal SubTicketsTotalChargeExcTax {get;set;}
        public decimal SubTicketsTax { get; set; }

        /// <summary>
        /// Gets or sets the max tiered price applied.
        /// </summary>
        /// <value>The max tiered price applied.</value>
        public int MaxTieredPriceApplied { get; set; }

        /// <summary>
        /// Gets or sets the tiered price detail.
        /// </summary>
        /// <value>The tiered price detail.</value>
        public String TieredPriceDetail { get; set; }

        /// <summary>
        /// Gets or sets the tax rate.
        /// </summary>
        /// <value>The tax rate.</value>
        public decimal TaxRate { get; set; }

        /// <summary>
        /// Tax and TotalChargeIncTax are each rounded once from the raw charge, not from each
        /// other. Example: 123.45 at 0.10 gives a tax of 12.345 and 135.795 including tax.
        /// </summary>
        public decimal Tax { get { return BillingInfo.RoundMoney(TotalChargeExcTax * TaxRate, 4); } }

        /// <summary>
        /// Gets the total charge inc tax.
        /// </summary>
        /// <value>The total charge inc tax.</value>
        public decimal TotalChargeIncTax { get { return BillingInfo.RoundMoney(TotalChargeExcTax * (1m + TaxRate), 4); } }

        public decimal GrandTotalChargeExcTax { get { return BillingInfo.RoundMoney(TotalChargeExcTax + SubTicketsTotalChargeExcTax, 4); } }

        /// <summary>
        /// Sub-ticket charges and tax are added as stored, not recomputed from TaxRate. Example: a
        /// master of 100 at 0.10 plus a sub-ticket of 50 with 5 tax gives 165.
        /// </summary>
        public decimal GrandTotalChargeIncTax { get { return BillingInfo.RoundMoney(TotalChargeExcTax * (1m + TaxRate) + SubTicketsTotalChargeExcTax + SubTicketsTax, 4); } }

        public decimal GrandTax { get { return BillingInfo.RoundMoney(Tax + SubTicketsTax, 4); } }

        /// <summary>
        /// Gets or sets the paid by.
        /// </summary>
        /// <value>The paid by.</value>
        public string PaidBy { get; set; }

        /// <summary>
        /// Gets or sets the payment amount.
        /// </summary>
        /// <value>The payment amount.</value>
        public decimal PaymentAmount { get; set; }

        /// <summary>
        /// The amount of voucher payments
        /// </summary>
        public decimal VoucherPayment { get; set; }

        /// <summary>
        /// The amount of cash payments
        /// </summary>
        public decimal CashPayment { get; set; }

        /// <summary>
        /// The amount of card payments
        /// </summary>
        public decimal CardPayment { get; set; }

        /// <summary>
        /// PaymentAmount includes the voucher value, so a ticket paid only by voucher still counts
        /// as paid, even after a refund brings PaymentAmount to zero.
        /// </summary>
        public Boolean Paid { get { return PaymentAmount > 0m || VoucherPayment > 0m; } }

        /// <summary>
        /// IDs are joined with commas, and empty IDs are skipped.
        /// </summary>
        public void AppendTransactionIDs(string id)
        {
            if (String.IsNullOrEmpty(id))
                return;
            if (!String.IsNullOrEmpty(this.TransactionIDs))
                this.TransactionIDs = this.TransactionIDs + "," + id;
            else
                this.TransactionIDs = id;
        }

        /// <summary>
        /// GetReceipts splits on this separator and drops empty pieces, so a receipt that itself
        /// contains it comes back as several entries. Empty Receipts gives an empty list.
        /// </summary>
        private static readonly string ReceitpSeparator = "\n\f\n";

        public void AppendReceipt(string receipt)
        {
            if (String.IsNullOrEmpty(receipt))
                return;
            if (!String.IsNullOrEmpty(this.Receipts))
                this.Receipts = this.Receipts + ReceitpSeparator + receipt;
            else
                this.Receipts = receipt;
        }

        public IList<string> GetReceipts()
        {
            return this.Receipts.Split(new[] { ReceitpSeparator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Pay with specific voucher, cash and card.
        /// </summary>
        /// <param name="voucher">The amount of voucher payment in dollar value.</param>
        /// <param name="cash">The amount of cash payment in dollar value.</param>
        /// <param name="card">The amount of card payment in dollar value.</param>
        /// <param name="receipt">The embedded receipt of EDC.</param>
        public void Pay(decimal voucher, Boolean voucherInPercentage, decimal cash, decimal card, string transactionId, string receipt = null)
        {
            // transactionId is required, so every payment adds an entry to TransactionIDs.
            if (String.IsNullOrEmpty(transactionId))
                throw new ArgumentNullException("transactionId");

            cash = BillingInfo.RoundMoney(cash, 2);
            card = BillingInfo.RoundMoney(card, 2);
            // A percentage voucher is taken from GrandTotalChargeIncTax, including sub-tickets.
            // Example: a total of 165.00 with 10% gives 16.50; with 100 cash and 48.50 card the
            // total is 165.00.
            var voucherInDollars = BillingInfo.RoundMoney(voucherInPercentage ? this.GrandTotalChargeIncTax * (voucher / 100) : voucher, 2);
            // The log shows the raw voucher value, as a percentage or as currency, not the
            // converted dollar amount.
            var strVoucher = voucher == 0m ? "None" : voucherInPercentage ? String.Format("{0:N2}% OFF", voucher) : String.Format("{0:C} OFF", voucher);
            var total = BillingInfo.RoundMoney(cash + card + voucherInDollars, 2);

            var msg = String.Format("Paid successfully. Total: {0:C} (Voucher: {1}, {2:C} in cash, {3:C} by card). TID=\"{4}\". Receipt=\n{5}",
                total, strVoucher, cash, card, transactionId, receipt);

            // Each Pay call replaces the previous amounts instead of adding to them; only IDs,
            // receipts and logs accumulate.
            PaymentAmount = total;
            CashPayment = cash;
            CardPayment = card;
            VoucherPayment = voucherInDollars;
            AppendLog(LogType.Succ, msg);
            if (!String.IsNullOrEmpty(transactionId))
                AppendTransactionIDs(transactionId);
            if (!String.IsNullOrEmpty(receipt))
                AppendReceipt(receipt);
        }

        /// <summary>
        /// Refund
        /// </summary>
        /// <param name="refundAmount"></param>
        public void Refund(decimal refundAmount, string transactionId, string receipt = null)
        {
            // Only PaymentAmount is reduced; the cash, card and voucher breakdown keeps its
            // values. Refunding the full amount is allowed and leaves zero.
            var newAmount = this.PaymentAmount - refundAmount;
            if (newAmount < decimal.Zero)
                throw new ArgumentException(String.Format("refundAmount ({0:c}) must be less than PaymentAmount ({1:c})", refundAmount, this.PaymentAmount));

            this.PaymentAmount = newAmount;
            var msg = String.Format("Refund successfully. Amount: {0:C}. Total Payment after refund: {1:c}. TID=\"{2}\". Receipt=\n{3}",
                refundAmount, this.PaymentAmount, transactionId, receipt);

            AppendLog(LogType.Succ, msg);
            if (!String.IsNullOrEmpty(transactionId))
                AppendTransactionIDs(transactionId);
            if (!String.IsNullOrEmpty(receipt))
                AppendReceipt(receipt);
        }

        /// <summary>
        /// Gets or sets the invoice date.
        /// </summary>
        /// <value>The invoice date.</value>
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// Gets or sets the invoice number.
        /// </summary>
        /// <value>The invoice number.</value>
        public String InvoiceNumber { get; set; }

        public bool PrintPreviewed { get; set; }

        /// <summary>
        /// Purchase order number.
        /// </summary>
        public string PONumber { get; set; }

        public string SuburbName { get; set; }

        public string SuburbState { get; set; }

        public string SuburbPostCode { get; set; }

        public override string ToString()
        {
            return String.Format("Ticket [TicketNumber={7}, IdFromServer={0}, Status:{1}, RowVersion:{8}, Truck:{2}, Gross:{3}, Tare:{4}, Net:{5}, Sync:{6}]",
                IdFromServer,
                Status, TruckNumber,
                WeightGross, WeightTare, WeightNet,
                Sync, TicketNumber, RowVersion);
        }

        internal void Merge(Ticket another)
        {
            if (another == null)
                return;
            // Only a missing server id is taken from the other ticket; every other field is left
            // unchanged.
            if (String.IsNullOrEmpty(this.IdFromServer))
                this.IdFromServer = another.IdFromServer;
        }

        private TicketStatus m_status;
        private List<Ticket> m_subTickets;
        /// <summary>
        /// Photos and logs start as empty lists, while sub-tickets are created on first read of
        /// SubTickets.
        /// </summary>
        private List<Photo> m_photos = new List<Photo>();
        private List<LogItem> m_logs = new List<LogItem>();
        private string m_idFromServer = String.Empty;
        private string m_bookingNum;
        private string m_comment;

        public string Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }
        /// <summary>
        /// Gets or sets the photos.
        /// </summary>
        /// <value>The photos.</value>
        [SQLite.Ignore]
        public List<Photo> Photos
        {
            get { return m_photos; }
            set { m_photos = value; }
        }

        /// <summary>
        /// Gets or sets the logs.
        /// </summary>
        /// <value>The logs.</value>
        [SQLite.Ignore]
        public List<LogItem> Logs
        {
            get { return m_logs; }
            set { m_logs = value; }
        }

        /// <summary>
        /// Appends the log.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="message">The message.</param>
        public void AppendLog(LogType type, String message)
        {
            // The log records the ticket number at this moment; a number assigned later does not
            // update earlier entries.
            var log = new LogItem { TicketNumber = this.TicketNumber, LogType = type, Message = message };
            // Only the last entry is checked. It counts as a duplicate when type, message and
            // local time formatted with "g" all match; in cultures where "g" shows minutes,
            // entries at 10:15:05 and 10:15:50 keep one, while 10:15:50 and 10:16:02 keep both.
            if (m_logs.Count > 0)
            {
                var lastLog = m_logs[m_logs.Count - 1];
                if (lastLog.LogType == log.LogType &&
                    lastLog.GenerationTimeUTC.ToLocalTime().ToString("g") == log.GenerationTimeUTC.ToLocalTime().ToString("g") &&
                    lastLog.Message == log.Message)
                    return; // prevent duplication of log
            }
            m_logs.Add(log);
            Logger.Info(LogSource, String.Format("Log appended to ticket {0} ({1}): \"{2}\"",
                TicketNumber, IdFromServer, log.Message));
        }

        /// <summary>
        /// Gets or sets the transaction ids.
        /// </summary>
        /// <value>The transaction ids.</value>
        public string TransactionIDs { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the receipts.
        /// </summary>
        /// <value>The receipts.</value>
        public string Receipts { get; set; } = string.Empty;
    }

    /// <summary>
    /// Class LogItem.
    /// </summary>
    [Serializable]
    public class LogItem
    {
        /// <summary>
        /// The m_message
        /// </summary>
        private string m_message;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogItem" /> class.
        /// </summary>
        public LogItem()
        {
            // New entries default to Info and are stamped with the current UTC time.
            LogType = Model.LogType.Info;
            this.GenerationTimeUTC = DateTime.UtcNow;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [SQLite.PrimaryKey]
        [SQLite.AutoIncrement]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        public string TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the generation time UTC.
        /// </summary>
        /// <value>The generation time UTC.</value>
        public DateTime GenerationTimeUTC { get; set; }

        /// <summary>
        /// Gets or sets the type of the log.
        /// </summary>
        /// <value>The type of the log.</value>
        public LogType LogType { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public String Message 
        { 
            get { return m_message; }
            set { m_message = value; }
        }
    }

    /// <summary>
    /// Class TicketSearchFilter.
    /// </summary>
    [Serializable]
    public class TicketSearchFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TicketSearchFilter"/> class.
        /// </summary>
        public TicketSearchFilter()
        {
            IncludingStatus = new List<TicketStatus>();
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Clearing IncludingStatus makes OpenTicketsOnly read true after a reset.
            SiteNumber = "0";
            TruckNumber = null;
            ExactMatch = false;
            CreationTime = DateTime.MinValue;
            LastUpdatedTime = DateTime.MinValue;
            
            IncludingStatus.Clear();
        }

        /// <summary>
        /// Gets or sets the site number.
        /// </summary>
        /// <value>The site number.</value>
        public String SiteNumber { get; set; }
        /// <summary>
        /// Gets or sets the truck number.
        /// </summary>
        /// <value>The truck number.</value>
        public String TruckNumber { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [exact match].
        /// </summary>
        /// <value><c>true</c> if [exact match]; otherwise, <c>false</c>.</value>
        public Boolean ExactMatch { get; set; }
        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>The creation time.</value>
        public DateTime CreationTime { get; set; }
        /// <summary>
        /// Gets or sets the last updated time.
        /// </summary>
        /// <value>The last updated time.</value>
        public DateTime LastUpdatedTime { get; set; }
        /// <summary>
        /// Gets the including status.
        /// </summary>
        /// <value>The including status.</value>
        public IList<TicketStatus> IncludingStatus { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [open tickets only].
        /// </summary>
        /// <value><c>true</c> if [open tickets only]; otherwise, <c>false</c>.</value>
        public Boolean OpenTicketsOnly 
        {
            get
            {
                // An empty list reads as open-only, because the check looks only for the absence
                // of the three closed statuses.
                return !IncludingStatus.Contains(TicketStatus.Completed) &&
                    !IncludingStatus.Contains(TicketStatus.Deleted) &&
                    !IncludingStatus.Contains(TicketStatus.Invoiced);
            }
            set
            {
                // The list is always rebuilt: true gives the four open statuses, and false adds
                // the three closed ones, giving seven in all.
                IncludingStatus.Clear();
                IncludingStatus.Add(TicketStatus.Open);
                IncludingStatus.Add(TicketStatus.New);
                IncludingStatus.Add(TicketStatus.AcceptedBySpotter);
                IncludingStatus.Add(TicketStatus.RejectedBySpotter);
                if (!value)
                {
                    IncludingStatus.Add(TicketStatus.Completed);
                    IncludingStatus.Add(TicketStatus.Deleted);
                    IncludingStatus.Add(TicketStatus.Invoiced);
                }
            }
        }

        public override string ToString()
        {
            return String.Format("Site:{0}, Truck:{1}, Create:{2}, Update:{3}, Status:{4}", SiteNumber,
            TruckNumber, CreationTime, LastUpdatedTime.ToString("s"), String.Join("/", IncludingStatus.ToArray()));
        }
    }

    /// <summary>
    /// Class TicketUpdatedEventArgs.
    /// </summary>
    class TicketUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TicketUpdatedEventArgs" /> class.
        /// </summary>
        /// <param name="ticket">The ticket.</param>
        public TicketUpdatedEventArgs(Ticket ticket)
        {
            Ticket = ticket;
        }

        /// <summary>
        /// Gets the ticket.
        /// </summary>
        /// <value>The ticket.</value>
        public Ticket Ticket
        {
            get; private set;
        }
    }
}
