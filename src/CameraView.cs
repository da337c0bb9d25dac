using System;
using System.Windows.Forms;
using GenLib.Camera;
using WeighbridgeModule.Config.Scale;

namespace WeighbridgeModule
{
    /// <summary>
    /// The camera that watches one direction of a scale: its last photo and a button to take a new one.
    /// </summary>
    public partial class CameraView : UserControl
    {
        private CameraDevice _camera;

        public CameraView()
        {
            InitializeComponent();
        }

        public CameraDevice Camera
        {
            get { return _camera; }
            set
            {
                _camera = value;
                RefreshPhoto();
            }
        }

        public string ScaleId { get; set; }

        public ScaleDirection ScaleDirection { get; set; }

        public event EventHandler TakePhotoClicked;

        /// <summary>
        /// Shows the last photo of the camera.
        /// </summary>
        public void RefreshPhoto()
        {
            Photo photo = _camera == null ? null : _camera.LastPhoto;
            picPhoto.Image = photo == null ? null : photo.Image;
            labTitle.Text = string.Format("{0} camera{1}", ScaleDirection, photo == null ? ": no photo" : string.Empty);
        }

        private void btnTakePhoto_Click(object sender, EventArgs e)
        {
            TakePhotoClicked?.Invoke(this, EventArgs.Empty);
            RefreshPhoto();
        }
    }
}
