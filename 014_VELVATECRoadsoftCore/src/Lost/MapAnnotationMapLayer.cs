using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The built-in layer of the map annotations; it adds nothing to the built-in layer's loading,
    /// styling and selection.
    /// </summary>
    public class MapAnnotationMapLayer : BuiltinMapLayer
    {
        public MapAnnotationMapLayer(string ttkLayerName, int viewLayerID)
            : base(RoadsoftLayerType.MapAnnotation, ttkLayerName, viewLayerID)
        {
        }
    }
}
