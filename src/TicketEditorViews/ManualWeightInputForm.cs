/*
 * Lets the operator type a weight in the unit of the weight that was assigned. The setter records
 * that unit, and the getter parses the text back in the same unit. OK is enabled only while the
 * text parses to a non-negative amount.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using GenLib.Periphery.Scale;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// A weight typed by the operator, in the unit of the weight given (the billing unit).
    /// </summary>
    public partial class ManualWeightInputForm : Form
    {
        private static readonly string LogSource = "ManualWeightInputForm";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);
        private UnitOfMessure _unit;

        public ManualWeightInputForm()
        {
            InitializeComponent();

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        public WeightData Weight
        {
            get
            {
                WeightData weight;
                // Parses with the unit's standard text, so a bare number such as "12.5" is read in
                // _unit.
                WeightData.TryParse(txtWeight.Text, WeightData.GetStandardUomText(_unit), out weight);
                return weight;
            }
            set
            {
                _unit = value.Unit;
                labUnit.Text = WeightData.GetStandardUomText(_unit);
                // A zero weight shows an empty box. Tonnes keep up to three decimals and other
                // units are whole numbers, always with '.' as the separator; for example 12.3456 t
                // shows "12.346".
                txtWeight.Text = value.IsZero ? string.Empty : value.Amount.ToString(_unit == UnitOfMessure.Tonne ? "0.###" : "0", CultureInfo.InvariantCulture);
            }
        }

        private void txtWeight_TextChanged(object sender, EventArgs e)
        {
            WeightData weight;
            btnOK.Enabled = WeightData.TryParse(txtWeight.Text, WeightData.GetStandardUomText(_unit), out weight) && weight.Amount >= 0;
        }
    }
}
