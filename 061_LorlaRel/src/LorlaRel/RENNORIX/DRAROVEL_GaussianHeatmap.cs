/*
 * Builds a heatmap grid from vector points. Generate locks the destination pixels and fills every
 * cell with the fill value. It then adds a Gaussian-weighted share of each point's value to every
 * cell within Radius of that point, and writes the layer's min and max heights before unlocking.
 * When Coordinate is not None, the summed cells are linearly rescaled into the range of the point
 * values. EstimateRadius sets Radius from the spacing of shape centroids and is independent of
 * Generate; getNoDataValue reads the fill value through a GenerateContext built at the start of
 * Generate.
 */
namespace LorlaRel.RENNORIX
{
    using System ;
    using System.Runtime.CompilerServices ;
    using LorlaRel.RTL ;
    using LorlaRel.RENNORIX ;

    /// <summary>
    ///   Class used for generation of a Grid heatmap.
    /// </summary>
    public class DRAROVEL_GaussianHeatmap : DRAROVEL_VectorToGridAbstract
    {
        /// <summary>
        /// Search radius in destination map units; the constructor sets 1 and the setter keeps it
        /// positive.
        /// </summary>
        double radius
            ;
        #region properties route

        /// <summary>
        /// Get property radius from this instance.
        /// </summary>
        /// <returns>
        /// Radius around which dataset points are averaged.
        /// </returns>
        internal double getRadius(
            )
        {
            double value = this.radius;
            return value;
        }


        /// <summary>
        /// Set property radius for this instance.
        /// </summary>
        /// <param name="value">
        /// Radius around which dataset points are averaged.
        /// </param>
        internal void setRadius(
              double value
            )
        {
            // Zero or negative input is ignored and the previous radius stays, so d in Generate
            // never becomes zero through this setter.
            if (value > 0) this.radius = value;
        }

        #endregion properties route

        #region public

        /// <summary>
        /// Constructor. Creates object instance.
        /// </summary>
        public DRAROVEL_GaussianHeatmap(
            ) : base()
        {
            /*
             * Do NOT delete! It prevents class from being linked out by linker
             */
            DRAROVEL_Utils.GisLinkerTrap();
            Internal.VALUE_LIST.Startup();

            // With None the raw summed intensities are kept and the normalization pass in Generate
            // is skipped.
            Coordinate = DRAROVEL_VectorToGridCoordinate.None;

            radius = 1      ;
        }

