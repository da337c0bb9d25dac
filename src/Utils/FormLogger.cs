/*
 * Writes user-interface activity to Logger under a source name fixed per instance. Message boxes
 * get one entry before they show and one with the chosen result. AttachFormLifeCycleLogging hooks
 * a form's load, closing and closed events. AttachButtonLogging walks a control tree and
 * subscribes handlers that log each control's name and current state. Handlers are added with +=,
 * so attaching the same control twice makes each of its events log twice.
 */
using GenLib.Utils;
using System;
using System.Linq;
using System.Windows.Forms;

namespace WeighbridgeModule.Utils
{
    public class FormLogger
    {
        private string targetLogSource = "";

        public FormLogger(string targetLogSource)
        {
            this.targetLogSource = targetLogSource;
            // Every entry from this instance uses this source: "Weighing" becomes
            // "Weighing_UALog", and a null argument gives "_UALog", so LogSource is never empty.
            LogSource = string.Format("{0}_UALog", this.targetLogSource);
        }

        public string LogSource
        {
            get;
            private set;
        }

        public DialogResult ShowMessageBox(Control parent, string msg, string title = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // Because LogSource is never empty, the parent-name fallback in ShowMessageBoxWithLog
            // never applies to calls made through here.
            return ShowMessageBoxWithLog(parent, msg, title, buttons, icon, defaultButton, LogSource);
        }

        public static DialogResult ShowMessageBoxWithLog(Control parent, string msg, string title = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, string logSource = "FormLogger")
        {
            string uaLogSource = logSource;
            // The parent's name is used only when the source is null or empty and a parent exists,
            // so a parent named "MainForm" gives "MainForm_UALog"; with no parent the empty source
            // is kept.
            if (parent != null && string.IsNullOrEmpty(logSource))
            {
                uaLogSource = string.Format("{0}_UALog", parent.Name);
            }
            Logger.Info(uaLogSource, string.Format("ShowMessageBox: \"{0}\", \"{1}\"", title, msg));
            // Blocks until the user closes the box, so the two entries bracket the time it was
            // open and the second records the button pressed.
            var result = MessageBox.Show(parent, msg, title, buttons, icon, defaultButton);
            Logger.Info(uaLogSource, string.Format("ShowMessageBox result: \"{0}\"", result));
            return result;
        }

        public void AttachFormLifeCycleLogging(Form form)
        {
            // The hash code tells apart separate instances of forms that share a name.
            Logger.Info(LogSource, string.Format("Logging atttached to form \"{0}\", \"{1}\"", form.Name, form.GetHashCode()));

            form.Load += Form_Load;
            form.FormClosing += Form_FormClosing;
            form.FormClosed += Form_FormClosed;
        }

        void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // DialogResult is read at close time; a sender that is not a Form leaves the Result
            // part empty.
            Logger.Info(LogSource, string.Format("Closed (Result={0}, Reason={1})", (sender as Form)?.DialogResult, e.CloseReason));
        }

        void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            Logger.Info(LogSource, "OnClosing");
        }

        void Form_Load(object sender, EventArgs e)
        {
            Logger.Info(LogSource, "OnLoad");
        }


        private void LogAttached(Control control)
        {
            Logger.Debug(LogSource, string.Format("Logging attached to \"{0}\" (\"{1}\")", control.Name, control.Text));
        }

        /// <summary>
        /// Controls of the five handled types get a handler and are not descended into. Every other
        /// control, whether a container or a leaf such as a label, is searched recursively for
        /// children. The control passed in is never subscribed itself. CheckBox and RadioButton do
        /// not derive from Button, so the order of the type checks does not change which handler
        /// each gets.
        /// </summary>
        public void AttachButtonLogging(Control form)
        {
            // Ends the recursion at a null argument and at controls without children.
            if (form == null || !form.HasChildren) return;
            foreach (Control ctrl in form.Controls.Cast<Control>())
            {
                bool log = true;
                if (ctrl is Button)
                {
                    ((Button)ctrl).Click += LogButtonClick;
                }
                else if (ctrl is ComboBox)
                {
                    ((ComboBox)ctrl).SelectedIndexChanged += ComboBox_SelectedIndexChanged;
                }
                else if (ctrl is CheckBox)
                {
                    ((CheckBox)ctrl).CheckedChanged += Checkbox_CheckedChanged;
                }
                else if (ctrl is RadioButton)
                {
                    ((RadioButton)ctrl).CheckedChanged += RadioButton_CheckedChanged;
                }
                else if (ctrl is ListView)
                {
                    ((ListView)ctrl).SelectedIndexChanged += ListView_SelectedIndexChanged;
                }
                else
                {
                    AttachButtonLogging(ctrl);
                    // Containers get no "Logging attached" debug line; only subscribed controls
                    // do.
                    log = false;
                }
                if (log)
                {
                    LogAttached(ctrl);
                }
            }
        }

        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var lv = (ListView)sender;
            string selected = string.Empty;

            // Virtual lists are read through SelectedIndices and Items[i] with entries joined by
            // ", ", while normal lists use SelectedItems joined by line breaks. Rows 2 and 5 with
            // texts A and B log #2, "A", #5, "B".
            if (lv.VirtualMode)
            {
                if (lv.SelectedIndices != null && lv.SelectedIndices.Count > 0)
                {
                    foreach (int i in lv.SelectedIndices)
                    {
                        if (!string.IsNullOrEmpty(selected)) selected += ", ";
                        selected += string.Format("#{0}, \"{1}\"", i, lv.Items[i].Text);
                    }
                }
            }
            else
            {
                if (lv.SelectedItems != null && lv.SelectedItems.Count > 0)
                {
                    foreach (ListViewItem li in lv.SelectedItems)
                    {
                        if (!string.IsNullOrEmpty(selected)) selected += Environment.NewLine;
                        selected += string.Format("#{0}, \"{1}\"", li.Index, li.Text);
                    }
                }
            }
            // An event with nothing selected logs an empty Selected value.
            Logger.Info(LogSource, string.Format("SelectedIndexChanged: \"{0}\", Selected:\"{1}\"", lv.Name, selected));
        }

        private void Checkbox_CheckedChanged(object sender, EventArgs e)
        {
            var cb = (CheckBox)sender;
            Logger.Info(LogSource, string.Format("CheckedChanged: \"{0}\", Checked:\"{1}\"", cb.Name, cb.Checked));
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            var rb = (RadioButton)sender;
            Logger.Info(LogSource, string.Format("CheckedChanged: \"{0}\", Checked:\"{1}\"", rb.Name, rb.Checked));
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cb = (ComboBox)sender;
            Logger.Info(LogSource, string.Format("SelectedIndexChanged: \"{0}\", Text:\"{1}\"", cb.Name, cb.Text));
        }

        /// <summary>
        /// Public so other code can subscribe it directly; a sender that is not a Control logs an
        /// empty name and text.
        /// </summary>
        public void LogButtonClick(object sender, EventArgs e)
        {
            var name = (sender as Control)?.Name;
            var text = (sender as Control)?.Text;
            Logger.Info(LogSource, string.Format("Clicked: \"{0}\" (\"{1}\")", name, text));
        }

        public void LogUserAction(object control, string actionDesc)
        {
            var name = (control as Control)?.Name;
            var text = (control as Control)?.Text;
            Logger.Info(LogSource, string.Format("Control: \"{0}\" (\"{1}\"), Action:\"{2}\"", name, text, actionDesc));
        }
    }
}
