/*
 * Edits one ticket in a modal form backed by a TicketViewModel, which the ViewModel setter hands
 * to the booking, route, hauler, weight, price and picture child views so they all share one
 * state. On load it subscribes to view model and child events, validates, and calls RefreshView to
 * copy view model state into labels, panels and button states. Before any save, pay or complete,
 * SaveDataToViewModel copies the text boxes, child editors and reference radios back into the
 * ticket. Saving, completing and paying then go through warning prompts, an optional payment
 * dialog, docket printing and the traffic light, and end by setting DialogResult to OK and
 * closing. The same form edits extra items: the internal constructor hides the header, reference
 * panel and workflow buttons for a sub-ticket, and btnAddExtraItem_Click opens a child editor on
 * the sub-ticket returned by AddSubTicket.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Config;
using WeighbridgeModule.Config.Shortcut;
using WeighbridgeModule.JasperPrinting;
using WeighbridgeModule.Model;
using WeighbridgeModule.Properties;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule.TicketEditorViews
{
    public partial class TicketEditor : Form
    {
        /// <summary>
        /// Tag passed to every Logger call and to the FormLogger, so all entries from this editor
        /// share one source name.
        /// </summary>
        private static readonly string LogSource = "TicketEditor";

        /// <summary>
        /// Backing field for ViewModel; it is assigned only through the property setter, which also
        /// pushes it into the child views.
        /// </summary>
        private TicketViewModel _viewModel;

        /// <summary>
        /// Created lazily by RefreshBillingType the first time the ticket bills by quantity or
        /// volume, then reused; null until that happens.
        /// </summary>
        private TicketQuantityEditor m_quantityEditor;
        private TicketVolumneEditor m_volumeEditor;

        /// <summary>
        /// Used for lifecycle and button logging and for every message box the editor shows.
        /// </summary>
        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        /// <summary>
        /// Builds the layout, hides the legislation panel when the installation setting is off,
        /// restores the stored position and size, and attaches logging. ViewModel is still null
        /// here, and OnLoad reads ViewModel.Ticket, so the form needs the view model from the
        /// internal constructor before it is shown.
        /// </summary>
        public TicketEditor()
        {
            InitializeComponent();

            // Lets the form receive key events before the focused control does.
            KeyPreview = true;

            if (!Program.InstallationSettings.Legislation.WasetflowNumber)
            {
                panelLegislation.Hide();
            }

            // Restores what SaveFormLocationAndSize stored when an editor last closed.
            Shared.RestoreFormLocationAndSize(this);

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so every child control exists before the
        /// ViewModel setter hands the view model to them.
        /// </summary>
        internal TicketEditor(TicketViewModel vm)
            : this()
        {
            ViewModel = vm;

            // An extra item is edited with only Save, Cancel and Correction left in the bottom
            // bar; DoSaveAndClose also skips docket printing and the traffic light for
            // sub-tickets.
            if (vm.Ticket.IsSubTicket)
            {
                panelTop.Hide();
                panelReference.Hide();
                panelLegislation.Hide();
                btnAddExtraItem.Hide();
                btnExtraItemList.Hide();
                btnComplete.Hide();
                btnMore.Hide();
                btnPay.Hide();
            }
        }

        /// <summary>
        /// Configured ticket editor shortcuts are checked before the focused control's own key
        /// handling; returning true consumes the keystroke.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ProcessShortcut(keyData))
            {
                return true;
            }
            
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Looks up the key combination in the TicketEditor shortcut scope and returns false when
        /// nothing matches, so normal processing continues. A matched shortcut returns true even
        /// when its command is none of the four handled here, so the key is consumed. Save and
        /// Complete go through PerformClick, which runs the same handlers; those handlers recheck
        /// SaveButtonEnabled and CompleteButtonEnabled themselves.
        /// </summary>
        private bool ProcessShortcut(Keys keyData)
        {
            var shortcut = Program.Settings.FindShortcut(ShortcutCommandScope.TicketEditor, keyData);
            if (shortcut == null)
            {
                return false;
            }

            Logger.Info(LogSource, string.Format("Found command {0}.{1} for shortcut keys {2}", shortcut.Scope, shortcut.Command, shortcut.ShortcutKeys));

            switch (shortcut.Command)
            {
                case ShortcutCommands.SaveTicket:
                    btnSave.PerformClick();
                    break;
                case ShortcutCommands.CompleteTicket:
                    btnComplete.PerformClick();
                    break;
                case ShortcutCommands.UpdateWeightIn:
                    weightEditor.ClickWeightInButton();
                    break;
                case ShortcutCommands.UpdateWeightOut:
                    weightEditor.ClickWeightOutButton();
                    break;
            }

            return true;
        }

        /// <summary>
        /// The discard prompt appears only when every condition holds: the form is closing as
        /// Cancel (the Cancel button, Escape or the title bar close), the critical fields are
        /// editable, the ticket is marked modified, and the setting asks for the prompt. Its
        /// default button is No, so pressing Enter keeps the editor open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel && !ViewModel.CriticalFieldsReadOnly && ViewModel.TicketIsModified
                && Program.Settings.PromptUserOnClosingTicketEditor)
            {
                var msg = "Ticket might have been modified, are you sure to discard all changes?";
                var res = m_formLogger.ShowMessageBox(this, msg, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.No)
                {
                    // Cancelling the close keeps the editor open with all edits intact.
                    e.Cancel = true;
                }
                else
                {
                    Logger.Info(LogSource, "Ticket editing is canceled. No changes is made.");
                }            
            }

            base.OnClosing(e);

            // Runs on every closing attempt, so the stored position and size are also written when
            // the close was cancelled above.
            Shared.SaveFormLocationAndSize(this);
        }

        /// <summary>
        /// Disposes the child editors and the view model once the form has closed, then writes the
        /// end-of-editing log line.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            bookingEditor.Dispose();
            haulerEditor.Dispose();
            weightEditor.Dispose();
            priceView.Dispose();
            ViewModel.Dispose();

            base.OnClosed(e);

            Logger.Info(LogSource, string.Format("<<<<<<<<<< End of editing ticket ({0}) <<<<<<<<<<", ViewModel.Ticket));
        }

        protected override void Dispose(bool disposing)
        {
            Logger.Info(LogSource, string.Format("Dispose, disposing:{0}", disposing));

            // components owns the tooltip and the context menu, both created with it in
            // InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The setter is private, so the view model can only be supplied by the internal
        /// constructor; it gives the same instance to all six child views.
        /// </summary>
        internal TicketViewModel ViewModel
        {
            get { return _viewModel; }
            private set
            {
                _viewModel = value;

                bookingEditor.ViewModel = _viewModel;
                routeEditor.ViewModel = _viewModel;
                haulerEditor.ViewModel = _viewModel;
                weightEditor.ViewModel = _viewModel;
                priceView.ViewModel = _viewModel;
                pictureListView1.ViewModel = _viewModel;
            }
        }

        /// <summary>
        /// Forwards to the hauler editor's flag. OnLoad, RefreshView and RefreshWeight set it true
        /// before programmatic updates and false afterwards.
        /// </summary>
        public bool SuppressWeightChangedEvent
        {
            get { return haulerEditor.SuppressWeightChangedEvent; }
            set { haulerEditor.SuppressWeightChangedEvent = value; }
        }

        /// <summary>
        /// A billing change may switch between the weight, quantity and volume panels.
        /// </summary>
        private void ViewModel_BillingUpdated(object sender, StatusMessageEventArgs e)
        {
            RefreshBillingType();
        }

        /// <summary>
        /// The order matters. The event handlers are attached before Validate, so the
        /// ValidationResultUpdated raised by Validate already reaches UpdateButtonStatus.
        /// Weight-change and total-charge updates stay suppressed during that first validation and
        /// are released before RefreshView. RefreshView sets the reference radios, and their
        /// CheckedChanged handlers call SaveDataToViewModel, which marks the ticket modified.
        /// TicketIsModified is therefore reset afterwards, so the close prompt only reacts to edits
        /// the user makes later.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SuspendLayout();
            Logger.Info(LogSource, ">>>>>>>>>>>>>");
            Logger.Info(LogSource, string.Format("Start editing ticket: {0}", ViewModel.Ticket));

            bookingEditor.SelectedBookingChanged += BookingEditor_SelectedBookingChanged;
            // Keeps the radio caption in step with the count, for example "Bookings (3)".
            bookingEditor.BookingCountUpdated += (a, b) => radBooking.Text = string.Format("Bookings ({0})", bookingEditor.BookingCount);
            // Each new route count also gives the one-time regular route auto-selection another
            // chance, since routes may arrive after the form has loaded.
            routeEditor.RouteSumCountUpdated += (a, b) =>
            {
                radRoute.Text = string.Format("Routes ({0})", routeEditor.RouteSumCount);
                SelectRegularRouteIfPossible();
            };

            SuppressWeightChangedEvent = true;
            ViewModel.SuppressTotalChargeUpdate = true;
            ViewModel.BillingUpdated += ViewModel_BillingUpdated;
            ViewModel.ValidationResultUpdated += ViewModel_ValidationResultChanged;
            ViewModel.Validate();
            SuppressWeightChangedEvent = false;
            ViewModel.SuppressTotalChargeUpdate = false;
            RefreshView();
            ViewModel.TicketIsModified = false;

            UpdateExtraItemCount();

            ResumeLayout();
        }

        /// <summary>
        /// Enables the editable parts from the view model flags; both reference radios follow
        /// WasteTypeEnabled, so the reference type can only change while the waste type can.
        /// </summary>
        private void UpdateAmendableFields()
        {
            btnModifyTruckNum.Enabled = ViewModel.ModifyTruckNumberEnabled;

            radBooking.Enabled = ViewModel.WasteTypeEnabled;
            radRoute.Enabled = ViewModel.WasteTypeEnabled;

            bookingEditor.UpdateAmendableFields();
            haulerEditor.UpdateAmendableFields();
            weightEditor.UpdateAmendableFields();
        }

        /// <summary>
        /// Runs after every validation result and at the end of RefreshView. The print menu item
        /// normally shares Save's state, because in editable mode it saves before printing.
        /// </summary>
        private void UpdateButtonStatus()
        {
            btnAddExtraItem.Enabled = !ViewModel.CriticalFieldsReadOnly;
            btnSave.Enabled = ViewModel.SaveButtonEnabled;
            menuPrintPreview.Enabled = btnSave.Enabled;

            // Once critical fields are read-only, the context menu handler skips saving whenever
            // Save is disabled, so the item is recaptioned as a plain preview and follows
            // PrintButtonEnabled instead.
            if (ViewModel.CriticalFieldsReadOnly)
            {
                menuPrintPreview.Text = "&Print preview";
                menuPrintPreview.Enabled = ViewModel.PrintButtonEnabled;
            }

            // Pay requires both flags: a ticket that needs paying but is not ready, or is ready
            // but owes nothing, keeps the button disabled.
            btnPay.Enabled = ViewModel.NeedToPay && ViewModel.ReadyToPay;
            btnComplete.Enabled = ViewModel.CompleteButtonEnabled;
            btnMakeCorrection.Enabled = ViewModel.MakeCorrectionEnabled;

            menuDeleteTicket.Enabled = ViewModel.DeleteTicketEnabled;
        }

        private void ViewModel_ValidationResultChanged(object sender, EventArgs e)
        {
            UpdateButtonStatus();
        }

        /// <summary>
        /// Shows an OK-only box with a warning icon through the form logger; used for sub-ticket
        /// errors and printing errors.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            m_formLogger.ShowMessageBox(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);            
        }

        #region methods for update view / model

        /// <summary>
        /// Pulls the whole visible state from the view model. The order matters: the comment and
        /// wasteflow boxes are filled before the radios are set, because a radio change calls
        /// SaveDataToViewModel, which writes those boxes back into the ticket. If the radios were
        /// set first, the previous box contents would overwrite the ticket's values.
        /// </summary>
        private void RefreshView()
        {
            SuppressWeightChangedEvent = true;
            var ticket = ViewModel.Ticket;

            labTicketNum.Text = _viewModel.TicketNumber;
            labCreateTime.Text = _viewModel.CreateTime;
            labUpdateTime.Text = _viewModel.UpdateTime;
            btnModifyDate.Enabled = !_viewModel.AllFieldsReadOnly;

            // A critical error takes over the status line: error icon, white text on firebrick.
            // The leading spaces leave room for the left-aligned icon.
            if (!string.IsNullOrEmpty(_viewModel.CriticalErrorMessage))
            {
                labStatus.Image = Resources.Error;
                labStatus.Text = string.Format("        {0}", _viewModel.CriticalErrorMessage);
                labStatus.ForeColor = Color.White;
                labStatus.BackColor = Color.Firebrick;
            }
            else
            {
                // Without an error the icon is removed and the colours are restored, so an earlier
                // error display does not remain after a refresh.
                labStatus.Image = null;
                labStatus.Text = _viewModel.Status;
                labStatus.ForeColor = _viewModel.Ticket.Status == TicketStatus.RejectedBySpotter ? Color.DarkRed : SystemColors.WindowText;
                labStatus.BackColor = labStatus.Parent.BackColor;
            }

            labTruckNum.Text = ticket.TruckNumber;

            // A plate number is appended in brackets, for example "ABC123" with plate "P1" becomes
            // "ABC123 (P1)".
            if (!string.IsNullOrEmpty(ticket.TruckPlateNumber))
            {
                labTruckNum.Text += string.Format(" ({0})", ticket.TruckPlateNumber);
            }

            // The colour is reset before every refresh so a previous "Expired" red does not carry
            // over to a valid or zero tare.
            labTruckTareWeight.ForeColor = Color.Black;
            // A zero total tare shows "N/A"; any other value is converted to tonnes and formatted
            // by the scale library's standard weight text.
            if (_viewModel.TotalTareWeight.IsZero)
            {
                labTruckTareWeight.Text = "N/A";
            }
            else
            {
                labTruckTareWeight.Text = GenLib.Periphery.Scale.WeightData.GetStandardWeightText(_viewModel.TotalTareWeight.ConvertTo(GenLib.Periphery.Scale.UnitOfMessure.Tonne));
                if (_viewModel.TruckTareWeightExpired)
                {
                    labTruckTareWeight.Text += " (Expired)";
                    labTruckTareWeight.ForeColor = Color.Firebrick;
                }
            }

            RefreshWeight();

            // Not awaited: the recalculation runs in the background while the refresh continues on
            // the UI thread.
            ViewModel.RecalculateTotalChargeAsync().FireAndForget();
    
            txtComments.Text = ticket.Comment;

            haulerEditor.RefreshView();

            // The wasteflow number becomes read-only together with the other critical fields.
            txtWasteflowNum.ReadOnly = ViewModel.CriticalFieldsReadOnly;
            txtWasteflowNum.Text = ticket.WasteFlowNumber;

            priceView.UpdateButtonStatus();
            weightEditor.UpdateButtonStatus();

            RefreshBillingType();  

            UpdateButtonStatus();
            UpdateAmendableFields();

            pictureListView1.UpdateView();

            bookingEditor.RefreshView();

            // Exactly one radio ends up checked: any reference type other than Booking shows the
            // route editor.
            radBooking.Checked = (ticket.ReferenceType == TicketReferenceType.Booking);
            radRoute.Checked = (ticket.ReferenceType != TicketReferenceType.Booking);
            // A newly created ticket may still be switched to Route here if a regular route is
            // available.
            SelectRegularRouteIfPossible();

            SuppressWeightChangedEvent = false;
        }

        /// <summary>
        /// Gives a lazily created editor the same bounds, anchor, dock and parent as panelWeight.
        /// Because all of them fill the same parent, they overlap, and BringToFront decides which
        /// one is seen.
        /// </summary>
        private void InsertPanel(Control panel)
        {
            // Reuse the layout of Panel Weight.

            var rect = new Rectangle(panelWeight.Location, panelWeight.Size);
            var parent = panelWeight.Parent;
            var anchor = panelWeight.Anchor;
            var dock = panelWeight.Dock;

            panel.Location = rect.Location;
            panel.Size = rect.Size;
            panel.Anchor = anchor;
            panel.Dock = dock;

            parent.Controls.Add(panel);
        }

        /// <summary>
        /// Chooses the panel by billing unit: Quantity and Volume create their editor on first use
        /// and bring it to the front, and any other unit brings panelWeight back to the front. The
        /// other panels are not hidden, only covered. For example, after switching from Quantity to
        /// Weight, the quantity editor is still Visible but sits behind panelWeight.
        /// </summary>
        private void RefreshBillingType()
        {
            var unit = _viewModel.BillingUnitType;

            if (unit == TicketBillingType.Quantity)
            {
                if (m_quantityEditor == null)
                {
                    m_quantityEditor = new TicketQuantityEditor();
                    m_quantityEditor.ViewModel = ViewModel;
                    InsertPanel(m_quantityEditor);                    
                }

                m_quantityEditor.Visible = true;
                // Enabled is re-evaluated on every call, so it tracks WasteTypeEnabled after
                // corrections or booking changes.
                m_quantityEditor.Enabled = _viewModel.WasteTypeEnabled;
                m_quantityEditor.BringToFront();
            }
            else if (unit == TicketBillingType.Volume)
            {
                if (m_volumeEditor == null)
                {
                    m_volumeEditor = new TicketVolumneEditor();
                    m_volumeEditor.ViewModel = ViewModel;
                    InsertPanel(m_volumeEditor);                    
                }

                m_volumeEditor.Visible = true;
                m_volumeEditor.Enabled = _viewModel.WasteTypeEnabled;
                m_volumeEditor.BringToFront();
            }
            else
            {
                panelWeight.Visible = true;
                panelWeight.BringToFront();
            }
        }

        /// <summary>
        /// Brackets the weight editor refresh with the suppression flag so the refresh is not
        /// treated as a weight change.
        /// </summary>
        private void RefreshWeight()
        {
            SuppressWeightChangedEvent = true;
            weightEditor.RefreshWeight();
            SuppressWeightChangedEvent = false;
        }
        #endregion methods for update view / model

        #region methods for update viewmodels

        /// <summary>
        /// Copies the form's own fields, then the hauler, booking and route editors, into the
        /// ticket. The reference type is Booking only when that radio is checked and Route
        /// otherwise, including when neither is checked. The ticket is marked modified on every
        /// call, even if no value changed.
        /// </summary>
        private void SaveDataToViewModel()
        {
            var ticket = ViewModel.Ticket;

            ticket.Comment = txtComments.Text;
            ticket.WasteFlowNumber = txtWasteflowNum.Text;

            haulerEditor.SaveDataToViewModel();

            bookingEditor.SaveDataToViewModel();
            routeEditor.SaveDataToViewModel();
            ticket.ReferenceType = (radBooking.Checked) ? TicketReferenceType.Booking : TicketReferenceType.Route;

            ViewModel.TicketIsModified = true;
        }

        /// <summary>
        /// Revalidates with the freshly copied data, then asks about the warnings in the result for
        /// saving; returns true when there are none or the user accepts them.
        /// </summary>
        private bool UserConfirmsAnyWarningBeforeSaving()
        {
            ViewModel.Validate();
            return UserConfirmsAnyWarning(ViewModel.ValidationResultForSaving);
        }

        /// <summary>
        /// Checks extra items before the ticket itself: any sub-ticket error stops completion with
        /// a message and no further questions. Sub-ticket warnings must be accepted, and then the
        /// main ticket's warnings for completing must be accepted too. Declining any prompt returns
        /// false.
        /// </summary>
        private bool UserConfirmsAnyWarningBeforeCompleting()
        {
            RMSLib.AppData.ValidationResult subTicketErrors;
            RMSLib.AppData.ValidationResult subTicketWarnings;

            ViewModel.ValidateSubTickets(out subTicketErrors, out subTicketWarnings);

            if (subTicketErrors.HasError)
            {
                var msg = string.Format(
                    "Unable to complete because of errors in Extra Items. \n\n{0}"
                    , subTicketErrors.GetAllErrorMessages()
                    );
                ShowErrorMessage(msg);
                return false;
            }

            if (subTicketWarnings.HasWarning && !UserConfirmsAnyWarning(subTicketWarnings))
            {
                return false;
            }

            ViewModel.Validate();
            return UserConfirmsAnyWarning(ViewModel.ValidationResultForCompleting);
        }

        private bool UserConfirmsAnyWarning(RMSLib.AppData.ValidationResult val)
        {
            // With no warnings the caller proceeds without any dialog.
            if (!val.HasWarning)
            {
                return true;
            }

            var msg = string.Format("{0}\n\nAre you sure to continue?", val.GetAllWarningMessages());
            
            // The default button is No, so pressing Enter cancels the action.
            return (m_formLogger.ShowMessageBox(this, msg, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes);
        }
        #endregion methods for update viewmodels

        #region button / event handlers

        private void button2_Click(object sender, EventArgs e)
        {
            // Under Mono the button's DialogResult has already raised the closing, which the operator may have cancelled.
            if (DialogResult == DialogResult.None)
            {
                return;
            }
            // Setting Cancel explicitly and closing runs OnClosing, which may still ask whether to
            // discard changes.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Logger.Info(LogSource, string.Format("Save and print docket for ticket: {0}", ViewModel.Ticket));
            // false means no payment: the ticket is saved, a docket is printed when a scale
            // printer is selected, and the editor closes.
            DoSaveAndClose(false);
        }

        private void btnPay_Click(object sender, EventArgs e)
        {
            // No need to pay.
            if (!ViewModel.ReadyToPay)
            {
                Logger.Info(LogSource, "Ticket not ready to pay.");
                return;
            }

            Logger.Info(LogSource, string.Format("Pay ticket: {0}", ViewModel.Ticket));

            // A completed ticket only takes the payment; form fields are not copied back to the
            // view model on this path. Any other status goes through the full save flow with
            // payment.
            if (ViewModel.Ticket.Status == TicketStatus.Completed)
            {
                if (PayInFull(false))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else
            {
                DoSaveAndClose(true);
            }
        }

        /// <summary>
        /// Ignored once critical fields are read-only. Otherwise a new booking can change what the
        /// header shows and which hauler choices apply, so the view and the hauler lists are
        /// reloaded, and customer details load in the background.
        /// </summary>
        private void BookingEditor_SelectedBookingChanged(object sender, EventArgs e)
        {
            if (ViewModel.CriticalFieldsReadOnly)
            {
                return;
            }

            RefreshView();

            haulerEditor.RefreshContainerTypeList();
            haulerEditor.RefreshWasteTypeList();
            haulerEditor.RefreshSubLocationList();
            haulerEditor.RefreshHaulerNumList();

            bookingEditor.LoadCustomerInfo().FireAndForget();
        }

        /// <summary>
        /// Shows the payment form and, if confirmed, pays and saves the ticket.
        /// </summary>
        /// <param name="completeAfterPay"></param>
        /// <returns>true if pay success.</returns>
        private bool PayInFull(bool completeAfterPay)
        {
            // The payment form is disposed on every path. Cancelling it saves nothing and returns
            // false. On OK the amounts, voucher and receipt go to PayAndSave, along with
            // completeAfterPay, and true is returned once that call comes back.
            using (var paymentForm = new PaymentForm())
            {
                paymentForm.TicketNumber = ViewModel.TicketNumber;
                paymentForm.TotalChargeIncTax = ViewModel.Ticket.GrandTotalChargeIncTax;

                if (paymentForm.ShowDialog(this) == DialogResult.OK)
                {
                    ViewModel.PayAndSave(
                        paymentForm.PaidVoucherAmount,
                        paymentForm.VoucherInPercentage,
                        paymentForm.PaidCashAmount,
                        paymentForm.PaidCardAmount,
                        paymentForm.TransactionId,
                        paymentForm.Receipt,
                        completeAfterPay);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shared by Save and Pay. The disposable from PauseWeightCapture is held for the whole
        /// block, including every dialog, and is disposed on every return path. The form stays open
        /// whenever a step is declined or fails.
        /// </summary>
        private void DoSaveAndClose(bool pay)
        {
            if (!ViewModel.SaveButtonEnabled)
            {
                return;
            }

            using (ViewModel.PauseWeightCapture())
            {    
                // Copies the form into the ticket before validation so the warnings reflect what
                // is on screen.
                SaveDataToViewModel();

                if (!UserConfirmsAnyWarningBeforeSaving())
                {
                    return;
                }

                // On the pay path no plain Save is called here; the ticket is saved by PayAndSave
                // inside PayInFull. Declining completion, or its warnings, leaves the paid ticket
                // saved but not completed, with the editor still open.
                if (pay)
                {
                    // Fill voucher.
                    if (!PayInFull(false))
                    {
                        return;
                    }

                    // If ticket is open, ask user to complete.
                    if (ViewModel.Ticket.Status == TicketStatus.Open)
                    {
                        Logger.Info(LogSource, "Showing prompt: 'Complete the ticket now?'");

                        var result = m_formLogger.ShowMessageBox(this, "Complete the ticket now?", "Confirm",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        Logger.Info(LogSource, "User select: " + result);

                        if (result == DialogResult.Yes)
                        {
                            if (!UserConfirmsAnyWarningBeforeCompleting())
                            {
                                return;
                            }
                            
                            ViewModel.SaveAsCompleted();
                        }
                    }
                }
                else
                {
                    ViewModel.Save();
                }

                // Only a main ticket prints and turns the traffic light green. An empty printer
                // name skips printing. A print failure returns after the save has already
                // happened, so the editor stays open on a saved ticket.
                if (!ViewModel.Ticket.IsSubTicket)
                {
                    var printer = ViewModel.SelectedScalePrinter;
                    if (!string.IsNullOrEmpty(printer) && !PrintDocket(false, printer))
                    {
                        return;
                    }

                    ViewModel.TurnTrafficLightToGreen();
                }

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Completes the ticket, optionally paying first. When payment is due and possible, the
        /// form data is copied and warnings are checked before asking Yes (pay, then complete), No
        /// (complete now, pay later) or Cancel. Otherwise the user confirms first, and only then is
        /// the form data copied and checked.
        /// </summary>
        private void btnComplete_Click(object sender, EventArgs e)
        {
            if (!ViewModel.CompleteButtonEnabled)
            {
                return;
            }

            using (ViewModel.PauseWeightCapture())
            {
                // If a ticket is ready to pay ...
                if (ViewModel.NeedToPay && ViewModel.ReadyToPay)
                {
                    SaveDataToViewModel();

                    if (!UserConfirmsAnyWarningBeforeCompleting())
                    {
                        return;
                    }

                    // Ask user to complete only, or pay and complete.
                    var result = m_formLogger.ShowMessageBox(this, "Pay it now?\n\nSelect \"Yes\" to pay and complete the ticket.\nSelect \"No\" to complete the ticket but pay it later.", "Confirm",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (result == DialogResult.Yes)
                    {
                        // Fill vocher.
                        if (!PayInFull(true))
                        {
                            Logger.Info(LogSource, "Payment failed");
                            return;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        // The user may just want to double check values but not to save changes.
                        return;
                    }
                }
                else // the ticket does not need/ready to pay.
                {
                    if (m_formLogger.ShowMessageBox(this, "Are you sure to save this ticket and mark as \"Completed\"?", "Confirm",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    {
                        return;
                    }

                    SaveDataToViewModel();

                    if (!UserConfirmsAnyWarningBeforeCompleting())
                    {
                        return;
                    }
                }

                // Reached by the Yes (after a successful payment), No and no-payment paths;
                // PayInFull(true) has also passed the complete flag to PayAndSave before this
                // call.
                ViewModel.SaveAsCompleted(); 

                var printer = ViewModel.SelectedScalePrinter;
                // A print failure keeps the editor open even though the ticket is already saved as
                // completed.
                if (!string.IsNullOrEmpty(printer) && !PrintDocket(false, printer))
                {
                    return;
                }

                ViewModel.TurnTrafficLightToGreen();

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Generates the docket, then either previews it or sends it to the named printer. Returns
        /// true when printing succeeded or was skipped, and false after an error message or a
        /// cancelled preview; the save flows return early on false.
        /// </summary>
        private bool PrintDocket(bool showPreview, string printerName)
        {   
            var msg = string.Format("Printing... (Printer={0}, Preview={1})", printerName, showPreview);
            Logger.Info(LogSource, msg);

            string pdfFilename, exportDir;
            var errMsg = ViewModel.GeneratePrintDocket(out pdfFilename, out exportDir);

            // With no export directory, a direct print counts as success so saving can still close
            // the form, but a requested preview shows the returned message and fails.
            if (string.IsNullOrWhiteSpace(exportDir))
            {
                if (showPreview)
                {
                    ShowErrorMessage(errMsg);
                    return false;
                }

                return true;
            }

            if (!string.IsNullOrEmpty(errMsg))
            {
                Logger.Error(LogSource, errMsg);
                ShowErrorMessage(errMsg);
                return false;
            }

            if (showPreview)
            {
                Logger.Info(LogSource, "Showing print preview.");

                using (var frm = new PdfReviewForm())
                {
                    frm.PdfFilename = pdfFilename;

                    // Note - dialog to support print option onPreview
                    if (frm.ShowDialog(this) == DialogResult.Cancel)
                        return false;
                }
            }
            else
            {
                // Direct printing sends the generated PDF to the printer by name.
                errMsg = DocketPrinter.Print(pdfFilename, printerName);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    ShowErrorMessage(errMsg);
                    return false;
                }
            }

            return true;
        }

        private void btnLogs_Click(object sender, EventArgs e)
        {
            // Only displays the ticket's logs and receipts; nothing is written back to the ticket.
            using (var viewer = new LogsViewer())
            {
                viewer.Logs = ViewModel.Ticket.Logs;
                viewer.Receipts = ViewModel.Ticket.Receipts;
                viewer.ShowDialog(this);
            }
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            contextMenuStrip1.Font = btnMore.Font; // Get rid of font mismatch problem.
            // A negative y equal to the menu height opens the menu above the button; for example,
            // with the designer height of 54 it appears at (0, -54) relative to the button. The
            // font is set first so the height matches the font the menu is drawn with.
            contextMenuStrip1.Show(btnMore, new Point(0, -contextMenuStrip1.Size.Height));
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The strip is closed before any message box or preview dialog opens.
            contextMenuStrip1.Close(ToolStripDropDownCloseReason.ItemClicked);

            if (e.ClickedItem == menuPrintPreview)
            {
                // While editable, the ticket is saved (after accepting any warnings) before
                // previewing, so the docket reflects the current edits. When Save is disabled the
                // existing data is previewed as is, and PrintDocket's result is not used.
                if (ViewModel.SaveButtonEnabled)
                {
                    SaveDataToViewModel();

                    if (!UserConfirmsAnyWarningBeforeSaving())
                    {
                        return;
                    }

                    ViewModel.Save();
                }
                PrintDocket(true, null);                
            }
            else if (e.ClickedItem == menuDeleteTicket)
            {
                // The default button is No. After deletion the editor closes with OK so the caller
                // can refresh.
                if (m_formLogger.ShowMessageBox(this, "Are you sure to delete this ticket?", "Warning",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
                ViewModel.Delete();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void menuMakeCorrection_Click(object sender, EventArgs e)
        {
            // The view model may return a warning to confirm first; with no warning the correction
            // starts immediately.
            var msg = _viewModel.GetWarningBeforeMakingCorrection();
            if (!string.IsNullOrEmpty(msg))
            {
                msg = string.Format("{0}\n\nDo you want to proceed?", msg);
                var result = m_formLogger.ShowMessageBox(this, msg, "Warning",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            _viewModel.MakeCorrection();
            // A correction changes which fields are read-only, so the whole view, including button
            // and amendable states, is refreshed.
            RefreshView();
        }

        private void btnModifyTruckNum_Click(object sender, EventArgs e)
        {
            // Show form -> set new value.

            using (var frm = new TruckSelectForm())
            {
                // Returns without any change unless the truck form ends with OK.
                frm.Session = ViewModel.Session;
                frm.TruckNumber = ViewModel.Ticket.TruckNumber;

                var result = frm.ShowDialog(this);
                m_formLogger.LogUserAction(sender, "Form result: " + result);

                if (result != DialogResult.OK)
                {
                    return;
                }

                ViewModel.SetTruckNumber(frm.TruckNumber);
            }

            // Refresh the GUI.
            RefreshView();
            haulerEditor.RefreshContainerTypeList();

            bookingEditor.LoadCustomerInfo().FireAndForget();
            bookingEditor.LoadBookingList().FireAndForget();
            
            ViewModel.RecalculateTotalChargeAsync().FireAndForget();
        }

        private void btnModifyDate_Click(object sender, EventArgs e)
        {
            var btn = (Button)sender;

            using (var frm = new ModifyDateForm())
            {
                // Value requires the ticket to have a generation time; a null time would throw
                // InvalidOperationException.
                frm.OriginalTime = ViewModel.Ticket.GenerationTime.Value;
                frm.StartPosition = FormStartPosition.Manual;
                // Positions the form right-aligned under the button, 2 pixels below it. For
                // example, a 31-pixel-wide button and a 250-pixel-wide form give x = -219 in
                // button coordinates, so the right edges line up.
                frm.Location = btn.PointToScreen(new Point(btn.Width - frm.Width, btn.Height + 2));

                var result = frm.ShowDialog(this);
                m_formLogger.LogUserAction(sender, "Form result: " + result);

                if (result != DialogResult.OK)
                {
                    return;
                }

                // Only an OK result reaches the view model; the refresh below then shows the new
                // creation time.
                ViewModel.ModifyCreateTime(frm.NewTime);
            }

            // Refresh the GUI.
            RefreshView();
        }
        
        private void UpdateExtraItemCount()
        {
            // For example, two sub-tickets show "Extra Items (2)".
            btnExtraItemList.Text = string.Format("Extra Items ({0})", ViewModel.Ticket.SubTickets.Count);
        }

        private void btnExtraItemList_Click(object sender, EventArgs e)
        {
            using (var frm = new SubTicketList())
            {
                frm.ViewModel = ViewModel;

                var result = frm.ShowDialog(this);
                m_formLogger.LogUserAction(sender, "Form result: " + result);
            }

            // The list may have changed the sub-tickets whatever the dialog result was, so the
            // count and total are always refreshed.
            UpdateExtraItemCount();
            ViewModel.RecalculateTotalChargeAsync().FireAndForget();
        }

        private void btnAddExtraItem_Click(object sender, EventArgs e)
        {
            // The limit is inclusive: at MaxSubTicketCount items, adding is refused.
            if (ViewModel.Ticket.SubTickets.Count >= TicketViewModel.MaxSubTicketCount)
            {
                m_formLogger.ShowMessageBox(this, string.Format("You can add maximum {0} extra items.", TicketViewModel.MaxSubTicketCount),
                    "Too many extra items", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // The child editor is constructed with a sub-ticket, so it shows the reduced layout
            // and skips printing when saved.
            using (var child = new TicketEditor(ViewModel.AddSubTicket()))
            {
                var result = child.ShowDialog(this);
                m_formLogger.LogUserAction(sender, "TicketEditor result: " + result);

                // Only an OK result makes this method add the child's ticket to SubTickets and
                // update the count and total.
                if (result == DialogResult.OK)
                {
                    ViewModel.Ticket.SubTickets.Add(child.ViewModel.Ticket);
                    UpdateExtraItemCount();
                    ViewModel.RecalculateTotalChargeAsync().FireAndForget();
                }
            }
        }

        /// <summary>
        /// One-shot flag: after the first successful auto-selection it stays false for the life of
        /// the form, so later route count updates cannot override the user's choice.
        /// </summary>
        private bool m_autoSelectRegularRoute = true;

        private void SelectRegularRouteIfPossible()
        {
            // Only a newly created ticket not linked to an existing booking, with at least one
            // route, qualifies. SelectFirstRegularRoute comes last, so it is only called, and may
            // only change the selection, when every earlier condition holds.
            if (ViewModel.Ticket.Sync.IsNewlyCreated
                && m_autoSelectRegularRoute
                && !ViewModel.Ticket.LinkedToExistingBooking
                && routeEditor.RouteSumCount > 0
                && routeEditor.SelectFirstRegularRoute())
            {
                // Checking the radio raises CheckedChanged, which swaps the visible editor and
                // writes the Route reference type back to the ticket.
                radRoute.Checked = true;
                m_autoSelectRegularRoute = false;
            }
        }

        /// <summary>
        /// Shows the editor for the checked radio, then copies the form into the ticket and
        /// revalidates, so the reference type and the button states follow the radio. Both radios'
        /// handlers call this, so switching from one to the other can run it twice.
        /// </summary>
        private void UpdateReferencePanel()
        {
            if (radBooking.Checked)
            {
                bookingEditor.Visible = true;
                routeEditor.Visible = false;
            }
            else
            {
                bookingEditor.Visible = false;
                routeEditor.Visible = true;
            }

            SaveDataToViewModel();
            ViewModel.Validate();
        }

        private void radBooking_CheckedChanged(object sender, EventArgs e)
        {
            UpdateReferencePanel();
        }

        private void radRoute_CheckedChanged(object sender, EventArgs e)
        {
            UpdateReferencePanel();
        }

        #endregion button / event handlers
    }
}
