/*
 * Declares a loader that includes a loaded plugin using a module manager and a connection
 * provider, and exposes the map layers.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IEntityMirrorPluginLoader
    {
        void IncludeEntityMirrorPlugin(LoadedPluginInfo loadedPlugin, IEntityMirrorRoadsoftModuleManager emModManager, IDBConnectionProvider connectionInfo);
        EntityMirrorMapLayerList EntityMirrorMapLayerList { get; }
    }
}
