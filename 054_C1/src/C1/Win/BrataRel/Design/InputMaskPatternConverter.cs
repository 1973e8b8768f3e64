/*
 * Maps the text of a positive or negative number pattern to an integer code and back, so the
 * property grid can show an int-valued pattern property as a pick list of strings. The abstract
 * base does the conversions and lists the codes. Each subclass only chooses the string table from
 * the StandardFormat of the InputNumericBox being edited. A code is the index into that table, and
 * -1 stands for the default entry, whose text is InputPanelDefaults.DefaultItemText.
 */
namespace C1.Win.BrataRel.Design
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    internal abstract class NumericPatternConverter : TypeConverter
    {
        /// <summary>
        /// Returns the table for the current instance. Codes are indexes into it, so reordering a
        /// table changes which text an existing code shows.
        /// </summary>
        internal abstract string[] GetPatterns(ITypeDescriptorContext context);

        /// <summary>
        /// Linear, case-insensitive ordinal search that returns the first matching index, or -1 for
        /// any unknown text. For example, "N$" matched against the positive currency table hits
        /// "n$" and yields 1.
        /// </summary>
        private static int StringToCode(string patternText, string[] patterns)
        {
            int code = -1;
            for (int i = 0; i < patterns.Length; i++)
            {
                if (String.Compare(patterns[i], patternText, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    code = i;
                    break;
                }
            }
            return code;
        }

        /// <summary>
        /// Inverse of StringToCode: any code outside 0..Length-1 shows as the default entry text.
        /// For example, negative code 15 is "(n $)" under Currency, but under Number, whose table
        /// has 5 entries, it shows the default text.
        /// </summary>
        private static string CodeToString(int patternCode, string[] patterns)
        {
            if (patternCode < 0 || patternCode >= patterns.Length)
            {
                return InputPanelDefaults.DefaultItemText;
            }
            return patterns[patternCode];
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type type)
        {
            if (type.Equals(typeof(string)))
            {
                return true;
            }
            return base.CanConvertFrom(context, type);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Both conversions need a context because the table depends on context.Instance.
            // Without one, the base converter handles the value.
            if (context != null && value is string)
            {
                return StringToCode((string)value, this.GetPatterns(context));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            // Only int to string is handled here; every other pair goes to the base converter.
            if (destinationType == typeof(string) && context != null && value is int)
            {
                return CodeToString((int)value, GetPatterns(context));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive standard values make the grid offer only the list, so free text cannot be
        /// typed in.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                string[] patterns = GetPatterns(context);
                // One slot more than the table: code -1 comes first for the default entry, then
                // 0..n-1. With the four percent patterns the list is -1, 0, 1, 2, 3; with an empty
                // table it is just -1.
                int[] codes = new int[patterns.Length + 1];
                codes[0] = -1;
                for (int i = 0; i < patterns.Length; i++)
                {
                    codes[i + 1] = i;
                }
                return new TypeConverter.StandardValuesCollection(codes);
            }
            return base.GetStandardValues(context);
        }
    }

    internal class PositivePatternConverter : NumericPatternConverter
    {
        private static string[] _emptyPatterns;
        private static string[] _currencyPatterns;
        private static string[] _percentPatterns;

        static PositivePatternConverter()
        {
            _emptyPatterns = new string[0];
            _currencyPatterns = new string[] {
                "$n", "n$", "$ n", "n $"
            };
            _percentPatterns = new string[] {
                "n %", "n%", "%n", "% n"
            };
        }

        /// <summary>
        /// Assumes context.Instance is an InputNumericBox, since the cast throws otherwise. Number
        /// and any other format have no positive patterns, so only the default entry is offered.
        /// </summary>
        internal override string[] GetPatterns(ITypeDescriptorContext context)
        {
            InputNumberFormat fmt = ((InputNumericBox)context.Instance).StandardFormat;
            switch (fmt)
            {
                case InputNumberFormat.Currency:
                    return _currencyPatterns;
                case InputNumberFormat.Percent:
                    return _percentPatterns;
                default:
                    return _emptyPatterns;
            }
        }
    }

    internal class NegativePatternConverter : NumericPatternConverter
    {
        private static string[] _emptyPatterns;
        private static string[] _currencyPatterns;
        private static string[] _numberPatterns;
        private static string[] _percentPatterns;

        static NegativePatternConverter()
        {
            _emptyPatterns = new string[0];
            _currencyPatterns = new string[] {
                "($n)", "-$n", "$-n", "$n-",
                "(n$)", "-n$", "n-$", "n$-",
                "-n $", "-$ n", "n $-", "$ n-", "$ -n", "n- $",
                "($ n)", "(n $)"
            };
            _numberPatterns = new string[] {
                "(n)", "-n", "- n", "n-", "n -"
            };
            _percentPatterns = new string[] {
                "-n %", "-n%", "-%n", "%-n", "%n-", "n-%", "n%-",
                "-% n", "n %-", "% n-", "% -n", "n- %"
            };
        }

        /// <summary>
        /// Unlike the positive converter, Number has its own table here. Formats other than
        /// Currency, Number and Percent get the empty table.
        /// </summary>
        internal override string[] GetPatterns(ITypeDescriptorContext context)
        {
            InputNumberFormat fmt = ((InputNumericBox)context.Instance).StandardFormat;
            switch (fmt)
            {
                case InputNumberFormat.Currency:
                    return _currencyPatterns;
                case InputNumberFormat.Number:
                    return _numberPatterns;
                case InputNumberFormat.Percent:
                    return _percentPatterns;
                default:
                    return _emptyPatterns;
            }
        }
    }
}
