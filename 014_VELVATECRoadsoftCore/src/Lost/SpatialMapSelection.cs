using System.Data;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// What a spatial look-up around a shape works on: the shape, the layers searched for shapes near it,
    /// the units of the shape's coordinates, and, where the map shows one, the scratch layer holding the
    /// search area drawn around the shape, the layer of the shape and its attribute rows.
    /// </summary>
    public class SpatialMapSelection
    {
        /// <summary>
        /// A selection holding no shape: nothing is searched.
        /// </summary>
        public SpatialMapSelection(DRAROVEL_LayerVector scratchLayer)
            : this(scratchLayer, null, null, null, null, null)
        {
        }

        public SpatialMapSelection(DRAROVEL_LayerVector scratchLayer, MapLayerBindingList<MapLayer> layersToSearch, DRAROVEL_CSUnits units,
            DRAROVEL_Shape shape, MapLayer shapeLayer, DataTable shapeInfo)
        {
            ScratchLayer = scratchLayer;
            LayersToSearch = layersToSearch;
            Units = units;
            Shape = shape;
            ShapeLayer = shapeLayer;
            ShapeInfo = shapeInfo;
        }

        /// <summary>The scratch layer holding the search area drawn around the shape, or null.</summary>
        public DRAROVEL_LayerVector ScratchLayer { get; }

        /// <summary>The layers searched for shapes near the shape, or null.</summary>
        public MapLayerBindingList<MapLayer> LayersToSearch { get; }

        /// <summary>The units of the shape's coordinates.</summary>
        public DRAROVEL_CSUnits Units { get; }

        /// <summary>The shape looked around, or null.</summary>
        public DRAROVEL_Shape Shape { get; }

        /// <summary>The layer that holds the shape, or null.</summary>
        public MapLayer ShapeLayer { get; }

        /// <summary>The attribute rows of the shape, or null.</summary>
        public DataTable ShapeInfo { get; }
    }
}
