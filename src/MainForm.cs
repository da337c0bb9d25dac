/*
 * Main window of the weighbridge module. It lays a login panel over itself until a sign-in
 * succeeds, then binds to the MainViewModel that the login produced and builds one scale dashboard
 * for each configured scale. The truck filter box and the Show Completed button write
 * ViewModel.Filter, and a search reloads the view model's Tickets. TicketListUpdated then resizes
 * the virtual list, and RetrieveVirtualItem formats each visible row through UpdateTicketItem.
 * Session events redraw a single row (TicketUpdated) or the upload status strip
 * (UploadStatusChanged). Adding, editing and printing tickets open modal dialogs, and most of them
 * start an upload of modified tickets afterwards.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Reflection;
using GenLib.Utils;
using WeighbridgeModule.Config;
using WeighbridgeModule.Model;
using WeighbridgeModule.ViewModel;
using System.Threading.Tasks;
using WeighbridgeModule.Utils;
using GenLib.Periphery.Scale;
using System.Drawing;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.TicketEditorViews;

#endregion

namespace WeighbridgeModule
{
  public class MainForm : Form
  {
    /// <summary>
    /// Tag passed to every Logger call made by this form.
    /// </summary>
    private static readonly string LogSource = "MainForm";

    /// <summary>
    /// Hooks form life-cycle and button logging in the constructor, and shows all of this form's
    /// message boxes.
    /// </summary>
    private readonly FormLogger m_formLogger = new FormLogger("MainForm");

    /// <summary>
    /// Null until a sign-in succeeds or the internal constructor sets it. Most handlers below
    /// dereference it without a check, so they only work once a view model is bound.
    /// </summary>
    private MainViewModel _viewModel = null;
    private List<ToolStripLabel> _scaleStatusLabels = new List<ToolStripLabel>();
    /// <summary>
    /// Created on first use by DelaySearchLocalTicket and re-armed on each keystroke rather than
    /// replaced; disposed in Dispose.
    /// </summary>
    private System.Threading.Timer _delaySearchTimer;

    /// <summary>
    /// InitializeComponent must run first because every later line uses designer controls.
    /// ShowLoginForm then covers the form before any view model exists.
    /// </summary>
    public MainForm()
    {
      InitializeComponent();

      ListViewHelper.EnableDoubleBuffer(listViewTickets);
      this.KeyPreview = true;

      // Puts the login panel over the empty main panel; Form_LogInSucc later binds the view model.
      ShowLoginForm();

      this.txtTruckNum.KeyDown += new KeyEventHandler(TxtTruckNum_KeyDown);
      // Under Mono a click selects the list without the keyboard focus once a closed form has taken it along.
      this.listViewTickets.MouseDown += (sender, e) => this.listViewTickets.Focus();

      // The add order fixes the image indexes that UpdateTicketItem sets per status: 0 open, 1
      // completed, 2 deleted, 3 invoiced, 4 printed, 5 accepted by spotter, 6 rejected by spotter.
      // Reordering these lines changes every row's icon.
      imageList1.Images.Add(Properties.Resources.TicketStatusOpen);
      imageList1.Images.Add(Properties.Resources.TicketStatusCompleted);
      imageList1.Images.Add(Properties.Resources.TicketStatusDeleted);
      imageList1.Images.Add(Properties.Resources.TicketStatusInvoiced);
      imageList1.Images.Add(Properties.Resources.TicketStatusPrinted);
      imageList1.Images.Add(Properties.Resources.TicketStatusAcceptedBySpotter);
      imageList1.Images.Add(Properties.Resources.TicketStatusRejectedBySpotter);

      // Hides the Debug drop-down on the status strip; its items stay wired but cannot be reached.
      this.toolStripDropDownButton1.Visible = false;

      m_formLogger.AttachFormLifeCycleLogging(this);
      m_formLogger.AttachButtonLogging(this);
    }

    /// <summary>
    /// Configured shortcuts are checked before the focused control handles the key; returning true
    /// marks the key as handled.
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
    /// Looks up the key in the settings' shortcuts for the Main scope. With no match the key falls
    /// through to normal processing. Any bound key is consumed and returns true, even when its
    /// command has no case in the switch.
    /// </summary>
    private bool ProcessShortcut(Keys keyData)
    {
      Config.Shortcut.ShortcutItem shortcuptItem = Program.Settings.FindShortcut(Config.Shortcut.ShortcutCommandScope.Main, keyData);
      if (shortcuptItem == null)
      {
        return false;
      }

      Logger.Info(LogSource, string.Format("Found command {0} for shortcut keys {1}",
        shortcuptItem.Command,
        shortcuptItem.ShortcutKeys));

      switch (shortcuptItem.Command)
      {
        case Config.Shortcut.ShortcutCommands.NewTicket:
          // PerformClick routes through btnAddTicket_Click, so the dataset-readiness check and
          // truck dialog run exactly as for a mouse click; it does nothing while the button is
          // disabled.
          this.btnNewTicket.PerformClick();
          break;

        case Config.Shortcut.ShortcutCommands.FindTruck:
          this.txtTruckNum.Focus();
          break;
      }

      return true;
    }

    private void TxtTruckNum_KeyDown(object sender, KeyEventArgs e)
    {
    }

    /// <summary>
    /// Runs the public constructor first, so the login panel is still shown, then binds the view
    /// model so that OnLoad calls OnViewModelChanged.
    /// </summary>
    internal MainForm(MainViewModel vm) : this()
    {
      ViewModel = vm;
    }

    /// <summary>
    /// ViewModel is only set here when the internal constructor was used; after a normal start it
    /// stays null until login succeeds.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      this.btnTest.Visible = false;

      if (ViewModel != null)
      {
        OnViewModelChanged();
      }

      this.toolStripStatusCustDownload_DoubleClick(null, null);
    }
    
    /// <summary>
    /// Syncs the whole window with the current view model. Both OnLoad and a successful login call
    /// it, and it runs after the ViewModel setter has subscribed the event handlers.
    /// </summary>
    private void OnViewModelChanged()
    {
      User user = ViewModel.Session.Token.User;
      toolStripMenuItem3.Text = string.Format("Company: {0}", user.Company);
      this.toolStripMenuItem5.Text = string.Format("Branch: {0}", user.BranchTitles);
      // For example, site 12 with scale site name North gives Site: #12 "North", and a blank site
      // name gives Site: #12.
      this.toolStripMenuItem4.Text = string.Format("Site: #{0}{1}", user.SiteNumber, 
        string.IsNullOrWhiteSpace(user.ScaleSiteName)? string.Empty : string.Format(" \"{0}\"", user.ScaleSiteName));
      this.toolStripMenuItem2.Text = string.Format("User: {0}", user.UserName);

      // If this changes the button's state, CheckedChanged also rewrites the filter and starts a
      // search.
      this.btnShowCompleted.Checked = !ViewModel.Filter.OpenTicketsOnly;

      this.btnEditTicket.Enabled = ViewModel.EditTicketEnabled;
      this.btnPrintDocket.Enabled = ViewModel.EditTicketEnabled;
      this.toolStripMenuPrintDocket.Enabled = this.btnPrintDocket.Enabled;

      // The handlers are called directly with null arguments so the list and warning bar match the
      // new view model before any event arrives.
      ViewModel_TicketListUpdated(null, null);
      ViewModel_WarningMessageUpdated(null, null);
      // The filter is written before the session starts, so the session begins with this site,
      // truck text and status filter.
      UpdateSearchFilter();

      ViewModel.Session.Start();

      UpdateUploadStatus();

      Text = string.Format("SYNOLIO - Wastedge Weighbridge Module ({0}) - Site #{1}",
        System.Reflection.Assembly.GetExecutingAssembly().GetName().Version,
        Program.InstallationSettings.SiteNumber);

      // Shows the session's tax code in the charge header, for example Charge (inc. VAT).
      this.columnHeader11.Text = string.Format("Charge (inc. {0})", this.ViewModel.Session.InvoiceSetting.TaxCode);

      // The designer puts the Wasteflow column just before Customer / Route. UpdateTicketItem adds
      // the wasteflow sub-item under this same setting, so row sub-items stay aligned with the
      // columns. The Contains checks make repeated calls after each login idempotent.
      if (Program.InstallationSettings.Legislation.WasetflowNumber)
      {
        if (!this.listViewTickets.Columns.Contains(this.colWasteflowNum))
        {
          // Inserting at the Customer column's index pushes that column one place right, so
          // Wasteflow sits directly before it.
          this.colWasteflowNum.DisplayIndex = this.columnHeader6.DisplayIndex - 1;
          this.listViewTickets.Columns.Insert(this.columnHeader6.Index, this.colWasteflowNum);
        }
      }
      else
      {
        if (this.listViewTickets.Columns.Contains(this.colWasteflowNum))
        {
          this.listViewTickets.Columns.Remove(this.colWasteflowNum);
        }
      }

      LoadScaleDashboardViews();
    }

    /// <summary>
    /// Asks for confirmation, with No as the default button; any answer other than Yes cancels the
    /// close.
    /// </summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      if (m_formLogger.ShowMessageBox(this, "Are you sure to exit the program?", "Confirmation",
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
      {
        e.Cancel = true;
      }
      else
      {
        Logger.Info(LogSource, "User confirmed to exit the program.");
      }

      base.OnClosing(e);
    }

    /// <summary>
    /// Detaches this form's handlers from the view model and session so they no longer hold or call
    /// the closed form.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      if (ViewModel != null)
      {
        EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(ViewModel.Session, this);
        EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(ViewModel, this);
      }
      base.OnClosed(e);
    }

    /// <summary>
    /// Disconnects all devices, then adds a LoginForm control that fills the client area and
    /// follows resizes through its anchors. The previous session, or null on first start, is handed
    /// to it, and its LogInSucc event leads to Form_LogInSucc.
    /// </summary>
    private void ShowLoginForm()
    {
      Device.Instance.DisconnectAll();

      this.SuspendLayout();

      LoginForm loginForm = new LoginForm();
      loginForm.PrevSession = _viewModel == null ? null : _viewModel.Session;

      loginForm.Location = new System.Drawing.Point(0, 0);
      loginForm.Size = this.ClientSize;
      loginForm.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      Controls.Add(loginForm);
      loginForm.BringToFront();
      loginForm.LogInSucc += Form_LogInSucc;

      this.ResumeLayout();
    }

    /// <summary>
    /// Runs after a successful login. Settings go to the device singleton before ConnectAll. The
    /// view model is bound, which subscribes the events, before OnViewModelChanged reads it. The
    /// main panel is then shown, and the login control is hidden and disposed.
    /// </summary>
    private async void Form_LogInSucc(object sender, EventArgs e)
    {
      LoginForm sendForm = sender as LoginForm;
      Logger.Info(LogSource, "Logged in succ.");
      this.SuspendLayout();

      Device.Instance.Settings = Program.Settings;
      Device.Instance.ConnectAll();

      this.ViewModel = sendForm.MainViewModel;
      OnViewModelChanged();

      this.panelMain.Visible = true;

      this.ResumeLayout();

      sendForm.Hide();
      sendForm.Dispose();
      // The disposed panel held the keyboard focus; under Mono a click doesn't take it back, so give it to the list.
      this.listViewTickets.Focus();

      Logger.Info(LogSource, "DONE showing main form.");

      // The await returns control to the message loop, so the form stays usable during the
      // five-second wait. The download is then started without waiting for it.
      await Task.Delay(5000);
      this.ViewModel.DownloadLatestTickets().FireAndForget();
    }

    /// <summary>
    /// Returns true after showing the modal dataset status dialog when the critical downloads are
    /// not all ready. Callers then abandon the add or edit.
    /// </summary>
    private bool ShowDownloadStatusIfNeeded()
    {
      if (!ViewModel.Session.DownloadManager.AllCriticalAreReady)
      {
        datasetStatusToolStripMenuItem_Click(null, null);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Also disposes the debounce timer, which is not part of the designer's components container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      if (disposing && _delaySearchTimer != null)
      {
        _delaySearchTimer.Dispose();
      }
      base.Dispose(disposing);
    }



    /// <summary>
    /// The setter ignores the same instance. Otherwise it removes this form's handlers from the old
    /// view model, its session and its customers, then subscribes four handlers on the new one. The
    /// value must not be null, because the subscriptions dereference it.
    /// </summary>
    internal MainViewModel ViewModel
    {
      get { return _viewModel; }
      private set
      {
        if (_viewModel == value)
        {
          return;
        }
        if (_viewModel != null)
        {
          EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(_viewModel.Session.Customers, this);
          EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(_viewModel.Session, this);
          EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(_viewModel, this);
        }
        _viewModel = value;

        _viewModel.TicketListUpdated += new EventHandler(ViewModel_TicketListUpdated);
        _viewModel.WarningMessageUpdated += new EventHandler(ViewModel_WarningMessageUpdated);
        _viewModel.Session.UploadStatusChanged += new EventHandler(Session_UploadStatusChanged);
        _viewModel.Session.TicketUpdated += new EventHandler<Model.TicketUpdatedEventArgs>(Session_TicketUpdated);
      }
    }

    /// <summary>
    /// A null CurrentWarning hides the bar. Otherwise the bar gets the message, repaints and is
    /// shown.
    /// </summary>
    private void ViewModel_WarningMessageUpdated(object sender, EventArgs e)
    {
      WarningMessage message = _viewModel.CurrentWarning;
      if (message == null)
      {
        this.warningMessageBar1.Hide();
        return;
      }

      this.warningMessageBar1.Message = message;
      this.warningMessageBar1.Refresh();
      this.warningMessageBar1.Show();
    }

    /// <summary>
    /// Redraws only the row of the ticket the session reported.
    /// </summary>
    private void Session_TicketUpdated(object sender, TicketUpdatedEventArgs e)
    {
      UpdateTicketItem(e.Ticket);
    }

    private void Session_UploadStatusChanged(object sender, EventArgs e)
    {
      UpdateUploadStatus();
    }

    /// <summary>
    /// In a virtual list the row count comes only from VirtualListSize, so it must follow
    /// Tickets.Count. Re-running the selection handler makes the view model's selected ticket and
    /// the selection-dependent buttons match the new list.
    /// </summary>
    private void ViewModel_TicketListUpdated(object sender, EventArgs e)
    {
      listViewTickets.VirtualListSize = ViewModel.Tickets.Count;

      ListViewHelper.AutoResizeColumns(listViewTickets);

      listViewTickets_SelectedIndexChanged(listViewTickets, EventArgs.Empty);
    }

    /// <summary>
    /// Called by the ListView for each row it needs, usually the visible ones. A fresh item is
    /// built from the ticket at the same index, so the list always shows the view model's current
    /// data.
    /// </summary>
    private void listViewTickets_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      ListViewItem lvItem = new ListViewItem();

      Ticket ticket = ViewModel.Tickets[e.ItemIndex];
      UpdateTicketItem(lvItem, ticket, e.ItemIndex);

      e.Item = lvItem;
    }

    /// <summary>
    /// A zero weight gives an empty cell instead of a zero figure.
    /// </summary>
    private string GetWeightText(WeightData w)
    {
      return w.IsZero ? string.Empty : WeightData.GetStandardWeightText(w);
    }

    /// <summary>
    /// Builds the row's cells in the designer's column order: number, status, created time, truck,
    /// plate, waste, service function, gross, tare, tonnage, charge, paid, voucher, cash, card,
    /// optional wasteflow, customer or route, sync. Adding or moving a column means changing both
    /// places.
    /// </summary>
    private void UpdateTicketItem(ListViewItem lvItem, Ticket ticket, int index)
    {
      // Clearing lets an existing item be refilled without keeping the cells of an earlier fill.
      if (lvItem.SubItems.Count > 0)
      {
        lvItem.SubItems.Clear();
      }

      // Name carries the ticket number. Selection capture and FindAndSelectTicket match rows by
      // this value.
      lvItem.Name = Convert.ToString(ticket.TicketNumber);
      lvItem.Text = Convert.ToString(ticket.TicketNumber);
      lvItem.SubItems.Add(ticket.Status.ToString());
      // The "g" format gives the current culture's short date and short time; a missing time shows
      // N/A.
      lvItem.SubItems.Add(ticket.GenerationTime.HasValue ? ticket.GenerationTime.Value.ToString("g") : "N/A");
      lvItem.SubItems.Add(ticket.TruckNumber);
      lvItem.SubItems.Add(ticket.TruckPlateNumber);
      lvItem.SubItems.Add(ticket.WasteType);
      lvItem.SubItems.Add(ticket.ServiceFunction.ToString());

      string grossWeightText, tareWeightText, tonnageWeightText;
      TicketViewModel.GetWeightQuantityText(ticket, out grossWeightText, out tareWeightText, out tonnageWeightText);
      lvItem.SubItems.Add(grossWeightText);
      lvItem.SubItems.Add(tareWeightText);
      lvItem.SubItems.Add(tonnageWeightText);

      // The charge is formatted as currency in the current culture. A ticket linked to an existing
      // booking shows N/A. A ticket with sub-ticket charges turns this cell blue and turns off
      // UseItemStyleForSubItems so the colour shows; the loop at the end then copies the row
      // colours onto the other cells.
      ListViewItem.ListViewSubItem lvSubItem = lvItem.SubItems.Add(ticket.GrandTotalChargeIncTax.ToString("c"));
      if (ticket.LinkedToExistingBooking)
      {
        lvSubItem.Text = "N/A";
      }
      else if (ticket.SubTicketsTotalChargeExcTax > 0)
      {
        lvSubItem.ForeColor = Color.Blue;
        lvItem.UseItemStyleForSubItems = false;
      }

      // The Paid cell only means something when there is a charge; a zero or negative total shows
      // a grey N/A.
      if (ticket.GrandTotalChargeIncTax > 0)
      {
        lvItem.SubItems.Add(ticket.Paid ? "Paid" : string.Empty);
      }
      else 
      {
        lvItem.SubItems.Add("N/A").ForeColor = Color.DarkGray;
      }

      lvItem.SubItems.Add(ticket.VoucherPayment > 0 ? ticket.VoucherPayment.ToString("c") : string.Empty);
      lvItem.SubItems.Add(ticket.CashPayment > 0 ? ticket.CashPayment.ToString("c") : string.Empty);
      lvItem.SubItems.Add(ticket.CardPayment > 0 ? ticket.CardPayment.ToString("c") : string.Empty);

      // Alternates the background by row index: even rows are white and odd rows get the other
      // colour.
      lvItem.BackColor = (index % 2 == 0) ? Color.White : Color.FromArgb(0xEEEEEE);

      if (Program.InstallationSettings.Legislation.WasetflowNumber)
      {
        lvItem.SubItems.Add(ticket.WasteFlowNumber);
      }

      // With no customer name, the number is shown with format 0.0#####. For example, 1234 gives
      // [# 1234.0] and 1234.5 gives [# 1234.5]. A non-blank address is appended in brackets. Route
      // tickets show ROUTE: and the route id instead.
      if (ticket.ReferenceType == TicketReferenceType.Customer)
      {
        lvItem.SubItems.Add(
          string.Format("{0}{1}",
          string.IsNullOrWhiteSpace(ticket.CustomerName) ? string.Format("[# {0}]", ticket.CustomerNumber.ToString("0.0#####")) : ticket.CustomerName,
          string.IsNullOrWhiteSpace(ticket.CustomerAddress) ? string.Empty : string.Format(" ({0})", ticket.CustomerAddress)));
      }
      else
      {
        lvItem.SubItems.Add(string.Format("ROUTE: {0}", ticket.RouteSumId));
      }

      // Precedence is in progress, then error, then locally modified; otherwise the row reads
      // Synced.
      string syncInfo = "Synced";
      if (ticket.Sync.InProgress)
      {
        syncInfo = "Uploading...";
      }
      else if (ticket.Sync.Status == SyncStatus.ErrorOccured)
      {
        syncInfo = string.Format("Sync failed: {0}", string.IsNullOrEmpty(ticket.Sync.LastError) ? "Unknown" : ticket.Sync.LastError);
      }
      else if (ticket.Sync.Status == SyncStatus.LocalModified)
      {
        syncInfo = "Modified";
      }
      lvItem.SubItems.Add(syncInfo);

      // The colour and icon follow the status, and the icon indexes match the add order of
      // imageList1 in the constructor. Statuses not listed here get black text and no icon.
      if (ticket.Status == TicketStatus.Open)
      {
        lvItem.ForeColor = Color.Black;
        lvItem.ImageIndex = 0;
      }
      else if (ticket.Status == TicketStatus.Completed)
      {
        lvItem.ForeColor = Color.FromArgb(100, 100, 100);
        lvItem.ImageIndex = 1;
      }
      else if (ticket.Status == TicketStatus.Deleted)
      {
        lvItem.ForeColor = Color.Firebrick;
        lvItem.ImageIndex = 2;
      }
      else if (ticket.Status == TicketStatus.Invoiced)
      {
        lvItem.ForeColor = Color.DarkGray;
        lvItem.ImageIndex = 3;
      }
      else if (ticket.Status == TicketStatus.AcceptedBySpotter)
      {
        lvItem.ForeColor = Color.Black;
        lvItem.ImageIndex = 5;
      }
      else if (ticket.Status == TicketStatus.RejectedBySpotter)
      {
        lvItem.ForeColor = Color.Firebrick;
        lvItem.ImageIndex = 6;
      }
      else
      {
        lvItem.ForeColor = Color.Black;
        lvItem.ImageIndex = -1;
      }

      // State images come from imageList2, whose keys in the designer are 0 modified, 1 in
      // progress, 2 failed, 3 updated within 5 min, 4 within 10 min. For example, a ticket
      // downloaded 7 minutes ago gets 4. After 10 minutes neither branch assigns, so the item
      // keeps its current state image. A critical sync error also paints the whole row pink with
      // black text.
      if (ticket.Sync.InProgress)
      {
        lvItem.StateImageIndex = 1;
      }
      else if (ticket.Sync.Status == SyncStatus.ErrorOccured)
      {
        lvItem.StateImageIndex = 2;

        if (ticket.Sync.LastErrorIsCritical)
        {
          lvItem.ForeColor = Color.Black;
          lvItem.BackColor = Color.Pink;
        }
      }
      else if (ticket.Sync.Status == SyncStatus.LocalModified)
      {
        lvItem.StateImageIndex = 0;
      }
      else if (ticket.Sync.DownloadTimeUTC.HasValue)
      {
        TimeSpan ts = DateTime.UtcNow - ticket.Sync.DownloadTimeUTC.Value;

        if (ts.TotalMinutes <= 5)
        {
          lvItem.StateImageIndex = 3;
        }
        else if (ts.TotalMinutes <= 10)
        {
          lvItem.StateImageIndex = 4;
        }
      }
      else
      {
        lvItem.StateImageIndex = -1;
      }

      // When the cells use their own styles, each cell takes the row background. Only cells still
      // at the default text colour take the row's text colour, so the blue charge and grey N/A
      // keep theirs.
      if (!lvItem.UseItemStyleForSubItems)
      {
        foreach (ListViewItem.ListViewSubItem subItem in lvItem.SubItems)
        {
          subItem.BackColor = lvItem.BackColor;
          if (subItem.ForeColor == SystemColors.WindowText)
          {
            subItem.ForeColor = lvItem.ForeColor;
          }
        }
      }
    }



    /// <summary>
    /// Redraws the row for one ticket, found by matching ticket numbers in the view model's list.
    /// One match is rebuilt and redrawn. Several matches are logged and nothing is redrawn, and no
    /// match is only logged.
    /// </summary>
    private void UpdateTicketItem(Ticket ticket)
    {
      // The list is virtual: its rows are the view model's tickets, drawn from them again when redrawn.
      ListViewItem[] items = Enumerable.Range(0, ViewModel.Tickets.Count).Where(i => ViewModel.Tickets[i].TicketNumber == ticket.TicketNumber)
        .Select(i => listViewTickets.Items[i]).ToArray();
      
      if (items.Length == 1)
      {
        UpdateTicketItem(items[0], ticket, items[0].Index);
        listViewTickets.RedrawItems(items[0].Index, items[0].Index, false);
        return;
      }

      if (items.Length > 1)
      {
        Logger.Error(LogSource, string.Format("ERROR: Found multiple ({0}) ListViewItem with the same Name ({1}). UpdateTicketItem will be ignored.", items.Length, ticket.TicketNumber));

        for (int i=0; i < items.Length; i++)
        {
          Logger.Info(LogSource, string.Format(" lvItem[{0}].Name={1}, Text={2}, Index={3}", 
            i, items[i].Name, items[i].Text, items[i].Index));
        }
        return;
      }

      Logger.Info(LogSource, string.Format("No ListViewItem with Name ({0}).", ticket.TicketNumber));
    }

    /// <summary>
    /// After confirmation, empties the list and the truck filter, logs off the view model and shows
    /// the login panel again. The old view model stays bound until the next login replaces it, and
    /// its session is passed to the new LoginForm.
    /// </summary>
    private void btnLogOff_Click(object sender, EventArgs e)
    {
      if (m_formLogger.ShowMessageBox(this, "Are you sure to log off?", "Confirmation",
       MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
      {
        return;
      }

      listViewTickets.VirtualListSize = 0;
      txtTruckNum.Text = string.Empty;

      _viewModel.LogOff();

      this.ShowLoginForm();
    }

    private void ShowErrorMessage(string message)
    {
      m_formLogger.ShowMessageBox(this, message,
        "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
    }

    /// <summary>
    /// Resets the filter and then rebuilds it from the controls. It does not search; every caller
    /// searches afterwards, either at once or through the debounce timer.
    /// </summary>
    private void UpdateSearchFilter()
    {
      ViewModel.Filter.Reset();
      ViewModel.Filter.SiteNumber = Program.InstallationSettings.SiteNumber;
      ViewModel.Filter.TruckNumber = txtTruckNum.Text; 
      ViewModel.Filter.OpenTicketsOnly = !btnShowCompleted.Checked;
       
    }

    /// <summary>
    /// The timer calls back on a thread-pool thread. BeginInvoke re-enters this method on the UI
    /// thread, where the controls and view model may be used.
    /// </summary>
    void OnDelaySearchTimerCallback(object state)
    {
      if (this.InvokeRequired)
      {
        // It's on a different thread, so use Invoke.
        this.BeginInvoke(new TimerCallback(OnDelaySearchTimerCallback), new object[] { state });
        return;
      }
      // It's on the same thread, no need for Invoke

      SearchLocalTicket().FireAndForget();
    }
    
    /// <summary>
    /// Debounces typing. Each call re-arms one 300 ms one-shot timer, so keystrokes 100 ms apart
    /// start a single search 300 ms after the last key.
    /// </summary>
    private void DelaySearchLocalTicket()
    {
      if (_delaySearchTimer == null)
      {
        _delaySearchTimer = new System.Threading.Timer(this.OnDelaySearchTimerCallback);
      }

      _delaySearchTimer.Change(300, Timeout.Infinite);
    }

    /// <summary>
    /// Records the names of the selected rows before the search changes the list, so the same
    /// tickets are selected again afterwards.
    /// </summary>
    private async Task SearchLocalTicket()
    {
      List<string> listSelection = new List<string>();

      if (this.listViewTickets.SelectedIndices != null)
      {
        foreach (int index in this.listViewTickets.SelectedIndices)
        {
          listSelection.Add(this.listViewTickets.Items[index].Name);
        }
      }

      await SearchLocalTicket(listSelection);
    }

    /// <summary>
    /// Selects only the given ticket after the search; null leaves nothing selected.
    /// </summary>
    private async Task SearchLocalTicket(string highlighted)
    {
      List<string> listSelection = new List<string>();
      if (highlighted != null)
      {
        listSelection.Add(highlighted);
      }

      await SearchLocalTicket(listSelection);
    }

    /// <summary>
    /// Reloads the tickets, then restores the selection, then fills in truck plate numbers and
    /// customer names for the loaded tickets.
    /// </summary>
    private async Task SearchLocalTicket(List<string> selected)
    {
      await ViewModel.SearchLocalTickets();
      FindAndSelectTicket(selected);

      ViewModel.UpdateTicketsTruckPlateNumbers();
      await ViewModel.UpdateTicketsCustomerNames();
    }

    /// <summary>
    /// Only a single selected row counts; none or several clears the view model's selection. The
    /// Edit, Open, Print and Find-truck commands then follow ViewModel.EditTicketEnabled.
    /// </summary>
    private void listViewTickets_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (listViewTickets.SelectedIndices.Count != 1)
      {
        ViewModel.SelectTicket(null);
      }
      else
      {
        int iIndex = listViewTickets.SelectedIndices[0];
        Ticket ticket = ViewModel.Tickets[iIndex];
        ViewModel.SelectTicket(ticket.TicketNumber);
      }

      this.btnEditTicket.Enabled = ViewModel.EditTicketEnabled;
      this.openToolStripMenuItem.Enabled = ViewModel.EditTicketEnabled;
      this.btnPrintDocket.Enabled = ViewModel.EditTicketEnabled;
      this.toolStripMenuPrintDocket.Enabled = this.btnPrintDocket.Enabled;
      this.findThisTrucksTicketsToolStripMenuItem.Enabled = ViewModel.EditTicketEnabled;
    }

    private void btnEditTicket_Click(object sender, EventArgs e)
    {
      // Does nothing when no single ticket is selected.
      if (ViewModel.SelectedTicketNum == null) return;
      EditTicket(ViewModel.SelectedTicketNum);
    }

    private void EditTicket(string ticketNum)
    {
      EditTicket(ticketNum, null, ScaleDirection.Inbound);
    }

    /// <summary>
    /// Opens the ticket in a modal editor, unless the critical datasets are not ready. On OK the
    /// ticket is reloaded and its row redrawn. The upload of modified tickets starts whether the
    /// dialog was accepted or cancelled.
    /// </summary>
    private void EditTicket(string ticketNum, string sourceScaleId, ScaleDirection sourceScaleDirection)
    {
      if (ShowDownloadStatusIfNeeded())
      {
        return;
      }
      
      // The scale id and direction are passed to the ticket view model; a plain edit uses null and
      // Inbound.
      using (TicketEditor form = new TicketEditor(ViewModel.EditTicket(ticketNum, sourceScaleId, sourceScaleDirection)))
      {
        form.Text = "Edit a Ticket";
        if (form.ShowDialog(this) == DialogResult.OK)
        {
          Ticket ticket = ViewModel.LoadTicketDetails(form.ViewModel.Ticket.TicketNumber);
          UpdateTicketItem(ticket);
        }
      }

      ViewModel.Session.StartUploadModifiedTickets();
    }

    private void listViewTickets_ItemActivate(object sender, EventArgs e)
    {
      btnEditTicket_Click(null, null);
    }

    /// <summary>
    /// The uploading label and the progress bar are shown only while the view model reports
    /// uploading text. The bar runs from 0 to the pending count, with the successful count as its
    /// position; for example 3 of 10 uploads gives 3 of a maximum of 10.
    /// </summary>
    private void UpdateUploadStatus()
    {
      toolStripStatusLabel1.Text = ViewModel.UploadStatusText;

      toolStripStatusLabel2.Text = ViewModel.UploadingStatusText;
      toolStripStatusLabel2.Visible = !string.IsNullOrEmpty(toolStripStatusLabel2.Text);

      toolStripProgressBar1.Visible = toolStripStatusLabel2.Visible;
      toolStripProgressBar1.Maximum = ViewModel.Session.UploadPendingCount;
      toolStripProgressBar1.Value = ViewModel.Session.UploadSuccCount;
      // Repaints the strip at once instead of waiting for the next paint message.
      statusStrip1.Refresh();
    }

    private void clearCacheToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Session.ClearCache();
    }

    private void crashReportTestToolStripMenuItem_Click(object sender, EventArgs e)
    {
   
    }


    private void toolStripMenuItem1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The click only flips Checked; CheckedChanged rewrites the filter and searches.
    /// </summary>
    private void btnShowCompleted_Click(object sender, EventArgs e)
    {
      this.btnShowCompleted.Checked = !this.btnShowCompleted.Checked;
    }

    private async void btnShowCompleted_CheckedChanged(object sender, EventArgs e)
    {
      UpdateSearchFilter();
      await SearchLocalTicket();
    }

    
    /// <summary>
    /// Clearing the latest update time makes the next customer download start from nothing instead
    /// of from the last update.
    /// </summary>
    private void redownloadAllCustomersToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _viewModel.Session.DownloadManager.CustomerDownloader.ResetLatestUpdatedTime();
      _viewModel.Session.DownloadManager.CustomerDownloader.StartDownload();
    }

    private void toolStripStatusCustDownload_DoubleClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Visits every row of the list and selects those whose Name is in ids; null ids unselect all
    /// rows. Selection is only assigned when it differs from the current state.
    /// </summary>
    private void FindAndSelectTicket(List<string> ids)
    {
     
       for (int i = 0; i < listViewTickets.Items.Count; i++)
       {
        ListViewItem item = listViewTickets.Items[i];
        bool selected = ids != null && ids.Contains(item.Name);
        if (item.Selected != selected) // Under Mono, unselecting a virtual item that isn't selected throws.
        {
          item.Selected = selected;
        }
        
       }
    }

    /// <summary>
    /// Asks for a truck in a dialog pre-filled with the current filter truck, then opens a new
    /// ticket for the chosen truck. Cancel does nothing.
    /// </summary>
    private void btnAddTicket_Click(object sender, EventArgs e)
    {
      if (ShowDownloadStatusIfNeeded())
      {
        return;
      }

      using (TruckSelectForm form = new TruckSelectForm())
      {
        form.Session = ViewModel.Session;
        form.TruckNumber = ViewModel.Filter.TruckNumber;
        if (form.ShowDialog(this) != DialogResult.OK)
        {
          return;
        }

        AddNewTicket(form.TruckNumber);
      }
    }

    private void AddNewTicket(string truckNumber)
    {
      AddNewTicket(truckNumber, null, ScaleDirection.Inbound, null);
    }

    /// <summary>
    /// Creates the ticket view model, attaches a booking when one is given, and opens the editor.
    /// An ApplicationException from these steps is shown as an error message. The upload starts
    /// after the editor closes with either result.
    /// </summary>
    private void AddNewTicket(string truckNumber, string scaleID, ScaleDirection direction, Booking booking = null)
    {
      try
      {
        TicketViewModel newVM = ViewModel.AddTicket(truckNumber, scaleID, direction);
        if (booking != null)
        {
          newVM.SetBooking(booking);
        }  
        using (TicketEditor form = new TicketEditor(newVM))
        {
          form.Text = "Add a new Ticket";
          if (form.ShowDialog(this) == DialogResult.OK)
          {
            // The filter is cleared unless it already names this truck, ignoring case; for example
            // a filter of AB12 is kept for a new ticket for ab12. A filter on another truck could
            // otherwise hide the new ticket.
            if (!txtTruckNum.Text.Equals(truckNumber, StringComparison.OrdinalIgnoreCase))
            {
              txtTruckNum.Text = string.Empty;
            }

            // Searches again with the new ticket number as the one to select.
            SearchLocalTicket(newVM.Ticket.TicketNumber).FireAndForget();
          }
        }

        ViewModel.Session.StartUploadModifiedTickets();
      }
      catch (ApplicationException ex)
      {
        m_formLogger.ShowMessageBox(this, string.Format("An error occured when creating new ticket: {0}", ex.Message), 
          "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// Set while the code writes txtTruckNum itself, so TextChanged skips the delayed search; that
    /// code then updates the filter and searches on its own.
    /// </summary>
    bool m_supressTruckNumChangeEvent = false;

    /// <summary>
    /// Typing enables Clear when there is text, rewrites the filter at once and leaves the search
    /// to the 300 ms debounce.
    /// </summary>
    private void txtTruckNum_TextChanged(object sender, EventArgs e)
    {
      if (m_supressTruckNumChangeEvent)
      {
        return;
      }
      this.btnClear.Enabled = !string.IsNullOrEmpty(this.txtTruckNum.Text);
      UpdateSearchFilter();
      DelaySearchLocalTicket();
    }

    /// <summary>
    /// Downloads the latest tickets from the session's server side.
    /// </summary>
    private async void toolStripButton2_Click(object sender, EventArgs e)
    {
      await ViewModel.DownloadLatestTickets();
    }

    private void toolStripButton1_Click(object sender, EventArgs e)
    {
      this.txtTruckNum.Text = string.Empty;
    }

    /// <summary>
    /// Rebuilds the left panel with one dashboard per configured scale. Docking to the top and
    /// bringing each new dashboard to the front lays them out in settings order, first scale at the
    /// top. Each dashboard is sized to its content plus 20 pixels, and the panel width is fixed at
    /// 320.
    /// </summary>
    private void LoadScaleDashboardViews()
    {
      this.panelLeft.SuspendLayout();

      // The dashboards of the last sign-in let go of their scales and cameras.
      while (this.panelLeft.Controls.Count > 0)
      {
        // Disposing a control removes it from panelLeft, so Count drops and the loop ends.
        this.panelLeft.Controls[0].Dispose();
      }
      this.panelLeft.Controls.Clear();

      int height  = 0;
      foreach (ScaleSettings scale in Program.Settings.Scales)
      {
        ScaleDashboardView dashboard = new ScaleDashboardView();
        dashboard.Settings = Program.Settings;
        dashboard.ScaleSettings = scale;
        dashboard.InitSubViews();
        dashboard.Dock = DockStyle.Top;
        dashboard.Height = dashboard.GetContentHeight() + 20;
        dashboard.CameraTakePhotoClicked += Dashboard_CameraTakePhotoClicked;
        height += dashboard.Height;
        this.panelLeft.Controls.Add(dashboard);
        dashboard.BringToFront();
      }

      this.panelLeft.Width = 320;
      this.panelLeft.ResumeLayout();
    }

    /// <summary>
    /// Takes a photo with the dashboard's camera, then opens the plate-recognition dialog on that
    /// camera. On OK the plate, the create-new choice and the camera's scale id and direction go to
    /// OnPlateNumberDetected.
    /// </summary>
    private void Dashboard_CameraTakePhotoClicked(object sender, ScaleCameraEventArgs e)
    {
      CameraView camera = e.Camera;
      camera.Camera.TakePhoto();

      using (AnprForm anprForm = new AnprForm())
      {
        anprForm.ViewModel = ViewModel;
        anprForm.Camera = camera.Camera;

        if (anprForm.ShowDialog(this) == DialogResult.OK)
        {
          OnPlateNumberDetected(anprForm.PlateNumber, anprForm.ShouldCreateNewTicket, camera.ScaleId, camera.ScaleDirection);
        }
      }
    }

    /// <summary>
    /// Puts the plate in the filter box without starting the debounced search, and awaits its own
    /// search so Tickets holds this truck's tickets. When the user asked for a new ticket, one is
    /// created. Otherwise the first ticket in list order that is Open, AcceptedBySpotter or
    /// RejectedBySpotter is edited, and a new ticket is created when none matches.
    /// </summary>
    private async void OnPlateNumberDetected(string plateNumber, bool createNewTicket, 
      string sourceScaleId, ScaleDirection sourceScaleDirection)
    {
      m_supressTruckNumChangeEvent = true;
      this.txtTruckNum.Text = plateNumber;
      this.btnClear.Enabled = true;
      m_supressTruckNumChangeEvent = false;

      UpdateSearchFilter();
      await SearchLocalTicket();

      if (createNewTicket)
      {
        Logger.Info(LogSource, string.Format("User wants to create a new ticket for truck \"{0}\".", plateNumber));
        AddNewTicket(plateNumber, sourceScaleId, sourceScaleDirection);
        return;
      }

      Ticket existingTicket = ViewModel.Tickets.Find(i => i.Status == TicketStatus.Open 
        || i.Status == TicketStatus.AcceptedBySpotter || i.Status == TicketStatus.RejectedBySpotter);
      if (existingTicket != null)
      {
        Logger.Info(LogSource, string.Format("Found an open ticket \"{0}\" for truck \"{1}\". Start editing it.", 
          existingTicket.TicketNumber, 
          plateNumber));

        ViewModel.SelectTicket(existingTicket.TicketNumber);
        EditTicket(existingTicket.TicketNumber, sourceScaleId, sourceScaleDirection);
      }
      else
      {
        Logger.Info(LogSource, string.Format("No open ticket found for truck \"{0}\", creating a new one.",
          plateNumber));
        AddNewTicket(plateNumber, sourceScaleId, sourceScaleDirection);
      }
    }

    /// <summary>
    /// Routes through the Edit button, so nothing happens while it is disabled.
    /// </summary>
    private void openToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.btnEditTicket.PerformClick();
    }

    /// <summary>
    /// Filters the list by the selected ticket's truck number, or by its plate when the number is
    /// empty. Setting the text starts the debounced search through TextChanged; when both are empty
    /// the filter stays as it was.
    /// </summary>
    private void findThisTrucksTicketsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (ViewModel.SelectedTicketNum == null)
      {
        return;
      }

      Ticket ticket = ViewModel.LoadTicketDetails(ViewModel.SelectedTicketNum);

      if (!string.IsNullOrEmpty(ticket.TruckNumber))
      {
        this.txtTruckNum.Text = ticket.TruckNumber;
        return;
      }

      if (!string.IsNullOrEmpty(ticket.TruckPlateNumber))
      {
        this.txtTruckNum.Text = ticket.TruckPlateNumber;
      }
    }

    /// <summary>
    /// Collects diagnostic files from the application data folder: files starting with the database
    /// file's name (for example tickets.db gives tickets*.*), XML files, TicketNum.dat, and
    /// everything in the Logs and JasperFiles subfolders. The send dialog is then shown modally
    /// without an owner.
    /// </summary>
    public static void ShowSendDiagnoForm()
    {
      string folder = Program.AppDataPath;
      string dbFileNameOnly = Path.GetFileNameWithoutExtension(Program.DatabaseFilename);

      using (SendDiagForm form = new SendDiagForm()
      {
        Subject = string.Format("{0} logs from \"{1}\"", "WeighbridgeModel", Program.InstallationSettings.Company)
      })
      {
        form.AddAttachments(folder, string.Format("{0}*.*", dbFileNameOnly));
        form.AddAttachments(folder, "*.xml");
        form.AddAttachments(folder, "TicketNum.dat");
        form.AddAttachments(Path.Combine(folder, "Logs"), "*.*");
        form.AddAttachments(Path.Combine(folder, "JasperFiles"), "*.*");

        form.ShowDialog();
      }
    }

    private void diagnosticsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      MainForm.ShowSendDiagnoForm();
    }

    /// <summary>
    /// Deletes every row of the local Ticket table; the list on screen is not reloaded here.
    /// </summary>
    private void removeLocalTicketsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SQLiteDb.Conn.Table<Ticket>().Delete(x => true);
    }

    /// <summary>
    /// Builds a ticket view model for the selected ticket and generates its docket file. A
    /// non-empty error string is logged and shown. A preview request, or a ticket with no default
    /// linked printer, opens the PDF in a review dialog; otherwise the docket goes straight to that
    /// printer.
    /// </summary>
    public void PrintSelectedTicket(bool preview)
    {
      string ticketNum = ViewModel.SelectedTicketNum;
      if (ticketNum == null)
      {
        return;
      }

      string docketFilename, printerName;
      TicketViewModel viewModel = ViewModel.EditTicket(ticketNum,null, ScaleDirection.Inbound);

      string error = viewModel.GeneratePrintDocket(out docketFilename, out printerName);
      if (!string.IsNullOrEmpty(error))
      {
        Logger.Error(LogSource, error);
        ShowErrorMessage(error);
        return;
      }

      string defaultPrinter = viewModel.GetDefaultLinkedPrinter();
      if (preview || string.IsNullOrEmpty(defaultPrinter))
      {
        using (WeighbridgeModule.JasperPrinting.PdfReviewForm form = new WeighbridgeModule.JasperPrinting.PdfReviewForm())
        {
          form.PdfFilename = docketFilename;
          form.ShowDialog(this);
        }
        return;
      }

      JasperPrinting.DocketPrinter.Print(docketFilename, defaultPrinter);
    }

    /// <summary>
    /// Print preview from the Print split button's drop-down.
    /// </summary>
    private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
    {
      PrintSelectedTicket(true);
    }

    /// <summary>
    /// Print preview from the list's context menu.
    /// </summary>
    private void toolStripMenuIPrintPreview_Click(object sender, EventArgs e)
    {
      PrintSelectedTicket(true);
    }

    /// <summary>
    /// The context menu's Print item is wired here and prints directly when a default printer
    /// exists.
    /// </summary>
    private void toolStripMenuItem5_Click(object sender, EventArgs e)
    {
      PrintSelectedTicket(false);
    }

    /// <summary>
    /// The main part of the Print split button prints directly when a default printer exists.
    /// </summary>
    private void btnPrintDocket_ButtonClick(object sender, EventArgs e)
    {
      PrintSelectedTicket(false);
    }

    /// <summary>
    /// Non-null only while the dataset status dialog is open; datasetStatusToolStripMenuItem_Click
    /// returns early while it is set, so only one dialog is shown.
    /// </summary>
    DownloadStatusForm m_downloadStatusForm = null;
    private void datasetStatusToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (m_downloadStatusForm != null)
      {
        return;
      }

      // The dialog is disposed when it closes, and the field is reset after that so it can be
      // opened again.
      using (DownloadStatusForm form = m_downloadStatusForm = new DownloadStatusForm())
      {
        m_downloadStatusForm.DownloadManager = ViewModel.Session.DownloadManager;
        m_downloadStatusForm.ShowDialog(this);
      }
      m_downloadStatusForm = null;
    }

    private void startUploadModifiedTicketsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ViewModel.Session.StartUploadModifiedTickets();
    }

    /// <summary>
    /// For each selected completed ticket, clears the server id and the download and upload times,
    /// marks it locally modified now, saves it without checks and redraws its row. An upload of
    /// modified tickets starts afterwards.
    /// </summary>
    private void triggerValidationFailErrorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.listViewTickets.SelectedIndices.Count == 0)
      {
        return;
      }

      for (int i=0; i < listViewTickets.SelectedIndices.Count; i++)
      {
        ListViewItem item = listViewTickets.Items[listViewTickets.SelectedIndices[i]];

        Ticket ticket = ViewModel.LoadTicketDetails(item.Name);
        if (ticket != null && ticket.Status == TicketStatus.Completed)
        {
          ticket.IdFromServer = string.Empty;
          ticket.Sync.DownloadTimeUTC = null;
          ticket.Sync.UploadTimeUTC = null;
          ticket.Sync.LocalModifiedTimeUTC = DateTime.UtcNow;
          ticket.SyncStatus = SyncStatus.LocalModified;

          Repository.TicketRepository.SaveTicketsWithoutChecking(ticket);
          UpdateTicketItem(ticket);
        }
      }

      ViewModel.Session.StartUploadModifiedTickets();
    }

    /// <summary>
    /// Starts the SQLite debug inserts from the TEST menu; the next two handlers stop them and
    /// clear the debug table.
    /// </summary>
    private void startInsertDebugItemsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SQLiteDb.StartDebugInsert();
    }

    private void stopToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SQLiteDb.StopDebugInsert();
    }

    private void clearDebugTableToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SQLiteDb.ClearDebugTable();
    }
    
    /// <summary>
    /// Opens the daily payment summary as a modal dialog.
    /// </summary>
    private void btnSummary_Click(object sender, EventArgs e)
    {
      using (SummaryForm form = new SummaryForm())
      {
        form.ShowDialog(this);
      }
    }

    /// <summary>
    /// Opens the booking search without an owner. On OK a new inbound ticket is created for the
    /// booking's truck with the booking attached through SetBooking.
    /// </summary>
    private void btnFindByBooking_Click(object sender, EventArgs e)
    {
      //find booking form
      using (BookingSearchForm form = new BookingSearchForm())
      {
        form.Session = ViewModel.Session;
        if (form.ShowDialog() == DialogResult.OK)
        {
          AddNewTicket(form.SelectedBooking.TruckNumber, null, ScaleDirection.Inbound, form.SelectedBooking);
        }
      }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Disposed in Dispose together with every component the designer registered with it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ListView listViewTickets;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private System.Windows.Forms.ColumnHeader columnHeader6;
    private System.Windows.Forms.ColumnHeader columnHeader7;
    private System.Windows.Forms.ColumnHeader columnHeader8;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private System.Windows.Forms.ColumnHeader columnHeader11;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.Panel panelMain;
    private System.Windows.Forms.ImageList imageList2;
    /// <summary>
    /// Kept as a field even while removed from the list, so OnViewModelChanged can insert it again.
    /// </summary>
    private System.Windows.Forms.ColumnHeader colWasteflowNum;
    private WarningMessageBar warningMessageBar1;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripTextBox txtTruckNum;
    private System.Windows.Forms.ToolStripButton btnClear;
    private System.Windows.Forms.ToolStripButton toolStripButton2;
    private System.Windows.Forms.ToolStripButton btnNewTicket;
    private System.Windows.Forms.ToolStripButton btnEditTicket;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton btnShowCompleted;
    private System.Windows.Forms.ColumnHeader columnHeader12;
    private System.Windows.Forms.ColumnHeader columnHeader13;
    private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.Panel panelLeft;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem findThisTrucksTicketsToolStripMenuItem;
    private System.Windows.Forms.ToolStripDropDownButton toolStripButton1;
    private System.Windows.Forms.ToolStripMenuItem logOffToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
    private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
    private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
    private System.Windows.Forms.ToolStripMenuItem clearCacheToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem crashReportTestToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem redownloadAllCustomersToolStripMenuItem;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusTruckDownload;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusCustDownload;
    private System.Windows.Forms.ToolStripStatusLabel labScaleTitle;
    private System.Windows.Forms.ColumnHeader columnHeader14;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ToolStripMenuItem diagnosticsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem removeLocalTicketsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuPrintDocket;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripSplitButton btnPrintDocket;
    private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuIPrintPreview;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
    private System.Windows.Forms.ToolStripMenuItem datasetStatusToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem startUploadModifiedTicketsToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
    private System.Windows.Forms.ToolStripDropDownButton btnTest;
    private System.Windows.Forms.ToolStripMenuItem startInsertDebugItemsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem clearDebugTableToolStripMenuItem;
    private System.Windows.Forms.ColumnHeader columnHeader17;
    private System.Windows.Forms.ColumnHeader columnHeader15;
    private System.Windows.Forms.ColumnHeader columnHeader16;
    private System.Windows.Forms.ToolStripButton btnSummary;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    private System.Windows.Forms.ToolStripButton btnFindByBooking;

    /// <summary>
    /// Designer layout. The column AddRange order must match the cell order in UpdateTicketItem.
    /// VirtualMode makes RetrieveVirtualItem the only source of rows. The imageList2 key order is
    /// the one the state image indexes in UpdateTicketItem rely on.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.listViewTickets = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
      this.colWasteflowNum = new System.Windows.Forms.ColumnHeader();
      this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuPrintDocket = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuIPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.findThisTrucksTicketsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.panelMain = new System.Windows.Forms.Panel();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.txtTruckNum = new System.Windows.Forms.ToolStripTextBox();
      this.btnClear = new System.Windows.Forms.ToolStripButton();
      this.btnShowCompleted = new System.Windows.Forms.ToolStripButton();
      this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.btnNewTicket = new System.Windows.Forms.ToolStripButton();
      this.btnEditTicket = new System.Windows.Forms.ToolStripButton();
      this.toolStripButton1 = new System.Windows.Forms.ToolStripDropDownButton();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.logOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.diagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.datasetStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      this.btnFindByBooking = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.btnPrintDocket = new System.Windows.Forms.ToolStripSplitButton();
      this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.btnTest = new System.Windows.Forms.ToolStripDropDownButton();
      this.startInsertDebugItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.clearDebugTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.btnSummary = new System.Windows.Forms.ToolStripButton();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
      this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
      this.clearCacheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.crashReportTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.redownloadAllCustomersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.removeLocalTicketsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.startUploadModifiedTicketsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripStatusTruckDownload = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusCustDownload = new System.Windows.Forms.ToolStripStatusLabel();
      this.labScaleTitle = new System.Windows.Forms.ToolStripStatusLabel();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.panelLeft = new System.Windows.Forms.Panel();
      this.warningMessageBar1 = new WarningMessageBar();
      this.contextMenuStrip1.SuspendLayout();
      this.panelMain.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // listViewTickets
      // 
      this.listViewTickets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader1,
        this.columnHeader7,
        this.columnHeader2,
        this.columnHeader3,
        this.columnHeader12,
        this.columnHeader5,
        this.columnHeader13,
        this.columnHeader8,
        this.columnHeader9,
        this.columnHeader10,
        this.columnHeader11,
        this.columnHeader14,
        this.columnHeader17,
        this.columnHeader15,
        this.columnHeader16,
        this.colWasteflowNum,
        this.columnHeader6,
        this.columnHeader4});
      this.listViewTickets.ContextMenuStrip = this.contextMenuStrip1;
      this.listViewTickets.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listViewTickets.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.listViewTickets.FullRowSelect = true;
      this.listViewTickets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.listViewTickets.HideSelection = false;
      this.listViewTickets.Location = new System.Drawing.Point(0, 55);
      this.listViewTickets.Name = "listViewTickets";
      this.listViewTickets.Size = new System.Drawing.Size(961, 424);
      this.listViewTickets.SmallImageList = this.imageList1;
      this.listViewTickets.StateImageList = this.imageList2;
      this.listViewTickets.TabIndex = 2;
      this.listViewTickets.UseCompatibleStateImageBehavior = false;
      this.listViewTickets.View = System.Windows.Forms.View.Details;
      this.listViewTickets.VirtualMode = true;
      this.listViewTickets.ItemActivate += new System.EventHandler(this.listViewTickets_ItemActivate);
      this.listViewTickets.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listViewTickets_RetrieveVirtualItem);
      this.listViewTickets.SelectedIndexChanged += new System.EventHandler(this.listViewTickets_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "#";
      this.columnHeader1.Width = 107;
      // 
      // columnHeader7
      // 
      this.columnHeader7.Text = "Status";
      this.columnHeader7.Width = 118;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Created Time";
      this.columnHeader2.Width = 224;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Truck Num";
      this.columnHeader3.Width = 179;
      // 
      // columnHeader12
      // 
      this.columnHeader12.Text = "Plate Num";
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Waste";
      this.columnHeader5.Width = 139;
      // 
      // columnHeader13
      // 
      this.columnHeader13.Text = "Serv Func.";
      // 
      // columnHeader8
      // 
      this.columnHeader8.Text = "Gross";
      this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader8.Width = 120;
      // 
      // columnHeader9
      // 
      this.columnHeader9.Text = "Tare";
      this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader9.Width = 120;
      // 
      // columnHeader10
      // 
      this.columnHeader10.Text = "Tonnage";
      this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader10.Width = 120;
      // 
      // columnHeader11
      // 
      this.columnHeader11.Text = "Charge";
      this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader11.Width = 100;
      // 
      // columnHeader14
      // 
      this.columnHeader14.Text = "Paid";
      this.columnHeader14.Width = 100;
      // 
      // columnHeader17
      // 
      this.columnHeader17.Text = "Voucher";
      this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // columnHeader15
      // 
      this.columnHeader15.Text = "Cash";
      this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // columnHeader16
      // 
      this.columnHeader16.Text = "Card";
      this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // colWasteflowNum
      // 
      this.colWasteflowNum.Text = "Wasteflow Num";
      // 
      // columnHeader6
      // 
      this.columnHeader6.Text = "Customer / Route";
      this.columnHeader6.Width = 104;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "SyncStatus";
      this.columnHeader4.Width = 100;
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.openToolStripMenuItem,
        this.toolStripMenuPrintDocket,
        this.toolStripMenuIPrintPreview,
        this.toolStripSeparator4,
        this.findThisTrucksTicketsToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(195, 98);
      // 
      // openToolStripMenuItem
      // 
      this.openToolStripMenuItem.Image = WeighbridgeModule.Properties.Resources.Edit;
      this.openToolStripMenuItem.Name = "openToolStripMenuItem";
      this.openToolStripMenuItem.ShortcutKeyDisplayString = "";
      this.openToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
      this.openToolStripMenuItem.Text = "&Open...";
      this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
      // 
      // toolStripMenuPrintDocket
      // 
      this.toolStripMenuPrintDocket.Image = WeighbridgeModule.Properties.Resources.Print;
      this.toolStripMenuPrintDocket.Name = "toolStripMenuPrintDocket";
      this.toolStripMenuPrintDocket.Size = new System.Drawing.Size(194, 22);
      this.toolStripMenuPrintDocket.Text = "&Print";
      this.toolStripMenuPrintDocket.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
      // 
      // toolStripMenuIPrintPreview
      // 
      this.toolStripMenuIPrintPreview.Name = "toolStripMenuIPrintPreview";
      this.toolStripMenuIPrintPreview.Size = new System.Drawing.Size(194, 22);
      this.toolStripMenuIPrintPreview.Text = "Print preview...";
      this.toolStripMenuIPrintPreview.Click += new System.EventHandler(this.toolStripMenuIPrintPreview_Click);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(191, 6);
      // 
      // findThisTrucksTicketsToolStripMenuItem
      // 
      this.findThisTrucksTicketsToolStripMenuItem.Image = WeighbridgeModule.Properties.Resources.Search;
      this.findThisTrucksTicketsToolStripMenuItem.Name = "findThisTrucksTicketsToolStripMenuItem";
      this.findThisTrucksTicketsToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
      this.findThisTrucksTicketsToolStripMenuItem.Text = "Find this truck's tickets";
      this.findThisTrucksTicketsToolStripMenuItem.Click += new System.EventHandler(this.findThisTrucksTicketsToolStripMenuItem_Click);
      // 
      // imageList1
      // 
      this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.imageList1.ImageSize = new System.Drawing.Size(24, 24);
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // imageList2
      // 
      this.imageList2.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList2.ImageStream");
      this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList2.Images.SetKeyName(0, "SyncLocalModified.png");
      this.imageList2.Images.SetKeyName(1, "SyncInProgress.png");
      this.imageList2.Images.SetKeyName(2, "SyncFailed.png");
      this.imageList2.Images.SetKeyName(3, "SyncUpdated5min.png");
      this.imageList2.Images.SetKeyName(4, "SyncUpdated10min.png");
      // 
      // panelMain
      // 
      this.panelMain.Controls.Add(this.listViewTickets);
      this.panelMain.Controls.Add(this.warningMessageBar1);
      this.panelMain.Controls.Add(this.toolStrip1);
      this.panelMain.Controls.Add(this.statusStrip1);
      this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelMain.Location = new System.Drawing.Point(186, 5);
      this.panelMain.Name = "panelMain";
      this.panelMain.Size = new System.Drawing.Size(961, 510);
      this.panelMain.TabIndex = 12;
      // 
      // toolStrip1
      // 
      this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripLabel1,
        this.txtTruckNum,
        this.btnClear,
        this.btnShowCompleted,
        this.toolStripButton2,
        this.toolStripSeparator2,
        this.btnNewTicket,
        this.btnEditTicket,
        this.toolStripButton1,
        this.toolStripSeparator8,
        this.btnFindByBooking,
        this.toolStripSeparator3,
        this.btnPrintDocket,
        this.btnTest,
        this.btnSummary});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      this.toolStrip1.Size = new System.Drawing.Size(961, 31);
      this.toolStrip1.TabIndex = 7;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(82, 28);
      this.toolStripLabel1.Text = "Filter by truck:";
      // 
      // txtTruckNum
      // 
      this.txtTruckNum.MaxLength = 20;
      this.txtTruckNum.Name = "txtTruckNum";
      this.txtTruckNum.Size = new System.Drawing.Size(110, 31);
      // Mono lays a ToolStripTextBox out by its preferred width, which is 0 there: keep the width above.
      this.txtTruckNum.TextBox.MinimumSize = new System.Drawing.Size(this.txtTruckNum.Width, 0);
      this.txtTruckNum.TextChanged += new System.EventHandler(this.txtTruckNum_TextChanged);
      // 
      // btnClear
      // 
      this.btnClear.Enabled = false;
      this.btnClear.Image = WeighbridgeModule.Properties.Resources.Trash;
      this.btnClear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnClear.Name = "btnClear";
      this.btnClear.Size = new System.Drawing.Size(62, 28);
      this.btnClear.Text = "Clear";
      this.btnClear.Click += new System.EventHandler(this.toolStripButton1_Click);
      // 
      // btnShowCompleted
      // 
      this.btnShowCompleted.Checked = true;
      this.btnShowCompleted.CheckState = System.Windows.Forms.CheckState.Checked;
      this.btnShowCompleted.Image = WeighbridgeModule.Properties.Resources.TicketStatusCompleted;
      this.btnShowCompleted.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnShowCompleted.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnShowCompleted.Name = "btnShowCompleted";
      this.btnShowCompleted.Size = new System.Drawing.Size(126, 28);
      this.btnShowCompleted.Text = "Show Completed";
      this.btnShowCompleted.ToolTipText = "Show Completed tickets";
      this.btnShowCompleted.CheckedChanged += new System.EventHandler(this.btnShowCompleted_CheckedChanged);
      this.btnShowCompleted.Click += new System.EventHandler(this.btnShowCompleted_Click);
      // 
      // toolStripButton2
      // 
      this.toolStripButton2.Image = WeighbridgeModule.Properties.Resources.Refresh;
      this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton2.Name = "toolStripButton2";
      this.toolStripButton2.Size = new System.Drawing.Size(74, 28);
      this.toolStripButton2.Text = "Refresh";
      this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
      // 
      // btnNewTicket
      // 
      this.btnNewTicket.Image = WeighbridgeModule.Properties.Resources.Plus;
      this.btnNewTicket.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnNewTicket.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnNewTicket.Name = "btnNewTicket";
      this.btnNewTicket.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this.btnNewTicket.Size = new System.Drawing.Size(93, 28);
      this.btnNewTicket.Text = "New Ticket";
      this.btnNewTicket.ToolTipText = "Create a new ticket";
      this.btnNewTicket.Click += new System.EventHandler(this.btnAddTicket_Click);
      // 
      // btnEditTicket
      // 
      this.btnEditTicket.Image = WeighbridgeModule.Properties.Resources.Edit;
      this.btnEditTicket.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnEditTicket.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnEditTicket.Name = "btnEditTicket";
      this.btnEditTicket.Size = new System.Drawing.Size(55, 28);
      this.btnEditTicket.Text = "Edit";
      this.btnEditTicket.ToolTipText = "Edit the selected ticket";
      this.btnEditTicket.Click += new System.EventHandler(this.btnEditTicket_Click);
      // 
      // toolStripButton1
      // 
      this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.toolStripButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripMenuItem3,
        this.toolStripMenuItem5,
        this.toolStripMenuItem4,
        this.toolStripMenuItem2,
        this.toolStripSeparator5,
        this.logOffToolStripMenuItem,
        this.toolStripSeparator6,
        this.diagnosticsToolStripMenuItem,
        this.datasetStatusToolStripMenuItem});
      this.toolStripButton1.Image = WeighbridgeModule.Properties.Resources.User_24;
      this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton1.Name = "toolStripButton1";
      this.toolStripButton1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this.toolStripButton1.Size = new System.Drawing.Size(37, 28);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Enabled = false;
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new System.Drawing.Size(180, 22);
      this.toolStripMenuItem3.Text = "toolStripMenuItem3";
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Enabled = false;
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new System.Drawing.Size(180, 22);
      this.toolStripMenuItem5.Text = "toolStripMenuItem5";
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Enabled = false;
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new System.Drawing.Size(180, 22);
      this.toolStripMenuItem4.Text = "toolStripMenuItem4";
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Enabled = false;
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new System.Drawing.Size(180, 22);
      this.toolStripMenuItem2.Text = "toolStripMenuItem2";
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
      // 
      // logOffToolStripMenuItem
      // 
      this.logOffToolStripMenuItem.Image = WeighbridgeModule.Properties.Resources.Logout;
      this.logOffToolStripMenuItem.Name = "logOffToolStripMenuItem";
      this.logOffToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.logOffToolStripMenuItem.Text = "Log Off";
      this.logOffToolStripMenuItem.Click += new System.EventHandler(this.btnLogOff_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(177, 6);
      // 
      // diagnosticsToolStripMenuItem
      // 
      this.diagnosticsToolStripMenuItem.Name = "diagnosticsToolStripMenuItem";
      this.diagnosticsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.diagnosticsToolStripMenuItem.Text = "Send diagnostics...";
      this.diagnosticsToolStripMenuItem.Click += new System.EventHandler(this.diagnosticsToolStripMenuItem_Click);
      // 
      // datasetStatusToolStripMenuItem
      // 
      this.datasetStatusToolStripMenuItem.Name = "datasetStatusToolStripMenuItem";
      this.datasetStatusToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.datasetStatusToolStripMenuItem.Text = "Dataset status...";
      this.datasetStatusToolStripMenuItem.Click += new System.EventHandler(this.datasetStatusToolStripMenuItem_Click);
      // 
      // toolStripSeparator8
      // 
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      this.toolStripSeparator8.Size = new System.Drawing.Size(6, 31);
      // 
      // btnFindByBooking
      // 
      this.btnFindByBooking.Image = WeighbridgeModule.Properties.Resources.Search;
      this.btnFindByBooking.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnFindByBooking.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnFindByBooking.Name = "btnFindByBooking";
      this.btnFindByBooking.Size = new System.Drawing.Size(105, 28);
      this.btnFindByBooking.Text = "Find Booking";
      this.btnFindByBooking.ToolTipText = "Find booking and create a new ticket";
      this.btnFindByBooking.Click += new System.EventHandler(this.btnFindByBooking_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
      // 
      // btnPrintDocket
      // 
      this.btnPrintDocket.DropDownButtonWidth = 20;
      this.btnPrintDocket.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.printPreviewToolStripMenuItem});
      this.btnPrintDocket.Image = WeighbridgeModule.Properties.Resources.Print;
      this.btnPrintDocket.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnPrintDocket.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnPrintDocket.Name = "btnPrintDocket";
      this.btnPrintDocket.Size = new System.Drawing.Size(81, 28);
      this.btnPrintDocket.Text = "Print";
      this.btnPrintDocket.ToolTipText = "Print the docket using default linked printer.";
      this.btnPrintDocket.ButtonClick += new System.EventHandler(this.btnPrintDocket_ButtonClick);
      // 
      // printPreviewToolStripMenuItem
      // 
      this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
      this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.printPreviewToolStripMenuItem.Text = "Print preview...";
      this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
      // 
      // btnTest
      // 
      this.btnTest.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.btnTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.btnTest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.startInsertDebugItemsToolStripMenuItem,
        this.stopToolStripMenuItem,
        this.clearDebugTableToolStripMenuItem});
      this.btnTest.Image = (System.Drawing.Image)resources.GetObject("btnTest.Image");
      this.btnTest.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnTest.Name = "btnTest";
      this.btnTest.Size = new System.Drawing.Size(44, 28);
      this.btnTest.Text = "TEST";
      // 
      // startInsertDebugItemsToolStripMenuItem
      // 
      this.startInsertDebugItemsToolStripMenuItem.Name = "startInsertDebugItemsToolStripMenuItem";
      this.startInsertDebugItemsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.startInsertDebugItemsToolStripMenuItem.Text = "Start insert debug items";
      this.startInsertDebugItemsToolStripMenuItem.Click += new System.EventHandler(this.startInsertDebugItemsToolStripMenuItem_Click);
      // 
      // stopToolStripMenuItem
      // 
      this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
      this.stopToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.stopToolStripMenuItem.Text = "STOP insert debug items";
      this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
      // 
      // clearDebugTableToolStripMenuItem
      // 
      this.clearDebugTableToolStripMenuItem.Name = "clearDebugTableToolStripMenuItem";
      this.clearDebugTableToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
      this.clearDebugTableToolStripMenuItem.Text = "Clear debug table";
      this.clearDebugTableToolStripMenuItem.Click += new System.EventHandler(this.clearDebugTableToolStripMenuItem_Click);
      // 
      // btnSummary
      // 
      this.btnSummary.Image = WeighbridgeModule.Properties.Resources.CommonInfo;
      this.btnSummary.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnSummary.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnSummary.Name = "btnSummary";
      this.btnSummary.Size = new System.Drawing.Size(86, 28);
      this.btnSummary.Text = "Summary";
      this.btnSummary.ToolTipText = "Daily payment summary";
      this.btnSummary.Click += new System.EventHandler(this.btnSummary_Click);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripStatusLabel1,
        this.toolStripStatusLabel2,
        this.toolStripProgressBar1,
        this.toolStripStatusLabel3,
        this.toolStripDropDownButton1,
        this.toolStripStatusTruckDownload,
        this.toolStripStatusCustDownload,
        this.labScaleTitle});
      this.statusStrip1.Location = new System.Drawing.Point(0, 479);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.statusStrip1.Size = new System.Drawing.Size(961, 31);
      this.statusStrip1.TabIndex = 13;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.Image = WeighbridgeModule.Properties.Resources.Info;
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      this.toolStripStatusLabel1.Size = new System.Drawing.Size(350, 26);
      this.toolStripStatusLabel1.Text = "10 modified records. Last upload 10 min ago (12/2/2012 10:34)";
      // 
      // toolStripStatusLabel2
      // 
      this.toolStripStatusLabel2.Image = WeighbridgeModule.Properties.Resources.Loading;
      this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
      this.toolStripStatusLabel2.Size = new System.Drawing.Size(133, 26);
      this.toolStripStatusLabel2.Text = "Uploading (3 of 10)...";
      // 
      // toolStripProgressBar1
      // 
      this.toolStripProgressBar1.BackColor = System.Drawing.SystemColors.Control;
      this.toolStripProgressBar1.Name = "toolStripProgressBar1";
      this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 25);
      this.toolStripProgressBar1.Value = 30;
      // 
      // toolStripStatusLabel3
      // 
      this.toolStripStatusLabel3.BackColor = System.Drawing.SystemColors.Control;
      this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
      this.toolStripStatusLabel3.Size = new System.Drawing.Size(290, 26);
      this.toolStripStatusLabel3.Spring = true;
      // 
      // toolStripDropDownButton1
      // 
      this.toolStripDropDownButton1.BackColor = System.Drawing.SystemColors.Control;
      this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.clearCacheToolStripMenuItem,
        this.crashReportTestToolStripMenuItem,
        this.toolStripSeparator1,
        this.toolStripMenuItem1,
        this.redownloadAllCustomersToolStripMenuItem,
        this.removeLocalTicketsToolStripMenuItem,
        this.startUploadModifiedTicketsToolStripMenuItem,
        this.toolStripSeparator7,
        this.toolStripMenuItem6});
      this.toolStripDropDownButton1.Image = WeighbridgeModule.Properties.Resources.Error;
      this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
      this.toolStripDropDownButton1.Size = new System.Drawing.Size(71, 29);
      this.toolStripDropDownButton1.Text = "Debug";
      // 
      // clearCacheToolStripMenuItem
      // 
      this.clearCacheToolStripMenuItem.Name = "clearCacheToolStripMenuItem";
      this.clearCacheToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
      this.clearCacheToolStripMenuItem.Text = "Clear cache";
      // 
      // crashReportTestToolStripMenuItem
      // 
      this.crashReportTestToolStripMenuItem.Name = "crashReportTestToolStripMenuItem";
      this.crashReportTestToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
      this.crashReportTestToolStripMenuItem.Text = "Crash Report Test";
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(224, 6);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(227, 22);
      this.toolStripMenuItem1.Text = "Find multiple customers";
      // 
      // redownloadAllCustomersToolStripMenuItem
      // 
      this.redownloadAllCustomersToolStripMenuItem.Name = "redownloadAllCustomersToolStripMenuItem";
      this.redownloadAllCustomersToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
      this.redownloadAllCustomersToolStripMenuItem.Text = "Redownload all customers";
      // 
      // removeLocalTicketsToolStripMenuItem
      // 
      this.removeLocalTicketsToolStripMenuItem.Name = "removeLocalTicketsToolStripMenuItem";
      this.removeLocalTicketsToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
      this.removeLocalTicketsToolStripMenuItem.Text = "Remove local tickets";
      this.removeLocalTicketsToolStripMenuItem.Click += new System.EventHandler(this.removeLocalTicketsToolStripMenuItem_Click);
      // 
      // startUploadModifiedTicketsToolStripMenuItem
      // 
      this.startUploadModifiedTicketsToolStripMenuItem.Name = "startUploadModifiedTicketsToolStripMenuItem";
      this.startUploadModifiedTicketsToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
      this.startUploadModifiedTicketsToolStripMenuItem.Text = "Start upload modified tickets";
      this.startUploadModifiedTicketsToolStripMenuItem.Click += new System.EventHandler(this.startUploadModifiedTicketsToolStripMenuItem_Click);
      // 
      // toolStripSeparator7
      // 
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      this.toolStripSeparator7.Size = new System.Drawing.Size(224, 6);
      // 
      // toolStripMenuItem6
      // 
      this.toolStripMenuItem6.Name = "toolStripMenuItem6";
      this.toolStripMenuItem6.Size = new System.Drawing.Size(227, 22);
      this.toolStripMenuItem6.Text = "Trigger \"Validation Fail\" error.";
      this.toolStripMenuItem6.Click += new System.EventHandler(this.triggerValidationFailErrorToolStripMenuItem_Click);
      // 
      // toolStripStatusTruckDownload
      // 
      this.toolStripStatusTruckDownload.Name = "toolStripStatusTruckDownload";
      this.toolStripStatusTruckDownload.Size = new System.Drawing.Size(48, 26);
      this.toolStripStatusTruckDownload.Text = "trucks...";
      this.toolStripStatusTruckDownload.Visible = false;
      // 
      // toolStripStatusCustDownload
      // 
      this.toolStripStatusCustDownload.BackColor = System.Drawing.SystemColors.Control;
      this.toolStripStatusCustDownload.Name = "toolStripStatusCustDownload";
      this.toolStripStatusCustDownload.Size = new System.Drawing.Size(38, 26);
      this.toolStripStatusCustDownload.Text = "cust...";
      this.toolStripStatusCustDownload.Visible = false;
      // 
      // labScaleTitle
      // 
      this.labScaleTitle.Image = WeighbridgeModule.Properties.Resources.Scale;
      this.labScaleTitle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.labScaleTitle.Name = "labScaleTitle";
      this.labScaleTitle.Size = new System.Drawing.Size(65, 26);
      this.labScaleTitle.Text = "Scales";
      this.labScaleTitle.Visible = false;
      // 
      // splitter1
      // 
      this.splitter1.Location = new System.Drawing.Point(182, 5);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(4, 510);
      this.splitter1.TabIndex = 9;
      this.splitter1.TabStop = false;
      // 
      // panelLeft
      // 
      this.panelLeft.AutoScroll = true;
      this.panelLeft.BackColor = System.Drawing.Color.Gray;
      this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.panelLeft.Location = new System.Drawing.Point(5, 5);
      this.panelLeft.Name = "panelLeft";
      this.panelLeft.Size = new System.Drawing.Size(177, 510);
      this.panelLeft.TabIndex = 10;
      // 
      // warningMessageBar1
      // 
      this.warningMessageBar1.BackColor = System.Drawing.Color.Wheat;
      this.warningMessageBar1.Dock = System.Windows.Forms.DockStyle.Top;
      this.warningMessageBar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.warningMessageBar1.Location = new System.Drawing.Point(0, 31);
      this.warningMessageBar1.Margin = new System.Windows.Forms.Padding(6);
      this.warningMessageBar1.Message = null;
      this.warningMessageBar1.Name = "warningMessageBar1";
      this.warningMessageBar1.Size = new System.Drawing.Size(961, 24);
      this.warningMessageBar1.TabIndex = 1;
      this.warningMessageBar1.TabStop = false;
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1152, 515);
      this.Controls.Add(this.panelMain);
      this.Controls.Add(this.splitter1);
      this.Controls.Add(this.panelLeft);
      this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      this.Margin = new System.Windows.Forms.Padding(6);
      this.MinimumSize = new System.Drawing.Size(700, 300);
      this.Name = "MainForm";
      this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Wastedge Weighbridge Module";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.contextMenuStrip1.ResumeLayout(false);
      this.panelMain.ResumeLayout(false);
      this.panelMain.PerformLayout();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
