using System.Collections.Generic;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Holds a set of map layers, one of which is the active one.
    /// </summary>
    public interface IMapLayersCurrencyManager<T> where T : MapLayer
    {
        IEnumerable<T> MapLayers { get; }
    }
}
