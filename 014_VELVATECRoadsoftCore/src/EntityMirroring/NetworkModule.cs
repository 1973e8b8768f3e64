/*
 * Keeps one NetworkModule per RoadsoftNetwork in a static dictionary, and gives module managers
 * the project commands for their map shapes. LoadModule reuses or creates the module for a
 * network, then builds a new dock parent form; the form it replaces is disposed, and a form that
 * is disposed elsewhere clears its own reference. The extension methods build the project menu
 * items. Adding a project creates it by reflection, fills its Associations from the current map
 * selection and hands it to the showAssociationEditor callback. Opening and editing go through
 * ProjectSearchForm, whose callbacks select a project's shapes, edit the project or rebuild its
 * associations from the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.WinForms.Controls;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core.Forms;
using VELVATEC.Roadsoft.Shared.Forms.EntityMirroring;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	public class NetworkModule
	{
		/// <summary>
		/// Entries are added in LoadModule and never removed, so a network's module lives as long
		/// as the program does.
		/// </summary>
		private static readonly Dictionary<RoadsoftNetwork, NetworkModule> _NetworkModules = new Dictionary<RoadsoftNetwork, NetworkModule>();

		private readonly RoadsoftNetwork _RoadsoftNetwork;
		/// <summary>
		/// Owned by this module: the setter disposes it when it is replaced.
		/// </summary>
		private NetworkModuleDockParentForm _DockParentForm;
		private IEnumerable<EntityMirrorRoadsoftModuleManager> _NetworkModuleManagers;

		/// <summary>
		/// Private, so LoadModule is the only way to get an instance and the dictionary stays
		/// one-to-one.
		/// </summary>
		private NetworkModule(RoadsoftNetwork rn)
		{
			_RoadsoftNetwork = rn;
		}

		public NetworkModuleDockParentForm DockParentForm
		{
			get { return _DockParentForm; }
			// Unsubscribing before Dispose keeps the old form's Disposed event from re-entering
			// this setter through _DockParentForm_Disposed while it is being replaced.
			private set
			{
				if (_DockParentForm != null)
				{
					_DockParentForm.Disposed -= _DockParentForm_Disposed;
					_DockParentForm.Dispose();
				}
				_DockParentForm = value;
				if (_DockParentForm != null)
				{
					_DockParentForm.Disposed += _DockParentForm_Disposed;
				}
			}
		}

		/// <summary>
		/// If it is called twice for the same network, both calls return the same instance, but the
		/// second call disposes the first call's form and builds a new one from the managers passed
		/// this time. A null rn makes TryGetValue throw ArgumentNullException.
		/// </summary>
		public static NetworkModule LoadModule(RoadsoftNetwork rn, IEnumerable<EntityMirrorRoadsoftModuleManager> moduleManagers, RoadsoftModuleType initialModuleSelection)
		{
			NetworkModule networkModule;
			if (!_NetworkModules.TryGetValue(rn, out networkModule))
			{
				networkModule = new NetworkModule(rn);
				_NetworkModules.Add(rn, networkModule);
			}
			networkModule.ApplyLayers(moduleManagers, initialModuleSelection);
			return networkModule;
		}

		private void ApplyLayers(IEnumerable<EntityMirrorRoadsoftModuleManager> moduleManagers, RoadsoftModuleType initialModuleSelection)
		{
			_NetworkModuleManagers = moduleManagers;
			DockParentForm = new NetworkModuleDockParentForm(_RoadsoftNetwork, moduleManagers, initialModuleSelection);
			// A network whose Description is "County" gets the tab text "County Network".
			DockParentForm.TabText = _RoadsoftNetwork.Description + " Network";
		}

		/// <summary>
		/// Runs when the form is closed or disposed elsewhere; clearing the reference keeps the
		/// setter from disposing it a second time. The module itself stays in the dictionary.
		/// </summary>
		private void _DockParentForm_Disposed(object sender, EventArgs e)
		{
			DockParentForm = null;
		}
	}

	internal static partial class EntityMirrorModuleManagerProjectExtensions
	{
		private static void AddProjectFromSelection<T>(this EntityMirrorRoadsoftModuleManager<T> modManager, Action<IDatabaseEntity, System.Reflection.PropertyInfo, CustomEditorEventArgs.EditAction> showAssociationEditor) where T : MirrorableShapeBaseModel<T>, new()
		{
			// With no selection, the user is warned and no project entity is created.
			if (!modManager.MapLayer.SelectedUIDs.Any())
			{
				System.Windows.Forms.MessageBox.Show("You must have at least one map selection.", "Add Project for Selection",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			List<MapSelectionData> mapSelections = modManager.GetMapSelectionData();
			IDatabaseEntity entity = modManager.InitializeProject(mapSelections);
			modManager.ShowProjectEditor(entity, showAssociationEditor, CustomEditorEventArgs.EditAction.ProjectAdd);
		}

		/// <summary>
		/// Produces one entry per selected UID, in the order SelectedUIDs yields them. Throws
		/// InvalidCastException if MapLayer is not an EntityMirrorMapLayer, or if the shape's "ID"
		/// field is not a boxed int.
		/// </summary>
		public static List<MapSelectionData> GetMapSelectionData<T>(this EntityMirrorRoadsoftModuleManager<T> modManager) where T : MirrorableShapeBaseModel<T>, new()
		{
			List<MapSelectionData> mapSelections = new List<MapSelectionData>();
			foreach (int uid in modManager.MapLayer.SelectedUIDs)
			{
				string displayString = ((EntityMirrorMapLayer)modManager.MapLayer).GetAssetDescriptionForUID(uid);
				DRAROVEL_Shape shape = modManager.MapLayer.GetShape(uid);
				var mapSelection = new MapSelectionData()
				{
					LayerType = modManager.MapLayer.RSLayerType,
					AssetID = (int)shape.GetField("ID"),
					DisplayString = displayString
				};
				mapSelections.Add(mapSelection);
			}
			return mapSelections;
		}

		/// <summary>
		/// The project type is the one found by GetProjectType for the shape type. If none is
		/// found, Activator.CreateInstance gets null and throws. DatabaseStateInitialized runs
		/// before the associations are added, and each association copies the new entity's ID as it
		/// stands at that point.
		/// </summary>
		private static IDatabaseEntity InitializeProject<T>(this EntityMirrorRoadsoftModuleManager<T> modManager, List<MapSelectionData> mapSelections) where T : MirrorableShapeBaseModel<T>, new()
		{
			Type projectType = GetProjectType(typeof(T));
			var entity = (IDatabaseEntity)Activator.CreateInstance(projectType);
			entity.DatabaseStateInitialized();

			//here we perform weak typing to create the links between the selection related to the project and the project to which they are associated.
			var associationPropertyInfo = projectType.GetRuntimeProperty("Associations");
			// First throws InvalidOperationException if the shape set has no relationship to the
			// project type.
			var relationship = modManager.ShapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == projectType);
			PopulateEntityAssociations<T, ProjectAssociatedAsset>(modManager, associationPropertyInfo, entity, mapSelections);

			return entity;
		}

		/// <summary>
		/// Permissions are compared as ints. Read enables only "Open Saved Project"; ReadWrite
		/// enables all three items; any other value leaves all three disabled. Each click handler
		/// catches exceptions and shows them through DisplayException, so a failure never escapes
		/// the menu click.
		/// </summary>
		public static List<ToolStripItem> GetProjectMenus<T>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			Action<IDatabaseEntity, System.Reflection.PropertyInfo, CustomEditorEventArgs.EditAction> showAssociationEditor)
			where T : MirrorableShapeBaseModel<T>, new()
		{
			List<ToolStripItem> retVal = new List<ToolStripItem>();

			bool openPermissions = (int)modManager.Permissions == (int)ModulePermissions.Read;
			bool editPermissions = (int)modManager.Permissions == (int)ModulePermissions.ReadWrite;

			EventHandler toolstripItemClickHandlerOpenSaved = (o, a) =>
			{
				try
				{
					modManager.OpenSavedProjectList(showAssociationEditor);
				}
				catch (Exception ex)
				{
					DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
				}
			};
			ClonableToolStripMenuItem openSavedProjectItem = new ClonableToolStripMenuItem("Open Saved Project...",
				Properties.Resources.vector, toolstripItemClickHandlerOpenSaved);
			openSavedProjectItem.Enabled = (openPermissions || editPermissions);
			retVal.Add(openSavedProjectItem);

			EventHandler toolstripItemClickHandlerOpenAdd = (o, a) =>
			{
				try
				{
					modManager.AddProjectFromSelection(showAssociationEditor);
				}
				catch (Exception ex)
				{
					DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
				}
			};
			ClonableToolStripMenuItem addProjectSelection = new ClonableToolStripMenuItem("Add Project Using Selection...",
				Properties.Resources.vector_add, toolstripItemClickHandlerOpenAdd);
			addProjectSelection.Enabled = editPermissions;
			retVal.Add(addProjectSelection);

			EventHandler toolstripItemClickHandlerEditSelection = (o, a) =>
			{
				try
				{
					modManager.ModifyProjectAssociationsToCurrentSelection(showAssociationEditor);
				}
				catch (Exception ex)
				{
					DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
				}
			};
			ClonableToolStripMenuItem editSelectionItem = new ClonableToolStripMenuItem("Edit Project Selection...",
				Properties.Resources.chart_line_edit, toolstripItemClickHandlerEditSelection);
			editSelectionItem.Enabled = editPermissions;
			retVal.Add(editSelectionItem);

			return retVal;
		}

		/// <summary>
		/// Get project type from the input project association type.
		/// </summary>
		/// <param name="type">Type of the project association</param>
		/// <returns>The type of the associated project or null if none is found.</returns>
		private static Type GetProjectType(Type type)
		{
			//Reflection on the type of this class
			var properties = type.GetRuntimeProperties().Where(
				pi => pi.PropertyType.GetInterfaces().Any(
					ty => ty == typeof(System.Collections.IList)));

			// Non-generic IList properties are skipped. A property typed List<X>, where X
			// implements IProject, yields X, and the search stops at the first such property. The
			// result is null if there is none.
			Type projectAssociationType = null;
			foreach (System.Reflection.PropertyInfo pi in properties)
			{
				if (pi.PropertyType.IsGenericType)
				{
					Type pType = pi.PropertyType.GenericTypeArguments[0];
					if (pType.GetInterfaces().Any(t => t == typeof(IProject)))
					{
						projectAssociationType = pType;
						break;
					}
				}
			}
			return projectAssociationType;
		}

		/// <summary>
		/// Requires a selection before the search form opens, because that form's update action
		/// replaces the project's associations with whatever is selected.
		/// </summary>
		private static void ModifyProjectAssociationsToCurrentSelection<T>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			Action<IDatabaseEntity, System.Reflection.PropertyInfo, CustomEditorEventArgs.EditAction> showAssociationEditor) where T : MirrorableShapeBaseModel<T>, new()
		{
			if (!modManager.MapLayer.SelectedUIDs.Any())
			{
				System.Windows.Forms.MessageBox.Show("You must have at least one map selection.", "Edit Project Selection",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			modManager.ShowProjectSearchForm(Forms.ProjectSearchForm.Mode.EditShapeAssociations, showAssociationEditor);
		}

		/// <summary>
		/// Appends to the existing list without clearing it, so a duplicate in mapSelections
		/// becomes a duplicate association. The cast throws if the property is not an
		/// IList&lt;TAssociation&gt;.
		/// </summary>
		private static void PopulateEntityAssociations<T, TAssociation>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			System.Reflection.PropertyInfo junctionPropertyInfo, IDatabaseEntity entityModel, List<MapSelectionData> mapSelections) 
			where T : MirrorableShapeBaseModel<T>, new() where TAssociation : AssociatedAsset, new()
		{
			var associations = (IList<TAssociation>)junctionPropertyInfo.GetValue(entityModel);
			foreach (MapSelectionData mapSelection in mapSelections)
			{
				var currentAssociation = new TAssociation() { AssetID = mapSelection.AssetID, AssociationID = entityModel.ID };
				associations.Add(currentAssociation);
			}
		}

		private static void SelectAndDisplayProjectShapes<T>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			IDatabaseEntity editEntity) where T : MirrorableShapeBaseModel<T>, new()
		{
			var associationsPropertyInfo = editEntity.GetType().GetRuntimeProperty("Associations");
			modManager.SelectShapesAndDisplayEditor<T, ProjectAssociatedAsset>(editEntity, associationsPropertyInfo);
		}

		/// <summary>
		/// Turns the entity's associated asset IDs into map UIDs, selects those shapes, then sets
		/// the viewer's visible extent from the layer's selection extent so the shapes come into
		/// view.
		/// </summary>
		private static void SelectShapesAndDisplayEditor<T, TAssociation>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			IDatabaseEntity editEntity, System.Reflection.PropertyInfo junctionPropertyInfo) where T : MirrorableShapeBaseModel<T>, new()
			where TAssociation : AssociatedAsset
		{
			// The Select is lazy and is only enumerated inside GetUIDsForIDs. The cast throws if
			// the property does not hold TAssociation items.
			var associationIds = ((IEnumerable<TAssociation>)junctionPropertyInfo.GetValue(editEntity)).Select(s => s.AssetID);
			var shapeUIds = ((BuiltinMapLayer)modManager.MapLayer).GetUIDsForIDs(associationIds);
			modManager.MapLayer.SelectShapes(shapeUIds, true);
			modManager.ViewManager.Viewer.VisibleExtent = modManager.MapLayer.GetSelectionExtent(20);
		}

		/// <summary>
		/// Looks up the entity's Associations property and passes it to the callback with the given
		/// edit action; the callback decides how the editor is shown.
		/// </summary>
		private static void ShowProjectEditor<T>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			IDatabaseEntity editEntity, Action<IDatabaseEntity, System.Reflection.PropertyInfo,
			CustomEditorEventArgs.EditAction> showAssociationEditor,
			CustomEditorEventArgs.EditAction editAction) where T : MirrorableShapeBaseModel<T>, new()
		{
			Type foreignType = editEntity.GetType();
			var associationPropertyInfo = foreignType.GetRuntimeProperty("Associations");
			var relationship = modManager.ShapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == foreignType);
			showAssociationEditor(editEntity, associationPropertyInfo, editAction);
		}

		private static void UpdateProjectAssociationsToCurrentSelection<T>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			IDatabaseEntity editEntity) where T : MirrorableShapeBaseModel<T>, new()
		{
			var associationsPropertyInfo = editEntity.GetType().GetRuntimeProperty("Associations");
			modManager.UpdateAssociationsToCurrentSelection<T, ProjectAssociatedAsset>(editEntity, associationsPropertyInfo);
		}

		/// <summary>
		/// Each existing association is deleted from the associated DB set before the list is
		/// cleared, because once the list is cleared nothing is left to delete. The list is then
		/// rebuilt from the current map selection and the entity is saved. If the selection is
		/// empty at this point, the entity is saved with no associations.
		/// </summary>
		private static void UpdateAssociationsToCurrentSelection<T, TAssociation>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			IDatabaseEntity editEntity, System.Reflection.PropertyInfo junctionPropertyInfo) 
			where T : MirrorableShapeBaseModel<T>, new() where TAssociation : AssociatedAsset
		{
			var associationsDBSet = modManager.ShapeDBSet.DBContext.GetDBSet(editEntity.DBSet.EntityInitializer).GetAssociatedDBSet(junctionPropertyInfo);
			var associations = (IList<TAssociation>) junctionPropertyInfo.GetValue(editEntity);

			foreach (TAssociation association in associations)
			{
				associationsDBSet.Delete(association);
			}
			associations.Clear();

			var selectedUIDs = modManager.MapLayer.SelectedUIDs;
			var mapSelections = modManager.GetMapSelectionData();

			modManager.PopulateEntityAssociations<T, ProjectAssociatedAsset>(junctionPropertyInfo, editEntity, mapSelections);
			editEntity.Save();
		}

		/// <summary>
		/// Appends one association per id, each pointing at editEntity.ID. Being an
		/// ObservableCollection, it raises CollectionChanged on every add.
		/// </summary>
		public static void AddAssetAssociations<T, TAssociation>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			ObservableCollection<TAssociation> associations, IDatabaseEntity editEntity, IEnumerable<int> ids)
			where T : MirrorableShapeBaseModel<T>, new() where TAssociation : AssociatedAsset, new()
		{
			foreach (var assetId in ids)
			{
				var ts = new TAssociation() { AssetID = assetId, AssociationID = editEntity.ID };
				associations.Add(ts);
			}
		}

		/// <summary>
		/// Shows the search form over the projects of the module's shapes: the project type is the
		/// one the shape type lists (see GetProjectType), its records come from the set of the
		/// shape set's relationship to it.
		/// </summary>
		private static void ShowProjectSearchForm<T>(this EntityMirrorRoadsoftModuleManager<T> modManager, ProjectSearchForm.Mode mode,
			Action<IDatabaseEntity, System.Reflection.PropertyInfo, CustomEditorEventArgs.EditAction> showAssociationEditor) where T : MirrorableShapeBaseModel<T>, new()
		{
			Type projectType = GetProjectType(typeof(T));
			// First throws InvalidOperationException when the shape set has no relationship to the
			// project type.
			var relationship = modManager.ShapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == projectType);
			IDBSet projectDBSet = modManager.ShapeDBSet.DBContext.GetDBSet(relationship.ForeignInitializer);
			// The form gets three actions on a chosen project: select its shapes on the map, open
			// its editor with EditAction.Edit, or replace its associations with the current
			// selection.
			ProjectSearchForm.Display(mode, projectDBSet,
				entity => modManager.SelectAndDisplayProjectShapes(entity),
				entity => modManager.ShowProjectEditor(entity, showAssociationEditor, CustomEditorEventArgs.EditAction.Edit),
				entity => modManager.UpdateProjectAssociationsToCurrentSelection(entity));
		}

		/// <summary>
		/// Unlike the edit command, this needs no map selection.
		/// </summary>
		private static void OpenSavedProjectList<T>(this EntityMirrorRoadsoftModuleManager<T> modManager,
			Action<IDatabaseEntity, System.Reflection.PropertyInfo, CustomEditorEventArgs.EditAction> showAssociationEditor) where T : MirrorableShapeBaseModel<T>, new()
		{
			modManager.ShowProjectSearchForm(Forms.ProjectSearchForm.Mode.OpenEdit, showAssociationEditor);
		}
	}
}
