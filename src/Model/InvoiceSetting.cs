/*
 * Stores a tax code and its rate as a fraction, e.g. 0.1 meaning 10%, which ToString shows as
 * "10.00%".
 */
using GenLib;
using GenLib.Utils;
using WeighbridgeModule.Repository;

namespace WeighbridgeModule.Model
{
    class InvoiceSetting
    {
        [SQLite.PrimaryKey]
        public int Id { get; set; }
        public decimal TaxRate { get; set; }
        public string TaxCode { get; set; }
        /// <summary>
        /// Valid needs a non-empty code and 0 &lt;= rate &lt; 1.
        /// </summary>
        public bool IsValid { get { return !string.IsNullOrEmpty(TaxCode) &&  TaxRate >= 0 && TaxRate < 1; } }

        public override string ToString()
        {
            return $"[InvoiceSetting: \"{TaxCode}\"={TaxRate*100:0.00}%]";
        }
    }

}
