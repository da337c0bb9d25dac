// Stand-in for GenLib's scale weight type (GenLib can't be had here).
using System;
using System.Globalization;

namespace GenLib.Periphery.Scale
{
    public enum UnitOfMessure
    {
        Kg = 0,
        Tonne = 1,
    }

    [Serializable]
    public struct WeightData
    {
        public static readonly WeightData Zero = new WeightData(0f, UnitOfMessure.Kg);

        public WeightData(float kg) : this(kg, UnitOfMessure.Kg)
        {
        }

        public WeightData(float amount, UnitOfMessure unit)
        {
            Amount = amount;
            Unit = unit;
        }

        public float Amount { get; set; }

        public UnitOfMessure Unit { get; private set; }

        public bool IsZero => Amount == 0f;

        public float AmountInKg => Unit == UnitOfMessure.Tonne ? Amount * 1000f : Amount;

        public WeightData ConvertTo(UnitOfMessure unit)
        {
            return new WeightData(unit == UnitOfMessure.Tonne ? AmountInKg / 1000f : AmountInKg, unit);
        }

        public static WeightData operator -(WeightData a, WeightData b)
        {
            return new WeightData(a.Amount - b.ConvertTo(a.Unit).Amount, a.Unit);
        }

        public static WeightData operator +(WeightData a, WeightData b)
        {
            return new WeightData(a.Amount + b.ConvertTo(a.Unit).Amount, a.Unit);
        }

        public static bool operator ==(WeightData a, WeightData b)
        {
            return a.AmountInKg == b.AmountInKg;
        }

        public static bool operator !=(WeightData a, WeightData b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is WeightData && this == (WeightData)obj;
        }

        public override int GetHashCode()
        {
            return AmountInKg.GetHashCode();
        }

        /// <summary>
        /// The weight and its unit, e.g. "12.340 t"; TryParse reads it back.
        /// </summary>
        public override string ToString()
        {
            return GetStandardWeightText(this);
        }

        public static string GetStandardWeightText(WeightData weight)
        {
            string format = weight.Unit == UnitOfMessure.Tonne ? "0.000" : "0";
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", weight.Amount.ToString(format, CultureInfo.InvariantCulture), GetStandardUomText(weight.Unit));
        }

        public static string GetStandardUomText(UnitOfMessure unit)
        {
            return unit == UnitOfMessure.Tonne ? "t" : "kg";
        }

        public static bool TryParseUnitOfMeasurement(string text, out UnitOfMessure unit)
        {
            switch ((text ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "KG":
                case "KGS":
                    unit = UnitOfMessure.Kg;
                    return true;
                case "T":
                case "TN":
                case "TON":
                case "TONNE":
                case "TONNES":
                    unit = UnitOfMessure.Tonne;
                    return true;
            }
            unit = UnitOfMessure.Kg;
            return false;
        }

        /// <summary>
        /// Parses a weight with its unit, e.g. "12.34 t"; kg when no unit is given.
        /// </summary>
        public static bool TryParse(string text, ref WeightData weight)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;

            string[] parts = text.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            WeightData parsed;
            if (!TryParse(parts[0], parts.Length > 1 ? parts[1] : "kg", out parsed))
                return false;

            weight = parsed;
            return true;
        }

        public static bool TryParse(string amount, string uom, out WeightData weight)
        {
            float value;
            UnitOfMessure unit;
            bool ok = float.TryParse(amount, NumberStyles.Float, CultureInfo.InvariantCulture, out value) & TryParseUnitOfMeasurement(uom, out unit);
            weight = ok ? new WeightData(value, unit) : Zero;
            return ok;
        }
    }
}
