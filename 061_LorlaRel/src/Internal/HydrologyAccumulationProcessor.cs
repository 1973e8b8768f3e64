/*
 * Computes flow accumulation and Shreve and Strahler stream orders from a grid of single-direction
 * codes. CountInflows first counts, for every cell, how many neighbours step into it through
 * MoveDownstream. AccumulateDownstream then starts a walk at each cell whose count is zero,
 * follows the flow path, and hands every visited cell to the Accumulate method chosen by the mode.
 * The inflow counts are used up as walks arrive at junctions, and only the last arriving branch
 * carries on downstream, so a cell's total is complete before it is passed on. The public entry
 * points zero the output first, because every Accumulate method adds to the stored value.
 */
namespace Internal {
  using System;
  using System.Linq;
  using LorlaRel.RTL;

  using LorlaRel.RENNORIX;

  internal class HydrologyAccumulationProcessor : HydrologyProcessor {
    internal static readonly int AccumulationFlags;
    /// <summary>
    /// Returns a rows-by-columns array of inflow counts. With a non-null accumulationGrid and a
    /// positive threshold, a cell whose accumulation is below threshold is set to -99999, adds
    /// nothing downstream and is never counted into; this overwrites any count it got from cells
    /// earlier in the scan. When PushEvent reports true the partly filled array is returned as it
    /// stands.
    /// </summary>
    internal int[][] CountInflows(HydrologyGrid directionGrid, HydrologyGrid accumulationGrid = null, int threshold = 0, PVT mode = (PVT)0)
    {
      int[][] result = default (int[][]);
      HydrologyAccumulationProcessor self = this;
      int direction, col, row, nextCol, nextRow;
      bool useThreshold, checkOpposite;
      int rows = directionGrid.Height;
      int cols = directionGrid.Width;
      var index = 0;
      var existing = 0;
      existing = 0;
      // result is still null here, so existing stays 0 and every row is allocated fresh, filled
      // with zeros.
      if (result != null) {
        existing = result.Length;
      }
      if (existing <= 0 ? false : !(result[0].Length == cols)) {
        existing = 0;
      }
      Array.Resize(ref result, rows);
      {
        int stop = rows - 1;
        index = existing;
        if (index <= stop)
          do {
            Array.Resize(ref result[index], cols);
          }
          while (index++ != stop);
      }
      useThreshold = accumulationGrid != null && threshold > 0;
      // True only for modes 1 and 2: 1 << mode is 2 or 4, both inside the mask 6, while mode 0
      // gives 1.
      checkOpposite = !((1 << (int)mode & 6) == 0);
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_ACC_NIDP), directionGrid.Height);
      try {
        rows = directionGrid.Height - 1;
        row = 0;
        if (row <= rows) {
          do {
            if (busyManager.PushEvent()) {
              return result;
            }
            cols = directionGrid.Width - 1;
            col = 0;
            if (col <= cols) {
              do {
                if (directionGrid.IsNoData(row, col)) {
                  continue;
                }
                if (useThreshold && accumulationGrid.GetInt(row, col) < threshold) {
                  result[row][col] = -99999;
                  continue;
                }
                nextRow = row;
                nextCol = col;
                direction = directionGrid.GetInt(row, col);
                // A failed move or a -99999 target adds nothing, so cells that drain off the grid
                // or into excluded cells do not affect any count.
                if (self.MoveDownstream(ref nextRow, ref nextCol, direction, directionGrid, checkOpposite) ? !(result[nextRow][nextCol] == -99999) : false) {
                  ++result[nextRow][nextCol];
                }
              }
              while (col++ != cols);
            }
          }
          while (row++ != rows);
        }
      }
      finally {
        busyManager.EndEvent();
      }
      return result;
    }

    /// <summary>
    /// Moves row and col one step for a single code: 1 adds a column, 4 adds a row, 16 subtracts a
    /// column, 64 subtracts a row, and 2, 8, 32 and 128 combine these diagonally. Any other code,
    /// including 0 or a sum of codes, returns false with row and col unchanged. For the listed
    /// codes row and col are already moved when a later test fails, so callers must not use them
    /// after false.
    /// </summary>
    internal bool MoveDownstream(ref int row, ref int col, int direction, HydrologyGrid grid, bool checkOpposite = false)
    {
      var value = 0; var result = false; int code = direction;
      switch (code)
      {
        case 1:
          col = col + 1;
          break;

        case 2:
          col = col + 1;
          row = row + 1;
          break;

        case 4:
          row = row + 1;
          break;

        case 8:
          col = col - 1;
          row = row + 1;
          break;

        case 16:
          col = col - 1;
          break;

        case 32:
          col = col - 1;
          row = row - 1;
          break;

        case 64:
          row = row - 1;
          break;

        case 128:
          col = col + 1;
          row = row - 1;
          break;

        default:
          return result;
      }
      if (!grid.IsInside(row, col)) {
        return result;
      }
      if (grid.IsNoData(row, col, ref value)) {
        return result;
      }
      // With checkOpposite, a step into a cell whose own code equals HydrologyUtils.InverseCode of
      // this direction is refused.
      if (checkOpposite ? value == HydrologyUtils.InverseCode(direction) : false) {
        return result;
      }
      result = true;
      return result;
    }

    /// <summary>
    /// The row-major scan starts walks only at cells whose count is zero; other cells are reached
    /// by walks from upstream. inflows is changed in place and cannot be reused afterwards. In
    /// modes 1 and 2, -99999 cells become no-data, and a walk that reaches one stops there.
    /// </summary>
    internal void AccumulateDownstream(HydrologyGrid directionGrid, HydrologyGrid outGrid, int[][] inflows, PVT mode, bool checkOpposite)
    {
      HydrologyAccumulationProcessor self = this;
      AccumulationState state;
      int direction, col, row;
      AccumulationState empty = new AccumulationState();
      state = empty;
      state._outLockEx = outGrid;
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_DOWNSTREAM), directionGrid.Height);
      try {
        {
          int lastRow = directionGrid.Height - 1;
          row = 0;
          if (row <= lastRow) {
            do {
              if (busyManager.PushEvent()) {
                return;
              }
              {
                int lastCol = directionGrid.Width - 1;
                col = 0;
                if (col <= lastCol) {
                  do {
                    if (directionGrid.IsNoData(row, col)) {
                      state._outLockEx.SetNoData(row, col);
                    }
                    else {
                      state.nidp = inflows[row][col];
                      if ((1 << (int)mode & 6) == 0 ? false : state.nidp == -99999) {
                        state._outLockEx.SetNoData(row, col);
                      }
                      else {
                        if (state.nidp != 0) {
                          continue;
                        }
                        state.rn = row;
                        state.cn = col;
                        // Mode 0 carries 0 from a source, so each cell ends with the number of
                        // cells upstream of it; modes 1 and 2 carry 1, the value of a source
                        // stream.
                        if (mode ==  (PVT)0) {
                          state.acc_cells_count = 0;
                        }
                        else {
                          state.acc_cells_count = 1;
                        }
                        do {
                          state.nidp = inflows[state.rn][state.cn];
                          if ((1 << (int)mode & 6) == 0 ? false : state.nidp == -99999) {
                            state._outLockEx.SetNoData(state.rn, state.cn);
                            break;
                          }
                          PVT kind = mode; switch ((int)kind){ case 0:{ AccumulateCount(ref state); break; } case 1:{ AccumulateMagnitude(ref state); break; } case 2:{ AccumulateOrder(ref state); break; }}
                          // A junction still awaiting branches has its count lowered and ends this
                          // walk; the last branch finds a count below 2 and carries the combined
                          // value on. In modes 1 and 2 a count dropping to 1 is stored as -1,
                          // which AccumulateMagnitude and AccumulateOrder read as the final
                          // arrival. Example: 3 inflows go 3 to 2, then 2 to -1, and the third
                          // walk passes through.
                          if (state.nidp >= 2) {
                            state.nidp = state.nidp - 1;
                            inflows[state.rn][state.cn] = state.nidp;
                            if ((1 << (int)mode & 6) == 0 ? false : state.nidp == 1) {
                              inflows[state.rn][state.cn] = -1;
                            }
                            break;
                          }
                          direction = directionGrid.GetInt(state.rn, state.cn);
                        }
                        while (self.MoveDownstream(ref state.rn, ref state.cn, direction, directionGrid, checkOpposite));
                      }
                    }
                  }
                  while (col++ != lastCol);
                }
              }
            }
            while (row++ != lastRow);
          }
        }
      }
      finally {
        busyManager.EndEvent();
      }
    }

    public HydrologyAccumulationProcessor(LorlaRel.RENNORIX.DRAROVEL_BusyEventManager busyEventManager)
    : base (busyEventManager)
    {
    }

    public void FlowAccumulation(HydrologyGrid directionGrid, HydrologyGrid outGrid)
    {
      HydrologyAccumulationProcessor self = this;
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_ACCUMULATION), 2);
      try {
        int[][] inflows = self.CountInflows(directionGrid);
        // CountInflows can hand back a partial array after a cancel, so Aborted is checked before
        // accumulating.
        if (busyManager.Aborted) {
          return;
        }
        // Required because AccumulateCount adds to whatever the output already holds.
        outGrid.Fill(0);
        self.AccumulateDownstream(directionGrid, outGrid, inflows, 0, false);
      }
      finally {
        busyManager.EndEvent();
      }
    }

    public void StreamOrderShreve(HydrologyGrid directionGrid, HydrologyGrid accumulationGrid, HydrologyGrid outGrid, int threshold)
    {
      HydrologyAccumulationProcessor self = this;
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_ACCUMULATION), 2);
      try {
        // Mode 1 with checkOpposite: a source gets 1 and a junction the sum of its branches; cells
        // below threshold end as no-data.
        int[][] inflows = self.CountInflows(directionGrid, accumulationGrid, threshold, (PVT)1);
        if (busyManager.Aborted) {
          return;
        }
        outGrid.Fill(0);
        self.AccumulateDownstream(directionGrid, outGrid, inflows, (PVT)1, true);
      }
      finally {
        busyManager.EndEvent();
      }
    }

    public void StreamOrderStrahler(HydrologyGrid directionGrid, HydrologyGrid accumulationGrid, HydrologyGrid outGrid, int threshold)
    {
      HydrologyAccumulationProcessor self = this;
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_ACCUMULATION), 2);
      try {
        // Mode 2: as StreamOrderShreve, but junctions follow the tie rule in AccumulateOrder.
        int[][] inflows = self.CountInflows(directionGrid, accumulationGrid, threshold, (PVT)2);
        if (busyManager.Aborted) {
          return;
        }
        outGrid.Fill(0);
        self.AccumulateDownstream(directionGrid, outGrid, inflows, (PVT)2, true);
      }
      finally {
        busyManager.EndEvent();
      }
    }

    /// <summary>
    /// 6 has bits 1 and 2 set, the same mask the (1 &lt;&lt; mode &amp; 6) tests use to pick out
    /// modes 1 and 2.
    /// </summary>
    static HydrologyAccumulationProcessor()
    {
      AccumulationFlags = 6;
    }

    /// <summary>
    /// Adds the carried count to the cell, then carries the new total plus one, the cell itself.
    /// Example: source A stores 0 and carries 1; B stores 1 and carries 2; at junction C, B's walk
    /// stores 2, a second source D adds 1 for 3, and C carries 4.
    /// </summary>
    internal static void AccumulateCount(ref AccumulationState state)
    {
      state.current_acc = state._outLockEx.GetInt(state.rn, state.cn);
      state.current_acc = state.current_acc + state.acc_cells_count;
      state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      state.acc_cells_count = state.current_acc + 1;
    }

    /// <summary>
    /// Adds the carried magnitude; the carried value changes only on nidp -1, the last branch at a
    /// junction, where it becomes the summed total. Example: two magnitude-1 branches leave 1, then
    /// 2, and 2 is carried on.
    /// </summary>
    internal static void AccumulateMagnitude(ref AccumulationState state)
    {
      state.current_acc = state._outLockEx.GetInt(state.rn, state.cn);
      state.current_acc = state.current_acc + state.acc_cells_count;
      state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      if (state.nidp == -1) {
        state.acc_cells_count = state.current_acc;
      }
    }

    /// <summary>
    /// Source and single-inflow cells (nidp 0 or 1) add the carried order to the zero stored there.
    /// At a junction, an arrival equal to a positive stored order raises it by one and stores it
    /// negative as a mark; an arrival equal to a marked order keeps it; any other keeps the
    /// maximum. The last arrival clears the mark and carries the result.
    /// </summary>
    internal static void AccumulateOrder(ref AccumulationState state)
    {
      state.current_acc = state._outLockEx.GetInt(state.rn, state.cn);
      if (state.current_acc >= 0) {
        state.order_factor = 1;
      }
      else {
        state.order_factor = -1;
        state.current_acc = LorlaRel.RTL.__Global.Abs(state.current_acc);
      }
      // Example with three order-1 branches: the first stores max(0, 1) = 1, the second ties and
      // stores -2, the third compares 2 with 1, keeps 2 and, being last, writes and carries 2.
      if (state.nidp < 2 ? state.nidp == -1 : true) {
        if (state.current_acc == state.acc_cells_count) {
          if (state.order_factor > 0) {
            state.current_acc = state.current_acc + 1;
            state.order_factor = -1;
          }
          else {
            state.current_acc = state.acc_cells_count;
            state.order_factor = 1;
          }
        }
        else {
          state.current_acc = LorlaRel.RTL.__Global.Max(state.current_acc, state.acc_cells_count);
        }
        if (state.nidp == -1) {
          state.order_factor = 1;
          state.acc_cells_count = state.current_acc;
        }
        state.current_acc = state.order_factor * state.current_acc;
      }
      else {
        state.current_acc = state.current_acc + state.acc_cells_count;
      }
      state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      if (state.current_acc < 0) {
        state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      }
    }
    internal struct AccumulationState {
      public int current_acc;
      public HydrologyGrid _outLockEx;
      public int rn;
      public int cn;
      public int acc_cells_count;
      public int nidp;
      public int order_factor;
    }

  }
}
