using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// The order and visibility of a table's columns as a remodel settings text keeps them (see <see cref="Remodelable"/>).
	/// </summary>
	public static class RemodelableColumns
	{
		/// <summary>
		/// The settings of the text, each with the column of the table that it names; settings naming no column of the table are left out.
		/// </summary>
		public static Dictionary<IRemodelable, DataColumn> BuildColumnConfiguration(this DataTable table, string settings)
		{
			if (table == null) throw new ArgumentNullException(nameof(table));
			var configuration = new Dictionary<IRemodelable, DataColumn>();
			foreach (IRemodelable setting in settings.ParseSettingsString())
			{
				DataColumn column = table.Columns[setting.Name];
				if (column != null)
				{
					configuration[setting] = column;
				}
			}

			return configuration;
		}

		/// <summary>
		/// Puts the columns that the configuration names in its order and drops those it hides; other columns follow them as they stand.
		/// </summary>
		public static void ApplyColumnConfiguration(this DataTable table, Dictionary<IRemodelable, DataColumn> configuration)
		{
			if (table == null) throw new ArgumentNullException(nameof(table));
			if (configuration == null) throw new ArgumentNullException(nameof(configuration));
			int ordinal = 0;
			foreach (IRemodelable setting in configuration.Keys.OrderBy(s => s.Index))
			{
				DataColumn column = table.Columns[setting.Name];
				if (column == null)
				{
					continue;
				}

				if (setting.Visible)
				{
					column.SetOrdinal(ordinal++);
				}
				else if (table.Columns.CanRemove(column))
				{
					table.Columns.Remove(column);
				}
			}
		}
	}
}
