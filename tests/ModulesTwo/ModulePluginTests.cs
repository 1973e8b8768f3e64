using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.ModulesTwo
{
	public class ModulePluginTests
	{
		// The Map's plug-in loader makes each module manager with its parameterless constructor, files it under the
		// module it implements, hands it the view manager and asks it for its menus. No server runs here: the database
		// answers the framework row of the county (jurisdiction type 4) whose crash import the RalvoTix plug-in offers
		// (state 18, jurisdiction 39) and an empty module list; the user is a power user
		// with write rights in every module. (The view manager itself needs the map window, so only its framework
		// information is set.)
		[Theory]
		[InlineData(typeof(VELVATEC.Roadsoft.TrafficCount.TrafficCountModuleManager))]
		[InlineData(typeof(VELVATEC.Roadsoft.Driveway.DrivewayModuleManager))]
		[InlineData(typeof(VELVATEC.Roadsoft.Bridge.BridgeModuleManager))]
		[InlineData(typeof(VELVATEC.Roadsoft.Interchange.InterchangeModuleManager))]
		[InlineData(typeof(VELVATEC.Roadsoft.Crash.RalvoTix.RalvoTixPlugin))]
		[InlineData(typeof(DALRINOR.Roadsoft.Bridge.Brirotra.BrirotraBridgePlugin))]
		public void ModuleManagerLoadsAndOffersMenus(Type type)
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			db.Answer.Columns.Add("StateCode");
			db.Answer.Columns.Add("JurisdictionCode");
			db.Answer.Columns.Add("JurisdictionName");
			db.Answer.Columns.Add("JurisdictionType");
			db.Answer.Rows.Add("18", "39", "Test County", "4");
			var framework = new FWVersionInfo(db);
			db.Answer = new DataTable();

			var user = new RSUserInfo(1, "tester", "", true, "", "", null);
			foreach (RoadsoftModuleType module in RoadsoftModuleType.Modules.Concat(new[] { RoadsoftModuleType.TrafficCount, RoadsoftModuleType.Bridge, RoadsoftModuleType.Driveway, RoadsoftModuleType.Interchange }))
				user[module] = ModulePermissions.ReadWrite;
			CoreUtils.GlobalUserInfo = user;
			var distribution = (DistributionInfo)FormatterServices.GetUninitializedObject(typeof(DistributionInfo));
			SetField(distribution, "_FrameworkVersionInfo", framework);
			SetField(distribution, "_IsValid", true);
			var view = (ViewManager)FormatterServices.GetUninitializedObject(typeof(ViewManager));
			SetField(view, "_CurrentDistributionInfo", distribution);

			var manager = (IModuleManager)Activator.CreateInstance(type);
			Assert.NotNull(manager.ImplementsModule());
			SetField(manager, "_ViewManager", view);
			var menus = ((ModuleManagerBase)manager).GetMenus();
			Assert.NotEmpty(menus.Values.SelectMany(items => items));
		}

		private static void SetField(object target, string name, object value)
		{
			Type type = target.GetType();
			FieldInfo field = null;
			for (; field == null && type != null; type = type.BaseType)
				field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
			field.SetValue(target, value);
		}
	}
}
