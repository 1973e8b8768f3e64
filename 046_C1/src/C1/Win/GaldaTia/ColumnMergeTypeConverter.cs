/*
 * Converts strings to ColumnMergeEnum while also accepting boolean text. A string that
 * System.Convert.ToBoolean reads as true, such as "True", yields Free. "False" or non-boolean text
 * falls through to ordinary enum-name parsing, and the ToBoolean exception is swallowed.
 */
using System.ComponentModel;
using System.Globalization;

using System.Windows.Forms;

namespace C1.Win.GaldaTia
{
    public class ColumnMergeTypeConverter : EnumConverter
    {
        public ColumnMergeTypeConverter()
            : base(typeof(ColumnMergeEnum))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object obj)
        {
            if (obj is string)
            {
                string text = (string)obj;
                try
                {
                    if (System.Convert.ToBoolean(text))
                    {
                        return ColumnMergeEnum.Free;
                    }
                }
                catch
                {
                }
            }
            return base.ConvertFrom(ctx, ci, obj);
        }
    }
}
