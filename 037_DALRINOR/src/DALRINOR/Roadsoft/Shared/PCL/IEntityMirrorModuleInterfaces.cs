/*
 * Declares the contracts for entity-mirror modules. A provider manager registers and unregisters
 * module providers, each paired with a DBContext. Managers and providers share one Initialize
 * signature that takes the plugin loader, a connection provider and a release version. Providers
 * also raise property-change notifications and are disposable. Map layers are looked up by
 * RoadsoftLayerType, and Contains checks for one before the indexer is used.
 */
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL {
    public interface IEntityMirroModuleProviderManager {
        void UnregisterModuleProvider(EntityMirrorModuleProvider entityMirrorModuleProvider);
        void RegisterModuleProvider(EntityMirrorModuleProvider entityMirrorModuleProvider, DBContext dbContext);
        void Initialize(IEntityMirrorPluginLoader viewManager, IDBConnectionProvider connectionInfo,
            System.Version releaseVersion);
    }


    public interface IEntityMirrorModuleProvider : INotifyPropertyChanged, System.IDisposable {
        void Initialize(IEntityMirrorPluginLoader viewManager, IDBConnectionProvider connectionInfo,
            System.Version releaseVersion);
    }


    public interface IEntityMirrorMapLayerList {
        bool Contains(RoadsoftLayerType layerType);
        IEntityMirrorMapLayer this[RoadsoftLayerType layerType] { get; }
    }

    public interface IEntityMirrorMapLayer {
        void RefreshLabelManager();
        RoadsoftLayerType RSLayerType { get; }
    }
}
