/*
 * Shows a north arrow for a map viewer it subscribes to, turned so that it points to geographic
 * north. Each picture is built by DrawBmp, which sets up a temporary off-screen viewer holding one
 * point. That point's marker is the chosen style's embedded symbol or a symbol loaded from Path.
 * The marker's rotation comes from projecting two screen points to WGS. In opaque mode the panel
 * paints itself when the viewer reports a paint. In transparent mode the panel is hidden, and the
 * arrow is cached in northArrowImage and drawn straight onto the viewer's drawing context. The bp_
 * fields record the conditions the cache was built under, so canUseBmp can decide whether the
 * cache is still valid. Property setters store their value and call doChange, which forces a
 * rebuild and repaints the viewer.
 */
namespace LorlaRel.RENNORIX.WinForms
{
    using System ;
    using System.Linq ;
    using System.IO ;
    using System.Drawing ;
    using System.Drawing.Imaging ;
    using System.Runtime.InteropServices ;
    using System.Windows.Forms ;
    using System.ComponentModel ;
    using LorlaRel.RTL ;
    using LorlaRel.RENNORIX ;
    using __Global = LorlaRel.RTL.__Global ;

    /// <summary>
    ///   Map north arrow visualization WinForms control.
    /// </summary>
    [Description( "Visual control for displaying map North Arrow." )]
    [ToolboxItem ( true )]
    [ToolboxBitmap( typeof( DRAROVEL_ControlNorthArrow ) )]
    public class DRAROVEL_ControlNorthArrow : Panel,
                                          IGIS_Subscribe,
                                          IGIS_PrintableControl
    {
        /// <summary>
        /// Logical visibility as set through the Visible property. In transparent mode it only
        /// controls whether doTransparentPaint draws, while the real panel stays hidden.
        /// </summary>
        internal bool oVisible ;
        internal bool oGlow ;
        internal bool oTransparent ;
        /// <summary>
        /// Cached arrow picture used only by the transparent path. doTransparentPaint rebuilds it,
        /// a null context or doDestroy releases it, and the Bitmap property exposes it.
        /// </summary>
        internal Bitmap northArrowImage ;
        internal DRAROVEL_ViewerWnd oGIS_Viewer ;
        internal Color oColor1 ;
        internal Color oColor2 ;
        internal String oPath ;
        internal DRAROVEL_ControlNorthArrowStyle oStyle ;
        internal String oInternalName ;
        /// <summary>
        /// One resource stream per style, filled in doCreate and indexed by (int)oStyle in DrawBmp.
        /// </summary>
        internal TObjectList<object> streams ;
        /// <summary>
        /// When true, the next transparent paint redraws the arrow instead of reusing
        /// northArrowImage. doChange sets it, and doTransparentPaint clears it after a redraw.
        /// </summary>
        internal bool ignoreBitmap ;
        /// <summary>
        /// The bp_ fields are written at the end of every DrawBmp call and compared by canUseBmp to
        /// decide whether the cached image still fits.
        /// </summary>
        internal Rectangle bp_mapRectangle ;
        internal int bp_ppi ;
        internal int bp_width ;
        internal int bp_height ;
        internal double bp_rotangle ;
        internal Color bp_bkcolor ;
        /// <summary>
        /// Set to 0 when the off-screen renderer was the SharpDX one and 1 otherwise; canUseBmp
        /// checks the same tags.
        /// </summary>
        internal int bp_renderer ;
        internal Color bp_bkcolorctl ;
        /// <summary>
        /// Makes doDestroy run once even if Dispose is called more than once.
        /// </summary>
        internal bool isDestroyed ;
        internal System.ComponentModel.Container components ;

        #region Get/set methods

        #region fset

        /// <summary>
        /// Returning early on the same viewer prevents a second Subscribe call. The old viewer is
        /// unsubscribed before the new one is subscribed, so events come from one viewer at most.
        /// </summary>
        protected internal void fset_GIS_Viewer( DRAROVEL_ViewerWnd _value )
        {
            if ( oGIS_Viewer == _value )
                return ;

            if ( oGIS_Viewer != null )
                oGIS_Viewer.UnSubscribe( this as IGIS_Subscribe ) ;

            oGIS_Viewer = _value;
            if ( oGIS_Viewer != null )
                oGIS_Viewer.Subscribe( this as IGIS_Subscribe ) ;

            doChange () ;
        }

        /// <summary>
        /// Returns the stored logical flag rather than base.Visible, which stays false in
        /// transparent mode.
        /// </summary>
        protected internal bool fget_Visible()
        {
            return oVisible ;
        }

        /// <summary>
        /// Only in opaque mode does the panel itself show or hide. In transparent mode the arrow is
        /// painted onto the viewer, so the viewer is invalidated instead, and the next transparent
        /// paint respects the new flag.
        /// </summary>
        protected internal void fset_Visible(
           bool _value
        )
        {
            oVisible = _value ;

            if ( !Transparent )
                base.Visible = _value;
            else
                if ( GIS_Viewer != null )
                    GIS_Viewer.Invalidate();
        }

        protected internal void fset_Glow(
            bool _value
        )
        {
            oGlow = _value ;
            doChange() ;
        }

        /// <summary>
        /// Outside design mode, transparent mode hides the real panel because the arrow is drawn
        /// onto the viewer. Leaving transparent mode shows the panel again only if the logical
        /// Visible flag is true.
        /// </summary>
        protected internal void fset_Transparent(
           bool _value
        )
        {
            oTransparent = _value ;
            if ( !DesignMode ) {
                    if ( oTransparent )
                        base.Visible = false ;
                    else
                        if ( oVisible )
                            base.Visible = true ;
            }

            // In design mode there is no live viewer, so the panel repaints itself; otherwise
            // doChange invalidates the viewer.
            if ( DesignMode) {
                ignoreBitmap = true ;
                Invalidate() ;
            } else
                doChange() ;
        }

        protected internal void fset_Color1(
            Color _value
        )
        {

            oColor1 = _value ;
            doChange() ;
        }

        protected internal void fset_Color2(
            Color _value
        )
        {
            oColor2 = _value ;
            doChange() ;
        }

        protected internal void fset_Style(
            DRAROVEL_ControlNorthArrowStyle _value
        )
        {
            oStyle = _value ;
            doChange() ;
        }

        protected internal void fset_Path(
            String _value
        )
        {
            oPath = _value ;
            doChange() ;
        }

        internal String fget_InternalName()
        {
            return oInternalName ;
        }

        String IGIS_PrintableControl.fget_InternalName()
        {
            return fget_InternalName() ;
        }

        internal void fset_InternalName(
                                 String _value
                                )
        {
            oInternalName = _value ;
        }

        void IGIS_PrintableControl.fset_InternalName(
                                               String _value
                                              )
        {
            fset_InternalName( _value ) ;
        }
        #endregion

        #endregion
        #region internal routines

        /// <summary>
        /// Passes the reference through __Global.FreeObject as an Object, then writes back whatever
        /// that call leaves, cast to T.
        /// </summary>
        internal static void freeObject<T>(
           ref T _obj
        ) where T : class
        {
            Object obj = _obj ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            _obj = obj as T ;
        }

       /// <summary>
       /// Setting ignoreBitmap stops the next transparent paint from reusing the cached image. In
       /// design mode this calls the class's own Update, which repaints synchronously; otherwise
       /// the viewer is invalidated so its later paint events redraw the arrow.
       /// </summary>
       internal void doChange(
         )
        {
            ignoreBitmap = true ;
            if ( DesignMode ) {
                Update();
            } else {
                if ( GIS_Viewer != null )
                  GIS_Viewer.Invalidate() ;
            }
        }

        /// <summary>
        /// Opaque-mode handler for viewer paint events: paints the panel synchronously through
        /// OnPaint. It does nothing without a viewer, when the viewer is empty, or in transparent
        /// mode.
        /// </summary>
        internal void doViewer(
                            Object _sender
                           )
        {
            DRAROVEL_ViewerWnd vwr = GIS_Viewer as DRAROVEL_ViewerWnd ;
            if ( vwr == null ) return ;

            if( vwr.IsEmpty ) return ;
            if ( Transparent ) return ;

            using ( Graphics g = CreateGraphics() )
                OnPaint( new PaintEventArgs( g, ClientRectangle ) ) ;
        }

        /// <summary>
        /// Returns true only when every condition recorded by the last DrawBmp still holds. These
        /// are the client rectangle, the viewer's PPI, size and rotation, the renderer type and the
        /// control BackColor. It also checks the viewer BackColor when glow is on, since the glow
        /// takes its color from it. GIS_Viewer is read without a null check; doTransparentPaint
        /// confirms the viewer exists before calling. Example: if the viewer rotates from 0 to 0.5
        /// rad, bp_rotangle no longer matches and the arrow is redrawn.
        /// </summary>
        internal bool canUseBmp(
           Object _context
        )
        {
            Rectangle rct ;
            bool res = true ;

            rct = ClientRectangle ;
            if ( ( rct.Left   != bp_mapRectangle.Left   ) ||
                 ( rct.Top    != bp_mapRectangle.Top    ) ||
                 ( rct.Width  != bp_mapRectangle.Width  ) ||
                 ( rct.Height != bp_mapRectangle.Height )
               )
                res = false ;

            if ( res &&
                 ( ( bp_ppi      != GIS_Viewer.PPI           ) ||
                   ( bp_width    != GIS_Viewer.Width         ) ||
                   ( bp_height   != GIS_Viewer.Height        ) ||
                   ( bp_rotangle != GIS_Viewer.RotationAngle ) ||
                   ( Glow && Transparent && ( bp_bkcolor != GIS_Viewer.BackColor ) )
                 )
               )
                res = false ;

            if ( res &&
                 ( ( ( bp_renderer == 0 ) && !( GIS_Viewer.Renderer is LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX ) ) ||
                   ( ( bp_renderer == 1 ) && !( GIS_Viewer.Renderer is DRAROVEL_RendererWinForms ) )
                 )
               )
                res = false ;

            if ( res && ( bp_bkcolorctl != BackColor ) )
                res = false ;

            return res ;
        }

        internal global::SharpDX.Direct2D1.Bitmap createD2DBitmap(
           Object _context,
           Bitmap _bmp
        )
        {
            Bitmap bmp ;
            BitmapData data ;
            byte[] buf = null ;
            global::SharpDX.Direct2D1.BitmapProperties props ;
            global::SharpDX.Direct2D1.Bitmap res ;

            // Direct2D is given premultiplied BGRA data, which matches the byte layout of GDI+
            // Format32bppPArgb. Other formats are cloned into that format first.
            if ( _bmp.PixelFormat == PixelFormat.Format32bppPArgb )
                bmp = _bmp ;
            else
                bmp = _bmp.Clone( new Rectangle( 0, 0, _bmp.Width, _bmp.Height ),
                                  PixelFormat.Format32bppPArgb
                                ) ;

            // One 4-byte pixel per entry, so a 128×128 image needs 65536 bytes. With 32-bit pixels
            // the stride is 4 × width, so Height × Stride fills the buffer.
            Array.Resize( ref buf, 4 * bmp.Width * _bmp.Height ) ;
            data = bmp.LockBits( new Rectangle( 0, 0, bmp.Width, bmp.Height ),
                                 ImageLockMode.ReadOnly,
                                 PixelFormat.Format32bppPArgb
                               ) ;
            Marshal.Copy( data.Scan0, buf, 0, bmp.Height * data.Stride ) ;
            bmp.UnlockBits( data ) ;

            // Only a clone made above is freed here; the caller's bitmap is left alone.
            if ( _bmp.PixelFormat != PixelFormat.Format32bppPArgb )
                freeObject( ref bmp ) ;

            props = new global::SharpDX.Direct2D1.BitmapProperties(
                      new global::SharpDX.Direct2D1.PixelFormat(
                            global::SharpDX.DXGI.Format.B8G8R8A8_UNorm,
                            global::SharpDX.Direct2D1.AlphaMode.Premultiplied
                          )
                    ) ;
            res = new global::SharpDX.Direct2D1.Bitmap(
                        _context as global::SharpDX.Direct2D1.RenderTarget,
                        new global::SharpDX.Size2( Convert.ToInt32( _bmp.Width ),
                                                   Convert.ToInt32( _bmp.Height )
                                                 ),
                        props
                      ) ;
            // The row pitch passed is 4 × width, matching the packed rows in buf. The caller
            // disposes the returned Direct2D bitmap.
            res.CopyFromMemory( buf, 4 * _bmp.Width ) ;
            Array.Resize( ref buf, 0 ) ;

            return res ;
        }

        /// <summary>
        /// Handles the viewer's transparent events, where _paint is false for an update (6) and
        /// true for a paint (7). It draws the arrow onto the viewer's context at the panel's
        /// position, rebuilding the cached image only when needed.
        /// </summary>
        internal void doTransparentPaint(
           Object _context,
           bool _paint
        )
        {
            DRAROVEL_ViewerWnd vwr = GIS_Viewer as DRAROVEL_ViewerWnd ;

            bool draw ;

            if ( vwr == null )
                return ;
            if ( vwr.IsEmpty ) return ;

            if ( !Transparent ) return ;
            if ( !Visible ) return ;

            // A null context is taken as a signal to drop the cached image.
            if ( _context == null ) {
                freeObject( ref northArrowImage ) ;
                return ;
            }

            Rectangle rct = LorlaRel.RTL.__Global.Rect( 0, 0,
                                           Width, Height
                                         ) ;

            // Without a cache the arrow is always drawn. On a paint event the cache is reused
            // outside design mode when ignoreBitmap is off and canUseBmp passes; otherwise draw
            // equals _paint. As a result, an update event reuses any existing cache without
            // checking it.
            if ( northArrowImage == null )
                draw = true ;
            else
                if ( _paint && !DesignMode && !ignoreBitmap && canUseBmp( _context ) )
                    draw = false ;
                else
                    draw = _paint ;

            if ( draw ) {
                freeObject( ref northArrowImage );
                // DrawBmp with null allocates a new panel-sized bitmap and also refreshes the bp_
                // snapshot.
                northArrowImage = DrawBmp( null, 0 ) ;
                ignoreBitmap = false ;
            }

            // rct starts at the origin, so the offset is the panel's Left/Top, placing the arrow
            // where the hidden panel sits.
            if ( _context is global::SharpDX.Direct2D1.RenderTarget ) {
                global::SharpDX.Direct2D1.Bitmap target = createD2DBitmap( _context, northArrowImage ) ;
                // The source and destination sizes are equal, with opacity 1 and nearest-neighbour
                // sampling, so the pixels are copied one to one.
                try {
                    ( _context as global::SharpDX.Direct2D1.RenderTarget ).DrawBitmap(target,
                                          new global::SharpDX.RectangleF( rct.Left + Left, rct.Top + Top, Width, Height ),
                                          1,
                                          global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor,
                                          new global::SharpDX.RectangleF( 0, 0, Width, Height )
                                         ) ;
                }
                finally {
                    target.Dispose() ;
                }
            } else
                if ( _context is Graphics ) {
                    ( _context as Graphics ).DrawImage( northArrowImage,
                                                      rct.Left + Left, rct.Top + Top ) ;
                }
                else {
                    // Contexts that are neither Direct2D nor GDI+ go to a fresh instance of the
                    // viewer's renderer type, which is freed straight after.
                    DRAROVEL_RendererAbstract renderer = GIS_Viewer.Renderer.CreateInstance() ;
                    try {
                        renderer.OnPaintDrawTransparentControl( _context,
                                                                northArrowImage,
                                                                rct.Left + Left, rct.Top + Top
                                                              );
                    }
                    finally {
                        freeObject( ref renderer ) ;
                    }
                }
        }

        internal void initializeComponent(
        )
        {
            // This container is disposed in Dispose when disposing is true.
            components           = new System.ComponentModel.Container() ;
        }
        #endregion

        #region Protected

        protected override void Dispose(
                                 bool _disposing
                                )
        {
            // Unsubscribing and freeing resources happen before the base panel is disposed; the
            // isDestroyed flag prevents repeating them.
            if ( !isDestroyed ) doDestroy();

            if ( _disposing && ( components != null ) ){
                    components.Dispose() ;
            }
            base.Dispose( _disposing ) ;

        }

        #endregion

        #region public

        /// <summary>
        ///  Initialize class instance.
        /// </summary>
        public DRAROVEL_ControlNorthArrow(  )
        {
            components = null ;

            // The licence check runs before any state is created.
            LorlaRel.RENNORIX.__Global.VerifyLicense( this ) ;

            initializeComponent() ;
            // doCreate sets Transparent through the property. That calls doChange and leaves
            // ignoreBitmap true.
            doCreate() ;

            Width = 128;
            Height = 128;

            // Clears the ignoreBitmap flag left by the Transparent setter during doCreate, so
            // construction ends with no forced rebuild pending.
            ignoreBitmap = false ;
        }

        protected internal void doCreate()
        {

            // Transparent is the only default set through its property, so that base.Visible is
            // turned off. The other fields are written directly to avoid repeated doChange calls.
            DoubleBuffered = true;
            BorderStyle = BorderStyle.FixedSingle ;
            oVisible = true ;
            oGlow = true ;
            Transparent = true ;
            oColor1 = Color.Black ;
            oColor2 = Color.Black ;
            northArrowImage = null ;
            streams = new TObjectList<object>( true ) ;
            // The order of these streams must follow DRAROVEL_ControlNorthArrowStyle, because DrawBmp
            // indexes this list by (int)oStyle.
            streams.Add( new MemoryStream( Properties.Resources.northarrow_arrow1       ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_arrow2       ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_needle1      ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_needle2      ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_needle3      ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_rose1        ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_rose2        ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_rose3        ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_disk1        ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_disk2        ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_disk3        ) ) ;
            streams.Add( new MemoryStream( Properties.Resources.northarrow_triangle1    ) ) ;
            oStyle = DRAROVEL_ControlNorthArrowStyle.Arrow1 ;
            // By default the printable internal name is the class name.
            oInternalName = LorlaRel.RENNORIX.__Global.GetClassName( this ) ;

            isDestroyed = false ;
        }

        protected internal void doDestroy(
           )
        {
             // Unsubscribing stops the viewer from sending events to a control that is being
             // destroyed.
             isDestroyed = true ;

             if ( oGIS_Viewer != null )
                oGIS_Viewer.UnSubscribe ( this as IGIS_Subscribe ) ;

            freeObject( ref northArrowImage ) ;
            freeObject( ref streams ) ;
        }

#region events

        /// <summary>
        /// Opaque painting builds a new bitmap on every call and frees it in finally. It skips
        /// drawing when there is no live viewer outside design mode, or when either side of the
        /// panel is 5 pixels or less.
        /// </summary>
        protected override void OnPaint(
                                       PaintEventArgs _e
                                      )
        {
            Rectangle rct ;
            Bitmap bmp = null ;
            try {
                base.OnPaint( _e ) ;

                if ( DesignMode || ( ( GIS_Viewer != null ) && !GIS_Viewer.IsEmpty ) ) {
                    rct = LorlaRel.RTL.__Global.Rect( 0, 0,
                                         Width, Height
                                       ) ;

                    if ( ( rct.Width <= 5 ) || ( rct.Height <= 5 ) )
                        return;

                    bmp = DrawBmp( null, 0 ) ;
                    if ( bmp != null )
                      _e.Graphics.DrawImage( bmp,
                                           rct.Left, rct.Top) ;
                }
            }
            finally
            {
                freeObject( ref bmp );
            }
        }

        /// <summary>
        ///   Immediately refresh current control.
        /// </summary>
        public void Draw()
        {
            // Paints synchronously through a new Graphics instead of waiting for a queued
            // WM_PAINT.
            using ( Graphics g = CreateGraphics() )
                OnPaint( new PaintEventArgs( g, ClientRectangle ) ) ;
        }
#endregion
#region IGIS_PrintableControl

        /// <inheritdoc/>
        public void PrintBmp(
                             DRAROVEL_Bitmap _bitmap
                            )
        {
            // DrawBmp draws into the printable bitmap's native Bitmap and returns that same
            // object. Assigning Transparent back runs fset_Transparent again, which reapplies
            // panel visibility and calls doChange, or repaints in design mode.
            bool transparent = Transparent ;
            try {
                DrawBmp( _bitmap.NativeBitmap as Bitmap, 0 ) ;
            } finally {
                Transparent = transparent ;
            }
        }

        /// <inheritdoc/>
        public IGIS_PrintableControl CreateCopy()
        {
            IGIS_PrintableControl res ;

            // The copy is added to this control's parent, so Parent must not be null. It is hidden
            // and subscribed to the same viewer. It copies style, colors and path, and takes this
            // control's Name as its InternalName. Glow and Transparent are not copied and keep
            // their defaults.
            res = new DRAROVEL_ControlNorthArrow() as IGIS_PrintableControl ;
            Parent.Controls.Add( res as DRAROVEL_ControlNorthArrow ) ;
            ( res as DRAROVEL_ControlNorthArrow ).InternalName = Name ;
            ( res as DRAROVEL_ControlNorthArrow ).Visible = false ;
            ( res as DRAROVEL_ControlNorthArrow ).GIS_Viewer = GIS_Viewer ;
            ( res as DRAROVEL_ControlNorthArrow ).Style = Style ;
            ( res as DRAROVEL_ControlNorthArrow ).Color1 = Color1 ;
            ( res as DRAROVEL_ControlNorthArrow ).Color2 = Color2 ;
            ( res as DRAROVEL_ControlNorthArrow ).Path = Path ;

            return res ;
        }

        /// <inheritdoc/>
        public void FreeCopy(
                             IGIS_PrintableControl _control
                            )
        {
        }

        /// <inheritdoc/>
        public Bitmap DrawBmp(
                              Bitmap _bmp,
                              int    _ppi
                             )
        {
            Bitmap old_bmp ;
            Rectangle widgetArea ;
            Rectangle rect ;
            Point point ;
            DRAROVEL_Point mapCenter, PointOnNorth;
            DRAROVEL_ViewerBmp bmp ;
            DRAROVEL_Shape shp ;
            DRAROVEL_LayerVector lV ;
            Graphics gx ;
            DRAROVEL_Bitmap bmpGlow ;
            DRAROVEL_Color color ;

            // old_bmp is both the drawing target and the return value. If the caller passed null,
            // a new bitmap is created below. If no symbol can be prepared, the caller's bitmap is
            // returned untouched, or null if none was given.
            old_bmp = _bmp ;
            widgetArea = ClientRectangle ;

            // A bitmap supplied by the caller sets the output size; otherwise the panel's size is
            // used.
            if ( _bmp != null )
                rect = LorlaRel.RTL.__Global.Rect( 0, 0,
                                      _bmp.Width, _bmp.Height
                                    ) ;
            else
                rect = LorlaRel.RTL.__Global.Rect( 0, 0,
                                      Width, Height
                                    ) ;

            // The off-screen viewer takes the live viewer's PPI and a new renderer of its type. A
            // non-zero _ppi overrides the PPI.
            bmp = new DRAROVEL_ViewerBmp( rect.Width, rect.Height ) ;
            try {
                if ( GIS_Viewer != null ) {
                    bmp.CustomPPI = GIS_Viewer.PPI ;
                    bmp.Renderer = GIS_Viewer.Renderer.CreateInstance() ;
                }
                if ( _ppi != 0 ) {
                    bmp.CustomPPI = _ppi ;
                }

                lV = new DRAROVEL_LayerVector() ;
                bmp.Add( lV ) ;
                // The extent -90..90 on both axes, together with FullExtent, places the single
                // point at 0,0 in the middle of the bitmap.
                lV.Extent = LorlaRel.RENNORIX.__Global.GisExtent ( -90, -90, 90, 90 );
                bmp.FullExtent () ;
                shp = lV.CreateShape( DRAROVEL_ShapeType.Point ) ;
                shp.AddPart() ;
                shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) ) ;

                if ( LorlaRel.RTL.__Global.IsStringEmpty( oPath ) )
                    shp.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( LorlaRel.RTL.__Global.Format( "priv://northarrowres_%d.svg", new object[] { (int)oStyle } ),
                                                                              streams[(int)oStyle] as Stream
                                                                            ) ;
                else
                    shp.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( oPath ) ;

                if ( shp.Params.Marker.Symbol == null )
                    shp.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( "Wingdings:225:NORMAL" ) ;

                if ( shp.Params.Marker.Symbol == null ) return old_bmp ;

                // The magnitude is 8/9 of the shorter canvas side, leaving a margin. On a 128×128
                // canvas, -128 × 8 / 9 truncates to -113.
                shp.Params.Marker.Size           = -LorlaRel.RTL.__Global.Min( bmp.ControlCanvasWidth(), bmp.ControlCanvasHeight() ) * 8 / 9 ;

                // The background is cleared only in live transparent mode; in the designer the
                // panel's BackColor fills it so the symbol stays visible.
                if ( Transparent && !DesignMode)
                    bmp.Color                        = DRAROVEL_Color.None ;
                else
                    bmp.Color                        = LorlaRel.RTL.__Global.GISColor( BackColor ) ;

                shp.Params.Marker.Color          = LorlaRel.RTL.__Global.GISColor( Color1 ) ;
                shp.Params.Marker.OutlineColor   = LorlaRel.RTL.__Global.GISColor( Color2 ) ;


                // With no viewer, or an empty one, the symbol is drawn unrotated.
                if ( ( GIS_Viewer == null ) || (GIS_Viewer.IsEmpty ))
                    shp.Params.Marker.SymbolRotate = 0 ;
                else
                {

                    // Center of the map
                    point = LorlaRel.RTL.__Global.Point(GIS_Viewer.Width / 2, GIS_Viewer.Height / 2);
                    mapCenter = GIS_Viewer.ScreenToMap(point);

                    // Some point slightly below the center, using screen coordinates
                    PointOnNorth = GIS_Viewer.ScreenToMap(LorlaRel.RTL.__Global.Point(point.X, point.Y + 10));

                    // To WGS
                    mapCenter = GIS_Viewer.CS.ToWGS(mapCenter);
                    PointOnNorth = GIS_Viewer.CS.ToWGS(PointOnNorth);

                    // atan2 of center minus the lower point gives the direction of screen-up in
                    // WGS coordinates. The viewer's rotation is added and π/2 subtracted. Example:
                    // on a north-up, unrotated lat/lon view the lower point has smaller latitude,
                    // so the vector is (0, +d) and atan2 is π/2. The result is π/2 + 0 − π/2 = 0,
                    // so there is no rotation.
                    shp.Params.Marker.SymbolRotate = (Math.Atan2(mapCenter.Y - PointOnNorth.Y, mapCenter.X - PointOnNorth.X) + GIS_Viewer.RotationAngle) - Math.PI / 2.0;
                }

                bmp.Draw() ;

                // The glow is added only in transparent mode. It is a halo in the viewer's
                // BackColor at alpha 128, or white without a viewer. Its width is 5 px at 96 PPI,
                // scaled by integer math, so 192 PPI gives 5 × 192 / 96 = 10.
                if ( oGlow && Transparent ) {
                    bmpGlow = new DRAROVEL_Bitmap() ;
                    try {
                        bmpGlow.LoadFromBitmap( bmp.Bitmap as Bitmap, "" ) ;
                        bmpGlow.Premultiplied = true ;
                        if ( GIS_Viewer != null )
                            color = LorlaRel.RTL.__Global.GISColor( GIS_Viewer.BackColor ) ;
                        else
                            color = DRAROVEL_Color.White ;
                        color = DRAROVEL_Color.FromARGB( 128, (byte)color.R, (byte)color.G, (byte)color.B ) ;
                        bmpGlow.MakeGlowing( color, 5 * bmp.PPI / 96 ) ;
                        // new Bitmap makes a separate copy, because bmpGlow is freed in the
                        // finally below. A caller's bitmap is drawn into instead, scaled to rect.
                        if ( old_bmp == null ) {
                            old_bmp = new Bitmap( bmpGlow.NativeBitmap as Bitmap ) ;
                        } else {
                            gx = Graphics.FromImage( old_bmp ) ;
                            try {
                                gx.DrawImage( bmpGlow.NativeBitmap as Bitmap, rect ) ;
                            } finally {
                                gx.Dispose() ;
                            }
                        }
                    } finally {
                        freeObject( ref bmpGlow ) ;
                    }

                } else
                    if ( old_bmp == null ) {
                        // The same copy-or-draw rule applies to the plain render, since the
                        // off-screen viewer is freed at the end.
                        old_bmp = new Bitmap( bmp.Bitmap as Bitmap ) ;
                    } else {
                        gx = Graphics.FromImage( old_bmp ) ;
                        try {
                            gx.DrawImage( bmp.Bitmap as Bitmap, rect ) ;
                        } finally {
                            gx.Dispose() ;
                        }
                    }
                     
                // Records the conditions this picture was built under, for canUseBmp. This also
                // happens on print and clipboard calls. Without a viewer the values are zeros and
                // white.
                bp_mapRectangle = widgetArea ;

                if ( GIS_Viewer != null )
                {
                    bp_ppi      = GIS_Viewer.PPI ;
                    bp_width    = GIS_Viewer.Width ;
                    bp_height   = GIS_Viewer.Height ;
                    bp_rotangle = GIS_Viewer.RotationAngle ;
                    bp_bkcolor  = GIS_Viewer.BackColor ;
                }
                else
                {
                    bp_ppi      = 0 ;
                    bp_width    = 0 ;
                    bp_height   = 0 ;
                    bp_rotangle = 0 ;
                    bp_bkcolor  = Color.White ;
                }
                // The tag comes from the off-screen renderer, which is an instance of the live
                // viewer's renderer type when a viewer exists.
                if (bmp.Renderer is LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX)
                    bp_renderer = 0;
                else
                    bp_renderer = 1;

                bp_bkcolorctl = BackColor;
            } finally {
                freeObject( ref bmp ) ;
            }

