using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Crash.JALLETEC;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.Curve;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;

namespace Tests.ModulesOne
{
	public class FormTests
	{
		/// <summary>
		/// This class serves as both the road data layer and its curve layer. Curve returns this
		/// object, every other layer is null, and the list holds curve 3 Asphalt and curve 7
		/// Concrete.
		/// </summary>
		private class CurveList : ICurveDAL, IRoadOMDataAccessLayer
		{
			public IOtherRatingDAL OtherRating => null;
			public DALRINOR.Common.DB.PCL.IDBConnectionProvider ConnectionProvider => null;
			public IProjectDAL Project => null;
			public ISegmentDAL Segment => null;
			public ICurveDAL Curve => this;
			public ICurveDetailDAL CurveDetail => null;
			public IAliasDAL Alias => null;
			public IURCISampleDAL URCISample => null;
			public IURCISampleDataDAL URCISampleData => null;
			public IRoutineMaintenanceDAL RoutineMaintenance => null;
			public IIBRDAL IBR => null;
			public IIBRPresetDAL IBRPreset => null;
			public IADTDAL ADT => null;
			public ILDCRatingDAL LDCRating => null;
			public ISurfaceSubtypeDAL SurfaceSubtype => null;
			public ITreatmentDAL Treatment => null;
			public IScheduledMaintenanceDAL ScheduledMaintenance => null;
			public IHistoryDAL History => null;
			public VELVATEC.Roadsoft.Road.OM.Strategy.IStrategyDALs Strategy => null;
			public VELVATEC.Roadsoft.Road.OM.Curve Load(short curveID) => null;
			public void Delete(short curveID) { }
			public void Save(VELVATEC.Roadsoft.Road.OM.Curve curve) { }
			public DataTable GetCurveList()
			{
				DataTable table = new DataTable();
				table.Columns.Add("ID", typeof(short));
				table.Columns.Add("Description", typeof(string));
				table.Rows.Add((short)3, "Asphalt");
				table.Rows.Add((short)7, "Concrete");
				return table;
			}
		}

		/// <summary>The curve list, read only once the test lets it.</summary>
		private class SlowCurveList : CurveList, ICurveDAL
		{
			public System.Threading.ManualResetEvent Read { get; } = new System.Threading.ManualResetEvent(false);
			/// <summary>
			/// "new" only hides the base method. Listing ICurveDAL again on this class makes calls
			/// through the interface reach this version and wait.
			/// </summary>
			public new DataTable GetCurveList()
			{
				// The reading thread blocks here until the test sets Read.
				Read.WaitOne();
				return base.GetCurveList();
			}
		}

