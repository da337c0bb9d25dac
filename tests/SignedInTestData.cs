using System.IO;
using System.Threading.Tasks;
using GenLib.Periphery.Scale;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.ViewModel;
using Xunit;

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// A fresh data folder, signed in to the server stand-in through LoginViewModel, with the devices of the settings.
    /// </summary>
    public abstract class SignedInTestData : TestData, IClassFixture<WastedgeServer>
    {
        private protected MainViewModel _main;

        protected SignedInTestData(WastedgeServer server)
        {
            Program.InstallationSettings.ServerUrl = server.Url;
            // The devices take their configuration from the settings, so these must be set before
            // ConnectAll.
            Device.Instance.Settings = Program.Settings;
            Device.Instance.ConnectAll();
        }

        public override void Dispose()
        {
            // Devices are disconnected before the session is settled.
            Device.Instance.DisconnectAll();
            if (_main != null)
                WastedgeServer.Settle(_main.Session);
            base.Dispose();
        }

        /// <summary>
        /// Signs in and downloads the reference data, without the upload timer, so that no upload races an edit.
        /// </summary>
        private protected async Task<MainViewModel> SignIn()
        {
            LoginAsyncResult result = await new LoginViewModel().LoginAsync("demo", "demo");
            _main = result.SessionViewModel;
            _main.Session.DownloadManager.StartAll();
            WastedgeServer.WaitForDownloads(_main.Session);
            return _main;
        }

        private protected static void PutOnScale(float kg)
        {
            // The scale reads its weight from this file. Waiting until it reports the weight makes
            // the ticket take it.
            File.WriteAllText(Path.Combine(Program.AppDataPath, "scale1.txt"), kg.ToString());
            WastedgeServer.WaitFor(() => Device.Instance.FindScale("SCALE1").LatestWeight.Weight == new WeightData(kg));
        }

        /// <summary>
        /// A new ticket of a truck without a tare weight, weighed in on the scale, with the waste type and a bulk bin, tipped at the site.
        /// </summary>
        private protected async Task<TicketViewModel> WeighIn(string wasteType, float kg)
        {
            MainViewModel main = await SignIn();
            PutOnScale(kg);
            TicketViewModel vm = main.AddTicket("T999", null, ScaleDirection.None);
            vm.UpdateWasteType(main.Session.WasteTypes.Find(e => e.Code == wasteType));
            vm.UpdateContainerType("BULK");
            // The site itself serves as the sub-location, since the site is listed among its own
            // sub-locations.
            vm.UpdateSubLocation(Program.InstallationSettings.SiteNumber);
            return vm;
        }
    }
}
