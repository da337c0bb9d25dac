/*
 * Shows a ticket's in, out and net weights under a multi-scale selector and lets the user capture,
 * type in or tare them. OnLoad subscribes to the view model's events: weight and billing updates
 * redraw the values, validation changes recolour fields and toggle visibility, and scale selection
 * is mirrored both ways between the scale view and ViewModel.SelectedScaleId. ViewModel must be
 * assigned before the control loads, because OnLoad dereferences it without a check. Button
 * handlers pass their results to the view model. The display changes only when the view model
 * raises WeightUpdated or BillingUpdated.
 */
using System;
using System.Windows.Forms;
using GenLib.Periphery.Scale;
using RMSLib;
using WeighbridgeModule.Model;
using WeighbridgeModule.Properties;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;
using ValidationResult = RMSLib.AppData.ValidationResult;
using GenLib.Utils;
using System.Drawing;

namespace WeighbridgeModule.TicketEditorViews
{
    public partial class WeightEditorView : UserControl
    {
        /// <summary>
        /// The setter only stores the reference; event subscription happens once in OnLoad, so the
        /// model must be in place before load and is not re-subscribed if replaced later.
        /// </summary>
        private TicketViewModel _viewModel;
        private readonly FormLogger m_formLogger = new FormLogger("WeightEditorView");

        public WeightEditorView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the child buttons it is handed already exist.
            m_formLogger.AttachButtonLogging(this);
        }

        internal TicketViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer no ViewModel is assigned, so return before any dereference of it.
            if (DesignMode)
            {
                return;
            }

            // When critical fields are read-only the user cannot change the scale.
            multiScaleView1.Selectable = !ViewModel.CriticalFieldsReadOnly;
            multiScaleView1.SelectedScaleChanged += MultiScaleView1_SelectedScaleChanged;
            if (!string.IsNullOrEmpty(ViewModel.SelectedScaleId))
                multiScaleView1.SelectScale(ViewModel.SelectedScaleId);

            ViewModel.WeightUpdated += ViewModel_WeightUpdated;
            ViewModel.BillingUpdated += ViewModel_BillingUpdated;
            ViewModel.ValidationResultUpdated += ViewModel_ValidationResultChanged;
            ViewModel.SelectedScaleIdChanged += ViewModel_SelectedScaleIdChanged;

            // The handler ignores its arguments, so calling it with nulls pushes the current id,
            // even a null one, into the scale view once at load.
            ViewModel_SelectedScaleIdChanged(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            multiScaleView1.Dispose();            
            base.Dispose(disposing);
        }

        private void ViewModel_WeightUpdated(object sender, EventArgs e)
        {
            RefreshWeight();
        }

        private void ViewModel_BillingUpdated(object sender, StatusMessageEventArgs e)
        {
            RefreshWeight();
        }

        private void MultiScaleView1_SelectedScaleChanged(object sender, EventArgs e)
        {
            // A cleared selection maps to a null id. The Update buttons need both their side
            // enabled and a scale resolved from the id just set.
            ViewModel.SelectedScaleId = multiScaleView1.SelectedScale == null ? null : multiScaleView1.SelectedScale.Scale.Id;
            btnUpdateWeightIn.Enabled = ViewModel.WeightInEnabled && ViewModel.SelectedScale != null;
            btnUpdateWeightOut.Enabled = ViewModel.WeightOutEnabled && ViewModel.SelectedScale != null;
        }

        private void ViewModel_SelectedScaleIdChanged(object sender, EventArgs e)
        {
            multiScaleView1.SelectScale(ViewModel.SelectedScaleId);
        }

        private void ViewModel_ValidationResultChanged(object sender, EventArgs e)
        {
            UpdateButtonStatus();

            // A field flagged by either the saving or the completing rules is coloured, matched by
            // the view-model property name given as a string.
            ValidationResult result = ValidationResult.Combine(_viewModel.ValidationResultForSaving, _viewModel.ValidationResultForCompleting);

            SetTextBoxColor(txtWeightIn, result.FindByFieldName("WeightInText") != null);
            SetTextBoxColor(txtWeightOut, result.FindByFieldName("WeightOutText") != null);
            SetTextBoxColor(labNetWeight, result.FindByFieldName("WeightNet") != null);
        }

