/*
 * Shows the tare weights of the ticket's truck and container and their total in tonnes, and saves
 * a new truck tare that is typed or read from the selected scale. RefreshView redraws everything
 * from the view model after loading and after each save attempt. Saving needs a truck record and
 * text that parses as a positive tonne amount. TareWeightUpdated tells the caller whether a save
 * succeeded.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GenLib.Periphery.Scale;
using GenLib.Utils;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// The tare weight of the ticket's truck: shows it, and saves a new one read from the selected scale or typed.
    /// </summary>
    public partial class TareWeightForm : Form
    {
        private static readonly string LogSource = "TareWeightForm";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        public TareWeightForm()
        {
            InitializeComponent();

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        internal TicketViewModel ViewModel { get; set; }

        /// <summary>
        /// Whether a new tare weight of the truck has been saved.
        /// </summary>
        public bool TareWeightUpdated { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // btnReadScale_Click dereferences SelectedScale, so the button stays off when no scale
            // is selected.
            btnReadScale.Enabled = ViewModel.SelectedScale != null;
            RefreshView();
        }

        private static string GetTonneText(WeightData weight)
        {
            // A zero weight counts as unknown and shows "N/A"; other weights are converted to
            // tonnes first.
            return weight.IsZero ? "N/A" : WeightData.GetStandardWeightText(weight.ConvertTo(UnitOfMessure.Tonne));
        }

        private void RefreshView()
        {
            Ticket ticket = ViewModel.Ticket;
            Truck truck = ViewModel.Truck;

            // The plate number is added in parentheses only when the ticket has one.
            labTruck.Text = string.IsNullOrEmpty(ticket.TruckPlateNumber)
                ? string.Format("Truck {0}", ticket.TruckNumber)
                : string.Format("Truck {0} ({1})", ticket.TruckNumber, ticket.TruckPlateNumber);
            labTruckTare.Text = GetTonneText(ViewModel.TruckTareWeight);
            if (truck != null && truck.TareWeightExpiryDate.HasValue)
            {
                labTruckTare.Text += string.Format("\nexpires {0:d}", truck.TareWeightExpiryDate);
            }
            // An expired truck tare is shown in red.
            labTruckTare.ForeColor = ViewModel.TruckTareWeightExpired ? Color.Firebrick : Color.Black;
            labContainerTare.Text = GetTonneText(ViewModel.ContainerTareWeight);
            labTotalTare.Text = GetTonneText(ViewModel.TotalTareWeight);
            // OK is possible only once a total tare is known, meaning it is non-zero.
            btnOK.Enabled = !ViewModel.TotalTareWeight.IsZero;
            // Checks the save button again after a refresh; the handler ignores its arguments, so
            // nulls are fine here.
            txtWeight_TextChanged(null, null);
        }

        private void btnReadScale_Click(object sender, EventArgs e)
        {
            WeightData weight = ViewModel.SelectedScale.LatestWeight.Weight.ConvertTo(UnitOfMessure.Tonne);
            // Formats in tonnes with up to three decimals and '.' so the text parses back as "t";
            // for example 14.25 t gives "14.25".
            txtWeight.Text = weight.Amount.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private void txtWeight_TextChanged(object sender, EventArgs e)
        {
            WeightData weight;
            btnSave.Enabled = ViewModel.Truck != null && WeightData.TryParse(txtWeight.Text, "t", out weight) && weight.Amount > 0;
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            WeightData weight;
            // The button could be clicked only after txtWeight_TextChanged accepted this text.
            WeightData.TryParse(txtWeight.Text, "t", out weight);
            // Disabled while saving to block a second click; RefreshView turns it back on through
            // the text check.
            btnSave.Enabled = false;

            try
            {
                await ViewModel.SaveTruckTareWeight(weight);
                TareWeightUpdated = true;
                Logger.Info(LogSource, string.Format("Saved tare weight {0} of truck {1}.", weight, ViewModel.Ticket.TruckNumber));
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to save the tare weight: {0}", ex));
                m_formLogger.ShowMessageBox(this, string.Format("Failed to save the truck's tare weight: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Runs after success and after failure, so the shown weights and buttons follow the
            // view model.
            RefreshView();
        }
    }
}
