using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DALRINOR.MapComponent;
using LorlaRel.RENNORIX;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map;
using VELVATEC.Tatuk;
using Xunit;

namespace Tests.RoadsoftCore
{
	/// <summary>
	/// The map's measure and spatial selection windows, the stored SQL layers and the legend files. What sits
	/// behind the kernel's licence check (opening a layer, shapes, units) stops there and is shown so.
	/// </summary>
	public class MapFormsTests
	{
		/// <summary>
		/// No constructor runs, so the forms get a ViewManager with no state; the paths under test
		/// must not rely on it.
		/// </summary>
		private static ViewManager NoViewManager() => (ViewManager)FormatterServices.GetUninitializedObject(typeof(ViewManager));

		/// <summary>
		/// Builds a one-row table whose column types come from the values, so no value may be null.
		/// </summary>
		private static DataTable Row(params (string Name, object Value)[] columns)
		{
			var table = new DataTable();
			foreach (var column in columns)
				table.Columns.Add(column.Name, column.Value.GetType());
			table.Rows.Add(columns.Select(c => c.Value).ToArray());
			return table;
		}

		[Fact]
		public void MeasureToolAddsLegsUntilCleared()
		{
			using (var form = new MeasureToolForm(NoViewManager()))
			{
				Assert.Equal("MeasureToolForm", form.Name); // the guardrail form finds the tool by this name
				form.AddPoint(new DRAROVEL_Point(0, 0));
				form.AddPoint(new DRAROVEL_Point(3, 4));
				form.AddPoint(new DRAROVEL_Point(3, 10));

				// The legs are 5 (3-4-5) and then 6; the segment length is the last leg, and 5 + 6
				// gives the total of 11.
				Assert.Equal(6, form.SegmentLength, 9);
				Assert.Equal(11, form.TotalLength, 9);
				var total = form.Controls.Find("_TotalLengthLabel", true).Single();
				// The label uses "#,##0.###" in the current culture, followed by " map units".
				Assert.Equal((11.0).ToString("#,##0.###") + " map units", total.Text);

				// Clear empties the points and sets the total back to 0.
				form.Clear();
				Assert.Empty(form.Points);
				Assert.Equal(0, form.TotalLength);
			}
		}

		[Fact]
		public void SpatialSelectionShowsTheSelectionItIsGiven()
		{
			using (var form = new SpatialSelectionForm(NoViewManager()))
			{
				var empty = new SpatialMapSelection(null);
				form.UpdateData(empty);
				Assert.Same(empty, form.Selection);
				Assert.Throws<ArgumentNullException>(() => form.UpdateData(null));
			}
		}

		[Fact]
		public void StoredLayerIsLookedUpByNameInTheLayersTable()
		{
			var db = new ScriptedProvider();
			// Every query answers with one NAME row, so the layer counts as present.
			db.AnswerFor = sql => Row(("NAME", "TTK_Sign"));
			Assert.True(SqlMapLayer.LayerExists(db, "TTK_Sign"));
			var query = Assert.Single(db.Commands);
			Assert.Contains("FROM RSUser.ttkGISLayerSQL WHERE NAME=@name", query.CommandText);
			// The name goes in as a parameter, not in the SQL text.
			Assert.Equal("TTK_Sign", query.Parameters["@name"].Value);

			// A null answer means no rows, so the lookup returns false.
			db.AnswerFor = null;
			Assert.False(SqlMapLayer.LayerExists(db, "TTK_Gone"));
		}

		[Fact]
		public void StoredLayerOpensOnlyWithBothTables()
		{
			// A registered layer that has geometry but no feature table cannot open, and the
			// reason names the missing table.
			var db = new ScriptedProvider { Answer = Row(("Registered", 1), ("HasGeometry", 1), ("HasFeatures", 0)) };
			Assert.False(SqlMapLayer.CanOpenLayer(db, "TTK_Sign", out string why));
			Assert.Contains("RSUser.[TTK_Sign_FEA]", why);
			// The geometry table goes in as @geo, with its schema and brackets.
			Assert.Equal("RSUser.[TTK_Sign_GEO]", db.Commands[0].Parameters["@geo"].Value);

			db.Answer = Row(("Registered", 0), ("HasGeometry", 0), ("HasFeatures", 0));
			Assert.False(SqlMapLayer.CanOpenLayer(db, "TTK_Sign", out why));
			// An unregistered layer is reported as not registered.
			Assert.Contains("not registered", why);

			db.Answer = Row(("Registered", 1), ("HasGeometry", 1), ("HasFeatures", 1));
			Assert.True(SqlMapLayer.CanOpenLayer(db, "TTK_Sign", out why));
			// On success the reason is an empty string, not null.
			Assert.Equal(string.Empty, why);
		}

		[Fact]
		public void DeletingAStoredLayerDropsItsTablesAndItsRow()
		{
			var db = new ScriptedProvider();
			// A single command drops both tables and deletes the layer's row.
			SqlMapLayer.DeleteDBLayer(db, "TTK_Photolog");
			var command = Assert.Single(db.Commands);
			Assert.Contains("DROP TABLE RSUser.[TTK_Photolog_GEO]", command.CommandText);
			Assert.Contains("DROP TABLE RSUser.[TTK_Photolog_FEA]", command.CommandText);
			Assert.Contains("DELETE FROM RSUser.ttkGISLayerSQL WHERE NAME=@name", command.CommandText);
			Assert.Equal("TTK_Photolog", command.Parameters["@name"].Value);
		}

