using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft.Crash.RalvoTix;
using Xunit;

namespace Tests.ModulesTwo
{
	public class RalvoTixTests
	{
		// The crash importer reads the sheet from its eighth column on, by position: a flag is true only
		// for 1, numbers that fail to parse become 0, and a repeated UD10 keeps only its first row.
		[Fact]
		public void SpreadsheetRowsMapByPositionAndRepeatedUD10IsDropped()
		{
			// Column order and types match the sheet's columns from the eighth on: bool, byte,
			// int.
			var table = new DataTable();
			table.Columns.Add("HitAndRun", typeof(bool));
			table.Columns.Add("NoOfVeh", typeof(byte));
			table.Columns.Add("UD10", typeof(int));
			string file = Path.Combine(Path.GetTempPath(), "ralvotix-" + Guid.NewGuid().ToString("N") + ".xlsx");
			// The first row holds headers. Columns A to G are filler. Row two has flag "2" and
			// count "many", so it gives false and 0. Row three repeats UD10 501.
			WriteSheet(file, new[]
			{
				new[] { "A", "B", "C", "D", "E", "F", "G", "HitAndRun", "NoOfVeh", "UD10" },
				new[] { "x", "x", "x", "x", "x", "x", "x", "1", "3", "501" },
				new[] { "x", "x", "x", "x", "x", "x", "x", "2", "many", "502" },
				new[] { "x", "x", "x", "x", "x", "x", "x", "1", "9", "501" },
			});
			try
			{
				using (var status = new LongProcessStatusForm(null, "Importing"))
				{
					// The parse method is private, so it is called by reflection.
					typeof(RalvoTixPlugin).GetMethod("ImportCrashData_ParseSpreadsheet", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(new RalvoTixPlugin(), new object[] { file, table, status });
				}
			}
			finally
			{
				// Deleted in finally, so a failing import leaves no file behind.
				File.Delete(file);
			}

			// Three data rows with one repeated UD10 leave 2.
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal(new object[] { true, (byte)3, 501 }, table.Rows[0].ItemArray);
			Assert.Equal(new object[] { false, (byte)0, 502 }, table.Rows[1].ItemArray);
		}

		// A one-sheet workbook whose cells are inline strings.
		static void WriteSheet(string file, string[][] rows)
		{
			const string ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
			var data = new StringBuilder();
			for (int r = 0; r < rows.Length; r++)
			{
				data.Append("<row>");
				for (int c = 0; c < rows[r].Length; c++)
				{
					// The column letter is 'A' + c, which covers 26 columns at most; this sheet
					// uses 10 (A to J). Rows are numbered from 1.
					data.AppendFormat("<c r=\"{0}{1}\" t=\"inlineStr\"><is><t>{2}</t></is></c>", (char)('A' + c), r + 1, rows[r][c]);
				}
				data.Append("</row>");
			}
			// Disposing the archive writes it out and closes the file stream.
			using (var zip = new ZipArchive(File.Create(file), ZipArchiveMode.Create))
			{
				// The workbook names one sheet, and relationship rId1 points it at
				// worksheets/sheet1.xml.
				Add(zip, "xl/workbook.xml", "<workbook xmlns=\"" + ns + "\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Crashes\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
				Add(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
				Add(zip, "xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + ns + "\"><sheetData>" + data + "</sheetData></worksheet>");
			}
		}

		static void Add(ZipArchive zip, string name, string xml)
		{
			// The writer is disposed before the next entry is created. In Create mode, ZipArchive
			// allows only one open entry at a time.
			using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
			{
				writer.Write(xml);
			}
		}
	}
}
