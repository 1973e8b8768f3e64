/*
 * Computes slope on the CPU for every interior cell of the locked source grid from its 3×3
 * neighbourhood with 1-2-1 weights, writing into the destination lock at the same indices. Border
 * rows, columns and corners lack a full neighbourhood and are set to the output no-data value. A
 * SlopeMapState struct carries the call's inputs into the static per-cell routine, which also
 * updates the owner's running minimum and maximum. Progress is pushed once per cell, and the walk
 * stops early when PushEvent returns true.
 */
namespace Internal
{
    using System;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using static LorlaRel.RTL.__Global;

    internal class SlopeMapGeneratorCpu : SlopeMapGenerator
    {
        /// <summary>
        /// Groups the call's inputs with a reused eight-slot window so that slopemap_compute, which
        /// is static, can work per cell and reach minValue and maxValue through owner.
        /// </summary>
        internal struct SlopeMapState
        {
            public double src_val;
            public DRAROVEL_LayerPixelLock _srcLock;
            public float _srcNoData;
            public double[] window;
            public double _pxSizeX;
            public double _pxSizeY;
            public bool _useDegree;
            public DRAROVEL_LayerPixelLock _dstLock;
            public SlopeMapGeneratorCpu owner;
        }

        internal override float[] buildSlopeMap(
           DRAROVEL_LayerPixelLock _srcLock,
           DRAROVEL_LayerPixelLock _dstLock,
           Single _srcNoData,
           Single _dstNoData,
           double _pxSizeY,
           double _pxSizeX,
           Boolean _useDegree
        )
        {
            float[] result = null;

            int rows;
            int cols;
            int allCells;

            SlopeMapState state = new SlopeMapState();
            state._srcLock = _srcLock;
            state._srcNoData = _srcNoData;
            state._pxSizeX = _pxSizeX;
            state._pxSizeY = _pxSizeY;
            state._useDegree = _useDegree;
            state._dstLock = _dstLock;
            state.owner = this;

            Array.Resize(ref result, 2);

            // Counting Height+1 by Width+1 matches loops that run inclusively to Bottom and Right.
            // The progress steps are (rows-2)(cols-2) interior cells, 2(cols-2) plus 2(rows-2)
            // edge cells and 4 corners, which sum to rows·cols.
            rows = _srcLock.Bounds.Height + 1;
            cols = _srcLock.Bounds.Width + 1;

            allCells = rows * cols;

            busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_EXPORT), allCells);
            try
            {
                // One slot per neighbour, allocated once and overwritten for each cell.
                Array.Resize(ref state.window, 8);
                // Starting one cell in from each edge keeps every ±1 neighbour inside the lock.
                for (int i = _srcLock.Bounds.Top + 1; i <= _srcLock.Bounds.Bottom - 1; i++)
                {
                    for (int j = _srcLock.Bounds.Left + 1; j <= _srcLock.Bounds.Right - 1; j++)
                    {
                        slopemap_compute(ref state, j, i);

                        // When PushEvent returns true the method returns at once; cells not yet
                        // visited keep their previous contents, and finally still records min and
                        // max.
                        if (busyManager.PushEvent())
                            return result;
                    }
                }

                //########################################
                //############### BOUNDS #################
                //########################################
                for (int j = _srcLock.Bounds.Left + 1; j <= _srcLock.Bounds.Right - 1; j++)
                {
                    // Edge cells have no full 3×3 neighbourhood, so they get the output no-data
                    // value instead of a slope.
                    _dstLock.Grid[_srcLock.Bounds.Top][j] = _dstNoData;
                    if ( busyManager.PushEvent() )
                      return result;
                }

                for (int j = _srcLock.Bounds.Left + 1; j <= _srcLock.Bounds.Right - 1; j++)
                {
                    _dstLock.Grid[_srcLock.Bounds.Bottom][j] = _dstNoData;
                    if ( busyManager.PushEvent() )
                      return result;
                }

                for (int i = _srcLock.Bounds.Top + 1; i <= _srcLock.Bounds.Bottom - 1; i++)
                {
                    _dstLock.Grid[i][_srcLock.Bounds.Left] = _dstNoData;
                    if ( busyManager.PushEvent() )
                      return result;
                }

                for (int i = _srcLock.Bounds.Top + 1; i <= _srcLock.Bounds.Bottom - 1; i++)
                {
                    _dstLock.Grid[i][_srcLock.Bounds.Right] = _dstNoData;
                    if ( busyManager.PushEvent() )
                      return result;
                }

                // The four corners are set last, and the PushEvent results here are not checked.
                _dstLock.Grid[_srcLock.Bounds.Top][_srcLock.Bounds.Left] = _dstNoData;
                busyManager.PushEvent();

                _dstLock.Grid[_srcLock.Bounds.Top][_srcLock.Bounds.Right] = _dstNoData;
                busyManager.PushEvent();

                _dstLock.Grid[_srcLock.Bounds.Bottom][_srcLock.Bounds.Left] = _dstNoData;
                busyManager.PushEvent();

                _dstLock.Grid[_srcLock.Bounds.Bottom][_srcLock.Bounds.Right] = _dstNoData;
                busyManager.PushEvent();
                //########################################
                //########### END OF BOUNDS ##############
                //########################################
            }
            finally
            {
                // Runs on early returns as well, so an early return still yields the min and max
                // gathered so far.
                busyManager.EndEvent();
                result[0] = minValue;
                result[1] = maxValue;
            }
            return result;
        } // buildSlopeMap

        internal static void slopemap_compute(
            ref SlopeMapState state,
            int _x,
            int _y
        )
        {
            // A no-data centre cell is skipped, which leaves its destination cell unwritten and
            // out of min and max.
            state.src_val = state._srcLock.Grid[_y][_x];
            if (SameValue(state.src_val, state._srcNoData))
                return;

            double a;
            double b;
            double result;

            int idx;

            const int wcnt = 8;

            idx = 0;
            // Prefilling with the centre value makes a no-data neighbour count as level with the
            // centre.
            for (int j = 0; j < wcnt; j++)
                state.window[j] = state.src_val;

            idx = 0;
            // Slots fill row by row and skip the centre: 0, 1, 2 for the row above from left to
            // right, 3 left, 4 right, and 5, 6, 7 for the row below.
            for (int r = -1; r <= 1; r++)
            {
                for (int k = -1; k <= 1; k++)
                {
                    if ( ( r == 0 ) && ( k == 0 ))
                        continue;

                    state.src_val = state._srcLock.Grid[_y + r][_x + k];
                    if (!SameValue(state.src_val, state._srcNoData))
                        state.window[idx] = state.src_val;
                    idx++;
                }
            }

            // a is the weighted right column minus the left column over 8 cell widths, and b is
            // the weighted next row minus the previous row over 8 cell heights. For a plane rising
            // 1 per cell to the right with cell width 1, a = (4(c+1) − 4(c−1))/8 = 1 and b = 0, so
            // the slope is ArcTan(1) = 45°.
            a = (state.window[2] + 2 * state.window[4] + state.window[7] - (state.window[0] + 2 * state.window[3] + state.window[5])) / (8 * state._pxSizeX);
            b = (state.window[5] + 2 * state.window[6] + state.window[7] - (state.window[0] + 2 * state.window[1] + state.window[2])) / (8 * state._pxSizeY);
            // The slope angle in radians comes from the magnitude of the gradient.
            result = ArcTan(Sqrt(a * a + b * b));

            // The degree value is computed first and is replaced just below when percent is
            // requested.
            result = RadToDeg(result);
            // Percent is rise over run times 100, so 45° gives 100.
            if (!state._useDegree)
                result = 100 * Sqrt(a * a + b * b);

            // Written at the same indices as the source cell, which relies on both locks sharing
            // bounds.
            state._dstLock.Grid[_y][_x] = (float)result;

            // The running bounds live on the owner because this method is static, and they are
            // narrowed to float.
            state.owner.minValue = (float)Min(result, state.owner.minValue);
            state.owner.maxValue = (float)Max(result, state.owner.maxValue);
        }

    } // SlopeMapGeneratorCpu

} // namespace
