using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using VELVATEC.Roadsoft.Bridge;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class PluginManagerTests
	{
		[Fact]
		public void ScanOfThePluginsFolderFindsTheBridgeModuleManager()
		{
			// The scan reads the types of every *.dll of the plugins folder; some of the tree's
			// assemblies need WPF, which Mono lacks. So the folder gets the bridge module and what it needs.
			string run = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			string plugins = Path.Combine(run, "PluginScanTest");
			if (Directory.Exists(plugins))
				Directory.Delete(plugins, true);
			Directory.CreateDirectory(plugins);
			var pending = new Stack<AssemblyName>(new[] { typeof(BridgeModuleManager).Assembly.GetName() });
			var copied = new HashSet<string>();
			while (pending.Count > 0)
			{
				AssemblyName name = pending.Pop();
				string file = Path.Combine(run, name.Name + ".dll");
				if (!File.Exists(file) || !copied.Add(name.Name))
					continue;
				// Only the module is a *.dll there; what it needs is found by the probe for *.exe.
				bool module = name.Name == typeof(BridgeModuleManager).Assembly.GetName().Name;
				File.Copy(file, Path.Combine(plugins, name.Name + (module ? ".dll" : ".exe")), true);
				foreach (AssemblyName reference in Assembly.LoadFrom(file).GetReferencedAssemblies())
					pending.Push(reference);
			}

			Assembly map = typeof(PluginManager).Assembly;
			CoreProvisions.VELVATECRoadsoftMapAssembly = map;
			CoreUtils.VELVATECRoadsoftMapAssembly = map;
			// Under the test runner the map assembly is a shadow copy; the scan then reads the run's folder.
			CoreProvisions.IsUnitTesting = true;
			var settings = (System.Configuration.ApplicationSettingsBase)map.GetType("VELVATEC.Roadsoft.Map.Properties.Settings")
				.GetProperty("Default", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
			object pluginsPath = settings["PluginsPath"];
			settings["PluginsPath"] = "PluginScanTest";
			try
			{
				// The constructor loads and starts every module; only its scan is run here.
				var manager = (PluginManager)FormatterServices.GetUninitializedObject(typeof(PluginManager));
				MethodInfo scan = typeof(PluginManager).GetMethod("GetModuleManagerPluginAssemblyNames", BindingFlags.Instance | BindingFlags.NonPublic);
				var found = (Dictionary<AssemblyName, List<Type>>)scan.Invoke(manager, new object[] { null });

				var bridge = found.Single(p => p.Key.Name == typeof(BridgeModuleManager).Assembly.GetName().Name);
				Assert.Contains(bridge.Value, t => t.FullName == typeof(BridgeModuleManager).FullName);
				Assert.DoesNotContain(found.Values.SelectMany(t => t), t => t.IsAbstract || t.IsInterface);
			}
			finally
			{
				settings["PluginsPath"] = pluginsPath;
				CoreProvisions.IsUnitTesting = false;
			}
		}
	}
}
