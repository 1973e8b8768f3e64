// Written from its caller (MapPolylineRecord.Write, the polyline record writer): the header of one section
// (part) of a multi-section polyline, which MapPolylineRecord fills per part and hands to the coordinate block
// (pbx.uVqL). Its readable form is T_Section (T_Feature.cs, out).
namespace Internal
{
  using System;

  using LorlaRel.RENNORIX.Internal;

  /// <summary>
  /// Header of one section of a polyline or region in a .MAP file.
  /// </summary>
  internal struct MapSectionHeader
  {
    /// <summary>Number of vertices of the section.</summary>
    internal Int32 VertexCount ;
    /// <summary>Number of holes of the section.</summary>
    internal UInt16 HoleCount ;
    /// <summary>Bounds of the section in the file's integer coordinates.</summary>
    internal MapIntBox Bounds ;
    /// <summary>Offset of the section's vertices from the start of the shape's data.</summary>
    internal Int32 VertexOffset ;
    /// <summary>Index of the section's first vertex among all the shape's vertices.</summary>
    internal Int32 FirstVertex ;
  }
}
