using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map;
using Xunit;

namespace Tests.RoadsoftCore
{
	/// <summary>The layer list's context menu in the map's layers window.</summary>
	public class MapLayersMenuTests
	{
		private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

		private static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, Private).GetValue(target);

		// The menu is opened on no layer, then on the crash layer (which takes imports): it offers the import and
		// the crash layer's legend, properties and removal as well.
		[Fact]
		public void ImportableLayerMenuOffersTheLayerItems()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(PluginManager).Assembly;
			var db = new ScriptedProvider();
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			if (RoadsoftLayerType.Modules.GetByID(4) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = 4, Name = "Crash" });
			// A layer of the map's kernel, which its licence check refuses here: only its layer type is set.
			var layer = (ExternalFileMapLayer)FormatterServices.GetUninitializedObject(typeof(ExternalFileMapLayer));
			typeof(RSMapLayer).GetField("_RSLayerType", Private).SetValue(layer, RoadsoftLayerType.Crash);

			using (var form = new MapLayersForm())
			{
				var opening = typeof(MapLayersForm).GetMethod("_LayersContextMenuStrip_Opening", Private);
				var list = Field<ListView>(form, "_ListViewLayers");
				_ = list.Handle; // the list keeps a selection once its window is made
				var item = list.Items.Add("Crash");
				item.Tag = layer;
				opening.Invoke(form, new object[] { null, new CancelEventArgs() });
				item.Selected = true;
				opening.Invoke(form, new object[] { null, new CancelEventArgs() });

				Assert.True(Field<ToolStripItem>(form, "_ImportDataToolStripMenuItem").Available);
				foreach (var name in new[] { "_LegendBuilderContextMenuItem", "_LayerPropertiesToolStripMenuItem", "_RemoveLayerToolStripMenuItem", "_ZoomToExtentsMenuItem" })
					Assert.True(Field<ToolStripItem>(form, name).Available, name);
			}
		}
	}
}
