using System;

namespace WeighbridgeModule.Model
{
    /// <summary>
    /// A ticket that was never saved has the default status, which is both New and Unknown.
    /// </summary>
    public enum TicketStatus
    {
        New = 0,
        Unknown = New,
        Open,
        Completed,
        Deleted,
        Invoiced,
        AcceptedBySpotter,
        RejectedBySpotter,
    }

    public enum SyncStatus
    {
        Synced = 0,
        LocalModified,
        ErrorOccured,
        OutOfDate,
    }

    /// <summary>
    /// The names are uploaded and parsed back in lower case.
    /// </summary>
    public enum TicketServiceFunction
    {
        Unknown = 0,
        In,
        Out,
        Move,
        Internal,
    }

    public enum TicketBillingType
    {
        Weight = 0,
        Volume,
        Quantity,
    }

    /// <summary>
    /// The site's price for any customer is both Default and ScaleSite.
    /// </summary>
    public enum BillingInfoSource
    {
        Ticket = 0,
        Default,
        ScaleSite = Default,
        Customer,
        Booking,
        OverriddenPrice,
    }

    /// <summary>
    /// The numbers are uploaded.
    /// </summary>
    public enum TicketWeightSource
    {
        ScaleIndicator = 1,
        ManualInput = 2,
        TruckTareWeight = 3,
    }

    public enum TicketReferenceType
    {
        Booking = 0,
        Customer = Booking,
        RouteSum = 1,
        Route = RouteSum,
        ZeroBCredit = 2,
    }

    public enum LogType
    {
        Info = 0,
        Succ,
        Error,
    }

    /// <summary>
    /// Parsed by name from the server's service type.
    /// </summary>
    [Flags]
    public enum ServiceType
    {
        Unknown = 0,
        Bulk = 1,
    }

    public enum VendorClassification
    {
        Unknown = 0,
        TipSite,
        SubLocation,
        Hauler,
        Depot,
        FuelStation,
    }

    public enum CustomerStatus
    {
        Active = 0,
        CreditHold,
        Legal,
        NonCustomer,
        Terminated,
    }

    public enum CustomerPaymentMethod
    {
        MFT = 0,
        Cash,
        Cheque,
        DirectDebit,
        EFT,
    }
}
