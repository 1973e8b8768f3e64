/*
 * Hosts a dockable window that holds one item-selection grid per Roadsoft module, a network mini
 * map and a tool documentation tab in a single dock panel, and keeps the map, the grids and a
 * shared SelectedShapeNotifier in step. The constructor builds the grids and a shared list of
 * shape groups (PRs). The Shown handler restores the saved layout for the network, activates the
 * initial module and then hooks the selection events. Selections flow both ways: a map click
 * selects the asset in its module's grid, and a grid selection scrolls the map to it. Either path
 * adds the asset's corridor to the shared group list, which is copied into every grid. On closing,
 * the dock layouts and window geometry are written back per network, then each grid saves its own
 * settings.
 */
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Input;
using System.Xml;
using System.IO;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Shared;
using System.Collections.ObjectModel;
using VELVATEC.Roadsoft.Shared.Properties;
using DALRINOR.Common.PCL;
using VELVATEC.Tatuk;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.DockPanelSuite;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {
	public class NetworkModuleDockParentForm : RSLDCBaseDockableForm {
		private readonly RoadsoftModuleType _InitialModuleSelection;
		private readonly IEnumerable<EntityMirrorRoadsoftModuleManager> _Modules;
		private readonly RoadsoftNetwork _RoadsoftNetwork;
		private ObservableCollection<IShapeGroup> _CurrentShapeGroupCollection;
		private Dictionary<RoadsoftModuleType, ModuleItemSelectionDockContent> _ModuleItemSelections;
		private DocumentationForm _DocumentationForm;
		private DockPanel _ItemSelectionDockPanel;
		private DockPanel _MapDockPanel;
		private bool _MiniMapUpdatesEnabled = true;
		private NetworkMiniMapForm _MiniMap;

		public NetworkModuleDockParentForm(RoadsoftNetwork roadsoftNetwork, IEnumerable<EntityMirrorRoadsoftModuleManager> modules, RoadsoftModuleType initialModuleSelection) {
			// The icon comes from the first module's bitmap, so an empty module sequence makes
			// First throw here before anything else is built.
			Icon = Icon.FromHandle(modules.First().ModuleBitmap.GetHicon());
			_RoadsoftNetwork = roadsoftNetwork;
			_Modules = modules;
			_InitialModuleSelection = initialModuleSelection;
			// ShapeNotifier must exist before the MiniMap getter is first read at the event
			// hookups below, because the lazily built map form takes it in its constructor.
			ShapeNotifier = new SelectedShapeNotifier(this);

			InitializeComponent();

			var initialModuleSelectionManager = modules.First(mo => mo.ModuleType == initialModuleSelection);
			// The selection is refreshed from the map first, so the groups read next reflect what
			// the map currently shows; they are then ordered by DisplayNumber.
			initialModuleSelectionManager.ModuleSelectionManager.UpdateSelectionFromMap(false);
			var persistentShapeGroups =
				new ObservableCollection<IShapeGroup>(initialModuleSelectionManager.ModuleSelectionManager.Selection.SelectedGroups.OrderBy(sh => sh.DisplayNumber));

			ShapeNotifier.ModuleManager = initialModuleSelectionManager;
			// InitializeItemSelections fills _ModuleItemSelections before it assigns
			// CurrentShapeGroupCollection, whose setter iterates that dictionary.
			InitializeItemSelections(persistentShapeGroups);

			Shown += NetworkModuleDockParentForm_Shown;
			Closed += NetworkModuleDockParentForm_Closed;
			Closing += NetworkModuleDockParentForm_Closing;
			Disposed += NetworkModuleDockParentForm_Disposed;
			MiniMap.ShapeSelected += _MiniMap_ShapeSelected;
			MiniMap.DeleteModuleSelection += MiniMap_DeleteModuleSelection;

			foreach (var m in _Modules) {
				m.MapLayer.PropertyChanged += MapLayer_PropertyChanged;
				// Layer and module-type changes share one handler, which tells them apart by the
				// sender's type.
				m.ModuleType.PropertyChanged += MapLayer_PropertyChanged;
			}

			var resetWindowsMenuItem = new ToolStripMenuItem("Reset Window Layout", Resources.arrow_refresh,
				ResetWindowLayout);
			TabPageContextMenuStrip = new ContextMenuStrip();
			TabPageContextMenuStrip.Items.Add(resetWindowsMenuItem);
		}

		public SelectedShapeNotifier ShapeNotifier {
			get;
		}
		/// <summary>
		/// Created on first use; building it reads MiniMap.MapFeatures, so it also forces the map
		/// form into existence.
		/// </summary>
		private DocumentationForm DocumentationForm => _DocumentationForm ?? (_DocumentationForm = new DocumentationForm(MiniMap.MapFeatures) { TabText = "Tool Information" });
		private DockPanel ItemSelectionDockPanel {
			get {
				if (_ItemSelectionDockPanel == null) {
					_ItemSelectionDockPanel = new DockPanel {
						Dock = DockStyle.Fill,
						DockBackColor = SystemColors.Control,
						DockTopPortion = 0.35,
						DockBottomPortion = 0.35,
						DockLeftPortion = 0.35,
						DocumentStyle = DocumentStyle.DockingWindow,
						Location = new Point(0, 0),
						Name = "_DockPanel",
						Size = new Size(840, 285),
						DocumentTabStripLocation = DocumentTabStripLocation.Top
					};
					// Hooked once at creation, so every content later docked in this panel has its
					// close button hidden.
					_ItemSelectionDockPanel.ContentAdded += _ItemSelectionDockPanel_ContentAdded;
					ThemeUtils.SetDockPanelGlobalTheme(_ItemSelectionDockPanel);
				}

				return _ItemSelectionDockPanel;
			}
		}
		private DockPanel MapDockPanel {
			get {
				if (_MapDockPanel == null) {
					// In the code shown, this panel is not added to Controls; it is only read when
					// its layout is saved during closing.
					_MapDockPanel = new DockPanel {
						Dock = DockStyle.Fill,
						DockBackColor = SystemColors.Control,
						DockBottomPortion = 0.35,
						DockLeftPortion = 0.35,
						DocumentStyle = DocumentStyle.DockingWindow,
						Location = new Point(0, 0),
						Name = "_DockPanel",
						Size = new Size(840, 285)
					};
				}

				return _MapDockPanel;
			}
		}
		/// <summary>
		/// Setting null disposes the current map, and the next read builds a fresh one. Only
		/// ToolInformationClick is re-hooked here, so callers must re-attach ShapeSelected and
		/// DeleteModuleSelection themselves.
		/// </summary>
		private NetworkMiniMapForm MiniMap {
			get {
				if (_MiniMap == null) {
					_MiniMap = new NetworkMiniMapForm(_Modules, ShapeNotifier) { TabText = "Network Map" };
					_MiniMap.ToolInformationClick += _MiniMap_ToolInformationClick;
				}
				return _MiniMap;
			}
			set {
				if (_MiniMap != null) {
					_MiniMap.Dispose();
				}
				_MiniMap = value;
			}
		}

		private ObservableCollection<IShapeGroup> CurrentShapeGroupCollection {
			get => _CurrentShapeGroupCollection;
			// Each grid gets its own copy of the list. Adding to the returned collection therefore
			// reaches no grid until a new collection is assigned, which is why the selection
			// handlers reassign after adding.
			set {
				_CurrentShapeGroupCollection = value;
				foreach (var mis in _ModuleItemSelections.Values) {
					mis.PRSelections = new ObservableCollection<IShapeGroup>(_CurrentShapeGroupCollection);
				}
			}
		}

		/// <summary>
		/// Resolves persist strings for LoadFromXml: module grids first, then the map, then the
		/// documentation form. Any other string throws; inside LoadDockContentSettings that is
		/// caught and the default layout is used.
		/// </summary>
		private DockContent FindItemSelectionDockContentByPersistString(string persistString) {
			var dockContent = _ModuleItemSelections.FirstOrDefault(kd => kd.Value.PersistString == persistString);
			// With no match, FirstOrDefault on the dictionary returns a default pair whose Value
			// is null.
			if (dockContent.Value == null) {
				if (persistString == MiniMap.PersistString) {
					return MiniMap;
				}
				if (persistString == DocumentationForm.PersistString) {
					return DocumentationForm;
				}

				throw new NotImplementedException("Loading network module settings, persist string not found: " + persistString);
			}
			return dockContent.Value;
		}

		/// <summary>
		/// Builds one grid per module, keyed by module type; two modules with the same type would
		/// make Add throw.
		/// </summary>
		private void InitializeItemSelections(ObservableCollection<IShapeGroup> shapeGroups) {
			_ModuleItemSelections = new Dictionary<RoadsoftModuleType, ModuleItemSelectionDockContent>();
			foreach (var m in _Modules) {
				var shapeGrid = new ModuleItemSelectionDockContent(m) {
					CloseButtonVisible = false
				};

				_ModuleItemSelections.Add(m.ModuleType, shapeGrid);
			}

			CurrentShapeGroupCollection = shapeGroups;
		}

		/// <summary>
		/// The string is written as UTF-16 with a byte-order mark so XmlDocument can detect the
		/// encoding. The stream is rewound before each of the two reads.
		/// </summary>
		private void LoadDockContentSettings(string dockPanelSettings, DockPanel dockPanel, DeserializeDockContent findDockContentByPersistString) {

			using (var memStream = new MemoryStream()) {
				using (var writer = new StreamWriter(memStream, Encoding.Unicode)) {
					writer.Write(dockPanelSettings);
					writer.Flush();
					memStream.Seek(0, SeekOrigin.Begin);

					try {
						var doc = new XmlDocument();
						doc.Load(memStream);
						var contentList = doc.SelectNodes("/DockPanel/Contents/Content");
						var moduleNamesList = new List<string>();
						// Parallel to moduleNamesList: an entry becomes true once that module's
						// name is found in some content node.
						var deleteList = new List<bool>();
						foreach (var m in _Modules) {
							moduleNamesList.Add(m.Name);
							deleteList.Add(false);
						}
						foreach (XmlNode xNode in contentList) {
							var nodeOkay = false;

							// Matching is a substring test on the node's full XML; map and
							// documentation nodes are always accepted.
							if (xNode.OuterXml.Contains("NetworkMiniMapForm") || xNode.OuterXml.Contains("DocumentationForm")) {
								nodeOkay = true;
							} else {
								foreach (var moduleName in moduleNamesList) {
									if (xNode.OuterXml.Contains(moduleName)) {
										nodeOkay = true;
										// IndexOf returns the first match, so if two modules share
										// a name only the first is ever marked, the second stays
										// false, and defaults are used.
										deleteList[moduleNamesList.IndexOf(moduleName)] = true;
										break;
									}
								}
							}

							if (!nodeOkay) {
								var baseText = xNode.OuterXml;
								doc.RemoveChild(xNode);
							}
						}

						//options contain a panel that doesn't exist on this network
						memStream.Seek(0, SeekOrigin.Begin);
						// The saved layout is used only if every module is named by at least one
						// content node. For example, three modules with a saved XML that names
						// only two gives the default layout.
						if (deleteList.Contains(false)) {
							SetDefaultSettings();
						} else {
							// Reads the rewound stream, resolving each content through the
							// supplied lookup.
							dockPanel.LoadFromXml(memStream, findDockContentByPersistString);
						}
					} catch (Exception ex) {
						// Any parse or load failure, including an unknown persist string, falls
						// back to the default layout.
						SetDefaultSettings();
						return;
					}
				}
			}
		}

		private void LoadSettings() {
			// Only the first settings row for this network is used. The item-selection layout is
			// applied before the window size, position and states.
			var existingSettings = from ns in NetworkApp.NetworkDBContext.NetworkSettings
								   where ns.NetworkID == _RoadsoftNetwork.ID
								   select ns;
			if (existingSettings.Any()) {
				var settings = existingSettings.First();
				LoadDockContentSettings(settings.ItemSelectionDockPanelState, ItemSelectionDockPanel, FindItemSelectionDockContentByPersistString);

				FormState.Apply(this, new Size(settings.WidthSize, settings.HeightSize),
					new Point(settings.XPoint, settings.YPoint), settings.WindowState, settings.DockState);
			} else {
				SetDefaultSettings();
			}
		}

		/// <summary>
		/// Clears the stored item-selection layout and applies the default at once. On a later load
		/// the empty string cannot be parsed as XML, so the catch again applies the default layout.
		/// </summary>
		private void ResetWindowLayout(object sender, EventArgs e) {
			try {
				var oldNetworkSettings = from ns in NetworkApp.NetworkDBContext.NetworkSettings
										 where ns.NetworkID == _RoadsoftNetwork.ID
										 select ns;
				if (oldNetworkSettings.Any()) {
					var setting = oldNetworkSettings.First();
					setting.ItemSelectionDockPanelState = String.Empty;
					setting.Save();
				}
				SetDefaultSettings();
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		private void SaveSettings(string mapDockPanelState, string itemSelectionPanelState, int sizeWidth, int sizeHeight,
			int locationX, int locationY, FormWindowState fsWindowState, DockState fsDockState) {
			// Upsert: a new row keyed by this network's ID is created when none exists; otherwise
			// the first existing row is overwritten.
			var networkSettings = (from ns in NetworkApp.NetworkDBContext.NetworkSettings
								   where ns.NetworkID == _RoadsoftNetwork.ID
								   select ns);
			NetworkModuleDockSettings settings;
			if (!networkSettings.Any()) {
				settings = new NetworkModuleDockSettings {
					NetworkID = _RoadsoftNetwork.ID
				};
			} else {
				settings = networkSettings.First();
			}
			settings.MapDockPanelState = mapDockPanelState;
			settings.ItemSelectionDockPanelState = itemSelectionPanelState;
			settings.WidthSize = sizeWidth;
			settings.HeightSize = sizeHeight;
			settings.XPoint = locationX;
			settings.YPoint = locationY;
			settings.WindowState = fsWindowState;
			settings.DockState = fsDockState;

			//doesn't ask for a transaction
			settings.Save();
		}

		/// <summary>
		/// Puts every module grid in the item panel as a document tab, docks the map on the left
		/// and adds the documentation tab as a further document.
		/// </summary>
		private void SetDefaultSettings() {
			foreach (var isdc in _ModuleItemSelections) {
				isdc.Value.Show((ItemSelectionDockPanel), DockState.Document);
				isdc.Value.DockPanel.DocumentTabStripLocation = DocumentTabStripLocation.Top;
			}

			MiniMap.Show((ItemSelectionDockPanel), DockState.DockLeft);
			DocumentationForm.Show((ItemSelectionDockPanel), DockState.Document);
		}

		/// <summary>
		/// SelectedShape is replaced only when the manager has a selected entity, so otherwise the
		/// previous shape stays. The map scrolls only while _MiniMapUpdatesEnabled is set.
		/// </summary>
		private void UpdateShapeNotifierData(EntityMirrorRoadsoftModuleManager manager) {
			ShapeNotifier.ModuleManager = manager;

			if (manager.ModuleSelectionManager?.Selection?.Entity != null) {
				ShapeNotifier.SelectedShape = (IMirrorableShapeEntity)manager.ModuleSelectionManager.Selection.Entity;
			}
			if (manager.ModuleSelectionManager.Selection?.Entity != null && _MiniMapUpdatesEnabled) {
				MiniMap.EnsureShapeVisible(manager.ModuleSelectionManager.Selection.Entity.UID, manager.RSLayerType);
			}
		}

		#region Events

		/// <summary>
		/// Handles a shape clicked on the map: it finds the grid for the shape's layer and shows
		/// that grid. It then makes sure the shape's corridor is in the group list and selects the
		/// asset, all under the module's selection event lock.
		/// </summary>
		private void _MiniMap_ShapeSelected(object sender, ShapeSelectedEventArgs e) {
			var module = SharedRoadsoftUtils.SharedUtils.GetModuleForLayer(e.LayerType);
			_ModuleItemSelections.TryGetValue(module, out var displayGrid);

			// Cleared while the grid is shown, so an ActiveDocumentChanged raised by showing it
			// does not make UpdateShapeNotifierData scroll the map.
			_MiniMapUpdatesEnabled = false;

			// don't let EntitySelectedInGridView generate another Roadsoft PRSelected event because the mouse "down" arrived from the item selection
			displayGrid.EntitySelectedInGridView -= DockContent_EntitySelectedInGridView;

			using (displayGrid.Manager.ModuleSelectionManager.BeginSelectionEventLock()) {
				// The shape is loaded by asset ID and disposed at the end of this block.
				var shape = (IMirrorableShapeEntity)displayGrid.Manager.DBSet.Retrieve(e.AssetID);
				var pr = (PR)shape.LinearReference.CorridorID;

				displayGrid.Show(ItemSelectionDockPanel, DockState.Document);
				var currentShapeGroupCollection = CurrentShapeGroupCollection;
				// Example: groups with IDs 3 and 7 and a shape on corridor 5 give a loaded name,
				// an append, the order 3, 5, 7, and a reassignment that pushes fresh copies to
				// every grid.
				if (currentShapeGroupCollection.Any(sg => sg.ID == shape.LinearReference.CorridorID) == false) {
					SharedDAL.OM.PR.LoadPRNames(new List<PR>() { pr });
					currentShapeGroupCollection.Add(pr);
					CurrentShapeGroupCollection = new ObservableCollection<IShapeGroup>(
						currentShapeGroupCollection.OrderBy(sg => sg.ID));
				}

				_MiniMapUpdatesEnabled = true;

				// The selection is changed only when nothing is selected or a different asset is,
				// so clicking the already selected asset does no work.
				if (displayGrid.Manager.ModuleSelectionManager?.Selection?.Entity == null ||
					displayGrid.Manager.ModuleSelectionManager.Selection.Entity.ID != e.AssetID) {
					displayGrid.SelectPR(pr);
					displayGrid.Manager.ModuleSelectionManager.SetSelection(pr, e.AssetID);
					// The map is scrolled inside the manager's IgnoreMapSelectionChanged scope,
					// using the UID found for the shape's feature ID.
					using (displayGrid.Manager.ModuleSelectionManager.IgnoreMapSelectionChanged()) {
						var uidFound = displayGrid.Manager.DBSet.FindUIDForFeatureID(shape.ID);
						MiniMap.EnsureShapeVisible(uidFound, displayGrid.Manager.RSLayerType);
					}
				}

				shape.Dispose();
			}

			// Re-attached only after the lock is released, so grid selections made above never
			// reach the map handler.
			displayGrid.EntitySelectedInGridView += DockContent_EntitySelectedInGridView;
		}

		/// <summary>
		/// Scrolls the map to the entity picked in a grid, on that grid's module layer; failures
		/// are shown to the user rather than thrown.
		/// </summary>
		private void DockContent_EntitySelectedInGridView(object sender, EntityEventArgs e) {
			try {
				var idg = (ModuleItemSelectionDockContent)sender;
				MiniMap.EnsureShapeVisible(e.Entity.UID, idg.Manager.RSLayerType);
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		private void MapLayer_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (sender is RSMapLayer) {
				var lay = (RSMapLayer)sender;
				// A renamed layer renames its grid tab and, when present, the module's asset
				// content tab with a " Content" suffix.
				if (e.PropertyName == "DisplayName") {
					var isd = _ModuleItemSelections[SharedUtils.GetModule(lay.RSLayerType)];
					isd.Text = lay.DisplayName;
					isd.TabText = lay.DisplayName;

					if (isd.Manager.ModuleDockParent != null && isd.Manager.ModuleDockParent.AssetContent != null) {
						isd.Manager.ModuleDockParent.AssetContent.Text = lay.DisplayName + " Content";
						isd.Manager.ModuleDockParent.AssetContent.TabText = lay.DisplayName + " Content";
					}
				}
			} else if (sender is RoadsoftModuleType) {
				var type = (RoadsoftModuleType)sender;
				if (e.PropertyName == "UserIcon" && MiniMap != null && MiniMap.IsDisposed == false) {
					// A module icon change rebuilds the map: disposing it and assigning null lets
					// the getter build a new form. The two handlers are re-hooked, and the new map
					// is shown and scrolled to that module's current selection.
					MiniMap.Dispose();
					MiniMap = null;
					MiniMap.ShapeSelected += _MiniMap_ShapeSelected;
					MiniMap.DeleteModuleSelection += MiniMap_DeleteModuleSelection;
					MiniMap.Show((ItemSelectionDockPanel), DockState.DockLeft);
					MiniMap.EnsureShapeVisible(_ModuleItemSelections[type].Manager.CurrentSelection.UID, (RoadsoftLayerType)type.LayerID);
					// The documentation form was built from the old map's features, so it is
					// rebuilt against the new map.
					_DocumentationForm.Dispose();
					_DocumentationForm = null;
					DocumentationForm.Show(ItemSelectionDockPanel, DockState.Document);
					DocumentationForm.Update();
				}

			}
		}

		//somewhere up the chain, something needs to handle this event and decide which module will receive the call
		private void MiniMap_DeleteModuleSelection(object sender, EventArgs e) {
			if (ShapeNotifier.ModuleManager != null) {
				// Removes the highlight from the map before the module manager deletes its current
				// selection, passing this form as the owner.
				MiniMap.DeselectShape(ShapeNotifier.SelectedShape.UID, ShapeNotifier.ModuleManager.RSLayerType);
				ShapeNotifier.ModuleManager.DeleteCurrentModuleSelection(this);
			}
		}

		/// <summary>
		/// When another tab becomes active, the notifier switches to that grid's manager and the
		/// map redraws. Map and documentation tabs are ignored by the type test.
		/// </summary>
		private void ModuleDockPanel_ActiveDocumentChanged(object sender, EventArgs e) {
			try {
				using (new HushHelper(MapLayer.UpdateHushSync)) {
					if (ItemSelectionDockPanel?.ActiveDocument is ModuleItemSelectionDockContent) {
						var mc = (ModuleItemSelectionDockContent)ItemSelectionDockPanel.ActiveDocument;
						UpdateShapeNotifierData(mc.Manager);

						MiniMap.UpdateViewer();
					}
				}
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		/// <summary>
		/// Selections made in any module add the selected shape's corridor to the shared group
		/// list, the same way a map click does.
		/// </summary>
		private void ModuleSelectionManager_SelectionChanged(object sender, ModuleSelectionEventArgs e) {
			if (e?.Selection?.Entity != null) {
				var shape = (IMirrorableShapeEntity)e.Selection.Entity;

				var pr = (PR)shape.LinearReference.CorridorID;
				var currentShapeGroupCollection = CurrentShapeGroupCollection;
				if (currentShapeGroupCollection.Any(sg => sg.ID == shape.LinearReference.CorridorID) == false) {
					SharedDAL.OM.PR.LoadPRNames(new List<PR>() { pr });
					currentShapeGroupCollection.Add(pr);
					CurrentShapeGroupCollection = new ObservableCollection<IShapeGroup>(
						currentShapeGroupCollection.OrderBy(sg => sg.ID));
				}
			}
		}

		/// <summary>
		/// Closed follows Closing, so these handlers are removed only after the settings have been
		/// saved.
		/// </summary>
		private void NetworkModuleDockParentForm_Closed(object sender, EventArgs e) {
			try {
				ItemSelectionDockPanel.ActiveDocumentChanged -= ModuleDockPanel_ActiveDocumentChanged;
				ItemSelectionDockPanel.ContentAdded -= _ItemSelectionDockPanel_ContentAdded;
				Disposed -= NetworkModuleDockParentForm_Disposed;
				Shown -= NetworkModuleDockParentForm_Shown;
				MiniMap.ShapeSelected -= _MiniMap_ShapeSelected;
				MiniMap.DeleteModuleSelection -= MiniMap_DeleteModuleSelection;
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		private void NetworkModuleDockParentForm_Closing(object sender, CancelEventArgs e) {
			try {
				// Each dock panel saves its XML to a file in the local app data folder, named
				// after a fresh temp file name, and the text is read back for storage.
				var tempMapFile = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
				MapDockPanel.SaveAsXml(tempMapFile);

				var mapDockPanelState = File.ReadAllText(tempMapFile);

				var tempItemSelectionsFile = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
				ItemSelectionDockPanel.SaveAsXml(tempItemSelectionsFile);
				var itemSelectionPanelState = File.ReadAllText(tempItemSelectionsFile);

				Point location = Point.Empty;

				// A position is stored only while the form floats; otherwise X and Y are saved as
				// 0.
				if (DockState == DockState.Float) {
					location = FloatPane.FloatWindow.Location;
				}

				SaveSettings(mapDockPanelState, itemSelectionPanelState, Width, Height, location.X, location.Y, WindowState,
					DockState);

				//after saving the network settings, tell each module to save their settings
				foreach (var mis in _ModuleItemSelections.Values) {
					mis.SaveSettings();
				}
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		/// <summary>
		/// Assigning null disposes the map form through the property setter.
		/// </summary>
		private void NetworkModuleDockParentForm_Disposed(object sender, EventArgs e) {
			try {
				MiniMap = null; //remove it out of the docking panel.
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		private void NetworkModuleDockParentForm_Shown(object sender, EventArgs e) {
			try {
				// The layout is loaded first so the grids are docked before the initial module's
				// grid is activated.
				LoadSettings();

				var dockContent = _ModuleItemSelections.First(md => md.Key == _InitialModuleSelection);
				dockContent.Value.Activate();

				// Hooked after activation, so the initial activation does not run
				// ModuleDockPanel_ActiveDocumentChanged.
				ItemSelectionDockPanel.ActiveDocumentChanged += ModuleDockPanel_ActiveDocumentChanged;

				// With an empty group collection no starting selection is set, but the selection
				// handlers below are still hooked.
				var holdShapeGroup = CurrentShapeGroupCollection.FirstOrDefault();
				foreach (var manager in _Modules) {
					if (holdShapeGroup != null) {
						// Every module starts on the first group. This runs before
						// SelectionChanged is hooked, so these starting selections do not reach
						// ModuleSelectionManager_SelectionChanged.
						manager.ModuleSelectionManager.SetSelection(holdShapeGroup);
					}
					manager.ModuleSelectionManager.SelectionChanged += ModuleSelectionManager_SelectionChanged;
				}

				//I've got to subscribe to the ModuleItemSelectionDockContent events because I want MiniMap to track the selection
				foreach (ModuleItemSelectionDockContent m in _ModuleItemSelections.Values) {
					m.EntitySelectedInGridView += DockContent_EntitySelectedInGridView;
				}

				// Fix the cursor when right-clicking the tabstrip
				this.MaintainContextMenuStripCursorOnTabStrip();
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		/// <summary>
		/// Every content added to the item panel has its close button hidden, through both
		/// properties.
		/// </summary>
		private void _ItemSelectionDockPanel_ContentAdded(object sender, DockContentEventArgs e) {
			((DockContent)e.Content).CloseButtonVisible = false;
			((DockContent)e.Content).CloseButton = false;
		}

		/// <summary>
		/// Toggles the documentation tab: it is shown as a document when hidden, and hidden
		/// otherwise.
		/// </summary>
		private void _MiniMap_ToolInformationClick(object sender, EventArgs e) {
			try {
				if (DocumentationForm.IsHidden) {
					DocumentationForm.Show(ItemSelectionDockPanel, DockState.Document);
				} else {
					DocumentationForm.Hide();
				}
			} catch (Exception ex) {
				ex.DisplayException();
			}
		}

		#endregion Events

		#region Windows Form Designer generated code

		/// <summary>
		/// Only the item-selection panel is hosted; reading the property here creates it.
		/// </summary>
		private void InitializeComponent() {
			Controls.Add(ItemSelectionDockPanel);
		}

		#endregion Windows Form Designer generated code

	}
}
