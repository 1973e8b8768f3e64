using System.Data;
using System.IO;
using System.Reflection;
using System.Xml;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class KmlExportTests
	{
		[Fact]
		public void EachPlacemarkGetsTheDataOfItsRowInTheKmlNamespace()
		{
			// The added elements must be in this namespace, or the k: XPath below finds nothing.
			const string kml = "http://earth.google.com/kml/2.2";
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".kml");
			File.WriteAllText(path, "<kml xmlns=\"" + kml + "\"><Document>"
				+ "<Placemark><name></name></Placemark>"
				+ "<Placemark><name>Main St</name></Placemark>"
				+ "</Document></kml>");
			// The first placemark has an empty name, so Main St's data must not land on it by
			// position. The uid column is not among the exported fields.
			var selection = new DataTable();
			selection.Columns.Add("uid", typeof(int));
			selection.Columns.Add("RoadName", typeof(string));
			selection.Columns.Add("Lanes", typeof(string));
			selection.Rows.Add(1, "Main St", "2");
			var exportColumns = new DataTable();
			exportColumns.Columns.Add("Export?", typeof(bool));
			exportColumns.Columns.Add("FieldName", typeof(string));
			exportColumns.Rows.Add(true, "RoadName");
			exportColumns.Rows.Add(true, "Lanes");
			try
			{
				// The method is private and static, so it is found by its exact name.
				typeof(KMLexport).GetMethod("ExportKMLFile_AddExtendedDataToKMLFile", BindingFlags.NonPublic | BindingFlags.Static)
					.Invoke(null, new object[] { path, selection, exportColumns });

				var doc = new XmlDocument();
				doc.Load(path);
				var ns = new XmlNamespaceManager(doc.NameTable);
				ns.AddNamespace("k", kml);
				XmlNode lanes = doc.SelectSingleNode("/k:kml/k:Document/k:Placemark[k:name='Main St']/k:ExtendedData/k:Data[@name='Lanes']/k:Value", ns);
				Assert.NotNull(lanes);
				Assert.Equal("2", lanes.InnerText);
			}
			finally
			{
				// Delete the temp file even when an assert fails.
				File.Delete(path);
			}
		}
	}
}
