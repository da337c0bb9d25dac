// Stand-in for GenLib's scale indicator device, which can't be had here: it reports the weight that a person writes
// into a text file ("12340" for kg, or "12.34 t"), read four times a second; no file or no number is zero.
using System;
using System.IO;
using System.Threading;

namespace GenLib.Periphery.Scale
{
    public class WeightUpdatedEventArgs : EventArgs
    {
        public WeightUpdatedEventArgs(WeightData weight)
        {
            Weight = weight;
        }

        public WeightData Weight { get; private set; }
    }

    public class ScaleDevice
    {
        private readonly string _weightFile;
        private Timer _timer;

        public ScaleDevice(string id, string weightFile)
        {
            Id = id;
            _weightFile = weightFile;
        }

        public string Id { get; private set; }

        public WeightUpdatedEventArgs LatestWeight { get; private set; } = new WeightUpdatedEventArgs(WeightData.Zero);

        public event EventHandler<WeightUpdatedEventArgs> WeightUpdated;

        public void Connect()
        {
            _timer = new Timer(state => ReadWeight(), null, 0, 250);
        }

        public void Disconnect()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void ReadWeight()
        {
            WeightData weight = WeightData.Zero;
            try
            {
                if (File.Exists(_weightFile))
                    WeightData.TryParse(File.ReadAllText(_weightFile), ref weight);
            }
            catch (IOException)
            {
                return;
            }

            if (weight != LatestWeight.Weight)
            {
                LatestWeight = new WeightUpdatedEventArgs(weight);
                WeightUpdated?.Invoke(this, LatestWeight);
            }
        }
    }
}
