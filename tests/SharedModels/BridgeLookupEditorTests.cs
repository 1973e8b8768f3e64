using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Bridge.OM;
using Xunit;

namespace Tests.SharedModels
{
	public class BridgeLookupEditorTests
	{
		// A bridge with a rating is edited, then one with none: closing the list without picking keeps no
		// value, not the rating of the bridge before.
		[Fact]
		public void LookupEditorsKeepNoValueWhenNothingIsPicked()
		{
			var db = new ScriptedProvider();
			db.Answer.Columns.Add("Code", typeof(int));
			db.Answer.Columns.Add("description", typeof(string));
			db.Answer.Rows.Add(7, "Good");
			db.Answer.Rows.Add(3, "Serious");
			VELVATEC.Roadsoft.Bridge.OM.DAL.OMDAL = new OMTests.BridgeOM { ConnectionProvider = db };
			var service = new ClosedDropDown();

			UITypeEditor editor = new RatingLookupListBoxEditor();
			var good = Lookups.RatingLookup.GetByID(7);
			Assert.Same(good, editor.EditValue(null, service, good));
			Assert.Null(editor.EditValue(null, service, null));

			editor = new MedianLookupListBoxEditor();
			var median = Lookups.MedianLookup.GetByID(3);
			Assert.Same(median, editor.EditValue(null, service, median));
			Assert.Null(editor.EditValue(null, service, null));
		}
	}
}
