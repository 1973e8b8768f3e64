using System.Linq;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Sidewalk;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class SidewalkFormTests
	{
		// The obstruction list opens with no sidewalk current: its grid holds only the "No Sidewalk Selected"
		// category; a user without access in the module gets the rights message instead. (The module's data
		// manager takes the module layer of the map's current view; there is no map here, so it gets none.)
		[Fact]
		public void ObstructionListOpensEmptyWithNoSidewalk()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(db, TsqlLanguageService.Current));
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			// The layer and module types are read from the database once per process: the sidewalk's rows as their tables hold them.
			const int layer = 19;
			if (RoadsoftLayerType.Modules.GetByID(layer) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = layer, Name = "Sidewalk", LegacyName = "Sidewalk" });
			if (RoadsoftModuleType.Modules.GetByID(RoadsoftModuleType.Sidewalk.ID) == null)
				RoadsoftModuleType.Modules.Add(RoadsoftModuleType.Sidewalk);
			// Every lookup of the module answers the table's stored "nothing" row (a new work order item starts on it).
			db.Answer.Columns.Add("Code", typeof(int));
			db.Answer.Columns.Add("Description", typeof(string));
			db.Answer.Rows.Add(0, "None");
			db.AnswerFor = sql => sql.Contains("CustomColumn") ? new System.Data.DataTable() : null;
			var manager = new SidewalkModuleManager();
			typeof(SidewalkModuleManager).GetProperty("SidewalkDataManager").SetValue(manager,
				new EntityMirrorRoadsoftDataManager<SidewalkModel>(App.Application.OM.Sidewalk, null, manager));

			foreach (var (permission, shown) in new[] { (ModulePermissions.ReadWrite, "No Sidewalk Selected"),
				(ModulePermissions.NoAccess, "You do not have rights to view this data") })
			{
				CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] = permission;
				using (var form = new ObstructionForm(manager))
				{
					form.Show();
					var grid = form.Controls.OfType<PropertyGrid>().Single();
					Assert.Equal(new[] { shown }, grid.AllProperties().Select(p => p.DisplayName));
					form.Close();
				}
			}
		}
	}
}
