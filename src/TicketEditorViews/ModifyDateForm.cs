/*
 * Edits a date and time with two pickers, one for the date and one for the time of day; the
 * original value is split across them and NewTime joins them again.
 */
using System;
using System.Windows.Forms;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// Changes the creation date and time (local time) of a ticket.
    /// </summary>
    public partial class ModifyDateForm : Form
    {
        private static readonly string LogSource = "ModifyDateForm";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        public ModifyDateForm()
        {
            InitializeComponent();

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        public DateTime OriginalTime
        {
            set
            {
                dtpDate.Value = value.Date;
                dtpTime.Value = value;
            }
        }

        public DateTime NewTime
        {
            // Takes only the date part of the date picker and only the time of day of the time
            // picker, so the other half of each picker is ignored.
            get { return dtpDate.Value.Date + dtpTime.Value.TimeOfDay; }
        }
    }
}
