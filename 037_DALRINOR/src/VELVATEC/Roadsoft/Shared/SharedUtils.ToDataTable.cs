using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// A table with one column per public readable property of <typeparamref name="T"/> (nullable types by their
        /// underlying type) and one row per item; null values are DBNull.
        /// </summary>
        public static DataTable ToDataTable<T>(this IEnumerable<T> items)
        {
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            var table = new DataTable(typeof(T).Name);
            foreach (var p in properties)
                table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (var item in items)
                table.Rows.Add(properties.Select(p => p.GetValue(item) ?? (object)DBNull.Value).ToArray());
            return table;
        }
    }
}
