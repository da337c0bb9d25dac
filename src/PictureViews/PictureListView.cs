/*
 * Shows a ticket's photos as clickable thumbnails. The operator can add a photo from the camera of
 * the selected scale, remove the selected photo, or open a photo full size. UpdateView rebuilds
 * every thumbnail from the view model's ticket after disposing the old boxes and images, so
 * ViewModel must be set before it runs. The selection lives in _selectedPhoto across rebuilds and
 * is shown by back colour. Adding and removing go through the session, then mark the ticket
 * modified and rebuild the view.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule.PictureViews
{
    /// <summary>
    /// Thumbnails of the photos of a ticket: add one from the camera of the selected scale, remove one, view one.
    /// </summary>
    public partial class PictureListView : UserControl
    {
        private static readonly string LogSource = "PictureListView";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);
        /// <summary>
        /// Null when nothing is selected. It can still point at a photo that is no longer in the
        /// ticket, and UpdateView then keeps removal disabled.
        /// </summary>
        private Photo _selectedPhoto;

        public PictureListView()
        {
            InitializeComponent();
            m_formLogger.AttachButtonLogging(this);
        }

        internal TicketViewModel ViewModel { get; set; }

        /// <summary>
        /// Reads the photos of the ticket again.
        /// </summary>
        public void UpdateView()
        {
            // ToList copies the boxes first, because disposing a control removes it from the
            // collection being enumerated.
            foreach (PictureBox box in flowPhotos.Controls.OfType<PictureBox>().ToList())
            {
                // A PictureBox does not dispose its Image, so the thumbnail bitmap is released
                // here.
                box.Image?.Dispose();
                box.Dispose();
            }

            foreach (Photo photo in ViewModel.Ticket.Photos)
            {
                string path = GetPhotoPath(photo);
                // A file that does not exist yet shows the Loading picture instead of failing. The
                // Tag carries the photo for the click handlers.
                var box = new PictureBox
                {
                    Size = new Size(96, 66),
                    Margin = new Padding(2),
                    Padding = new Padding(2),
                    SizeMode = PictureBoxSizeMode.Zoom,
                    Cursor = Cursors.Hand,
                    Tag = photo,
                    BackColor = photo == _selectedPhoto ? Color.SteelBlue : Color.Gainsboro,
                    Image = File.Exists(path) ? LoadThumbnail(path) : Properties.Resources.Loading,
                };
                toolTip1.SetToolTip(box, photo.Description);
                box.Click += Photo_Click;
                box.DoubleClick += Photo_DoubleClick;
                flowPhotos.Controls.Add(box);
            }

            // Photos can't be added while the ticket's critical fields are read-only.
            btnAddPhoto.Enabled = !ViewModel.CriticalFieldsReadOnly;
            // Removal needs a selection that is still among the ticket's photos.
            btnRemovePhoto.Enabled = !ViewModel.CriticalFieldsReadOnly && ViewModel.Ticket.Photos.Contains(_selectedPhoto);
        }

        private string GetPhotoPath(Photo photo)
        {
            return Path.Combine(ViewModel.Session.AttachmentFileFolder, photo.FileName);
        }

        private static Image LoadThumbnail(string path)
        {
            // Image.FromFile keeps the file locked until the image is disposed. Here the file is
            // held only while the smaller Bitmap is copied out.
            using (var image = Image.FromFile(path))
            {
                // Images wider than 160 px shrink to 160 px wide and keep their aspect ratio. For
                // example, 640x480 gives a scale of 0.25 and a 160x120 thumbnail. Narrower images
                // keep their size, and Math.Max keeps each side at least 1 px.
                float scale = Math.Min(1f, 160f / image.Width);
                return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            }
        }

        private void Photo_Click(object sender, EventArgs e)
        {
            _selectedPhoto = (Photo)((Control)sender).Tag;
            foreach (Control box in flowPhotos.Controls)
            {
                // Each Tag is compared by reference with the selected photo, so only the clicked
                // box is highlighted.
                box.BackColor = box.Tag == _selectedPhoto ? Color.SteelBlue : Color.Gainsboro;
            }
            // No Contains check is needed here, because the clicked photo came from the ticket's
            // current list.
            btnRemovePhoto.Enabled = !ViewModel.CriticalFieldsReadOnly;
        }

        private void Photo_DoubleClick(object sender, EventArgs e)
        {
            var photo = (Photo)((Control)sender).Tag;
            string path = GetPhotoPath(photo);
            // A photo not yet on disk, shown as Loading, opens nothing.
            if (!File.Exists(path))
            {
                return;
            }

            Logger.Info(LogSource, string.Format("Viewing photo \"{0}\"", path));
            // The image is copied into a new Bitmap so that the file is released when the using
            // block ends, even though the copy stays on screen.
            using (var image = Image.FromFile(path))
            using (var box = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = new Bitmap(image), BackColor = Color.Black })
            using (var form = new Form { Text = photo.Description ?? photo.FileName, ClientSize = new Size(1024, 720), ShowIcon = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(box);
                form.ShowDialog(this);
                // PictureBox does not dispose its Image, so the copy is released after the modal
                // dialog closes.
                box.Image.Dispose();
            }
        }

        private void btnAddPhoto_Click(object sender, EventArgs e)
        {
            // A ticket whose status is Unknown uses the inbound camera. Any other status uses the
            // outbound camera.
            ScaleDirection direction = ViewModel.Ticket.Status == TicketStatus.Unknown ? ScaleDirection.Inbound : ScaleDirection.Outbound;
            GenLib.Camera.CameraDevice camera = Device.Instance.FindCamera(ViewModel.SelectedScaleId, direction);
            if (camera == null)
            {
                m_formLogger.ShowMessageBox(this, "There is no camera for the selected scale.", "Camera", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                GenLib.Camera.Photo photo = camera.TakePhoto();
                if (photo == null)
                {
                    m_formLogger.ShowMessageBox(this, string.Format("The camera \"{0}\" has no photo.", camera.Name), "Camera", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The new photo becomes the selection, so it is highlighted after the rebuild.
                _selectedPhoto = ViewModel.Session.AddPhotoToTicket(ViewModel.Ticket, photo);
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to add a photo: {0}", ex));
                m_formLogger.ShowMessageBox(this, string.Format("Failed to add the photo: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reached only on success. Every failure above returns before the ticket is marked
            // modified.
            ViewModel.TicketIsModified = true;
            UpdateView();
        }

        private void btnRemovePhoto_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection or unless the operator answers Yes. No is the
            // default button.
            if (_selectedPhoto == null || m_formLogger.ShowMessageBox(this, "Are you sure to remove the selected photo?", "Warning",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            ViewModel.Session.RemovePhotoFromTicket(ViewModel.Ticket, _selectedPhoto);
            // Cleared so that the removed photo is not highlighted and removal is disabled after
            // the rebuild.
            _selectedPhoto = null;
            ViewModel.TicketIsModified = true;
            UpdateView();
        }
    }
}