        /// <summary>
        /// Capture buttons also need a selected scale, while the manual Modify buttons depend only
        /// on whether that side may change.
        /// </summary>
        public void UpdateAmendableFields()
        {
            TicketViewModel viewModel = ViewModel;
            btnUpdateWeightIn.Enabled = viewModel.WeightInEnabled && viewModel.SelectedScale != null;
            btnUpdateWeightOut.Enabled = viewModel.WeightOutEnabled && viewModel.SelectedScale != null;

            btnModifyWeightIn.Enabled = viewModel.WeightInEnabled;
            btnModifyWeightOut.Enabled = viewModel.WeightOutEnabled;
        }

        /// <summary>
        /// PerformClick goes through the normal Click handler, and WinForms raises Click only when
        /// the button can be selected, so a hidden or disabled button ignores these calls.
        /// </summary>
        public void ClickWeightInButton()
        {
            btnUpdateWeightIn.PerformClick();
        }
        public void ClickWeightOutButton()
        {
            btnUpdateWeightOut.PerformClick();
        }

        private void SetTextBoxColor(Control box, bool hasError)
        {
            box.BackColor = (hasError == false) ? System.Drawing.SystemColors.Control : System.Drawing.Color.Pink;
        }

        public void UpdateButtonStatus()
        {
            // Read-only hides the scale view and all four capture and modify buttons; the tare
            // button's visibility is decided separately in RefreshWeight.
            bool readOnly = _viewModel.CriticalFieldsReadOnly;
            multiScaleView1.Visible = !readOnly;
            btnUpdateWeightIn.Visible = !readOnly;
            btnUpdateWeightOut.Visible = !readOnly;
            btnModifyWeightIn.Visible = !readOnly;
            btnModifyWeightOut.Visible = !readOnly;
        }

        /// <summary>
        /// Refreshes the weight out, weight in, net weight fields based on the data in the ViewModel
        /// </summary>
        public void RefreshWeight()
        {
            var ticket = _viewModel.Ticket;
            ticket.GetBillingUnitForWeight();

            Control tareLabel = null;
            Label grossLabel = null;

            // For In tickets the first weighing is gross and the second tare; Out reverses this.
            // The tare button's enabled state follows whichever side holds tare.
            if (ticket.ServiceFunction == TicketServiceFunction.In)
            {
                labWeightIn.Text = "Gross:";
                labWeightOut.Text = "Tare:";
                labWeightIn.Image = Resources.WeightGross;
                labWeightOut.Image = Resources.WeightTare;

                grossLabel = txtWeightIn;
                tareLabel = txtWeightOut;
                btnTareWeight.Enabled = _viewModel.WeightOutEnabled;
            }
            else if (ticket.ServiceFunction == TicketServiceFunction.Out)
            {
                labWeightIn.Text = "Tare:";
                labWeightOut.Text = "Gross:";
                labWeightIn.Image = Resources.WeightTare;
                labWeightOut.Image = Resources.WeightGross;

                grossLabel = txtWeightOut;
                tareLabel = txtWeightIn;
                btnTareWeight.Enabled = _viewModel.WeightInEnabled;
            }
            else
            {
                // Any other service function clears both captions and leaves grossLabel and
                // tareLabel null, which skips the max-weight warning and hides the tare button
                // below.
                labWeightIn.Text = string.Empty;
                labWeightOut.Text = string.Empty;
                labWeightIn.Image = null;
                labWeightOut.Image = null;
            }

            if (grossLabel != null)
            {
                if (ViewModel.GrossWeightExceedsMax)
                {
                    grossLabel.Image = Resources.Error;
                    grossLabel.BackColor = Color.Wheat;
                    toolTip1.SetToolTip(grossLabel, "Gross weight exceeds the truck's max weight.");
                }
                else
                {
                    grossLabel.Image = null;
                    // This overwrites any pink set by validation colouring on the same label, so
                    // whichever of RefreshWeight or ViewModel_ValidationResultChanged runs last
                    // decides the gross field's colour.
                    grossLabel.BackColor = BackColor;
                    toolTip1.SetToolTip(grossLabel, string.Empty);
                }

            }

            if (tareLabel == null)
            {
                btnTareWeight.Visible = false;
            }
            else
            {
                var tareWeight = _viewModel.TotalTareWeight;

                btnTareWeight.Visible = true;

                // A zero total tare shows "Modify" instead of a weight; otherwise the tare is
                // shown in tonnes regardless of the billing unit.
                if (tareWeight.IsZero)
                {
                    btnTareWeight.Text = "Modify";
                }
                else
                {
                    btnTareWeight.Text = WeightData.GetStandardWeightText(tareWeight.ConvertTo(UnitOfMessure.Tonne));
                }

                // The button is laid over the tare value label at the same position and height,
                // keeping its designer width. For example, on an In ticket the tare label
                // txtWeightOut sits at (128, 36) with height 25, so the button moves there and
                // becomes 25 high.
                btnTareWeight.Location = new System.Drawing.Point(tareLabel.Location.X, tareLabel.Location.Y);
                btnTareWeight.Height = tareLabel.Height;
            }


            //set the values from view model to view
            txtWeightIn.Text = _viewModel.WeightInText;
            // The asterisk beside a weight is shown only when that weight came from manual input.
            labWeightInManual.Visible = _viewModel.Ticket.WeightInSource == TicketWeightSource.ManualInput;

            txtWeightOut.Text = _viewModel.WeightOutText;
            labWeightOutManual.Visible = _viewModel.Ticket.WeightOutSource == TicketWeightSource.ManualInput;

            labNetWeight.Text = _viewModel.FormatWeightText(ticket.WeightNet);
            
            // The billing-unit caption is filled in but kept hidden.
            label16.Text = _viewModel.BillingUnit;
            label16.Visible = false;
        }

