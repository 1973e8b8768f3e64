using System;
using System.ComponentModel;

namespace C1.Chart
{
    /// <summary>
    /// Reads and converts the values of data items for the charts.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class DataUtils
    {
        /// <summary>
        /// True when the value can be plotted: neither NaN nor infinite.
        /// </summary>
        public static bool IsValid(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>
        /// True when both values can be plotted.
        /// </summary>
        public static bool IsValid(double value1, double value2)
        {
            return IsValid(value1) && IsValid(value2);
        }

        /// <summary>
        /// Converts a data value to a double: dates give their OLE Automation date, numbers and
        /// numeric strings their value; null and anything else give NaN.
        /// </summary>
        public static double ToDouble(object value)
        {
            if (value == null || value is DBNull)
            {
                return double.NaN;
            }
            if (value is DateTime)
            {
                return ToOADate((DateTime)value);
            }
            if (value is double)
            {
                return (double)value;
            }
            var conv = value as IConvertible;
            if (conv != null)
            {
                try
                {
                    return conv.ToDouble(System.Globalization.CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Splits a comma-separated binding list ("High,Low,Open,Close") into trimmed names; empty
        /// entries keep their slot. Null gives null.
        /// </summary>
        public static string[] SplitBindings(string bindings)
        {
            if (bindings == null)
            {
                return null;
            }
            var names = bindings.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = names[i].Trim();
            }
            return names;
        }

        public static double ToOADate(DateTime date)
        {
            return date.ToOADate();
        }

        public static DateTime FromOADate(double value)
        {
            return DateTime.FromOADate(value);
        }

        /// <summary>
        /// Reads the value at a property path ("Name" or "Address.City") of a data item through its
        /// type descriptor, so data rows and custom type descriptors work as well as plain objects.
        /// Returns null when the item or a property on the path is missing.
        /// </summary>
        public static bool IsDateType(Type type)
        {
            type = type == null ? null : (Nullable.GetUnderlyingType(type) ?? type);
            return type == typeof(DateTime) || type == typeof(DateTimeOffset);
        }

        /// <summary>
        /// Reads a member of a dynamic item: a key of an expando (or any string dictionary), else a
        /// property as GetValue reads it.
        /// </summary>
        public static object GetObject(object item, string name, System.Dynamic.IDynamicMetaObjectProvider meta)
        {
            var dict = item as System.Collections.Generic.IDictionary<string, object>;
            object v;
            if (dict != null)
            {
                return dict.TryGetValue(name, out v) ? v : null;
            }
            return GetValue(item, name);
        }

        /// <summary>
        /// The extents of a series' data: x from its x values (or the point indices), y from its y values;
        /// empty when it has no valid point.
        /// </summary>
        public static _Rect GetDataRect(ISeries series)
        {
            var ys = series.GetValues(0);
            if (ys == null)
            {
                return _Rect.Empty;
            }
            var xs = series.GetValues(1);
            double x0 = double.NaN, x1 = double.NaN, y0 = double.NaN, y1 = double.NaN;
            for (int i = 0; i < ys.Length; i++)
            {
                double x = xs != null ? (i < xs.Length ? xs[i] : double.NaN) : i;
                if (!IsValid(x, ys[i]))
                {
                    continue;
                }
                if (double.IsNaN(x0) || x < x0) x0 = x;
                if (double.IsNaN(x1) || x > x1) x1 = x;
                if (double.IsNaN(y0) || ys[i] < y0) y0 = ys[i];
                if (double.IsNaN(y1) || ys[i] > y1) y1 = ys[i];
            }
            return double.IsNaN(x0) ? _Rect.Empty : new _Rect(x0, y0, x1 - x0, y1 - y0);
        }

        public static object GetValue(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
            {
                return null;
            }
            object value = item;
            foreach (var name in path.Split('.'))
            {
                if (value == null)
                {
                    return null;
                }
                var pd = TypeDescriptor.GetProperties(value).Find(name.Trim(), true);
                if (pd == null)
                {
                    return null;
                }
                value = pd.GetValue(value);
            }
            return value;
        }
    }
}
