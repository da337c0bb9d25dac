/*
 * Edits the quantity of a ticket. Each text change is checked by the view model, and a valid value
 * is written to it at once. The box turns pink while the combined saving and completing validation
 * names the Quantity field. Assigning ViewModel subscribes to validation updates and shows the
 * current quantity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeighbridgeModule.ViewModel;
using ValidationResult = RMSLib.AppData.ValidationResult;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// The quantity of a ticket billed by quantity; replaces the weight panel.
    /// </summary>
    public partial class TicketQuantityEditor : UserControl
    {
        private TicketViewModel _viewModel;
        private bool _refreshing;

        public TicketQuantityEditor()
        {
            InitializeComponent();
        }

        internal TicketViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                // Each assignment adds another subscription.
                _viewModel.ValidationResultUpdated += ViewModel_ValidationResultUpdated;

                // Suppresses TextChanged while the box is filled from the ticket, so loading does
                // not validate or write the value back.
                _refreshing = true;
                txtQuantity.Text = _viewModel.Ticket.Quantity.ToString();
                _refreshing = false;
            }
        }

        private void txtQuantity_TextChanged(object sender, EventArgs e)
        {
            if (_refreshing)
            {
                return;
            }

            int n;
            string error = _viewModel.ValidateQuantityInput(txtQuantity.Text, out n);
            labMessage.Text = error;
            // A null error means the input is valid and also clears the message; invalid input
            // leaves the ticket's quantity unchanged.
            if (error == null)
            {
                _viewModel.UpdateQuantity(n);
            }
        }

        private void ViewModel_ValidationResultUpdated(object sender, EventArgs e)
        {
            ValidationResult result = ValidationResult.Combine(_viewModel.ValidationResultForSaving, _viewModel.ValidationResultForCompleting);
            // Both validation results are combined, so a quantity problem found by either one
            // marks the box.
            txtQuantity.BackColor = result.FindByFieldName("Quantity") != null ? Color.Pink : SystemColors.Window;
        }
    }
}
