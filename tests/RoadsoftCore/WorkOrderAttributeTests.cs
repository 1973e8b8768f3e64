using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Shared.Forms;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class WorkOrderAttributeTests
	{
		public class ActivityValue : DefaultLookupValue
		{
			public override string Table => "zlkSIGN_WorkType";
		}

		public class ActivityLookups : ILookupManager
		{
			public DefaultLookup<ActivityValue> Activities { get; } = new DefaultLookup<ActivityValue>("zlkSIGN_WorkType", "");
			public object[] FindValuesByType(Type type) => Activities.ToArray<object>();
			public RoadsoftModuleType ModuleType => RoadsoftModuleType.None;
			public string Name => "Sign";
		}

		// Where the activity may be added to (mass work orders), the dialog edits the module's lookup of the
		// activity table: a value added there is stored in that table, offered and chosen.
		[Fact]
		public void AnActivityAddedFromTheDialogIsOfferedAndChosen()
		{
			var db = new ScriptedProvider();
			// These are process-wide statics, so they stay set for any test that runs after this
			// one.
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			CoreUtils.GlobalUserInfo[RoadsoftModuleType.None] = ModulePermissions.ReadWrite;
			var rows = new DataTable();
			rows.Columns.Add("Code", typeof(int));
			rows.Columns.Add("Abbreviation");
			rows.Columns.Add("Description");
			rows.Rows.Add(1, "INS", "Install");
			// Reads of the activity table answer with these rows; every other query falls back to
			// the provider's Answer.
			db.AnswerFor = sql => sql.Contains("zlkSIGN_WorkType") ? rows : null;
			// Each scalar call adds row 2 to the same table, so the next lookup read offers it; 2
			// is the new code.
			db.ScalarFor = c => { rows.Rows.Add(2, "NEW", "New value"); return 2; };
			EnhancedLookupTableEditForm.LookupManagerDictionary[RoadsoftModuleType.None] = new ActivityLookups();

			using (var form = new WorkOrderControlSetAttributeForm(null, new[] { "zlkSIGN_WorkType" }, "Select Activity", "Activities",
				ComboBoxStyle.DropDownList, true, true))
			using (var timer = new Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					// The open forms are copied first because closing one changes the collection
					// being enumerated.
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						if (!(f is EnhancedLookupTableEditForm)) continue;
						// The timer is stopped before clicking, so a tick during the editor's own
						// work cannot click again.
						timer.Stop();
						((Button)typeof(EnhancedLookupTableEditForm).GetField("_AddButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).PerformClick();
						f.Close();
					}
				};
				form.Show();
				var add = (Button)typeof(WorkOrderControlSetAttributeForm).GetField("_AddButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.True(add.Visible);
				timer.Start();
				add.PerformClick();

				Assert.Contains(db.Commands, c => c.CommandText.Contains("INSERT INTO zlkSIGN_WorkType"));
				// The code returned by the scalar becomes the chosen value.
				Assert.Equal("2", form.SelectedValue);
				form.Close();
			}
			EnhancedLookupTableEditForm.LookupManagerDictionary.Remove(RoadsoftModuleType.None);
		}
	}
}
