/*
 * Suburb row keyed by a string id, with ToString giving e.g. "#12: Eastwood NSW 2122".
 */
namespace WeighbridgeModule.Model
{
    public class Suburb
    {
        [SQLite.PrimaryKeyAttribute]
        [SQLite.UniqueAttribute]
        public string Id { get; set; }
        public string Name { get; set; }
        public string PostCode { get; set; }
        public string State { get; set; }

        public override string ToString()
        {
            return string.Format("#{0}: {1} {2} {3}", Id, Name, State, PostCode);
        }
    }
}