		/// <summary>
		/// This reads a private instance field by name. A wrong name gives a null FieldInfo, and
		/// the call then throws NullReferenceException.
		/// </summary>
		private static T Field<T>(object form, string name) =>
			(T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

		// The load dialog lists the saved curves read in the background and returns the ID of the
		// one picked.
		[Fact]
		public void SavedCurveFormListsCurvesAndReturnsThePick()
		{
			// The form reads its curves through this static, so it is set before the form is made.
			DAL.OMDAL = new CurveList();
			using (SavedCurveForm form = new SavedCurveForm(SavedCurveForm.SavedCurveFormMode.Load))
			{
				form.Show();
				ListBox list = Field<ListBox>(form, "_CurveNameListBox");
				DateTime end = DateTime.Now.AddSeconds(10);
				// The list fills in the background, so messages are pumped until both curves show
				// or ten seconds pass.
				while (list.Items.Count < 2 && DateTime.Now < end)
				{
					Application.DoEvents();
				}
				Assert.Equal(2, list.Items.Count);

				// Index 1 is the second row, Concrete with ID 7.
				list.SelectedIndex = 1;
				Field<Button>(form, "_OKButton").PerformClick();

				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(7, form.CurveID);
				Assert.Equal("Concrete", form.CurveName);
			}
		}

		// Saving waits for the saved curves to be read, so a name typed before then is not taken as a new
		// curve; once they are read, a new name is saved as a new curve.
		[Fact]
		public void SavedCurveFormSavesOnceTheCurvesAreRead()
		{
			SlowCurveList curves = new SlowCurveList();
			DAL.OMDAL = curves;
			using (SavedCurveForm form = new SavedCurveForm(SavedCurveForm.SavedCurveFormMode.Save))
			{
				form.Show();
				ComboBox name = Field<ComboBox>(form, "_CurveNameComboBox");
				Button ok = Field<Button>(form, "_OKButton");
				name.Text = "Concrete";
				// Read is still unset, so the curves are unknown, and this click must not accept
				// the name even though Concrete exists.
				ok.PerformClick();
				Assert.NotEqual(DialogResult.OK, form.DialogResult);

				// Release the read, then pump messages until both curves reach the combo box.
				curves.Read.Set();
				DateTime end = DateTime.Now.AddSeconds(10);
				while (name.Items.Count < 2 && DateTime.Now < end)
				{
					Application.DoEvents();
				}
				name.Text = "Gravel";
				ok.PerformClick();

				Assert.Equal(DialogResult.OK, form.DialogResult);
				// -1 is the ID given to a name not among the saved curves.
				Assert.Equal(-1, form.CurveID);
			}
		}

		// The planner's field search takes the text literally: a % matches a percent sign, a quote a quote.
		[Fact]
		public void PlannerFieldSearchTakesWildcardsLiterally()
		{
			DataTable table = new DataTable();
			table.Columns.Add("UserID", typeof(int));
			table.Columns.Add("IsSelected", typeof(bool));
			table.Columns.Add("Field Name", typeof(string));
			table.Columns.Add("Field Description", typeof(string));
			table.Columns.Add("SortOrder", typeof(int));
			table.Rows.Add(1, true, "PASER", "Share rated 50%", 0);
			table.Rows.Add(1, false, "Cost", "Cost of 50 feet", 1);
			table.Rows.Add(1, false, "Owner's name", "Who owns it", 2);
			using (PlannerGridFieldsForm form = new PlannerGridFieldsForm(table))
			{
				form.Show();
				DataView view = Field<DataView>(form, "_FieldsDataView");
				Control search = Field<Control>(form, "_SearchTextBox");
				// The search handler is private, so it is invoked directly with the box as sender.
				MethodInfo run = typeof(PlannerGridFieldsForm).GetMethod("_SearchTextBox_Search", BindingFlags.Instance | BindingFlags.NonPublic);

				// Only PASER's description holds a literal "50%". "Cost of 50 feet" would also
				// match if % were a wildcard.
				search.Text = "50%";
				run.Invoke(form, new object[] { search, EventArgs.Empty });
				Assert.Equal("PASER", Assert.Single(view.Cast<DataRowView>())["Field Name"]);

				// The lower-case text with its quote still finds "Owner's name".
				search.Text = "owner's";
				run.Invoke(form, new object[] { search, EventArgs.Empty });
				Assert.Equal("Owner's name", Assert.Single(view.Cast<DataRowView>())["Field Name"]);

				// Text of blanks only drops the filter, so all three rows show.
				search.Text = "  ";
				run.Invoke(form, new object[] { search, EventArgs.Empty });
				Assert.Equal(3, view.Count);
			}
		}

		// The extract dialog gives whole dates and accepts the extract password in any case.
		[Fact]
		public void ExtractFormTakesDatesAndTheExtractPassword()
		{
			// The from date is three days back at 15:00, and it must come out as midnight of that
			// day.
			using (ExtractFromOracleForm form = new ExtractFromOracleForm("Secret", DateTime.Today.AddDays(-3).AddHours(15)))
			{
				form.Show();
				Assert.Equal(DateTime.Today.AddDays(-3), form.SelectedFromDate);
				Assert.Equal(DateTime.Today, form.SelectedToDate);

				// The blanks around the text are ignored as well as the case.
				Field<TextBox>(form, "_PasswordTextBox").Text = " SECRET ";
				Field<Button>(form, "_OKButton").PerformClick();

				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
		}

		[Fact]
		public void TreatmentVisibilityWindowIsBuiltFromItsResources()
		{
			// The road module's Treatment Visibility menu makes the window this way; its designer part reads the form's resources.
			Type formType = typeof(Lookups).Assembly.GetType("VELVATEC.Roadsoft.Road.StrategyTreatmentVisibilityForm", true);
			using (var form = (Form)Activator.CreateInstance(formType, new StrategyModuleSettings()))
			{
				Assert.NotNull(form.Icon);
			}
		}
	}
}
