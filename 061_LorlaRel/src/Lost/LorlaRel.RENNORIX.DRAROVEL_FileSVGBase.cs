// Stand-in: the SVG file engine (the parsed SVG document DRAROVEL_FileSVGBase and its loader
// DRAROVEL_FileSVGLoader) is lost. The kernel names it only through DRAROVEL_FileSVG, to open .svg/.svgz
// symbols; loading one raises EGIS_Exception ("format not available"), so no SVG symbol is ever built
// and nothing is drawn from an empty document.
using System;
using System.IO;
using System.Drawing;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// SVG document of a symbol; here always empty (the SVG engine is not available).
    /// </summary>
    internal class DRAROVEL_FileSVGBase
    {
        internal static EGIS_Exception notAvailable()
        {
            return new EGIS_Exception( "format not available", "SVG", 0 );
        }

        public RectangleF ViewBox     { get { return RectangleF.Empty; } }
        public PointF     CenterPoint { get { return PointF.Empty; } }
        public RectangleF LabelBox    { get { return RectangleF.Empty; } }
        public RectangleF BoundryBox  { get { return RectangleF.Empty; } }

        /// <summary>
        /// Raises EGIS_Exception: the SVG engine is not available.
        /// </summary>
        public void Draw( DRAROVEL_RendererAbstract _canvas, PointF _origin, PointF _offset,
                          double _symSin, double _symCos, double _symRot, double _symScale, double _symScaleX,
                          DRAROVEL_Color _symColor1, DRAROVEL_Color _symColor2 )
        {
            throw notAvailable();
        }
    }

    /// <summary>
    /// Reads an SVG file or stream into a DRAROVEL_FileSVGBase; here it raises EGIS_Exception.
    /// </summary>
    internal class DRAROVEL_FileSVGLoader
    {
        public DRAROVEL_FileSVGLoader( DRAROVEL_FileSVGBase _base )
        {
        }

        public void LoadFromFile( string _path )
        {
            throw DRAROVEL_FileSVGBase.notAvailable();
        }

        public void LoadFromStream( Stream _stream )
        {
            throw DRAROVEL_FileSVGBase.notAvailable();
        }
    }
}