          return old_bmp;
        }

        /// <inheritdoc/>
        public void PrintClipboard()
        {
            // Builds a new panel-sized picture for the clipboard and frees the local bitmap
            // afterwards.
            Bitmap bmp = null ;
            try {
                bmp = DrawBmp( null, 0 ) ;
                Clipboard.SetImage( bmp ) ;
            } finally {
                freeObject( ref bmp ) ;
            }
        }

#endregion

        /// <summary>
        ///   Update the control and paint its content.
        ///   Please note that some implementations (mostly seen on Windows)
        ///   will process all paint events in queue before this call.
        /// </summary>
        public void Update()
        {
            // Without a cached image, pending paint messages are processed first. Then the panel
            // is painted synchronously. doChange reaches this method in design mode.
            if ( northArrowImage == null )
                base.Update() ;

            using ( Graphics g = CreateGraphics() )
                OnPaint( new PaintEventArgs( g, ClientRectangle ) ) ;
        }
#endregion
#region IGIS_Subscribe

        /// <summary>
        ///   Event fired when viewer is updated.
        /// </summary>
        /// <param name="_sender">
        ///    sender object
        /// </param>
        /// <param name="_event">
        ///    event type
        /// </param>
        /// <param name="_context">
        ///    event context associated with an event
        /// </param>
        /// <event/>
        public void SubscribedEvent(
                     Object _sender,
                     int _event,
                     Object _context
                    )
        {
            // Codes other than 0, 1, 6 and 7 are ignored.
            switch ( _event ) {

                case 0 :            // DRAROVEL_ViewerEventType.Close
                    // On close only the reference is cleared; no UnSubscribe call is made to the
                    // closing viewer.
                    oGIS_Viewer = null ;
                break ;

                case 1 :            // DRAROVEL_ViewerEventType.Paint
                     // Opaque repaint, run only when the event carries a context.
                     if ( _context != null )
                         doViewer( _context ) ;
                break ;

                case 6 :            // DRAROVEL_TransparentEventType.Update
                    if ( Transparent ) {
                        // An update event reuses the cache when one exists; only the paint event
                        // (7) checks whether the cache is still valid.
                        doTransparentPaint( _context, false ) ;
                    } else
                        doViewer( _context ) ;
                break ;

                case 7 :            // DRAROVEL_TransparentEventType.Paint
                    if ( Transparent ) {
                        doTransparentPaint( _context, true ) ;
                    } else
                        doViewer( _context ) ;
                break ;

            }
        }
        #endregion
        #region Properties

               /// <summary>
               /// Hidden from the designer and not serialized; printing code reads and writes it
               /// through IGIS_PrintableControl.
               /// </summary>
               [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
               [Browsable( false )]
        public String   InternalName
        {
            get {
                    return fget_InternalName() ;
                }
            set {
                     fset_InternalName( value ) ;
                }
        }

        /// <summary>
        ///   Underlying bitmap object currently associated with widget.
        /// </summary>
        public Bitmap Bitmap
        {
            get {
                // This is null until the first transparent paint, and later transparent paints may
                // free and replace it.
                return northArrowImage ;
            }
        }


        public DRAROVEL_ViewerWnd GIS_Viewer
        {
            get {
                return oGIS_Viewer ;
            }
            set {
                     // Assigning a viewer subscribes this control to its events and unsubscribes
                     // it from the previous one.
                     fset_GIS_Viewer ( value ) ;
                }
        }
        [DefaultValue( true )]
        public bool Visible
        {
            get {
                    // Hides Control.Visible; reads return the logical flag, not whether the panel
                    // is actually shown.
                    return fget_Visible() ;
                }
            set {
                             fset_Visible ( value ) ;
                }
        }

        [DefaultValue( typeof( Color ), "Color.Black" )]
        public Color Color1
        {
            get {
                    return oColor1 ;
                }
            set {
                     fset_Color1( value ) ;
                }
        }

        [DefaultValue( typeof( Color ), "Color.Black" )]
        public Color Color2
        {
            get {
                    return oColor2 ;
                }
            set {
                     fset_Color2( value ) ;
                }
        }

        [DefaultValue( typeof( DRAROVEL_ControlNorthArrowStyle ), "DRAROVEL_ControlNorthArrowStyle.Arrow1" )]
        public DRAROVEL_ControlNorthArrowStyle Style
        {
            get {
                    return oStyle ;
                }
            set {
                     fset_Style( value ) ;
                }
        }

        /// <summary>
        /// An empty Path selects the embedded symbol for Style; any other value is loaded as a
        /// symbol source and takes precedence.
        /// </summary>
        public String Path
        {
            get {
                    return oPath ;
                }
            set {
                     fset_Path( value ) ;
                }
        }

        [DefaultValue( true )]
        public bool Glow
        {
            get {
                    return oGlow ;
                }
            set {
                     fset_Glow( value ) ;
                }
        }

        [DefaultValue( true )]
        public bool Transparent
        {
            get {
                    return oTransparent ;
                }
            // Switching mode toggles the real panel's visibility and forces the arrow to be
            // redrawn.
            set {
                     fset_Transparent ( value ) ;
                }
        }
        #endregion

    }
}
