/*
 * Declares the per-call state records and the static helpers of the SharpDX renderer, along with a
 * cache entry type for that renderer. Each state struct gathers the locals that one drawing
 * routine passes by ref to its helpers, and the renderer field points back to the drawing
 * instance. BuildArcSegment turns a bounding box and two points into a Direct2D arc segment.
 * FinishCanvas delivers the offscreen texture to the caller's context and then restores the
 * canvases saved in PrepareState. FinishGraphics ends GDI+ drawing for a context, and the
 * PartOffset helpers find where one part starts in a flat point array.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using SharpDX;
using SharpDX.Mathematics.Interop;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

// S1006 Method overloads with default parameter values should not overlap
#pragma warning disable 1006

namespace LorlaRel.RENNORIX.SharpDX
{
    /// <summary>
    ///   Renderer class for drawing with SharpDX.
    /// </summary>
    public partial class DRAROVEL_RendererSharpDX : DRAROVEL_RendererAbstract
    {
        #region DRAROVEL_RendererAbstract implementation
        /// <inheritdoc/>
        public class MetaClass : DRAROVEL_RendererAbstract.MetaClass { public static readonly MetaClass Instance = new MetaClass(); protected internal MetaClass() : base(){} public override Type ActualType() { return typeof(DRAROVEL_RendererSharpDX);} public object @new() { return new DRAROVEL_RendererSharpDX(); }}
        #endregion
        #region Renderers
        #region EncodeMarker
        /// <summary>
        /// State passed by ref while a marker is encoded.
        /// </summary>
        internal struct EncodeMarkerState
        {
            public Vector2 _vec;
            public int isize;
            public DRAROVEL_MarkerStyle _style;
            public DRAROVEL_RendererSharpDX renderer;
        }


        #endregion
        #region EncodeArc
        /// <summary>
        /// State passed by ref while an arc shape is encoded.
        /// </summary>
        internal struct EncodeArcState
        {
            public DRAROVEL_ShapeArc _shp;
            public DRAROVEL_RendererSharpDX renderer;
            public DRAROVEL_ParamsLine params_line;
            public bool _selectionOnly;
            public DRAROVEL_RendererMultipassMode _outlineMode;
        }
        /* builds the arc segment for the specified arc */
        internal static global::SharpDX.Direct2D1.ArcSegment BuildArcSegment( int vx1, int vy1, int vx2, int vy2, int cx, int cy, int tx, int ty, out RawVector2 mp, out RawVector2 ep, out RawVector2 sp )
        {
            // tl and re are the box corners taken per axis, so the two corners may come in any
            // order: (10,2) and (0,8) give tl (0,2) and re (10,8).
            RawVector2 tl ;
            tl.X = RTL.__Global.Min( vx1, vx2 ) ;
            tl.Y = RTL.__Global.Min( vy1, vy2 ) ;
            RawVector2 re ;
            re.X = RTL.__Global.Max( vx1, vx2 ) ;
            re.Y = RTL.__Global.Max( vy1, vy2 ) ;

            // Centre of the box, found with float division: the box above gives (5,5).
            mp = new RawVector2( ( re.X + tl.X ) / 2, ( re.Y + tl.Y ) / 2 ) ;

            // sa belongs to the start point (tx,ty) and ea to the end point (cx,cy). Both are
            // measured from the centre mp.
            float sa = ( float )RTL.__Global.ArcTan2( mp.Y - ty - 0.5, mp.X - tx - 0.5 ) ;
            float ea = ( float )RTL.__Global.ArcTan2( mp.Y - cy - 0.5, mp.X - cx - 0.5 ) ;
            
            // Subtracting each angle from π yields the values that the quadrant tests below read.
            // Under π/2 or over 3π/2 puts a point right of mp, and over π puts it below mp in
            // screen terms.
            sa = ( float )( Math.PI - sa ) ;
            ea = ( float )( Math.PI - ea ) ;

            // da is the counterclockwise sweep from ea to sa. A result below zero by more than
            // 0.001 is wrapped by 2π: sa 0.5 and ea 6.0 give -5.5, which becomes about 0.78. A
            // near-zero negative is left as is and is treated as Small.
            float da = sa - ea ;
            if( ( da < 0 ) && ( -da > 0.001 ) )
                da += ( float )( 2 * Math.PI ) ;

            float a, b, chp;
            global::SharpDX.Direct2D1.ArcSegment arc = new global::SharpDX.Direct2D1.ArcSegment() ;
            arc.RotationAngle = 0.0f ; 
            // Sweeps over π need the Large flag, because only the endpoint and the radii are
            // given, and that flag is what selects the longer of the two possible arcs.
            if( da > Math.PI )
                arc.ArcSize = global::SharpDX.Direct2D1.ArcSize.Large ;
            else
                arc.ArcSize = global::SharpDX.Direct2D1.ArcSize.Small ;

            arc.SweepDirection = global::SharpDX.Direct2D1.SweepDirection.CounterClockwise ;
            // Each radius is half the box size less one pixel: a box spanning 0 to 10 gives 4.5.
            arc.Size = new Size2F( ( re.X - tl.X - 1 ) / 2, ( re.Y - tl.Y - 1 ) / 2 ) ;

            // a and b are the squared radii, and chp is the squared slope of the line from mp to
            // the point. Intersecting y = k·x with x²/a + y²/b = 1 gives x² = ab/(b + a·k), and y
            // then follows from the ellipse equation. With a = b = 25 and slope 1, both offsets
            // are about 3.54, so each point is moved onto the ellipse along its direction from the
            // centre.
            a = arc.Size.Width * arc.Size.Width ;
            b = arc.Size.Height * arc.Size.Height ;
            // A point straight above or below mp makes the divisor zero, so chp becomes float
            // infinity. The x offset then drops to 0 and the y offset equals the vertical radius.
            chp = ( ty - mp.Y ) * ( ty - mp.Y ) / ( ( tx - mp.X ) * ( tx - mp.X ) ) ;
            sp.X = ( float )RTL.__Global.Sqrt( a * b / ( b + a * chp ) ) ;
            sp.Y = ( float )RTL.__Global.Sqrt( b * ( 1 - sp.X * sp.X / a ) ) ;
            // The offsets computed above are magnitudes. The quadrant read from sa picks their
            // signs.
            if( ( sa < Math.PI / 2 ) || ( sa > Math.PI * 3 / 2 ) )
                sp.X = mp.X + sp.X ;
            else
                sp.X = mp.X - sp.X ;
            if( sa > Math.PI )
                sp.Y = mp.Y + sp.Y ;
            else
                sp.Y = mp.Y - sp.Y ;
            // Same projection for the end point, with its signs taken from ea.
            chp = ( cy - mp.Y ) * ( cy - mp.Y ) / ( ( cx - mp.X ) * ( cx - mp.X ) ) ;
            ep.X = ( float )RTL.__Global.Sqrt( a * b / ( b + a * chp ) ) ;
            ep.Y = ( float )RTL.__Global.Sqrt( b * ( 1 - ep.X * ep.X / a ) ) ;
            if( ( ea < Math.PI / 2 ) || ( ea > Math.PI * 3 / 2 ) )
                ep.X = mp.X + ep.X ;
            else
                ep.X = mp.X - ep.X ;
            if( ea > Math.PI )
                ep.Y = mp.Y + ep.Y ;
            else
                ep.Y = mp.Y - ep.Y ;
            // The segment ends at the start point sp and sweeps counterclockwise. The projected
            // end point ep and the centre mp are returned alongside for the caller.
            arc.Point = sp  ;

            return arc;
        }
        
        #endregion
        #region PlotLabel
        /// <summary>
        /// State passed by ref while a label is plotted.
        /// </summary>
        internal struct PlotLabelState
        {
            public DRAROVEL_RendererSharpDX renderer;
            public DRAROVEL_Color label_color;
            public DRAROVEL_Shape _shp;
            public double angle;
            public int pt_origin_x;
            public int pt_origin_y;
            public DRAROVEL_ParamsLabel params_label;
            public System.Drawing.Rectangle rct;
            public int gap;
            public double ssin;
            public double scos;
            public string txt;
            public bool _savePoints;
            public System.Drawing.Point[] _points;
            public DRAROVEL_LabelAlignment label_alignment;
        }


        #endregion
        #region Prepare
        /// <summary>
        /// State kept from preparing a canvas until FinishCanvas runs. It holds the saved canvases
        /// and the drawing context.
        /// </summary>
        internal struct PrepareState
        {
            public int rd_desc_width;
            public DRAROVEL_RendererSharpDX renderer;
            public int rd_desc_height;
            public IGIS_ViewerParent rd_parent;
            public IGIS_Viewer rd_viewer;
            public DRAROVEL_RendererContext rd_contxt;
            public System.Drawing.Point rd_shift ;
            public int rd_width;
            public int rd_height;
            public int rd_ppi;
            public int rd_fscale;

            // multipass
            public T_CanvasEncapsulation ocnv;
            /// <summary>
            /// FinishCanvas writes ocnv back to wNLg, fcnv to DNLe and osel to xNLU.
            /// </summary>
            public T_CanvasEncapsulation fcnv;
            public T_CanvasEncapsulation osel;

            /// <summary>
            /// FinishCanvas tests this against RenderTarget and DRAROVEL_Bitmap. Any other non-null
            /// value is cast to System.Drawing.Graphics.
            /// </summary>
            public object _context;
            public object _sender;
        }
        /// <summary>
        /// With DNLe null, this returns before anything is freed or restored, so the saved canvases
        /// stay unused.
        /// </summary>
        internal static void FinishCanvas(ref DRAROVEL_RendererSharpDX.PrepareState state)
        {
            if (state.renderer.DNLe == null)
                return;
            try
            {
                // A RenderTarget context gets no EndDraw and no copy here. Only the cleanup in
                // finally and the restore below run for it.
                if (state._context is global::SharpDX.Direct2D1.RenderTarget)
                    ;//RenderTarget
                else if (state._context is DRAROVEL_Bitmap)
                {
                    // EndDraw closes the drawing batch before gN6g receives the texture.
                    state.renderer.DNLe.Target.EndDraw();
                    Internal.YH2.gN6g(state.renderer.DNLe.Texture, state._context as DRAROVEL_Bitmap);
                }
                else
                {
                    // Any context other than RenderTarget or DRAROVEL_Bitmap is taken as a
                    // System.Drawing.Graphics.
                    state.renderer.DNLe.Target.EndDraw();
                    // The bitmap matches the renderer's Width and Height. Its source and
                    // destination rectangles are equal, so DrawImage copies pixels 1:1, and using
                    // disposes the bitmap afterwards.
                    using (Bitmap btmp = new Bitmap(state.renderer.Width, state.renderer.Height, PixelFormat.Format32bppArgb))
                    {
                        Internal.YH2.kN6U(state.renderer.DNLe.Texture, btmp);
                        (state._context as System.Drawing.Graphics).DrawImage(btmp,
                            RTL.__Global.RectF(0, 0, btmp.Width, btmp.Height),
                            RTL.__Global.RectF(0, 0, btmp.Width, btmp.Height),
                            GraphicsUnit.Pixel);
                    }
                }
            }
            finally
            {
                {
                    // FreeObject takes a ref object, and a ref argument must match that type
                    // exactly, so DNLe goes through a temporary. Whatever FreeObject leaves there
                    // is cast back into DNLe.
                    object obj = state.renderer.DNLe;
                    RTL.__Global.FreeObject(ref obj); state.renderer.DNLe = (T_CanvasEncapsulation)obj;
                }
                // Inside finally, so DNLe is freed and WNLh runs even when EndDraw or a copy
                // throws.
                WNLh( ref state);
            }

            // multipass 
            state.renderer.wNLg = state.ocnv;
            state.renderer.DNLe = state.fcnv;
            state.renderer.xNLU = state.osel;
        }

        #endregion
        #region CreateTextureInfo
        internal struct CreateTextureInfoState
        {
            public object _context;
            public DRAROVEL_RendererSharpDX renderer;
        }


        #endregion
        #region Unprepare
        /// <summary>
        /// State passed by ref while GDI+ drawing is ended and handed to the context.
        /// </summary>
        internal struct UnprepareState
        {
            public  DRAROVEL_RendererSharpDX renderer;
            public System.Drawing.Graphics gr ;
            public object _context ;
            public global::SharpDX.Direct2D1.RenderTarget rt ;
            public System.Drawing.Bitmap bmp ;
            public object _sender ;
            public global::SharpDX.Direct2D1.Bitmap bmpdx ;

        }
        /// <summary>
        /// A RenderTarget context gets bmp drawn onto rt through a Direct2D bitmap. A
        /// DRAROVEL_Bitmap context gets GetData. Any other context leaves gr undisposed here.
        /// </summary>
        internal static void FinishGraphics(ref DRAROVEL_RendererSharpDX.UnprepareState state)
        {
            // Only the RenderTarget and DRAROVEL_Bitmap contexts dispose gr here.
            if (state.gr == null)
                return;

            if (state._context is global::SharpDX.Direct2D1.RenderTarget)
            {
                // gr is disposed before bmp is read, so the GDI+ drawing on it is complete.
                state.gr.Dispose();
                // convert bitmap to a Direct2D bitmap
                state.bmpdx = Internal.YH2.xN63(state.rt, state.bmp);
                try
                {
                    // Opacity 1 with nearest-neighbour interpolation, so the pixels are not
                    // smoothed.
                    state.rt.DrawBitmap(state.bmpdx, 1, global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor);
                }
                finally
                {
                    // Both bitmaps are disposed even if DrawBitmap throws. Afterwards bmpdx still
                    // refers to the disposed object.
                    state.bmpdx.Dispose();
                    state.bmp.Dispose();
                }
            }
            else
            if (state._context is DRAROVEL_Bitmap)
            {
                // The disposal here mirrors the RenderTarget branch before the bitmap's data is
                // fetched through the renderer's BitmapFactory.
                state.gr.Dispose();
                (state._context as DRAROVEL_Bitmap).GetData(state.renderer.BitmapFactory, null);
            }
        }

        #endregion
        #region EncodeMultiPolygon
        /// <summary>
        /// Inputs i and _parts, with the result left in idx.
        /// </summary>
        internal struct EncodeMultiPolygonState
        {
            public int idx;
            public int i;
            /// <summary>
            /// Holds the number of points in each part, in order.
            /// </summary>
            public int[] _parts;
        }
        /// <summary>
        /// Sums _parts[0] through _parts[i-1] into idx, which is where part i starts in a flat
        /// point array. For parts {4,5,3} and i = 2, idx is 9. An i of 0 or below gives 0, and an i
        /// beyond the array length reaches past its end.
        /// </summary>
        internal static void MultiPolygonPartOffset(ref DRAROVEL_RendererSharpDX.EncodeMultiPolygonState state)
        {
            state.idx = 0;
            if (state.i == 0)
                return;

            int i, _to ;
            _to = state.i - 1;
            {
                i = 0;
                if( i <= _to )
                    {
                        // _to is raised by one so that the do/while, which stops on equality,
                        // still includes index i-1.
                        _to++;
                        do
                            {
                                state.idx = state.idx + state._parts[i];
                            }while(++i != _to );
                    }
                ;
            }
        }

        #endregion
        #region DrawMultiPolygonArea
        internal struct DrawMultiPolygonAreaState
        {
            public int _part;
            public DRAROVEL_ShapePolygon _shp;
            public DRAROVEL_RendererSharpDX renderer;
            public DRAROVEL_ParamsArea params_area;
            public bool _selectionOnly;
        }


        #endregion
        #region EncodeMultiPolygon2
        /// <summary>
        /// Geometry, point array and offset/origin pair used when a polygon is encoded.
        /// </summary>
        internal struct EncodeMultiPolygon2State {
            public global::SharpDX.Direct2D1.PathGeometry geo;
            public System.Drawing.Point offset;
            public System.Drawing.PointF[] arr;
            public System.Drawing.Point origin;
        }


        #endregion
        #region DrawMultiPolygonArea2
        /// <summary>
        /// Working values for drawing one polygon part: PointF input, RawVector2 copy, geometry and
        /// part number.
        /// </summary>
        internal struct DrawMultiPolygonArea2State {
            public System.Drawing.PointF[] arr;
            public System.Drawing.Point offset;
            public global::SharpDX.Direct2D1.PathGeometry geo;
            public RawVector2[] arrv;
            public int part_no;
        }


        #endregion
        #region EncodeMultiPolygon3
        /// <summary>
        /// State linking the renderer, the shape and the path geometry being built for it.
        /// </summary>
        internal struct EncodeMultiPolygon3State
        {
            public DRAROVEL_RendererSharpDX renderer;
            public global::SharpDX.Direct2D1.PathGeometry geo;
            public DRAROVEL_Shape shp;
        }


        #endregion
        #region DrawMultiPolygonArea3
        /// <summary>
        /// One point, as a Vector2 and as integers, together with an offset.
        /// </summary>
        internal struct DrawMultiPolygonArea3State
        {
            public Vector2 vpoint;
            public System.Drawing.Point offset;
            public int pt_x;
            public int pt_y;
        }


        #endregion
        #region EncodeMultiPolygon4
        /// <summary>
        /// Points and geometry for a further polygon-encoding variant.
        /// </summary>
        internal struct EncodeMultiPolygon4State
        {
            public Vector2[] _points;
            public global::SharpDX.Direct2D1.PathGeometry geo;
            public DRAROVEL_RendererSharpDX renderer;
        }
        #endregion 

        #region DrawMultiPolygonArea4
        /// <summary>
        /// Same layout as DrawMultiPolygonArea3State.
        /// </summary>
        internal struct DrawMultiPolygonArea4State
        {
            public Vector2 vpoint;
            public System.Drawing.Point offset;
            public int pt_x;
            public int pt_y;
        }


        #endregion
        #region EncodeMultiLine
        /// <summary>
        /// State for finding where a line part begins.
        /// </summary>
        internal struct EncodeMultiLineState
        {
            public int idx;
            public int i;
            public int[] _parts;
        }
        /// <summary>
        /// Same running sum as MultiPolygonPartOffset. For parts {2,2} and i = 1, idx is 2.
        /// </summary>
        internal static void MultiLinePartOffset(ref DRAROVEL_RendererSharpDX.EncodeMultiLineState state)
        {
            state.idx = 0;
            if (state.i == 0)
                return;

            int i, _to ;
            _to = state.i - 1;
            {
                i = 0;
                if( i <= _to )
                    {
                        _to++;
                        do
                            {
                                state.idx = state.idx + state._parts[i];
                            }while(++i != _to );
                    }
                ;
            }
        }

        #endregion
        #region DrawMultiPolygon
        #endregion
        #region EncodeMultiLine2
        internal struct EncodeMultiLine2State
        {
            public int idx;
            public int i;
            public int[] _parts;
        }
        /// <summary>
        /// Start offset of part i for the second line encoder, with 0 returned for the first part.
        /// </summary>
        internal static void MultiLine2PartOffset(ref DRAROVEL_RendererSharpDX.EncodeMultiLine2State state)
        {
            state.idx = 0;
            if (state.i == 0)
                return;

            int i, _to ;
            _to = state.i - 1;
            {
                i = 0;
                if( i <= _to )
                    {
                        _to++;
                        do
                            {
                                state.idx = state.idx + state._parts[i];
                            }while(++i != _to );
                    }
                ;
            }
        }

        #endregion
        #region DrawMultiPolygon2
        #endregion
        #region EncodeMultiLine3
        internal struct EncodeMultiLine3State
        {
            public int idx;
            public int i;
            public int[] _parts;
        }
        /// <summary>
        /// Start offset for the third line encoder: the sum of the sizes of all parts before part
        /// i.
        /// </summary>
        internal static void MultiLine3PartOffset(ref DRAROVEL_RendererSharpDX.EncodeMultiLine3State state)
        {
            state.idx = 0;
            if (state.i == 0)
                return;

            int i, _to ;
            _to = state.i - 1;
            {
                i = 0;
                if( i <= _to )
                    {
                        _to++;
                        do
                            {
                                state.idx = state.idx + state._parts[i];
                            }while(++i != _to );
                    }
                ;
            }
        }

        #endregion
        #region DrawMultiPolygon3
        #endregion
        #region PlotMarkerMultiPoint
        /// <summary>
        /// State for plotting markers for a multipoint shape at a given angle.
        /// </summary>
        internal struct PlotMarkerMultiPointState
        {
            public DRAROVEL_RendererSharpDX renderer;
            public DRAROVEL_ShapeMultiPoint _shp;
            public DRAROVEL_ParamsMarker params_marker;
            public bool _selectionOnly;
            public double angle;
        }

        /// <summary>
        /// Counterpart of PlotMarkerMultiPointState for a single point.
        /// </summary>
        internal struct PlotMarkerPointState
        {
            public DRAROVEL_RendererSharpDX renderer;
            public DRAROVEL_ShapePoint _shp;
            public DRAROVEL_ParamsMarker params_marker;
            public bool _selectionOnly;
            public double angle;
        }

        #endregion
        #region Reset
        /// <summary>
        /// State for a reset pass: the coordinate system, its units and whether it was found valid.
        /// </summary>
        internal struct ResetState
        {
            public DRAROVEL_RendererSharpDX renderer;
            public DRAROVEL_CSUnits lcs_units;
            public DRAROVEL_CSCoordinateSystem lcs;
            public DRAROVEL_Shape _shp;
            public bool valid_cs;
        }


        #endregion

        #endregion
    }

    /// <summary>
    ///   Cache class for SharpDX renderer.
    /// </summary>
    public class DRAROVEL_RendererSharpDXCache : DRAROVEL_RendererAbstractCache
    {
        #region fields
        /// <summary>
        /// Direct2D bitmap owned by this cache entry. doDestroy releases it.
        /// </summary>
        internal global::SharpDX.Direct2D1.Bitmap cachedBitmap;
        #endregion

        #region Unprepare
        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            {
                // Goes through a temporary object for the same ref-typing reason as in
                // FinishCanvas, and the result is cast back.
                object obj = cachedBitmap;
                RTL.__Global.FreeObject(ref obj); cachedBitmap = (global::SharpDX.Direct2D1.Bitmap)obj;
            }
            // Base cleanup runs only after this entry's own bitmap has been released.
            base.doDestroy();
        }
        #endregion

        #region constructors
        /// <summary>
        ///   Constructor
        /// </summary>
        /// <param name="_extent"> extent </param>
        /// <param name="_size"> size</param>
        /// <param name="_serial"> serial id</param>
        public DRAROVEL_RendererSharpDXCache( DRAROVEL_Extent _extent, System.Drawing.Point _size, int _serial ) : base( _extent, _size, _serial ){}
        #endregion

    }
}
// S1006 revert back restoring default rule behavior
#pragma warning restore 1006