		[Fact]
		public void CreatedLayerIsRegisteredAndIndexedThenOpeningStopsAtTheLicence()
		{
			var db = new ScriptedProvider();
			// Opening the new layer makes a kernel layer, which the kernel's licence check refuses.
			Assert.Throws<EGIS_Exception>(() => SqlMapLayer.CreateDBLayer(db, "TTK_Route", DRAROVEL_ShapeType.Arc,
				new Extent(1, 2, 3, 4), new DRAROVEL_FieldInfo[0], new[] { "ID" }, true));

			// The table creation and the index both run before the open fails. No command follows,
			// so the tables and the row stay.
			Assert.Equal(2, db.Commands.Count);
			string create = db.Commands[0].CommandText;
			Assert.Contains("CREATE TABLE RSUser.[TTK_Route_GEO]", create);
			// The feature table always gets a UID primary key.
			Assert.Contains("CREATE TABLE RSUser.[TTK_Route_FEA] (UID int NOT NULL PRIMARY KEY)", create);
			Assert.Contains("ON RSUser.[TTK_Route_GEO] (XMIN)", create);
			Assert.Equal(4, db.Commands[0].Parameters["@shapeType"].Value); // the kernel's stored code of an arc
			// The Extent's second argument is stored as @xmax.
			Assert.Equal(2.0, db.Commands[0].Parameters["@xmax"].Value);
			// Each name in the index list gets an index on the feature table's bracketed column.
			Assert.Contains("ON RSUser.[TTK_Route_FEA] ([ID])", db.Commands[1].CommandText);
		}

		[Fact]
		public void LegendSavedToAFileLoadsBackWithItsItemsAndLabels()
		{
			// A unique temp file, so runs cannot collide.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".legend");
			try
			{
				var legend = new LegendManager(VectorType.Line) { Name = "Surfaces" };
				var paved = legend.AddQuery(new LegendQuery(new LegendField(LegendFieldType.Normal, "SURFACE", "Surface"), new LegendValue("P", "Paved")));
				paved.Line.Color = System.Drawing.Color.FromArgb(255, 10, 20, 30);
				paved.Line.Width = 3;
				paved.MaxVisibleScale = 0.5;
				var lanes = legend.AddQuery(new LegendQuery(new LegendField(LegendFieldType.Query, "LANES", "Lanes"), new LegendValue("1"), new LegendValue("4")));
				lanes.Visible = false;
				legend.Labels.Field = "NAME";
				legend.Labels.Visible = true;
				legend.Save(path);
				Assert.Equal(path, legend.SavedLegendPath);

				var loaded = new LegendManager(VectorType.Line);
				bool raised = false;
				// Load must raise Loaded.
				loaded.Loaded += (s, e) => raised = true;
				loaded.Load(path);

				Assert.True(raised);
				Assert.Equal("Surfaces", loaded.Name);
				Assert.Equal(path, loaded.SavedLegendPath);
				Assert.Equal(2, loaded.Count);
				// The query's text is the value's label "Paved", not the stored "P".
				Assert.Equal("Paved", loaded[0].Query.ToString());
				Assert.Equal("SURFACE", loaded[0].Query.Field.Name);
				// The colours are compared by ARGB, because Color equality also compares names.
				Assert.Equal(paved.Line.Color.ToArgb(), loaded[0].Line.Color.ToArgb());
				Assert.Equal(3, loaded[0].Line.Width);
				Assert.Equal(0.5, loaded[0].MaxVisibleScale);
				Assert.Equal(LegendFieldType.Query, loaded[1].Query.Field.Type);
				// A range query keeps both ends, so its upper end comes back as "4".
				Assert.Equal("4", loaded[1].Query.MaxValue.Text);
				Assert.False(loaded[1].Visible);
				Assert.Equal("NAME", loaded.Labels.Field);
				Assert.True(loaded.Labels.Visible);
			}
			finally
			{
				// Delete the temp file even when an assert fails.
				File.Delete(path);
			}
		}

		// A legend that no layer holds (a built-in or a newly made one) clones with its items and its own labels.
		[Fact]
		public void UnboundRoadsoftLegendClonesWithItsItemsAndLabels()
		{
			var legend = new RSLegendManager(VectorType.Line) { Name = "Surfaces" };
			legend.AddQuery(new LegendQuery(new LegendField(LegendFieldType.Normal, "SURFACE", "Surface"), new LegendValue("P", "Paved")));
			legend.Labels.Field = "NAME";
			legend.Labels.Visible = true;

			// Clone keeps the RSLegendManager type.
			var clone = (RSLegendManager)legend.Clone();

			// A clone of an unbound legend is still bound to no layer.
			Assert.Null(clone.MapLayer);
			Assert.Equal("Surfaces", clone.Name);
			Assert.Equal("Paved", Assert.Single(clone).Query.ToString());
			Assert.Equal("NAME", clone.Labels.Field);
			Assert.True(clone.Labels.Visible);
		}
	}
}
