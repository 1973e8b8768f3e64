using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// A GDI-style canvas over a System.Drawing.Graphics, as a print page handler draws on it: a
    /// font and a brush that stay set between calls, text out at a point, filled and framed
    /// rectangles. The map itself and printable controls are drawn through the print manager
    /// that raised the page event (see PrintManager).
    /// </summary>
    public partial class DRAROVEL_GDI
    {
        [ThreadStatic]
        private static DRAROVEL_PrintManagerAbstract FPrintManager;

        private readonly Graphics FGraphics;
        private readonly DRAROVEL_GDIFont FFont = new DRAROVEL_GDIFont();
        private readonly DRAROVEL_GDIBrush FBrush = new DRAROVEL_GDIBrush();

        /// <summary>
        /// Creates a canvas drawing on the given graphics.
        /// </summary>
        /// <param name="_graphics">graphics to draw on</param>
        public DRAROVEL_GDI( Graphics _graphics )
        {
            FGraphics = _graphics;
        }

        /// <summary>
        /// The canvas of a page event's graphics.
        /// </summary>
        public static implicit operator DRAROVEL_GDI( Graphics _graphics )
        {
            return _graphics == null ? null : new DRAROVEL_GDI( _graphics );
        }

        /// <summary>
        /// The print manager whose page event runs on this thread; null outside a page event.
        /// </summary>
        public static DRAROVEL_PrintManagerAbstract PrintManager {
            get { return FPrintManager; }
            internal set { FPrintManager = value; }
        }

        /// <summary>Graphics drawn on.</summary>
        public Graphics Graphics { get { return FGraphics; } }

        /// <summary>Font of TextOut and TextHeight.</summary>
        public DRAROVEL_GDIFont Font { get { return FFont; } }

        /// <summary>Brush of FillRect and FrameRect.</summary>
        public DRAROVEL_GDIBrush Brush { get { return FBrush; } }

        /// <summary>
        /// Draws the text with its top-left corner at the point, in the font's colour.
        /// </summary>
        public void TextOut( int _x, int _y, string _text )
        {
            if ( string.IsNullOrEmpty( _text ) ) return;
            using ( Font font = FFont.CreateFont() )
            using ( SolidBrush brush = new SolidBrush( FFont.Color ) )
                FGraphics.DrawString( _text, font, brush, _x, _y );
        }

        /// <summary>
        /// Height of the text in the current font.
        /// </summary>
        public int TextHeight( string _text )
        {
            using ( Font font = FFont.CreateFont() )
                return (int)Math.Ceiling( FGraphics.MeasureString( string.IsNullOrEmpty( _text ) ? " " : _text, font ).Height );
        }

        /// <summary>
        /// Width of the text in the current font.
        /// </summary>
        public int TextWidth( string _text )
        {
            using ( Font font = FFont.CreateFont() )
                return (int)Math.Ceiling( FGraphics.MeasureString( _text ?? "", font ).Width );
        }

        /// <summary>
        /// Fills the rectangle with the brush.
        /// </summary>
        public void FillRect( Rectangle _rect )
        {
            using ( Brush brush = FBrush.CreateBrush() ) {
                if ( brush != null )
                    FGraphics.FillRectangle( brush, _rect );
            }
        }

        /// <summary>
        /// Draws a one pixel border of the rectangle in the brush's colour.
        /// </summary>
        public void FrameRect( Rectangle _rect )
        {
            using ( Pen pen = new Pen( FBrush.Color, 1 ) )
                FGraphics.DrawRectangle( pen, _rect.X, _rect.Y, _rect.Width - 1, _rect.Height - 1 );
        }
    }

    /// <summary>
    /// Font of a DRAROVEL_GDI canvas.
    /// </summary>
    public class DRAROVEL_GDIFont
    {
        /// <summary>Face name.</summary>
        public string Name { get; set; } = "Arial";

        /// <summary>Size in points.</summary>
        public int Size { get; set; } = 10;

        /// <summary>Style.</summary>
        public FontStyle Style { get; set; } = FontStyle.Regular;

        /// <summary>Colour of the text.</summary>
        public Color Color { get; set; } = Color.Black;

        /// <summary>
        /// Takes the face, size and style of the font; a null font leaves the settings as they are.
        /// </summary>
        public void Assign( Font _font )
        {
            if ( _font == null ) return;
            Name = _font.Name;
            Size = (int)Math.Round( _font.SizeInPoints );
            Style = _font.Style;
        }

        internal Font CreateFont()
        {
            return new Font( Name, Math.Max( 1, Size ), Style, GraphicsUnit.Point );
        }
    }

    /// <summary>
    /// Brush of a DRAROVEL_GDI canvas.
    /// </summary>
    public class DRAROVEL_GDIBrush
    {
        /// <summary>Colour.</summary>
        public Color Color { get; set; } = Color.White;

        /// <summary>Style; Clear fills nothing.</summary>
        public DRAROVEL_BrushStyle Style { get; set; } = DRAROVEL_BrushStyle.Solid;

        internal Brush CreateBrush()
        {
            switch ( Style ) {
                case DRAROVEL_BrushStyle.Clear      : return null;
                case DRAROVEL_BrushStyle.Horizontal : return new HatchBrush( HatchStyle.Horizontal, Color, Color.Transparent );
                case DRAROVEL_BrushStyle.Vertical   : return new HatchBrush( HatchStyle.Vertical, Color, Color.Transparent );
                case DRAROVEL_BrushStyle.FDiagonal  : return new HatchBrush( HatchStyle.ForwardDiagonal, Color, Color.Transparent );
                case DRAROVEL_BrushStyle.BDiagonal  : return new HatchBrush( HatchStyle.BackwardDiagonal, Color, Color.Transparent );
                case DRAROVEL_BrushStyle.Cross      : return new HatchBrush( HatchStyle.Cross, Color, Color.Transparent );
                case DRAROVEL_BrushStyle.DiagCross  : return new HatchBrush( HatchStyle.DiagonalCross, Color, Color.Transparent );
                default                             : return new SolidBrush( Color );
            }
        }
    }
}
