/*
 * Shows one warning message as an icon next to a line of text. Setting Message is the only way the
 * display changes: it updates the label's text and color and swaps the icon that GetIcon picks for
 * the message type.
 */
using System.Drawing;
using System.Windows.Forms;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule
{
    /// <summary>
    /// The bar above the ticket list that shows the current warning of the main view model.
    /// </summary>
    public partial class WarningMessageBar : UserControl
    {
        private WarningMessage _message;

        public WarningMessageBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The message shown; null shows nothing.
        /// </summary>
        public WarningMessage Message
        {
            get { return _message; }
            set
            {
                _message = value;
                labMessage.Text = value == null ? string.Empty : value.Message;
                // Only Critical messages turn dark red; every other type, and null, falls back to
                // the control's own ForeColor.
                labMessage.ForeColor = value != null && value.MessageType == WarningMessageType.Critical ? Color.DarkRed : ForeColor;
                // The previous image is disposed only after the new one is assigned, so the
                // PictureBox never holds a disposed image.
                Image old = picIcon.Image;
                picIcon.Image = value == null ? null : GetIcon(value.MessageType);
                old?.Dispose();
            }
        }

        /// <summary>
        /// Any type other than Loading, Warning or Critical falls through to the Info icon.
        /// </summary>
        private static Image GetIcon(WarningMessageType type)
        {
            switch (type)
            {
                case WarningMessageType.Loading:
                    return Properties.Resources.Loading;
                case WarningMessageType.Warning:
                    return Properties.Resources.CommonWarn;
                case WarningMessageType.Critical:
                    return Properties.Resources.CommonError;
                default:
                    return Properties.Resources.Info;
            }
        }
    }
}
