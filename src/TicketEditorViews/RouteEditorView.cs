/*
 * Lists the route summaries of the ticket's truck for the view model's booking date range and
 * writes the chosen route's id back to the ticket. The routes are loaded in the background once
 * the control loads, and the list is enabled only while the view model's WasteTypeEnabled is true,
 * which is checked again on every validation update. m_routes and the list rows are kept in the
 * same order, so a selected row index is also a route index. Each finished load raises
 * RouteSumCountUpdated so the owner can read RouteSumCount.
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
    /// The route summaries of the truck, one of which a ticket can refer to.
    /// </summary>
    public partial class RouteEditorView : UserControl
    {
        private static readonly string LogSource = "RouteEditorView";

        private TicketViewModel _viewModel;
        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        /// <summary>
        /// Same order as listRoutes rows; empty until a load finishes, and reset to empty when a
        /// load fails.
        /// </summary>
        private List<RouteSummary> m_routes = new List<RouteSummary>();

        public RouteEditorView()
        {
            InitializeComponent();
            m_formLogger.AttachButtonLogging(this);
        }

        internal TicketViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public event EventHandler RouteSumCountUpdated;

        public int RouteSumCount
        {
            get { return m_routes.Count; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The designer has no view model, so the rest would dereference null.
            if (DesignMode)
            {
                return;
            }

            // ViewModel must be assigned before the control loads.
            ViewModel.ValidationResultUpdated += ViewModel_ValidationResultUpdated;
            listRoutes.Enabled = ViewModel.WasteTypeEnabled;

            // Not awaited, so OnLoad returns before the routes appear; the load catches its own
            // errors.
            LoadRouteSummaryList().FireAndForget();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Detaches the handlers this control added to the view model, so a disposed control is
            // no longer called back.
            EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(_viewModel, this);
            base.Dispose(disposing);
        }

        private void ViewModel_ValidationResultUpdated(object sender, EventArgs e)
        {
            listRoutes.Enabled = ViewModel.WasteTypeEnabled;
        }

        public void SaveDataToViewModel()
        {
            // With no row selected, the ticket's RouteSumId keeps its current value.
            if (listRoutes.SelectedIndices.Count > 0)
            {
                ViewModel.Ticket.RouteSumId = m_routes[listRoutes.SelectedIndices[0]].Id;
            }
        }

        /// <summary>
        /// Selects the first route of a regular (not ad hoc) service.
        /// </summary>
        /// <returns>true if there is one.</returns>
        public bool SelectFirstRegularRoute()
        {
            // Routes with ServiceType.Unknown count as ad hoc. Because rows follow m_routes order,
            // the found index is also the row to select; before a load finishes the list is empty
            // and this returns false.
            int index = m_routes.FindIndex(e => e.ServiceType != ServiceType.Unknown);
            if (index < 0)
            {
                return false;
            }

            listRoutes.Items[index].Selected = true;
            return true;
        }

        private async Task LoadRouteSummaryList()
        {
            // The view model values are read on the UI thread before any await, and the background
            // call uses these copies.
            var vm = ViewModel;
            string truckNumber = vm.Ticket.TruckNumber;
            DateTime startDate = vm.BookingStartDate;
            DateTime endDate = vm.BookingEndDate;

            ShowMessage(Resources.Loading, string.Format("Loading the routes of {0}...", truckNumber), SystemColors.ControlText);

            try
            {
                // Runs on the thread pool; the await resumes on the UI thread, so the list can be
                // filled below.
                m_routes = await Task.Run(() => vm.Session.LoadRouteSummaryList(truckNumber, startDate, endDate));

                if (m_routes.Count == 0)
                {
                    ShowMessage(Resources.CommonInfo, string.Format("No routes of {0} from {1:d} to {2:d}.", truckNumber, startDate, endDate), SystemColors.ControlText);
                }
                else
                {
                    ShowMessage(null, string.Empty, SystemColors.ControlText);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to load the routes of truck {0}: {1}", truckNumber, ex));
                // After a failure the list is still cleared and the count event still fires, now
                // with zero routes.
                m_routes = new List<RouteSummary>();
                ShowMessage(Resources.CommonError, string.Format("Failed to load the routes: {0}", ex.Message), Color.Firebrick);
            }

            Logger.Info(LogSource, string.Format("{0} routes of truck {1}", m_routes.Count, truckNumber));

            listRoutes.BeginUpdate();
            listRoutes.Items.Clear();
            foreach (RouteSummary item in m_routes)
            {
                var lvItem = listRoutes.Items.Add(item.RouteNumber);
                lvItem.SubItems.Add(item.RouteDate.HasValue ? item.RouteDate.Value.ToShortDateString() : string.Empty);
                lvItem.SubItems.Add(item.ServiceCode);
                // Selects again the route the ticket already refers to, if it is among those
                // loaded.
                lvItem.Selected = item.Id == vm.Ticket.RouteSumId;
            }
            listRoutes.EndUpdate();

            RouteSumCountUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void ShowMessage(Image image, string message, Color color)
        {
            labMessage.Image = image;
            // Pads the text when an image is shown, so the text and the image do not overlap.
            labMessage.Text = image == null ? message : "      " + message;
            labMessage.ForeColor = color;
            // The label is hidden on an empty message, as after a successful load that found
            // routes.
            labMessage.Visible = !string.IsNullOrEmpty(message);
        }
    }
}
