/*
 * Finds plugin assemblies in the configured plugins folder by scanning them in a temporary
 * application domain. It then loads them into the current domain and creates one instance of each
 * concrete module manager and entity-mirror provider type. Construction only discovers and
 * creates. InitializePlugins must follow with a view manager: it initializes providers and
 * managers, drops managers the current framework does not allow, wires master managers to their
 * slaves, and keeps a shared lookup table in step with the current view's map layers. Managers
 * live in a dictionary keyed by module type, and most operations fan out to every manager under
 * one key. Disposal happens directly or when the view manager is disposed, and it closes, unhooks
 * and disposes each manager.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Linq;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using DALRINOR.ExceptionHandling;

using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Common;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core.EntityMirroring;

using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Map
{
	/// <summary>
	/// LoadPlugins publishes this object through the static GenericModuleUtilities.PluginManager as
	/// its first step, so other code can reach it before InitializePlugins has run.
	/// </summary>
	public sealed class PluginManager : IPluginManager, System.IDisposable
	{
		/// <summary>
		/// LoadPlugins gives every known module type a key with an empty list. An empty list
		/// therefore means no plugin, while a missing key means InitializePlugins removed the type.
		/// </summary>
		private Dictionary<RoadsoftModuleType, List<IModuleManager>> _ModuleManagers;
		/// <summary>
		/// Provider instances are grouped by the plugin assembly that defines them; only assemblies
		/// with at least one concrete provider type get an entry.
		/// </summary>
		private Dictionary<AssemblyName, List<IEntityMirrorModuleProvider>> _EMModuleProviders;
		/// <summary>
		/// Set once at the end of LoadPlugins and null until then.
		/// </summary>
		private ReadOnlyCollection<PluginAssemblyModuleManagerInfo> _LoadedPluginsAssemblies;
		/// <summary>
		/// The LoadedPluginsInfo getter builds this lazily and never rebuilds it, so it reflects
		/// the managers present at first access.
		/// </summary>
		private LoadedPluginsInfoList _LoadedPluginInfoList;
		/// <summary>
		/// Null until InitializePlugins runs; InitializeModuleManager and
		/// InitializeMasterSlavePlugins pass it on to managers.
		/// </summary>
		private ViewManager _ViewManager;
		/// <summary>
		/// Remembered so the ListChanged handler can be detached from the previous view's layer
		/// list when the view changes.
		/// </summary>
		private View _CurrentView;
		[NonSerialized()]
		private bool _Disposed;
		[NonSerialized()]
		private bool _IsDisposing;
		/// <summary>
		/// Created on first disposal through Interlocked.CompareExchange, so concurrent Dispose
		/// calls share one lock object.
		/// </summary>
		[NonSerialized()]
		private object _DisposeLock;

		/// <summary>
		/// Collects version entries for each assembly found in the plugins folder next to the map
		/// assembly. The assemblies load into a temporary domain rooted at that folder, and the
		/// finally block unloads the domain even when loading throws.
		/// </summary>
		internal static List<VersionInfo> GetPluginAssemblyInfo()
		{
			List<VersionInfo> result = new List<VersionInfo>();

			
			string curLocation = System.IO.Path.GetDirectoryName(CoreUtils.VELVATECRoadsoftMapAssembly.Location);																				

			string directory = curLocation + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.PluginsPath;
			AppDomain pluginAppDomain = AppDomain.CreateDomain("RSPlugins_AppDomain", AppDomain.CurrentDomain.Evidence, directory,
															   String.Empty, false);

			try
			{
				List<AssemblyName> assemblyNames = GetPluginAssemblyNames(pluginAppDomain);

				foreach (AssemblyName assemblyName in assemblyNames)
				{
					Assembly assembly = pluginAppDomain.Load(assemblyName);
					result.AddRange(SimpleVersionProvider.GetAllAssemblyInfo(assembly));
				}
			}
			finally
			{
				AppDomain.Unload(pluginAppDomain);
			}

			// Entries are grouped by AssemblyFullName and the first of each group is kept. For
			// example, three entries sharing one full name collapse to a single entry in the
			// result.
			return result.GroupBy(item => item.AssemblyFullName).Select(groupedItem => groupedItem.First()).ToList();
		}

		/// <summary>
		/// Reads the assembly name of each *.dll in the domain's base directory and loads it there.
		/// A file that is not a valid assembly makes GetAssemblyName throw, and that exception
		/// propagates out of the method.
		/// </summary>
		private static List<AssemblyName> GetPluginAssemblyNames(AppDomain pluginAppDomain)
		{
			List<AssemblyName> assemblyNames = new List<AssemblyName>();
			// Directory.GetFiles without a search option matches top-level files only, so
			// assemblies in subfolders are not found.
			IEnumerable<string> dlls = Directory.GetFiles(pluginAppDomain.BaseDirectory, "*.dll");
			//Load the modules managers and menuProviders.
			foreach (string dll in dlls)
			{
				AssemblyName assemblyName = AssemblyName.GetAssemblyName(dll);
				Assembly assembly = null;

				assembly = pluginAppDomain.Load(assemblyName);

				if (assembly != null)
				{
					assemblyNames.Add(assemblyName);
				}
			}
			return assemblyNames;
		}

		/// <summary>
		/// Runs the same scan as the overload inside its own temporary domain, which is always
		/// unloaded. The names are produced in the calling domain by GetAssemblyName, so they
		/// remain usable after the unload.
		/// </summary>
		private static List<AssemblyName> GetPluginAssemblyNames()
		{
			List<AssemblyName> assemblyNames = null;

			string curLocation = System.IO.Path.GetDirectoryName(CoreUtils.VELVATECRoadsoftMapAssembly.Location);																				

			string directory = curLocation + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.PluginsPath;
			AppDomain pluginAppDomain = AppDomain.CreateDomain("RSPlugins_AppDomain", AppDomain.CurrentDomain.Evidence, directory,
															   String.Empty, false);
			try
			{
				assemblyNames = GetPluginAssemblyNames(pluginAppDomain);
			}
			finally
			{
				AppDomain.Unload(pluginAppDomain);
			}

			return assemblyNames;
		}

		public event ModuleFormOpenedEventHandler ModuleFormOpened;
		/// <summary>
		/// Forwards a manager's FormOpened to subscribers of this class, passing the originating
		/// manager as the sender.
		/// </summary>
		private void OnModuleFormOpened(IModuleManager moduleManager, ModuleFormOpenedEventArgs args)
		{
			if (ModuleFormOpened != null)
			{
				ModuleFormOpened(moduleManager, args);
			}
		}

		/// <summary>
		/// Only discovers and creates plugins; InitializePlugins must be called with a view manager
		/// before the managers are used.
		/// </summary>
		public PluginManager(bool isPowerUser)
		{
			LoadPlugins(isPowerUser);
		}

		private void moduleManager_FormOpened(IModuleManager moduleManager, ModuleFormOpenedEventArgs e)
		{
			OnModuleFormOpened(moduleManager, e);
		}

		/// <summary>
		/// InitializeModuleManager attaches this to each manager's Settings, so every property
		/// change saves the settings at once. Senders that are not IModuleSettings are ignored.
		/// </summary>
		private void inpc_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			IModuleSettings settings = sender as IModuleSettings;
			if (settings == null)
			{
				return;
			}
			settings.Save();
		}

		/// <summary>
		/// Ties this object's lifetime to the view manager: disposing the view manager disposes
		/// every plugin.
		/// </summary>
		private void _ViewManager_Disposed(object sender, EventArgs e)
		{
			Dispose();
		}

		internal ReadOnlyCollection<PluginAssemblyModuleManagerInfo> LoadedPluginAssemblies
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _LoadedPluginsAssemblies; }
		}

		/// <summary>
		/// The first access builds the list from the managers present at that moment. Later
		/// removals or additions do not update it.
		/// </summary>
		internal LoadedPluginsInfoList LoadedPluginsInfo
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (_LoadedPluginInfoList == null)
				{
					InitializeLoadedPluginInfo();
				}

				return _LoadedPluginInfoList;
			}
		}
		/// <summary>
		/// Keyed index into the collection of module managers.
		/// </summary>
		/// <param name="moduleType"></param>
		public IEnumerable<IModuleManager> this[RoadsoftModuleType moduleType]
		{
			get
			{
				if (_ModuleManagers.ContainsKey(moduleType))
				{
					return _ModuleManagers[moduleType];
				}
				// Returns null, not an empty sequence, for a module type that has no entry. After
				// InitializeModuleManager runs, this includes types that were removed as
				// Renteno-only.
				return null;
			}
		}

        /// <summary>
        /// Merges plugin menu items into the host menus. File and Options items go at the top with
        /// no separator, and Windows items start at index 1. Other types are appended after a
        /// separator when the target already has items. For example, a Tools collection with three
        /// items gets a separator at index 3 and the new items at 4 onward.
        /// </summary>
        internal void BootstrapPluginMenus(Dictionary<MenuType, ToolStripItemCollection> menuMapping)
        {
            Dictionary<MenuType, List<ToolStripItem>> menuItems = Utils.Plugins.GetMenus();

            foreach (MenuType mt in menuItems.Keys)
            {
                List<ToolStripItem> items = menuItems[mt];
                ToolStripItemCollection placeItems = null;
                int placeIndex = -1;
                if (!menuMapping.ContainsKey(mt))
                {
                    // Each menu type a plugin contributes must have a host collection; otherwise
                    // bootstrapping fails with MapException.
                    throw new MapException("No parent menu item found for menu type '" + mt.ToString() + "'");
                }
                else
                {
                    placeItems = menuMapping[mt];
                    if (placeItems.Count > 0 && mt != MenuType.File && mt != MenuType.Options)
                        placeItems.Add(new ToolStripSeparator());

                    placeIndex = placeItems.Count == 0 ? 0 : placeItems.Count;
                    if (mt == MenuType.File || mt == MenuType.Options)
                        placeIndex = 0;

                    // For a Windows menu that already has items, the separator added above ends up
                    // last after the inserts at index 1. The trailing-separator check below then
                    // removes it.
                    if (mt == MenuType.Windows)
                        placeIndex = 1;

                    foreach (ToolStripItem newItem in items)
                    {
                        placeItems.Insert(placeIndex++, newItem);
                        System.Diagnostics.Trace.WriteLine("insertIndex=" + placeIndex.ToString() + " : " +
                            newItem.Text);

                    }
                    // A separator left as the last entry is removed so the menu does not end in a
                    // divider.
                    if (placeItems.Count > 0 &&
                        (placeItems[placeItems.Count - 1].GetType() == typeof(ToolStripSeparator)))
                    {
                        placeItems.RemoveAt(placeItems.Count - 1);
                    }

                }
            }
        }

		/// <summary>
		/// Exceptions from one manager are traced and swallowed so the remaining managers still
		/// close.
		/// </summary>
		internal void CloseAllModules()
		{
			if (_ModuleManagers != null)
			{
				foreach (RoadsoftModuleType moduleType in _ModuleManagers.Keys)
				{
					foreach (IModuleManager manager in _ModuleManagers[moduleType])
					{
						try
						{
							manager.Close();
						}
						catch (Exception ex)
						{
							System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") closing the '" +
								manager.Name + "' module manager: " + ex.ToHumanReadableString(), typeof(PluginManager).Name);
						}
					}
				}
			}
		}
		/// <summary>
		/// Unlike CloseAllModules, an exception from one manager propagates, and the rest of that
		/// type's managers are not closed.
		/// </summary>
		internal void CloseModule(RoadsoftModuleType module)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return;
			}

			foreach (IModuleManager manager in _ModuleManagers[module])
			{
				manager.Close();
			}
		}

	    /// <summary>
	    /// The slave gets its info-specific initialization first. It then gets the common
	    /// initialization every manager receives, which hooks settings saving and FormOpened
	    /// forwarding.
	    /// </summary>
	    private ISlaveModuleManager InitializeSlaveModuleManager(ISlaveModuleManager module, ISlaveModuleInfo info)
	    {
	        module.Initialize(_ViewManager, info);
	        InitializeModuleManager(module);
	        return module;
	    }

        /// <summary>
        /// Maps the layer to its module type and returns that type's first manager, cast to
        /// EntityMirrorRoadsoftModuleManager. A layer that is not an entity-mirror layer raises
        /// ArgumentException.
        /// </summary>
        private EntityMirrorRoadsoftModuleManager GetEntityMirrorModuleManager(RoadsoftLayerType layerType)
        {
            if (layerType.IsEntityMirrorModule)
            {
                return (EntityMirrorRoadsoftModuleManager)this[SharedUtils.GetModuleForLayer(layerType)].First();
            }

            throw new ArgumentException(layerType.Name + " is not an Entity Mirror layer");
        }

	    /// <summary>
	    /// Returns the DBSet of the layer's entity-mirror manager, with the same preconditions as
	    /// GetEntityMirrorModuleManager.
	    /// </summary>
	    public IRoadsoftShapeDBSet GetShapeDBSet(RoadsoftLayerType layerType)
	    {
	        return GetEntityMirrorModuleManager(layerType).DBSet;
	    }

        /// <summary>
        /// Requires _ViewManager to be set, since manager.Initialize receives it. A manager whose
        /// Settings is non-null but does not implement INotifyPropertyChanged raises
        /// ModuleException, after Initialize has already run on it.
        /// </summary>
        public IModuleManager InitializeModuleManager(IModuleManager manager)
		{
			Type type = manager.GetType();
			System.Diagnostics.Trace.WriteLine("Initializing Plugin: " + type.FullName, GetType().Name);

			//Initialize module manager instance
			manager.Initialize(_ViewManager);

			if (manager.Settings != null)
			{
				System.ComponentModel.INotifyPropertyChanged notifyPropertyChanged = (manager.Settings as System.ComponentModel.INotifyPropertyChanged);
			    if (notifyPropertyChanged == null)
			    {
			        throw new ModuleException(type.Name + "'s Settings doesn't implement INotifyPropertyChanged");
			    }

			    notifyPropertyChanged.PropertyChanged += inpc_PropertyChanged;
			}

			//Hook onto the FormOpened event to be able to delegate it through the entire Form container collection (ie Main Form, sub forms, plugin forms)
			manager.FormOpened += moduleManager_FormOpened;
			return manager;
		}

		/// <summary>
		/// Flattens every manager list that holds at least one IMasterModuleManager into one list,
		/// casting each element of such a list.
		/// </summary>
		internal IEnumerable<IMasterModuleManager> GetMasterModuleManagers()
		{
			List<IMasterModuleManager> tmp = new List<IMasterModuleManager>();
            _ModuleManagers.Values.Where(list => list.Any(module => module is IMasterModuleManager)).ToList()
				.ForEach(list => tmp.AddRange((IEnumerable<IMasterModuleManager>)list.Cast<IMasterModuleManager>()));
			return tmp;
		}

		/// <summary>
		/// Gathers menu items from each manager whose module is layer-independent or whose layer is
		/// in the current view, merges them per menu type, and then orders some menu types. A
		/// failure while reading a manager's menus is rethrown as ModuleException naming that
		/// manager.
		/// </summary>
		private Dictionary<MenuType, List<ToolStripItem>> GetMenus()
		{
			Dictionary<MenuType, List<ToolStripItem>> menus = new Dictionary<MenuType, List<ToolStripItem>>(); //return value

			foreach (RoadsoftModuleType moduleType in _ModuleManagers.Keys)
			{
				List<IModuleManager> managers = _ModuleManagers[moduleType];
				foreach (IModuleManager manager in managers)
				{
					try
					{
                        // LayerID -1 and the Unknown, Photolog and Generic layers always qualify.
                        // Any other manager contributes menus only when the current view contains
                        // the module's layer.
                        if ((manager.ModuleType.LayerID == -1) ||
                            (manager.ModuleType.LayerID == RoadsoftLayerType.Unknown.ID) ||
                            (manager.ModuleType.LayerID == RoadsoftLayerType.Photolog.ID) ||
                            (manager.ModuleType.LayerID == RoadsoftLayerType.Generic.ID) ||
                            (_ViewManager.CurrentView.MapLayers[SharedUtils.GetLayerForModule(manager.ModuleType)] != null))
                        {
                            // The manager must derive from ModuleManagerBase; otherwise the cast
                            // throws and is rewrapped below.
                            Dictionary<MenuType, List<ToolStripItem>> mgrMenus = ((ModuleManagerBase)manager).GetMenus();
                            foreach (MenuType menuType in mgrMenus.Keys)
                            {
                                if (!menus.ContainsKey(menuType))
                                {
                                    menus.Add(menuType, new List<ToolStripItem>());
                                }

                                List<ToolStripItem> menuList = mgrMenus[menuType];
                                foreach (ToolStripItem item in menuList)
                                {
                                    menus[menuType].Add(item);
                                }
                            }
                        }
					}
					catch (Exception exc)
					{
						throw new ModuleException("Failed getting menus from the '" + manager.Name + "' plugin.", exc, manager);
					}
				}
			}

			//Order Third Party
			if (menus.ContainsKey(MenuType.ThirdParty))
			{
				// ThirdParty, Bridges and Tools items are sorted alphabetically by Text, so the
				// order in which plugins were found does not matter.
				menus[MenuType.ThirdParty] = menus[MenuType.ThirdParty].OrderBy(item => item.Text).ToList();
			}

			//Order Inventory
			if (menus.ContainsKey(MenuType.AssetManagement))
			{
				// AssetManagement keeps its leading block up to the first separator in place and
				// sorts only the rest.
				menus[MenuType.AssetManagement] = OrderAssetManagementMenu(menus[MenuType.AssetManagement]).ToList();
			}

			//Order Bridges
			if (menus.ContainsKey(MenuType.Bridges))
			{
				menus[MenuType.Bridges] = menus[MenuType.Bridges].OrderBy(item => item.Text).ToList();
			}

			//Order Tools
			if (menus.ContainsKey(MenuType.Tools))
			{
				menus[MenuType.Tools] = menus[MenuType.Tools].OrderBy(item => item.Text).ToList();
			}

			return menus;
		}

		/// <summary>
		/// Items up to and including the first separator keep their order, and the remainder is
		/// sorted by Text. For example, [B, A, separator, D, C] becomes [B, A, separator, C, D].
		/// With no separator, FindIndex returns -1, GetRange(0, 0) is empty and every item is
		/// sorted.
		/// </summary>
		private IEnumerable<ToolStripItem> OrderAssetManagementMenu(List<ToolStripItem> menuItems)
		{
			int lastDataInterfaceSepIndex = menuItems.FindIndex(menuItem => menuItem.GetType() == typeof(ToolStripSeparator));
			IEnumerable<ToolStripItem> editFormItems = menuItems.GetRange(0, lastDataInterfaceSepIndex + 1);
			IEnumerable<ToolStripItem> editorItems = menuItems.Skip(lastDataInterfaceSepIndex + 1);
			return editFormItems.Concat(editorItems.OrderBy(menuItem => menuItem.Text));
		}


		/// <summary>
		/// Iterates through the plugin assemblies and collects the module manager types
		/// and the entity mirror module provider types they contain.
		/// </summary>
		private Dictionary<AssemblyName, List<Type>> GetModuleManagerPluginAssemblyNames(out Dictionary<AssemblyName, List<Type>> assemblyEMModuleProviders)
		{
			// An assembly appears as a key only if it defines at least one concrete IModuleManager
			// type. The out dictionary follows the same rule for provider types.
			Dictionary<AssemblyName, List<Type>> assemblies = new Dictionary<AssemblyName, List<Type>>();
			assemblyEMModuleProviders = new Dictionary<AssemblyName, List<Type>>();
			Type typeEMModuleProvider = typeof(DALRINOR.Roadsoft.Shared.PCL.IEntityMirrorModuleProvider);
            Type typeModuleManager = typeof(IModuleManager);

            var curLocation = System.IO.Path.GetDirectoryName(CoreUtils.VELVATECRoadsoftMapAssembly.Location);																				

            string directory = curLocation + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.PluginsPath;
            // Under unit testing the plugins folder is resolved from the current domain's
            // ApplicationBase instead of the map assembly's folder.
            if (CoreProvisions.IsUnitTesting)
            {
                string exeLoc = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                directory = exeLoc + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.PluginsPath;
            }

			AppDomain curAppDomain = System.Threading.Thread.GetDomain();

			// Types are inspected in a separate domain whose ApplicationBase is the plugins
			// folder, so references resolve from there. The finally block unloads it.
			AppDomain pluginAppDomain = AppDomain.CreateDomain("RSPlugins_AppDomain",
				new System.Security.Policy.Evidence(AppDomain.CurrentDomain.Evidence), new AppDomainSetup { ApplicationBase = directory });

			//Hold the assemblyname as a string to prevent casting issues.
			string asmName = String.Empty;
			try
			{
				List<AssemblyName> assemblyNames = GetPluginAssemblyNames(pluginAppDomain);

				foreach (AssemblyName assemblyName in assemblyNames)
				{
					// Tracks the assembly being processed so the outer handler can name it in its
					// message.
					asmName = assemblyName.Name;
					Assembly assembly = pluginAppDomain.Load(assemblyName);
					Type[] types;
					try
					{
						types = assembly.GetTypes(); //Look for all Module Manager implementations based on "IModuleManager"
					}
					catch (Exception ex)
					{
						// A ReflectionTypeLoadException is rethrown as a plain Exception. Its
						// message names the assembly and adds one line per loader exception
						// message.
						if (ex is ReflectionTypeLoadException)
						{
							ReflectionTypeLoadException reflectionEx = (ReflectionTypeLoadException)ex;
							string newExMsg = String.Format("Error getting types from assembly {0}{1}.", assembly, Environment.NewLine);
							foreach (Exception innerEx in reflectionEx.LoaderExceptions)
							{
								newExMsg = newExMsg + Environment.NewLine + innerEx.Message;
							}
							throw new Exception(newExMsg, ex);
						}
						else
							throw;
					}

					foreach (Type type in types)
					{
						// A type that implements both IModuleManager and the provider interface is
						// registered only as a module manager, because the provider check is an
						// else-if.
						if (typeModuleManager.IsAssignableFrom(type)) //This determines that it is an IModuleManager of some sort and not a helper or util type;
						{
							// Interfaces, abstract classes and structs are skipped, so only
							// concrete classes reach Activator.CreateInstance in LoadPlugins.
							if (!(type.IsInterface ||
								  type.IsAbstract ||
								  type.IsValueType))
							{
								if (!assemblies.ContainsKey(assemblyName))
								{
									assemblies.Add(assemblyName, new List<Type>());
								}
								assemblies[assemblyName].Add(type);
							}
						}
						else if (typeEMModuleProvider.IsAssignableFrom(type))
						{
							if (!(type.IsInterface ||
								  type.IsAbstract ||
								  type.IsValueType))
							{
								if (!assemblyEMModuleProviders.ContainsKey(assemblyName))
								{
									assemblyEMModuleProviders.Add(assemblyName, new List<Type>());
								}

								assemblyEMModuleProviders[assemblyName].Add(type);
							}
						}
					}
				}
			}
			catch (ReflectionTypeLoadException typeEx)
			{
				// Builds a message naming the current assembly and appends each loader exception's
				// message.
				string exMsg = "Exception loading plugin: " + asmName;
				string innerExMsg = String.Empty;
				foreach (Exception ex in typeEx.LoaderExceptions)
				{
					exMsg += Environment.NewLine + ex.Message.ToString();
				}
				throw new CoreException(exMsg, typeEx);
			}
			finally
			{
				// A failure to unload is traced and swallowed so it does not replace the result or
				// an exception already in flight.
				try
				{
					AppDomain.Unload(pluginAppDomain);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
						") Unloading pluginAppDomain: " + ex.ToHumanReadableString(), GetType().Name);
				}
			}

			return assemblies;
		}

		/// <summary>
		/// Adds one entry, flagged true, for each known module type that has at least one manager
		/// when this runs. Types without managers are left out.
		/// </summary>
		private void InitializeLoadedPluginInfo()
		{
			_LoadedPluginInfoList = new LoadedPluginsInfoList();

			foreach (RoadsoftModuleType roadsoftModuleType in RoadsoftModuleType.Modules)
			{
				if (PluginExistsForModule(roadsoftModuleType))
				{
					LoadedPluginInfo loadedPluginInfo = new LoadedPluginInfo(roadsoftModuleType, true);
					_LoadedPluginInfoList.Add(loadedPluginInfo);
				}
			}
		}
		/// <summary>
		/// Creates one slave manager per slave info the master reports, all of the single type the
		/// master names. Each slave is filed in the registry under its own module type, initialized
		/// with the view manager and its info, and then registered with the master.
		/// </summary>
		private void InitializeMasterSlavePlugins(IMasterModuleManager masterModuleManager)
		{
		    if (masterModuleManager == null)
		    {
		        throw new ArgumentNullException("masterModuleManager","Parameter 'masterModuleManager' can not be null.");
		    }
            if (_ViewManager == null)
            {
                throw new InvalidOperationException("_ViewManager has not yet been specified.");
            }
			Type slaveModuleManagerType = masterModuleManager.GetSlaveModuleManagerType();
			IEnumerable<ISlaveModuleInfo> slaveModules = masterModuleManager.GetSlaveModuleInfos();
			foreach (ISlaveModuleInfo module in slaveModules)
			{
				ISlaveModuleManager slaveModule = (ISlaveModuleManager)InstanceModuleManager(slaveModuleManagerType);
			    InitializeSlaveModuleManager(slaveModule, module);
				masterModuleManager.RegisterSlaveModule(slaveModule, module);
			}
		}

        /// <summary>
        /// Must run after construction and before the managers are used. It attaches to the view
        /// manager, initializes the providers and managers, drops Renteno-only managers, and then
        /// sets up the slaves.
        /// </summary>
        internal void InitializePlugins(ViewManager viewManager)
        {
            if (viewManager == null)
            {
                throw new ArgumentNullException("viewManager");
            }
            // The view manager is stored before any manager is initialized, because
            // InitializeModuleManager and the slave setup pass it on.
            _ViewManager = viewManager;
            _ViewManager.Disposed += _ViewManager_Disposed;
            // Tracking view changes lets the CurrentView setter move the layer-list subscription
            // and rebuild lookups for the new view.
            _ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
            _CurrentView = _ViewManager.CurrentView;

            // The value is the negation of CurrentFrameworkIsRenteno. A manager is dropped only
            // when it is RentenoOnly and this flag is true, and only if neither the Crash nor the
            // Bridge exception below keeps it.
            bool isRenteno = !Utils.ViewManager.CurrentFrameworkIsRenteno;
            List<RoadsoftModuleType> removeList = new List<RoadsoftModuleType>();
            List<IModuleManager> removeListNone = new List<IModuleManager>();

            EnhancedLookupTableEditForm.LookupManagerDictionary = new Dictionary<RoadsoftModuleType, ILookupManager>();

            EntityMirrorMapLayerList emLayers = new EntityMirrorMapLayerList(viewManager.CurrentView.MapLayers.OfType<IEntityMirrorMapLayer>());
            // Entity-mirror providers are initialized before any module manager.
            foreach (KeyValuePair<AssemblyName, List<IEntityMirrorModuleProvider>> item in _EMModuleProviders)
            {
                foreach (IEntityMirrorModuleProvider provider in item.Value)
                {
                    provider.Initialize(viewManager, SharedDAL.OM.ConnectionProvider, CoreUtils.ReleaseVersion);
                }
            }

            // The keys are copied with ToList, and the removals themselves wait until after this
            // loop so the dictionary is not changed during enumeration.
            foreach (RoadsoftModuleType moduleType in _ModuleManagers.Keys.ToList())
            {
                List<IModuleManager> managers = _ModuleManagers[moduleType];
                foreach (IModuleManager manager in managers)
                {
                    if (manager.RentenoOnly && isRenteno)
                    {
                        // Worked case: a RentenoOnly Crash manager with the flag set is kept when
                        // CrashModuleEnabled is true, because the first clause becomes false. When
                        // CrashModuleEnabled is false both clauses are true and the manager is
                        // dropped. Bridge behaves the same way with BridgeModuleEnabled.
                        if ((!(moduleType == RoadsoftModuleType.Crash && isRenteno) ||
                            !Utils.ViewManager.CurrentFrameworkVersionInfo.CrashModuleEnabled) &&
                            (!(moduleType == RoadsoftModuleType.Bridge && isRenteno) ||
                            !Utils.ViewManager.CurrentFrameworkVersionInfo.BridgeModuleEnabled))
                        {
                            // Dropped managers are skipped before initialization, so they get no
                            // settings hook, no FormOpened forwarding and no lookup entry.
                            removeListNone.Add(manager);
                            removeList.Add(moduleType);
                            continue;
                        }
                    }
                    InitializeModuleManager(manager);

                    if (manager.Lookups != null)
                    {
                        if (_ViewManager.CurrentView.MapLayers[SharedUtils.GetLayerForModule(manager.ModuleType)] != null)
                        {
                            EnhancedLookupTableEditForm.LookupManagerDictionary.Add(manager.ModuleType, manager.Lookups);
                        }
                    }
                }
            }

            // Removing a type drops its whole entry, so the indexer returns null and
            // PluginExistsForModule returns false for it. The None entry is never removed; only
            // the dropped managers are taken out of its list below.
            foreach (RoadsoftModuleType removeMod in removeList)
            {
                if (removeMod != RoadsoftModuleType.None)
                {
                    _ModuleManagers.Remove(removeMod);
                }
            }
            // List.Remove on the None list does nothing for a manager filed under another type, so
            // only managers actually in that list are affected.
            foreach (IModuleManager removeMgr in removeListNone)
            {
                List<IModuleManager> list = _ModuleManagers[RoadsoftModuleType.None];
                list.Remove(removeMgr);
            }

            //The master module manager must already be initialized before initializing the slave modules as 
            //it opens the slave module in the OpenForm method.
            foreach (IMasterModuleManager masterModuleManager in GetMasterModuleManagers())
            {
                InitializeMasterSlavePlugins(masterModuleManager);
            }

            // Subscribes to the initial view's layer list here; later views are handled by the
            // CurrentView setter. BuildLookupList then replaces the dictionary filled in the loop
            // above with one built by the same rule.
            _ViewManager.CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
            BuildLookupList(_ViewManager.CurrentView);
        }

        /// <summary>
        /// The setter detaches the layer-list handler from the old view, then rebuilds lookups for
        /// the new view and attaches to it. A null view leaves nothing subscribed.
        /// </summary>
        private View CurrentView
        {
            get
            {
                return _CurrentView;
            }
            set
            {
                if (_CurrentView != null)
                {
                    _CurrentView.MapLayers.ListChanged -= MapLayers_ListChanged;
                }

                _CurrentView = value;

                if (_CurrentView != null)
                {
                    BuildLookupList(_CurrentView);
                    _CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
                }
            }
        }

        /// <summary>
        /// Replaces the shared static lookup dictionary. It adds one entry per manager that has
        /// Lookups and whose module's layer is in the given view. Two such managers of one module
        /// type would make Dictionary.Add throw, so each type may supply at most one.
        /// </summary>
        private void BuildLookupList(View currentView)
        {
            EnhancedLookupTableEditForm.LookupManagerDictionary = new Dictionary<RoadsoftModuleType, ILookupManager>();
            foreach (RoadsoftModuleType moduleType in _ModuleManagers.Keys.ToList())
            {
                List<IModuleManager> managers = _ModuleManagers[moduleType];
                foreach (IModuleManager manager in managers)
                {
                    if (manager.Lookups != null)
                    {
                        if (currentView.MapLayers[SharedUtils.GetLayerForModule(manager.ModuleType)] != null)
                        {
                            EnhancedLookupTableEditForm.LookupManagerDictionary.Add(manager.ModuleType, manager.Lookups);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Only additions and removals of layers rebuild the lookups; other change kinds, such as
        /// item changes or resets, are ignored. The rebuild uses the view manager's current view,
        /// not the sender.
        /// </summary>
        private void MapLayers_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded || e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted)
            {
                BuildLookupList(_ViewManager.CurrentView);
            }
        }

        /// <summary>
        /// Assigning through the property ensures the old view is unhooked before the new one is
        /// hooked.
        /// </summary>
        private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            CurrentView = _ViewManager.CurrentView;
        }

        /// <summary>
        /// This is where the plugin loader instantiates a ModuleManager from the assembly type.
        /// </summary>
        private IModuleManager InstanceModuleManager(Type type)
        {
            IModuleManager modMgr = (IModuleManager)Activator.CreateInstance(type);
            RoadsoftModuleType pluginType = modMgr.ImplementsModule();
            try
            {
                _ModuleManagers[pluginType].Add(modMgr);
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException(pluginType.Name, ex);
            }
            return modMgr;
        }

        /// <summary>
        /// Returns true as soon as any manager of the type reports open. An unknown type or an
        /// empty list gives false.
        /// </summary>
        internal bool IsModuleOpen(RoadsoftModuleType module)
        {
            if (!_ModuleManagers.ContainsKey(module))
            {
                return false;
            }
            bool openState = false;
            foreach (IModuleManager mm in _ModuleManagers[module])
            {
                openState = mm.IsModuleOpen();
                if (openState == true)
                {
                    break;
                }
            }
            return openState;
        }

        /// <summary>
        /// Runs inside the constructor. The registry is pre-filled before any manager is created,
        /// because InstanceModuleManager only adds to existing lists. Slave types are only
        /// collected here; InitializeMasterSlavePlugins creates them later from the master's slave
        /// infos.
        /// </summary>
        private void LoadPlugins(bool isPowerUser)
		{
            GenericModuleUtilities.PluginManager = this;
            
            Dictionary<AssemblyName, List<Type>> emModuleProviders = new Dictionary<AssemblyName, List<Type>>();
            var pluginAssemblies = GetModuleManagerPluginAssemblyNames(out emModuleProviders); //List of all candidate dlls

            _EMModuleProviders = new Dictionary<AssemblyName, List<IEntityMirrorModuleProvider>>();
			_ModuleManagers = new Dictionary<RoadsoftModuleType, List<IModuleManager>>();

			RoadsoftModuleType[] allRoadSoftModules = RoadsoftModuleType.Modules.ToArray();
			// Types with ID zero or below are added first, then those above zero, so every known
			// type gets an empty list.
			foreach (RoadsoftModuleType roadSoftModule in allRoadSoftModules.Where(mt => mt.ID <= 0))
			{
				_ModuleManagers.Add(roadSoftModule, new List<IModuleManager>());
			}
			foreach (RoadsoftModuleType roadSoftModule in allRoadSoftModules.Where(mt => mt.ID > 0).ToArray())
			{
				_ModuleManagers.Add(roadSoftModule, new List<IModuleManager>());
			}

            List<PluginAssemblyModuleManagerInfo> pluginAssemblyModuleManagerInfoList = new List<PluginAssemblyModuleManagerInfo>();
            List<Type> typeSlaveModules = new List<Type>();

            Type typeISlaveModuleManager = typeof(ISlaveModuleManager);

            foreach (AssemblyName assemblyName in pluginAssemblies.Keys) //For each dll in the plugins directory
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Looking for plugins in: {0}\t{1}{0}\t{2}", Environment.NewLine, assemblyName.FullName, assemblyName.CodeBase), GetType().Name);
                PluginAssemblyModuleManagerInfo pluginAssemblyModuleManagerInfo = new PluginAssemblyModuleManagerInfo(assemblyName, pluginAssemblies[assemblyName]);
                pluginAssemblyModuleManagerInfoList.Add(pluginAssemblyModuleManagerInfo);

                // The scan domain has been unloaded by now, so each plugin assembly is loaded
                // again into the current domain before its types are instantiated.
                Assembly assembly = AppDomain.CurrentDomain.Load(assemblyName);
                foreach (Type type in pluginAssemblies[assemblyName])
                {
                    System.Diagnostics.Trace.WriteLine("\t\t\t*" + type.FullName, GetType().Name);
                    // Slave types are kept for validation and later creation. A type named
                    // GenericMasterModuleManager is not instantiated here.
                    if (typeISlaveModuleManager.IsAssignableFrom(type))
                    {
                        typeSlaveModules.Add(type);
                    }
                    else if (type.Name != "GenericMasterModuleManager")
                    {
                        InstanceModuleManager(type);
                    }
                }

            }

            //Add the internal-only ModuleManagers
            MapAnnotationModuleManager mapAnnotationModuleManager = new MapAnnotationModuleManager();
            // MapAnnotation does not come from a plugin; its manager is added directly so that
            // type always has one.
            _ModuleManagers[RoadsoftModuleType.MapAnnotation].Add(mapAnnotationModuleManager);

            //Em plugins
            foreach (var item in emModuleProviders)
            {
                foreach (var provType in item.Value)
                {
                    // Each provider type is created once with its parameterless constructor and
                    // grouped under its defining assembly.
                    IEntityMirrorModuleProvider emMod = (IEntityMirrorModuleProvider)Activator.CreateInstance(provType);

                    List<IEntityMirrorModuleProvider> asmProviders;

                    if(!_EMModuleProviders.TryGetValue(item.Key, out asmProviders))
                    {
                        asmProviders = new List<IEntityMirrorModuleProvider>();
                        _EMModuleProviders.Add(item.Key, asmProviders);
                    }

                    asmProviders.Add(emMod);
                }

            }

            // Loading fails if a master type has more than one manager, or if its slave manager
            // type is not among the collected plugin types.
            ValidateMasterSlavePlugin(RoadsoftModuleType.GenericMaster, typeSlaveModules);
            ValidateMasterSlavePlugin(RoadsoftModuleType.PhotologMaster, typeSlaveModules);

            // Published only after validation passes, so it stays null if loading throws.
            _LoadedPluginsAssemblies = new ReadOnlyCollection<PluginAssemblyModuleManagerInfo>(pluginAssemblyModuleManagerInfoList);
		}

		/// <summary>
		/// True when any manager of the type supports the data interface; unknown types give false.
		/// </summary>
		internal bool ModuleSupportsDataInterface(RoadsoftModuleType module)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return false;
			}

			foreach (IModuleManager manager in _ModuleManagers[module])
			{
				if (manager.SupportsDataInterface)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Follows the same rule as ModuleSupportsDataInterface, applied to multi-edit support.
		/// </summary>
		internal bool ModuleSupportsMultiEdit(RoadsoftModuleType module)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return false;
			}

			foreach (IModuleManager manager in _ModuleManagers[module])
			{
				if (manager.SupportsMultiEdit)
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Passes the same parameter array to every manager of every type. An exception from one
		/// manager stops the loop for the rest.
		/// </summary>
		public void ProcessPostImport(object[] parms)
		{
			foreach (RoadsoftModuleType moduleType in _ModuleManagers.Keys)
			{
				List<IModuleManager> managers = _ModuleManagers[moduleType];
				foreach (IModuleManager manager in managers)
				{
					manager.ProcessPostImport(parms);
				}
			}
		}

		/// <summary>
		/// A type counts as having a plugin only when its key exists and its list is non-empty,
		/// since pre-filled types start with empty lists.
		/// </summary>
		internal bool PluginExistsForModule(RoadsoftModuleType module)
		{
			return _ModuleManagers.ContainsKey(module) && _ModuleManagers[module].Count > 0;
		}

		/// <summary>
		/// Every manager of the type receives the same ModuleInfo; unknown types are ignored.
		/// </summary>
		internal void SetModuleInfo(RoadsoftModuleType module, ModuleInfo info)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return;
			}

			foreach (IModuleManager manager in _ModuleManagers[module])
			{
				manager.SetCurrentModuleInfo(info);
			}
		}

		internal void ShowFind(RoadsoftModuleType module)
		{
			return;
		}

		/// <summary>
		/// Calls Find on every manager of the type. The args parameter is not used, and the None
		/// type is excluded even when it has managers.
		/// </summary>
		internal void ShowFind(RoadsoftModuleType module, object args)
		{

			if (!_ModuleManagers.ContainsKey(module))
			{
				return;
			}

			if (module == RoadsoftModuleType.None)
			{
				return;
			}

			foreach (IModuleManager manager in _ModuleManagers[module])
			{
				manager.Find();
			}
		}

		public void ShowModule(RoadsoftModuleType module)
		{
			ShowModule(module, null);
		}

		/// <summary>
		/// Null args selects the parameterless Show; otherwise every manager gets Show(args).
		/// </summary>
		public void ShowModule(RoadsoftModuleType module, object args)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return;
			}

            List<IModuleManager> mgrs = _ModuleManagers[module];
			foreach (IModuleManager manager in mgrs)
			{
				if (args == null)
				{
					manager.Show();
				}
				else
				{
					manager.Show(args);
				}

			}
		}

        /// <summary>
        /// Returns null for an unknown type. First throws InvalidOperationException when the type
        /// exists with an empty list, so check PluginExistsForModule before calling.
        /// </summary>
        public IModuleManager GetModule(RoadsoftModuleType module)
        {
            if (!_ModuleManagers.ContainsKey(module))
            {
                return null;
            }

            List<IModuleManager> mgrs = _ModuleManagers[module];
            return mgrs.First();
        }

		/// <summary>
		/// Opens the data interface on every manager of the type; unknown types are ignored.
		/// </summary>
		internal void ShowDataInterface(RoadsoftModuleType module)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return;
			}

			foreach (IModuleManager manager in _ModuleManagers[module])
			{
				manager.ShowDataInterface();
			}
		}

		/// <summary>
		/// The module type only gates the call: an unknown type returns early. Otherwise the
		/// view-all action runs on a newly created MapAnnotationModuleManager.
		/// </summary>
		internal void ShowMapAnnotations(RoadsoftModuleType module)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return;
			}

			MapAnnotationModuleManager mapAnnotationModuleManager = new MapAnnotationModuleManager();
			mapAnnotationModuleManager.ViewAllMapAnnotations_ClickMM();
		}

		/// <summary>
		/// Starts multi-edit on every manager of the type; unknown types are ignored.
		/// </summary>
		internal void ShowMultiEdit(RoadsoftModuleType module)
		{
			if (!_ModuleManagers.ContainsKey(module))
			{
				return;
			}

			foreach (IModuleManager manager in _ModuleManagers[module])
			{
				manager.MultiEdit();
			}
		}

		/// <summary>
		/// Indexes the registry directly, so masterModule must be a pre-filled type. At most one
		/// master manager is allowed. When one exists, the slave type it names must be among the
		/// collected slave types, or InvalidOperationException is thrown.
		/// </summary>
		private void ValidateMasterSlavePlugin(RoadsoftModuleType masterModule, IList<Type> slaveTypes)
		{
			if (_ModuleManagers[masterModule].Count > 1)
			{
				throw new InvalidOperationException("More than one " + masterModule.Description + " found.");
			}

			if (_ModuleManagers[masterModule].Count != 0)
			{
				IMasterModuleManager masterModuleManager = (IMasterModuleManager)_ModuleManagers[masterModule][0];
				Type slaveModuleManagerType = masterModuleManager.GetSlaveModuleManagerType();
				if (!slaveTypes.Contains(slaveModuleManagerType))
				{
					throw new InvalidOperationException(string.Format("Slave Module Manager type \"{0}\" was not found for Master Module type \"{1}\"", slaveModuleManagerType.Name, masterModule.Description));
				}
			}
		}

		#region IDisposable Pattern

		[field: NonSerialized()]
		public event EventHandler Disposed;
		[field: NonSerialized()]
		public event EventHandler Disposing;

		[System.ComponentModel.Browsable(false)]
		public bool IsDisposed
		{
			get { return this._Disposed; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsDisposing
		{
			get { return this._IsDisposing; }
		}

		/// <summary>
		/// Releases all resources used by the plugin manager and its module managers.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The explicit implementation forwards to the public Dispose, so both paths share the same
		/// guard and finalizer suppression.
		/// </summary>
		void System.IDisposable.Dispose()
		{
			this.Dispose();
		}

		/// <summary>
		/// Only the disposing path does work; a false argument returns without action. The
		/// _Disposed check returns early on calls made after disposal has completed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (Equals(_Disposed, true))
				{
					return;
				}

				// Installs a lock object only if none exists yet, so every thread locks the same
				// instance.
				System.Threading.Interlocked.CompareExchange(ref _DisposeLock, new object(), null);

				lock (_DisposeLock)
				{
					this._IsDisposing = true;

					// Disposing is raised before any manager is closed, and Disposed is raised
					// only after _Disposed is set.
					OnDisposing();

					if (_ModuleManagers != null)
					{
						foreach (RoadsoftModuleType moduleType in _ModuleManagers.Keys)
						{
							List<IModuleManager> managers = _ModuleManagers[moduleType];
							foreach (IModuleManager manager in managers)
							{
								// Each step below has its own try block. A failure in closing,
								// unhooking or disposing one manager is traced, and the remaining
								// steps and managers still run.
								try
								{
									manager.Close();
								}
								catch (Exception ex)
								{
									System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") closing the '" + manager.Name + "' module manager: " + ex.ToHumanReadableString(), GetType().Name);
								}

								try
								{
									var notifyPropertyChanged = (manager.Settings as System.ComponentModel.INotifyPropertyChanged);
									if (notifyPropertyChanged != null)
									{
										notifyPropertyChanged.PropertyChanged -= inpc_PropertyChanged;
									}
								}
								catch (Exception ex)
								{
									System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") disconnecting INotifyPropertyChanged from module manager's settings: " + ex.ToHumanReadableString(), GetType().Name);
								}

								try
								{
									manager.FormOpened -= moduleManager_FormOpened;
								}
								catch (Exception ex)
								{
									System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") disconnecting FormOpened event handler from the '" + manager.GetType().Name + "' module manager: " + ex.ToHumanReadableString(), GetType().Name);
								}

								// A manager that does not implement IDisposable makes this cast
								// throw InvalidCastException, which is traced like the other
								// failures.
								try
								{
									((System.IDisposable)manager).Dispose();
								}
								catch (Exception ex)
								{
									System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") disposing of the '" + manager.Name + "' module manager: " + ex.ToHumanReadableString(), GetType().Name);
								}
							}
						    foreach (var emModuleProviders in _EMModuleProviders)
						    {
						        foreach (var emModuleProvider in emModuleProviders.Value )
						        {
                                    ((System.IDisposable)emModuleProvider).Dispose();
						        }
						    }
						}
					}

					_Disposed = true;
					_IsDisposing = false;

					OnDisposed();
				}
			}
		}

		/// <summary>
		/// Raised when the object has been disposed.
		/// </summary>
		private void OnDisposed()
		{
			if (Disposed != null)
				Disposed(this, EventArgs.Empty);
		}

		private void OnDisposing()
		{
			if (Disposing != null)
				Disposing(this, EventArgs.Empty);
		}

		#endregion

        /// <summary>
        /// Adds a manager under a type and creates the list when the type has no key. Unlike
        /// InstanceModuleManager, it also accepts types that were removed during InitializePlugins.
        /// It does not call InitializeModuleManager, so the caller must initialize the manager if
        /// needed.
        /// </summary>
        public void AddModuleManager(RoadsoftModuleType moduleType, IModuleManager moduleManager)
        {
            List<IModuleManager> modMgrList;

            if(!_ModuleManagers.TryGetValue(moduleType, out modMgrList))
            {
                modMgrList = new List<IModuleManager>();
                _ModuleManagers.Add(moduleType, modMgrList);
                modMgrList.Add(moduleManager);
                return;
            }

            modMgrList.Add(moduleManager);
            SharedUtils.Initialize();
        }
    }
}
