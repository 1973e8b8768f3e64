using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its callers (T_SVGAttrib in DRAROVEL_Viewer.cs, the attribute state of an SVG
  /// symbol): the system names that an SVG text element falls back to when the symbol names no
  /// font family or text anchor. They are the SVG generic sans-serif family and the SVG
  /// text-anchor value "start" (text begins at its point), as SvgStyleState also starts with.
  /// </summary>
  internal static class DRAROVEL_RendererSvgUtils
  {
    /// <summary>Generic sans-serif font family of SVG.</summary>
    public const string SYSTEM_NAME_SANS = "sans-serif" ;

    /// <summary>SVG text-anchor that starts the text at its point.</summary>
    public const string SYSTEM_ANCHOR_START = "start" ;
  }
}
