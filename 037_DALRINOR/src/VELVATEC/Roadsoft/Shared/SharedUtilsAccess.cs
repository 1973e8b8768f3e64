using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Hands SharedUtils to the portable code (SharedRoadsoftUtils.SharedUtils).
    /// </summary>
    public class SharedUtilsAccess : ISharedUtils
    {
        public RoadsoftModuleType GetModuleForLayer(RoadsoftLayerType layer)
        {
            return SharedUtils.GetModuleForLayer(layer);
        }
    }
}
