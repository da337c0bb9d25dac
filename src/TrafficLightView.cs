/*
 * User control showing a weighbridge with a traffic light picture on each side. Settings chooses
 * which configured lights go left and right and which image set is used. RefreshViews has to be
 * called after Settings is set: it redraws and subscribes to both lights' change events, and those
 * events call RefreshViews again. Double clicks and the context menu act on the light behind the
 * clicked picture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeighbridgeModule.Model.TrafficLight;
using GenLib.Periphery;
using WeighbridgeModule.Config.Scale;
using GenLib.Utils;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule {
    public partial class TrafficLightView : UserControl {
        public TrafficLightView() {
            InitializeComponent();
        }

        /// <summary>
        /// A null Settings makes RefreshViews do nothing. GetLeftLight and GetRightLight read it
        /// without a check, so the click and menu handlers need it set.
        /// </summary>
        public ScaleDirectionSettings Settings { get; set; }

        /// <summary>
        /// Built once by the static constructor and shared by all instances. Keys have the form
        /// side_status, matching the strings RefreshViews assembles.
        /// </summary>
        private static Dictionary<string, Image> _images = new Dictionary<string, Image>(0);

        static TrafficLightView() {
            // The prefix names the direction set chosen in RefreshViews, not the picture box. The
            // Left set pairs the Weighbridge_R image with the L light images.
            _images["Left_Weighbridge"] = Properties.Resources.Weighbridge_R;
            _images["Left_Green"] = Properties.Resources.TrafficLights_L_G;
            _images["Left_Red"] = Properties.Resources.TrafficLights_L_R;
            _images["Left_Unknown"] = Properties.Resources.TrafficLights_L_Unknown;

            _images["Right_Weighbridge"] = Properties.Resources.Weighbridge_L;
            _images["Right_Green"] = Properties.Resources.TrafficLights_R_G;
            _images["Right_Red"] = Properties.Resources.TrafficLights_R_R;
            _images["Right_Unknown"] = Properties.Resources.TrafficLights_R_Unknown;
        }

        public void RefreshViews() {

            if (Settings == null)
                return;

            // Inbound selects the Left set and any other direction selects Right.
            string side = Settings.Direction == ScaleDirection.Inbound ? "Left" : "Right";
            picWeighbridge.Image = _images[side + "_Weighbridge"];

            TrafficLight leftLight = GetLeftLight();
            // The status enum name completes the key: Inbound with a Green light looks up
            // Left_Green. Only Green, Red and Unknown have entries, so any other status name
            // throws KeyNotFoundException.
            var leftLightStatus = leftLight != null ? leftLight.LightStatus.ToString() : null;
            if (leftLightStatus != null) {
                picLeft.Image = _images[side + "_" + leftLightStatus];
                picLeft.Show();

                // Clears this control's earlier handlers before adding new ones. RefreshViews runs
                // from those handlers, and without this each refresh would add another
                // subscription and multiply later refreshes.
                EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(leftLight, this);
                leftLight.LigthStatusChanged += Left_LigthStatusChanged;
                leftLight.StatusChanged += Left_StatusChanged;
            } else {
                // No light found for the configured id hides its picture.
                picLeft.Hide();
            }

            TrafficLight rightLight = GetRightLight();
            var rightLightStatus = rightLight != null ? rightLight.LightStatus.ToString() : null;
            if (rightLightStatus != null) {
                picRight.Image = _images[side + "_" + rightLightStatus];
                picRight.Show();

                EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(rightLight, this);
                rightLight.LigthStatusChanged += Right_LigthStatusChanged;
                rightLight.StatusChanged += OnRightLight_StatusChanged;
            } else {
                picRight.Hide();
            }
        }

        /// <summary>
        /// Every light handler redraws both sides, whichever light or kind of change raised it.
        /// </summary>
        private void Right_LigthStatusChanged(object sender, EventArgs e) {
            RefreshViews();
        }

        private void Left_LigthStatusChanged(object sender, EventArgs e) {
            RefreshViews();
        }

        private void Left_StatusChanged(object sender, StatusChangedEventArgs e) {
            RefreshViews();
        }
        
        private void OnRightLight_StatusChanged(object sender, StatusChangedEventArgs e) {
            RefreshViews();
        }

        private TrafficLight GetLeftLight() {
            ScaleDirectionSettings direction = Settings;
            // Inbound puts the before-scale light on the left and the after-scale light on the
            // right, and any other direction swaps them.
            if (direction.Direction == ScaleDirection.Inbound)
                return Device.Instance.FindTrafficLight(direction.IdOfTrafficLightBeforeScale);
            return Device.Instance.FindTrafficLight(direction.IdOfTrafficLightAfterScale);
        }

        private TrafficLight GetRightLight() {
            ScaleDirectionSettings direction = Settings;
            if (direction.Direction == ScaleDirection.Inbound)
                return Device.Instance.FindTrafficLight(direction.IdOfTrafficLightAfterScale);
            return Device.Instance.FindTrafficLight(direction.IdOfTrafficLightBeforeScale);
        }

        private void DoTriggerLight(TrafficLight light) {
            light.Trigger().FireAndForget();
        }

        private void picLeft_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left)
                GetLeftLight().Trigger().FireAndForget();
        }

        private void picRight_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left)
                GetRightLight().Trigger().FireAndForget();
        }

        /// <summary>
        /// The clicked menu item's owning strip reports the picture it was opened on. Any source
        /// other than picLeft resolves to the right light.
        /// </summary>
        private TrafficLight GetSourceLight(object sender) {
            ContextMenuStrip strip = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            Control source = strip.SourceControl;
            if (source == picLeft)
                return GetLeftLight();
            return GetRightLight();
        }

        private void triggerToolStripMenuItem_Click(object sender, EventArgs e) {
            // Menu actions hand the light operation to FireAndForget instead of awaiting it.
            GetSourceLight(sender).Trigger().FireAndForget();
        }

        private void turnRedToolStripMenuItem_Click(object sender, EventArgs e) {
            GetSourceLight(sender).TurnRedAsync().FireAndForget();
        }

        private void turnGreenToolStripMenuItem_Click(object sender, EventArgs e) {
            GetSourceLight(sender).TurnGreenAsync().FireAndForget();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e) {
            GetSourceLight(sender).GetCurrentStatusAsync().FireAndForget();
        }

        private void whatsWrongToolStripMenuItem_Click(object sender, EventArgs e) {
            var tls = GetSourceLight(sender);
            // Shows the light's LastError, or None when it is null or empty.
            var msg = string.Format("Last error occurred to this traffic light:\n\n{0}", string.IsNullOrEmpty(tls.LastError) ? "None" : tls.LastError);
            MessageBox.Show(this, msg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
