/*
 * Builds the daily payment list once, when the form loads. It shows the paid tickets created today
 * at this installation's site, in order of generation time. Each row gives the ticket's cash,
 * card, voucher and total payment formatted as currency, and labels show the sums of those four
 * amounts. The data comes from the local ticket repository, and nothing refreshes it while the
 * form is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeighbridgeModule.Model;
using WeighbridgeModule.Repository;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule
{
    /// <summary>
    /// The daily payment summary: the payments of today's tickets of this site, and their cash, card and voucher totals.
    /// </summary>
    public partial class SummaryForm : Form
    {
        private readonly FormLogger m_formLogger = new FormLogger("SummaryForm");

        public SummaryForm()
        {
            InitializeComponent();
            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            TicketSearchFilter filter = new TicketSearchFilter();
            filter.SiteNumber = Program.InstallationSettings.SiteNumber;
            filter.OpenTicketsOnly = false;
            filter.CreationTime = DateTime.Today;
            // Unpaid tickets are dropped after the repository query. Tickets with no generation
            // time sort first, because OrderBy puts null before any value.
            List<Ticket> tickets = TicketRepository.GetTickets(filter).Where(t => t.Paid).OrderBy(t => t.GenerationTime).ToList();

            // BeginUpdate stops the list repainting for each added row until EndUpdate.
            listViewPayments.BeginUpdate();
            foreach (Ticket t in tickets)
            {
                listViewPayments.Items.Add(new ListViewItem(new[]
                {
                    t.TicketNumber,
                    t.GenerationTime.HasValue ? t.GenerationTime.Value.ToShortTimeString() : string.Empty,
                    t.TruckNumber,
                    t.CustomerName,
                    t.Status.ToString(),
                    t.CashPayment.ToString("C"),
                    t.CardPayment.ToString("C"),
                    t.VoucherPayment.ToString("C"),
                    t.PaymentAmount.ToString("C"),
                }));
            }
            listViewPayments.EndUpdate();

            // The count and sums use the same filtered list, so they match the rows shown. A day
            // with no paid tickets shows 0 tickets and zero amounts.
            labDate.Text = string.Format("Payments of {0:D}: {1} ticket(s)", DateTime.Today, tickets.Count);
            labCash.Text = tickets.Sum(t => t.CashPayment).ToString("C");
            labCard.Text = tickets.Sum(t => t.CardPayment).ToString("C");
            labVoucher.Text = tickets.Sum(t => t.VoucherPayment).ToString("C");
            labTotal.Text = tickets.Sum(t => t.PaymentAmount).ToString("C");
        }
    }
}
