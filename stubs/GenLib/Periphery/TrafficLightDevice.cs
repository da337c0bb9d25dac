// Stand-in for GenLib's traffic light relay, which can't be had here: it keeps the light it was last set to.
using System;
using System.Threading.Tasks;

namespace GenLib.Periphery
{
    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(bool connected)
        {
            Connected = connected;
        }

        public bool Connected { get; private set; }
    }

    public class TrafficLightDevice
    {
        private bool _green;

        public TrafficLightDevice(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public bool Connected { get; private set; }

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        public void Connect()
        {
            SetConnected(true);
        }

        public void Disconnect()
        {
            SetConnected(false);
        }

        public Task SetGreenAsync(bool green)
        {
            CheckConnected();
            _green = green;
            return Task.FromResult(0);
        }

        public Task<bool> IsGreenAsync()
        {
            CheckConnected();
            return Task.FromResult(_green);
        }

        private void CheckConnected()
        {
            if (!Connected)
                throw new InvalidOperationException(string.Format("Traffic light \"{0}\" is not connected.", Id));
        }

        private void SetConnected(bool connected)
        {
            Connected = connected;
            StatusChanged?.Invoke(this, new StatusChangedEventArgs(connected));
        }
    }
}
