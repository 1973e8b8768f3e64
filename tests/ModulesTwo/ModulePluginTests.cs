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
		// answers the framework row of a county (jurisdiction type 4, code 39) of the state the module serves (26; the
		// importers of another record system: 18, whose county 39's crash import the RalvoTix plug-in offers) and an
		// empty module list; the user is a power user with write rights in the module. (The view manager itself needs
		// the map window, so only its framework information is set, where its constructor puts it. The crash module's
		// menus read its settings, which its Initialize reads from the database: it is not taken here.)
		[Theory]
		[InlineData(typeof(VELVATEC.Roadsoft.TrafficCount.TrafficCountModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.PointPMark.PointPavementMarkingModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Driveway.DrivewayModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Bridge.BridgeModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Interchange.InterchangeModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Crash.RalvoTix.RalvoTixPlugin), 18)]
		[InlineData(typeof(DALRINOR.Roadsoft.Bridge.Brirotra.BrirotraBridgePlugin), 18)]
		[InlineData(typeof(VELVATEC.Roadsoft.TalvaDor.TalvaDorModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.TrafficSignal.TrafficSignalModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Guardrail.GuardrailModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Sidewalk.SidewalkModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Sign.SignModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Culvert.CulvertModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.PavementMark.Linear.LinearMarkModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Intersection.IntersectionModuleManager), 26)]
		[InlineData(typeof(VELVATEC.Roadsoft.Road.RoadModuleManager), 26)]
		public void ModuleManagerLoadsAndOffersMenus(Type type, int state)
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			db.Answer.Columns.Add("StateCode");
			db.Answer.Columns.Add("JurisdictionCode");
			db.Answer.Columns.Add("JurisdictionName");
			db.Answer.Columns.Add("JurisdictionType");
			db.Answer.Rows.Add(state.ToString(), "39", "Test County", "4");
			var framework = new FWVersionInfo(db);
			db.Answer = new DataTable();

			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", true, "", "", new ScriptedLogin(db));
			var distribution = (DistributionInfo)FormatterServices.GetUninitializedObject(typeof(DistributionInfo));
			SetField(distribution, "_FrameworkVersionInfo", framework);
			SetField(distribution, "_IsValid", true);
			var view = (ViewManager)FormatterServices.GetUninitializedObject(typeof(ViewManager));
			SetField(view, "_CurrentDistributionInfo", distribution);
			// The road module's menus show its project and maintenance menus by the current view's active layer (a
			// layer of the map's kernel, which its licence check refuses here): the view and its road layer are set
			// where their constructors put them.
			const int road = 17;   // the Road layer's ID (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum, internal)
			if (RoadsoftLayerType.Modules.GetByID(road) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = road, Name = "Road" });
			var layer = (BuiltinMapLayer)FormatterServices.GetUninitializedObject(typeof(BuiltinMapLayer));
			SetField(layer, "_RSLayerType", RoadsoftLayerType.Road);
			var current = (View)FormatterServices.GetUninitializedObject(typeof(View));
			SetField(current, "_ActiveLayer", layer);
			SetField(view, "_CurrentView", current);
			CoreDBUtils.CurrentFWVersionInfo = framework;

			var manager = (IModuleManager)Activator.CreateInstance(type);
			Assert.NotNull(manager.ImplementsModule());
			CoreUtils.GlobalUserInfo[manager.ImplementsModule()] = ModulePermissions.ReadWrite;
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
