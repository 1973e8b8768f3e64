using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVATEC.Roadsoft.Interchange;
using Xunit;
using InterchangeItem = VELVATEC.Roadsoft.Interchange.Interchange;

namespace Tests.ModulesTwo
{
	public class InterchangeEditTests
	{
		// Every interchange code table answers with the same two codes.
		private static void Connect()
		{
			// Any query whose text contains "zlk" gets the two codes; every other query gets null.
			var db = SignLookupTests.Connect();
			db.AnswerFor = sql => sql.Contains("zlk") ? Codes() : null;
			// Refreshed after the answer is set, so the lookups are reloaded from it.
			Lookups.RefreshLookups();
		}

		private static DataTable Codes()
		{
			var table = new DataTable();
			table.Columns.Add("Code", typeof(int));
			table.Columns.Add("Description");
			table.Rows.Add(1, "Northbound");
			table.Rows.Add(2, "Southbound");
			return table;
		}

		/// <summary>
		/// Save writes nothing, so the test sees saving only through the element's Saved event.
		/// </summary>
		private class Details : ElementDetailsBase
		{
			public Details(DataRow row) : base(row) { }
			public override void Save(ElementBase element) { }
		}

		private class Element : ElementBase
		{
			private Details _Details;
			public Element(InterchangeItem interchange, DataRow row) : base(interchange, row) { }
			public override decimal BMP { get; set; }
			public override int ControlSection { get; set; }
			public override decimal CSBMP { get; set; }
			public override decimal CSEMP { get; set; }
			public override ElementDetailsBase Details => _Details;
			public override decimal EMP { get; set; }
			public override int PR { get; set; }
			/// <summary>
			/// The details are registered with the element. The test below relies on an edit of
			/// them showing in the element's IsChanged.
			/// </summary>
			protected override void InitializeDetails(DataRow row)
			{
				_Details = new Details(row);
				RegisterDetails(_Details);
			}
		}

		// An element whose description was cleared earlier is given one in the next edit: the edit counts as a
		// change, and ending it saves.
		[Fact]
		public void ElementEditFromNullIsSaved()
		{
			Connect();
			var table = new DataTable();
			table.Columns.Add("ElementType", typeof(int));
			table.Columns.Add("ElementDescription");
			table.Columns.Add("NumberOfFWSegments", typeof(int));
			table.Rows.Add(1, "", 1);
			var element = new Element(new InterchangeItem("1204"), table.Rows[0]);
			// Cleared to null before the edit begins, so the edit starts from no value rather than
			// from the row's value.
			element.Details.Description = null;
			bool saved = false;
			element.Saved += (s, e) => saved = true;

			element.BeginEdit();
			// Beginning an edit alone is no change.
			Assert.False(element.IsChanged);
			element.Details.Description = "Loop ramp";
			Assert.True(element.IsChanged);
			element.EndEdit();
			Assert.True(saved);
		}

		// The interchange's details: a comment given where there was none counts as a change; an edit that
		// changes nothing does not.
		[Fact]
		public void InterchangeEditFromNullIsAChange()
		{
			Connect();
			var table = new DataTable();
			table.Columns.Add("ID");
			table.Columns.Add("PRNo", typeof(int));
			table.Columns.Add("PRNoMp", typeof(decimal));
			table.Columns.Add("ICNLength", typeof(decimal));
			foreach (var code in new[] { "Region", "County", "LightingType", "InterchangeType", "InterchangeTypeSA", "JunctionType", "RoadsideDevelopment", "RouteType" })
				table.Columns.Add(code, typeof(int));
			table.Columns.Add("RouteName");
			table.Columns.Add("RouteNumber", typeof(short));
			table.Columns.Add("CrossRoadName");
			table.Columns.Add("Comment");
			table.Columns.Add("fsID", typeof(int));
			table.Rows.Add("1204", 1204, 1.5m, 0.4m, 1, 1, 1, 1, 1, 1, 1, 1, "I-96", (short)96, "Main St", "", 7);
			// The constructor is non-public, so it is found by reflection with its exact parameter
			// list.
			var create = typeof(InterchangeDetails).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null,
				new[] { typeof(InterchangeItem), typeof(DataRow) }, null);
			var details = (InterchangeDetails)create.Invoke(new object[] { new InterchangeItem("1204"), table.Rows[0] });
			// Set to null before BeginEdit, as in the element test: the edit must start from no
			// value.
			details.Comment = null;

			details.BeginEdit();
			Assert.False(details.IsChanged);
			details.Comment = "Cloverleaf";
			Assert.True(details.IsChanged);
			// Cancelled rather than ended; only the change flag is under test here.
			details.CancelEdit();
		}

		// A value is edited, then a property with no value: closing the list without picking keeps no value,
		// not the one chosen before.
		[Fact]
		public void LookupEditorsKeepNoValueWhenNothingIsPicked()
		{
			Connect();
			// The drop-down closes without an item being picked.
			var service = new Tests.SharedModels.ClosedDropDown();
			UITypeEditor editor = new TravelDirectionLookupListBoxEditor();
			var north = Lookups.TravelDirectionLookup.GetByID(1);
			// The very instance passed in comes back.
			Assert.Same(north, editor.EditValue(null, service, north));
			// This runs after a value was edited with the same editor. A null must stay null, not
			// turn into that earlier value.
			Assert.Null(editor.EditValue(null, service, null));

			// The same check for a second editor type.
			editor = new RegionLookupListBoxEditor();
			var region = Lookups.RegionLookup.GetByID(2);
			Assert.Same(region, editor.EditValue(null, service, region));
			Assert.Null(editor.EditValue(null, service, null));
		}
	}
}
