using System.Collections.Generic;
using System.IO;
using System.Text;
using C1.Win.CybeLor;
using C1.Win.CybeLor.ListBase;

/// <summary>
/// Writes rows of a list to a delimited text file: one line per row, the visible columns of the
/// focused split in display order, each value wrapped in prefix and suffix and the values
/// separated by the delimiter (a tab unless one is given). Column captions make the first line
/// when headers are asked for.
/// </summary>
internal class DelimitedFileExporter
{
	private readonly string path;

	internal DelimitedFileExporter(string path)
	{
		this.path = path;
	}

	/// <summary>True when the path names a file in an existing folder.</summary>
	internal bool IsPathValid()
	{
		if (string.IsNullOrEmpty(this.path))
			return false;
		string folder = Path.GetDirectoryName(Path.GetFullPath(this.path));
		return Directory.Exists(folder);
	}

	internal void Export(CybeLorBase list, RowSelectorEnum selector)
	{
		this.Export(list, selector, "\t", string.Empty, string.Empty, false);
	}

	internal void Export(CybeLorBase list, RowSelectorEnum selector, string delim)
	{
		this.Export(list, selector, delim, string.Empty, string.Empty, false);
	}

	internal void Export(CybeLorBase list, RowSelectorEnum selector, string delim, string prefix)
	{
		this.Export(list, selector, delim, prefix, string.Empty, false);
	}

	internal void Export(CybeLorBase list, RowSelectorEnum selector, string delim, string prefix, string suffix)
	{
		this.Export(list, selector, delim, prefix, suffix, false);
	}

	internal void Export(CybeLorBase list, RowSelectorEnum selector, string delim, string prefix, string suffix, bool headers)
	{
		View view = list.Layout.FocusedView;
		List<C1DataColumn> columns = new List<C1DataColumn>();
		for (int i = 0; i < view.DisplayColumns2.Count; i++)
		{
			if (view.DisplayColumns2[i].Visible)
				columns.Add(view.DisplayColumns2[i].dataColumnSource);
		}

		List<int> rows = new List<int>();
		switch (selector)
		{
			case RowSelectorEnum.AllRows:
				for (int r = 0; r < list.GetRowCount(); r++)
					rows.Add(r);
				break;
			case RowSelectorEnum.SelectedRows:
				foreach (int r in list.SelectedRows)
					rows.Add(r);
				break;
			case RowSelectorEnum.CurrentRow:
				if (view.CurrentRow >= 0)
					rows.Add(view.CurrentRow);
				break;
		}

		using (StreamWriter writer = new StreamWriter(this.path, false, Encoding.Default))
		{
			if (headers)
				writer.WriteLine(Line(columns.ConvertAll(c => c.Caption), delim, prefix, suffix));
			foreach (int r in rows)
				writer.WriteLine(Line(columns.ConvertAll(c => list.GetCellString(r, c)), delim, prefix, suffix));
		}
	}

	private static string Line(List<string> values, string delim, string prefix, string suffix)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < values.Count; i++)
		{
			if (i > 0)
				sb.Append(delim);
			sb.Append(prefix).Append(values[i]).Append(suffix);
		}
		return sb.ToString();
	}
}
