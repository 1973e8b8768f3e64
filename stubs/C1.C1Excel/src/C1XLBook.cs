// Stand-in for the vendor's C1.C1Excel assembly (not available): a workbook that loads the cells of an
// .xlsx file (Office Open XML) with System.IO.Compression and LINQ to XML, written from what the callers
// use: Load, Sheets[i], Rows.Count, Columns.Count, GetCell(row, col).Value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace C1.C1Excel
{
	/// <summary>An Excel workbook: its sheets in workbook order.</summary>
	public class C1XLBook : IDisposable
	{
		static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
		static readonly XNamespace RelNs = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		static readonly XNamespace PkgRel = "http://schemas.openxmlformats.org/package/2006/relationships";

		public C1XLBook()
		{
			Sheets = new XLSheetCollection();
		}

		public XLSheetCollection Sheets { get; private set; }

		/// <summary>Replaces the sheets with those of the .xlsx file.</summary>
		public void Load(string fileName)
		{
			var sheets = new List<XLSheet>();
			using (var zip = ZipFile.OpenRead(fileName))
			{
				var strings = new List<string>();
				var sst = Read(zip, "xl/sharedStrings.xml");
				if (sst != null)
				{
					foreach (var si in sst.Root.Elements(Main + "si"))
					{
						strings.Add(string.Concat(si.Descendants(Main + "t").Select(t => t.Value)));
					}
				}

				var rels = Read(zip, "xl/_rels/workbook.xml.rels");
				var targets = rels == null ? new Dictionary<string, string>() : rels.Root.Elements(PkgRel + "Relationship")
					.ToDictionary(r => (string)r.Attribute("Id"), r => (string)r.Attribute("Target"));
				var workbook = Read(zip, "xl/workbook.xml");
				if (workbook == null)
				{
					throw new InvalidDataException("'" + fileName + "' is not an .xlsx workbook.");
				}

				foreach (var s in workbook.Root.Element(Main + "sheets").Elements(Main + "sheet"))
				{
					string target;
					targets.TryGetValue((string)s.Attribute(RelNs + "id") ?? string.Empty, out target);
					target = (target ?? string.Empty).TrimStart('/');
					var path = target.StartsWith("xl/") ? target : "xl/" + target;
					sheets.Add(ReadSheet((string)s.Attribute("name"), Read(zip, path), strings));
				}
			}
			Sheets = new XLSheetCollection(sheets);
		}

		static XDocument Read(ZipArchive zip, string path)
		{
			var entry = zip.GetEntry(path);
			if (entry == null)
			{
				return null;
			}
			using (var stream = entry.Open())
			{
				return XDocument.Load(stream);
			}
		}

		static XLSheet ReadSheet(string name, XDocument doc, List<string> strings)
		{
			var sheet = new XLSheet(name);
			if (doc == null)
			{
				return sheet;
			}
			foreach (var c in doc.Descendants(Main + "c"))
			{
				int row, col;
				if (!ParseReference((string)c.Attribute("r"), out row, out col))
				{
					continue;
				}
				var type = (string)c.Attribute("t");
				var v = (string)c.Element(Main + "v");
				object value;
				switch (type)
				{
					case "s":
						value = v == null ? null : strings[int.Parse(v, CultureInfo.InvariantCulture)];
						break;
					case "inlineStr":
						value = string.Concat(c.Descendants(Main + "t").Select(t => t.Value));
						break;
					case "str":
					case "e":
						value = v;
						break;
					case "b":
						value = v == "1";
						break;
					default:
						value = v == null ? null : (object)double.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
				}
				sheet.SetCell(row, col, value);
			}
			return sheet;
		}

		/// <summary>Turns a cell reference such as "C7" into the 0-based row 6 and column 2.</summary>
		static bool ParseReference(string reference, out int row, out int col)
		{
			row = col = -1;
			if (string.IsNullOrEmpty(reference))
			{
				return false;
			}
			int i = 0, c = 0;
			for (; i < reference.Length && char.IsLetter(reference[i]); i++)
			{
				c = c * 26 + (char.ToUpperInvariant(reference[i]) - 'A' + 1);
			}
			int r;
			if (c == 0 || !int.TryParse(reference.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out r))
			{
				return false;
			}
			row = r - 1;
			col = c - 1;
			return true;
		}

		public void Dispose()
		{
		}
	}

	/// <summary>The sheets of a workbook, by position.</summary>
	public class XLSheetCollection
	{
		readonly List<XLSheet> _Sheets;

		internal XLSheetCollection() : this(new List<XLSheet> { new XLSheet("Sheet1") })
		{
		}

		internal XLSheetCollection(List<XLSheet> sheets)
		{
			_Sheets = sheets;
		}

		public XLSheet this[int index] { get { return _Sheets[index]; } }

		public int Count { get { return _Sheets.Count; } }
	}

	/// <summary>One sheet: its cells by 0-based row and column.</summary>
	public class XLSheet
	{
		readonly Dictionary<long, XLCell> _Cells = new Dictionary<long, XLCell>();

		internal XLSheet(string name)
		{
			Name = name;
			Rows = new XLCount();
			Columns = new XLCount();
		}

		public string Name { get; private set; }

		/// <summary>Rows.Count is one past the last row that holds a cell.</summary>
		public XLCount Rows { get; private set; }

		/// <summary>Columns.Count is one past the last column that holds a cell.</summary>
		public XLCount Columns { get; private set; }

		/// <summary>The cell at row and col, or null where the sheet holds none.</summary>
		public XLCell GetCell(int row, int col)
		{
			XLCell cell;
			return _Cells.TryGetValue(Key(row, col), out cell) ? cell : null;
		}

		internal void SetCell(int row, int col, object value)
		{
			_Cells[Key(row, col)] = new XLCell { Value = value };
			Rows.Count = Math.Max(Rows.Count, row + 1);
			Columns.Count = Math.Max(Columns.Count, col + 1);
		}

		static long Key(int row, int col)
		{
			return ((long)row << 32) | (uint)col;
		}
	}

	/// <summary>The size of a sheet in one direction.</summary>
	public class XLCount
	{
		public int Count { get; internal set; }
	}

	/// <summary>A cell: text as string, numbers as double, booleans as bool.</summary>
	public class XLCell
	{
		public object Value { get; set; }
	}
}
