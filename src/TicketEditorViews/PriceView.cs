/*
 * Shows a ticket's billing rate and minimum weight, plus the tax and charge figures for the
 * ticket, its extra items and the grand total, all read as ready-made text from a TicketViewModel.
 * The user can override, discard or recalculate the price from here. ViewModel must be assigned
 * before the control loads. OnLoad then subscribes to the billing, weight and validation events,
 * and each handler ends in RefreshView, which rewrites every label and then re-evaluates the
 * buttons. Every price change goes back through the view model, via OverridePrice,
 * DiscardOverriddenPrice or RecalculateTotalChargeAsync, not through the labels.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Model;
using WeighbridgeModule.Properties;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// The rate and the charges of a ticket and of its extra items, with the price override.
    /// </summary>
    public partial class PriceView : UserControl
    {
        /// <summary>
        /// Source name used both by the form logger and by the Logger.Info entry written when the
        /// price is overridden.
        /// </summary>
        private static readonly string LogSource = "PriceView";

        private TicketViewModel _viewModel;
        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        public PriceView()
        {
            InitializeComponent();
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

            // Only in design mode are the subscriptions and the first refresh skipped; outside it
            // a null ViewModel here throws NullReferenceException.
            if (DesignMode)
            {
                return;
            }

            ViewModel.BillingUpdated += ViewModel_BillingUpdated;
            ViewModel.WeightUpdated += ViewModel_WeightUpdated;
            ViewModel.ValidationResultUpdated += ViewModel_ValidationResultUpdated;

            RefreshView();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Runs whether disposing is true or false, and before base.Dispose.
            EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(_viewModel, this);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Colours the status label by message type: Error in red with an error icon, Progress with
        /// a loading icon, anything else as info. The full message also goes into the tooltip, and
        /// then all figures are redrawn.
        /// </summary>
        private void ViewModel_BillingUpdated(object sender, StatusMessageEventArgs e)
        {
            switch (e.Type)
            {
                case StatusMessageType.Error:
                    labStatus.Image = Resources.CommonError;
                    labStatus.ForeColor = Color.Firebrick;
                    break;
                case StatusMessageType.Progress:
                    labStatus.Image = Resources.Loading;
                    labStatus.ForeColor = SystemColors.ControlText;
                    break;
                default:
                    labStatus.Image = Resources.CommonInfo;
                    labStatus.ForeColor = SystemColors.ControlText;
                    break;
            }
            labStatus.Text = "      " + e.Message;
            toolTip1.SetToolTip(labStatus, e.Message);

            RefreshView();
        }

        private void ViewModel_WeightUpdated(object sender, EventArgs e)
        {
            RefreshView();
        }

        private void ViewModel_ValidationResultUpdated(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// Also called at the end of every RefreshView. Read-only critical fields disable all three
        /// buttons, and Discard is only enabled while the current rate comes from an overridden
        /// price.
        /// </summary>
        public void UpdateButtonStatus()
        {
            bool readOnly = ViewModel.CriticalFieldsReadOnly;

            btnOverridePrice.Enabled = ViewModel.AllowManualOverride && !readOnly;
            btnDiscardOverride.Enabled = ViewModel.CurrentRate.Source == BillingInfoSource.OverriddenPrice && !readOnly;
            btnRefresh.Enabled = !readOnly;
        }

        /// <summary>
        /// Every figure arrives as preformatted text from the view model and nothing is computed
        /// here. The minimum weight is inserted in its default string form, with no unit.
        /// </summary>
        private void RefreshView()
        {
            labRate.Text = string.Format("{0} {1}", ViewModel.BillingRateText, ViewModel.BillingUnitText);
            labMinWeight.Text = string.Format("Min. weight: {0}", ViewModel.MinimumWeight);

            labExcTaxName.Text = ViewModel.ExcTaxName;
            labTaxName.Text = ViewModel.TaxName;
            labIncTaxName.Text = ViewModel.IncTaxName;

            labChargeExcTax.Text = ViewModel.TotalChargeExcTax;
            labTax.Text = ViewModel.Tax;
            labChargeIncTax.Text = ViewModel.TotalChargeIncTax;

            labExtraItemTitle.Text = ViewModel.ExtraItemTitle;
            labExtraItemChargeExcTax.Text = ViewModel.ExtraItemChargeExcTax;
            labExtraItemTax.Text = ViewModel.ExtraItemTax;
            labExtraItemChargeIncTax.Text = ViewModel.ExtraItemChargeIncTax;

            labGrandTotalExcTax.Text = ViewModel.GrandTotalChargeExcTax;
            labGrandTax.Text = ViewModel.GrandTax;
            labGrandTotalIncTax.Text = ViewModel.GrandTotalChargeIncTax;

            UpdateButtonStatus();
        }

        /// <summary>
        /// Asks for a rate in a small dialog.
        /// </summary>
        /// <returns>false if cancelled.</returns>
        private bool AskForRate(ref decimal rate)
        {
            // Builds a modal dialog in code. The incoming rate is the starting value shown,
            // formatted with 0.00##, so 12.5 shows as 12.50 and 1.23456 as 1.2346.
            using (var form = new Form())
            {
                var label = new Label { Text = string.Format("Rate {0}:", ViewModel.BillingUnitText), Bounds = new Rectangle(10, 14, 130, 22), TextAlign = ContentAlignment.MiddleLeft };
                var txtRate = new TextBox { Text = rate.ToString("0.00##"), Bounds = new Rectangle(144, 14, 146, 22), TextAlign = HorizontalAlignment.Right };
                var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(110, 48, 85, 28) };
                var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(205, 48, 85, 28) };

                form.Text = "Override price";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowIcon = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Font = btnOverridePrice.Font;
                form.ClientSize = new Size(300, 84);
                form.Controls.AddRange(new Control[] { label, txtRate, btnOK, btnCancel });
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;

                // A modally shown form is hidden, not disposed, when it closes, so it can be shown
                // again. The loop repeats until a valid entry or Cancel, and the using block
                // disposes the form afterwards.
                while (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Currency style accepts the current culture's symbol and group separators, so
                    // in en-US "$1,234.50" gives 1234.50. A negative value such as -5 parses but
                    // fails the check. TryParse writes rate even on failure, so callers must
                    // ignore rate when false is returned.
                    if (decimal.TryParse(txtRate.Text, NumberStyles.Currency, CultureInfo.CurrentCulture, out rate) && rate >= 0)
                    {
                        return true;
                    }

                    m_formLogger.ShowMessageBox(this, "Please enter a valid rate.", "Override price", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }
        }

        #region event handlers

        private void btnOverridePrice_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current first billing rate.
            decimal rate = ViewModel.CurrentRate.BillingRate1;
            if (!AskForRate(ref rate))
            {
                return;
            }

            Logger.Info(LogSource, string.Format("Override the rate {0} with {1}", ViewModel.CurrentRate.BillingRate1, rate));

            // Only BillingRate1 of the ticket's embedded rate is replaced; the rest of that
            // BillingInfo is passed to OverridePrice as obtained.
            BillingInfo info = ViewModel.Ticket.GetEmbeddedRate();
            info.BillingRate1 = rate;
            ViewModel.OverridePrice(info);
        }

        private void btnDiscardOverride_Click(object sender, EventArgs e)
        {
            ViewModel.DiscardOverriddenPrice();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The task is not awaited, so the click returns before the recalculation ends.
            ViewModel.RecalculateTotalChargeAsync(true).FireAndForget();
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            using (var form = new Form())
            {
                var txtDetails = new TextBox();
                form.Text = "Billing details";
                form.ShowIcon = false;
                form.ShowInTaskbar = false;
                form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(560, 420);

                txtDetails.Dock = DockStyle.Fill;
                // This font is created here and disposed explicitly after the dialog closes,
                // because disposing the text box does not dispose a font assigned to it.
                txtDetails.Font = new Font("Consolas", 9.75F);
                txtDetails.Multiline = true;
                txtDetails.ReadOnly = true;
                txtDetails.ScrollBars = ScrollBars.Both;
                txtDetails.WordWrap = false;
                txtDetails.Text = ViewModel.BillingDetails;

                form.Controls.Add(txtDetails);
                // Clears the selection once the form is shown, so the details do not appear fully
                // selected.
                form.Shown += (a, b) => txtDetails.Select(0, 0);
                form.ShowDialog(this);
                txtDetails.Font.Dispose();
            }
        }

        #endregion event handlers
    }
}
