using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// Keeps the order and visibility of remodelable items in one settings text: one entry per
	/// item, "name,index,visible", entries separated by ';' (the name escaped).
	/// </summary>
	public static class Remodelable
	{
		public static string ToSettingString(this IEnumerable<IRemodelable> items) =>
			string.Join(";", items.Select(item => Uri.EscapeDataString(item.Name ?? string.Empty) + "," +
				item.Index.ToString(CultureInfo.InvariantCulture) + "," + (item.Visible ? "1" : "0")));

		/// <summary>The items the text keeps; a malformed entry throws FormatException.</summary>
		public static IEnumerable<IRemodelable> ParseSettingsString(this string settings)
		{
			var items = new List<IRemodelable>();
			foreach (var entry in settings.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var parts = entry.Split(',');
				if (parts.Length != 3)
				{
					throw new FormatException("Not a remodel setting: " + entry);
				}

				items.Add(new RemodelSetting(Uri.UnescapeDataString(parts[0]), int.Parse(parts[1], CultureInfo.InvariantCulture), parts[2] == "1"));
			}

			return items;
		}

		/// <summary>
		/// One item as the settings text keeps it.
		/// </summary>
		private sealed class RemodelSetting : IRemodelable
		{
			public RemodelSetting(string name, int index, bool visible)
			{
				Name = name;
				Index = index;
				Visible = visible;
			}

			public string Name { get; }
			public int Index { get; set; }
			public bool Visible { get; set; }
			public bool IsSelected { get; set; }

			public IRemodelable Clone() => new RemodelSetting(Name, Index, Visible) { IsSelected = IsSelected };
		}
	}
}
