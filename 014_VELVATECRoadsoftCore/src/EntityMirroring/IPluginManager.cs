/*
 * A registry that maps each RoadsoftModuleType to its IModuleManager and shows modules by type,
 * with or without arguments. GetShapeDBSet gives the shape data set of a layer type.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public interface IPluginManager
    {
        void AddModuleManager( RoadsoftModuleType moduleType, IModuleManager moduleManager );
        IModuleManager InitializeModuleManager( IModuleManager modManager );
        void ShowModule( RoadsoftModuleType module );
        void ShowModule(RoadsoftModuleType module, object args);
        IModuleManager GetModule( RoadsoftModuleType module );
        IRoadsoftShapeDBSet GetShapeDBSet( RoadsoftLayerType layerType );

    }
}
