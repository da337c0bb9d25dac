using System.Collections.Generic;

namespace WeighbridgeModule.Model
{
    public class Branch
    {
        /// <summary>
        /// The root of the branch tree has the id "0".
        /// </summary>
        [SQLite.PrimaryKey]
        public string Id { get; set; } = "0";
        public string ParentId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }

        [SQLite.Ignore]
        public List<Branch> Children { get; } = new List<Branch>();
    }
}
