using System;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// The layer whose shape table has the name (any case), as GetTatukLayerNameForLayer names it; null when none has.
        /// </summary>
        public static RoadsoftLayerType GetLayerForTatukLayerName(string tatukLayerName)
        {
            return RoadsoftLayerType.Modules.FirstOrDefault(layer => string.Equals(layer.GetTatukLayerNameForLayer(), tatukLayerName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
