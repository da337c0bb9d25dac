/*
 * Edits the volume of a ticket and shows its billing unit. Each text change is checked by the view
 * model, and a valid decimal is written to it at once. The unit label follows BillingUpdated, and
 * the box turns pink while the combined saving and completing validation names the VolumeAmount
 * field. Assigning ViewModel subscribes to both events and shows the current volume.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeighbridgeModule.Model;
using WeighbridgeModule.ViewModel;
using ValidationResult = RMSLib.AppData.ValidationResult;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// The volume of a ticket billed by volume; replaces the weight panel.
    /// </summary>
    public partial class TicketVolumneEditor : UserControl
    {
        private TicketViewModel _viewModel;
        private bool _refreshing;

        public TicketVolumneEditor()
        {
            InitializeComponent();
        }

        internal TicketViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                // Each assignment adds another subscription to each event.
                _viewModel.ValidationResultUpdated += ViewModel_ValidationResultUpdated;
                _viewModel.BillingUpdated += ViewModel_BillingUpdated;

                Ticket ticket = _viewModel.Ticket;
                // Suppresses TextChanged while the box is filled from the ticket, so loading does
                // not validate or write the value back.
                _refreshing = true;
                txtVolume.Text = TicketViewModel.GetVolumeText(ticket.VolumeAmount, ticket.BillingUnit, false);
                _refreshing = false;
                // Set from the view model here and again on each BillingUpdated, so it follows
                // billing changes.
                labUnit.Text = _viewModel.BillingUnit;
            }
        }

        private void txtVolume_TextChanged(object sender, EventArgs e)
        {
            if (_refreshing)
            {
                return;
            }

            decimal v;
            string error = _viewModel.ValidateVolumeInput(txtVolume.Text, out v);
            labMessage.Text = error;
            // A null error means the input is valid and also clears the message; invalid input
            // leaves the ticket's volume unchanged.
            if (error == null)
            {
                _viewModel.UpdateVolume(v);
            }
        }

        private void ViewModel_BillingUpdated(object sender, StatusMessageEventArgs e)
        {
            labUnit.Text = _viewModel.BillingUnit;
        }

        private void ViewModel_ValidationResultUpdated(object sender, EventArgs e)
        {
            ValidationResult result = ValidationResult.Combine(_viewModel.ValidationResultForSaving, _viewModel.ValidationResultForCompleting);
            // Both validation results are combined, so a volume problem found by either one marks
            // the box.
            txtVolume.BackColor = result.FindByFieldName("VolumeAmount") != null ? Color.Pink : SystemColors.Window;
        }
    }
}
