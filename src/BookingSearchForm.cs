/*
 * Lists the bookings of the last configured number of days that match the typed keywords, and lets
 * the operator pick one; the caller reads SelectedBooking after the dialog closes with OK. Search
 * runs on load, on the Search button and on Enter. It queries Session off the UI thread, keeps the
 * results in _bookings in row order, and then sets whether OK is enabled. Session must be set
 * before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule
{
    /// <summary>
    /// Finds a booking of the last days to start a ticket with.
    /// </summary>
    public partial class BookingSearchForm : Form
    {
        private static readonly string LogSource = "BookingSearchForm";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);
        /// <summary>
        /// Same order as the list rows, so a selected row index is an index into this list; each
        /// search replaces it whole.
        /// </summary>
        private List<Booking> _bookings = new List<Booking>();

        public BookingSearchForm()
        {
            InitializeComponent();
            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        internal Session Session { get; set; }

        internal Booking SelectedBooking
        {
            // Null when no row is selected; MultiSelect is off, so there is at most one index.
            get { return listViewBookings.SelectedIndices.Count == 0 ? null : _bookings[listViewBookings.SelectedIndices[0]]; }
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            await Search();
        }

        private async Task Search()
        {
            // With SearchBookingsInLastDays = 7 and today the 10th, the search runs from the 3rd
            // to the start of the 11th, so today's bookings are included.
            DateTime startDate = DateTime.Today.AddDays(-Program.Settings.SearchBookingsInLastDays);
            DateTime endDate = DateTime.Today.AddDays(1);
            string keywords = txtKeywords.Text.Trim();

            btnSearch.Enabled = false;
            labStatus.Text = "Searching...";
            try
            {
                // The await resumes on the UI thread, so the label and list below are updated
                // safely.
                _bookings = await Task.Run(() => Session.FindBookings(keywords, startDate, endDate, true));
                labStatus.Text = string.Format("{0} booking(s) since {1:d}.", _bookings.Count, startDate);
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to find bookings: {0}", ex.Message));
                // Emptied on failure so that no stale rows stay selectable.
                _bookings = new List<Booking>();
                labStatus.Text = string.Format("Failed to find bookings: {0}", ex.Message);
            }
            btnSearch.Enabled = true;

            listViewBookings.BeginUpdate();
            listViewBookings.Items.Clear();
            foreach (Booking booking in _bookings)
            {
                listViewBookings.Items.Add(new ListViewItem(new[]
                {
                    booking.BookingNum,
                    booking.TransDate.ToShortDateString(),
                    booking.TruckNumber,
                    booking.CustomerName,
                    booking.ServiceCode,
                    booking.WasteType,
                    booking.ContainerType,
                }));
            }
            listViewBookings.EndUpdate();
            // The rows were just rebuilt, so OK stays disabled until a new row is selected.
            listViewBookings_SelectedIndexChanged(null, null);
        }

        private async void btnSearch_Click(object sender, EventArgs e)
        {
            await Search();
        }

        private void txtKeywords_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Stops further handling of the Enter keystroke, so it only starts a search.
                e.SuppressKeyPress = true;
                btnSearch.PerformClick();
            }
        }

        private void listViewBookings_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = SelectedBooking != null;
        }

        private void listViewBookings_DoubleClick(object sender, EventArgs e)
        {
            btnOK.PerformClick();
        }
    }
}
