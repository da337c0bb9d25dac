/*
 * Defines two reference data records, waste types and container types. Each is stored in a SQLite
 * table keyed by Id and is marked serializable.
 */
using System;

namespace WeighbridgeModule.Model
{
    [Serializable]
    class WasteType
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string SpecialInstructions { get; set; }
        public TicketServiceFunction ServiceFunction { get; set; }
        public TicketServiceFunction InstructionServiceFunction { get; set; }
        public decimal SiteNumber { get; set; }
        public bool Active { get; set; }
    }

    [Serializable]
    class ContainerType
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Comma separated ids of the service codes.
        /// </summary>
        public string ServiceCodes { get; set; }
        public decimal TareWeight { get; set; }
        public string TareWeightUom { get; set; }
        public bool IsValid { get; set; }

        /// <summary>
        /// Not a column. After a load from the database this holds its default value until code
        /// fills it.
        /// </summary>
        [SQLite.Ignore]
        public ServiceType ServiceTypes { get; set; }
    }
}
