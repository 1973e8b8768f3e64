using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Bridge.Brirotra;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Crash;
using VELVATEC.Roadsoft.Crash.Forms;
using Xunit;

namespace Tests.ModulesTwo
{
	public class CrashReportDocsAndBridgeImportTests
	{
		/// <summary>
		/// Both settings are static, and each call sets them on a fresh scripted database.
		/// </summary>
		private static void Connect(Func<string, DataTable> answerFor)
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider { AnswerFor = answerFor };
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
		}

		// A control-section report saved for replay keeps its control section under UserCtlSec, not
		// the road's PR number.
		[Fact]
		public void ControlSectionReportSavesItsControlSection()
		{
			// The constructor is skipped. Only the two fields under test are set.
			var engine = (CrashReportEngine)FormatterServices.GetUninitializedObject(typeof(CrashReportEngine));
			// PR 3 and control section 7 differ, so the assertion tells the two apart.
			typeof(CrashReportEngine).GetField("_UserPR", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(engine, (DALRINOR.Roadsoft.Shared.PCL.PR)3);
			typeof(CrashReportEngine).GetField("_UserCtlSec", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(engine, 7);

			var saved = (string)typeof(CrashReportEngine).GetMethod("UserReportParameterValueList", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(engine, new object[] { "SCR_CtlSec" });

			// A tab-separated list of names and values, where each value follows its name.
			var values = saved.Split('\t');
			Assert.Equal("7", values[Array.IndexOf(values, "UserCtlSec") + 1]);
		}

		// The safety document viewer opens when the document IDs have a gap (a row was deleted).
		[Fact]
		public void SafetyDocumentsWithAnIdGapOpen()
		{
			var docs = new DataTable();
			docs.Columns.Add("ID", typeof(int));
			docs.Columns.Add("FileStoreGUID", typeof(string));
			docs.Columns.Add("Title", typeof(string));
			docs.Columns.Add("ParentID", typeof(int));
			docs.Columns.Add("URL", typeof(string));
			docs.Rows.Add(1, "", "Countermeasures", 0, "guide.pdf");
			// There is no ID 2. ID 3 names 1 as its parent, so it must appear as the child of the
			// only root.
			docs.Rows.Add(3, "", "Intersections", 1, "guide.pdf");
			// Every other query answers with an empty table.
			Connect(sql => sql.Contains("zlkCRASH_NCHRPDocs") ? docs : new DataTable());

			using (var form = new SafetyDocViewerForm(null, SafetyDocViewerForm.SafetyDocType.NCHRP))
			{
				var tree = (TreeView)form.Controls.Find("_DocTreeView", true)[0];
				Assert.Equal("Countermeasures", tree.Nodes.Cast<TreeNode>().Single().Text);
				Assert.Equal("Intersections", tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
			}
		}

		// A bridge inventory sheet with a trailing column beyond Bridge_Data's columns is read; the
		// extra column is left out.
		[Fact]
		public void BridgeInventoryWithATrailingColumnIsRead()
		{
			// A new GUID in the name keeps separate runs from sharing a file.
			var file = Path.Combine(Path.GetTempPath(), "brirotra-" + Guid.NewGuid() + ".xlsx");
			// Note is a fifth column, beyond the table's four.
			WriteSheet(file, new[] { "StructureNumber", "Facility", "Latitude", "Longitude", "Note" },
				new object[] { 1001, "Oak Rd", 46.5, -120.5, "checked" });
			var table = new DataTable();
			table.Columns.Add("StructureNumber", typeof(int));
			table.Columns.Add("Facility", typeof(string));
			table.Columns.Add("Latitude", typeof(double));
			table.Columns.Add("Longitude", typeof(double));
			// The import needs the static user set. Every query answers empty.
			Connect(sql => new DataTable());

			try
			{
				using (var status = new LongProcessStatusForm(null, "Importing"))
				{
					typeof(BrirotraBridgePlugin).GetMethod("ImportBridgeData_ParseSpreadsheet", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(new BrirotraBridgePlugin(), new object[] { file, table, status });
				}

				var row = table.Rows.Cast<DataRow>().Single();
				Assert.Equal(1001, row["StructureNumber"]);
				Assert.Equal("Oak Rd", row["Facility"]);
				Assert.Equal(-120.5, row["Longitude"]);
				// The table had no IsNew column, so the parse must have added it and set it to
				// true.
				Assert.Equal(true, row["IsNew"]);
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>Writes a one-sheet .xlsx: a header row of texts, then one row.</summary>
		private static void WriteSheet(string file, string[] header, object[] values)
		{
			// Strings are written inline, so no shared-strings part is needed. Column letters come
			// from 'A' + c, which allows at most 26 columns.
			const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
			var cells = new StringBuilder();
			for (int c = 0; c < header.Length; c++)
			{
				cells.AppendFormat("<c r=\"{0}1\" t=\"inlineStr\"><is><t>{1}</t></is></c>", (char)('A' + c), header[c]);
			}
			var data = new StringBuilder();
			for (int c = 0; c < values.Length; c++)
			{
				if (values[c] is string)
					data.AppendFormat("<c r=\"{0}2\" t=\"inlineStr\"><is><t>{1}</t></is></c>", (char)('A' + c), values[c]);
				else
					data.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<c r=\"{0}2\"><v>{1}</v></c>", (char)('A' + c), values[c]);
			}
			// Writes the workbook, its relationships pointing rId1 at sheet1, and the sheet
			// itself.
			using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
			{
				Add(zip, "xl/workbook.xml", "<workbook xmlns=\"" + main + "\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">"
					+ "<sheets><sheet name=\"Inventory\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
				Add(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
					+ "<Relationship Id=\"rId1\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
				Add(zip, "xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + main + "\"><sheetData><row r=\"1\">" + cells + "</row><row r=\"2\">" + data + "</row></sheetData></worksheet>");
			}
		}

		private static void Add(ZipArchive zip, string path, string xml)
		{
			// In Create mode a ZipArchive allows only one open entry. Disposing the writer closes
			// this one before the next is made.
			using (var writer = new StreamWriter(zip.CreateEntry(path).Open()))
			{
				writer.Write(xml);
			}
		}
	}
}
