/*
 * Carries map layers, coordinate units and a shape together. All three are set once by the
 * constructor with no checks and are read-only afterwards.
 */
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
	public class NearbyShapesSelectionData
	{
		public MapLayerBindingList<MapLayer> MapLayers { get; }
		public DRAROVEL_CSUnits Units { get; }
		public DRAROVEL_Shape Shape { get; }

		public NearbyShapesSelectionData(MapLayerBindingList<MapLayer> visibleMapLayers, DRAROVEL_CSUnits units, DRAROVEL_Shape shape)
		{
			MapLayers = visibleMapLayers;
			Units = units;
			Shape = shape;
		}

	}
}
