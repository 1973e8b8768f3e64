/*
 * Base class for module providers that tie a DBContext and a ResourceManager to the shared module
 * registry of EntityMirrorArchitecture. The constructor registers the instance. Dispose
 * unregisters it and then raises Disposed, so the provider stays in the registry from construction
 * until Dispose is called. Update state and the module list are set from outside, through
 * MarkAsUpdated and SetModules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [SuppressMessage("ReSharper", "LocalizableElement")]
    public abstract class EntityMirrorModuleProvider : IEntityMirrorModuleProvider
    {
        #region Fields

        /// <summary>
        /// Only MarkAsUpdated sets this, so it stays false until that method is called.
        /// </summary>
        protected internal bool Updated { get; set; }
        protected internal Version UpdatedTo { get; set; }
        protected internal Version UpdatedFrom { get; set; }

        internal IEnumerable<RoadsoftModuleType> _Modules;

        #endregion Fields

        #region Properties
        
        public DBContext DBContext { get; }
        public ResourceManager ResourceManager { get; }
        public virtual List<AssetAction> MenuItems { get; set; }
        public IEnumerable<RoadsoftModuleType> Modules => _Modules;

        #endregion Properties
        #region Constructors

        public void Dispose(bool disposing)
        {
            // The provider is unregistered before Disposed is raised, so handlers already find it
            // gone from the registry.
            EntityMirrorArchitecture.ModuleProviderRegistry.UnregisterModuleProvider(this);
            this.OnDisposed();
        }

        public event EventHandler Disposed;

        protected EntityMirrorModuleProvider(DBContext dbContext, ResourceManager resourceManager)
        {
            DBContext = dbContext;
            ResourceManager = resourceManager;
            // Registration happens in the base constructor, before any derived constructor body
            // runs. The registry can therefore receive a provider whose derived fields are still
            // unset.
            EntityMirrorArchitecture.ModuleProviderRegistry.RegisterModuleProvider(this, DBContext);
        }

        #endregion Constructors

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged Members
        #region Disposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion Disposable Members

        public void MarkAsUpdated(Version emVersion, Version currRSVersion)
        {
            // Records the version the mirror was at and the current version it was brought to; the
            // Updated flag is set last.
            UpdatedFrom = emVersion;
            UpdatedTo = currRSVersion;
            this.Updated = true;
        }

        public void SetModules(IEnumerable<RoadsoftModuleType> modules)
        {
            this._Modules = modules;
        }
        protected virtual void OnDisposed()
        {
            this.Disposed?.Invoke(this, EventArgs.Empty);
        }
        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region IViewManager Members

        public virtual void Initialize(IEntityMirrorPluginLoader viewManager, IDBConnectionProvider connectionInfo, Version releaseVersion)
        {
            // Forwards to the shared registry, so the arguments apply to the whole registry and
            // not only to this provider.
            EntityMirrorArchitecture.ModuleProviderRegistry.Initialize(viewManager, connectionInfo, releaseVersion);
        }

        #endregion IViewManager Members
    }
}
