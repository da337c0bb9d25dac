/*
 * Shows one scale's live weight above a stack of traffic light and camera views, one pair for each
 * direction the scale allows. InitSubViews must run before the control's handle is created,
 * because it finds the scale device that OnHandleCreated subscribes to. If it runs later, the
 * weight never updates. The scale's weight events arrive off the UI thread and are marshalled onto
 * it. Photo requests from the camera views are re-raised as one event that carries the camera
 * view.
 */
using System;
using System.Windows.Forms;
using GenLib.Periphery.Scale;
using WeighbridgeModule.Config;
using WeighbridgeModule.Config.Scale;

namespace WeighbridgeModule
{
    /// <summary>
    /// Carries the camera view whose take-photo button was clicked, so the handler knows the scale
    /// and direction.
    /// </summary>
    public class ScaleCameraEventArgs : EventArgs
    {
        public ScaleCameraEventArgs(CameraView camera)
        {
            Camera = camera;
        }

        public CameraView Camera { get; private set; }
    }

    /// <summary>
    /// One scale in the left panel of the main window: its live weight, and the traffic lights and the camera of each direction.
    /// </summary>
    public partial class ScaleDashboardView : UserControl
    {
        private ScaleDevice _scale;

        public ScaleDashboardView()
        {
            InitializeComponent();
        }

        public AppSettings Settings { get; set; }

        public ScaleSettings ScaleSettings { get; set; }

        public event EventHandler<ScaleCameraEventArgs> CameraTakePhotoClicked;

        /// <summary>
        /// Makes the views of the directions that the scale allows.
        /// </summary>
        public void InitSubViews()
        {
            labTitle.Text = ScaleSettings.Name;
            _scale = Device.Instance.FindScale(ScaleSettings.Id);

            // Disposing a control removes it from its parent, so this loop shrinks the collection
            // until it is empty.
            while (panelSubViews.Controls.Count > 0)
            {
                panelSubViews.Controls[0].Dispose();
            }
            panelSubViews.Controls.Clear();
            // Inbound is handled before outbound. Each view is docked to the top and brought to
            // the front, so the stack reads inbound light, inbound camera, outbound light,
            // outbound camera from top to bottom.
            foreach (ScaleDirectionSettings direction in new[] { ScaleSettings.Inbound, ScaleSettings.Outbound })
            {
                // A direction left out of ValidDirections gets no light view and no camera view.
                if (!ScaleSettings.ValidDirections.HasFlag(direction.Direction))
                {
                    continue;
                }

                TrafficLightView lightView = new TrafficLightView();
                lightView.Settings = direction;
                lightView.Dock = DockStyle.Top;
                panelSubViews.Controls.Add(lightView);
                lightView.BringToFront();
                lightView.RefreshViews();

                GenLib.Camera.CameraDevice camera = Device.Instance.FindCamera(ScaleSettings.Id, direction.Direction);
                // A direction with no configured camera shows only its traffic light.
                if (camera != null)
                {
                    CameraView cameraView = new CameraView();
                    cameraView.ScaleId = ScaleSettings.Id;
                    cameraView.ScaleDirection = direction.Direction;
                    cameraView.Camera = camera;
                    cameraView.Dock = DockStyle.Top;
                    cameraView.TakePhotoClicked += CameraView_TakePhotoClicked;
                    panelSubViews.Controls.Add(cameraView);
                    cameraView.BringToFront();
                }
            }
        }

        /// <summary>
        /// The height that shows the whole dashboard.
        /// </summary>
        public int GetContentHeight()
        {
            // Sums the docked children instead of using the panel's height, because the panel
            // fills whatever space remains.
            int height = labTitle.Height + labWeight.Height;
            foreach (Control view in panelSubViews.Controls)
            {
                height += view.Height;
            }
            return height;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_scale != null)
            {
                _scale.WeightUpdated += Scale_WeightUpdated;
                // Shows the last known weight at once instead of waiting for the next update.
                ShowWeight(_scale.LatestWeight.Weight);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (_scale != null)
            {
                // Unsubscribing keeps the long-lived scale device from calling into a destroyed
                // view.
                _scale.WeightUpdated -= Scale_WeightUpdated;
            }
            base.OnHandleDestroyed(e);
        }

        private void Scale_WeightUpdated(object sender, WeightUpdatedEventArgs e)
        {
            // Raised on the scale's timer thread.
            if (IsHandleCreated)
            {
                try
                {
                    // BeginInvoke runs ShowWeight on the UI thread without blocking the scale's
                    // thread.
                    BeginInvoke(new Action(() => ShowWeight(e.Weight)));
                }
                catch (InvalidOperationException)
                {
                    // The handle was destroyed after the check, as the view is disposed on the UI thread.
                }
            }
        }

        private void ShowWeight(WeightData weight)
        {
            labWeight.Text = WeightData.GetStandardWeightText(weight);
        }

        private void CameraView_TakePhotoClicked(object sender, EventArgs e)
        {
            CameraTakePhotoClicked?.Invoke(this, new ScaleCameraEventArgs((CameraView)sender));
        }
    }
}
