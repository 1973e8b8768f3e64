/*
 * Draws a bitmap on a WinForms control, either at natural size from the top-left corner or scaled
 * down and centred, unless a paint event is set, in which case that event takes over painting
 * entirely.
 */
namespace Internal
{
    using System ;
    using System.Drawing ;
    using System.Windows.Forms ;
    using LorlaRel.RENNORIX ;
    using LorlaRel.RENNORIX.PVL ;

    // Implementation version of TDrawBox, which can be zoomed

    internal class ZoomableDrawBox : Control
    {
        public Bitmap              _absolute   ;
        public bool                _centered   ;
        public DRAROVEL_PvlEvent       _paintEvent ;

        protected override void OnPaint(PaintEventArgs pe)
        {
            // A set _paintEvent replaces all drawing, including base.OnPaint and the bitmap.
            if ( _paintEvent != null )
            {
                _paintEvent( pe ) ;
                return ;
            }

            base.OnPaint(pe) ;

            if ( _absolute != null )
            {
                Brush _br   = new SolidBrush ( BackColor ) ;
                int wi      = _absolute.Width      ;
                int hi      = _absolute.Height     ;

                if ( _centered )
                {
                    int Wi      ;
                    int Hi      ;
                    // An image that fits is drawn at natural size, so centring never enlarges it.
                    if( ( wi <= Width ) && ( hi <= Height ) )
                    {
                        Wi      = wi ;
                        Hi      = hi ;
                    }
                    else
                    if( ( wi / ( double)( Width ) ) > ( hi / ( double ) ( Height ) ) )
                    {
                        // The image is proportionally wider than the control, so width is fitted
                        // and height follows: 800x400 in 200x200 gives ratios 4 and 2, so it is
                        // drawn as 200x100 at (0, 50).
                        Wi      = Width   ;
                        Hi      = (int)(LorlaRel.RTL.__Global.RoundS(Width  / (double)(wi) * hi)) ;
                    }
                    else
                    {
                        // Otherwise height is fitted and width is scaled by the same factor, which
                        // keeps the aspect ratio.
                        Wi      = (int)(LorlaRel.RTL.__Global.RoundS(Height / (double)(hi) * wi)) ;
                        Hi      = Height  ;
                    }

                    // The whole control is cleared first so that the bands around the centred
                    // image show BackColor.
                    pe.Graphics.FillRectangle( _br, 0, 0, Width, Height ) ;
                    pe.Graphics.DrawImage    (
                                               _absolute, ( Width  - Wi ) / 2, ( Height - Hi ) / 2,
                                               Wi, Hi
                                             ) ;
                }
                else
                {
                    // Unscaled mode clears only the image area; any part beyond the control's
                    // bounds is clipped.
                    pe.Graphics.FillRectangle( _br, 0, 0, wi, hi ) ;
                    pe.Graphics.DrawImage( _absolute, 0, 0, wi, hi ) ;
                }
            }
        }

        /// <inheritdoc/>
        public ZoomableDrawBox( System.Windows.Forms.Control _parent, String _text, int _left, int _top, int _width, int _height)
                 : base( _parent, _text, _left, _top, _width, _height)
        {
        }

        /// <inheritdoc/>
        public ZoomableDrawBox( System.Windows.Forms.Control _parent, String _text )
                 : base( _parent, _text)
        {
        }

        /// <inheritdoc/>
        public ZoomableDrawBox( String _text, int _left, int _top, int _width, int _height)
                 : base( _text, _left, _top, _width, _height)
        {
        }

        /// <inheritdoc/>
        public ZoomableDrawBox( String _text)
                 : base( _text)
        {
        }


        /// <inheritdoc/>
        public ZoomableDrawBox ()
        {
            // Only this constructor sets DoubleBuffered; the others leave the base default.
            DoubleBuffered  = true;
        }
    }
}
