using System;
using System.Globalization;
using VisualHint.SmartPropertyGrid;

namespace DALRINOR.SmartPropertyGrid
{
    /// <summary>Accepts values from Min to Max (inclusive) of any numeric type; an empty value passes.</summary>
    public class PropertyValidatorMinMaxEx : PropertyValidatorBase
    {
        public PropertyValidatorMinMaxEx(IComparable min, IComparable max)
        {
            Min = min;
            Max = max;
            Message = string.Format(CultureInfo.CurrentCulture, "The value must be between {0} and {1}.", min, max);
        }

        public IComparable Min { get; }
        public IComparable Max { get; }

        public override bool Check(object value)
        {
            if (value == null || (value is string s && s.Trim().Length == 0))
            {
                return true;
            }

            decimal number;
            try
            {
                number = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }

            return number >= Convert.ToDecimal(Min, CultureInfo.InvariantCulture) && number <= Convert.ToDecimal(Max, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Accepts text of at most MaxLength characters.</summary>
    public class PropertyValidatorStringLength : PropertyValidatorBase
    {
        public PropertyValidatorStringLength(int maxLength)
        {
            MaxLength = maxLength;
            Message = string.Format(CultureInfo.CurrentCulture, "The text may hold at most {0} characters.", maxLength);
        }

        public int MaxLength { get; }

        public override bool Check(object value) => value == null || Convert.ToString(value, CultureInfo.CurrentCulture).Length <= MaxLength;
    }

    /// <summary>Accepts whole numbers only; an empty value passes.</summary>
    public class PropertyValidatorIntegerOnly : PropertyValidatorBase
    {
        public PropertyValidatorIntegerOnly()
        {
            Message = "The value must be a whole number.";
        }

        public override bool Check(object value)
        {
            if (value == null) return true;
            var text = Convert.ToString(value, CultureInfo.CurrentCulture).Trim();
            return text.Length == 0 || long.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out _);
        }
    }

    /// <summary>Accepts dates that a SQL Server smalldatetime holds (1900-01-01 to 2079-06-06); an empty value passes.</summary>
    public class PropertyValidatorSmallDateOnly : PropertyValidatorBase
    {
        private static readonly DateTime First = new DateTime(1900, 1, 1);
        private static readonly DateTime Last = new DateTime(2079, 6, 6);

        public PropertyValidatorSmallDateOnly()
        {
            Message = "The date must be between 1/1/1900 and 6/6/2079.";
        }

        public override bool Check(object value)
        {
            if (value == null) return true;
            DateTime date;
            if (value is DateTime d) date = d;
            else if (!DateTime.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return Convert.ToString(value, CultureInfo.CurrentCulture).Trim().Length == 0;
            return date >= First && date <= Last;
        }
    }
}
