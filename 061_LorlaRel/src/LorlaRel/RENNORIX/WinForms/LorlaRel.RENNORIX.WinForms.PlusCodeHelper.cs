/*
 * Builds and caches small 13×13 anchor icons, and uses them in a caption panel and in a modal
 * dialog that edits a position offset as a value, a unit and an anchor. The dialog keeps the value
 * in the chosen unit. When the unit or the anchor changes, it converts the value so the same
 * physical position is kept: through pixels for a unit change, and through an absolute page
 * coordinate for an anchor change. SetValues fills the anchor list and records the starting unit
 * and anchor, so it runs before the dialog is used. One DRAROVEL_AnchorCache can be given to both
 * the panel and the dialog through their AnchorCache properties; it owns the bitmaps it returns
 * and hands them to FreeObject in doDestroy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    #region DRAROVEL_AnchorCache

        /// <summary>
        /// Bitmap paintbox (anchor) used by template print layout position.
        /// </summary>
        public class DRAROVEL_AnchorCache : DRAROVEL_ObjectDisposable
        {
        /// <summary>
        /// Each bitmap field pairs with the colour field after it. The colour records what the
        /// bitmap was last drawn with, so GetBitmap redraws only when the requested colour differs.
        /// Bitmaps stay null until they are first requested.
        /// </summary>
        private System.Drawing.Bitmap bmpLeftMargin;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrLeftMargin;
        private System.Drawing.Bitmap bmpRightMargin;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrRightMargin;
        private System.Drawing.Bitmap bmpLeftBorder;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrLeftBorder;
        private System.Drawing.Bitmap bmpRightBorder;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrRightBorder;
        private System.Drawing.Bitmap bmpTopMargin;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrTopMargin;
        private System.Drawing.Bitmap bmpBottomMargin;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrBottomMargin;
        private System.Drawing.Bitmap bmpTopBorder;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrTopBorder;
        private System.Drawing.Bitmap bmpBottomBorder;
        private LorlaRel.RENNORIX.DRAROVEL_Color clrBottomBorder;

        /// <summary>
        /// Destroy object.
        /// </summary>
        /// <inheritdoc cref="M:LorlaRel.RTL.DRAROVEL_ObjectDisposable.doDestroy"/>
        protected internal override void doDestroy()
        {
            // A Bitmap field cannot be passed directly as a ref object argument, so each field
            // goes through the local obj, and whatever FreeObject leaves there is cast back into
            // the field. The colour fields hold no resources and are left as they are.
            object obj = bmpLeftMargin;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpLeftMargin = (System.Drawing.Bitmap)obj;

            obj = bmpRightMargin;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpRightMargin = (System.Drawing.Bitmap)obj;

            obj = bmpLeftBorder;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpLeftBorder = (System.Drawing.Bitmap)obj;

            obj = bmpRightBorder;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpRightBorder = (System.Drawing.Bitmap)obj;

            obj = bmpTopMargin;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpTopMargin = (System.Drawing.Bitmap)obj;

            obj = bmpBottomMargin;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpBottomMargin = (System.Drawing.Bitmap)obj;

            obj = bmpTopBorder;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpTopBorder = (System.Drawing.Bitmap)obj;

            obj = bmpBottomBorder;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bmpBottomBorder = (System.Drawing.Bitmap)obj;

            // The base teardown runs last, after every cached bitmap has gone through FreeObject.
            base.doDestroy();
        }

        /// <inheritdoc/>
        public DRAROVEL_AnchorCache()
        {
            // All eight bitmaps start null, so the first GetBitmap for each anchor creates its
            // bitmap; the colour fields keep their default value.
            bmpLeftMargin = default( System.Drawing.Bitmap );
            bmpRightMargin = default( System.Drawing.Bitmap );
            bmpLeftBorder = default( System.Drawing.Bitmap );
            bmpRightBorder = default( System.Drawing.Bitmap );
            bmpTopMargin = default( System.Drawing.Bitmap );
            bmpBottomMargin = default( System.Drawing.Bitmap );
            bmpTopBorder = default( System.Drawing.Bitmap );
            bmpBottomBorder = default( System.Drawing.Bitmap );
        }

        /// <summary>
        /// Get cached anchor bitmap.
        /// </summary>
        /// <param name="_anchor">
        /// bitmap anchor
        /// </param>
        /// <param name="_color">
        /// color used
        /// </param>
        /// <returns>
        /// bitmap structure for current paintbox
        /// </returns>
        public System.Drawing.Bitmap GetBitmap( LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor  _anchor,  LorlaRel.RENNORIX.DRAROVEL_Color  _color)
        {
            // Every anchor icon is 13 pixels square. dim carries that size into prepareBitmap and
            // drawAnchor, and every offset they use comes from it, such as the centre row or
            // column 13 / 2 = 6 and the bar range 4 to 8.
            AnchorState r = default( AnchorState ) ;                     r._color = _color ;              r.dim = 13;

            // Every case follows the same pattern on its own field pair: create the bitmap if it
            // is missing, then redraw it if it is new or the colour changed. The same Bitmap
            // instance is returned each time, so a later call with another colour repaints a
            // bitmap an earlier caller may still be holding. Callers share the bitmap and do not
            // dispose it.
            switch ( _anchor  )
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftMargin:
                    prepareBitmap(ref r, ref bmpLeftMargin, r.dim);

                    // A redraw in a new colour paints over the existing pixels without clearing
                    // them. For a given anchor the shape depends only on dim, which is always 13,
                    // so every pixel coloured before is painted again.
                    if (  (  r.created ) || (  r._color != clrLeftMargin  )  )
                    {
                        clrLeftMargin = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftMargin, bmpLeftMargin);
                    }
                    return bmpLeftMargin;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightMargin:
                    prepareBitmap(ref r, ref bmpRightMargin, r.dim);

                    if (  (  r.created ) || (  r._color != clrRightMargin  )  )
                    {
                        clrRightMargin = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightMargin, bmpRightMargin);
                    }
                    return bmpRightMargin;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopMargin:
                    prepareBitmap(ref r, ref bmpTopMargin, r.dim);

                    if (  (  r.created ) || (  r._color != clrTopMargin  )  )
                    {
                        clrTopMargin = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopMargin, bmpTopMargin);
                    }
                    return bmpTopMargin;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomMargin:
                    prepareBitmap(ref r, ref bmpBottomMargin, r.dim);

                    if (  (  r.created ) || (  r._color != clrBottomMargin  )  )
                    {
                        clrBottomMargin = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomMargin, bmpBottomMargin);
                    }
                    return bmpBottomMargin;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                    prepareBitmap(ref r, ref bmpLeftBorder, r.dim);

                    if (  (  r.created ) || (  r._color != clrLeftBorder  )  )
                    {
                        clrLeftBorder = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftBorder, bmpLeftBorder);
                    }
                    return bmpLeftBorder;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    prepareBitmap(ref r, ref bmpRightBorder, r.dim);

                    if (  (  r.created ) || (  r._color != clrRightBorder  )  )
                    {
                        clrRightBorder = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightBorder, bmpRightBorder);
                    }
                    return bmpRightBorder;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopBorder:
                    prepareBitmap(ref r, ref bmpTopBorder, r.dim);

                    if (  (  r.created ) || (  r._color != clrTopBorder  )  )
                    {
                        clrTopBorder = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopBorder, bmpTopBorder);
                    }
                    return bmpTopBorder;
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    prepareBitmap(ref r, ref bmpBottomBorder, r.dim);

                    if (  (  r.created ) || (  r._color != clrBottomBorder  )  )
                    {
                        clrBottomBorder = r._color;
                        drawAnchor( ref r, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomBorder, bmpBottomBorder);
                    }
                    return bmpBottomBorder;
                // A value outside the eight anchors returns null, and callers that then read
                // bmp.Width fail.
                default:
                    return null;
            }
        }
        /// <summary>
        /// Scratch data for one GetBitmap call: prepareBitmap sets created, which forces the first
        /// draw; _color is the requested colour and dim is the icon size.
        /// </summary>
        private struct AnchorState
        {
            public bool created;
            public LorlaRel.RENNORIX.DRAROVEL_Color _color;
            public int dim;
        }
        /// <summary>
        /// Allocates a bitmap only when the field is null. Because the field is passed by ref, the
        /// new Bitmap lands directly in the cache field. created is reset first, so an existing
        /// bitmap reports false.
        /// </summary>
        private static void prepareBitmap( ref AnchorState state, ref System.Drawing.Bitmap bitmap,  int size)
        {
            state.created = false;

            if (  bitmap != null )                { return;}

            {
                // Each pixel is set to transparent one at a time, so only the pixels that
                // drawAnchor sets later are visible.
                bitmap = new System.Drawing.Bitmap( size, size, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                int stopI = size - 1;
                for (int i = 0; i <= stopI; i++)
                {
                    var x = i;

                    int stopJ = size - 1;
                    for (int j = 0; j <= stopJ; j++)
                    {
                        var y = j;

                        bitmap.SetPixel( x, y, System.Drawing.Color.Transparent);
                    } // for
                } // for

                state.created = true;
            }
        }
        /// <summary>
        /// Draws the icon in three passes over the same bitmap: a shaft through the centre, then a
        /// bar for border anchors, then an arrowhead. With dim 13, a left border gets a shaft on
        /// row 6 from x 1 to 11, a bar at x 1 on rows 4 to 8, and an arrowhead at the shaft's right
        /// end.
        /// </summary>
        private static void drawAnchor( ref AnchorState state, LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor  anchor,  System.Drawing.Bitmap  bitmap)
        {
            // The library colour is converted once to a System.Drawing.Color and reused by every
            // SetPixel call.
            System.Drawing.Color color = LorlaRel.RTL.__Global.WinFormsColor(state._color);

            switch ( anchor  )
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    {
                        // The loops visit the whole square, but only the middle row y = 13 / 2 = 6
                        // is painted. This gives a horizontal shaft from x 1 to x 11 for the four
                        // left and right anchors.
                        int stopI = state.dim - 1;
                        for (int i = 0; i <= stopI; i++)
                        {
                            var y = i;
                            int stopJ = state.dim - 2;
                            for (int j = 1; j <= stopJ; j++)
                            {
                                var x = j;
                                if ( y == state.dim / 2 )                                { bitmap.SetPixel( x, y, color);}
                            } // for
                        } // for
                    }
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopBorder:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    {
                        // The same idea turned vertical: only column x = 6 is painted, from y 1 to
                        // y 11, for the four top and bottom anchors.
                        int stopI = state.dim - 2;
                        for (int i = 1; i <= stopI; i++)
                        {
                            var y = i;
                            int stopJ = state.dim - 1;
                            for (int j = 0; j <= stopJ; j++)
                            {
                                var x = j;
                                if ( x == state.dim / 2 )                                { bitmap.SetPixel( x, y, color);}
                            } // for
                        } // for
                    }
                    break;
                default: break;
            }


            // Only border anchors get a bar across the shaft at the edge the offset is measured
            // from; margin anchors get only the shaft and the arrowhead.
            switch ( anchor  )
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    {
                        int y = 0, x = 0;

                        if (  anchor == LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftBorder)                       { x = 1;}
                        else                       { x = state.dim - 2;}
                        // With dim 13 the range runs from 13 / 4 + 1 = 4 to 13 * 3 / 4 - 1 = 8, so
                        // the bar covers rows 4 to 8 at x 1 for a left border or x 11 for a right
                        // border.
                        int stopI = state.dim * 3 / 4 - 1;
                        for (int i = state.dim / 4 + 1; i <= stopI; i++)
                        {
                                y = i;

                            bitmap.SetPixel( x, y, color);
                        } // for
                    }
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopBorder:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    {
                        int y = 0, x = 0;
                        if (  anchor == LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopBorder)                       { y = 1;}
                        else                       { y = state.dim - 2;}
                        // The same range, 4 to 8, is used here as columns, at y 1 for a top border
                        // or y 11 for a bottom border.
                        int stopI = state.dim * 3 / 4 - 1;
                        for (int i = state.dim / 4 + 1; i <= stopI; i++)
                        {
                            x = i;

                            bitmap.SetPixel( x, y, color);
                        } // for
                    }
                    break;
                default: break;
            }

            // Arrowheads point away from the reference edge. Left and top anchors get one at the
            // far end of the shaft pointing right or down; right and bottom anchors get one at the
            // near end pointing left or up.
            switch ( anchor  )
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                    {
                        int x = 0;
                        int stopI = state.dim - 4;
                        // x runs 11, 10, 9, so 13 - x is 2, 3, 4 and the pixel pairs fall on rows
                        // 5/7, 4/8 and 3/9. This forms a > shape whose tip meets the shaft end at
                        // x 11.
                        for (int i = state.dim - 2; i >= stopI; i--)
                        {
                            x = i;

                            bitmap.SetPixel( x, state.dim / 2 - ( state.dim - x ) + 1, color);
                            bitmap.SetPixel( x, state.dim / 2 + ( state.dim - x ) - 1, color);
                        } // for
                    }
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    {
                        int x = 0;
                        int stopI = 4;
                        // x runs 2, 3, 4, giving rows 5/7, 4/8 and 3/9 again: a < shape with its
                        // tip at x 2 pointing left.
                        for (int i = 2; i <= stopI; i++)
                        {
                            x = i;
                            bitmap.SetPixel( x, state.dim / 2 - x + 1, color);
                            bitmap.SetPixel( x, state.dim / 2 + x - 1, color);
                        } // for
                    }
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopBorder:
                    {
                        int y = 0, x = 0;
                        x = state.dim / 2;
                        int stopI = state.dim - 4;
                        // With x fixed at column 6 and y running 11, 10, 9, the pairs fall on
                        // columns 5/7, 4/8 and 3/9. This forms a downward arrowhead at the bottom
                        // of the shaft.
                        for (int i = state.dim - 2; i >= stopI; i--)
                        {
                            y = i;

                            bitmap.SetPixel( x - ( state.dim - y ) + 1, y, color);
                            bitmap.SetPixel( x + ( state.dim - y ) - 1, y, color);
                        } // for
                    }
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    {
                        int y = 0, x = 0;
                        x = state.dim / 2;
                        int stopI = 4;
                        // y runs 2 to 4, giving columns 5/7, 4/8 and 3/9: an upward arrowhead at
                        // the top of the shaft.
                        for (int i = 2; i <= stopI; i++)
                        {
                            y = i;
                            bitmap.SetPixel( x - y + 1, y, color);
                            bitmap.SetPixel( x + y - 1, y, color);
                        } // for
                    }
                    break;
                default: break;
            }
        }
    }
        #endregion

        #region DRAROVEL_PositionPanel

        /// <summary>
        /// Control for templates position displaying.
        /// </summary>
        [System.ComponentModel.ToolboxItem(false)]
        public class DRAROVEL_PositionPanel : System.Windows.Forms.Panel
        {
            /// <summary>
            /// FValue keeps the whole string given to Value. FAnchor and FCaption are the two parts
            /// that fset_Value cuts out of it and OnPaint draws.
            /// </summary>
            private string FValue;
            private string FCaption;
            private string FAnchor;
            /// <summary>
            /// Assigned from outside through AnchorCache. OnPaint dereferences it whenever FAnchor
            /// is non-empty, so it is set before such a value is painted.
            /// </summary>
            private LorlaRel.RENNORIX.WinForms.DRAROVEL_AnchorCache FAnchorCache;

            /// <summary>
            /// Set Value parameter.
            /// </summary>
            /// <param name="_value">
            /// new value of parameter
            /// </param>
            protected internal void fset_Value(string _value)
            {
                // Expects an anchor code in the first character, one skipped character, then the
                // caption: "1 Left" gives anchor "1" and caption "Left". A null or empty string
                // throws at the indexer, a one-character string throws in Substring, and a
                // two-character string leaves an empty caption. No repaint is requested here.
                FValue = _value;
                FAnchor = FValue[0].ToString();
                FCaption =  FValue.Substring( 2 ) ;
            }

            /// <inheritdoc/>
            protected override void OnPaint(System.Windows.Forms.PaintEventArgs _e)
            {
                DRAROVEL_PositionPanel self = this;

                // PaintContext only wraps the event args, so that OfPPI can reach the Graphics DPI
                // through a ref parameter.
                PaintContext paintE = default( PaintContext );
                System.Drawing.StringFormat sf;
                // size and r start at zero and are filled only when a caption exists. The icon
                // position below reads them either way.
                System.Drawing.SizeF size = new System.Drawing.SizeF() ;
                System.Drawing.Rectangle r = new System.Drawing.Rectangle() ;
                System.Drawing.Bitmap bmp;

                paintE._e = _e;

                base.OnPaint( paintE._e );

                sf = new System.Drawing.StringFormat();
                // Right-to-left panels align the caption to the far edge.
                if (  this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)              {
                sf.Alignment = System.Drawing.StringAlignment.Far;
                } else
              {sf.Alignment = System.Drawing.StringAlignment.Near;}

                // Each half is guarded on its own: an empty caption skips the text, and an empty
                // code skips the icon.
                if (  !LorlaRel.RTL.__Global.IsStringEmpty( FCaption ) )
                {
                    // The measured width is kept for placing the icon after the text. With no
                    // caption, the left-to-right icon x is just OfPPI(4).
                    size = paintE._e.Graphics.MeasureString( FCaption, this.Font );
                    // The insets are 2 logical pixels scaled to the device DPI.
                    r = LorlaRel.RTL.__Global.Rect( OfPPI( ref paintE, 2 ), OfPPI( ref paintE, 2 ),
                                 self.Width - OfPPI( ref paintE, 4 ),
                                 self.Height - OfPPI( ref paintE, 2 ) );

                    paintE._e.Graphics.DrawString( FCaption, this.Font, new System.Drawing.SolidBrush( this.ForeColor ), r, sf );
                }

                if (  !LorlaRel.RTL.__Global.IsStringEmpty( FAnchor ) )
                {
                    // The anchor digit is parsed and cast straight to the enum, and the icon is
                    // drawn in the panel's fore colour. A code outside the eight anchors makes
                    // GetBitmap return null.
                    bmp = FAnchorCache.GetBitmap( (LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor)(LorlaRel.RTL.__Global.StrToInt( FAnchor )), LorlaRel.RTL.__Global.GISColor(this.ForeColor) );

                    if (  this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                    {
                        // In right-to-left layout the icon goes to the left of the right-aligned
                        // text. From the rectangle's right edge, x steps back over the text width,
                        // a 4-pixel scaled gap and the icon width.
                        paintE._e.Graphics.DrawImage( bmp, r.Right - size.Width - OfPPI( ref paintE, 4 ) -
                                                    bmp.Width, OfPPI( ref paintE, 2 ) );
                    }
                    else
                    {
                        // In left-to-right layout the icon sits 4 scaled pixels past the measured
                        // text width, at the same 2-pixel top inset as the text.
                        paintE._e.Graphics.DrawImage( bmp, r.Left + size.Width + OfPPI( ref paintE, 4 ), OfPPI( ref paintE, 2 ) );
                    }
                }
            }

            #region Public properties

            #region Value
            /// <summary>
            /// Value field.
            /// </summary>
            public string Value {
                get {
                    return FValue ;
                }
                set {
                    DRAROVEL_PositionPanel self = this;
                    self.fset_Value( value ) ;
                }
            }
            #endregion  //-- fn Value

            #region AnchorCache
            /// <summary>
            /// AnchorCache field.
            /// </summary>
            public LorlaRel.RENNORIX.WinForms.DRAROVEL_AnchorCache AnchorCache {
                get {
                    return FAnchorCache ;
                }
                set {
                    FAnchorCache = value ;
                }
            }
            #endregion  //-- fn AnchorCache

            #endregion

        /// <inheritdoc/>
        public DRAROVEL_PositionPanel()
        {

        }

        /// <summary>
        /// Scales a 96-DPI logical size to the horizontal DPI of the paint Graphics and rounds it.
        /// At 144 DPI, 4 becomes 6; at 96 DPI, values are unchanged.
        /// </summary>
        private static int OfPPI( ref PaintContext a, int _value)
        {
            return  (int)LorlaRel.RTL.__Global.RoundS( _value * a._e.Graphics.DpiX / 96 );
        }
        private struct PaintContext
        {
            public System.Windows.Forms.PaintEventArgs _e;
        }
    }
        #endregion

    #region DRAROVEL_ControlPrintPositionForm

    /// <summary>
    ///   General dialog for template position adjusting.
    /// </summary>
    public partial class DRAROVEL_ControlPrintPositionForm : LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm
    {
        private int FMaxValue;
        /// <summary>
        /// The resolution passed to every unit conversion in this form. The form never sets it
        /// itself; it comes in through PPI.
        /// </summary>
        private int FPPI;
        /// <summary>
        /// Page geometry read by toAbsolute and fromAbsolute. Those methods combine these numbers
        /// with offsets already converted to px at FPPI, so the numbers are read in the same pixel
        /// units.
        /// </summary>
        private System.Drawing.Rectangle FPrintArea;
        private int FPageWidth;
        private int FPageHeight;
        private DRAROVEL_AnchorCache FAnchorCache;

        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.TextBox edtValue;

        /// <summary>
        /// Wraps edtValue and holds the numeric value, its precision and its range. Every read and
        /// write of the position value in this form goes through it.
        /// </summary>
        private IGIS_ValueValidator vvValue;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.ComboBox cmbUnit;
        private System.Windows.Forms.Label lblAnchor;
        private System.Windows.Forms.ComboBox cmbAnchor;

        /// <summary>
        /// The unit text and anchor code the current value is expressed in. An empty string means
        /// none is recorded yet, and doUnitChange skips conversion while FLastUnit is empty.
        /// </summary>
        private string FLastUnit;
        private string FLastAnchor;

        /// <summary>
        /// The range is reset to the widest float span, so only the precision depends on the unit.
        /// Precision counts decimal digits: mm gets 1, px gets 0, and cm, in and pt get 2. Any
        /// other text keeps the previous precision. An item must be selected, because SelectedIndex
        /// -1 makes the Items lookup throw.
        /// </summary>
        private void setPrecision()
        {
            vvValue.MinVal = - 3.4E+38 ;
            vvValue.MaxVal = 3.4E+38 ;

            string u = cmbUnit.Items[ cmbUnit.SelectedIndex ].ToString();
            if (  u  == "cm" )                { vvValue.Precision = 2;}
            else if (  u  == "mm" )                { vvValue.Precision = 1;}
            else if (  u  == "in" )                { vvValue.Precision = 2;}
            else if (  u  == "pt" )                { vvValue.Precision = 2;}
            else if (  u  == "px" )                { vvValue.Precision = 0;}
        }

        /// <summary>
        /// Anchor items are built as a one-digit code followed by a caption, so the first character
        /// is the code and the caption starts at index 1. An empty string throws.
        /// </summary>
        private string anchorCode( string _anchor)
        {
            string Result = _anchor[0].ToString();
            return Result;
        }

        private string anchorCaption( string _anchor)
        {
            string Result =  _anchor.Substring( 1 ) ;
            return Result;
        }

        /// <summary>
        /// Converts an offset measured from the given anchor into a coordinate from the page's left
        /// or top edge. With PrintArea.Left 50, PrintArea.Right 750 and PageWidth 800, an offset of
        /// 100 from the left margin gives 150, and 100 from the right border gives 700. Unknown
        /// codes give 0.
        /// </summary>
        private int toAbsolute( int _value,  string _anchor)
        {
            int Result = 0;

            switch ( (DRAROVEL_PrintLayoutAnchor)(LorlaRel.RTL.__Global.StrToInt( _anchor ))  )
            {
                case DRAROVEL_PrintLayoutAnchor.aLeftMargin:
                    Result = FPrintArea.Left + _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aRightMargin:
                    Result = FPrintArea.Right - _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                    Result = _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    Result = FPageWidth - _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aTopMargin:
                    Result = FPrintArea.Top + _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aBottomMargin:
                    Result = FPrintArea.Bottom - _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aTopBorder:
                    Result = _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    Result = FPageHeight - _value;
                    break;
                default: break;
            }

            return Result;
        }

        /// <summary>
        /// Inverse of toAbsolute. The coordinate 150 is 100 from the left margin, 650 from the
        /// right border and 600 from the right margin. The border cases are their own inverse,
        /// since v and size - v map back onto themselves.
        /// </summary>
        private int fromAbsolute( int _value,  string _anchor)
        {
            int Result = 0;

            switch ( (DRAROVEL_PrintLayoutAnchor)(LorlaRel.RTL.__Global.StrToInt( _anchor ))  )
            {
                case DRAROVEL_PrintLayoutAnchor.aLeftMargin:
                    Result = _value - FPrintArea.Left;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aRightMargin:
                    Result = FPrintArea.Right - _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                    Result = _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    Result = FPageWidth - _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aTopMargin:
                    Result = _value - FPrintArea.Top;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aBottomMargin:
                    Result = FPrintArea.Bottom - _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aTopBorder:
                    Result = _value;
                    break;

                case DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    Result = FPageHeight - _value;
                    break;
                default: break;
            }

            return Result;
        }

        /// <summary>
        /// setPrecision runs first, so the rounding below uses the new unit's digits.
        /// </summary>
        private void doUnitChange( object _sender, System.EventArgs _e)
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            self.setPrecision();

            int i1;
            double d1;
            string s1 = cmbUnit.Items[ cmbUnit.SelectedIndex ].ToString();
            // Converts only when a previous unit exists and differs from the new one. The value
            // goes from the old unit to pixels, where the int cast drops any fraction of a pixel,
            // then from pixels to the new unit. It is then rounded to the new precision and
            // validated after it is written.
            if ( (  FLastUnit != ""  ) && (  FLastUnit != s1  )  )
            {
                i1 = (int)DRAROVEL_PrintUtils.ToPixels( vvValue.Value, DRAROVEL_PrintUtils.TextToUnit( FLastUnit ), FPPI );
                d1 = DRAROVEL_PrintUtils.FromPixels( i1, DRAROVEL_PrintUtils.TextToUnit( s1 ), FPPI );
                vvValue.Value = LorlaRel.RTL.__Global.RoundTo( d1, -vvValue.Precision );
                vvValue.Valid();
            }

            // Updated even when no conversion ran, so the next change converts from this unit.
            FLastUnit = s1;
        }

        /// <summary>
        /// Keeps the same physical position when the anchor changes. The value in the current unit
        /// is turned into whole pixels via twips, mapped to an absolute coordinate with the old
        /// anchor, re-expressed against the new anchor, and converted back. With the geometry from
        /// toAbsolute, 100 px from the left margin becomes 600 px from the right margin.
        /// </summary>
        private void doAnchorChange( object _sender, System.EventArgs _e)
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            string s2 = self.anchorCode( cmbAnchor.Items[ cmbAnchor.SelectedIndex ].ToString() );
            if (  s2 != FLastAnchor )
            {
                double Value1 = DRAROVEL_PrintUtils.ToTwips( vvValue.Value.ToString(), cmbUnit.Items[ cmbUnit.SelectedIndex ].ToString(), FPPI );
                // Twips are the intermediate step in both directions. Each twip value is rounded
                // to an integer before FromTwips, and the pixel result is rounded too, so the
                // anchor mapping works on whole pixels at FPPI.
                int _value = (int)LorlaRel.RTL.__Global.RoundS(DRAROVEL_PrintUtils.FromTwips( ( int )(LorlaRel.RTL.__Global.RoundS( Value1 )), "px", FPPI )) ;
                _value = self.toAbsolute( _value, FLastAnchor );
                _value = self.fromAbsolute( _value, s2 );

                Value1= DRAROVEL_PrintUtils.ToTwips(LorlaRel.RTL.__Global.IntToStr(_value), "px", FPPI );
                Value1 = DRAROVEL_PrintUtils.FromTwips( ( int )(LorlaRel.RTL.__Global.RoundS( Value1 )),  cmbUnit.Items[ cmbUnit.SelectedIndex ].ToString() , FPPI );

                Value1 = LorlaRel.RTL.__Global.RoundTo(Value1 , -vvValue.Precision );
                vvValue.Value = Value1;
                vvValue.Valid();
            }

            // Recorded even when unchanged, so it always matches the selected item.
            FLastAnchor = s2;
        }

        /// <summary>
        /// Owner-draw handler for the unit list. It paints the background over the whole item box,
        /// including its outline, and then draws the unit text inset by one scaled pixel at the top
        /// and bottom.
        /// </summary>
        private void doUnitDrawItem( object _sender, System.Windows.Forms.DrawItemEventArgs _e)
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            System.Drawing.StringFormat s = new System.Drawing.StringFormat();
            if (  this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)              {
            s.Alignment = System.Drawing.StringAlignment.Far;
            } else
          {s.Alignment = System.Drawing.StringAlignment.Near;}

            System.Windows.Forms.ComboBox cb = _sender as System.Windows.Forms.ComboBox;

            _e.Graphics.FillRectangle( new System.Drawing.SolidBrush( _e.BackColor ), _e.Bounds );
            _e.Graphics.DrawRectangle( new System.Drawing.Pen( _e.BackColor, 1 ), _e.Bounds );

            // Index -1 means there is no item to draw, so only the cleared background remains.
            if (  _e.Index == -1 )                { return;}

            string s2 = cb.Items[ _e.Index ].ToString();

            System.Drawing.Rectangle rr = LorlaRel.RTL.__Global.Rect( _e.Bounds.Left, _e.Bounds.Top + self.ppiFix( 1 ), _e.Bounds.Right,
                         _e.Bounds.Bottom - self.ppiFix( 1 ) );
            _e.Graphics.DrawString( s2, _e.Font, new System.Drawing.SolidBrush( _e.ForeColor ), rr, s );
        }

        /// <summary>
        /// Owner-draw handler for the anchor list. It shows each anchor's icon at the leading edge
        /// and its caption beside it, with the same clearing and the same -1 rule as the unit list.
        /// </summary>
        private void doAnchorDrawItem( object _sender, System.Windows.Forms.DrawItemEventArgs _e)
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            System.Drawing.StringFormat s = new System.Drawing.StringFormat();
            if (  this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)              {
            s.Alignment = System.Drawing.StringAlignment.Far;
            } else
          {s.Alignment = System.Drawing.StringAlignment.Near;}

            _e.Graphics.FillRectangle( new System.Drawing.SolidBrush( _e.BackColor ), _e.Bounds );
            _e.Graphics.DrawRectangle( new System.Drawing.Pen( _e.BackColor, 1 ), _e.Bounds );

            if (  _e.Index == -1 )                { return;}

            string s3 = cmbAnchor.Items[ _e.Index ].ToString();
            // The icon comes from the shared cache in the combo's fore colour. The cache keeps one
            // colour per anchor, so drawing it here and in a panel with a different colour
            // repaints the shared bitmap each time. FAnchorCache is assigned before the list
            // draws.
            System.Drawing.Bitmap bmp = FAnchorCache.GetBitmap( (LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor)(LorlaRel.RTL.__Global.StrToInt( self.anchorCode(  s3  ) )),
                LorlaRel.RTL.__Global.GISColor(cmbAnchor.ForeColor));
            s3 = self.anchorCaption( s3 );
            // The text rectangle is narrowed by the icon width plus 1 and 3 scaled pixels on both
            // sides, so the caption clears the icon whichever side it sits on.
            System.Drawing.Rectangle rr = LorlaRel.RTL.__Global.Rect( _e.Bounds.Left + self.ppiFix( 1 ) + bmp.Width + self.ppiFix( 3 ),
                         _e.Bounds.Top + self.ppiFix( 1 ), _e.Bounds.Right - self.ppiFix( 1 ) - bmp.Width - self.ppiFix( 3 ),
                         _e.Bounds.Bottom - self.ppiFix( 1 ) );
            _e.Graphics.DrawString( s3, _e.Font, new System.Drawing.SolidBrush( _e.ForeColor ), rr, s );

            // The icon sits 1 scaled pixel in from the leading edge: the right edge in
            // right-to-left layout, the left edge otherwise.
            if (  this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
            {
                _e.Graphics.DrawImage( bmp, _e.Bounds.Right - self.ppiFix( 1 ) - bmp.Width, _e.Bounds.Top + self.ppiFix( 1 )
                                   );
            }
            else
            {
                _e.Graphics.DrawImage( bmp, _e.Bounds.Left + self.ppiFix( 1 ), _e.Bounds.Top + self.ppiFix( 1 ) );
            }
        }


        /// <inheritdoc/>
        protected internal override void btnOKClick( object _sender,  System.EventArgs _e)
        {
            // OK closes the dialog only when the edit is not shown in red and the validator
            // accepts the value. Otherwise base.btnOKClick is skipped and the form stays open.
            if (  (  edtValue.ForeColor != System.Drawing.Color.Red  ) && (  vvValue.Valid()  )  )
            {
                vvValue.Value = vvValue.Value;  // call "on set" and set data
                base.btnOKClick( _sender, _e);
            }
        }

        /// <inheritdoc/>
        protected internal override void initForm()
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            // The size is given at 96 DPI and scaled by ppiFix.
            self.Size = new System.Drawing.Size( self.ppiFix( 308 ), self.ppiFix( 125 ) );
            self.Name = "DRAROVEL_ControlPrintTemplatePosition";

            this.MaxValue = 0;
        }

        /// <inheritdoc/>
        protected internal override void initControls()
        {
            DRAROVEL_ControlPrintPositionForm self = this;
            // All controls are created and added before any layout or events are set. Layout is
            // suspended while they are placed and resumed without forcing a layout pass.
            lblValue = new System.Windows.Forms.Label();
            lblUnit = new System.Windows.Forms.Label();
            lblAnchor = new System.Windows.Forms.Label();
            edtValue = new System.Windows.Forms.TextBox();
            cmbUnit = new System.Windows.Forms.ComboBox();
            cmbAnchor = new System.Windows.Forms.ComboBox();
            self.SuspendLayout();

            self.Controls.Add( lblValue );
            self.Controls.Add( lblUnit );
            self.Controls.Add( lblAnchor );
            self.Controls.Add( edtValue );
            self.Controls.Add( cmbUnit );
            self.Controls.Add( cmbAnchor );

            lblValue.Top = ppiFix( 8 );
            lblValue.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_VALUE);
            lblValue.Size = lblValue.PreferredSize;
            // Each label shares its left offset and width with the control below it (8/85, 95/74
            // and 171/114), which lines value, unit and anchor up in three columns. PlaceControl
            // also receives RightToLeft.
            __Global.PlaceControl(RightToLeft, null, lblValue, self.ppiFix( 8 ), self.ppiFix( 85 ) );

            lblUnit.Top = ppiFix( 8 );
            lblUnit.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_UNIT);
            lblUnit.Size = lblUnit.PreferredSize;
            __Global.PlaceControl(RightToLeft, null, lblUnit, self.ppiFix( 95 ), self.ppiFix( 74 ) );

            lblAnchor.Top = ppiFix( 8 );
            lblAnchor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR);
            lblAnchor.Size = lblAnchor.PreferredSize;
            __Global.PlaceControl(RightToLeft, null, lblAnchor, self.ppiFix( 171 ), self.ppiFix( 114 ) );

            edtValue.Top = ppiFix( 24 );
            __Global.PlaceControl(RightToLeft, null, edtValue, self.ppiFix( 8 ), self.ppiFix( 85 ) );
            // The validator is attached once the edit is placed. From here on, setPrecision and
            // the conversions reach the value only through vvValue.
            vvValue = new DRAROVEL_ValueValidatorEditHelper( edtValue ) as IGIS_ValueValidator ;

            cmbUnit.Top = ppiFix( 24 );
            __Global.PlaceControl(RightToLeft, null, cmbUnit, self.ppiFix( 95 ), self.ppiFix( 74 ) );
            cmbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle .DropDownList;
            cmbUnit.BeginUpdate();
            // These texts are the keys that setPrecision compares against and that SetValues looks
            // up with IndexOf, so changing them also changes what those methods accept.
            cmbUnit.Items.Add("cm");
            cmbUnit.Items.Add("mm");
            cmbUnit.Items.Add("in");
            cmbUnit.Items.Add("pt");
            cmbUnit.Items.Add("px");
            cmbUnit.EndUpdate();
            // The first unit is selected before doUnitChange is attached, so no conversion fires
            // at startup.
            cmbUnit.SelectedIndex = 0;
            cmbUnit.SelectedIndexChanged += new System.EventHandler(doUnitChange);
            cmbUnit.DrawMode = System.Windows.Forms.DrawMode .OwnerDrawFixed;
            cmbUnit.DrawItem += new System.Windows.Forms.DrawItemEventHandler(doUnitDrawItem);

            cmbAnchor.Top = ppiFix( 24 );
            __Global.PlaceControl(RightToLeft, null, cmbAnchor, self.ppiFix( 171 ), self.ppiFix( 114 ) );
            cmbAnchor.DropDownStyle = System.Windows.Forms.ComboBoxStyle .DropDownList;
            // The anchor list is left empty here. SetValues fills it according to the axis of the
            // anchor it receives, so GetAnchor and the anchor events have items only after that
            // call.
            cmbAnchor.SelectedIndexChanged += new System.EventHandler(doAnchorChange);
            cmbAnchor.DrawMode = System.Windows.Forms.DrawMode .OwnerDrawFixed;
            cmbAnchor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(doAnchorDrawItem);

            self.ResumeLayout( false ) ;

            // Empty markers make doUnitChange skip conversion until a unit is recorded; SetValues
            // sets both markers.
            FLastUnit = "";
            FLastAnchor = "";

        }

        /// <summary>
        /// Execute modal window.
        /// </summary>
        /// <inheritdoc cref="M:System.Windows.Forms.Form.ShowDialog"/>
        public System.Windows.Forms.DialogResult Execute()
        {
            // Shows the dialog with no help handler, which hides the help button.
            DRAROVEL_ControlPrintPositionForm self = this;

            DRAROVEL_HelpEvent _help = null;

            System.Windows.Forms.DialogResult Result = self.Execute(_help);

            return Result;
        }

        /// <summary>
        /// Execute modal window.
        /// </summary>
        /// <param name="_help">
        /// help event
        /// </param>
        /// <returns>
        /// Form result
        /// </returns>
        /// <inheritdoc cref="M:System.Windows.Forms.Form.ShowDialog"/>
        public System.Windows.Forms.DialogResult Execute( DRAROVEL_HelpEvent _help )
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            // The help button is shown only when a help handler is supplied.
            helpEvent = _help ;

            btnHelp.Visible = ( helpEvent != null );

            System.Windows.Forms.DialogResult Result = self.ShowDialog();

            return Result;
        }

        /// <summary>
        /// Get new position value from form.
        /// </summary>
        /// <returns>
        /// Form value.
        /// </returns>
        public double GetValue()
        {
            // The value is in the unit returned by GetUnit and is measured from the anchor
            // returned by GetAnchor.
            double Result = vvValue.Value;

            return Result;
        }

        /// <summary>
        /// Get new position unit from form.
        /// </summary>
        /// <returns>
        /// Form unit.
        /// </returns>
        public string GetUnit()
        {
            // With a DropDownList combo, Text is the selected unit string.
            string Result = cmbUnit.Text;

            return Result;
        }

        /// <summary>
        /// Get new position anchor from form.
        /// </summary>
        /// <returns>
        /// Form anchor.
        /// </returns>
        public LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor GetAnchor()
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            // Parses the leading digit of the selected anchor item. With no selection, the Items
            // lookup throws.
            LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor Result = (LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor)LorlaRel.RTL.__Global.StrToInt(self.anchorCode(  cmbAnchor.Items[ cmbAnchor.SelectedIndex ].ToString()) );

            return Result;
        }

        /// <summary>
        /// Set cutomize values to form.
        /// </summary>
        /// <param name="_value">
        /// set value
        /// </param>
        /// <param name="_unit">
        /// set unit
        /// </param>
        /// <param name="_anchor">
        /// set anchor
        /// </param>
        public void SetValues( double _value,  string _unit,  LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor  _anchor)
        {
            DRAROVEL_ControlPrintPositionForm self = this;

            // The unit handler is detached while the index is set, so the incoming value is not
            // converted from the previous unit. A unit not in the list gives index -1, and
            // setPrecision then throws on the Items lookup. IndexOf compares with string equality,
            // so "CM" does not match "cm".
            cmbUnit.SelectedIndexChanged -= new System.EventHandler(doUnitChange);
            cmbUnit.SelectedIndex = cmbUnit.Items.IndexOf( _unit );
            cmbUnit.SelectedIndexChanged += new System.EventHandler(doUnitChange);

            self.setPrecision();
            // Recording the unit here lets the next unit change convert from it.
            FLastUnit = _unit;

            cmbAnchor.BeginUpdate();
            // Only the four anchors on the same axis as _anchor are offered: codes 1, 3, 5, 7 for
            // left and right, and 2, 4, 6, 8 for top and bottom. An anchor change therefore never
            // mixes width with height. The items are appended to whatever the list already holds.
            switch ( _anchor  )
            {
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(1))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_LM)));
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(3))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_RM)));
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(5))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_LB)));
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(7))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_RB)));
                    break;

                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomMargin:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aTopBorder:
                case LorlaRel.RENNORIX.DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(2))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_TM)));
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(4))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_BM)));
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(6))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_TB)));
                    cmbAnchor.Items.Add((LorlaRel.RTL.__Global.IntToStr(8))+(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_BB)));
                    break;
                default: break;
            }
            cmbAnchor.EndUpdate();

            // The anchor handler is detached while the matching item is selected, so no anchor
            // conversion runs. An item matches when its leading digit equals the enum's integer
            // value as text. If none matches, SelectedIndex stays -1 and the read of the selected
            // item below throws.
            cmbAnchor.SelectedIndexChanged -= new System.EventHandler(doAnchorChange);
            int stop = cmbAnchor.Items.Count - 1;
            for (int index = 0; index <= stop; index++)
            {
                int i = index;

                if (  self.anchorCode( cmbAnchor.Items[i].ToString() ) == (LorlaRel.RTL.__Global.IntToStr( (int)_anchor ))  )
                {
                    cmbAnchor.SelectedIndex = i;
                    break;
                }
            } // for
            cmbAnchor.SelectedIndexChanged += new System.EventHandler(doAnchorChange);

            // Set to the selected item's code, so the first anchor change by the user converts
            // from it.
            FLastAnchor = self.anchorCode( cmbAnchor.Items[ cmbAnchor.SelectedIndex ].ToString() );

            // The value is written last, after the unit's precision is in place.
            vvValue.Value = _value;
        }

        /// <summary>
        /// Maximum print area in inches.
        /// </summary>
        public int MaxValue {
            get {
                return FMaxValue ;
            }
            set {
                FMaxValue = value ;
            }
        }

        /// <summary>
        /// Device resolution PPI.
        /// </summary>
        public int PPI {
            // The resolution handed to every ToPixels, FromPixels, ToTwips and FromTwips call in
            // this form.
            get {
                return FPPI ;
            }
            set {
                FPPI = value ;
            }
        }

        /// <summary>
        /// Define print area.
        /// </summary>
        public System.Drawing.Rectangle PrintArea {
            get {
                return FPrintArea ;
            }
            set {
                FPrintArea = value ;
            }
        }

        /// <summary>
        /// Page width.
        /// </summary>
        public int PageWidth {
            get {
                return FPageWidth ;
            }
            set {
                FPageWidth = value ;
            }
        }

        /// <summary>
        /// Page height.
        /// </summary>
        public int PageHeight {
            get {
                return FPageHeight ;
            }
            set {
                FPageHeight = value ;
            }
        }

        /// <summary>
        /// Anchor paintbox structures.
        /// </summary>
        public LorlaRel.RENNORIX.WinForms.DRAROVEL_AnchorCache AnchorCache {
            // Read by doAnchorDrawItem for every anchor item. The form neither creates nor frees
            // this cache.
            get {
                return FAnchorCache ;
            }
            set {
                FAnchorCache = value ;
            }
        }
        #region MetaClass

        /// <inheritdoc/>
        public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
        {
            // Returns the shared singleton, not a new object.
            return DRAROVEL_ControlPrintPositionForm .MetaClass.Instance ;
        }

        /// <inheritdoc/>
        new public class MetaClass : DRAROVEL_ModalForm.MetaClass
        {

            /// <summary>
            /// Instance. For internal use only.
            /// </summary>
            public  static readonly LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPositionForm.MetaClass Instance ;

            /// <summary>
            /// The static constructor builds the single Instance before MetaClass is first used.
            /// </summary>
            static MetaClass()
            {

                Instance = new DRAROVEL_ControlPrintPositionForm.MetaClass();
            }

            /// <summary>
            /// Protected constructor. For internal use only.
            /// </summary>
            protected internal MetaClass()
            {

            }

            /// <inheritdoc/>
            public override System.Type ActualType() {
                return typeof( DRAROVEL_ControlPrintPositionForm );
            }

            /// <inheritdoc/>
            public override Object @new() {
                // These factory methods let code that holds only the meta-class create the form,
                // with or without the sizeable flag.
                return  new DRAROVEL_ControlPrintPositionForm() ;
            }

            /// <inheritdoc/>
            public override Object @new(bool _sizeable) {
                return  new DRAROVEL_ControlPrintPositionForm( _sizeable ) ;
            }
        };
        #endregion //-- MetaClass

        /// <inheritdoc/>
        public DRAROVEL_ControlPrintPositionForm( )  : base()
        {

        }

        /// <inheritdoc/>
        public DRAROVEL_ControlPrintPositionForm( bool _sizeable ) : base( _sizeable )
        {

        }
    }
        #endregion
}
