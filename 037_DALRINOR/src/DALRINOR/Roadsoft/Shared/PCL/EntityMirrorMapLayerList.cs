/*
 * Wraps a sequence of map layers for lookup by layer type; the sequence is kept as given, so each
 * call enumerates it again.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class EntityMirrorMapLayerList
         : IEntityMirrorMapLayerList
    {
        private readonly IEnumerable<IEntityMirrorMapLayer> _Layers;

        public EntityMirrorMapLayerList(IEnumerable<IEntityMirrorMapLayer> entityMirrorMapLayers)
        {
            _Layers = entityMirrorMapLayers;
        }

        public bool Contains(RoadsoftLayerType layerType)
        {
            return _Layers.Any(layer => layer.RSLayerType == layerType);
        }

        /// <summary>
        /// Returns the first layer of that type, or null when none matches.
        /// </summary>
        public IEntityMirrorMapLayer this[RoadsoftLayerType layerType] =>
             _Layers.FirstOrDefault(layer => layer.RSLayerType == layerType);
    }
}
