/*
 * Wraps a traffic light device and tracks the light's colour as Green, Red or Unknown. Every
 * device command goes through Run. On success Run stores the colour that the command returns. On
 * failure it records the message in LastError, logs it and falls back to Unknown. SetStatus raises
 * LigthStatusChanged only when the colour really changes. That event and the forwarded device
 * StatusChanged event are both raised through ThreadMarshaller.InvokeOnMainThread. Connect starts
 * a background read of the current colour, and Disconnect resets the colour to Unknown.
 */
using GenLib.Periphery;
using GenLib.Utils;
using System;
using System.Threading.Tasks;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule.Model.TrafficLight
{
    public enum LightStatus
    {
        Unknown,
        Green,
        Red,
    }

    /// <summary>
    /// A traffic light before or after a scale, which lets trucks on or off it.
    /// </summary>
    public class TrafficLight
    {
        private static readonly string LogSource = "TrafficLight";
        private readonly TrafficLightDevice _device;

        public TrafficLight(TrafficLightDevice device)
        {
            _device = device;
            // Device status events are raised again with this light as the sender, on the main
            // thread.
            _device.StatusChanged += (sender, e) => ThreadMarshaller.InvokeOnMainThread(StatusChanged, this, e);
        }

        public string Id => _device.Id;

        public LightStatus LightStatus { get; private set; }

        public string LastError { get; private set; }

        public event EventHandler LigthStatusChanged;

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        public void Connect()
        {
            _device.Connect();
            // The read is not awaited. Its result or its failure still reaches LightStatus and
            // LastError through Run.
            GetCurrentStatusAsync().FireAndForget();
        }

        public void Disconnect()
        {
            _device.Disconnect();
            // After disconnecting, the colour is no longer known, so listeners see Unknown rather
            // than the last colour.
            SetStatus(LightStatus.Unknown);
        }

        public Task TurnGreenAsync()
        {
            return Run("turn green", async () => { await _device.SetGreenAsync(true); return LightStatus.Green; });
        }

        public Task TurnRedAsync()
        {
            return Run("turn red", async () => { await _device.SetGreenAsync(false); return LightStatus.Red; });
        }

        /// <summary>
        /// Switches the light to the other colour.
        /// </summary>
        public Task Trigger()
        {
            // From Red or Unknown this turns the light green. Only a known Green turns it red.
            return LightStatus == LightStatus.Green ? TurnRedAsync() : TurnGreenAsync();
        }

        public Task GetCurrentStatusAsync()
        {
            // The device's true or false answer maps to Green or Red.
            return Run("read", async () => await _device.IsGreenAsync() ? LightStatus.Green : LightStatus.Red);
        }

        private async Task Run(string action, Func<Task<LightStatus>> command)
        {
            try
            {
                SetStatus(await command());
                // LastError is cleared only after a command has succeeded and its colour has been
                // stored.
                LastError = null;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                Logger.Error(LogSource, string.Format("Failed to {0} traffic light \"{1}\": {2}", action, Id, ex.Message));
                // A failed command leaves the real colour uncertain, so the status does not keep a
                // stale value.
                SetStatus(LightStatus.Unknown);
            }
        }

        private void SetStatus(LightStatus status)
        {
            // Reading Green twice in a row logs and notifies only once.
            if (LightStatus == status)
                return;

            Logger.Info(LogSource, string.Format("Traffic light \"{0}\": {1}", Id, status));
            LightStatus = status;
            ThreadMarshaller.InvokeOnMainThread(LigthStatusChanged, this, EventArgs.Empty);
        }
    }
}
