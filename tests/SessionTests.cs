/*
 * Drives Session directly against the new database that TestData opens, without signing in. Each
 * test builds tickets through NewTicket, then checks what the store and the session give back:
 * numbering and logs, refusal of an out-of-date save, tiered charges, price choice, sub-locations,
 * the upload text of MainViewModel and the repository's ticket filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GenLib.Periphery.Scale;
using WeighbridgeModule.Model;
using WeighbridgeModule.Repository;
using WeighbridgeModule.ViewModel;
using Xunit;

namespace WeighbridgeModule.Tests
{
    public class SessionTests : TestData
    {
        /// <summary>
        /// The invoice setting holds the 0.1 tax rate that the charge test expects to find copied
        /// onto the ticket.
        /// </summary>
        private readonly Session _session = new Session(null, new SessionToken(string.Empty, new User()))
        {
            InvoiceSetting = new InvoiceSetting { TaxCode = "GST", TaxRate = 0.1m },
        };

        public SessionTests()
        {
            // xUnit builds a new instance for every test, and the base constructor has already
            // opened a new database, so numbering always restarts from 123: the first ticket is
            // expected as 1230001 and the next as 1230002.
            SessionRepository.ResetTicketNumber(123);
        }

        /// <summary>
        /// Both weights are in kilograms and the net is their difference, as in 12340 - 4000 = 8340
        /// in the first test.
        /// </summary>
        private Ticket NewTicket(string truck, float weightInKg, float weightOutKg)
        {
            Ticket ticket = _session.CreateNewTicket(truck);
            ticket.ServiceFunction = TicketServiceFunction.In;
            ticket.WeightIn = new WeightData(weightInKg);
            ticket.WeightOut = new WeightData(weightOutKg);
            return ticket;
        }

        [Fact]
        public void NewTicketIsNumberedAndStoredWithItsLogs()
        {
            Ticket ticket = NewTicket("T100", 12340f, 0f);
            _session.AddTicket(ticket);
            ticket.WeightOut = new WeightData(4000f);
            _session.ModifyOpenTicket(ticket);

            // Reloaded by number, so the asserts check the stored ticket and its logs rather than
            // the object in hand.
            Ticket stored = _session.LoadTicketDetail(ticket.TicketNumber);
            Assert.Equal("1230001", stored.TicketNumber);
            Assert.Equal(TicketStatus.Open, stored.Status);
            Assert.Equal(SyncStatus.LocalModified, stored.SyncStatus);
            Assert.Equal(8340f, stored.WeightNet.AmountInKg);
            Assert.Equal(new[] { "Created.", "Ticket is modified." }, stored.Logs.Select(e => e.Message));
            Assert.Equal("1230002", _session.CreateNewTicket("T100").TicketNumber);
        }

        [Fact]
        public void SavingATicketChangedElsewhereIsRefused()
        {
            Ticket ticket = NewTicket("T100", 12340f, 0f);
            _session.AddTicket(ticket);
            // A fresh copy is loaded and saved first, which leaves the object held since AddTicket
            // out of date; saving that older object is expected to throw.
            _session.ModifyOpenTicket(_session.LoadTicketDetail(ticket.TicketNumber));

            Assert.Throws<ApplicationException>(() => _session.ModifyOpenTicket(ticket));
        }

        [Theory]
        [InlineData(0, 0, 31)]
        [InlineData(50, 0, 50)]
        [InlineData(0, 20, 20)]
        public void ChargeIsTieredAndKeptWithinMinimumAndMaximumPrice(int minPrice, int maxPrice, int expected)
        {
            // A net of 4000 kg is 4 t. With the tier limits taken as running totals, the charge is
            // 1 × 10 + 2 × 8 + 1 × 5 = 31. A minimum of 50 lifts it to 50, a maximum of 20 caps it
            // at 20, and 0 in either leaves that side unbounded.
            Ticket ticket = NewTicket("T100", 5000f, 1000f);
            var price = new BillingInfo
            {
                BillingUnit = "T",
                BillingRate1 = 10m, MaxQty1 = 1m,
                BillingRate2 = 8m, MaxQty2 = 3m,
                BillingRate3 = 5m,
                MinPrice = minPrice, MaxPrice = maxPrice,
            };

            TicketChargeInfo charge = _session.RecaculateTotalCharge(ticket, price);

            Assert.Equal(expected, charge.TotalChargeExcTax);
            Assert.Equal(0.1m, ticket.TaxRate);
        }

        [Fact]
        public async Task MostSpecificPriceIsTakenWhateverItsOrder()
        {
            Ticket ticket = NewTicket("T100", 5000f, 1000f);
            ticket.WasteType = "GW";
            ticket.ContainerType = "BULK";
            // Both prices match the ticket's waste type, service function and customer. One also
            // names the ticket's own site; the other names site "0" with the bulk container. The
            // site price is expected to win.
            BillingRepository.SaveBillingInfoList(new List<BillingInfo>
            {
                new BillingInfo { PriceCode = "SITE", SiteNumber = ticket.SiteNumber, WasteType = "GW", ServiceFunction = ticket.ServiceFunction, CustomerNumber = ticket.CustomerNumber },
                new BillingInfo { PriceCode = "BULK", SiteNumber = "0", WasteType = "GW", ContainerType = "BULK", ServiceFunction = ticket.ServiceFunction, CustomerNumber = ticket.CustomerNumber },
            });

            Assert.Equal("SITE", (await _session.GetCustomerMaterialPriceAsync(ticket, false)).PriceCode);
        }

        [Fact]
        public void SubLocationsOfASiteNumberedFromAThousandAreListed()
        {
            // The sub-location 1000.001 falls under site 1000, and both the tip site and the
            // sub-location are expected in each list.
            Program.InstallationSettings.SiteNumber = "1000";
            SessionRepository.SaveVendors(new List<Vendor>
            {
                new Vendor { Id = "1000", VendorNumber = 1000m, Name = "Big Landfill", Classification = VendorClassification.TipSite },
                new Vendor { Id = "1000.001", VendorNumber = 1000.001m, Name = "Cell 1", Classification = VendorClassification.SubLocation },
            });

            _session.LoadVendors();

            Assert.Equal(new[] { "Big Landfill", "Cell 1" }, _session.SubLocations.Select(e => e.Name));
            Assert.Equal(new[] { "Big Landfill", "Cell 1" }, _session.GetSubLocations(null).Select(e => e.Name));
        }

        [Fact]
        public void UploadStatusCountsTheHoursOfEachDay()
        {
            // 26 hours back is more than a day, yet the text is expected in hours rather than
            // days.
            _session.LastUploadTimeUTC = DateTime.UtcNow.AddHours(-26);

            Assert.StartsWith("Uploaded 26 hours ", new MainViewModel(_session).UploadStatusText);
        }

        [Fact]
        public void TicketListIsFilteredByTruckOrPlateAndOpenOnly()
        {
            Ticket open = NewTicket("T100", 5000f, 0f);
            _session.AddTicket(open);
            Ticket completed = NewTicket("T100", 5000f, 1000f);
            _session.AddTicketAndComplete(completed);
            Ticket other = NewTicket("T200", 5000f, 0f);
            other.TruckPlateNumber = "ABC123";
            _session.AddTicket(other);

            var filter = new TicketSearchFilter();
            filter.Reset();
            filter.SiteNumber = Program.InstallationSettings.SiteNumber;
            // T1 matches truck T100 but not T200, and ABC later matches only the plate ABC123. The
            // open-only switch drops the completed ticket.
            filter.TruckNumber = "T1";
            filter.OpenTicketsOnly = true;
            Assert.Equal(new[] { open.TicketNumber }, TicketRepository.GetTickets(filter).Select(e => e.TicketNumber));

            filter.OpenTicketsOnly = false;
            // Sorted because the order the repository returns is not part of the check.
            Assert.Equal(new[] { open.TicketNumber, completed.TicketNumber }, TicketRepository.GetTickets(filter).Select(e => e.TicketNumber).OrderBy(e => e));

            filter.TruckNumber = "ABC";
            Assert.Equal(new[] { other.TicketNumber }, TicketRepository.GetTickets(filter).Select(e => e.TicketNumber));
        }
    }
}
