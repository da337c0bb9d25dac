/*
 * Shows and edits the booking, customer, PO number and suburb of the ticket held by a
 * TicketViewModel, writing user choices back through its SetBooking, SetCustomer and SetSuburb
 * methods. On load it starts two background lookups, one for the truck's bookings and one for the
 * customer, and each ends by rebuilding the controls from the ticket through RefreshView. The
 * m_refreshing flag is raised while code fills or selects combo items, so the change handlers do
 * not write those programmatic changes back. In both combo boxes item 0 means "none", so combo
 * indices are list indices plus one. ViewModel must be set before OnLoad and before any refresh or
 * save runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Model;
using WeighbridgeModule.Properties;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// The booking of the truck that a ticket refers to, its customer, PO number and suburb.
    /// </summary>
    public partial class BookingEditorView : UserControl
    {
        private static readonly string LogSource = "BookingEditorView";

        private TicketViewModel _viewModel;
        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        /// <summary>
        /// Its order matches cboBooking items from index 1 onward, so the two must only be rebuilt
        /// together.
        /// </summary>
        private List<Booking> m_bookings = new List<Booking>();
        /// <summary>
        /// Error text from the last failed load; cleared to null on success. UpdateMessage shows a
        /// booking error in preference to a customer error.
        /// </summary>
        private string m_bookingError;
        private string m_customerError;
        /// <summary>
        /// While true, both SelectedIndexChanged handlers return at once.
        /// </summary>
        private bool m_refreshing;

        public BookingEditorView()
        {
            InitializeComponent();
            m_formLogger.AttachButtonLogging(this);

            // Gives the combo its "(No booking)" item before any bookings are loaded.
            RefreshBookingList();
        }

        internal TicketViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                // Needs a view model with a Session, because the suburb list is rebuilt from its
                // Suburbs at once.
                RefreshSuburbList();
            }
        }

        public event EventHandler SelectedBookingChanged;
        public event EventHandler BookingCountUpdated;

        public int BookingCount
        {
            get { return m_bookings.Count; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The designer supplies no view model, so the lookups are skipped there.
            if (DesignMode)
            {
                return;
            }

            // Both tasks start without being awaited; either may finish first, and each refreshes
            // the view when done.
            LoadBookingList().FireAndForget();
            LoadCustomerInfo().FireAndForget();
        }

        public void UpdateAmendableFields()
        {
            bool enabled = ViewModel.BookingAndCustomerEnabled;
            cboBooking.Enabled = enabled;
            txtCustomerNum.ReadOnly = !enabled;
            txtPONumber.ReadOnly = !enabled;
            cboSuburb.Enabled = enabled;
        }

        public void RefreshView()
        {
            m_refreshing = true;

            var ticket = ViewModel.Ticket;

            // A booking that is not in the list leaves the selection empty.
            int index = m_bookings.FindIndex(e => e.BookingNum == ticket.BookingNum);
            // Example: an empty BookingNum selects item 0, "(No booking)". A booking found at list
            // index 2 selects item 3. A booking not in the list gives -1.
            cboBooking.SelectedIndex = string.IsNullOrEmpty(ticket.BookingNum) ? 0 : (index < 0 ? -1 : index + 1);
            // The "0.###" format keeps up to three decimals and drops trailing zeros, so 1234
            // shows "1234" and 12.5 shows "12.5". The save and lookup code compare against the
            // same format.
            txtCustomerNum.Text = ticket.CustomerNumber.ToString("0.###");
            txtCustomerName.Text = ticket.CustomerName;
            txtCustomerAddress.Text = (ticket.CustomerAddress ?? string.Empty).Replace("\n", " ");
            txtPONumber.Text = ticket.PONumber;
            // FindIndex returns -1 when nothing matches, and +1 turns that into 0, the empty item.
            // A match at list index i selects item i + 1.
            cboSuburb.SelectedIndex = ViewModel.Session.Suburbs.FindIndex(e => e.Name == ticket.SuburbName && e.State == ticket.SuburbState && e.PostCode == ticket.SuburbPostCode) + 1;

            m_refreshing = false;

            UpdateMessage();
        }

        public void SaveDataToViewModel()
        {
            SaveCustomerNumber();
            SavePONumber();
        }

        private void SaveCustomerNumber()
        {
            // An unchanged number returns here, which avoids a needless SetCustomer, charge
            // recalculation and server lookup.
            if (txtCustomerNum.Text.Trim() == ViewModel.Ticket.CustomerNumber.ToString("0.###"))
            {
                return;
            }

            string custNum = txtCustomerNum.Text.Trim();
            // Sets the customer from the local lookup at once. The server lookup started below may
            // replace it later.
            ViewModel.SetCustomer(custNum, ViewModel.Session.Customers.FindCustomer(custNum, false));
            ViewModel.RecalculateTotalChargeAsync(false).FireAndForget();
            LoadCustomerInfo().FireAndForget();
        }

        private void SavePONumber()
        {
            // A null PONumber counts as empty, so a blank box for a ticket with no PO number is
            // not treated as an edit.
            if (txtPONumber.Text.Trim() == (ViewModel.Ticket.PONumber ?? string.Empty))
            {
                return;
            }

            // Keeps the current booking number and replaces only the PO number.
            ViewModel.SetBooking(ViewModel.Ticket.BookingNum, txtPONumber.Text.Trim());
        }

        /// <summary>
        /// Loads the bookings of the truck, from the server if none are in the local database.
        /// </summary>
        public async Task LoadBookingList()
        {
            // Reads everything the background task needs on the UI thread before it starts.
            var vm = ViewModel;
            string truckNumber = vm.Ticket.TruckNumber;
            DateTime startDate = vm.BookingStartDate;
            DateTime endDate = vm.BookingEndDate;

            ShowMessage(Resources.Loading, string.Format("Loading the bookings of {0}...", truckNumber), SystemColors.ControlText);

            try
            {
                m_bookings = await Task.Run(() => vm.Session.FindBookingsByTruck(null, truckNumber, startDate, endDate, true));
                m_bookingError = null;
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to load the bookings of truck {0}: {1}", truckNumber, ex));
                // On failure the list is emptied, so the combo offers only "(No booking)" and the
                // error shows in labMessage.
                m_bookings = new List<Booking>();
                m_bookingError = string.Format("Failed to load the bookings: {0}", ex.Message);
            }

            Logger.Info(LogSource, string.Format("{0} bookings of truck {1}", m_bookings.Count, truckNumber));

            // The list must be rebuilt first, because RefreshView selects by index into the new
            // m_bookings.
            RefreshBookingList();
            RefreshView();

            // Raised after the refresh so handlers read the new BookingCount.
            BookingCountUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Looks the ticket's customer up on the server (or else in the local database) and shows its name and address.
        /// </summary>
        public async Task LoadCustomerInfo()
        {
            var vm = ViewModel;
            string custNum = vm.Ticket.CustomerNumber.ToString("0.###");
            Customer customer;

            try
            {
                customer = await Task.Run(() => vm.Session.Customers.FindCustomer(custNum, true));
                m_customerError = null;
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to load customer {0}: {1}", custNum, ex));
                m_customerError = string.Format("Failed to load customer #{0}: {1}", custNum, ex.Message);
                // Falls back to the local lookup, which may give null. The error text stays set
                // even when this succeeds.
                customer = vm.Session.Customers.FindCustomer(custNum, false);
            }

            if (vm.Ticket.CustomerNumber.ToString("0.###") != custNum)
            {
                return; // The customer was changed while this one was looked up: the lookup of the new one shows it.
            }

            // A customer that cannot be found never requires a PO number.
            vm.PONumberRequired = customer != null && customer.PurchaseOrderRequired;
            // The customer's details are copied onto the ticket only while critical fields may
            // still be changed.
            if (customer != null && !vm.CriticalFieldsReadOnly)
            {
                vm.SetCustomer(custNum, customer);
            }

            labPONumber.Text = vm.PONumberRequired ? "PO # *:" : "PO #:";
            labPONumber.ForeColor = vm.PONumberRequired ? Color.Firebrick : Color.Gray;
            toolTip1.SetToolTip(txtPONumber, vm.PONumberRequired ? "The customer requires a PO number." : string.Empty);

            RefreshView();
            vm.Validate();
        }

        private void RefreshBookingList()
        {
            m_refreshing = true;
            cboBooking.Items.Clear();
            cboBooking.Items.Add("(No booking)");
            foreach (Booking item in m_bookings)
            {
                cboBooking.Items.Add(string.Format("{0}  {1:d}  {2} {3}  {4}", item.BookingNum, item.TransDate, item.WasteType, item.ContainerType, item.CustomerName));
            }
            m_refreshing = false;
        }

        private void RefreshSuburbList()
        {
            m_refreshing = true;
            cboSuburb.Items.Clear();
            cboSuburb.Items.Add(string.Empty);
            foreach (Suburb item in ViewModel.Session.Suburbs)
            {
                cboSuburb.Items.Add(string.Format("{0} {1} {2}", item.Name, item.State, item.PostCode));
            }
            m_refreshing = false;
        }

        private void UpdateMessage()
        {
            string error = m_bookingError ?? m_customerError;
            if (!string.IsNullOrEmpty(error))
            {
                ShowMessage(Resources.CommonError, error, Color.Firebrick);
            }
            else if (ViewModel.LinkedCustomerMismatched)
            {
                ShowMessage(Resources.CommonWarn, string.Format("The customer is not the truck's customer (#{0:0.###}).", ViewModel.Truck.CustomerNumber), Color.DarkOrange);
            }
            else
            {
                ShowMessage(null, string.Empty, SystemColors.ControlText);
            }
        }

        private void ShowMessage(Image image, string message, Color color)
        {
            labMessage.Image = image;
            // The leading spaces keep the text clear of the image, which is drawn at the label's
            // middle left.
            labMessage.Text = image == null ? message : "      " + message;
            labMessage.ForeColor = color;
            // The tooltip holds the full text, because the label cuts long messages with an
            // ellipsis.
            toolTip1.SetToolTip(labMessage, message);
        }

        #region event handlers

        private void cboBooking_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, such as after the items are cleared.
            if (m_refreshing || cboBooking.SelectedIndex < 0)
            {
                return;
            }

            // Item 0 clears the booking; item n maps to m_bookings[n - 1].
            Booking booking = cboBooking.SelectedIndex == 0 ? null : m_bookings[cboBooking.SelectedIndex - 1];
            Logger.Info(LogSource, string.Format("Booking selected: {0}", booking == null ? "none" : booking.BookingNum));

            ViewModel.SetBooking(booking);
            SelectedBookingChanged?.Invoke(this, EventArgs.Empty);
        }

        private void cboSuburb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_refreshing || cboSuburb.SelectedIndex < 0)
            {
                return;
            }

            // Same offset as the booking combo: item 0 passes null, and item n maps to Suburbs[n -
            // 1].
            ViewModel.SetSuburb(cboSuburb.SelectedIndex == 0 ? null : ViewModel.Session.Suburbs[cboSuburb.SelectedIndex - 1]);
        }

        /// <summary>
        /// Validated fires only after the box loses focus with valid input, so the customer is not
        /// looked up on every keystroke.
        /// </summary>
        private void txtCustomerNum_Validated(object sender, EventArgs e)
        {
            SaveCustomerNumber();
        }

        private void txtPONumber_Validated(object sender, EventArgs e)
        {
            SavePONumber();
        }

        #endregion event handlers
    }
}
