using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.View.WinForms
{
    /// <summary>
    /// Saved field view settings (Remodelable's settings text) applied to a grid's columns.
    /// </summary>
    public static class DataGridViewSettingsExtensions
    {
        /// <summary>
        /// Hides each column the settings set hidden and puts the others in the saved order, a
        /// column found by its data property name or else its name; columns the settings don't
        /// name keep their place after the named ones.
        /// </summary>
        public static void ApplyRowViewSettings(this DataGridView grid, string settings)
        {
            if (grid == null || string.IsNullOrEmpty(settings))
            {
                return;
            }

            var saved = new Dictionary<string, IRemodelable>();
            foreach (var setting in settings.ParseSettingsString())
            {
                saved[setting.Name] = setting;
            }

            IRemodelable found;
            var columns = grid.Columns.Cast<DataGridViewColumn>()
                .Select(c => new { Column = c, Setting = saved.TryGetValue(c.DataPropertyName ?? string.Empty, out found) || saved.TryGetValue(c.Name, out found) ? found : null })
                .ToList();
            var displayIndex = 0;
            foreach (var entry in columns.Where(e => e.Setting != null).OrderBy(e => e.Setting.Index).Concat(columns.Where(e => e.Setting == null).OrderBy(e => e.Column.DisplayIndex)))
            {
                if (entry.Setting != null)
                {
                    entry.Column.Visible = entry.Setting.Visible;
                }

                entry.Column.DisplayIndex = displayIndex++;
            }
        }
    }
}
