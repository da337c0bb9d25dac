/*
 * Tests the sign-in, reference-data download, server lookups and ticket and photo sync of
 * SessionManager and Session against the WastedgeServer fixture, as the user demo. StartSession
 * starts the sessions it makes and records them so that Dispose can settle them; sessions from a
 * bare SignIn are neither started nor recorded. The upload tests save a ticket locally, start its
 * upload and wait until the local repository marks it Synced. They then call DownloadAgain to sign
 * in on a fresh data folder and read the ticket back from the server.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using GenLib.Periphery.Scale;
using WeighbridgeModule.Model;
using WeighbridgeModule.Repository;
using Xunit;

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// Sign-in and sync through SessionManager and Session against the server stand-in.
    /// </summary>
    public class ServiceTests : TestData, IClassFixture<WastedgeServer>
    {
        private readonly WastedgeServer _server;
        private readonly List<Session> _sessions = new List<Session>();

        public ServiceTests(WastedgeServer server)
        {
            _server = server;
            Program.InstallationSettings.ServerUrl = server.Url;
        }

        /// <summary>
        /// Lets the sessions finish their uploads and downloads and holds their uploads back.
        /// </summary>
        public override void Dispose()
        {
            // The list is cleared because DownloadAgain calls Dispose partway through a test, so a
            // later call does not settle the same sessions twice.
            _sessions.ForEach(WastedgeServer.Settle);
            _sessions.Clear();
            base.Dispose();
        }

        private static Task<LoginResult> SignIn(string password)
        {
            var settings = Program.InstallationSettings;
            // ServerIsDifferentFromLast is forced to true. Every other field comes from the
            // installation settings, whose server URL the constructor has set.
            return SessionManager.Instance.LoginAsync(new User
            {
                UserName = "demo", Password = password, ServerIsDifferentFromLast = true,
                Company = settings.Company, BranchTitles = settings.BranchTitles, ServerUrl = settings.ServerUrl,
                SiteNumber = settings.SiteNumber, ScaleSiteName = settings.ScaleSiteName,
            });
        }

        private async Task<Session> StartSession()
        {
            LoginResult result = await SignIn("demo");
            Assert.True(result.Succ, result.ErrorMessage);
            result.Session.Start();
            _sessions.Add(result.Session);
            return result.Session;
        }

        /// <summary>
        /// Signs in on a fresh data folder and downloads the tickets of the server, and with them the waste inventory.
        /// </summary>
        private async Task<Ticket> DownloadAgain(string ticketNumber)
        {
            Dispose();
            OpenDataFolder();
            Program.InstallationSettings.ServerUrl = _server.Url;
            Session session = (await SignIn("demo")).Session;
            await session.GetLatestTickets();
            // The waste inventory is waited for separately after GetLatestTickets returns. The
            // ticket detail is read only once the inventory holds at least one entry.
            WastedgeServer.WaitFor(() => SessionRepository.GetWasteInventory().Count > 0);
            // Gives null when the server no longer has the ticket, which the delete test expects.
            return session.LoadTicketDetail(ticketNumber);
        }

        [Fact]
        public async Task SignInDownloadsTheReferenceData()
        {
            Session session = await StartSession();
            WastedgeServer.WaitForDownloads(session);

            Assert.All(session.DownloadManager.Downloaders, e => Assert.Null(e.LastError));
            Assert.True(session.DownloadManager.AllCriticalAreReady);
            Assert.Equal(0.1m, session.InvoiceSetting.TaxRate);
            Assert.Equal(new[] { "DEMO BRANCH" }, Program.InstallationSettings.MyBranches.Select(e => e.Title));
            Assert.Contains(session.WasteTypes, e => e.Code == "GRN");
            Assert.Contains(session.SubLocations, e => e.Name == "Demo Landfill - Cell 1");
            // Customer 1001 bringing waste type GW in at site 100 must get a first billing rate of
            // 135 from the customer's billing data.
            Assert.Equal(135m, BillingRepository.GetBillingInfo(new Ticket { CustomerNumber = 1001, SiteNumber = "100", WasteType = "GW", ServiceFunction = TicketServiceFunction.In }, BillingInfoSource.Customer).BillingRate1);
            Assert.Equal("ABC-123", TruckRepository.GetTruck("T100").PlateNumber);
            Assert.Equal("DEMO BRANCH", session.Customers.FindCustomer("1001", false).BranchTitle);
            // With false as its last argument, unlike the next test, this search must succeed from
            // what the session downloaded. It covers the last seven days up to tomorrow.
            Assert.NotEmpty(session.FindBookings(null, DateTime.Today.AddDays(-7), DateTime.Today.AddDays(1), false));
        }

        [Fact]
        public async Task BookingsNotInTheCacheAreFoundOnTheServer()
        {
            // This session is never started. The true passed to FindBookings lets it search the
            // server, where booking 5001.1 must match Acme.
            Session session = (await SignIn("demo")).Session;

            Assert.Contains(session.FindBookings("Acme", DateTime.Today.AddDays(-7), DateTime.Today.AddDays(1), true), e => e.BookingNum == "5001.1");
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            LoginResult result = await SignIn("wrong");

            Assert.False(result.Succ);
            Assert.Contains("Unauthorized", result.ErrorMessage);
        }

        [Fact]
        public async Task CustomersAreFoundOnTheServer()
        {
            CustomerManager customers = (await SignIn("demo")).Session.Customers;

            Assert.Equal("Green Gardens Pty Ltd", Assert.Single(customers.FindCustomers(null, "green", null, true)).Name);
            Assert.Equal("Northern Council", customers.FindCustomer("1004", true).Name);
            // The keys are sorted so that the comparison does not depend on the order in which the
            // lookup returns them.
            Assert.Equal(new[] { 1001m, 1003m }, (await customers.FindCustomers(new List<decimal> { 1001m, 1003m })).Keys.OrderBy(e => e));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task UploadedTicketAndPhotoCanBeDownloadedAgain(bool uploadImageToAzure)
        {
            // Runs once with each value of UploadImageToAzure, and the same round trip must
            // succeed under both.
            Program.Settings.UploadImageToAzure = uploadImageToAzure;
            Session session = await StartSession();
            Ticket ticket = session.CreateNewTicket("T100");
            ticket.ServiceFunction = TicketServiceFunction.In;
            ticket.WasteType = "GW";
            // Weights of 12340 in and 9800 out give the expected net of 2540 kg, compared to one
            // decimal place.
            ticket.WeightIn = new WeightData(12340f);
            ticket.WeightOut = new WeightData(9800f);
            session.AddPhotoToTicket(ticket, new GenLib.Camera.Photo { Image = new Bitmap(8, 8), Description = "Load" });
            session.AddTicket(ticket);
            session.StartUploadModifiedTickets();
            // Both the photo and the ticket must be Synced locally before the server is queried
            // for them.
            WastedgeServer.WaitFor(() => TicketRepository.GetTicketDetails(ticket.TicketNumber).Photos.All(e => e.SyncStatus == SyncStatus.Synced)
                && TicketRepository.GetTicketWithSyncStatus(ticket.TicketNumber).SyncStatus == SyncStatus.Synced);

            // Asks the server, through session.Service, for exactly one ticket with this number
            // that carries exactly one photo.
            Assert.Single(Assert.Single(session.Service.GetTickets(new[] { ticket.TicketNumber })).Photos);

            Ticket downloaded = await DownloadAgain(ticket.TicketNumber);

            Assert.Equal(TicketStatus.Open, downloaded.Status);
            Assert.Equal(2540f, downloaded.WeightNet.AmountInKg, 1);
            Assert.Equal("Load", Assert.Single(downloaded.Photos).Description);
        }

        [Fact]
        public async Task DeletedTicketReachesTheServer()
        {
            Session session = await StartSession();
            Ticket ticket = session.CreateNewTicket("T100");
            session.AddTicket(ticket);
            session.StartUploadModifiedTickets();
            // The delete starts only from a synced ticket reloaded with its details. After the
            // second upload, a fresh download must no longer find the ticket.
            WastedgeServer.WaitFor(() => TicketRepository.GetTicketWithSyncStatus(ticket.TicketNumber).SyncStatus == SyncStatus.Synced);
            ticket = session.LoadTicketDetail(ticket.TicketNumber);
            session.DeleteTicket(ticket);
            session.StartUploadModifiedTickets();
            WastedgeServer.WaitFor(() => TicketRepository.GetTicketWithSyncStatus(ticket.TicketNumber).SyncStatus == SyncStatus.Synced);

            Assert.Null(await DownloadAgain(ticket.TicketNumber));
        }
    }
}
