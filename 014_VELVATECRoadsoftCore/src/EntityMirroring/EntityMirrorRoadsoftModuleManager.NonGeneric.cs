/*
 * Abstract, non-generic base for module managers that mirror map shape entities. All managers
 * share a static registry that holds one manager per module type, and each manager leaves it when
 * disposed. A manager can be linked to a network module: when that module's dock form closes, the
 * manager runs its cleanup and unlinks itself. Subclasses supply the forms, the selection handling
 * and the report setup. The base raises the asset events, and Load builds the generic subclass and
 * sets its DBSet.
 */
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    using DALRINOR.Common;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.Utils;
    using DALRINOR.Entity;
    using DALRINOR.Entity.Storage;
    using DALRINOR.Entity.View.WinForms;
    using DALRINOR.MapComponent;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
    using DALRINOR.WinForms.Controls;
    using Microsoft.SqlServer.MessageBox;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;
    using VELVATEC.Roadsoft.Shared;

    public abstract class EntityMirrorRoadsoftModuleManager : ModuleManagerBase, IEntityMirrorRoadsoftModuleManager
    {
        public abstract void SelectShapeByAssetID(int infoFeatureID);

        public abstract IMirrorableShapeEntity CurrentSelection { get; }
        public abstract int CurrentModuleSelectionUID { get; }
        public abstract Bitmap ModuleBitmap { get; }
        public abstract RoadsoftLayerType RSLayerType { get; }

        private ModuleSelectionManager _ModuleSelectionManager;

        public abstract void BindForm();

        public abstract void EditAssetLocation(int assetID);

        /// <summary>
        /// Code that gets called before the print form is shown that sets up the reports
        /// needed for this module
        /// </summary>
        protected abstract void InitializeReportEngine();

        public abstract EntityMirrorModuleDockParentForm ModuleDockParent { get; protected set; }

        public abstract void UpdateCurrentSelection();

        public abstract void InitializeModuleForms();

        public abstract void ClearForms();

        public abstract void DeleteCurrentModuleSelection(Form parent);

        /// <summary>
        /// You should assume that form initialization has not occurred when this is called
        /// </summary>
        protected abstract void CloseModuleCleanup();

        /// <summary>
        /// This should be called by the module when an asset is deleted through a module form.
        /// </summary>
        public void NotifyAssetDeleted() => OnAssetDeleted();
        public event EventHandler AssetLocationEdited;
        public event EventHandler AssetDeleted;
        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void OnAssetDeleted()
        {
            AssetDeleted?.Invoke(this, EventArgs.Empty);
        }

        protected internal NetworkModule NetworkModule
        {
            get => networkModule;
            // Unhooks the old dock form before replacing it, so a form that was already swapped
            // out cannot later trigger cleanup or clear the new module. The tab gets a " (Read
            // Only)" suffix when the user's permission for the dock parent's module is anything
            // other than ReadWrite.
            set
            {
                if (networkModule != null)
                {
                    networkModule.DockParentForm.Closed -= NetworkModuleDockParentForm_Closed;
                }
                networkModule = value;
                if (networkModule != null)
                {
                    networkModule.DockParentForm.Closed += NetworkModuleDockParentForm_Closed;
                }

                if (networkModule != null && ModuleDockParent != null && CoreUtils.GlobalUserInfo[ModuleDockParent.Module] != ModulePermissions.ReadWrite)
                {
                    networkModule.DockParentForm.TabText += " (Read Only)";
                }
            }
        }

        /// <summary>
        /// Cleanup runs first, then the NetworkModule setter detaches this handler. Any exception
        /// is shown to the user instead of escaping the form's Closed event.
        /// </summary>
        private void NetworkModuleDockParentForm_Closed(object sender, EventArgs e)
        {
            try
            {
                CloseModuleCleanup();
                NetworkModule = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Used to control shared classes by the core shapefile modules that need to notify each other of changes
        /// </summary>
        public ModuleSelectionManager ModuleSelectionManager =>
            _ModuleSelectionManager ?? (_ModuleSelectionManager = new ModuleSelectionManager(true));

        /// <summary>
        /// Static, so the registry is shared by every manager of every shape type.
        /// </summary>
        private static readonly List<EntityMirrorRoadsoftModuleManager> _LoadedModules = new List<EntityMirrorRoadsoftModuleManager>();
        public static IEnumerable<EntityMirrorRoadsoftModuleManager> LoadedModules => _LoadedModules;

        /// <summary>
        /// A manager is registered only if no loaded manager already has the same ModuleType. A
        /// later duplicate stays out of the list, so its Disposed check finds nothing and the first
        /// manager keeps its place.
        /// </summary>
        protected EntityMirrorRoadsoftModuleManager(RoadsoftModuleType module)
        {
            if (!_LoadedModules.Any(manager => manager.ModuleType == module))
            {
                _LoadedModules.Add(this);
            }

            // Removes the manager from the registry on dispose, so LoadedModules does not keep
            // returning disposed managers.
            Disposed += (sender, args) =>
            {
                if (_LoadedModules.Contains(this))
                {
                    _LoadedModules.Remove(this);
                }
            };
        }

        public IRoadsoftShapeDBSet DBSet { get; protected set; }

        protected EntityMirrorLookupManager _Lookups;

        public override ILookupManager Lookups => _Lookups;

        /// <summary>
        /// Uses the same field that Lookups exposes, but setting it through here also raises a
        /// property-changed notification.
        /// </summary>
        internal EntityMirrorLookupManager LookupManager
        {
            get => _Lookups;
            set
            {
                _Lookups = value;
                OnPropertyChanged(nameof(LookupManager));
            }
        }

        private NetworkModule networkModule;
        /// <summary>
        /// DBSet is assigned by the object initializer after the constructor returns, so it is
        /// still null while the subclass constructor runs unless that constructor sets it.
        /// </summary>
        public static EntityMirrorRoadsoftModuleManager<T> Load<T>(DBContext dbContext, RoadsoftShapeDBSet<T> dbSet, MapShapeLayerAttribute shapeLayerDefinition,
            RoadsoftLayerType rsLayer, RoadsoftModuleType module, ResourceManager resourceManager, List<AssetAction> menuItems)
            where T : MirrorableShapeBaseModel<T>, new()
        {
            return new EntityMirrorRoadsoftModuleManager<T>(
                    dbContext, dbSet, shapeLayerDefinition, rsLayer, module, resourceManager, menuItems)
            { DBSet = dbSet };
        }

        /// <summary>
        /// Public wrapper that passes the layer type to SneakyLoadLayer.
        /// </summary>
        public void LoadLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType layerType) => SneakyLoadLayer(layerType);

        /// <summary>
        /// The report engine must be set up before the base class shows the reports form.
        /// </summary>
        protected override void ShowReportsForm()
        {
            InitializeReportEngine();
            base.ShowReportsForm();
        }

        public void ShowReports()
        {
            ShowReportsForm();
        }

        /// <summary>
        /// Relies on DBSet already being set, as Load does. The cast throws if MapLayer is not an
        /// EntityMirrorMapLayer.
        /// </summary>
        public void InitializeModuleSelector(bool isNetworkSelection)
        {
            ModuleSelectionManager.Initialize((EntityMirrorMapLayer)MapLayer, DBSet, isNetworkSelection);
        }

        /// <summary>
        /// Virtual, so subclasses can override how a location edit is announced.
        /// </summary>
        protected virtual void OnAssetLocationEdited() => AssetLocationEdited?.Invoke(this, EventArgs.Empty);
    }
}
