/*
 * Shows a ticket's log entries in a list and its stored receipts in a text box. Both are filled
 * only through write-only properties, and each assignment replaces what was shown before. The
 * form's lifecycle events are logged under this form's source name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// The history of a ticket and the receipts of its payments.
    /// </summary>
    public partial class LogsViewer : Form
    {
        private static readonly string LogSource = "LogsViewer";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        public LogsViewer()
        {
            InitializeComponent();

            m_formLogger.AttachFormLifeCycleLogging(this);
        }

        public List<LogItem> Logs
        {
            set
            {
                listViewLogs.Items.Clear();
                foreach (LogItem log in value)
                {
                    // The first column is the generation time, converted from UTC to local time
                    // and formatted with "G" (short date and long time in the current culture).
                    var item = new ListViewItem(log.GenerationTimeUTC.ToLocalTime().ToString("G"));
                    item.SubItems.Add(log.LogType.ToString());
                    // Newlines become spaces so a multi-line message fits one row; a null message
                    // gives an empty cell, and the full text stays in the tooltip.
                    item.SubItems.Add((log.Message ?? string.Empty).Replace("\n", " "));
                    item.ToolTipText = log.Message;
                    listViewLogs.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// The receipts as the ticket keeps them, separated by "\n\f\n".
        /// </summary>
        public string Receipts
        {
            set
            {
                // The separator must be replaced before "\n" becomes "\r\n", since afterwards
                // "\n\f\n" would no longer match.
                txtReceipts.Text = (value ?? string.Empty).Replace("\n\f\n", "\n\n----------------------------------------\n\n").Replace("\n", "\r\n");
                // Counts the pieces split at every form feed; for example "a\n\f\nb" gives two
                // pieces and "Receipts (2)".
                tabReceipts.Text = string.IsNullOrEmpty(value) ? "Receipts" : string.Format("Receipts ({0})", value.Split('\f').Length);
            }
        }
    }
}
