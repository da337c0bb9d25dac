/*
 * Picks a truck number. Every edit of the text calls FindTrucks with false, and the search button
 * calls it with true on a worker thread. Clicking a row copies its truck number into the text box,
 * and a double-click accepts it. OK needs only non-blank text, so a number that matches no truck
 * is accepted too.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// Finds a truck by its truck or plate number. A truck number that no truck has is accepted too.
    /// </summary>
    public partial class TruckSelectForm : Form
    {
        private static readonly string LogSource = "TruckSelectForm";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);
        /// <summary>
        /// Set while a row selection writes the text box, so TextChanged does not search again and
        /// replace the list being clicked.
        /// </summary>
        private bool _selecting;

        public TruckSelectForm()
        {
            InitializeComponent();

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        internal Session Session { get; set; }

        public string TruckNumber
        {
            // Trimmed, so "  AB12 " gives "AB12" and blank text leaves OK disabled.
            get { return txtTruckNum.Text.Trim(); }
            set { txtTruckNum.Text = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Selects the preset number so typing replaces it.
            txtTruckNum.SelectAll();
        }

        private void ShowTrucks(List<Truck> trucks)
        {
            listViewTrucks.BeginUpdate();
            listViewTrucks.Items.Clear();
            foreach (Truck truck in trucks)
            {
                var item = new ListViewItem(truck.TruckNumber);
                item.SubItems.Add(truck.PlateNumber);
                item.SubItems.Add(truck.Class);
                // The tare is shown only when positive, with group separators in the current
                // culture; for example 12500 gives "12,500 kg".
                item.SubItems.Add(truck.TareWeightInKg > 0 ? string.Format("{0:#,##0} kg", truck.TareWeightInKg) : string.Empty);
                item.SubItems.Add(truck.CustomerNumber.ToString());
                listViewTrucks.Items.Add(item);
            }
            listViewTrucks.EndUpdate();
        }

        private void txtTruckNum_TextChanged(object sender, EventArgs e)
        {
            // Only a non-blank number enables OK.
            btnOK.Enabled = TruckNumber.Length > 0;
            if (!_selecting)
            {
                ShowTrucks(Session.Trucks.FindTrucks(TruckNumber, false));
            }
        }

        private async void btnSearchServer_Click(object sender, EventArgs e)
        {
            // The text is read on the UI thread before the search moves to the worker thread.
            string keyword = TruckNumber;
            btnSearchServer.Enabled = false;
            UseWaitCursor = true;
            try
            {
                ShowTrucks(await Task.Run(() => Session.Trucks.FindTrucks(keyword, true)));
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to find trucks on the server: {0}", ex.Message));
                m_formLogger.ShowMessageBox(this, string.Format("Failed to find trucks on the server: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Restores the cursor and the button after both success and failure.
                UseWaitCursor = false;
                btnSearchServer.Enabled = true;
            }
        }

        private void listViewTrucks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared; then there is nothing to copy.
            if (listViewTrucks.SelectedItems.Count == 0)
            {
                return;
            }

            _selecting = true;
            TruckNumber = listViewTrucks.SelectedItems[0].Text;
            _selecting = false;
        }

        private void listViewTrucks_DoubleClick(object sender, EventArgs e)
        {
            // A double-click accepts only when OK could be clicked.
            if (btnOK.Enabled)
            {
                btnOK.PerformClick();
            }
        }
    }
}
