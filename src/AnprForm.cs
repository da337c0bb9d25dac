using System;
using System.Windows.Forms;
using GenLib.Camera;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule
{
    /// <summary>
    /// Shows the photo of a scale camera so that the operator types or corrects the truck's plate number
    /// (plate recognition is not available), then finds the truck's open ticket or starts a new one.
    /// </summary>
    public partial class AnprForm : Form
    {
        private readonly FormLogger m_formLogger = new FormLogger("AnprForm");

        public AnprForm()
        {
            InitializeComponent();
            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        internal MainViewModel ViewModel { get; set; }

        public CameraDevice Camera { get; set; }

        public string PlateNumber
        {
            get { return txtPlateNumber.Text.Trim(); }
        }

        public bool ShouldCreateNewTicket { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Photo photo = Camera == null ? null : Camera.LastPhoto;
            picPhoto.Image = photo == null ? null : photo.Image;
            labPhoto.Text = photo == null ? "The camera has no photo." : photo.Description;
            txtPlateNumber_TextChanged(null, null);
        }

        private void txtPlateNumber_TextChanged(object sender, EventArgs e)
        {
            btnFindTicket.Enabled = btnNewTicket.Enabled = PlateNumber.Length > 0;
        }

        private void btnFindTicket_Click(object sender, EventArgs e)
        {
            ShouldCreateNewTicket = false;
        }

        private void btnNewTicket_Click(object sender, EventArgs e)
        {
            ShouldCreateNewTicket = true;
        }
    }
}
