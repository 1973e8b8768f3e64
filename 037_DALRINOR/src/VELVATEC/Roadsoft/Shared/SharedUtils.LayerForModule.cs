using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// The map layer of the module (its LayerID); Unknown for a module without a layer.
        /// </summary>
        public static RoadsoftLayerType GetLayerForModule(this RoadsoftModuleType module)
        {
            return RoadsoftLayerType.Modules.FirstOrDefault(layer => layer.ID == module.LayerID) ?? RoadsoftLayerType.Unknown;
        }
    }
}
