/*
 * Layer shape kinds numbered 0 to 4; Line is a second name for LinearRefSegment (1).
 */
using DALRINOR.Common.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public enum RoadsoftLayerShapeType
    {
        LinearRefPoint = 0,
        LinearRefSegment,
        GeoRefPoint,
        GeoRefSegment,
        Polygon,
        Line = LinearRefSegment
    }
}
