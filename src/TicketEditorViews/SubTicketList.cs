/*
 * Lists the extra items (sub-tickets) of the view model's ticket in a dialog and lets the user
 * edit or delete one. RefreshList rebuilds every row from Ticket.SubTickets and then updates the
 * buttons, while a selection change only updates the buttons. An edit opens a TicketEditor on the
 * view model returned by EditSubTicket, and on OK writes its ticket back at the same index. Both
 * edit and delete set TicketIsModified and rebuild the list. ViewModel must be set before the form
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// The extra items of a ticket: edit one in a ticket editor of its own, or delete it.
    /// </summary>
    public partial class SubTicketList : Form
    {
        private static readonly string LogSource = "SubTicketList";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        public SubTicketList()
        {
            InitializeComponent();

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        internal TicketViewModel ViewModel { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshList();
        }

        /// <summary>
        /// Index of the single selected row (MultiSelect is off), or -1 when none is selected. It
        /// equals the sub-ticket index because rows are added in list order.
        /// </summary>
        private int SelectedIndex
        {
            get { return listViewItems.SelectedIndices.Count > 0 ? listViewItems.SelectedIndices[0] : -1; }
        }

        private void RefreshList()
        {
            labTitle.Text = ViewModel.ExtraItemTitle;

            List<Ticket> subTickets = ViewModel.Ticket.SubTickets;
            listViewItems.Items.Clear();
            for (int i = 0; i < subTickets.Count; i++)
            {
                string gross, tare, net;
                TicketViewModel.GetWeightQuantityText(subTickets[i], out gross, out tare, out net);

                // Rows are numbered from 1. Only the net weight or quantity text is shown, and the
                // charge is formatted as currency in the current culture.
                var item = new ListViewItem((i + 1).ToString());
                item.SubItems.Add(subTickets[i].WasteType);
                item.SubItems.Add(subTickets[i].ContainerType);
                item.SubItems.Add(net);
                item.SubItems.Add(subTickets[i].TotalChargeIncTax.ToString("c"));
                listViewItems.Items.Add(item);
            }

            UpdateButtonStatus();
        }

        private void UpdateButtonStatus()
        {
            // Editing stays available on read-only tickets; only deleting is blocked by
            // CriticalFieldsReadOnly.
            btnEdit.Enabled = SelectedIndex >= 0;
            btnDelete.Enabled = SelectedIndex >= 0 && !ViewModel.CriticalFieldsReadOnly;
        }

        private void listViewItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonStatus();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The list's double-click is also wired to this handler, so it can arrive with no row
            // selected.
            int index = SelectedIndex;
            if (index < 0)
            {
                return;
            }

            TicketViewModel subVm = ViewModel.EditSubTicket(index);
            DialogResult result;
            using (var editor = new TicketEditor(subVm))
            {
                result = editor.ShowDialog(this);
            }
            m_formLogger.LogUserAction(sender, "TicketEditor result: " + result);

            if (result == DialogResult.OK)
            {
                // The editor works on a copy of the extra item.
                ViewModel.Ticket.SubTickets[index] = subVm.Ticket;
                ViewModel.TicketIsModified = true;
                RefreshList();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            // With nothing selected no question is asked, and the confirmation defaults to No.
            if (index < 0 || m_formLogger.ShowMessageBox(this, "Are you sure to delete this extra item?", "Warning",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            ViewModel.Ticket.SubTickets.RemoveAt(index);
            ViewModel.TicketIsModified = true;
            RefreshList();
        }
    }
}
