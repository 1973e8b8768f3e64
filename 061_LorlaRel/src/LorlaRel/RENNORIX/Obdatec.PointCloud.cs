//==============================================================================
// Interpolate point cloud to pixel raster
//==============================================================================
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{

    /// <summary>
    ///   Component for interpolating point clouds with assigning Z or M
    ///   value to RGB Float pixel raster.
    /// </summary>
    public class DRAROVEL_PointCloudToGrid : DRAROVEL_VectorToGridAbstract
    {   
        /// <summary>
        /// Source point layer, set by Generate and read shape by shape over FSourceExtent both when
        /// counting and when binning.
        /// </summary>
        internal DRAROVEL_LayerVector FSource;
        internal DRAROVEL_LayerPixel FTarget;
        internal DRAROVEL_Extent FSourceExtent;
        /// <summary>
        /// Extent of the target that is locked and into which points are binned; points outside it
        /// are skipped.
        /// </summary>
        internal DRAROVEL_Extent FTargetExtent;
        /// <summary>
        /// Attribute read for each point; when empty, the inherited Coordinate setting picks Z, M
        /// or their sum instead.
        /// </summary>
        internal string FSourceField;
        /// <summary>
        /// FMinValue and FMaxValue gather the range of values written to the target and are copied
        /// to MinHeight and MaxHeight after each locked pass.
        /// </summary>
        internal float FMinValue;
        internal float FMaxValue;
        /// <summary>
        /// Map units per pixel, shared by X and Y; it must be set before any point is binned
        /// because binning divides by it.
        /// </summary>
        internal double FCellSize;
        /// <summary>
        /// Column/row positions (X = column, Y = row) of cells still without data; the finish
        /// passes or collectEmptyCells queue them, and the fill routines consume them.
        /// </summary>
        internal TList<System.Drawing.Point> FEmptyCells;

        /// <summary>
        ///   Creates an instance.
        /// </summary>
        public DRAROVEL_PointCloudToGrid()
        {
            // Defaults are mean assignment, IDW exponent 2 and a 3-cell window; the range starts
            // inverted near the float limits so the first ExtendRange call sets both bounds.
            FAssignment = DRAROVEL_PointCloudAssignment.Mean;
            FExponent = 2.0;
            FWindowSize = 3;
            FEmptyCells = new TList<System.Drawing.Point>();
            FMinValue = 3.4e+38f;
            FMaxValue = -3.4e+38f;
        }

        /// <summary>
        ///   Assignment mode.
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.Count - count of points;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.First - value of the first point;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.Last - value of the last point;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.Min - smallest value;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.Max - largest value;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.Mean - arithmetic average of values;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.Range - range of values;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.IDW - IDW (inverse distance weighting) average value;
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudAssignment.NearestNeighbor - value closest to pixel center.
        ///   </para>
        /// </summary>
        public DRAROVEL_PointCloudAssignment Assignment
        {
            get { return FAssignment; }
            set { FAssignment = value; }
        }
        internal DRAROVEL_PointCloudAssignment FAssignment;

        /// <summary>
        ///   Empty pixel formula.
        ///   <para>
        ///       - DRAROVEL_PointCloudFormula.DefaultValue - pixel will be drawn using
        ///         default pixel,
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudFormula.Mean - average of surrounding
        ///         pixel values,
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudFormula.IDW - 2D distance based inverse
        ///         distance weighting,
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudFormula.NearestNeighbor - nearest point value,
        ///   </para>
        ///   <para>
        ///       - DRAROVEL_PointCloudFormula.Triangulation – triangulation of
        ///         surrounding pixel values.
        ///   </para>
        /// </summary>
        public DRAROVEL_PointCloudFormula DefaultValueFormula
        {
            get { return FDefaultValueFormula; }
            set { FDefaultValueFormula = value; }
        }
        internal DRAROVEL_PointCloudFormula FDefaultValueFormula;

        /// <summary>
        ///   Window size used while calculating empty pixel value.
        /// </summary>
        public int WindowSize
        {
            get { return fget_WindowSize(); }
            set { fset_WindowSize(value); }
        }
        internal int FWindowSize;

        /// <summary>
        ///   Exponent used for inverse distance weigthing calculation.
        ///   Valid only for inverse distance weigthing modes.
        /// </summary>
        public double Exponent
        {
            get { return fget_Exponent(); }
            set { fset_Exponent(value); }
        }
        internal double FExponent;

        internal int fget_WindowSize()
        {

            int Window_Size;
            Window_Size = FWindowSize;
            return Window_Size;
        }

        /// <summary>
        /// Zero or negative sizes fall back to 3 instead of being rejected.
        /// </summary>
        internal void fset_WindowSize(int _value)
        {
            if (_value > 0)
                FWindowSize = _value;
            else
                FWindowSize = 3;
        }

        internal double fget_Exponent()
        {

            double IDW_Exponent;
            IDW_Exponent = FExponent;
            return IDW_Exponent;
        }

        /// <summary>
        /// Values at or below 1e-12 fall back to 2.0, which keeps the exponent positive so weights
        /// 1/d^p shrink as distance grows.
        /// </summary>
        internal void fset_Exponent(double _value)
        {
            if (_value > 0.000000000001)
                FExponent = _value;
            else
                FExponent = 2.0;
        }

        /// <inheritdoc/>
        override public void Generate(
            DRAROVEL_LayerVector _src,    DRAROVEL_Extent _srcext,
            String _srcfld,
            DRAROVEL_LayerPixel _dst,     DRAROVEL_Extent _dstext
        )
        {
            // The base Generate runs first with the same arguments; then the inputs are stored,
            // and the queue and range are reset so a repeated call starts from scratch.
            base.Generate(_src, _srcext, _srcfld, _dst, _dstext);
            FSource = _src;
            FSourceExtent = _srcext;
            FSourceField = _srcfld;
            FTarget = _dst;
            FTargetExtent = _dstext;
            FEmptyCells = new TList<System.Drawing.Point>();
            FMinValue = 3.4e+38f;
            FMaxValue = -3.4e+38f;

            // The cell size is needed before interpolatePoints, which divides point offsets by it.
            FCellSize = computeCellSize();
            interpolatePoints();

            // Empty cells are filled only when the inherited UseDefaultValue is set; otherwise
            // cells keep what the assign and finish passes left.
            if (UseDefaultValue) fillEmptyCells();
        }
        internal double computeCellSize()
        {
            DRAROVEL_Extent Extent;
            int Width;
            int Height;
            Double scale_x;
            Double scale_y;
            Double Result;
            // Scales come from the layer's full Extent and bit size, not from FTargetExtent.
            Extent = FTarget.Extent;
            Width = FTarget.BitWidth;
            Height = FTarget.BitHeight;
            // For example, an extent 100 wide and 50 high over 200x100 pixels gives 0.5 on both
            // axes and passes; unequal scales raise EGIS_Exception naming _dst.
            scale_x = (Extent.XMax - Extent.XMin) / Width;
            scale_y = (Extent.YMax - Extent.YMin) / Height;
            if (__Global.GisIsSameValue(scale_x, scale_y, 0.000000000001))
                FCellSize = scale_x;
            else
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM),
                "_dst", 1);
            Result = FCellSize;
            return Result;
        }

        /// <summary>
        ///   Generates a pixel raster based on points contained in point cloud.
        ///   Target pixel resolution is the same for X and Y axis. 
        ///   Z value of the point is asigned to the target pixel.
        ///   If cell of target pixel raster does not obtain value
        ///   (for eg. there is no point in its boundary), it is declared
        ///   as empty cell and its value is defiened by the default layer value.
        ///   Cell size of the target pixel layer is calculated based on X axis
        ///   whereas calculated value of the cell height can be discarded
        ///   (therefore Pixel Scale Y is resigned in this situation).
        /// </summary>
        /// <param name="_src">
        ///    vector layer which is to be rasterized
        /// </param>
        /// <param name="_dst">
        ///    target pixel layer
        /// </param>
        public void Generate(
            DRAROVEL_LayerVector _src,
            DRAROVEL_LayerPixel _dst
        )
        {
            // This overload uses the whole source and target extents and an empty field name, so
            // point coordinates supply the values.
            Generate(_src, _src.Extent, "", _dst, _dst.Extent);
        }
        /// <summary>
        /// Sums GetNumPoints over every shape the source returns for FSourceExtent; the total only
        /// sizes the busy progress and also counts points later skipped as outside the target
        /// extent.
        /// </summary>
        internal static long countPoints(
            ref T_InterpolateContext C
        )
        {
            long Result;
            DRAROVEL_Shape shp;
            Result = 0;
            foreach (DRAROVEL_Shape shp_itrtr1 in C.self.FSource.Loop(C.self.FSourceExtent))   
            {   
                shp = shp_itrtr1;
                Result += shp.GetNumPoints();
            }
            return Result;
        }

        /// <summary>
        /// Makes a single pass over all source points: each point inside the target extent is
        /// binned into a pixel and passed to the assign routine for the mode, then a finish routine
        /// turns per-cell accumulators into final values. The lock, the accumulator array and the
        /// exact-pixel list travel in a context struct passed by ref to the static helpers.
        /// </summary>
        internal void interpolatePoints()
        {
            T_InterpolateContext Context;
            long count;
            Context = new T_InterpolateContext();
            Context.self = this;
            // Only these modes keep a second value per cell, so they get a jagged arr[row][col] of
            // height x width: counts for Mean, minima for Range, weight sums for IDW and best
            // distances for NearestNeighbor.
            if ((FAssignment == DRAROVEL_PointCloudAssignment.Mean) ||
                (FAssignment == DRAROVEL_PointCloudAssignment.Range) ||
                (FAssignment == DRAROVEL_PointCloudAssignment.IDW) ||
                (FAssignment == DRAROVEL_PointCloudAssignment.NearestNeighbor))
            {
                int h;
                int w;
                int first;
                int idx;
                h = FTarget.BitHeight;
                w = FTarget.BitWidth;
                first = 0;
                // Context was just created, so arr is null here, first stays 0, and every row is
                // allocated.
                if (Context.arr != null)
                    first = Context.arr.Length;
                if ((first > 0) && (Context.arr[0].Length != w))
                    first = 0;
                System.Array.Resize(ref Context.arr, h);
                for (idx = first; idx <= h - 1; idx++)
                    System.Array.Resize(ref Context.arr[idx], w);
            }
            // Only IDW records exact pixels; for other modes the list stays null, which
            // isExactPixel treats as no match.
            if (FAssignment == DRAROVEL_PointCloudAssignment.IDW)
                Context.idw_exacts = new TList<System.Drawing.Point>();
            count = countPoints(ref Context);
            // The point total becomes the event's size; PushEvent is called once per point below.
            busyEventManager.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_INTERPOLATION_PCTOGRID), count, null);
            // The target extent is locked and accessed through Grid[row][column]; the finally
            // block releases the lock whatever happens.
            Context.lp_lock = FTarget.LockPixels(FTargetExtent, FTarget.CS, true);
            try
            {
                foreach (DRAROVEL_Shape shp_itrtr2 in FSource.Loop(FSourceExtent))
                {
                    Context.shp = shp_itrtr2;
                    int i;
                    int j;
                    // Points are walked part by part within each shape, matching the points that
                    // countPoints tallied.
                    for (i = 0; i <= Context.shp.GetNumParts() - 1; i++)
                    {
                        for (j = 0; j <= Context.shp.GetPartSize(i) - 1; j++)
                        {
                            // A true result from PushEvent ends the method at once; the finish
                            // pass is skipped, but the finally block still unlocks the pixels,
                            // stores the range and ends the event.
                            if (busyEventManager.PushEvent())
                                return;
                            Context.p3d = Context.shp.GetPoint3D(i, j);
                            // A point outside the target extent has no cell in the raster.
                            if (!__Global.GisIsPointInsideExtent(__Global.GisPoint2DFrom3D(Context.p3d), FTargetExtent))
                                continue;
                            // The column is the floored offset from XMin in cells, e.g. X 1.2 with
                            // XMin 0 and cell size 0.5 gives 2. The row counts up from the lock's
                            // Bottom, so Y 0.3 with YMin 0 gives floor 0.6 = 0 and lands on row
                            // Bottom.
                            Context.x = 
                                LorlaRel.RTL.__Global.FloorS((Context.p3d.X - FTargetExtent.XMin) / FCellSize);
                            Context.y = Context.lp_lock.Bounds.Bottom -
                                LorlaRel.RTL.__Global.FloorS((Context.p3d.Y - FTargetExtent.YMin) / FCellSize);
                            // A point exactly on XMax floors to one column past the right edge,
                            // and one on YMax to row -1; these clamps pull both back onto the edge
                            // cells.
                            if (Context.x > Context.lp_lock.Bounds.Right)
                                Context.x = Context.lp_lock.Bounds.Right;
                            if (Context.y < 0)
                                Context.y = 0;
                            switch (FAssignment)
                            {
                                case DRAROVEL_PointCloudAssignment.Count:
                                    assignCount(ref Context);
                                    break;
                                case DRAROVEL_PointCloudAssignment.First:
                                case DRAROVEL_PointCloudAssignment.Last:
                                case DRAROVEL_PointCloudAssignment.Min:
                                case DRAROVEL_PointCloudAssignment.Max:
                                case DRAROVEL_PointCloudAssignment.Mean:
                                case DRAROVEL_PointCloudAssignment.Range:
                                case DRAROVEL_PointCloudAssignment.IDW:
                                case DRAROVEL_PointCloudAssignment.NearestNeighbor:
                                    // The value is read once per point and shared by every
                                    // value-based mode.
                                    Context.val = pointValue(ref Context);
                                    switch (FAssignment)
                                    {
                                        case DRAROVEL_PointCloudAssignment.First:
                                            assignFirst(ref Context);
                                            break;
                                        case DRAROVEL_PointCloudAssignment.Last:
                                            assignLast(ref Context);
                                            break;
                                        case DRAROVEL_PointCloudAssignment.Min:
                                            assignMinimum(ref Context);
                                            break;
                                        case DRAROVEL_PointCloudAssignment.Max:
                                            assignMaximum(ref Context);
                                            break;
                                        case DRAROVEL_PointCloudAssignment.Mean:
                                            assignMean(ref Context);
                                            break;
                                        case DRAROVEL_PointCloudAssignment.Range:
                                            assignRange(ref Context);
                                            break;
                                        case DRAROVEL_PointCloudAssignment.IDW:
                                            assignIdw(ref Context);
                                            break;
                                        case DRAROVEL_PointCloudAssignment.NearestNeighbor:
                                            assignNearest(ref Context);
                                            break;
                                    }
                                    break;
                            }
                        }
                    }
                }

                // First, Last, Min, Max and NearestNeighbor write final values as they go, so only
                // these four modes need a finishing sweep.
                switch (FAssignment)
                {
                    case DRAROVEL_PointCloudAssignment.Count:
                        finishCount(ref Context);
                        break;
                    case DRAROVEL_PointCloudAssignment.Mean:
                        finishMean(ref Context);
                        break;
                    case DRAROVEL_PointCloudAssignment.Range:
                        finishRange(ref Context);
                        break;
                    case DRAROVEL_PointCloudAssignment.IDW:
                        finishIdw(ref Context);
                        break;
                }
            }
            finally
            {
                FTarget.UnlockPixels(ref Context.lp_lock);
                // The range gathered so far is stored even when the loop was cancelled.
                FTarget.MinHeight = FMinValue;
                FTarget.MaxHeight = FMaxValue;
                if (FAssignment == DRAROVEL_PointCloudAssignment.IDW)
                {
                    object obj = Context.idw_exacts;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    Context.idw_exacts = obj as TList<System.Drawing.Point>;
                }
                busyEventManager.EndEvent();
            }
        }
        /// <summary>
        /// Returns the point's value as a float: Z, M or Z+M when no source field is set (a
        /// Coordinate outside these three cases leaves 0), otherwise the current shape's field
        /// value through VarToDouble, so all points of one shape share that value.
        /// </summary>
        internal static float pointValue(
            ref T_InterpolateContext C
        )
        {
            float Result;
            Result = 0.0f;
            if (string.IsNullOrEmpty(C.self.FSourceField))
            {
                switch (C.self.Coordinate)
                {
                    case DRAROVEL_VectorToGridCoordinate.Z:
                        Result = (float)(C.p3d.Z);
                        break;
                    case DRAROVEL_VectorToGridCoordinate.M:
                        Result = (float)(C.p3d.M);
                        break;
                    case DRAROVEL_VectorToGridCoordinate.ZM:
                        // With ZM, Z and M are added together, for example Z 10 and M 2 give 12.
                        Result = (float)(C.p3d.Z + C.p3d.M);
                        break;
                }
            }
            else
                Result = (float)LorlaRel.RTL.__Global.VarToDouble(
                    C.shp.GetField(C.self.FSourceField));
            return Result;
        }
           
        /// <summary>
        /// Scans the exact-pixel list linearly for a column/row match, so its cost grows with the
        /// number of exact hits; a null list yields false.
        /// </summary>
        internal static bool isExactPixel(
            ref T_InterpolateContext C,
            int _col,
            int _row
        )
        {
            bool Result;
            Result = false;
            {
                TList<System.Drawing.Point> 
                    rtl_var
                    = C.idw_exacts;
                if (rtl_var != null)
                    foreach (System.Drawing.Point pix in rtl_var)
                        if (((_col == pix.X) && (_row == pix.Y)))
                            Result = true;
            }
            return Result;
        }

        internal static void assignCount(
            ref T_InterpolateContext C
        )
        {
            // When IsNoDataSingle holds for the cell, the first point sets its count to 1. Otherwise the
            // count is increased by one.
            if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
                C.lp_lock.Grid[C.y][C.x] = 1;
            else
                C.lp_lock.Grid[C.y][C.x] = C.lp_lock.Grid[C.y][C.x] + 1;
          // The range takes every running count, so its maximum ends at the largest final count.
          __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.lp_lock.Grid[C.y][C.x]);
        }

        /// <summary>
        /// Keeps the first value written to a cell; later points are ignored once the cell no
        /// longer reads as no-data.
        /// </summary>
        internal static void assignFirst(
            ref T_InterpolateContext C
        )
        {
            if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
            {
                C.lp_lock.Grid[C.y][C.x] = C.val;
              __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.val);
            }
        }

        /// <summary>
        /// Overwrites without a check, so the cell ends with the last point in source order, while
        /// the range still includes every overwritten value.
        /// </summary>
        internal static void assignLast(
            ref T_InterpolateContext C
        )
        {
            C.lp_lock.Grid[C.y][C.x] = C.val;
          __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.val);
        }

        /// <summary>
        /// Writes when the cell is empty or the new value is smaller, and extends the range only
        /// with written values.
        /// </summary>
        internal static void assignMinimum(
            ref T_InterpolateContext C
        )
        {
            if ((__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]) || (C.val < C.lp_lock.Grid[C.y][C.x])))
            {
                C.lp_lock.Grid[C.y][C.x] = C.val;
              __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.val);
            }
        }

        /// <summary>
        /// Mirrors assignMinimum but keeps the larger value.
        /// </summary>
        internal static void assignMaximum(
            ref T_InterpolateContext C
        )
        {
            if ((__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]) || (C.val > C.lp_lock.Grid[C.y][C.x])))
            {
                C.lp_lock.Grid[C.y][C.x] = C.val;
              __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.val);
            }
        }

        /// <summary>
        /// Accumulates a sum in the grid and a point count in arr, and finishMean divides them;
        /// e.g. values 1, 2 and 6 give sum 9 and count 3, so 3. The range is left to finishMean
        /// because partial sums are not final values.
        /// </summary>
        internal static void assignMean(
            ref T_InterpolateContext C
        )
        {
            if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
            {
                C.arr[C.y][C.x] = 1;
                C.lp_lock.Grid[C.y][C.x] = C.val;
            }
            else
            {
                C.arr[C.y][C.x] = C.arr[C.y][C.x] + 1;
                C.lp_lock.Grid[C.y][C.x] = C.lp_lock.Grid[C.y][C.x] + C.val;
            }
        }

        /// <summary>
        /// Keeps the running minimum in arr and the maximum in the grid, and finishRange subtracts
        /// them; e.g. values 4, 9 and 6 leave 9 and 4, so 5, and a cell with a single point ends at
        /// 0.
        /// </summary>
        internal static void assignRange(
            ref T_InterpolateContext C
        )
        {
            if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
            {
                C.arr[C.y][C.x] = C.val;
                C.lp_lock.Grid[C.y][C.x] = C.val;
            }
            else
            {
                if (C.val < C.arr[C.y][C.x])
                    C.arr[C.y][C.x] = C.val;
                if (C.val > C.lp_lock.Grid[C.y][C.x])
                    C.lp_lock.Grid[C.y][C.x] = C.val;
            }
        }

        /// <summary>
        /// Adds val*w to the grid and w = 1/dist^Exponent to arr, where dist runs from the point to
        /// the map position RasterToMap gives for the pixel; finishIdw divides. E.g. with exponent
        /// 2, value 10 at distance 1 and 20 at distance 2 give weights 1 and 0.25, sum 15, and 15 /
        /// 1.25 = 12.
        /// </summary>
        internal static void assignIdw(
            ref T_InterpolateContext C
        )
        {
            // A pixel already hit exactly keeps that point's value, so later points for it are
            // ignored.
            if (isExactPixel(ref C, C.x, C.y))
                return;
            C.dist = __Global.GisPoint2Point(__Global.GisPoint2DFrom3D(C.p3d),
                C.lp_lock.RasterToMap(
                    LorlaRel.RTL.__Global.Point(C.x, C.y),
                    C.self.FTarget.CS
                )
              );
            // At a distance of 1e-12 or less the weight would blow up, so the pixel takes the
            // point's value outright, replacing any sum gathered, and is recorded as exact.
            if (C.dist > 0.000000000001)
            {
                C.idw_wght = 1.0 / Math.Pow(C.dist, C.self.FExponent);
                if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
                {
                    C.arr[C.y][C.x] = C.idw_wght;
                    C.lp_lock.Grid[C.y][C.x] = (float)(C.val * C.idw_wght);
                }
                else
                {
                    C.arr[C.y][C.x] = C.arr[C.y][C.x] + C.idw_wght;
                    C.lp_lock.Grid[C.y][C.x] =
                        (float)(C.lp_lock.Grid[C.y][C.x] + C.val * C.idw_wght);
                }
            }
            else
            {
                C.lp_lock.Grid[C.y][C.x] = C.val;
                C.idw_exacts.Add(LorlaRel.RTL.__Global.Point(C.x, C.y));
            }
        }

        /// <summary>
        /// Keeps in arr the smallest distance seen for the cell and in the grid the value of the
        /// point at that distance; on equal distance the earlier point stays. The range is extended
        /// with every accepted value, including ones replaced later.
        /// </summary>
        internal static void assignNearest(
          ref T_InterpolateContext C
        )
        {
            C.dist = __Global.GisPoint2Point(
                __Global.GisPoint2DFrom3D(C.p3d),
                C.lp_lock.RasterToMap(
                    LorlaRel.RTL.__Global.Point(C.x, C.y),
                    C.self.FTarget.CS
                )  
            );
            if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
            {
                C.arr[C.y][C.x] = C.dist;
                C.lp_lock.Grid[C.y][C.x] = C.val;
              __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.val);
            }
            else
                if (C.arr[C.y][C.x] > C.dist)
                {
                    C.arr[C.y][C.x] = C.dist;
                    C.lp_lock.Grid[C.y][C.x] = C.val;
                  __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.val);
                }
        }

        /// <summary>
        /// Sets every cell that got no point to 0 and widens the range to include 0, so cells
        /// without points read as a count of zero.
        /// </summary>
        internal static void finishCount(
            ref T_InterpolateContext C
        )
        {
            int x;
            int y;
            for (y = C.lp_lock.Bounds.Top; y <= C.lp_lock.Bounds.Bottom; y++)
                for (x = C.lp_lock.Bounds.Left; x <= C.lp_lock.Bounds.Right; x++)
                {
                    if (__Global.IsNoDataSingle(C.lp_lock.Grid[y][x]))
                    {
                        C.lp_lock.Grid[y][x] = 0;
                      __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, 0);
                    }
                }
        }
        /// <summary>
        /// Divides each cell's sum by its count in arr and extends the range with the mean; cells
        /// still without data are queued row by row in FEmptyCells, which collectEmptyCells relies
        /// on for this mode.
        /// </summary>
        internal static void finishMean(
            ref T_InterpolateContext C
        )
        {
            int x;
            int y;
            for (y = C.lp_lock.Bounds.Top; y <= C.lp_lock.Bounds.Bottom; y++)
                for (x = C.lp_lock.Bounds.Left; x <= C.lp_lock.Bounds.Right; x++)
                {
                    if (!__Global.IsNoDataSingle(C.lp_lock.Grid[y][x]))
                    {
                        C.lp_lock.Grid[y][x] = (float)(C.lp_lock.Grid[y][x] /
                            C.arr[y][x]);
                      __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.lp_lock.Grid[y][x]);
                    }
                    else
                        C.self.FEmptyCells.Add(LorlaRel.RTL.__Global.Point(x, y));
                }
        }
        /// <summary>
        /// Turns each max/min pair into max minus min, and queues cells without data as empty.
        /// </summary>
        internal static void finishRange(
            ref T_InterpolateContext C
        )
        {
            int x;
            int y;
            for (y = C.lp_lock.Bounds.Top; y <= C.lp_lock.Bounds.Bottom; y++)
                for (x = C.lp_lock.Bounds.Left; x <= C.lp_lock.Bounds.Right; x++)
                {
                    if (!__Global.IsNoDataSingle(C.lp_lock.Grid[y][x]))
                    {
                        C.lp_lock.Grid[y][x] = (float)(C.lp_lock.Grid[y][x] -
                            C.arr[y][x]);
                      __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.lp_lock.Grid[y][x]);
                    }
                    else
                        C.self.FEmptyCells.Add(LorlaRel.RTL.__Global.Point(x, y));
                }
        }
        /// <summary>
        /// Exact pixels already hold their point value and are neither divided nor added to the
        /// range here; other cells with data are divided by their weight sum in arr, and cells
        /// without data are queued.
        /// </summary>
        internal static void finishIdw(
            ref T_InterpolateContext C
        )
        {
            int x;
            int y;
            for (y = C.lp_lock.Bounds.Top; y <= C.lp_lock.Bounds.Bottom; y++)
                for (x = C.lp_lock.Bounds.Left; x <= C.lp_lock.Bounds.Right; x++)
                {
                    if (isExactPixel(ref C, x, y))
                    {
                    }
                    else
                        if (!__Global.IsNoDataSingle(C.lp_lock.Grid[y][x]))
                        {
                            C.lp_lock.Grid[y][x] = (float)(C.lp_lock.Grid[y][x] /
                                C.arr[y][x]);
                          __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.lp_lock.Grid[y][x]);
                        }
                        else
                            C.self.FEmptyCells.Add(LorlaRel.RTL.__Global.Point(x, y));
                }
        }
        /// <summary>
        /// Fills queued cells with the chosen formula under a new lock of the target extent.
        /// DefaultValue and Triangulation handle the whole queue in one call; Mean, IDW and
        /// NearestNeighbor walk the queue back and forth, filling each cell from data in a square
        /// window around it and dequeuing it, so newly filled cells feed their neighbours on later
        /// visits.
        /// </summary>
        internal void fillEmptyCells()
        {
            T_FillContext Context;
            int i;
            int step;
            int half;
            bool filled;
            Context = new T_FillContext();
            Context.self = this;
            // Returns before any lock is taken when nothing is queued.
            if (!collectEmptyCells())
                return;
            Context.lp_lock = FTarget.LockPixels(FTargetExtent, FTarget.CS, true);
            try
            {
                if (FDefaultValueFormula == DRAROVEL_PointCloudFormula.DefaultValue)
                    fillDefault(ref Context);
                else
                    if (FDefaultValueFormula == DRAROVEL_PointCloudFormula.Triangulation)
                    fillTriangulation(ref Context);
                else
                {
                    {
                        i = 0;
                        step = 1;
                        filled = false;
                        // Half the window, rounded by RoundS; the window covers rows and columns
                        // from center-half to center+half.
                        half = (int)LorlaRel.RTL.__Global.RoundS(FWindowSize / 
                            2.0);
                        // Runs until every queued cell is filled, unless a whole sweep fills
                        // nothing.
                        while (FEmptyCells.Count != 0)
                        {
                            // sum restarts for each cell: it is the neighbour count for Mean, the
                            // weight sum for IDW and the best distance so far for NearestNeighbor.
                            Context.sum = 0;
                            Context.x_null = FEmptyCells[i].X;
                            Context.y_null = FEmptyCells[i].Y;
                            for (Context.y = Context.y_null - half;
                                 Context.y <= Context.y_null + half;
                                 Context.y++)
                            {
                                for (Context.x = Context.x_null - half;
                                     Context.x <= Context.x_null + half;
                                     Context.x++)
                                {
                                    // Neighbours before column or row 0, past the lock's right or
                                    // bottom bound, or equal to the empty cell itself are skipped;
                                    // skipping the cell itself also keeps the IDW distance above
                                    // zero.
                                    if (((Context.x >= 0) && (Context.x <= Context.lp_lock.Bounds.Right)) &&
                                      ((Context.y >= 0) && (Context.y <= Context.lp_lock.Bounds.Bottom)) &&
                                      (!((Context.x == Context.x_null) && (Context.y == Context.y_null))))
                                    {
                                        Context.val = Context.lp_lock.Grid[Context.y][Context.x];
                                        switch (FDefaultValueFormula)
                                        {
                                            case DRAROVEL_PointCloudFormula.Mean:
                                                fillMean(ref Context);
                                                break;
                                            case DRAROVEL_PointCloudFormula.IDW:
                                                fillIdw(ref Context);
                                                break;
                                            case DRAROVEL_PointCloudFormula.NearestNeighbor:
                                                fillNearest(ref Context);
                                                break;
                                        }
                                    }
                                }
                            }
                            // Reaching the last entry reverses the walk, so the queue is swept
                            // forward and then backward.
                            if (i == (FEmptyCells.Count - 1))
                                step = -1;
                            // A cell that found no neighbour with data stays queued, and the walk
                            // moves on.
                            if ((__Global.IsNoDataSingle(Context.lp_lock.Grid[Context.y_null]
                                [Context.x_null])))
                                i += step;
                            else
                            {
                                // Mean and IDW built a sum in the cell and now divide it by the
                                // count or weight sum, e.g. neighbours 4 and 8 give 12 / 2 = 6;
                                // NearestNeighbor has already written its final value.
                                if ((FDefaultValueFormula == DRAROVEL_PointCloudFormula.Mean) || (FDefaultValueFormula ==
                                  DRAROVEL_PointCloudFormula.IDW))
                                    Context.lp_lock.Grid[Context.y_null][Context.x_null] =
                                     (float)(Context.lp_lock.Grid[Context.y_null]
                                       [Context.x_null] / Context.sum);
                              __Global.ExtendRange(ref FMinValue, ref FMaxValue, Context.lp_lock.Grid[Context.
                                y_null][Context.x_null]);
                                // Removal shifts later entries down, so a forward walk stays at i
                                // to reach the next entry while a backward walk steps down.
                                FEmptyCells.RemoveAt(i);
                                filled = true;
                                if (step == -1)
                                    i += step;
                            }
                            // At the list start the walk turns forward again. A round trip that
                            // filled no cell ends it, as no later one can fill a cell either.
                            if (i < 0)
                            {
                                if (!filled)
                                    break;
                                i = 0;
                                step = 1;
                                filled = false;
                            }
                        }
                    }
                }
            }
            finally
            {
                FTarget.UnlockPixels(ref Context.lp_lock);
                FTarget.MinHeight = FMinValue;
                FTarget.MaxHeight = FMaxValue;
            }
        }
        /// <summary>
        /// Writes the inherited DefaultValue into every queued cell and widens the range with it
        /// once; the queue itself is not cleared.
        /// </summary>
        internal static void fillDefault(
            ref T_FillContext C
        )
        {
            int i;
            for (i = 0; i <= C.self.FEmptyCells.Count - 1; i++)
            {
                C.x_null = C.self.FEmptyCells[i].X;
                C.y_null = C.self.FEmptyCells[i].Y;
                C.lp_lock.Grid[C.y_null][C.x_null] = C.self.DefaultValue;
            }
            __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.self.DefaultValue);
        }
        /// <summary>
        /// Builds a temporary XYZ multipoint layer from the 3x3 neighbours with data around every
        /// queued cell, each at its pixel's map position with Z from the cell, turns it into a
        /// Delaunay TIN, and sets each queued cell to the TIN altitude at its map position. A
        /// neighbour shared by several queued cells is added once per cell, and cells where
        /// PointAltitude gives no-data stay empty.
        /// </summary>
        internal static void fillTriangulation(
            ref T_FillContext C
        )
        {
            int idx;
            int i;
            C.pts_lv = new DRAROVEL_LayerVector();
            C.pts_lv.Name = "points_for_triangulation";
            C.pts_lv.CS = C.self.FTarget.CS;
            C.pts_lv.Extent = C.self.FTarget.Extent;
            C.pts_lv.Open();
            C.pts_lv.DefaultDimension = DRAROVEL_DimensionType.XYZ;
            C.shp = C.pts_lv.CreateShape(DRAROVEL_ShapeType.MultiPoint);
            C.shp.Lock(DRAROVEL_Lock.Extent);
            C.shp.AddPart();
            TList<System.Drawing.Point> 
                rtl_var
                = C.self.FEmptyCells;
            if (rtl_var != null)
                foreach (System.Drawing.Point pix in rtl_var)
                {
                    for (idx = pix.Y - 1; idx <= pix.Y + 1; idx++)
                    {
                        for (i = pix.X - 1; i <= pix.X + 1; i++)
                        {
                            if (((i < 0) || (i > C.lp_lock.Bounds.Right)) || ((idx < 0) || (idx > C.lp_lock.Bounds.Bottom)) || ((i == pix.X) && (idx == pix.Y)))
                            {
                            }
                            else
                                if (!__Global.IsNoDataSingle(C.lp_lock.Grid[idx][i]))
                            {
                                C.p3d = __Global.GisPoint3DFrom2D(C.lp_lock.
                                  RasterToMap(LorlaRel.RTL.__Global.Point(i, idx), C.self.FTarget.CS));
                                C.p3d.Z = C.lp_lock.Grid[idx][i];
                                C.shp.AddPoint3D(C.p3d);
                            }
                        }
                    }
                }
            C.shp.Unlock();
            C.delaunay = new DRAROVEL_LayerDelaunay();
            try
            {
                C.delaunay.Name = "delaunay_TIN";
                C.delaunay.CS = C.self.FTarget.CS;
                C.delaunay.ImportLayer(C.pts_lv, C.pts_lv.Extent, DRAROVEL_ShapeType.
                  MultiPoint, "", true);
                rtl_var = C.self.FEmptyCells;
                if (rtl_var != null)
                    foreach (System.Drawing.Point pix in rtl_var)
                    {
                        C.val = C.delaunay.PointAltitude(C.lp_lock.RasterToMap(LorlaRel.RTL.__Global.
                          Point(pix.X, pix.Y), C.self.FTarget.CS));
                        if (!__Global.IsNoDataSingle(C.val))
                        {
                            C.lp_lock.Grid[pix.Y][pix.X] = C.val;
                          __Global.ExtendRange(ref C.self.FMinValue, ref C.self.FMaxValue, C.val);
                        }
                    }
            }
            finally
            {
                // The TIN is freed whether the import and lookups succeed or throw.
                object obj = C.delaunay;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                C.delaunay = obj as DRAROVEL_LayerDelaunay;
            }
        }
        /// <summary>
        /// Counts a neighbour that has data and adds its value into the empty cell, where the first
        /// contribution replaces the no-data marker; the caller later divides by the count.
        /// </summary>
        internal static void fillMean(
            ref T_FillContext C
        )
        {
            if (!__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
            {
                C.sum = C.sum + 1;
                if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y_null][C.x_null]))
                    C.lp_lock.Grid[C.y_null][C.x_null] = C.val;
                else
                    C.lp_lock.Grid[C.y_null][C.x_null] = C.lp_lock.Grid[C.y_null][C.x_null] +
   C.val;
            }
        }
        /// <summary>
        /// Distance is measured in pixel units between column/row positions, e.g. about 1.414 for a
        /// diagonal neighbour. The cell takes the value of the closest neighbour with data, sum
        /// holds that distance, and on equal distances the neighbour visited earlier in row-major
        /// window order stays.
        /// </summary>
        internal static void fillNearest(
            ref T_FillContext C
        )
        {
            C.dist = __Global.GisPoint2Point(__Global.GisPoint(C.x_null, C.y_null),
                __Global.GisPoint(C.x, C.y));
            if (!__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
            {
                if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y_null][C.x_null]))
                {
                    C.sum = C.dist;
                    C.lp_lock.Grid[C.y_null][C.x_null] = C.val;
                }
                else
                    if (C.sum > C.dist)
                {
                    C.sum = C.dist;
                    C.lp_lock.Grid[C.y_null][C.x_null] = C.val;
                }
            }
        }
        /// <summary>
        /// Weights neighbours by 1/d^Exponent in pixel units, e.g. exponent 2 gives 1 for a side
        /// neighbour and 0.5 for a diagonal one; only neighbours with data add to the weighted sum
        /// in the cell and to sum, which the caller divides by.
        /// </summary>
        internal static void fillIdw(
            ref T_FillContext C
        )
        {
            C.dist = __Global.GisPoint2Point(__Global.GisPoint(C.x_null, C.y_null),
                __Global.GisPoint(C.x, C.y));
            C.idw_wght = 1.0 / Math.Pow(C.dist, C.self.FExponent);
            if (!__Global.IsNoDataSingle(C.lp_lock.Grid[C.y][C.x]))
            {
                C.sum = C.sum + C.idw_wght;
                if (__Global.IsNoDataSingle(C.lp_lock.Grid[C.y_null][C.x_null]))
                    C.lp_lock.Grid[C.y_null][C.x_null] = (float)(C.val * C.idw_wght);
                else
                    C.lp_lock.Grid[C.y_null][C.x_null] =
                    (float)(C.lp_lock.Grid[C.y_null][C.x_null] + C.val * C.idw_wght);
            }
        }
        /// <summary>
        /// Mean, Range and IDW already queued their empty cells in the finish pass, so only the
        /// other modes scan the locked extent row by row here. Returns whether any cell is queued.
        /// </summary>
        internal bool collectEmptyCells()
        {
            int x;
            int y;
            // The generation extent is locked here, the same extent the fill locks.
            DRAROVEL_LayerPixelLock rtl_using1 = FTarget.LockPixels(FTargetExtent, FTarget.CS, true);
            try

            {
                if (!((FAssignment == DRAROVEL_PointCloudAssignment.Mean) || (FAssignment ==
                  DRAROVEL_PointCloudAssignment.Range) || (FAssignment == DRAROVEL_PointCloudAssignment.IDW)))
                {
                    for (y = rtl_using1.Bounds.Top; y <= rtl_using1.Bounds.Bottom; y++)
                        for (x = rtl_using1.Bounds.Left; x <= rtl_using1.Bounds.Right; x++)
                        {
                            if (__Global.IsNoDataSingle(rtl_using1.Grid[y][x]))
                            {
                                FEmptyCells.Add(LorlaRel.RTL.__Global.Point(x, y));
                            }
                        }
                }
            }
            finally
            {
                FTarget.UnlockPixels(ref rtl_using1);
            }

            return !(FEmptyCells.Count == 0);
        }

        /// <summary>
        /// Frees the empty-cell list before the base teardown.
        /// </summary>
        protected internal override void doDestroy()
        {
            object obj = FEmptyCells;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FEmptyCells = obj as TList<System.Drawing.Point>;
            base.doDestroy();
        }

        /// <summary>
        /// Per-run state passed by ref to the static assign and finish helpers, so their changes
        /// persist from point to point; self gives them the component's fields, and the meaning of
        /// arr depends on the mode.
        /// </summary>
        internal struct T_InterpolateContext
        {
            public DRAROVEL_PointCloudToGrid self;
            public DRAROVEL_Point3D p3d;
            public DRAROVEL_Shape shp;
            public TList<System.Drawing.Point> idw_exacts;
            public DRAROVEL_LayerPixelLock lp_lock;
            public int y;
            public int x;
            public float val;
            public double[][] arr;
            public double dist;
            public double idw_wght;
        }

        /// <summary>
        /// Per-fill state for the fill helpers: x_null/y_null is the cell being filled, x/y the
        /// current neighbour, and val that neighbour's grid value.
        /// </summary>
        internal struct T_FillContext
        {
            public DRAROVEL_PointCloudToGrid self;
            public int x_null;
            public int y_null;
            public DRAROVEL_LayerPixelLock lp_lock;
            public DRAROVEL_LayerVector pts_lv;
            public DRAROVEL_Shape shp;
            public DRAROVEL_Point3D p3d;
            public DRAROVEL_LayerDelaunay delaunay;
            public float val;
            public int y;
            public int x;
            public double sum;
            public double dist;
            public double idw_wght;
        }

    }
}

//==================================== END =====================================