        /// inherited-delphidoc.
        public override void Generate(
            DRAROVEL_LayerVector _src    ,
            DRAROVEL_Extent      _srcext ,
            string           _srcfld ,
            DRAROVEL_LayerPixel  _dst    ,
            DRAROVEL_Extent      _dstext
        )
        {
            DRAROVEL_GaussianHeatmap Self = this ;
            GenerateContext ctx = new GenerateContext() ;

            DRAROVEL_LayerPixelLock lck  ;
            global::Internal.ShapePointListStub  lst  ;
            float minval, maxval, v, xws, yws   ;
            int i, j, p2          ;
            double val, d, h      ;
            double xr, yr;
            int    ir, jr, k;
            DRAROVEL_Point  pnt, np   ;
            double al, bt          ;
            int    xmr, ymr       ;
            DRAROVEL_Extent ext ;
            object obj ;

            // ctx carries the owner and destination so getNoDataValue can pick between
            // DefaultValue and the layer's NoDataValue.
            ctx.owner = this ;
            ctx.dst   = _dst ;

            base.Generate( _src, _srcext, _srcfld, _dst, _dstext);
            // Bounds start near the float limits so the first Min/Max replaces them; minval/maxval
            // track point values, while xws/yws track the lowest and highest values written to
            // cells.
            minval = 3.4e38f;
            maxval = -3.4e38f;
            xws = 3.4e38f;
            yws = -3.4e38f;
            // The lock is taken outside the try blocks and released by the outer finally, which
            // also runs on the early returns.
            lck = _dst.LockPixels(_dstext, _dst.CS, true);

            lst = new global::Internal.ShapePointListStub(Self.Coordinate, _srcfld);
            try {
                lst.Populate(_src, _dst, _dstext);
                // With no points the outer finally still runs, so MinHeight and MaxHeight receive
                // the untouched starting bounds.
                if (lst.Count == 0) return;

                busyEventManager.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_INTERPOLATION_HEATMAP), lst.Count, null);
                try {
                    // d is the squared radius, compared with squared distances h so no square root
                    // is needed.
                    d = Self.Radius * Self.Radius;
                    ext = _dstext ;
                    // Cell size is extent width over Width+1 cells; for an extent 0..100 and Width
                    // 99, xr = 1, and a radius of 5 gives xmr = 5 cells.
                    xr = LorlaRel.RTL.__Global.Abs(ext.XMax - ext.XMin)/(lck.Bounds.Width+1);
                    yr = LorlaRel.RTL.__Global.Abs(ext.YMax - ext.YMin)/(lck.Bounds.Height+1);
                    xmr = (int)LorlaRel.RTL.__Global.RoundS(Self.Radius / xr);
                    ymr = (int)LorlaRel.RTL.__Global.RoundS(Self.Radius / yr);
                    // Every cell must hold the fill value first, because the accumulation step
                    // uses that value to tell empty cells from filled ones.
                    for (i = lck.Bounds.Top; i <= lck.Bounds.Bottom; i++) {
                        for (j = lck.Bounds.Left; j <= lck.Bounds.Right; j++) {
                            lck.Grid[i][j] = getNoDataValue( ref ctx ) ;
                        }
                    }

                    for ( p2 = 0; p2 < lst.Count; p2++ ) {
                        // A true result from PushEvent aborts the run; both finally blocks still
                        // end the event and unlock.
                        if (busyEventManager.PushEvent()) return;
                        pnt = lst[p2];
                        val = lst.get_Value(p2);
                        // ir and jr are the corner of a square window of 2*xmr+1 by 2*ymr+1 cells;
                        // for pnt.X = 50, XMin = 0, xr = 1 and xmr = 5, columns 45 to 55 are
                        // visited.
                        ir = (int)(LorlaRel.RTL.__Global.RoundS((pnt.X - ext.XMin)/xr) - xmr);
                        jr = (int)(LorlaRel.RTL.__Global.RoundS((pnt.Y - ext.YMin)/yr) - ymr);

                        for (i = jr; i <= jr + 2 * ymr; i++) {
                            if (i < lck.Bounds.Top || i > lck.Bounds.Bottom) continue;
                            for (j = ir; j <= ir + 2 * xmr; j++) {
                                if (j < lck.Bounds.Left || j > lck.Bounds.Right) continue;
                                // The cell position is measured from XMin and YMin, so row i
                                // counts upward from the bottom of the extent.
                                np = __Global.GisPoint(ext.XMin + j * xr, ext.YMin + i * yr);
                                h = LorlaRel.RTL.__Global.Sqr(pnt.X - np.X) + LorlaRel.RTL.__Global.Sqr(pnt.Y - np.Y);
                                // Corners of the square window lying outside the circle are
                                // skipped.
                                if (h > d) continue;
                                // Weight is exp(-4.5*h/d): 1 at the point itself and about 0.011
                                // at the radius edge.
                                v = (float)(val * LorlaRel.RTL.__Global.Exp(-9 * h / (2 * d)));
                                // Grid rows run top-down while i runs bottom-up, so the row is
                                // flipped; with Height 99, i = 0 writes row 99.
                                k = lck.Bounds.Height - i;
                                // Contributions are summed, so overlapping points add up; only a
                                // cell still holding the fill value is treated as empty.
                                if (lck.Grid[k][j] != getNoDataValue( ref ctx ))
                                    v += lck.Grid[k][j];
                                lck.Grid[k][j] = v;
                                // Point values enter the range only when the point touches at
                                // least one cell inside the circle.
                                minval = (float)LorlaRel.RTL.__Global.Min(minval, val);
                                maxval = (float)LorlaRel.RTL.__Global.Max(maxval, val);
                                xws = LorlaRel.RTL.__Global.Min(xws, v);
                                yws = LorlaRel.RTL.__Global.Max(yws, v);
                            }
                        }
                    }

                    // normalize results
                    if (Self.Coordinate != DRAROVEL_VectorToGridCoordinate.None)
                    {
                        /*
                        ang : ((yws-yws_min)*(val_max-val_min))/((val_max-val_min)*
                        (yws_max-yws_min)) = tan(alpha) = (f(x2)-f(x1))/(x2-x1)  == 
                        (ang*y+bng=f(y)==ang*y+val_min-ang*yws_min == filtered_value
                        */

                        al = (maxval - minval) / (yws - xws);
                        // al and bt map the cell range [xws, yws] onto [minval, maxval]; with xws
                        // 0.5, yws 2.5, minval 10, maxval 30, al = 10 and bt = 5, so a cell of 2.5
                        // becomes 30.
                        bt = minval - al * xws;
                        // The bounds are reset so the loop below records the range of the rescaled
                        // cells.
                        minval = 3.4e38f;
                        maxval = -3.4e38f;
                        // This loop runs from row and column 0 to Height and Width, not from the
                        // lock bounds, and skips cells left at the fill value.
                        for (i = 0; i <= lck.Bounds.Height; i++) {
                            for (j = 0; j <= lck.Bounds.Width; j++) {
                                // Fill cells are left untouched so they keep the no-data marker.
                                if (lck.Grid[i][j] == getNoDataValue( ref ctx )) continue;
                                v = lck.Grid[i][j];
                                v = (float)(al * v + bt);
                                lck.Grid[i][j] = v;
                                minval = LorlaRel.RTL.__Global.Min(minval, v);
                                maxval = LorlaRel.RTL.__Global.Max(maxval, v);
                            }
                        }
                    }
                    else {
                        // Without normalization the layer range is the range of the summed cell
                        // values.
                        minval = xws;
                        maxval = yws;
                    }
                }
                finally {
                    busyEventManager.EndEvent();
                }
            }
            finally {
                // These run in the finally, so the heights are written even after an abort or
                // early return.
                _dst.MinHeight = minval;
                _dst.MaxHeight = maxval;
                _dst.UnlockPixels(ref lck);
                obj = lst;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                lst = null;
            }
        }

        /// <summary>
        /// Estimates the search radius based on the given source layer.
        /// </summary>
        /// <param name="_src">
        /// LayerVector from which to generate a radius
        /// </param>
        /// <param name="_srcext">
        /// Extent from which to generate a radius
        /// </param>
        /// <param name="_dst">
        /// LayerPixel for which we want to estimate radius
        /// </param>
        public void EstimateRadius( DRAROVEL_LayerVector _src,
                              DRAROVEL_Extent      _srcext,
                              DRAROVEL_LayerPixel  _dst
            )
        {
            DRAROVEL_GaussianHeatmap Self = this ;
            DRAROVEL_CSCoordinateSystem cs ;
            // Centroids are read in the viewer's CS when the layer has a viewer, otherwise in its
            // own CS, and are then converted to the destination CS.
            if (_src.Viewer != null)
                cs = _src.Viewer.Ref.CS;
            else
                cs = _src.CS;
            DRAROVEL_Extent ext                        ;
            object obj ;

            TList<DRAROVEL_Point> lst = new TList<DRAROVEL_Point>() ;
            try {
                DRAROVEL_LayerVectorEnumerator vec_iter = _src.Loop(_srcext).GetEnumerator() ;
                try {
                    while (vec_iter.MoveNext()) {
                        var shp = vec_iter.GetCurrent() ;
                        lst.Add(_dst.CS.FromCS(cs, shp.Centroid()));
                    }
                }
                finally {
                    obj = vec_iter;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    vec_iter = null;
                }

                // With fewer than two centroids there is no neighbour distance, and Radius keeps
                // its current value.
                if ( lst.Count < 2 )
                    return;

                ext = _dst.CS.ExtentFromCS(_src.CS, _srcext);
                // The extent diagonal caps each nearest-neighbour search, so its initial value is
                // never exceeded.
                var maxdist = Math.Sqrt(LorlaRel.RTL.__Global.Sqr(ext.XMax - ext.XMin) + LorlaRel.RTL.__Global.Sqr(ext.YMax - ext.YMin));
                var distsum = 0d;
                // Quadratic pass: for each centroid, the distance to its nearest other centroid is
                // summed; centroids at 0, 1 and 3 on a line give 1 + 1 + 2 = 4.
                for (var i = 0; i < lst.Count; i++) {
                    var mindist = maxdist;
                    for (var j = 0; j < lst.Count; j++) {
                        if (j == i) continue;
                        mindist = Math.Min(mindist, __Global.GisPoint2Point(lst[i], lst[j]));
                    }
                    distsum += mindist;
                }

                // Radius becomes three times the mean nearest distance; the example gives 3*4/3 =
                // 4. When all centroids coincide the result is 0, which the setter ignores.
                Self.Radius = 3*distsum/lst.Count;
            }
            finally {
                obj = lst;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                lst = null;
            }
        }


        /// <summary>
        /// Get/set the search radius.
        /// </summary>
        /// <returns>
        /// The search radius.
        /// </returns>
        public double Radius
        {
            get {
                DRAROVEL_GaussianHeatmap Self = this ;
                // The getter and setter route through getRadius/setRadius, so the positivity check
                // also applies to public writes.
                return Self.getRadius()              ;
            }
            set {
                DRAROVEL_GaussianHeatmap Self = this ;
                Self.setRadius(value) ;
            }
        }
        #endregion public

        #region private static
        static float getNoDataValue(
            ref GenerateContext p
        )
        {
            // UseDefaultValue on the generator takes precedence over the destination layer's own
            // NoDataValue.
            float result = p.owner.UseDefaultValue
                            ? p.owner.DefaultValue
                            : p.dst.NoDataValue
                            ;
            return result ;
        }
        #endregion

        /// <summary>
        /// Passed by ref, so getNoDataValue reads the context without copying the struct.
        /// </summary>
        internal struct GenerateContext
        {
            public DRAROVEL_GaussianHeatmap owner ;
            public DRAROVEL_LayerPixel      dst   ;
        }

    }
}
