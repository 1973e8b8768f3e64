using System.Drawing;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// The print settings of a viewer (title, subtitle, their fonts and colours) and the map of an
    /// extent printed into a rectangle of the page that a print page handler lays out.
    /// </summary>
    public partial interface IGIS_Viewer
    {
        /// <summary>Print title.</summary>
        string PrintTitle { get; set; }

        /// <summary>Print subtitle.</summary>
        string PrintSubtitle { get; set; }

        /// <summary>Font for print title.</summary>
        Font PrintTitleFont { get; set; }

        /// <summary>Font for print subtitle.</summary>
        Font PrintSubtitleFont { get; set; }

        /// <summary>Font color for print title.</summary>
        Color PrintTitleFontColor { get; set; }

        /// <summary>Font color for print subtitle.</summary>
        Color PrintSubtitleFontColor { get; set; }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed.
        /// </summary>
        /// <param name="_canvas">canvas of the page event</param>
        /// <param name="_rect">rectangle on the page</param>
        /// <param name="_extent">extent to print</param>
        /// <param name="_scale">scale to print at, 0 to fit the extent; returns the scale used</param>
        void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, DRAROVEL_Extent _extent, ref double _scale );
    }
}
