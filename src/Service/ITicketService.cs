/*
 * Declares what the application needs from the ticket server: signing in, reserving a ticket
 * number sequence, downloading reference data, and fetching customers, trucks, bookings and
 * tickets. It also covers creating, updating and deleting tickets and adding their photos. The
 * methods are synchronous. TruckManager.SaveTruck and WasteInventoryManager wrap their calls in
 * Task.Run so that the caller is not blocked.
 */
using System;
using System.Collections.Generic;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Service
{
    /// <summary>
    /// The server that signs users in and keeps the tickets and the reference data.
    /// </summary>
    internal interface ITicketService
    {
        LoginResult Login(User user, Action<string> reportProgress);

        /// <summary>
        /// Registers a new unique sequence number for ticket numbers; returns null on success, else the error.
        /// </summary>
        string GetNewUniqueSeqNum(out int usn);

        List<ServiceCode> GetServiceCodes();
        List<ContainerType> GetContainerTypes();
        List<WasteType> GetWasteTypes();
        List<Suburb> GetSuburbs();
        List<BillingInfo> GetPrices();
        List<Vendor> GetVendors();
        List<VendorDisposalRate> GetVendorDisposalRates();
        List<WasteInventory> GetWasteInventory();

        /// <summary>
        /// Paged. The offset and count choose a page, and hasMore tells whether another page
        /// follows.
        /// </summary>
        List<Customer> GetCustomers(DateTime updatedAfter, int offset, int count, out bool hasMore);
        List<Customer> FindCustomers(decimal custNumber, string name, string address);
        List<Customer> FindCustomers(List<decimal> custNumbers);
        Customer GetCustomer(decimal custNumber);

        /// <summary>
        /// Paged in the same way as GetCustomers.
        /// </summary>
        List<Truck> GetTrucks(int offset, int count, out bool hasMore);
        /// <summary>
        /// TruckManager.FindTrucks saves every truck returned here into the local table.
        /// </summary>
        List<Truck> GetTrucks(string truckOrPlateNum);
        void UpdateTruckTareWeight(Truck truck);

        List<Booking> GetBookingListByTruck(string truckNumber, DateTime startDate, DateTime endDate);
        List<Booking> GetBookingList(DateTime startDate, DateTime endDate, DateTime? lastUpdated, ServiceType servTypes, string start, out string nextResult);
        List<RouteSummary> GetRouteSummaryList(string truckNumber, DateTime startDate, DateTime endDate);

        List<Ticket> GetTickets(DateTime updatedAfter);
        List<Ticket> GetTickets(string[] ticketNumbers);
        void CreateTicket(Ticket ticket);
        void UpdateTicket(Ticket ticket);
        void UpdateCompletedTicket(Ticket ticket);
        void DeleteTicket(Ticket ticket);
        void CreateTicketPhoto(Ticket ticket, Photo photo);
    }
}
