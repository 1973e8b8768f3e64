using System;

using System.IO.Compression;

using System.Windows.Forms;
using System.Windows;
using System.Media;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using System.Data.SqlClient;


using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Drawing;

namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// PaintEvent
    /// </summary>
    internal class PaintControl : System.Windows.Forms.Control {
        internal Bitmap oBitmap;
        internal bool bProportional;
        internal DRAROVEL_PvlEvent oPaintEvent;

        /// <inheritdoc />
        protected override void OnPaint( PaintEventArgs _evt )
        {
            // An assigned paint event fully replaces the built-in bitmap drawing, including the
            // base OnPaint call.
            if ( oPaintEvent != null ) {
                oPaintEvent( ( _evt ) ) ;
            }
            else {
                base.OnPaint( _evt ) ;
                if ( oBitmap != null ) {
                    Brush sb = new SolidBrush( BackColor ) ;
                    int w = oBitmap.Width;
                    int h = oBitmap.Height;
                    // Proportional mode centres the bitmap. It is never scaled up: a bitmap that
                    // fits is drawn at its own size.
                    if ( bProportional ) {
                        if ( ( w <= Width ) && ( h <= Height ) ) {
                            _evt.Graphics.FillRectangle( sb, 0, 0, Width, Height );
                            _evt.Graphics.DrawImage( oBitmap, ( Width - w ) / 2, ( Height - h ) / 2, w, h );
                        }
                        else if ( ( ( double )( w ) ) / ( ( double )( Width ) ) > ( ( double )( h ) ) / ( ( double )( Height ) ) ) {
                            int iw = Width;
                            int ih = LorlaRel.RTL.__Global.RoundS( ( ( double )( Width ) ) / ( ( double )( w ) ) * ( h ) );
                            _evt.Graphics.FillRectangle( sb, 0, 0, Width, Height );
                            _evt.Graphics.DrawImage( oBitmap, ( Width - iw ) / 2, ( Height - ih ) / 2, iw, ih );
                        }
                        else {
                            // The height is the limiting side. For example, a 200x400 bitmap in a
                            // 200x200 control is drawn at 100x200 at (50, 0).
                            int iw = LorlaRel.RTL.__Global.RoundS( ( ( double )( Height ) ) / ( ( double )( h ) ) * ( w ) );
                            int ih = Height;
                            _evt.Graphics.FillRectangle( sb, 0, 0, Width, Height );
                            _evt.Graphics.DrawImage( oBitmap, ( Width - iw ) / 2, ( Height - ih ) / 2, iw, ih );
                        }
                    }
                    else {
                        // Non-proportional mode draws the bitmap at its own size from the top-left
                        // corner, and only the bitmap's area is cleared first.
                        _evt.Graphics.FillRectangle( sb, 0, 0, w, h );
                        _evt.Graphics.DrawImage( oBitmap, 0, 0, w, h );
                    }
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_parent">
        /// parent container
        /// </param>
        /// <param name="_name">
        /// object name
        /// </param>
        /// <param name="_left">
        /// position - x pixel
        /// </param>
        /// <param name="_top">
        /// position - y pixel
        /// </param>
        /// <param name="_width">
        /// width in pixel
        /// </param>
        /// <param name="_height">
        /// height in pixel
        /// </param>
        public PaintControl( System.Windows.Forms.Control _parent, string _name,
                        int _left, int _top, int _width, int _height
              )
        : base( _parent, _name, _left, _top, _width, _height )
        {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_parent">
        /// parent container
        /// </param>
        /// <param name="_name">object name</param>
        public PaintControl( System.Windows.Forms.Control _parent, string _name )
        :base( _parent, _name )
        {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_name">
        /// object name
        /// </param>
        /// <param name="_left">position - x pixel</param>
        /// <param name="_top">position - y pixel</param>
        /// <param name="_width">width in pixel</param>
        /// <param name="_height">height in pixel</param>
        public PaintControl( string _name, int _left, int _top, int _width, int _height )
        : base( _name, _left, _top, _width, _height )
        {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_name">Object name</param>
        public PaintControl( string _name )
        : base( _name )
        {}

        /// <summary>
        /// Constructor
        /// </summary>
        public PaintControl()
        {
            // Only this parameterless constructor turns on double buffering; the other
            // constructors leave it at the default.
            this.DoubleBuffered = true;
        }
    }
}