        private void btnUpdateWeightIn_Click(object sender, EventArgs e)
        {
            ViewModel.UpdateWeightInUsingSelectedScale();
        }

        private void btnUpdateWeightOut_Click(object sender, EventArgs e)
        {
            ViewModel.UpdateWeightOutUsingSelectedScale();
        }

        private void btnModifyWeightIn_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;


            using (ManualWeightInputForm w = new ManualWeightInputForm())
            {
                w.StartPosition = FormStartPosition.Manual;
                // The dialog's right edge lines up with the button's right edge, 2 pixels below
                // it. With the 31-pixel button and a 200-pixel-wide dialog, the offset is 31 - 200
                // = -169, so the dialog opens leftward.
                w.Location = button.PointToScreen(new System.Drawing.Point(button.Width - w.Width, button.Height + 2));
                // The dialog starts from the current in-weight expressed in the ticket's billing
                // unit, and the edited value goes back through the view model only on OK.
                w.Weight = ViewModel.Ticket.WeightIn.ConvertTo(ViewModel.Ticket.GetBillingUnitForWeight());

                if (w.ShowDialog(this) == DialogResult.OK)
                {
                    ViewModel.UseManualWeightIn(w.Weight);
                }
            }
        }

        private void btnModifyWeightOut_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            using (ManualWeightInputForm w = new ManualWeightInputForm())
            {
                w.StartPosition = FormStartPosition.Manual;                        
                w.Location = button.PointToScreen(new System.Drawing.Point(button.Width - w.Width, button.Height + 2));
                // Same placement and unit conversion as the weight-in dialog, applied to the
                // out-weight.
                w.Weight = ViewModel.Ticket.WeightOut.ConvertTo(ViewModel.Ticket.GetBillingUnitForWeight());

                if (w.ShowDialog(this) == DialogResult.OK)
                {
                    ViewModel.UseManualWeightOut(w.Weight);
                }
            }
        }

        private void btnTareWeight_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            using (TareWeightForm w = new TareWeightForm())
            {
                w.StartPosition = FormStartPosition.Manual;
                w.Location = button.PointToScreen(new System.Drawing.Point(button.Width - w.Width, button.Height + 2));
                w.ViewModel = ViewModel;
                // The truck tare is applied on OK and also when the dialog reports
                // TareWeightUpdated, so a change made inside the dialog takes effect even if it is
                // closed another way.
                if (w.ShowDialog(this) == DialogResult.OK || w.TareWeightUpdated)
                {
                    _viewModel.UseTruckTareWeight();
                }
            }
        }
    }
}
