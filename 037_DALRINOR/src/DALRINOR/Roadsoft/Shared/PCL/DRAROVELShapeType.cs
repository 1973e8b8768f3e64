/*
 * Shape kinds as single-bit flags, so values can be combined and tested with bitwise masks; Point,
 * Line, Layer16 and Polygon are second names that share the bits of their gis-prefixed members.
 */
using System;
namespace DALRINOR.Roadsoft.Shared.PCL
{
    [Flags]
    public enum DRAROVELShapeType
    {
        gisShapeTypeUnknown = 0x0001,
        gisShapeTypeDeleted = 0x0002,
        gisShapeTypePoint = 0x0004,
        gisShapeTypeMultiPoint = 0x0008,
        gisShapeTypeArc = 0x0010,           // Line
        gisShapeTypePolygon = 0x0020,
        gisShapeTypeComplex = 0x0040,
        gisShapeTypeMultiPatch = 0x0080,
        gisShapeTypeNull = 0x0100,
        Point = gisShapeTypePoint,
        Line = gisShapeTypeArc,
        /// <summary>
        /// The line type by its value, 16.
        /// </summary>
        Layer16 = gisShapeTypeArc,
        Polygon = gisShapeTypePolygon
    }
}
