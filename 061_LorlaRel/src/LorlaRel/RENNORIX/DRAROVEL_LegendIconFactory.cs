/*
 * Renders a small legend icon bitmap for one vector-layer style by drawing a fixed sample shape in
 * a private legend viewer. The constructor creates a square viewer, halved when compact, and calls
 * prepareLayer. prepareLayer builds five one-shape layers (marker point, diagonal line, area,
 * centered label point and chart point) and adds all of them to that viewer. A caller picks
 * IconType, then copies style parameters into the matching layer with SetParams or
 * SetParamsRenderer, which also cap sizes so the symbol fits the icon. GetBitmap then activates
 * only that layer and draws it. Layer always resolves through the current IconType, so IconType
 * must be set before parameters are applied.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary> 
    ///   Class for rendering icon legend out of the layer.
    /// </summary>
    public class DRAROVEL_LegendIconFactory : IDisposable
    {
        /// <summary>
        ///   Destroy an instance.
        /// </summary>
        protected internal void Dispose( 
        )
        {
            // Frees only the viewer, through the shared FreeObject helper, and stores back
            // whatever that helper leaves in its ref argument; none of the five layer fields is
            // touched here.
            Object __disposableObj;
            __disposableObj = FLegendViewer ;
            LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
            FLegendViewer = (DRAROVEL_LegendViewer)__disposableObj;
        }

        /// <summary>
        /// Explicit IDisposable entry point, so a using block reaches the protected internal
        /// Dispose above.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose() ;
        }
        
        #region ~Private
        
        /// <summary>
        /// Selects which of the five sample layers Layer, SetParams and GetBitmap work on; the
        /// constructor leaves it at Marker.
        /// </summary>
        internal DRAROVEL_LegendIconType fIconType ;
        internal DRAROVEL_LegendViewer FLegendViewer ;
        internal DRAROVEL_LayerVector FMarkerLayer ;
        internal DRAROVEL_LayerVector FLineLayer ;
        internal DRAROVEL_LayerVector FAreaLayer ;
        internal DRAROVEL_LayerVector FLabelLayer ;
        internal DRAROVEL_LayerVector FChartLayer ;
        /// <summary>
        /// True when the icon was built at half the requested width; SetParams then derives its
        /// size cap from the pixel size instead of the fixed 180.
        /// </summary>
        internal bool fCompact ;
        /// <summary>
        /// Set from the Rectangular style before prepareLayer runs, because that method reads it to
        /// choose the area shape, the chart anchor and the visible window.
        /// </summary>
        internal bool fRectangularLayer ;
        /// <summary>
        /// Icon edge in pixels after any halving for compact mode; GetBitmap sizes charts from it
        /// and SetParams uses it for the compact cap.
        /// </summary>
        internal int fSize ;
        internal DRAROVEL_LegendIconStyle fStyle ;
        
        internal int _getCustomPPI(
        )
                                          {
            int result = FLegendViewer.CustomPPI;
            return result ;
        }
        
        internal void _setCustomPPI(
            int value
        )
        {
            FLegendViewer.CustomPPI = value;
        }
        
        /// <summary>
        /// Maps the current icon type to its layer; a type outside the five listed cases returns
        /// null.
        /// </summary>
        internal   DRAROVEL_LayerVector _getLayer(
)
        {
            DRAROVEL_LayerVector result = null;
            switch( fIconType )
            {
                case DRAROVEL_LegendIconType.Marker     :
                                                    result = FMarkerLayer;
                                                    break;
                case DRAROVEL_LegendIconType.Line       :
                                                    result = FLineLayer;
                                                    break;
                case DRAROVEL_LegendIconType.Area       :
                                                    result = FAreaLayer;
                                                    break;
                case DRAROVEL_LegendIconType.Label      :
                                                    result = FLabelLayer;
                                                    break;
                case DRAROVEL_LegendIconType.Chart      :
                                                    result = FChartLayer;
                                                    break;

            }

             return result ;
        }
        
        internal DRAROVEL_RendererAbstract _getRenderer(
)
                                           {
            DRAROVEL_RendererAbstract result = FLegendViewer.Renderer;
            return result ;
        }
        
        internal void _setRenderer(
            DRAROVEL_RendererAbstract value
        )
        {
            FLegendViewer.Renderer = value;
        }
        
        /// <summary>
        /// Runs once, from the constructor, after fRectangularLayer is set. Every layer gets the
        /// extent -10..10 by -1..1 before its single shape is added, and each layer is added to the
        /// viewer as soon as it is built.
        /// </summary>
        internal void prepareLayer(
        )
        {
            int    size ;
            DRAROVEL_Shape shp ;
            
            // size is in model units, not pixels. The visible window chosen at the end maps these
            // coordinates onto the bitmap, so with size 10 the default window spans -5..5 on both
            // axes.
            size = 10;
            
            // marker
            FMarkerLayer = new DRAROVEL_LayerVector() ;
            FMarkerLayer.Name = "marker";
            FMarkerLayer.Open();
            FMarkerLayer.Extent = __Global.GisExtent( -size, -1, size, 1 );
            shp = FMarkerLayer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY );
            shp.AddPart();
            // The marker sits at the origin, which is the center of both possible visible windows.
            shp.AddPoint( __Global.GisPoint( 0, 0 ) );
            // show layer
            FLegendViewer.Add( FMarkerLayer );
            
            // line
            FLineLayer = new DRAROVEL_LayerVector() ;
            FLineLayer.Name = "line";
            FLineLayer.Open();
            FLineLayer.Extent = __Global.GisExtent( -size, -1, size, 1 );
            shp = FLineLayer.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XY );
            shp.AddPart();
            // The line runs from (-10,-10) to (10,10), past the corners of the default -5..5
            // window, so it crosses the whole visible square along its diagonal.
            shp.AddPoint( __Global.GisPoint( -size, -size ) );
            shp.AddPoint( __Global.GisPoint( size, size ) );
            // show layer
            FLegendViewer.Add( FLineLayer );
            
            // area
            FAreaLayer = new DRAROVEL_LayerVector() ;
            FAreaLayer.Name = "area";
            FAreaLayer.Open();
            FAreaLayer.Extent = __Global.GisExtent( -size, -1, size, 1 );
            shp = FAreaLayer.CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XY );
            shp.AddPart();
            // Rectangular style draws a 14 by 10 box, x -7..7 and y -5..5, leaving one unit free
            // on each side of the -8..8 window. Otherwise a triangle with corners (-10,-10),
            // (10,10) and (10,-10) fills the half of the square on one side of the diagonal that
            // the line layer follows.
            if (fRectangularLayer)
            {
                shp.AddPoint( __Global.GisPoint( -7, -size / 2 ) );
                shp.AddPoint( __Global.GisPoint( -7, size / 2 ) );
                shp.AddPoint( __Global.GisPoint( 7, size / 2 ) );
                shp.AddPoint( __Global.GisPoint( 7, -size / 2 ) );
            }
            else
            {
                shp.AddPoint( __Global.GisPoint( -size, -size ) );
                shp.AddPoint( __Global.GisPoint( size, size ) );
                shp.AddPoint( __Global.GisPoint( size, -size ) );
            }
            // show layer
            FLegendViewer.Add( FAreaLayer );
            
            // label
            FLabelLayer = new DRAROVEL_LayerVector() ;
            FLabelLayer.Name = "label";
            FLabelLayer.Open();
            FLabelLayer.Extent = __Global.GisExtent( -size, -1, size, 1 );
            shp = FLabelLayer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY );
            shp.AddPart();
            shp.AddPoint( __Global.GisPoint( 0, 0 ) );
            // Labels are centered on the origin point so the text sits in the middle of the icon.
            // GetBitmap sets the position again, because SetParams may have copied in a different
            // one.
            FLabelLayer.Params.Labels.Position = (DRAROVEL_LabelPosition.MiddleCenter);
            // show layer
            FLegendViewer.Add( FLabelLayer );
            
            // chart
            FChartLayer = new DRAROVEL_LayerVector() ;
            FChartLayer.Name = "chart";
            FChartLayer.Open();
            FChartLayer.Extent = __Global.GisExtent( -size, -1, size, 1 );
            shp = FChartLayer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY );
            shp.AddPart();
            // In the rectangular style the chart anchor is lowered to y = -5, the bottom edge of the
            // visible window, which leaves the upper part of the icon free for the chart.
            if (fRectangularLayer)
                shp.AddPoint( __Global.GisPoint( 0, -size / 2 ) );
            else
                shp.AddPoint( __Global.GisPoint( 0, 0 ) );
            // show layer
            FLegendViewer.Add( FChartLayer );
            
            // prepare viewer
            if (fRectangularLayer)
                FLegendViewer.VisibleExtent = __Global.GisExtent( -8, -size / 2, 8, size / 2 );
            else
                FLegendViewer.VisibleExtent = __Global.GisExtent( -5, -size / 2, 5, size / 2 );
        }

        #endregion ~Private
        
        /// <summary>
        ///   Create an instance.
        /// </summary>
        /// <param name="_width">
        ///   icon width
        /// </param>
        /// <param name="_compact">
        ///   if true then icon is reduced by one half
        /// </param>
        public DRAROVEL_LegendIconFactory( 
            int  _width,
            bool _compact
        ) : this( _width, _compact, DRAROVEL_LegendIconStyle.Default )
           
        {
        }
        
        /// <summary>
        ///   Create an instance.
        /// </summary>
        /// <param name="_width">
        ///   icon width
        /// </param>
        /// <param name="_compact">
        ///   if true then icon is reduced by one half
        /// </param>
        /// <param name="_style">
        ///   style of icon:<list type="table"><item>
        ///   <term> List</term>
        ///   <description> compliant with list style: shapes are centered in square</description>
        ///   </item><item><term> Default</term>
        ///   <description> compliant with legend style: shapes are extended through entire
        ///   square</description>
        ///   </item><item><term> Rectangular</term>
        ///   <description> shapes are smaller, but there is more space for larger shapes -
        ///   besere for charts</description>
        ///   </item></list>
        /// </param>
        public DRAROVEL_LegendIconFactory(
            int                      _width,
            bool                     _compact,
            DRAROVEL_LegendIconStyle _style
        )
        {
            fCompact = _compact;
            fStyle   = _style;
            // Compact mode halves the width with integer division, for example 33 becomes 16. The
            // same value goes to the square viewer and to fSize, so later size calculations match
            // the bitmap.
            if( _compact )
                FLegendViewer = __Global.LegendViewerFactory.CreateLegendViewer( _width / 2, _width / 2 ) ;
            else
                FLegendViewer = __Global.LegendViewerFactory.CreateLegendViewer( _width, _width ) ;
            if ( _compact )
                fSize = _width / 2;
            else
                fSize = _width;
            // An alpha of 0 makes the background fully transparent until SetColor replaces it.
            FLegendViewer.Color = DRAROVEL_Color.FromARGB(0,0,0,0);
            fRectangularLayer = (fStyle ==LorlaRel.RENNORIX.DRAROVEL_LegendIconStyle.Rectangular);
            // prepareLayer reads fRectangularLayer, so the style flag has to be set on the line
            // before; the icon type defaults to Marker only after the layers exist.
            prepareLayer();
            fIconType = DRAROVEL_LegendIconType.Marker;
        }
        
        /// <summary>
        ///   Set color for all shapes.
        /// </summary>
        /// <param name="_color">
        ///   Color
        /// </param>
        public void SetColor(
            DRAROVEL_Color _color
        )
        {
            // The color is applied to the viewer as a whole, the same property the constructor set
            // to transparent.
            FLegendViewer.Color = _color;
        }
        
        /// <summary>
        ///   Set params for the icon.
        /// </summary>
        /// <param name="_param">
        ///   params section vector
        /// </param>
        public void SetParams(
            DRAROVEL_ParamsSectionVector _param
        )
        {
            DRAROVEL_LegendIconFactory self_ ;
            int              minSize ;
            int              value ;
            
            self_ = this ;
            
            // Copies the incoming section onto the layer chosen by the current IconType. The lines
            // below then force visibility on, clear the query, and open the level, scale and zoom
            // ranges to roughly the full double range, so the sample always draws.
            self_.Layer.Params.Assign( _param ) ;
            // prepare visibility and scale
            self_.Layer.Params.Visible = true;
            self_.Layer.Params.Query   = "";
            self_.Layer.Params.MinLevel = -1.7e+308;
            self_.Layer.Params.MinScale = 0;
            self_.Layer.Params.MinZoom = 0;
            self_.Layer.Params.MaxLevel = 1.7e+308;
            self_.Layer.Params.MaxScale = 1.7e+308;
            self_.Layer.Params.MaxZoom = 1.7e+308;
            // prepare labels
            self_.Layer.Params.Labels.Field = "";
            self_.Layer.Params.Labels.Value = "";
            self_.Layer.Params.Labels.Allocator = false;
            // Only full-size, non-rectangular icons whose labels have no shield rotate labels, by
            // -π/4 radians, that is -45 degrees.
            if ( !fCompact && !fRectangularLayer && ( self_.Layer.Params.Labels.Shield == null ) )
                self_.Layer.Params.Labels.Rotate = - Math.PI / 4;
            // minSize is in twips and is the base of every cap. Compact icons use half the twip
            // length of fSize-1 pixels, and other icons a fixed 180. Markers may reach twice this
            // value; line widths, outline widths and font size may reach only this value.
            if (fCompact)
                minSize = FLegendViewer.PixelsToTwips(fSize - 1) / 2;
            else
                minSize = 180;
            // Each of the five sizes below follows the same rule. The value -268435455 is replaced
            // by minSize; an absolute value above 1000000000 is replaced by the cap; any other
            // value is kept unless its twip length after a round trip through whole pixels exceeds
            // the cap. Example for a full-size icon: a marker size of 500 becomes 360, while 300
            // stays 300.
            if (self_.Layer.Params.Marker.Size != -268435455)
            {
                if (Math.Abs(self_.Layer.Params.Marker.Size) > 1000000000)
                    self_.Layer.Params.Marker.Size = 2 * minSize;
                else
                {
                    // The comparison uses the pixel-rounded size, but when it passes, the original
                    // unrounded value is the one that stays.
                    value = FLegendViewer.PixelsToTwips(FLegendViewer.TwipsToPixels(self_.Layer.Params.Marker.Size));
                    if (value > 2 * minSize)
                        self_.Layer.Params.Marker.Size = 2 * minSize;
                }
            }
            else
                self_.Layer.Params.Marker.Size = minSize;
            
            if (self_.Layer.Params.Line.Width != -268435455)
            {
                if (Math.Abs(self_.Layer.Params.Line.Width) > 1000000000)
                    self_.Layer.Params.Line.Width = minSize;
                else
                {
                    value = FLegendViewer.PixelsToTwips(FLegendViewer.TwipsToPixels(self_.Layer.Params.Line.Width));
                    if (value > minSize)
                        self_.Layer.Params.Line.Width = minSize;
                }
           }
            else
                self_.Layer.Params.Line.Width = minSize;
            
            if (self_.Layer.Params.Line.OutlineWidth != -268435455)
            {
                if (Math.Abs(self_.Layer.Params.Line.OutlineWidth) > 1000000000)
                    self_.Layer.Params.Line.OutlineWidth = minSize;
                else
                {
                    value = FLegendViewer.PixelsToTwips(FLegendViewer.TwipsToPixels(self_.Layer.Params.Line.OutlineWidth));
                    if ( value > minSize )
                        self_.Layer.Params.Line.OutlineWidth = minSize;
                }
            }
            else
                self_.Layer.Params.Line.OutlineWidth = minSize;
            
            if (self_.Layer.Params.Area.OutlineWidth != -268435455)
            {
                if ( Math.Abs(self_.Layer.Params.Area.OutlineWidth) > 1000000000)
                    self_.Layer.Params.Area.OutlineWidth = minSize;
                else
                {
                    value = FLegendViewer.PixelsToTwips(FLegendViewer.TwipsToPixels(self_.Layer.Params.Area.OutlineWidth));
                    if ( value > minSize )
                        self_.Layer.Params.Area.OutlineWidth = minSize;
                }
            }
            else
                self_.Layer.Params.Area.OutlineWidth = minSize;
            
            if (self_.Layer.Params.Labels.FontSize != -268435455)
            {
                if ( Math.Abs(self_.Layer.Params.Labels.FontSize) > 1000000000)
                    self_.Layer.Params.Labels.FontSize = minSize;
                else
                {
                    value = FLegendViewer.PixelsToTwips(FLegendViewer.TwipsToPixels(self_.Layer.Params.Labels.FontSize));
                    if ( value > minSize )
                        self_.Layer.Params.Labels.FontSize = minSize;
                }
            }
            else
                self_.Layer.Params.Labels.FontSize = minSize;
        }
        
        /// <summary>
        ///   Set params for the icon from renderer section.
        /// </summary>
        /// <param name="_layer">
        ///   renderer layer
        /// </param>
        /// <param name="_index">
        ///   renderer section index
        /// </param>
        public void SetParamsRenderer(
            DRAROVEL_LayerVector _layer,
            int                 _index
        )
        {
            DRAROVEL_LegendIconFactory self_ ;
            DRAROVEL_ParamsSectionVector tmpParam ;
            
            self_ = this ;
            
            // A fresh section is filled by the layer's LegendInfo for the given index and then
            // applied through SetParams. The finally block frees it even when either call throws.
            tmpParam = new DRAROVEL_ParamsSectionVector() ;
            try
            {
                _layer.LegendInfo(_index, tmpParam);
                self_.SetParams(tmpParam);
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = tmpParam ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tmpParam = (LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector)__disposableObj;
            }
        }
        
        /// <summary>
        ///   Set params for the icon from renderer section.
        /// </summary>
        /// <param name="_layer">
        ///   renderer layer
        /// </param>
        /// <param name="_section">
        ///   renderer section type
        /// </param>
        /// <param name="_index">
        ///   renderer rection index
        /// </param>
        /// <returns>
        ///   true if params valid
        /// </returns>
        public bool SetParamsRenderer(
            DRAROVEL_LayerVector           _layer,
            int                           _section,
            int                           _index
        )
        {
            DRAROVEL_LegendIconFactory self_ ;
            bool              result ;
            DRAROVEL_ParamsSectionVector tmpParam ;
            
            self_ = this ;
            
            tmpParam = new DRAROVEL_ParamsSectionVector() ;
            try
            {
                // The result of LegendInfo is returned unchanged, but SetParams runs even when
                // that result is false, so the icon layer is overwritten either way.
                result = _layer.LegendInfo(_section, _index, tmpParam);
                self_.SetParams(tmpParam);
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = tmpParam ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tmpParam = (LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector)__disposableObj;
            }
            
            return result ;
        }
        
        /// <summary>
        ///   Return the bitmap with an icon.
        /// </summary>
        /// <returns>
        ///   icon bitmap
        /// </returns>
        public DRAROVEL_Bitmap GetBitmap(
        )
        {
            bool    oldAutoCenter ;
            
            oldAutoCenter = false;
            
            // All five layers are switched off first so that only the layer for the current
            // IconType draws; a type outside the five cases leaves every layer inactive.
            FMarkerLayer.Active = false;
            FLineLayer.Active   = false;
            FAreaLayer.Active   = false;
            FLabelLayer.Active  = false;
            FChartLayer.Active  = false;

            switch( fIconType )
            {
                case DRAROVEL_LegendIconType.Marker:
                                        FMarkerLayer.Active = true;
                                        // Marker, line and area samples hide labels and clear the
                                        // chart settings, so a copied section shows only its
                                        // symbol.
                                        FMarkerLayer.Params.Labels.Visible = false;
                                        FMarkerLayer.Params.Render.Chart = "";
                                        FMarkerLayer.Params.Chart.Values = "";
                                        if ( FMarkerLayer.Params.Marker != null && FMarkerLayer.Params.Marker.Symbol != null )
                                        {
                                            // Symbol auto-centering is forced on so the marker
                                            // sits at the icon center. The previous value is saved
                                            // here and restored only after Draw.
                                            oldAutoCenter = FMarkerLayer.Params.Marker.Symbol.AutoCenter;
                                            FMarkerLayer.Params.Marker.Symbol.AutoCenter = true;
                                        }
                                        break;
                case DRAROVEL_LegendIconType.Line:
                                        FLineLayer.Active = true;
                                        FLineLayer.Params.Labels.Visible = false;
                                        FLineLayer.Params.Render.Chart = "";
                                        FLineLayer.Params.Chart.Values = "";
                                        break;
                case DRAROVEL_LegendIconType.Area:
                                        FAreaLayer.Active = true;
                                        FAreaLayer.Params.Labels.Visible = false;
                                        FAreaLayer.Params.Render.Chart = "";
                                        FAreaLayer.Params.Chart.Values = "";
                                        break;
                case DRAROVEL_LegendIconType.Label:
                                        FLabelLayer.Active = true;
                                        // A label sample shows the short text "66" when a shield
                                        // is set and "Label" otherwise. Its marker size is zeroed
                                        // so only the text appears.
                                        if (FLabelLayer.Params.Labels.Shield != null)
                                            FLabelLayer.Params.Labels.Value= "66";
                                        else
                                            FLabelLayer.Params.Labels.Value= "Label";
                                        
                                        FLabelLayer.Params.Labels.Position = (DRAROVEL_LabelPosition.MiddleCenter);
                                        FLabelLayer.Params.Marker.Size = 0;
                                        FLabelLayer.Params.Render.Chart = "";
                                        FLabelLayer.Params.Chart.Values = "";
                                        break;
                case DRAROVEL_LegendIconType.Chart:
                                        FChartLayer.Active = true;
                                        FChartLayer.Params.Labels.Visible = false;
                                        FChartLayer.Params.Marker.Size = 0;
                                        // Chart size is made negative from fSize with integer
                                        // division, for example -(3*32)/4 = -24 for a 32-pixel
                                        // icon. Labels are hidden and the point marker is zeroed
                                        // so only the chart shows.
                                        FChartLayer.Params.Chart.Size = -(3*fSize) / 4;
                                        break;

            }
            
            FLegendViewer.Draw();

             // Only the marker case changed symbol state that needs restoring, so every other type
             // returns the viewer's Bitmap right after drawing.
             if (fIconType != DRAROVEL_LegendIconType.Marker)
                return FLegendViewer.Bitmap;
            
            if ( FMarkerLayer.Params.Marker != null && FMarkerLayer.Params.Marker.Symbol != null )
                FMarkerLayer.Params.Marker.Symbol.AutoCenter = oldAutoCenter;
            
            
            return FLegendViewer.Bitmap;
        }

        #region Properties

            /// <summary>
            ///   ViewerPPI.
            /// </summary>
            public int CustomPPI
            {
            get {
                DRAROVEL_LegendIconFactory self_ = this;
                return           self_._getCustomPPI();
                             }
            set {
                DRAROVEL_LegendIconFactory self_ = this;
                self_._setCustomPPI( value );
                                }
            }

            /// <summary>
            ///   Layer associated with currently active icon type.
            /// </summary>
            public DRAROVEL_LayerVector Layer
             {
             // Resolved on every read from IconType, so changing IconType changes which layer this
             // returns.
             get {
                DRAROVEL_LegendIconFactory self_ = this;
                return           self_._getLayer();
                             }
             }

            /// <summary>
            ///   Type of required icon.
            /// </summary>
            public DRAROVEL_LegendIconType IconType
            {
                get {
                    return fIconType;
                                }
                set {
                    fIconType = value;
                                }
            }

            /// <summary>
            ///  Renderer.
            /// </summary>
            public DRAROVEL_RendererAbstract Renderer
            {
            // Reads and writes pass straight through to the viewer's Renderer.
            get {
                DRAROVEL_LegendIconFactory self_ = this;
                return           self_._getRenderer();
                             }
            set {
                DRAROVEL_LegendIconFactory self_ = this;
                self_._setRenderer( value );
                                }
            }

        #endregion Properties
        }
}
