/*
 * Runs the ticket jobs through MainViewModel and TicketViewModel against the server that
 * SignedInTestData signs in to, with weights set through the scale file. Most tests weigh in at
 * 12340 kg and weigh out at 2340 kg, a net of 10000 kg. They then check the stored ticket, its
 * sync status with the server, payments, extra items, quantity pricing, validation, the printed
 * docket and the traffic light. Uploads and downloads are started by hand and polled with WaitFor,
 * because SignIn leaves the upload timer off.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GenLib.Periphery.Scale;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.Model;
using WeighbridgeModule.Model.TrafficLight;
using WeighbridgeModule.Repository;
using WeighbridgeModule.ViewModel;
using Xunit;

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// The ticket jobs through MainViewModel and TicketViewModel, signed in to the server stand-in, with the scale stand-in.
    /// </summary>
    public class TicketViewModelTests : SignedInTestData
    {
        public TicketViewModelTests(WastedgeServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The saved (and, if asked, uploaded) ticket opened again and weighed out on the scale, 10 t of general waste.
        /// </summary>
        private async Task<TicketViewModel> WeighOut(TicketViewModel vm, bool uploadFirst = false)
        {
            // Saving first gives EditTicket a stored open ticket to reopen for the outbound
            // weight.
            vm.Save();
            if (uploadFirst)
            {
                _main.Session.StartUploadModifiedTickets();
                // Waits for an upload time on the ticket, so the server already holds the open
                // ticket before it is weighed out.
                WastedgeServer.WaitFor(() => TicketRepository.GetTicketWithSyncStatus(vm.Ticket.TicketNumber).Sync.UploadTimeUTC != null);
            }
            PutOnScale(2340f);
            vm = _main.EditTicket(vm.Ticket.TicketNumber, "SCALE1", ScaleDirection.Outbound);
            // Recalculated so the charge reflects the out weight before callers read it.
            await vm.RecalculateTotalChargeAsync(false);
            return vm;
        }

        [Fact]
        public async Task TicketWeighedInAndOutIsPricedByWeightCompletedAndUploaded()
        {
            TicketViewModel vm = await WeighOut(await WeighIn("GW", 12340f));
            vm.SaveAsCompleted();
            _main.Session.StartUploadModifiedTickets();

            Assert.Equal(10000f, vm.Ticket.WeightNet.AmountInKg);
            // A net of 10000 kg is charged 1500 before tax and 1650 after, which is 10 % tax.
            Assert.Equal(1500m, vm.Ticket.TotalChargeExcTax);
            Assert.Equal(1650m, vm.Ticket.TotalChargeIncTax);
            // Polled because the upload runs on its own; the check passes only once the ticket
            // reads Synced.
            WastedgeServer.WaitFor(() => TicketRepository.GetTicketWithSyncStatus(vm.Ticket.TicketNumber).SyncStatus == SyncStatus.Synced);
            Ticket stored = _main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.Equal(TicketStatus.Completed, stored.Status);
            Assert.Contains(stored.Logs, e => e.Message == "Confirmed completed on server.");
        }

        [Fact]
        public async Task UploadedTicketDownloadedAgainWhileOpenIsCompleted()
        {
            TicketViewModel vm = await WeighOut(await WeighIn("GW", 12340f), true);
            string number = vm.Ticket.TicketNumber;

            // Downloading while the uploaded ticket is still open locally must log the download,
            // and completing it afterwards must still reach the server.
            await _main.DownloadLatestTickets();
            Assert.Contains(_main.LoadTicketDetails(number).Logs, e => e.Message == "Downloaded from server.");
            vm.SaveAsCompleted();
            _main.Session.StartUploadModifiedTickets();

            WastedgeServer.WaitFor(() => TicketRepository.GetTicketWithSyncStatus(number).SyncStatus == SyncStatus.Synced);
            Assert.Equal(TicketStatus.Completed, Assert.Single(_main.Session.Service.GetTickets(new[] { number })).Status);
        }

        [Fact]
        public async Task TicketWhoseUploadFailedKeepsItsChangesWhenDownloaded()
        {
            TicketViewModel vm = await WeighOut(await WeighIn("GW", 12340f), true);
            string number = vm.Ticket.TicketNumber;
            vm.SaveAsCompleted();
            Ticket failed = _main.LoadTicketDetails(number);
            // Marks the stored ticket as failing to upload; it is saved without the usual checks
            // so that the error stays.
            failed.Sync.LastError = "Unable to connect to the remote server";
            TicketRepository.SaveTicketsWithoutChecking(failed);

            // The download must not overwrite the unsent completion: the ticket stays Completed
            // and reads ErrorOccured.
            await _main.Session.GetLatestTickets();

            Ticket stored = _main.LoadTicketDetails(number);
            Assert.Equal(TicketStatus.Completed, stored.Status);
            Assert.Equal(SyncStatus.ErrorOccured, stored.SyncStatus);
        }

        [Fact]
        public async Task PaymentIsSavedWithTheTicket()
        {
            TicketViewModel vm = await WeighOut(await WeighIn("GW", 12340f));
            Assert.True(vm.ReadyToPay);
            // 1000 and 650 make the 1650 total; 650 is asserted as the card part and TID-1 as the
            // transaction.
            vm.PayAndSave(0m, false, 1000m, 650m, "TID-1");

            Ticket stored = _main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.True(stored.Paid);
            Assert.Equal(1650m, stored.PaymentAmount);
            Assert.Equal(650m, stored.CardPayment);
            Assert.Equal("TID-1", stored.TransactionIDs);

            vm = await WeighIn("GW", 12340f);
            await AddExtraItem(vm, "TYR", 2);
            vm = await WeighOut(vm);
            decimal grandTotal = vm.Ticket.GrandTotalChargeIncTax;
            Assert.True(grandTotal > 1650m);
            // A 10 % voucher is a tenth of the grand total, 1000 is paid as before, and the card
            // takes the rest, so the parts add up to the grand total.
            vm.PayAndSave(10m, true, 1000m, grandTotal - 1000m - grandTotal / 10m, "TID-2");

            stored = _main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.Equal(grandTotal, stored.PaymentAmount);
            Assert.Equal(grandTotal / 10m, stored.VoucherPayment);
        }

        /// <summary>
        /// An extra item of the waste type and quantity, saved and added to the ticket.
        /// </summary>
        private async Task AddExtraItem(TicketViewModel vm, string wasteType, int quantity)
        {
            // The charge is worked out for the waste type before the quantity is set, as in the
            // quantity-billed test; the saved extra item is then attached to the parent ticket.
            TicketViewModel extra = vm.AddSubTicket();
            extra.UpdateWasteType(_main.Session.WasteTypes.Find(e => e.Code == wasteType));
            await extra.RecalculateTotalChargeAsync(false);
            extra.UpdateQuantity(quantity);
            extra.Save();
            vm.Ticket.SubTickets.Add(extra.Ticket);
        }

        [Fact]
        public async Task ExtraItemIsNumberedAndSavedWithItsTicket()
        {
            TicketViewModel vm = await WeighIn("GW", 12340f);
            await AddExtraItem(vm, "TYR", 2);
            vm.Save();

            Ticket sub = Assert.Single(_main.LoadTicketDetails(vm.Ticket.TicketNumber).SubTickets);
            // The extra item takes the number after its ticket's number, and two TYR come to 25.
            Assert.Equal((long.Parse(vm.Ticket.TicketNumber) + 1).ToString(), sub.TicketNumber);
            Assert.Equal(25m, sub.TotalChargeExcTax);
        }

        [Fact]
        public async Task TruckTareWeightIsSavedOnTheServer()
        {
            MainViewModel main = await SignIn();
            TicketViewModel vm = main.AddTicket("T100", null, ScaleDirection.None);
            // The tare weight is expected both in the local truck table and in the server's truck
            // list.
            await vm.SaveTruckTareWeight(new WeightData(9100f));

            bool hasMore;
            Assert.Equal(9100m, TruckRepository.GetTruck("T100").TareWeightInKg);
            Assert.Equal(9100m, main.Session.Service.GetTrucks(0, 100, out hasMore).Find(e => e.TruckNumber == "T100").TareWeightInKg);
        }

        [Fact]
        public async Task QuantityBilledTicketIsPricedByQuantity()
        {
            TicketViewModel vm = await WeighIn("TYR", 3000f);
            await vm.RecalculateTotalChargeAsync(false);
            // Four TYR come to 50 before tax, twice the 25 for two in the extra-item test.
            vm.UpdateQuantity(4);
            vm.Save();

            Ticket stored = _main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.Equal(TicketBillingType.Quantity, stored.BillingUnitType);
            Assert.Equal(4, stored.Quantity);
            Assert.Equal(50m, stored.TotalChargeExcTax);
        }

        [Fact]
        public async Task TicketWithoutWasteTypeCannotBeSaved()
        {
            TicketViewModel vm = await WeighIn(null, 3000f);
            // No waste type is chosen, so validation must disable saving and name the WasteType
            // field.
            vm.Validate();

            Assert.False(vm.SaveButtonEnabled);
            Assert.NotNull(vm.ValidationResultForSaving.FindByFieldName("WasteType"));
        }

        [Fact]
        public async Task DocketIsPrintedAsPdfWithTheTicketNumber()
        {
            TicketViewModel vm = await WeighIn("GW", 12340f);
            vm.Save();

            string pdf, template;
            // A null result means the docket was made. A ticket weighed in only uses the
            // first-ticket template and prints FIRST WEIGHT with its number.
            Assert.Null(vm.GeneratePrintDocket(out pdf, out template));

            Assert.Equal(Program.Settings.DocketTemplaetForFirstTicket, template);
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            Assert.Contains("FIRST WEIGHT " + vm.Ticket.TicketNumber, File.ReadAllText(pdf));
        }

        [Fact]
        public async Task TrafficLightTurnsGreenWhenTicketIsSavedOnScale()
        {
            TicketViewModel vm = await WeighIn("GW", 12340f);
            // The light after the scale on its inbound side starts red.
            TrafficLight exit = Device.Instance.FindTrafficLight(Program.Settings.FindScale("SCALE1").Inbound.IdOfTrafficLightAfterScale);
            Assert.Equal(LightStatus.Red, exit.LightStatus);

            vm.Save();
            vm.TurnTrafficLightToGreen();

            // Polled rather than asserted at once, which gives the device time to switch.
            WastedgeServer.WaitFor(() => exit.LightStatus == LightStatus.Green);
        }
    }
}
