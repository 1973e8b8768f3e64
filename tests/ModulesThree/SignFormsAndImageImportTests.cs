using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesThree
{
	public class SignFormsAndImageImportTests
	{
		// Cancelling the edit of a measurement leaves it as it was, though the grid wrote a new reading into it.
		[Fact]
		public void CancelledMeasurementEditKeepsTheReading()
		{
			// 120 is the background reading before the edit. It must come back after the cancel.
			var measurement = new RetroMeasurement(7, 3, DateTime.Today, 120, 80, 0, 0, BackgroundColor.Undefined, LegendColor.Undefined,
				LegendColor.None, LegendColor.None, "", false, "");
			var type = typeof(SignImageImporterForm).Assembly.GetType("VELVATEC.Roadsoft.Sign.RetroAssessmentForm", true);
			using (var form = (Form)Activator.CreateInstance(type, RetroAssessmentFormLoad.MeasurementEdit, null, measurement))
			{
				// The form is shown so its load handling runs before the grid is searched.
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				// This writes 55 through the grid. The next line proves it reaches the measurement
				// before the cancel.
				grid.FindProperty(-2).Property.Value.SetValue((short)55);
				Assert.Equal(55, measurement.BackgroundReading);
				((Button)form.Controls.Find("_CancelButton", true)[0]).PerformClick();
			}
			Assert.Equal(120, measurement.BackgroundReading);
		}

		// The same sign in three formats stays flagged as having several images, with the first file kept.
		[Fact]
		public void ThreeImagesOfOneCodeAreNotImported()
		{
			var db = Connect();
			db.Answer.Columns.Add("Code");
			db.Answer.Columns.Add("Description");
			db.Answer.Columns.Add("hasImage", typeof(bool));
			db.Answer.Columns.Add("SignType", typeof(byte));
			// One stored code, R1-1, which has no image yet.
			db.Answer.Rows.Add("R1-1", "Stop", false, 1);
			string folder = Path.Combine(Path.GetTempPath(), "SignFormsAndImageImportTests");
			Directory.CreateDirectory(folder);
			try
			{
				// The three files differ only in extension, so they all match code R1-1.
				foreach (string ext in new[] { ".bmp", ".png", ".jpg" })
					File.WriteAllBytes(Path.Combine(folder, "R1-1" + ext), new byte[] { 0 });

				ImportableImage image = new ImportableImagesBindingList(folder).Single();

				Assert.Equal(ImporatableImageState.MultipleImagesFound, image.State);
				Assert.Equal(Path.Combine(folder, "R1-1.bmp"), image.LocationOnDisk);
				Assert.Equal(2, image.AdditionalLocationsOnDisk.Count);
			}
			finally
			{
				// This runs even when an assertion fails, so a rerun starts with an empty folder.
				Directory.Delete(folder, true);
			}
		}

		// A change of an image's state is told under the name of the State property that views bind to.
		[Fact]
		public void ImageStateChangeNamesState()
		{
			// Passing true allows the constructor that is not public.
			var image = (ImportableImage)Activator.CreateInstance(typeof(ImportableImage), true);
			string changed = null;
			image.PropertyChanged += (sender, e) => changed = e.PropertyName;
			image.State = ImporatableImageState.Importable;
			Assert.Equal("State", changed);
		}

		// After a multi-edit save the selection is read again and merged into the grid's table, keyed by support.
		[Fact]
		public void SupportSelectionIsMergedAfterASave()
		{
			var db = Connect();
			db.Answer.Columns.Add("ID", typeof(int));
			db.Answer.Columns.Add("SupportID", typeof(int));
			db.Answer.Columns.Add("Memo");
			db.Answer.Rows.Add(1, 40, "old");
			// The constructor is skipped, so no controls are built. Finalization is suppressed so
			// the half-made component is never finalized.
			var form = (SupportMultiEditForm)FormatterServices.GetUninitializedObject(typeof(SupportMultiEditForm));
			GC.SuppressFinalize(form);
			Invoke(form, "PopulateSelectionDataTable");
			// The answer changes after the first read. One row with "new" afterwards shows the
			// reread merged by SupportID instead of appending.
			db.Answer.Rows[0]["Memo"] = "new";

			Invoke(form, "UpdateDataTable");

			var table = (DataTable)typeof(SupportMultiEditForm).GetField("_SelectionSupportDataTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
			Assert.Equal("new", Assert.Single(table.Rows.Cast<DataRow>())["Memo"]);
		}

		private static ScriptedProvider Connect()
		{
			var db = new ScriptedProvider();
			// Both are static. Each call gives a fresh scripted database, which the global user's
			// login then uses.
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(CoreUtils).Assembly;
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			return db;
		}

		private static void Invoke(object target, string method) =>
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
	}
}
