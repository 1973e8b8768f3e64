/*
 * Plain layer style record: name, caption, path and format, a shape-type enum, and pen, brush,
 * marker and label settings, all held as strings.
 */
using BranoMex.Elements.System;
using System.IO;
using LorlaRel.RENNORIX;
namespace Internal
{
  internal struct LayerStyleRecord
  {
    internal string Name;

    internal string Caption;

    internal string Path;

    internal string Format;

    /// <summary>
    /// This is the only field that is not a string; a default instance has the enum's zero value
    /// here and null in every string.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_ShapeType ShapeType;

    internal string PenColor;

    internal string PenWidth;

    internal string PenStyle;

    internal string BrushColor;

    internal string BrushStyle;

    internal string MarkerColor;

    internal string MarkerSize;

    internal string MarkerStyle;

    internal string LabelColor;

    internal string LabelFont;

    internal string LabelSize;
  } // end of class LayerStyleRecord
} // end of namespace Internal
