using System;
using System.Globalization;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Numeric spin edit of the WinForms controls: a value between MinVal and MaxVal, stepped by
    /// Increment and shown with Precision decimals. Valid tells whether the typed text is a number
    /// in the range.
    /// </summary>
    public class DRAROVEL_SpinEdit : NumericUpDown
    {
        public DRAROVEL_SpinEdit()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
        }

        public double MinVal
        {
            get { return (double)Minimum; }
            set { Minimum = (decimal)value; }
        }

        public double MaxVal
        {
            get { return (double)Maximum; }
            set { Maximum = (decimal)value; }
        }

        public new double Increment
        {
            get { return (double)base.Increment; }
            set { base.Increment = (decimal)value; }
        }

        public int Precision
        {
            get { return DecimalPlaces; }
            set { DecimalPlaces = value; }
        }

        public new double Value
        {
            get { return (double)base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, (decimal)value)); }
        }

        /// <summary>
        /// True when the text is a number within MinVal..MaxVal.
        /// </summary>
        public bool Valid()
        {
            decimal v;
            return decimal.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v) &&
                   v >= Minimum && v <= Maximum;
        }
    }
}
