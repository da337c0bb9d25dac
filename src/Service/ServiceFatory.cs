/*
 * Gives callers the ticket service, creating a new instance on every call.
 */
namespace WeighbridgeModule.Service
{
    static class ServiceFatory
    {
        public static ITicketService GetTicketService()
        {
            return new WastedgeTicketService();
        }
    }
}
