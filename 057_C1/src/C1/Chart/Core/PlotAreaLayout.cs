using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace C1.Chart
{
	/// <summary>
	/// Splits the plot among the columns and rows of a plot-area grid. A column (row) takes the Width
	/// (Height) of its first plot area: pixels are given first, the rest is shared by the star sizes
	/// (auto counts as one star).
	/// </summary>
	internal static class PlotAreaLayout
	{
		public static double[] GetColumnWidths(double total, int count, IList<IPlotArea> areas)
		{
			return Split(total, count, i => areas.FirstOrDefault(a => a.Column == i)?.Width);
		}

		public static double[] GetRowHeights(double total, int count, IList<IPlotArea> areas)
		{
			return Split(total, count, i => areas.FirstOrDefault(a => a.Row == i)?.Height);
		}

		static double[] Split(double total, int count, Func<int, GridLength> length)
		{
			var sizes = new double[count];
			var stars = new double[count];
			double fixedSum = 0, starSum = 0;
			for (int i = 0; i < count; i++)
			{
				var gl = length(i);
				if (gl != null && gl.IsAbsolute)
				{
					sizes[i] = gl.Value;
					fixedSum += gl.Value;
				}
				else
				{
					stars[i] = gl != null && gl.IsStar && gl.Value > 0 ? gl.Value : 1;
					starSum += stars[i];
				}
			}
			double rest = Math.Max(0, total - fixedSum);
			for (int i = 0; i < count; i++)
			{
				if (stars[i] > 0)
				{
					sizes[i] = rest * stars[i] / starSum;
				}
			}
			return sizes;
		}
	}

	/// <summary>
	/// Groups the items of a data source for an axis with group names: the items are ordered by their
	/// groups, and each level of groups becomes a list of named index ranges.
	/// </summary>
	internal static class SourceHelper
	{
		/// <summary>
		/// Groups the source by the comma-separated group names (the first is the outermost group) and hands
		/// the ordered items and the label groups to <paramref name="bound"/>. The first label list holds
		/// the items (named by their x binding), the next ones the groups from the innermost out. With an
		/// items path the source is a tree: each item holds its children under that path.
		/// </summary>
		public static void BindSources(object source, string bindingX, string binding, string groupNames, string groupItemsPath,
			Action<object, List<IEnumerable<DoubleRange>>> bound)
		{
			var names = (groupNames ?? "").Split(',').Select(n => n.Trim()).Where(n => n.Length > 0).ToList();
			var rows = new List<Tuple<object, object[]>>(); // item, its group keys (outermost first)
			foreach (var item in Items(source))
			{
				if (string.IsNullOrEmpty(groupItemsPath))
				{
					rows.Add(Tuple.Create(item, names.Select(n => DataUtils.GetValue(item, n)).ToArray()));
				}
				else
				{
					Flatten(item, names, 0, new object[0], groupItemsPath, rows);
				}
			}
			if (string.IsNullOrEmpty(groupItemsPath))
			{
				// stable order by the group keys, outermost first
				rows = rows.Select((r, i) => new { r, i })
					.OrderBy(x => x.r.Item2, KeysComparer.Instance).ThenBy(x => x.i)
					.Select(x => x.r).ToList();
			}

			var groups = new List<IEnumerable<DoubleRange>>();
			groups.Add(rows.Select((r, i) => new DoubleRange(Convert.ToString(DataUtils.GetValue(r.Item1, bindingX)), i, i)).ToList());
			int levels = rows.Count > 0 ? rows.Max(r => r.Item2.Length) : 0;
			for (int level = levels - 1; level >= 0; level--)
			{
				var list = new List<DoubleRange>();
				for (int i = 0; i < rows.Count; i++)
				{
					var key = level < rows[i].Item2.Length ? rows[i].Item2[level] : null;
					var last = list.Count > 0 ? list[list.Count - 1] : null;
					if (last != null && SamePath(rows[(int)last.Max].Item2, rows[i].Item2, level))
					{
						last.Max = i;
					}
					else
					{
						list.Add(new DoubleRange(Convert.ToString(key), i, i) { FullName = Convert.ToString(key) });
					}
				}
				groups.Add(list);
			}
			bound(rows.Select(r => r.Item1).ToList(), groups);
		}

		static bool SamePath(object[] a, object[] b, int level)
		{
			for (int l = 0; l <= level; l++)
			{
				if (!Equals(l < a.Length ? a[l] : null, l < b.Length ? b[l] : null))
				{
					return false;
				}
			}
			return true;
		}

		static void Flatten(object item, List<string> names, int level, object[] keys, string path, List<Tuple<object, object[]>> rows)
		{
			var children = DataUtils.GetValue(item, path) as IEnumerable;
			if (children == null || item is string)
			{
				rows.Add(Tuple.Create(item, keys));
				return;
			}
			var name = level < names.Count ? names[level] : null;
			var key = name != null ? DataUtils.GetValue(item, name) : null;
			var sub = keys.Concat(new[] { key }).ToArray();
			foreach (var child in children)
			{
				Flatten(child, names, level + 1, sub, path, rows);
			}
		}

		static IEnumerable Items(object source)
		{
			var ls = source as System.ComponentModel.IListSource;
			if (ls != null)
			{
				return ls.GetList();
			}
			return source as IEnumerable ?? new object[0];
		}

		class KeysComparer : IComparer<object[]>
		{
			public static readonly KeysComparer Instance = new KeysComparer();

			public int Compare(object[] a, object[] b)
			{
				for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
				{
					int c = Comparer.Default.Compare(a[i] is IComparable ? a[i] : Convert.ToString(a[i]), b[i] is IComparable ? b[i] : Convert.ToString(b[i]));
					if (c != 0)
					{
						return c;
					}
				}
				return a.Length.CompareTo(b.Length);
			}
		}
	}
}
