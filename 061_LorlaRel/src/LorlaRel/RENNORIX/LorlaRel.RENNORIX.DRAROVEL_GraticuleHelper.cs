/*
 * Draws a latitude/longitude grid over a map. Draw stores the renderer, screen size, rectangles
 * and extent in fields, then drawGrid turns the map extent into a clamped WGS 84 degree extent,
 * picks meridian and parallel spacings and passes them to drawMeridians and drawParallels. Those
 * routines sample each line, project the samples into the viewer's coordinate system, clip them
 * against the map extent with an inside/outside state machine, convert them to pixels with the
 * factors prepareScale stores, and draw the polyline and optional end labels through drawLabel.
 * One DrawContext is passed by ref, so every routine shares one set of scale factors and extents,
 * and the static routines reach the instance fields only through its owner. The nested MetaClass
 * gives a prototype that creates helpers for a given viewer.
 */
using System;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Helper for drawing a graticule (grid of meridians and parallels).
    /// </summary>
    public class DRAROVEL_GraticuleHelper : DRAROVEL_Graticule
    {
        #region Innertypes ................................................
        #pragma warning disable 1591
        #region MetaClass 
        /// <summary>
        ///   Metaclass for object prototyping.
        /// </summary>
        public class MetaClass : DRAROVEL_Graticule.MetaClass
        {
            /// <summary>
            ///   Prototype instance for object constructing.
            /// </summary>
            public static new readonly MetaClass Instance;

            static MetaClass()
            {
                Instance = new MetaClass();
            }
            
            /// <summary>
			/// Default protected constructor of the class. 
			/// </summary>
            protected internal MetaClass()
            : base() { }

            /// <summary>
            /// Return the actual class behind the meta object.
            /// </summary>
            /// <returns>Type of the hosted class</returns>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_GraticuleHelper);
            }

            /// <summary>
            /// Create an instance of hosted class.
            /// </summary>
            /// <returns>New object</returns>
            public override object @new(DRAROVEL_Viewer _viewer)
            {
                // Each call returns a new helper bound to the given viewer.
                return new DRAROVEL_GraticuleHelper(_viewer);
            }
        }
        #endregion // MetaClass

        /// <summary>
        /// Per-draw working state built by drawGrid: scl_x1 and scl_y1 are pixels per map unit,
        /// scl_x2 and scl_y2 the map-unit origins (left and top edge), scl_x3 and scl_y3 the pixel
        /// offsets that centre the chosen rectangle, ext_mapa the map extent in viewer units and
        /// ext_wgs the same area in clamped degrees.
        /// </summary>
        internal struct DrawContext
        {
            public DRAROVEL_GraticuleHelper owner;
            public Double scl_x1;
            public DRAROVEL_Extent ext_mapa;
            public Double scl_x2;
            public Double scl_x3;
            public Double scl_y1;
            public Double scl_y2;
            public Double scl_y3;
            public RectangleF rct;
            public DRAROVEL_Extent ext_wgs;

        }
        #pragma warning restore 1591
        #endregion//.Innertypes
        /// <summary>
        /// Geographic WGS 84 system (EPSG 4326) in which grid lines are generated before they are
        /// projected into the viewer's system.
        /// </summary>
        internal DRAROVEL_CSCoordinateSystem wgsCS;
        /// <summary>
        /// These fields are written by Draw just before drawGrid and read by the static routines
        /// through DrawContext.owner, so they always hold the values of the latest Draw call that
        /// got past its EPSG check.
        /// </summary>
        internal DRAROVEL_RendererAbstract renderer;
        internal int width;
        internal int height;
        internal RectangleF originalRect;
        internal RectangleF newRect;
        internal DRAROVEL_Extent actualExtent;
        /// <summary>
        /// Constructor for the graticule helper.
        /// </summary>
        /// <param name="_viewer">
        /// associated viewer
        /// </param>
        public DRAROVEL_GraticuleHelper(DRAROVEL_Viewer _viewer)
            :base(_viewer)
        {
            wgsCS = DRAROVEL_CSFactory.ByEPSG( 4326 );
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        /// <summary>
        /// Builds a fresh DrawContext, works out the map extent and its degree equivalent, chooses
        /// the two spacings, then draws meridians and parallels; it returns without drawing when
        /// the extent is not a world extent or is empty, or when the viewer is empty.
        /// </summary>
        internal void drawGrid()
        {
            DrawContext ctx;
            DRAROVEL_Extent validity;
            double lonStep, latStep;
            var ctxInit = new DrawContext();
            ctx = ctxInit;
            ctx.owner = this;
            if(__Global.GisIsNoWorld(actualExtent))
               return;
            if(FViewer.IsEmpty)
               return;
            ctx.ext_mapa = actualExtent;
            // If the extent is not a world extent, the visible extent is used instead; an empty
            // result stops drawing.
            if(__Global.GisIsNoWorld(ctx.ext_mapa))
               ctx.ext_mapa = FViewer.VisibleExtent;
            if(__Global.GisIsEmptyExtent(ctx.ext_mapa))
               return;
            // Rotation is removed before conversion, so the degree extent covers the unrotated map
            // area.
            ctx.ext_wgs = FViewer.CS.ExtentToCS(wgsCS,FViewer.UnrotatedExtent(ctx.ext_mapa));
            // The validity extent is held in radians; it is converted to degrees and intersected
            // with the view so lines are only generated where the coordinate system is valid.
            validity = FViewer.CS.ValidityExtentWGS;
            validity.XMin = LorlaRel.RTL.__Global.RadToDeg(validity.XMin);
            validity.YMin = LorlaRel.RTL.__Global.RadToDeg(validity.YMin);
            validity.XMax = LorlaRel.RTL.__Global.RadToDeg(validity.XMax);
            validity.YMax = LorlaRel.RTL.__Global.RadToDeg(validity.YMax);
            ctx.ext_wgs = __Global.GisCommonExtent(ctx.ext_wgs,validity);
            // Clamps to the legal ranges, e.g. a view reaching 200° east is cut at 180°.
            if(ctx.ext_wgs.XMin < -180.0)
               ctx.ext_wgs.XMin = -180.0;
            if(ctx.ext_wgs.XMax > 180.0)
               ctx.ext_wgs.XMax = 180.0;
            if(ctx.ext_wgs.YMin < -90.0)
               ctx.ext_wgs.YMin = -90.0;
            if(ctx.ext_wgs.YMax > 90.0)
               ctx.ext_wgs.YMax = 90.0;
            // The scale factors depend on ext_mapa, so this must run after ext_mapa is final and
            // before any line is mapped to the screen.
            prepareScale(ref ctx);
            // A negative Step is a division count, not an angle: Step -5 over an extent 100° wide
            // gives |round(-5)| = 5 divisions of 20°, and Max(1, …) turns Step -0.4, which rounds
            // to 0, into one division instead of a division by zero. A non-negative Step is an
            // angle in radians, converted to degrees.
            if(VerticalStyle.Step < 0.0)
               lonStep = (ctx.ext_wgs.XMax - ctx.ext_wgs.XMin) / LorlaRel.RTL.__Global.Max(1,LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.RoundS(VerticalStyle.Step)));
            else
               lonStep = LorlaRel.RTL.__Global.RadToDeg(VerticalStyle.Step);
            if(HorizontalStyle.Step < 0.0)
               latStep = (ctx.ext_wgs.YMax - ctx.ext_wgs.YMin) / LorlaRel.RTL.__Global.Max(1,LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.RoundS(HorizontalStyle.Step)));
            else
               latStep = LorlaRel.RTL.__Global.RadToDeg(HorizontalStyle.Step);
            // When both spacings are automatic and within a factor of two of each other, both take
            // the snapped larger one, giving square cells; e.g. 12° and 8° (ratio 1.5) both become
            // snapStep(12).
            if((VerticalStyle.Step < 0.0) && (HorizontalStyle.Step < 0.0) && (lonStep/latStep < 2) && (latStep/lonStep < 2)) {
                lonStep = snapStep(ref ctx,LorlaRel.RTL.__Global.Max(lonStep,latStep));
                latStep = lonStep;
            }
            else {
                // Otherwise only the automatic spacings are snapped; explicit radian steps are
                // used as given.
                if(VerticalStyle.Step < 0.0)
                   lonStep = snapStep(ref ctx,lonStep);
                if(HorizontalStyle.Step < 0.0)
                   latStep = snapStep(ref ctx,latStep);
            }
            // Meridians are drawn before parallels; each routine checks its own style's Enabled
            // flag.
            drawMeridians(ref ctx,lonStep);
            drawParallels(ref ctx,latStep);
        }

        /// <summary>
        ///   Draw grid mesh.
        /// </summary>
        /// <param name="_width">
        ///   width of the available drawing area
        /// </param>
        /// <param name="_height">
        ///   height of the available drawing area
        /// </param>
        /// <param name="_renderer">
        ///   renderer object to which drawing is made
        /// </param>
        /// <param name="_originalRect">
        ///   rectangle of unrotated image
        /// </param>
        /// <param name="_newRect">
        ///   rectangle of rotated image
        /// </param>
        /// <param name="_actualExtent">
        ///   the rotated extent of the viewer
        /// </param>
        public void Draw(DRAROVEL_RendererAbstract _renderer, int _width, int _height, 
                         RectangleF _originalRect, RectangleF _newRect, DRAROVEL_Extent _actualExtent )
        {
            // Nothing is drawn for a coordinate system whose EPSG code is 0, and the fields keep
            // their previous values.
            if(FViewer.CS.EPSG == 0)
               return;
            // These must be set before drawGrid runs, because it and the static routines read them
            // through DrawContext.owner.
            renderer = _renderer;
            width = _width;
            height = _height;
            originalRect = _originalRect;
            newRect = _newRect;
            actualExtent = _actualExtent;
            drawGrid();
        }

        /// <summary>
        ///   Draw grid mesh.
        /// </summary>
        /// <param name="_width">
        ///   width of the available drawing area
        /// </param>
        /// <param name="_height">
        ///   height of the available drawing area
        /// </param>
        /// <param name="_renderer">
        ///   renderer object to which drawing is made
        /// </param>
        /// <param name="_actualExtent">
        ///   the rotated extent of the viewer
        /// </param>
        public void Draw(DRAROVEL_RendererAbstract _renderer, int _width, int _height, 
                         DRAROVEL_Extent _actualExtent)
        {
            // Both rectangles are the full drawing area, so prepareScale uses it with zero
            // centring offsets.
            Draw(_renderer, _width, _height, LorlaRel.RTL.__Global.RectF(0,0,_width,_height), LorlaRel.RTL.__Global.RectF(0,0,_width,_height), _actualExtent);
        }

        /// <summary>
        /// Get an instance of a metaclass for the object.
        /// </summary>
        /// <returns>Class type</returns>
        public override DRAROVEL_Graticule.MetaClass GetMetaClass() 
        {
            return DRAROVEL_GraticuleHelper.MetaClass.Instance;
        }

		#region internal routines

        /// <summary>
        /// Takes the first index g from 0 to 32 for which the value is no greater than the midpoint
        /// of xOE[g] and xOE[g+1] and returns xOE[g]; a value that passes no midpoint is kept
        /// unless it exceeds xOE[32], which caps it.
        /// </summary>
        internal static double snapStep(ref DrawContext  a, double b)
        {
            int g;
            Double c = b;
            int h = 32;
            for(g=0;g<=h;g++) {
                if(c <= ((__Global.xOE[g]/2.0) + (__Global.xOE[g+1]/2.0))) {
                   c = __Global.xOE[g];
                   break;
                }
            }
            if(c > __Global.xOE[32])
               c = __Global.xOE[32];
            return c;
        }
        /// <summary>
        /// When originalRect matches the drawing area it is used, otherwise newRect; its size sets
        /// the scale and its difference from the area gives a centring offset. Example: area 1000
        /// px wide, rectangle 800 px, extent 0..400 map units gives scl_x1 = 2, scl_x2 = 0 and
        /// scl_x3 = 100.
        /// </summary>
        internal static void prepareScale(ref DrawContext  a)
        {
            RectangleF rect;
            if((a.owner.originalRect.Width == a.owner.width) && (a.owner.originalRect.Height == a.owner.height))
                rect = a.owner.originalRect;
            else
                rect = a.owner.newRect;
            a.scl_x1 = rect.Width / (a.ext_mapa.XMax - a.ext_mapa.XMin);
            a.scl_x2 = a.ext_mapa.XMin;
            a.scl_x3 = (a.owner.width - rect.Width) / 2.0f;
            // Y uses YMax as its origin because screen Y grows downward while map Y grows upward.
            a.scl_y1 = rect.Height / (a.ext_mapa.YMax - a.ext_mapa.YMin);
            a.scl_y2 = a.ext_mapa.YMax;
            a.scl_y3 = (a.owner.height - rect.Height) / 2.0f;
        }
        /// <summary>
        /// Linear map-to-pixel transform using the prepareScale factors, rounded to whole pixels;
        /// with the example above, x = 150 gives 2 × 150 + 100 = 400, and YMax maps to the top
        /// offset scl_y3.
        /// </summary>
        internal static Point mapToScreen(ref DrawContext  a, DRAROVEL_Point b)
        {
            Point result=new Point();
            result.X = (int)LorlaRel.RTL.__Global.RoundS((a.scl_x1 * (b.X - a.scl_x2) + a.scl_x3));
            result.Y = (int)LorlaRel.RTL.__Global.RoundS((a.scl_y1 * (a.scl_y2 - b.Y) + a.scl_y3));
            return result;
        }
        /// <summary>
        /// Draws text e in label style d at screen point b, rotated by c radians: it measures the
        /// label, picks a rectangle beside the point by the angle's range, and turns angles past
        /// vertical by π so that text on the left is placed to the left. The label object is freed
        /// in the finally block even if drawing throws.
        /// </summary>
        internal static void drawLabel(ref DrawContext  a, Point b, double c, DRAROVEL_GraticuleLabel d, string e)
        {
            DRAROVEL_HtmlLabel label;
            int lblWidth,lblHeight;
            int offsetY = 0;
            a.owner.renderer.CanvasFont.Assign( d.Font ) ;
            label = new DRAROVEL_HtmlLabel(a.owner.renderer,e,DRAROVEL_LabelAlignment.Single, 999999, 999999);
            try {
                int left, top, right, bottom;
                int outlineWidth;
                // With a shadow colour the outline is one pixel per 96 PPI, at least 1; e.g. 192
                // PPI gives 2 and 120 PPI gives 1 by integer division.
                if (d.ShadowColor != DRAROVEL_Color.None)
                    outlineWidth = LorlaRel.RTL.__Global.Max(1, a.owner.renderer.PPI / 96);
                else
                    outlineWidth = 0;
                lblWidth = label.BoundingBox.Width;
                lblHeight = label.BoundingBox.Height;
                // offsetY shifts rotated labels across the line: 0 for Left, the full height for
                // Right, half for Middle; Horizontal labels get no shift.
                switch(d.Orientation) {
                    case DRAROVEL_GraticuleLabelOrientation.Horizontal : {
                        offsetY = 0;
                        break;
                        }
                    case DRAROVEL_GraticuleLabelOrientation.Vertical :
                    case DRAROVEL_GraticuleLabelOrientation.Follow : {
                        switch(d.Position) {
                            case DRAROVEL_GraticuleLabelPosition.Left : {
                                offsetY = 0;
                                break;
                                }
                            case DRAROVEL_GraticuleLabelPosition.Right : {
                                offsetY = lblHeight;
                                break;
                                }
                            case DRAROVEL_GraticuleLabelPosition.Middle : {
                                offsetY = lblHeight / 2;
                                break;
                                }
                           };
                        break;
                        }
                   };
                double angle;
                angle = c;
                // Angles within 1e-7 of 0, ±π or ±2π count as 0, so labels on nearly level lines
                // use the unrotated placement.
                if (LorlaRel.RTL.__Global.Abs(angle) < 0.0000001 )
                    angle = 0;
                if (LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(angle) - 2*Math.PI) < 0.0000001  )
                    angle = 0;
                if (LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(angle) - Math.PI) < 0.0000001  )
                    angle = 0;

                bool nearVertical;
                // Holds only for a point on the left or right screen edge whose angle is within
                // 0.02 rad of ±π/2; it decides which tangent term widens the gap.
                if( ((b.X==0) || (b.X==a.owner.width)) && (LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(angle)-(Math.PI/2))<0.02))
                    nearVertical = true;
                else
                    nearVertical = false;

                // Unrotated: a label at the left edge (X 0) starts at the point, any other label
                // ends at it.
                if(angle == 0) {
                    if(b.X==0)
                        left = b.X;
                    else
                        left = b.X - lblWidth;
                    top = b.Y;
                }
                else {
                    // Rotated labels get rectangles built from offsets: a gap of one fifth of the
                    // label height, widened along the line by the offsetY or top term times or
                    // divided by tan(angle).
                    if((angle >= -Math.PI) && (angle < 0)) {
                        // Tests the original angle c: from -π/2 up to 0 the label sits to the
                        // right of the point; below -π/2 the angle is turned by π and the
                        // rectangle moved left by the label width.
                        if(c >= -Math.PI/2) {
                            left = lblHeight / 5;
                            top = -lblHeight + offsetY;
                            if(nearVertical)
                                left = (int)(left + LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(top * Math.Tan(angle))));
                            else
                                left = (int)(left + LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(offsetY / Math.Tan(angle))));
                        }
                        else {
                            angle += Math.PI;
                            left = - lblWidth - lblHeight / 5;
                            top = -lblHeight + offsetY;
                            if(nearVertical)
                                left = (int)(left - LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(top * Math.Tan(angle))));
                            else
                                left = (int)(left - LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(offsetY / Math.Tan(angle))));
                        }
                    }
                    else {
                        // Positive angles mirror this: up to π/2 the label is on the right, beyond
                        // it the angle is turned by π and the label placed on the left.
                        if(angle <= Math.PI/2) {
                            left = lblHeight / 5;
                            top = -lblHeight + offsetY;
                            if(nearVertical)
                                left = (int)(left + LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(offsetY * Math.Tan(angle))));
                            else
                                left = (int)(left + LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(top / Math.Tan(angle))));
                        }
                        else {
                            angle += Math.PI;
                            left = - lblWidth - lblHeight / 5;
                            top = -lblHeight + offsetY;
                            if(nearVertical)
                                left = (int)(left - LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(offsetY * Math.Tan(angle))));
                            else
                                left = (int)(left - LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(top / Math.Tan(angle))));
                        }
                    }
                }

                right = left + lblWidth;
                bottom = top + lblHeight;
                var rect = LorlaRel.RTL.__Global.Rect(left, top, right, bottom);
                label.Draw( rect, angle, b, outlineWidth, d.ShadowColor ) ;
            }
            finally {object obj=label; LorlaRel.RTL.__Global.FreeObject(ref obj);label=(DRAROVEL_HtmlLabel) obj;}
        }

        /// <summary>
        /// Draws one meridian per multiple of b degrees across ext_wgs, sampled at 21 latitudes
        /// evenly spaced from the extent's bottom to its top; each sample is projected to viewer
        /// units and rotated, and the inside/outside test against ext_mapa decides which samples
        /// and edge crossings go into the polyline.
        /// </summary>
        internal static void drawMeridians(ref DrawContext  a, double b)
        {
            DRAROVEL_Point pt = default(DRAROVEL_Point);
            int c,d;
            double lon, lat;
            DRAROVEL_Point ptCross;
            Point[] pts = null;
            double delta;
            double angle = 0;
            bool first;
            DRAROVEL_Point ptPrev;
            bool inside = false;
            // The style's Enabled switches drawing of this line family on or off.
            if(!a.owner.VerticalStyle.Enabled)
               return;
            // No grid is drawn when the viewer's scale is exactly 1.
            if(a.owner.FViewer.ScaleAsFloat == 1)
               return;
            a.rct = LorlaRel.RTL.__Global.RectF(0,0,a.owner.width,a.owner.height);
            // Starts at the multiple of b nearest XMin: XMin -7.3 with b 5 rounds -1.46 to -1 and
            // starts at -5°, while XMin -8 rounds -1.6 to -2 and starts at -10°, below the extent.
            for(lon=(LorlaRel.RTL.__Global.RoundS(a.ext_wgs.XMin/b))*b; lon<=a.ext_wgs.XMax; lon+=b) {
                // A fresh 200-slot buffer per line; each of the 21 samples adds at most two
                // points, so at most 42 slots are filled.
                Array.Resize<Point>(ref pts, 200);
                c = 0;
                // Splits the latitude span into 20 steps; e.g. -30..50 gives 4° per step.
                delta = ( LorlaRel.RTL.__Global.Min (90,a.ext_wgs.YMax) - LorlaRel.RTL.__Global.Max(-90,a.ext_wgs.YMin))/20;
                int startIdx = -1, endIdx = -1;
                // NaN marks the missing previous point; the first sample never triggers a crossing
                // because first sets inside to the sample's own state.
                pt.X=double.NaN;
                first=true;
                int idx;
                int count = 20;
                for(d=0;d<=count;d++) {
                    lat=a.ext_wgs.YMin+(d*delta);
                    ptPrev=pt;
                    pt = a.owner.FViewer.RotatedPoint(a.owner.FViewer.CS.FromCS(a.owner.wgsCS,__Global.GisPoint(lon,lat)));
                    int state;
                    // State 1 is inside after inside (keep the point), 2 outside after outside
                    // (skip), 3 entering (add the edge crossing, then the point), 4 leaving (add
                    // only the crossing).
                    if(__Global.GisIsPointInsideExtent(pt,a.ext_mapa)) {
                        if(first) {
                            inside = true;
                            first = false;
                        }
                        if(inside)
                            state = 1;
                        else
                            state = 3;
                        inside = true;
                    }
                    else {
                        if(first) {
                            inside = false;
                            first = false;
                        }
                        if(inside)
                            state = 4;
                        else
                            state = 2;
                        inside = false;
                    }
                    switch(state) {
                        case 1 :
                            break;
                        case 2:
                            continue;
                        case 3 :
                            // Hpa gives the point where the segment from ptPrev to pt meets the
                            // extent; an entry on the bottom edge YMin marks the start label's
                            // point.
                            ptCross=__Global.Hpa(a.ext_mapa,pt, ptPrev);
                            pts[c]=mapToScreen(ref a,ptCross);
                            if((ptCross.Y == a.ext_mapa.YMin) )
                               startIdx=c;
                            c++;
                            break;
                        case 4 :
                            ptCross=__Global.Hpa(a.ext_mapa,pt, ptPrev);
                            if(!((ptCross.Y == a.ext_mapa.YMax) ))
                               ptCross=__Global.Hpa(a.ext_mapa,pt,ptPrev);
                            pts[c]=mapToScreen(ref a,ptCross);
                            // A leaving crossing on the top edge YMax marks the end label's point.
                            if(ptCross.Y == a.ext_mapa.YMax)
                               endIdx=c;
                            c++;
                            continue;
                        
                       }
                    pts[c]=mapToScreen(ref a,pt);
                    if(startIdx < 0) {
                        // The first sample, at the bottom latitude, is the start whenever it is
                        // inside; later points qualify only when they lie exactly on YMin.
                        if(((lat != a.ext_wgs.YMin) ? pt.Y == a.ext_mapa.YMin : true) )
                           startIdx=c;
                    }
                    if(endIdx < 0) {
                        // The last sample qualifies as the end, the 1e-7 tolerance absorbing
                        // rounding from adding delta twenty times; other points must lie exactly
                        // on YMax.
                        if(((Math.Abs(lat - a.ext_wgs.YMax) >= 0.0000001 ) ? pt.Y == a.ext_mapa.YMax : true) )
                           endIdx=c;
                    }
                    c++;
                }
                // Only the c used slots are kept, so the polyline gets no leftover (0,0) points.
                count = LorlaRel.RTL.__Global.Max(0,c);
                Array.Resize<Point>(ref pts, count);
                if(c > 0) {
                    a.owner.renderer.CanvasPen.Assign( a.owner.VerticalStyle.Pen ) ;
                    a.owner.renderer.CanvasDrawPolyLine(pts);
                    if(startIdx >= 0) {
                        // Start label angle: -π/2 for Vertical, 0 for Horizontal, or for Follow
                        // the direction from the start point to the point two further on, with 0
                        // turned into π/2; angle is declared outside the loop, so any other
                        // orientation keeps the previous value.
                        switch(a.owner.VerticalStyle.LabelA.Orientation) {
                            case DRAROVEL_GraticuleLabelOrientation.Vertical:
                                angle = -Math.PI / 2.0;
                                break;
                            case DRAROVEL_GraticuleLabelOrientation.Horizontal:
                                angle = 0;
                                break;
                            case DRAROVEL_GraticuleLabelOrientation.Follow:
                                idx = startIdx + 2;
                                // Clamped to the last index, and landing on the last index steps
                                // back two. Example: 3 points and startIdx 0 give idx 2, then 0,
                                // so atan2(0,0) = 0 and π/2 is used.
                                idx = LorlaRel.RTL.__Global.Min(idx,(pts==null ? 0 : pts.Length) - 1);
                                if(idx == pts.Length-1)
                                   idx -= 2;
                                if(idx >= 0) {
                                    angle = LorlaRel.RTL.__Global.ArcTan2(pts[idx].Y-pts[startIdx].Y, pts[idx].X-pts[startIdx].X);
                                    if(angle == 0)
                                       angle = Math.PI / 2.0;
                                }
                                break;
                           };
                        // The longitude goes to the formatter in radians.
                        drawLabel(ref a,pts[startIdx], angle, a.owner.VerticalStyle.LabelA, __Global.GisLongitudeToStr((lon*Math.PI/180.0),true,2));
                    }
                    if(endIdx >= 0) {
                        // The end label mirrors the start: +π/2 for Vertical, and for Follow the
                        // direction from the end point back to the point two before it, with idx
                        // floored at 0.
                        switch(a.owner.VerticalStyle.LabelB.Orientation) {
                            case DRAROVEL_GraticuleLabelOrientation.Vertical:
                                angle = Math.PI / 2.0;
                                break;
                            case DRAROVEL_GraticuleLabelOrientation.Horizontal:
                                angle = 0;
                                break;
                            case DRAROVEL_GraticuleLabelOrientation.Follow:
                                idx = LorlaRel.RTL.__Global.Max(endIdx-2,0);
                                if(idx >= 0) {
                                    angle = LorlaRel.RTL.__Global.ArcTan2(pts[idx].Y-pts[endIdx].Y, pts[idx].X-pts[endIdx].X);
                                    if(angle == 0)
                                       angle = Math.PI / 2.0;
                                }
                                break;
                           };
                        drawLabel(ref a,pts[endIdx], angle, a.owner.VerticalStyle.LabelB, __Global.GisLongitudeToStr((lon*Math.PI/180.0),true,2));
                    }
                }
            }
        }
        /// <summary>
        /// Same procedure as drawMeridians with the axes swapped: one parallel per multiple of b
        /// degrees of latitude, sampled at 21 longitudes from the extent's west to its east edge,
        /// with start labels tied to the left edge XMin and end labels to the right edge XMax.
        /// </summary>
        internal static void drawParallels(ref DrawContext  a, double b)
        {
            DRAROVEL_Point pt = default(DRAROVEL_Point);
            int c,d;
            double lon, lat;
            DRAROVEL_Point ptCross;
            Point[] pts = null;
            double delta;
            double angle = 0;
            bool first;
            DRAROVEL_Point ptPrev;
            bool inside = false;
            if(!a.owner.HorizontalStyle.Enabled)
               return;
            if(a.owner.FViewer.ScaleAsFloat == 1)
               return;
            a.rct = LorlaRel.RTL.__Global.RectF(0,0,a.owner.width,a.owner.height);
            for(lat=(LorlaRel.RTL.__Global.RoundS(a.ext_wgs.YMin/b))*b; lat<=a.ext_wgs.YMax; lat+=b) {
                Array.Resize<Point>(ref pts, 200);
                c = 0;
                // The longitude span is clamped to ±180 and split into 20 steps; e.g. -10..30
                // gives 2° per step.
                delta = ( LorlaRel.RTL.__Global.Min (180,a.ext_wgs.XMax) - LorlaRel.RTL.__Global.Max(-180,a.ext_wgs.XMin))/20;
                int startIdx = -1, endIdx = -1;
                pt.X=double.NaN;
                first=true;
                int idx;
                int count = 20;
                for(d=0;d<=count;d++) {
                    lon=a.ext_wgs.XMin+(d*delta);
                    ptPrev=pt;
                    pt = a.owner.FViewer.RotatedPoint(a.owner.FViewer.CS.FromCS(a.owner.wgsCS,__Global.GisPoint(lon,lat)));
                    int state;
                    if(__Global.GisIsPointInsideExtent(pt,a.ext_mapa)) {
                        if(first) {
                            inside = true;
                            first = false;
                        }
                        if(inside)
                            state = 1;
                        else
                            state = 3;
                        inside = true;
                    }
                    else {
                        if(first) {
                            inside = false;
                            first = false;
                        }
                        if(inside)
                            state = 4;
                        else
                            state = 2;
                        inside = false;
                    }
                    switch(state) {
                        case 1 :
                            break;
                        case 2:
                            continue;
                        case 3 :
                            ptCross=__Global.Hpa(a.ext_mapa,pt, ptPrev);
                            pts[c]=mapToScreen(ref a,ptCross);
                            // Unlike drawMeridians, any entering crossing at or right of XMin
                            // marks the start, not only one exactly on the edge.
                            if((ptCross.X >= a.ext_mapa.XMin) )
                               startIdx=c;
                            c++;
                            break;
                        case 4 :
                            ptCross=__Global.Hpa(a.ext_mapa,pt, ptPrev);
                            if(!((ptCross.X == a.ext_mapa.XMax) ))
                               ptCross=__Global.Hpa(a.ext_mapa,pt,ptPrev);
                            pts[c]=mapToScreen(ref a,ptCross);
                            if(ptCross.X == a.ext_mapa.XMax)
                               endIdx=c;
                            c++;
                            continue;
                        
                       }
                    pts[c]=mapToScreen(ref a,pt);
                    if(startIdx < 0) {
                        // The first sample is the start and the last one the end, as for meridians
                        // but tested on X.
                        if(((lon != a.ext_wgs.XMin) ? pt.X == a.ext_mapa.XMin : true) )
                           startIdx=c;
                    }
                    if(endIdx < 0) {
                        if(((Math.Abs(lon - a.ext_wgs.XMax) >= 0.0000001 ) ? pt.X == a.ext_mapa.XMax : true) )
                           endIdx=c;
                    }
                    c++;
                }
                count = LorlaRel.RTL.__Global.Max(0,c);
                Array.Resize<Point>(ref pts, count);
                if(c > 0) {
                    a.owner.renderer.CanvasPen.Assign( a.owner.HorizontalStyle.Pen ) ;
                    a.owner.renderer.CanvasDrawPolyLine(pts);
                    if(startIdx >= 0) {
                        switch(a.owner.HorizontalStyle.LabelA.Orientation) {
                            case DRAROVEL_GraticuleLabelOrientation.Vertical:
                                angle = -Math.PI / 2.0;
                                break;
                            case DRAROVEL_GraticuleLabelOrientation.Horizontal:
                                angle = 0;
                                break;
                            // Follow keeps a zero angle here, so a level parallel gets level text,
                            // while meridians turn 0 into π/2.
                            case DRAROVEL_GraticuleLabelOrientation.Follow:
                                idx = startIdx + 2;
                                idx = LorlaRel.RTL.__Global.Min(idx,(pts==null ? 0 : pts.Length) - 1);
                                if(idx == pts.Length-1)
                                   idx -= 2;
                                if(idx >= 0) {
                                    angle = LorlaRel.RTL.__Global.ArcTan2(pts[idx].Y-pts[startIdx].Y, pts[idx].X-pts[startIdx].X);
                                }
                                break;
                           };
                        // The latitude goes to the formatter in radians.
                        drawLabel(ref a,pts[startIdx], angle, a.owner.HorizontalStyle.LabelA, __Global.GisLatitudeToStr((lat*Math.PI/180.0),true,2));
                    }
                    if(endIdx >= 0) {
                        switch(a.owner.HorizontalStyle.LabelB.Orientation) {
                            case DRAROVEL_GraticuleLabelOrientation.Vertical:
                                angle = Math.PI / 2.0;
                                break;
                            case DRAROVEL_GraticuleLabelOrientation.Horizontal:
                                angle = 0;
                                break;
                            case DRAROVEL_GraticuleLabelOrientation.Follow:
                                idx = LorlaRel.RTL.__Global.Max(endIdx-2,0);
                                if(idx >= 0) {
                                    angle = LorlaRel.RTL.__Global.ArcTan2(pts[idx].Y-pts[endIdx].Y, pts[idx].X-pts[endIdx].X);
                                }
                                break;
                           };
                        drawLabel(ref a,pts[endIdx], angle, a.owner.HorizontalStyle.LabelB, __Global.GisLatitudeToStr((lat*Math.PI/180.0),true,2));
                    }
                }
            }
        }
		#endregion internal routines
    }
}
