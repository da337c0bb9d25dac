/*
 * Works out how a ticket's total including tax is split between voucher, cash and card. Every edit
 * to the three boxes or the voucher radio buttons calls UpdatePayment, which re-reads all inputs,
 * recomputes the remaining balance or the change, and enables Pay only once nothing remains. On
 * Pay, the change stored in _change is taken off cash, then card, then voucher. The final amounts,
 * a timestamp transaction id and a receipt text are then left in read-only properties. Callers set
 * TicketNumber and TotalChargeIncTax before the form loads, since OnLoad reads them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// Splits the payment of a ticket into voucher, cash and card parts. No card terminal is driven from here:
    /// the operator enters the part paid by card.
    /// </summary>
    public partial class PaymentForm : Form
    {
        private static readonly string LogSource = "PaymentForm";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);
        /// <summary>
        /// Overpayment owed back, never negative; set by UpdatePayment and used up by btnOK_Click.
        /// </summary>
        private decimal _change;

        public PaymentForm()
        {
            InitializeComponent();

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        public string TicketNumber { get; set; }

        public decimal TotalChargeIncTax { get; set; }

        public decimal PaidVoucherAmount { get; private set; }

        public bool VoucherInPercentage { get; private set; }

        public decimal PaidCashAmount { get; private set; }

        public decimal PaidCardAmount { get; private set; }

        public string TransactionId { get; private set; }

        public string Receipt { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            labTicketNum.Text = string.Format("Ticket #{0}", TicketNumber);
            labTotal.Text = TotalChargeIncTax.ToString("c");
            // Runs the calculation once so the Remaining label and the Pay button match the total
            // before any input.
            UpdatePayment(null, null);
        }

        private static decimal ReadAmount(TextBox box)
        {
            decimal n;
            // Blank, unparsable or negative text counts as 0, but only text that is not blank and
            // not valid turns the box pink.
            bool valid = decimal.TryParse(box.Text, NumberStyles.Currency, CultureInfo.CurrentCulture, out n) && n >= 0;
            box.BackColor = valid || string.IsNullOrWhiteSpace(box.Text) ? SystemColors.Window : Color.Pink;
            return valid ? n : 0m;
        }

        private void UpdatePayment(object sender, EventArgs e)
        {
            VoucherInPercentage = radVoucherPercent.Checked;
            PaidVoucherAmount = ReadAmount(txtVoucher);
            PaidCashAmount = ReadAmount(txtCash);
            PaidCardAmount = ReadAmount(txtCard);

            // A percentage voucher is a share of the total: 20 on 150.00 gives 30.00.
            decimal voucher = VoucherInPercentage ? TotalChargeIncTax * PaidVoucherAmount / 100 : PaidVoucherAmount;
            // Example: total 150.00, voucher 30.00, cash 100 and card 30 give remaining -10.00, so
            // _change is 10.00 and Pay is enabled.
            decimal remaining = Math.Round(TotalChargeIncTax - voucher - PaidCashAmount - PaidCardAmount, 2);
            _change = Math.Max(0m, -remaining);

            labRemaining.Text = remaining > 0 ? string.Format("Remaining: {0:c}", remaining) : string.Format("Change: {0:c}", _change);
            labRemaining.ForeColor = remaining > 0 ? Color.Firebrick : Color.DarkGreen;
            btnOK.Enabled = remaining <= 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The change is given from the cash; what the cash doesn't cover comes off the card, then off the voucher.
            decimal overpaid = Math.Max(0m, _change - PaidCashAmount);
            PaidCashAmount = Math.Max(0m, PaidCashAmount - _change);
            // With cash 5 and change 12, overpaid is 7, cash drops to 0, and a card part of 30
            // becomes 23.
            decimal offCard = Math.Min(PaidCardAmount, overpaid);
            PaidCardAmount -= offCard;
            overpaid -= offCard;
            if (overpaid > 0)
            {
                // A percentage voucher loses overpaid * 100 / total points: 7 on 150.00 is about
                // 4.67 points.
                PaidVoucherAmount -= VoucherInPercentage ? overpaid * 100 / TotalChargeIncTax : overpaid;
            }
            // Local time to the second, so two payments within one second get the same id.
            TransactionId = DateTime.Now.ToString("yyyyMMddHHmmss");
            Receipt = string.Join("\n",
                string.Format("Ticket #{0}", TicketNumber),
                DateTime.Now.ToString("g"),
                string.Format("Total:   {0:c}", TotalChargeIncTax),
                string.Format("Voucher: {0}", VoucherInPercentage ? string.Format("{0:N2}%", PaidVoucherAmount) : PaidVoucherAmount.ToString("c")),
                string.Format("Cash:    {0:c}", PaidCashAmount),
                string.Format("Card:    {0:c}", PaidCardAmount),
                string.Format("TID:     {0}", TransactionId));

            Logger.Info(LogSource, string.Format("Paid: voucher={0}{1}, cash={2}, card={3}, TID={4}",
                PaidVoucherAmount, VoucherInPercentage ? "%" : "", PaidCashAmount, PaidCardAmount, TransactionId));

            // The caller reads the Paid* properties, TransactionId and Receipt after ShowDialog
            // returns OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
