namespace WeighbridgeModule.Model
{
    /// <summary>
    /// The unique sequence number that the server gives this installation, and the local sequence within it.
    /// </summary>
    public class TicketNumber
    {
        public int UniqueSeqNum { get; set; }
        public int LocalSeqNum { get; set; }

        public override string ToString()
        {
            return string.Format("{0}{1:0000}", UniqueSeqNum, LocalSeqNum);
        }
    }
}
