// Stand-in for GenLib's diagnostics form (GenLib can't be had here). GenLib mails the package to support; no mail
// server can be had here, so the package (a zip of the attached files) is saved where the operator chooses.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace GenLib.Utils
{
    public partial class SendDiagForm : Form
    {
        private static readonly string LogSource = "SendDiagForm";
        private readonly List<string> _files = new List<string>();

        public SendDiagForm()
        {
            InitializeComponent();
        }

        public string Subject
        {
            get { return txtSubject.Text; }
            set { txtSubject.Text = value; }
        }

        /// <summary>
        /// Attaches the files of the folder that match the pattern.
        /// </summary>
        public void AddAttachments(string folder, string searchPattern)
        {
            // Callers write Windows paths ("folder\\Logs").
            folder = folder.Replace('\\', Path.DirectorySeparatorChar);
            foreach (string file in Directory.GetFiles(folder, searchPattern))
            {
                _files.Add(file);
                listFiles.Items.Add(string.Format("{0} ({1:N0} bytes)", file, new FileInfo(file).Length));
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = string.Format("Diagnostics {0:yyyyMMdd-HHmmss}.zip", DateTime.Now);
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                SavePackage(saveFileDialog1.FileName);
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to save the diagnostics package: {0}", ex.Message));
                MessageBox.Show(this, string.Format("Failed to save the diagnostics package: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Logger.Info(LogSource, string.Format("Diagnostics package saved to \"{0}\".", saveFileDialog1.FileName));
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes the subject and the attached files (under the name of their folder) into a zip.
        /// </summary>
        private void SavePackage(string path)
        {
            using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("Subject.txt").Open(), Encoding.UTF8))
                    writer.WriteLine(Subject);

                foreach (string file in _files)
                {
                    string name = Path.GetFileName(Path.GetDirectoryName(file)) + "/" + Path.GetFileName(file);
                    // The database and the logs are open in the program.
                    using (Stream source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (Stream entry = zip.CreateEntry(name).Open())
                        source.CopyTo(entry);
                }
            }
        }
    }
}
