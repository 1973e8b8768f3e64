using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// Builds and names a grid's columns from the properties of the type it shows.
    /// </summary>
    public static class DataGridViewColumnExtensions
    {
        /// <summary>
        /// Replaces the grid's columns by one column per shown property of <paramref name="type"/>: the
        /// <paramref name="leadingProperties"/> first, then the others by their [Display(Order)]. Where the
        /// type names any property with [Display] or [DisplayName], only those are shown; [Browsable(false)]
        /// ones never are. A column's header is the display name, its data property the property's name.
        /// </summary>
        public static void ConfigureColumnsByAttributes(this DataGridView grid, Type type, params string[] leadingProperties)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<BrowsableAttribute>()?.Browsable != false)
                .ToList();
            bool named = properties.Any(p => p.GetCustomAttribute<DisplayAttribute>() != null || p.GetCustomAttribute<DisplayNameAttribute>() != null);

            grid.AutoGenerateColumns = false;
            grid.Columns.Clear();
            foreach (var name in leadingProperties)
            {
                var property = properties.FirstOrDefault(p => p.Name == name);
                if (property != null)
                    grid.Columns.Add(CreateColumn(property));
            }
            foreach (var property in properties
                .Where(p => !leadingProperties.Contains(p.Name))
                .Where(p => !named || p.GetCustomAttribute<DisplayAttribute>() != null || p.GetCustomAttribute<DisplayNameAttribute>() != null)
                .OrderBy(p => p.GetCustomAttribute<DisplayAttribute>()?.GetOrder() ?? int.MaxValue))
                grid.Columns.Add(CreateColumn(property));
        }

        /// <summary>
        /// Gives the columns named by the keys (column name or data property) the header text of their
        /// values. A key that names no column throws unless <paramref name="allowMissingEntries"/> is set.
        /// </summary>
        public static void ChangeColumnNamesToDisplayText(this DataGridView grid, IDictionary<string, string> displayTexts, bool allowMissingEntries)
        {
            foreach (var entry in displayTexts)
            {
                var column = grid.Columns[entry.Key]
                             ?? grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.DataPropertyName == entry.Key);
                if (column == null)
                {
                    if (allowMissingEntries)
                        continue;
                    throw new ArgumentException("The grid has no column " + entry.Key + ".", nameof(displayTexts));
                }
                column.HeaderText = entry.Value;
            }
        }

        private static DataGridViewColumn CreateColumn(PropertyInfo property)
        {
            DataGridViewColumn column = property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?)
                ? new DataGridViewCheckBoxColumn()
                : (DataGridViewColumn)new DataGridViewTextBoxColumn();
            column.Name = property.Name;
            column.DataPropertyName = property.Name;
            column.HeaderText = property.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName
                                ?? property.GetCustomAttribute<DisplayAttribute>()?.GetName()
                                ?? property.Name;
            column.ReadOnly = !property.CanWrite;
            return column;
        }
    }
}
