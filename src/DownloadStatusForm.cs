/*
 * Lists every downloader of the download manager as a row of a five-column list view, and keeps
 * the rows and a summary line current as downloads progress. OnLoad makes one row per downloader,
 * keeps the downloader in the row's Tag and subscribes to its ProgressChanged event. OnFormClosed
 * unsubscribes from the same downloaders. DownloadManager must be set before the form loads.
 */
using System;
using System.Windows.Forms;
using WeighbridgeModule.Model.DownloadManager;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule
{
    /// <summary>
    /// The state of each dataset that the session downloads; no ticket can be made until the critical ones are ready.
    /// </summary>
    public partial class DownloadStatusForm : Form
    {
        private readonly FormLogger m_formLogger = new FormLogger("DownloadStatusForm");

        public DownloadStatusForm()
        {
            InitializeComponent();
            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        internal DatasetDownloadManager DownloadManager { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            foreach (DatasetDownloader downloader in DownloadManager.Downloaders)
            {
                // Five empty sub-items are made up front so that UpdateItem can write columns 0 to
                // 4 by index.
                ListViewItem item = new ListViewItem(new string[5]) { Tag = downloader };
                listViewDatasets.Items.Add(item);
                UpdateItem(item);
                // The row is filled with the current state first, so it is complete even if no
                // progress event ever comes.
                downloader.ProgressChanged += Downloader_ProgressChanged;
            }
            UpdateSummary();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (DatasetDownloader downloader in DownloadManager.Downloaders)
            {
                // Unsubscribing keeps the downloaders from calling this handler on a closed form.
                downloader.ProgressChanged -= Downloader_ProgressChanged;
            }
            base.OnFormClosed(e);
        }

        private void Downloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            foreach (ListViewItem item in listViewDatasets.Items)
            {
                // Rows are matched by reference to the downloader that raised the event.
                if (item.Tag == sender)
                {
                    UpdateItem(item);
                }
            }
            UpdateSummary();
        }

        private static void UpdateItem(ListViewItem item)
        {
            DatasetDownloader downloader = (DatasetDownloader)item.Tag;
            item.SubItems[0].Text = downloader.Name;
            item.SubItems[1].Text = downloader.IsCritical ? "Yes" : "No";
            item.SubItems[2].Text = downloader.IsReady ? "Ready" : "Not ready";
            item.SubItems[3].Text = downloader.Status;
            item.SubItems[4].Text = downloader.LastError;
        }

        private void UpdateSummary()
        {
            labSummary.Text = DownloadManager.AllCriticalAreReady
                ? "All critical datasets are ready."
                : "Tickets can be made once every critical dataset is ready. Please wait for the downloads.";
        }
    }
}
