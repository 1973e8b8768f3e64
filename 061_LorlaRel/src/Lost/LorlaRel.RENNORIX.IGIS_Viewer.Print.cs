using System;
using System.Drawing;
using LorlaRel.RENNORIX;

// The print title and subtitle, their fonts and colours, and PrintRect of IGIS_Viewer, for each
// class that implements it: the settings are kept in fields, the map is printed through the
// print manager whose page event runs (DRAROVEL_GDI.PrintMap). The window based WinForms viewer
// has its settings in its own partial file and its PrintRect in DRAROVEL_ViewerWnd.Print.cs.

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Viewer
    {
        private string FPrintTitle;
        private string FPrintSubtitle;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;

        /// <summary>Print title.</summary>
        public string PrintTitle { get { return FPrintTitle; } set { FPrintTitle = value; } }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle { get { return FPrintSubtitle; } set { FPrintSubtitle = value; } }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont { get { return FPrintTitleFont; } set { FPrintTitleFont = value; } }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont { get { return FPrintSubtitleFont; } set { FPrintSubtitleFont = value; } }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor { get { return FPrintTitleFontColor; } set { FPrintTitleFontColor = value; } }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor { get { return FPrintSubtitleFontColor; } set { FPrintSubtitleFontColor = value; } }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( this, _rect, _extent, ref _scale );
        }
    }
}

namespace LorlaRel.RENNORIX.Common
{
    public partial class DRAROVEL_ViewerBmp
    {
        private string FPrintTitle;
        private string FPrintSubtitle;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;

        /// <summary>Print title.</summary>
        public string PrintTitle { get { return FPrintTitle; } set { FPrintTitle = value; } }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle { get { return FPrintSubtitle; } set { FPrintSubtitle = value; } }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont { get { return FPrintTitleFont; } set { FPrintTitleFont = value; } }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont { get { return FPrintSubtitleFont; } set { FPrintSubtitleFont = value; } }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor { get { return FPrintTitleFontColor; } set { FPrintTitleFontColor = value; } }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor { get { return FPrintSubtitleFontColor; } set { FPrintSubtitleFontColor = value; } }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( this, _rect, _extent, ref _scale );
        }
    }
}

namespace LorlaRel.RENNORIX.PVL
{
    public partial class DRAROVEL_PvlViewerWnd
    {
        private string FPrintTitle;
        private string FPrintSubtitle;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;

        /// <summary>Print title.</summary>
        public string PrintTitle { get { return FPrintTitle; } set { FPrintTitle = value; } }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle { get { return FPrintSubtitle; } set { FPrintSubtitle = value; } }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont { get { return FPrintTitleFont; } set { FPrintTitleFont = value; } }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont { get { return FPrintSubtitleFont; } set { FPrintSubtitleFont = value; } }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor { get { return FPrintTitleFontColor; } set { FPrintTitleFontColor = value; } }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor { get { return FPrintSubtitleFontColor; } set { FPrintSubtitleFontColor = value; } }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( this, _rect, _extent, ref _scale );
        }
    }
}

namespace LorlaRel.RENNORIX.PVL
{
    public partial class DRAROVEL_PvlViewerBmp
    {
        private string FPrintTitle;
        private string FPrintSubtitle;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;

        /// <summary>Print title.</summary>
        public string PrintTitle { get { return FPrintTitle; } set { FPrintTitle = value; } }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle { get { return FPrintSubtitle; } set { FPrintSubtitle = value; } }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont { get { return FPrintTitleFont; } set { FPrintTitleFont = value; } }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont { get { return FPrintSubtitleFont; } set { FPrintSubtitleFont = value; } }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor { get { return FPrintTitleFontColor; } set { FPrintTitleFontColor = value; } }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor { get { return FPrintSubtitleFontColor; } set { FPrintSubtitleFontColor = value; } }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( this, _rect, _extent, ref _scale );
        }
    }
}

namespace Internal
{
    internal partial class PvlViewerBmpWinForms
    {
        private string FPrintTitle;
        private string FPrintSubtitle;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;

        /// <summary>Print title.</summary>
        public string PrintTitle { get { return FPrintTitle; } set { FPrintTitle = value; } }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle { get { return FPrintSubtitle; } set { FPrintSubtitle = value; } }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont { get { return FPrintTitleFont; } set { FPrintTitleFont = value; } }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont { get { return FPrintSubtitleFont; } set { FPrintSubtitleFont = value; } }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor { get { return FPrintTitleFontColor; } set { FPrintTitleFontColor = value; } }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor { get { return FPrintSubtitleFontColor; } set { FPrintSubtitleFontColor = value; } }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( this, _rect, _extent, ref _scale );
        }
    }
}

namespace Internal
{
    partial class PvlViewerWndWinForms
    {
        private string FPrintTitle;
        private string FPrintSubtitle;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;

        /// <summary>Print title.</summary>
        public string PrintTitle { get { return FPrintTitle; } set { FPrintTitle = value; } }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle { get { return FPrintSubtitle; } set { FPrintSubtitle = value; } }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont { get { return FPrintTitleFont; } set { FPrintTitleFont = value; } }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont { get { return FPrintSubtitleFont; } set { FPrintSubtitleFont = value; } }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor { get { return FPrintTitleFontColor; } set { FPrintTitleFontColor = value; } }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor { get { return FPrintSubtitleFontColor; } set { FPrintSubtitleFontColor = value; } }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( this, _rect, _extent, ref _scale );
        }
    }
}

namespace LorlaRel.RENNORIX.WPF
{
    public partial class DRAROVEL_ViewerWnd
    {
        private string FPrintTitle;
        private string FPrintSubtitle;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;

        /// <summary>Print title.</summary>
        public string PrintTitle { get { return FPrintTitle; } set { FPrintTitle = value; } }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle { get { return FPrintSubtitle; } set { FPrintSubtitle = value; } }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont { get { return FPrintTitleFont; } set { FPrintTitleFont = value; } }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont { get { return FPrintSubtitleFont; } set { FPrintSubtitleFont = value; } }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor { get { return FPrintTitleFontColor; } set { FPrintTitleFontColor = value; } }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor { get { return FPrintSubtitleFontColor; } set { FPrintSubtitleFontColor = value; } }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( this, _rect, _extent, ref _scale );
        }
    }
}
