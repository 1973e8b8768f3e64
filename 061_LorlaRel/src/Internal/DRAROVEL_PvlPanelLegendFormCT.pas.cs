/*
 * Provides shared layout and preview rendering for legend form panels. Place splits the panel's
 * usable width into equal thirds and halves and stores them in fields, and initData caches the
 * current section from the MVC. Four methods with the combo box helper's get-bitmap signature turn
 * a style string into a preview bitmap of an area pattern, a marker, a line or a symbol. Each one
 * builds an off-screen viewer of the requested size, copies the renderer and PPI from the form's
 * viewer window, draws shapes centred on the origin of one vector layer, copies the result into a
 * new bitmap and frees the viewer in a finally block. A nested MetaClass singleton reports the
 * panel type.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal {
        /// <summary>
        /// Base class for legend form panels.
    /// </summary>
    /// 
        internal abstract class DRAROVEL_PvlPanelLegendFormCT : T_Panel
    {
	/// <summary>
	/// Section taken from the MVC by initData; it stays null until initData has run.
	/// </summary>
	protected DRAROVEL_ControlLegendFormMVC_Section oSection;
    /// <summary>
    /// Column widths are recomputed on every Place call from the current panel width. All three
    /// thirds hold one value, and both halves hold another.
    /// </summary>
    protected int iWidthThird1;
	protected int iWidthThird2;
	protected int iWidthThird3;
    protected int iWidthHalf1;
	protected int iWidthHalf2;
	/// <summary>
	/// Divider widths follow the same split as the column widths but subtract three extra
	/// horizontal margins from each share.
	/// </summary>
	protected int iDivThird1;
	protected int iDivThird2;
	protected int iDivThird3;
    protected int iDivHalf1;
	protected int iDivHalf2;
    
        /// <summary>
        /// Adds nothing to the base creation step.
        /// </summary>
        protected internal override void doCreate( DRAROVEL_PvlContext _context) {
                base.doCreate( _context );
        }
    
        /// <inheritdoc/>
        public override void Place( int _x,
                                    int _y,
                                    DRAROVEL_PvlControl _lastcontrol,
                                    int _origin,
                                    DRAROVEL_PvlControl _lastrow,
                                    int _first ) {
        int w;
            base.Place(
                    _x, _y, _lastcontrol, _origin, _lastrow, _first
            );

        // Usable width is the panel width minus both outer margins and one gap. For example, Width
        // 300, HMargin 8 and HSpace 4 give w = 300 - 16 - 4 = 280.
        w = Width - 2 * Context.HMargin - Context.HSpace;

        // Each third is w/3 minus one gap, rounded. With w = 280 and HSpace 4, 93.33 - 4 rounds to
        // 89.
        iWidthThird1 = ( int)( LorlaRel.RTL.__Global.RoundS(w / 3.0  - Context.HSpace));
		iWidthThird2 = iWidthThird1;
		iWidthThird3 = iWidthThird1;

		// Each half is w/2 minus one gap. With w = 280 and HSpace 4 this gives 140 - 4 = 136.
		iWidthHalf1 = ( int)( LorlaRel.RTL.__Global.RoundS(w / 2.0  - Context.HSpace));
		iWidthHalf2 = iWidthHalf1;

		// A divider third also drops three margins. With w = 280, HMargin 8 and HSpace 4, 93.33 -
		// 24 - 4 rounds to 65.
		iDivThird1 = ( int)( LorlaRel.RTL.__Global.RoundS(w / 3.0 - 3 * Context.HMargin - Context.HSpace));
        iDivThird2 = iDivThird1;
		iDivThird3 = iDivThird1;

		// A divider half likewise drops three margins and one gap. With w = 280, HMargin 8 and
		// HSpace 4, 140 - 24 - 4 = 112.
		iDivHalf1 = ( int)( LorlaRel.RTL.__Global.RoundS(w / 2.0 - 3 * Context.HMargin - Context.HSpace));
		iDivHalf2 = iWidthHalf1;
        }

        /// <inheritdoc/>
        protected internal override void saveData(){
            // The base save runs before the section count is checked, so it happens even when
            // there are no sections.
            base.saveData();
                if (oMVC.SectionCount == 0) return;
        }

        /// <inheritdoc/>
        protected internal override void initData(){
            // Caches the MVC's current section so the panel keeps working against the same section
            // object until initData runs again.
            oSection = oMVC.Section;
        }

        /// <inheritdoc/>
        protected internal override bool fget_HasPreview(){
                // This panel reports that it has no preview.
                bool result = false;
            
                return result;
        }

        /// <summary>
        ///  Get pattern from string.
        /// </summary>
        /// <param name="_sender">
        ///  sender
        /// </param>
        /// <param name="_e">
        ///  event arguments
        /// </param>
        /// <returns>
        ///  pattern
        /// </returns>
        protected internal DRAROVEL_Bitmap getBitmapPattern( Object _sender,
                                            DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs _e ) {
                DRAROVEL_PvlViewerBmp viewer;
                DRAROVEL_LayerVector layer;
                DRAROVEL_Shape shpArea, shpLabel;
                int W, H;

                // The preview bitmap takes the exact size the combo box helper asks for in the
                // event arguments.
                W = _e.Width;
                H = _e.Height;
                viewer = new DRAROVEL_PvlViewerBmp( ( int)LorlaRel.RTL.__Global.RoundS(W), ( int)LorlaRel.RTL.__Global.RoundS(H));
            try{
                        // Reuses the renderer type and PPI of the form's viewer window, so
                        // previews scale the same way as the main view. The color None leaves the
                        // bitmap background unpainted.
                        viewer.Renderer = (oForm.viewerWnd.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).CreateInstance();
                        viewer.CustomPPI = oForm.viewerWnd.PPI;
                        viewer.Color = DRAROVEL_Color.None;

                layer = new DRAROVEL_LayerVector();
                viewer.Add( layer );

                // The area is a rectangle with corners at plus and minus W/2 and H/2 around the
                // origin, so it fills the whole bitmap once the viewer fits its extent.
                shpArea = layer.CreateShape( DRAROVEL_ShapeType.Polygon );
                shpArea.Lock( DRAROVEL_Lock.Extent );
                shpArea.AddPart();
                shpArea.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -W / 2.0 , -H / 2.0 ) );
                shpArea.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -W / 2.0 , H / 2.0 ) );
                shpArea.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( W / 2.0 , H / 2.0 ) );
                shpArea.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( W / 2.0 , -H / 2.0 ) );

                        shpArea.Unlock();

                shpArea.Params.Area.OutlineWidth= 0;
                // Setting the pattern from text also decides the Symbol, Bitmap and Pattern values
                // that the checks below read, so it must come before them.
                shpArea.Params.Area.PatternAsText= _e.Value;

                shpArea.Params.Area.SymbolGap   = 0;
                // The default symbol size is the full bitmap height, negated.
                shpArea.Params.Area.SymbolSize  = -H;

                        // Symbol size depends on the kind of symbol. A font symbol uses three
                        // quarters of the height, so H = 16 gives -12 in integer arithmetic. A
                        // hatch uses size -2 with gap 1. Any other symbol keeps its aspect ratio:
                        // H = 16 with a 32 by 16 symbol gives -16 * 32 / 16 = -32, and the 1.0
                        // factor forces floating-point division.
                        if ( shpArea.Params.Area.Symbol != null) {
                            if ( shpArea.Params.Area.Symbol is DRAROVEL_SymbolFont)
                            shpArea.Params.Area.SymbolSize  = -H * 3 / 4;
                                else
                            if ( shpArea.Params.Area.Symbol is DRAROVEL_SymbolHatch) {
                                shpArea.Params.Area.SymbolSize = -2;
                                shpArea.Params.Area.SymbolGap = 1;
                            }
                                else 
                            shpArea.Params.Area.SymbolSize  = ( int)LorlaRel.RTL.__Global.RoundS(
                                                            ( -H * shpArea.Params.Area.Symbol.Width ) / ( 1.0 * shpArea.Params.Area.Symbol.Height )
                                                            );
                        }

                         // A clear pattern gets no fill color. Every other pattern is filled in
                         // black.
                         if      ( shpArea.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear )
                            shpArea.Params.Area.Color = DRAROVEL_Color.None;
                        else
                            shpArea.Params.Area.Color = DRAROVEL_Color.Black;
               
                        // A plain clear or solid brush, with no bitmap and no symbol, has nothing
                        // distinctive to show. A text label naming the brush is added at the
                        // centre instead.
                        if    ( ( ( shpArea.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear )  ||
                                ( shpArea.Params.Area.Pattern == DRAROVEL_BrushStyle.Solid ) ) &&
                                DRAROVEL_Bitmap.IsNilOrEmpty( shpArea.Params.Area.Bitmap ) &&
                                ( shpArea.Params.Area.Symbol == null )
                              ) {
                                    // The label is a point shape at the origin, so middle-centre
                                    // positioning puts the text in the middle of the bitmap.
                                    shpLabel = layer.CreateShape( DRAROVEL_ShapeType.Point );
                                    shpLabel.Lock( DRAROVEL_Lock.Extent );
                                    shpLabel.AddPart();
                                    shpLabel.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint(0,0) );
                                    shpLabel.Unlock();

                                    // For a clear brush only the label is added, and the area
                                    // stays unfilled.
                                    if ( shpArea.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear ) {
                                        shpLabel.Params.Labels.Value= LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_TRANSPARENT );
                                        shpLabel.Params.Labels.Color= DRAROVEL_Color.Black;
                                        shpLabel.Params.Labels.FontColor= DRAROVEL_Color.Black;
                                    }
                                    else {
                                        // For a solid brush the area is switched to clear with a
                                        // one-unit outline. The preview then shows an outlined box
                                        // holding the label text, not a solid black block that
                                        // would hide the text.
                                        shpArea.Params.Area.OutlineWidth  = 1;
                                        shpArea.Params.Area.Pattern   = DRAROVEL_BrushStyle.Clear;
                                        shpLabel.Params.Labels.Value= LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_SOLID );
                                        shpLabel.Params.Labels.Color= DRAROVEL_Color.Black;
                                        shpLabel.Params.Labels.FontColor= DRAROVEL_Color.Black;
                                    }

                                    shpLabel.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                                    // Marker size 0 keeps the label point from drawing a marker,
                                    // so only its text shows.
                                    shpLabel.Params.Marker.Size = 0;
                             }

                // Fits the view to the layer's shapes before drawing, so the rectangle maps onto
                // the full bitmap.
                viewer.FullExtent();
                viewer.Draw();

                DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap();
                // The pixels are copied into a new bitmap, together with the style string, before
                // returning. The return value is fully built before the finally block frees the
                // viewer that owns the source bitmap.
                bmp.LoadFromBitmap( viewer.GIS_Bitmap.NativeBitmap, _e.Value);
                return bmp;
            }
            finally {
                            object obj = viewer;
                            // The viewer is freed on every path, including when setting up the
                            // renderer or drawing throws.
                            LorlaRel.RTL.__Global.FreeObject(ref obj );
            }
        }

        /// <summary>
        ///  Get marker from string.
        /// </summary>
        /// <param name="_sender">sender</param>
        /// <param name="_e">event arguments</param>
        /// <returns>marker</returns>
        protected internal DRAROVEL_Bitmap getBitmapMarker( Object _sender,
                                            DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs _e ) {
                DRAROVEL_PvlViewerBmp viewer;
                DRAROVEL_LayerVector layer;
                DRAROVEL_Shape shp;
                int W, H;
                float nativeHeight, nativeWidth;
                bool oldAutoCenter = false;

                W = _e.Width;
                H = _e.Height;
            viewer = new DRAROVEL_PvlViewerBmp( ( int)LorlaRel.RTL.__Global.RoundS(W), ( int)LorlaRel.RTL.__Global.RoundS(H));

            try{
                        viewer.Renderer = (oForm.viewerWnd.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).CreateInstance();
                        viewer.CustomPPI = oForm.viewerWnd.PPI;
                        viewer.Color = DRAROVEL_Color.None;

                layer = new DRAROVEL_LayerVector();
                viewer.Add( layer );

                // The layer extent is fixed to the full bitmap area around the origin. A single
                // point would otherwise give the viewer a zero-sized extent to fit.
                layer.Extent = LorlaRel.RENNORIX.__Global.GisExtent(-W / 2.0 ,-H / 2.0 , W / 2.0 , H / 2.0 );

                shp = layer.CreateShape( DRAROVEL_ShapeType.Point );
                shp.Lock( DRAROVEL_Lock.Extent );
                shp.AddPart();
                // One point at the origin carries the marker, which lands at the bitmap centre.
                shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint(0,0) );
                shp.Unlock();
                viewer.FullExtent();


                shp.Params.Marker.StyleAsText   = _e.Value ;
                shp.Params.Marker.Color         = _e.ForeColor ;
                shp.Params.Marker.OutlineColor  = _e.ForeColor ;
                // The default marker size is three quarters of the height, negated. H = 16 gives
                // -12.
                shp.Params.Marker.Size          = -H * 3 / 4;

                        if ( shp.Params.Marker.Symbol != null ) {

                            // AutoCenter is forced on so the symbol is drawn centred on the point.
                            // The previous value is kept so it can be put back after drawing.
                            oldAutoCenter = shp.Params.Marker.Symbol.AutoCenter;
                            shp.Params.Marker.Symbol.AutoCenter = true;
                            nativeHeight = shp.Params.Marker.Symbol.NativeHeight;
                            // Zero native dimensions are replaced with 1 so the ratio tests below
                            // never divide by zero.
                            if ( nativeHeight == 0 ) nativeHeight = 1;
                            nativeWidth = shp.Params.Marker.Symbol.NativeWidth;
                            if ( nativeWidth == 0 ) nativeWidth = 1;

                            // Font symbols keep the three-quarter height size and lose their
                            // outline.
                            if  (  shp.Params.Marker.Symbol is DRAROVEL_SymbolFont )
                            {
                                shp.Params.Marker.Size  = -H * 3 / 4;
                                shp.Params.Marker.OutlineWidth   = 0;
                            }
                            else
                            if ( nativeHeight >= nativeWidth )
                                shp.Params.Marker.Size = ( int)LorlaRel.RTL.__Global.RoundS( -H );
                            else
                                if ( ( nativeWidth / nativeHeight * H)  > ( 0.8 * _e.Width ))
                                shp.Params.Marker.Size = ( int)LorlaRel.RTL.__Global.RoundS(-0.8 * _e.Width * nativeHeight / nativeWidth );
                            else
                                shp.Params.Marker.Size = ( int)LorlaRel.RTL.__Global.RoundS( -H );
                        }

                // draw
                viewer.Draw();

                // Restores the symbol's earlier AutoCenter value, so the forced centring lasts
                // only for this rendering.
                if ( shp.Params.Marker.Symbol != null )
                     shp.Params.Marker.Symbol.AutoCenter = oldAutoCenter;

                DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap();
                bmp.LoadFromBitmap( viewer.GIS_Bitmap.NativeBitmap, _e.Value);
                return bmp;
            }
            finally {
                            object obj = viewer;
                            LorlaRel.RTL.__Global.FreeObject(ref obj );
            }
        }


        /// <summary>
        ///  Get line from string.
        /// </summary>
        /// <param name="_sender">
        ///  sender
        /// </param>
        /// <param name="_e">
        ///  event arguments
        /// </param>
        /// <returns>
        ///  line
        /// </returns>
        protected internal DRAROVEL_Bitmap getBitmapLine( Object _sender,
                                            DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs _e ) {
                DRAROVEL_PvlViewerBmp viewer;
                DRAROVEL_LayerVector layer;
                DRAROVEL_Shape shpLine, shpLabel;
                int W, H;
                bool isLineSymbol = false;

                W = _e.Width;
                H = _e.Height;
                viewer = new DRAROVEL_PvlViewerBmp( ( int)LorlaRel.RTL.__Global.RoundS(W), ( int)LorlaRel.RTL.__Global.RoundS(H));

            try{
                        viewer.Renderer = (oForm.viewerWnd.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).CreateInstance();
                        viewer.CustomPPI = oForm.viewerWnd.PPI;
                viewer.Color = DRAROVEL_Color.None;

                layer = new DRAROVEL_LayerVector();
                viewer.Add( layer );

                // The line style is applied before any points are added, because the kind of
                // symbol it produces decides where the line's ends go.
                shpLine = layer.CreateShape( DRAROVEL_ShapeType.Arc );
                        shpLine.Params.Line.StyleAsText = _e.Value;
                        isLineSymbol = false;
                        // Both line symbol kinds count as line symbols. Any other symbol is
                        // treated as a pattern repeated along the line.
                        if      ( shpLine.Params.Line.Symbol is DRAROVEL_SymbolLineEx )
                            isLineSymbol = true;
                        else if ( shpLine.Params.Line.Symbol is DRAROVEL_SymbolLine )
                            isLineSymbol = true;

                shpLine.Lock( DRAROVEL_Lock.Extent );
                shpLine.AddPart();
                        // A non-line symbol gets a line from -0.35W to +0.5W, while every other
                        // style runs from -0.35W to +0.35W. With W = 100 that is -35 to 50,
                        // against -35 to 35.
                        if    ( ( shpLine.Params.Line.Symbol != null ) && ( ! isLineSymbol ) ) {
                            shpLine.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -W / 2.0  * 0.7, 0 ) );
                            shpLine.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( W / 2.0 , 0 ) );
                        }
                        else
                        {
                            shpLine.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -W / 2.0  * 0.7, 0 ) );
                            shpLine.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( W / 2.0  * 0.7, 0 ) );
                        }
                        shpLine.Unlock();

                        shpLine.Params.Line.Color = _e.ForeColor ;
                        shpLine.Params.Line.OutlineColor = _e.ForeColor ;

                        // Width depends on the style. A non-line symbol uses four fifths of the
                        // height, so H = 20 gives -16. A line symbol gets the text width
                        // "SIZE:2dip", and a plain pen without a symbol gets "SIZE:3dip".
                        if ( shpLine.Params.Line.Symbol != null ) {
                            if ( ! isLineSymbol )
                                shpLine.Params.Line.Width = -H * 4 / 5;
                            else
                                shpLine.Params.Line.WidthAsText = "SIZE:2dip";
                        }
                        else
                            shpLine.Params.Line.WidthAsText = "SIZE:3dip";

	
                // An invisible pen would leave the preview empty, so a centred text label naming
                // the clear style is drawn instead.
                if ( shpLine.Params.Line.Style == DRAROVEL_PenStyle.Clear ) {
                            shpLabel = layer.CreateShape( DRAROVEL_ShapeType.Point );
                            shpLabel.Lock( DRAROVEL_Lock.Extent );
                            shpLabel.AddPart();
                            shpLabel.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint(0,0) );
                            shpLabel.Unlock();

                            shpLabel.Params.Labels.Value    = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR);
                            shpLabel.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                            shpLabel.Params.Labels.Color    = _e.ForeColor;
                            shpLabel.Params.Labels.FontColor= _e.ForeColor;
                            // Marker size 0 hides the label point's own marker, so only its text
                            // is drawn.
                            shpLabel.Params.Marker.Size     = 0;

                             }
                // draw
                viewer.VisibleExtent = LorlaRel.RENNORIX.__Global.GisExtent(-W / 2.0 , -H / 4.0 , W / 2.0 , H / 4.0 );
                // No FullExtent call is made here. The visible extent set just above spans the
                // full width but only half the height, from -H/4 to H/4, so the near-flat line is
                // centred vertically.
                viewer.Draw();

                DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap();
                bmp.LoadFromBitmap( viewer.GIS_Bitmap.NativeBitmap, _e.Value);
                return bmp;
            }
            finally {
                            object obj = viewer;
                            // The viewer is freed after the bitmap copy, even if drawing throws.
                            LorlaRel.RTL.__Global.FreeObject(ref obj );
            }
        }

        /// <summary>
        ///  Get line symbol from string.
        /// </summary>
        /// <param name="_sender">
        ///  sender
        /// </param>
        /// <param name="_e">
        ///  event arguments
        /// </param>
        /// <returns>
        ///  line symbol
        /// </returns>
        protected internal DRAROVEL_Bitmap getBitmapSymbol( Object _sender,
                                            DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs _e ) {
                DRAROVEL_PvlViewerBmp viewer;
                DRAROVEL_LayerVector layer;
                DRAROVEL_Shape shp;
                int W, H;
                float nativeHeight, nativeWidth;

                W = _e.Width ;
                H = _e.Height;
                viewer = new DRAROVEL_PvlViewerBmp( ( int)LorlaRel.RTL.__Global.RoundS(W), ( int)LorlaRel.RTL.__Global.RoundS(H));

            try{
                        viewer.Renderer = (oForm.viewerWnd.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).CreateInstance();
                        viewer.CustomPPI = oForm.viewerWnd.PPI;
                viewer.Color = DRAROVEL_Color.None;

                layer = new DRAROVEL_LayerVector();
                viewer.Add( layer );

                // As in the marker preview, the layer extent is fixed to the bitmap size around
                // the origin so that a single point can be fitted.
                layer.Extent = LorlaRel.RENNORIX.__Global.GisExtent(-W / 2.0 , -H / 2.0 , W / 2.0 , H / 2.0 );

                shp = layer.CreateShape( DRAROVEL_ShapeType.Point );
                shp.Lock( DRAROVEL_Lock.Extent );
                shp.AddPart();
                shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint(0,0) );
                shp.Unlock();
                viewer.FullExtent();


                shp.Params.Marker.StyleAsText   = _e.Value ;
                shp.Params.Marker.Color         = _e.ForeColor ;
                shp.Params.Marker.OutlineColor  = _e.ForeColor ;
                // Three quarters of the height is the starting size. It is replaced below whenever
                // the style string resolves to a symbol.
                shp.Params.Marker.Size          = -H * 3 / 4;

                        if ( shp.Params.Marker.Symbol != null ) {
                            nativeHeight = shp.Params.Marker.Symbol.NativeHeight;
                            
                            // Zero native dimensions fall back to 1 before the aspect ratio is
                            // taken, which avoids division by zero.
                            if ( nativeHeight == 0 ) nativeHeight = 1;
                            nativeWidth = shp.Params.Marker.Symbol.NativeWidth;
                            if ( nativeWidth == 0 ) nativeWidth = 1;

                            // Same sizing as the marker preview, without the font branch. Tall or
                            // square symbols use the full height, and wide ones are capped at 80%
                            // of the bitmap width.
                            if ( nativeHeight  >= nativeWidth )
                                shp.Params.Marker.Size = ( int)LorlaRel.RTL.__Global.RoundS( -H );
                            else
                                if ( ( nativeWidth / nativeHeight * H)  > ( 0.8 * _e.Width ))
                                shp.Params.Marker.Size = ( int)LorlaRel.RTL.__Global.RoundS(-0.8 * _e.Width * nativeHeight / nativeWidth );
                            else
                                shp.Params.Marker.Size = ( int)LorlaRel.RTL.__Global.RoundS( -H );
                        }
                        else
                        {
                            // Without a symbol, the same point shape also carries a centred label
                            // with the clear-style text. Its marker size of 0 leaves only the text
                            // visible.
                            shp.Lock( DRAROVEL_Lock.Extent );
                            shp.AddPart();
                            shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint(0,0) );
                            shp.Unlock();

                            shp.Params.Labels.Value     = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR);
                            shp.Params.Labels.Position  = DRAROVEL_LabelPosition.MiddleCenter;
                            shp.Params.Labels.Color     = _e.ForeColor;
                            shp.Params.Labels.FontColor = _e.ForeColor;
                            shp.Params.Marker.Size      = 0;
                        }

                // draw
                viewer.Draw();

                // The result is copied before the finally block frees the viewer.
                DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap();
                bmp.LoadFromBitmap( viewer.GIS_Bitmap.NativeBitmap, _e.Value);
                return bmp;
            }
            finally {
                            object obj = viewer;
                            LorlaRel.RTL.__Global.FreeObject(ref obj );
            }
        }

        /// <summary>
        /// Create new instance of class.
        /// </summary>
        /// <param name="_context">
        /// drawing context
        /// </param>
        /// <param name="_mvc">
        /// MVC reference
        /// </param>
        /// <param name="_form">
        /// form reference
        /// </param>
        protected internal DRAROVEL_PvlPanelLegendFormCT( DRAROVEL_PvlContext    _context ,
                                 DRAROVEL_ControlLegendFormMVC _mvc     ,
                                 DRAROVEL_ControlLegendForm    _form
                            ) : base( _context, _mvc, _form ) {
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass(){
            // Returns the shared MetaClass singleton, not a new object per call.
            return MetaClass.Instance;
        }

        #region MetaClass
        /// <summary>
        /// MetaClass of DRAROVEL_PvlPanelLegendFormCT.
        /// </summary>
        /// 
        public new class MetaClass : T_Panel.MetaClass {
            /// <summary>
            /// Instance of DRAROVEL_PvlPanelLegendFormCT.MetaClass.
            /// </summary>
            new public readonly static MetaClass Instance;

            /// <summary>
            /// Default class constructor.
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// The static constructor creates the singleton once, before first use of the MetaClass
            /// type.
            /// </summary>
            static MetaClass() {
                Instance = new MetaClass() ;
            }

            /// <inheritdoc/>
            public override Type ActualType(){
                // Reports the panel type itself, not the MetaClass.
                return typeof( DRAROVEL_PvlPanelLegendFormCT );
            }

            protected internal Object @new( DRAROVEL_PvlContext    _context,
                                            DRAROVEL_ControlLegendFormMVC _mvc,
                                            DRAROVEL_ControlLegendForm    _form
                                            )
                                            {
                // Throws rather than creating an instance, because the panel class is abstract and
                // cannot be constructed directly.
                throw new System.Exception("abstract method");
            }
        }
        #endregion
    }
}
