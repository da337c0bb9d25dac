/*
 * Four warning levels, starting with Normal as zero and then Loading, Warning and Critical.
 */
namespace WeighbridgeModule.ViewModel
{
    public enum WarningMessageType
    {
        Normal = 0,
        Loading,
        Warning,
        Critical,
    }
}
