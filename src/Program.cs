/*
 * Starts the Windows Forms application. It prepares the data folders and logging, loads the two
 * XML settings files, opens the SQLite database and runs the main form. Settings and
 * InstallationSettings are static and are filled by LoadSettings, so it must run before anything
 * reads them. If the database fails to open, the operator is told and Main returns without showing
 * a form. When the main form closes, all devices are disconnected and the database is closed.
 */
using GenLib.Utils;
using System;
using System.IO;
using System.Windows.Forms;
using WeighbridgeModule.Config;

namespace WeighbridgeModule
{
    static class Program
    {
        private static readonly string LogSource = "Program";

        /// <summary>
        /// The folder of the database, settings, logs and attachments; WEIGHBRIDGE_APPDATA points it elsewhere.
        /// </summary>
        public static string AppDataPath { get; set; } = Environment.GetEnvironmentVariable("WEIGHBRIDGE_APPDATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WeighbridgeModule");

        public static string DatabaseFilename { get; } = "WeighbridgeModule.db";

        public static AppSettings Settings { get; private set; }

        public static InstallationSettings InstallationSettings { get; private set; }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As .NET does, an exception that a window's event handler lets out is shown and the operator goes on; Mono would close the forms.
            Application.ThreadException += (sender, e) =>
            {
                Logger.Error(LogSource, string.Format("Unhandled exception: {0}", e.Exception));
                MessageBox.Show(e.Exception.Message, "Weighbridge Module", MessageBoxButtons.OK, MessageBoxIcon.Error);
            };

            // CreateDirectory does nothing for a folder that already exists, so this runs safely
            // at every start. It also creates AppDataPath itself if needed.
            foreach (string folder in new[] { "Logs", "Attachments", "JasperFiles" })
            {
                Directory.CreateDirectory(Path.Combine(AppDataPath, folder));
            }
            // Logging points at the data folder only once the Logs folder exists.
            Logger.LogFolder = Path.Combine(AppDataPath, "Logs");
            Logger.Info(LogSource, string.Format("Starting, data folder \"{0}\"", AppDataPath));

            LoadSettings();
            if (!SQLiteDb.Init())
            {
                MessageBox.Show("Failed to open the database. See the log for details.", "Weighbridge Module", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Application.Run(new MainForm());

            // Runs only after Application.Run returns, that is, after the main form has closed.
            Device.Instance.DisconnectAll();
            SQLiteDb.Close();
        }

        /// <summary>
        /// Loads the settings from AppDataPath, where the default files are copied first if missing.
        /// </summary>
        internal static void LoadSettings()
        {
            // Makes sure the folder exists before any default settings file is copied into it.
            Directory.CreateDirectory(AppDataPath);
            Settings = LoadSettingsFile<AppSettings>("AppSettings.xml");
            InstallationSettings = LoadSettingsFile<InstallationSettings>("InstallationSettings.xml");
        }

        private static T LoadSettingsFile<T>(string fileName) where T : class
        {
            string path = Path.Combine(AppDataPath, fileName);
            // A missing file is seeded from the copy next to the executable. An existing file is
            // never overwritten, so local edits survive. If the default copy is missing too,
            // File.Copy throws.
            if (!File.Exists(path))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName), path);
            }
            return XmlFileHelper.LoadFromXml<T>(path);
        }
    }
}
