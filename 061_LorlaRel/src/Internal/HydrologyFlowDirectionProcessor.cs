/*
 * Builds a grid from a DEM tile by tile, judging each cell by the steepest of its eight
 * neighbours. In direction mode (FlowToolMode 0) the output holds direction codes, border cells
 * default to flowing outward, and flat cells can be handed to HydrologyFlats. Otherwise only sinks
 * get values: interior cells whose neighbours are all higher get consecutive ids, and flat cells
 * keep their summed tied codes until ResolveUndefined gives each enclosed group one new id or
 * clears it to no-data. CalculateFlowDirection drives each tile through ProcessBorders,
 * ComputeCellDirection on the interior, then the pass over queued cells. sinkId is threaded by ref
 * through every step, so ids stay unique across the tiles of one run.
 */
namespace Internal {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Drawing;
  using LorlaRel.RTL;

  using LorlaRel.RENNORIX;

  internal class HydrologyFlowDirectionProcessor : HydrologyProcessor {
    public const bool DetectSinks = false;
    /// <summary>
    /// Tile size passed to the tiler, and also the recursion depth cap in CollectSinkCells.
    /// </summary>
    public const int TileSize = 4096;
    /// <summary>
    /// Set from the resolve argument of CalculateFlowDirection; in direction mode it makes
    /// ComputeCellDirection queue flat cells and the tile loop call ResolveFlats.
    /// </summary>
    private bool resolveFlats;
    /// <summary>
    /// True for FlowToolMode 0; selects writing direction codes rather than sink ids.
    /// </summary>
    private bool directionMode;
    /// <summary>
    /// Hands the whole tile to HydrologyFlats with this processor's busy manager; the queue itself
    /// is not passed, only whether it is empty decides if this runs.
    /// </summary>
    public void ResolveFlats(HydrologyGrid demGrid, HydrologyGrid outGrid)
    {
      HydrologyFlats flatResolver = new HydrologyFlats();
      try {
        flatResolver.FBusyManager = busyManager;
        flatResolver.processFlats(demGrid, outGrid, null);
      }
      finally {
        object obj = flatResolver;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        flatResolver = (HydrologyFlats)obj;
      }
    }

    /// <summary>
    /// Gives each queued cell a direction from neighbour values in values, where -99999 means not
    /// yet known. An equal-elevation neighbour (within 1e-7) wins at once with value 0; otherwise
    /// the highest known value wins, and on a tie the first found is kept. A neighbour whose code
    /// is the inverse of the cell's current direction is skipped. A cell with no candidate is
    /// requeued; a resolved one stores its direction and value, which later cells can then use.
    /// </summary>
    public void ProcessQueuedCells(HydrologyGrid demGrid, HydrologyGrid outGrid, TQueue<Point> cells, float[][] values)
    {
      Point cell;
      int col, row, neighborCol, neighborRow, index, cellDirection, candidateCount, direction;
      float elevation, neighborElevation, neighborValue;
      double bestValue;
      var noData = -99999.0f;
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_PROCESSING_CELLS), cells.Count);
      try {
        while (cells.Count > 0) {
          cell = cells.Dequeue();
          col = cell.X;
          row = cell.Y;
          bestValue = -1.7e+308;
          candidateCount = 0;
          direction = 0;
          elevation = demGrid[row, col];
          {
            index = 0; var stop = (7);
            if (index <= stop)
              do {
                neighborCol = col + LorlaRel.RENNORIX.__Global.ySB[index];
                neighborRow = row + LorlaRel.RENNORIX.__Global.ISi[index];
                cellDirection = LorlaRel.RTL.__Global.RoundS(outGrid[row, col]);
                if (HydrologyUtils.NeighbourCode(index) == HydrologyUtils.InverseCode(cellDirection)) {
                  continue;
                }
                neighborElevation = demGrid[neighborRow, neighborCol];
                if (LorlaRel.RENNORIX.__Global.GisIsSameValue(neighborElevation, elevation, 1.0000000116860974e-07)) {
                  candidateCount = 1;
                  bestValue = 0;
                  direction = HydrologyUtils.NeighbourCode(index);
                  break;
                }
                neighborValue = values[neighborRow][neighborCol];
                if (LorlaRel.RENNORIX.__Global.GisIsSameValue(neighborValue, noData, 1.0000000116860974e-07)) {
                  continue;
                }
                if (LorlaRel.RENNORIX.__Global.GisIsSameValue(neighborValue, bestValue, 1e-12)) {
                }
                else
                  if (neighborValue > bestValue) {
                    bestValue = neighborValue;
                    candidateCount = 0;
                    direction = HydrologyUtils.NeighbourCode(index);
                  }
                  else {
                    continue;
                  }
                ++candidateCount;
              }
              while (index++ != stop);
          }
          if (candidateCount == 0) {
            cells.Enqueue(cell);
            if (busyManager.PushEvent()) {
              return;
            }
          }
          else {
            outGrid.SetInt(row, col, direction);
            values[row][col] = (float)bestValue;
            if (busyManager.PushEvent()) {
              return;
            }
          }
        }
      }
      finally {
        busyManager.EndEvent();
      }
    }

    /// <summary>
    /// Depth-first walk over the cells whose direction bits point into this cell, collecting them
    /// in post-order. Once depth reaches TileSize the cell is put into pending instead of recursing,
    /// which keeps the stack bounded; the caller resumes from there. Returns false if a no-data
    /// cell is reached.
    /// </summary>
    public bool CollectSinkCells(HydrologyGrid grid, TDictionary<ulong, int> pending, TList<Point> cells, TDictionary<ulong, int> visited, int row, int col, ref int depth)
    {
      HydrologyFlowDirectionProcessor self = this;
      int neighborCol, neighborRow, index;
      int[] flags;
      int dirIndex;
      ulong key;
      var value = 0;
      var result = true;
      key = HydrologyUtils.CellKey(row, col);
      // An already visited cell returns true without being listed again, so branches that meet are
      // collected once.
      if (visited.ContainsKey(key)) {
        return result;
      }
      if (depth >= TileSize) {
        pending.AddOrSetValue(key, 1);
        return result;
      }
      visited.Add(key, 1);
      depth = depth + 1;
      if (grid.IsNoData(row, col, ref value)) {
        result = false;
        depth = depth - 1;
        return result;
      }
      // The cell's value is read as a packed set of direction codes, and each one is followed
      // upstream.
      flags = self.SplitDirections(value);
      if (flags != null) {
        for (index = 0; index < flags.Length; index += 1) {
          dirIndex = HydrologyUtils.NeighbourIndex(flags[index]);
          if (dirIndex < 0) {
            return result;
          }
          neighborCol = col + LorlaRel.RENNORIX.__Global.ySB[dirIndex];
          neighborRow = row + LorlaRel.RENNORIX.__Global.ISi[dirIndex];
          result = self.CollectSinkCells(grid, pending, cells, visited, neighborRow, neighborCol, ref depth);
          if (!result) {
            depth = depth - 1;
            return result;
          }
        }
      }
      // A cell parked in pending at the depth cap but completed here through another path needs no
      // resumed walk.
      pending.Remove(key);
      cells.Add(LorlaRel.RTL.__Global.Point(col, row));
      depth = depth - 1;
      return result;
    }

    /// <summary>
    /// Splits a value into the codes 128 down to 1 whose bits it holds, highest first; 0 gives an
    /// empty array. Example: 5 has quotient 0 down to bit 8, then 1 at bit 4 (add 4, rest 1), 0 at
    /// bit 2, and 1 at bit 1 (add 1, rest 0), giving [4, 1]. The loop ends by bit 1 at the latest,
    /// since any remainder modulo 1 is 0; a quotient above 1 is not added.
    /// </summary>
    public int[] SplitDirections(int value)
    {
      TList<int> list = new TList<int>();
      int bit, quotient, rest, count;
      int[] result = default (int[]);
      try {
        rest = value;
        bit = 128;
        while (rest != 0) {
          quotient = rest / bit;
          if (quotient == 1) {
            list.Add(bit);
          }
          rest = (rest - bit * quotient) % bit;
          bit = bit / 2;
        }
        count = list.Count;
        Array.Resize(ref result, count);
        result = list.ToArray();
      }
      finally {
        object obj = list;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        list = (TList<int>)obj;
      }
      return result;
    }

    /// <summary>
    /// Groups queued flat cells in sink mode. From each unassigned cell it follows direction codes
    /// through CollectSinkCells, resuming from pending keys until none remain. If any of those
    /// walks returns true, every cell collected in region gets the current sinkId and the id
    /// advances; otherwise every visited cell is set to no-data at once.
    /// </summary>
    public void ResolveUndefined(HydrologyGrid outGrid, TQueue<Point> cells, ref int sinkId)
    {
      HydrologyFlowDirectionProcessor self = this;
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_PROCESSING_CELLS), cells.Count);
      bool found;
      int depth, col, row;
      Point cell;
      ulong key;
      TList<Point> region;
      TDictionary<ulong, int> pending, visited, assigned;
      pending = new TDictionary<ulong, int>();
      region = new TList<Point>();
      visited = new TDictionary<ulong, int>();
      assigned = new TDictionary<ulong, int>();
      try {
        while (cells.Count > 0) {
          if (busyManager.PushEvent()) {
            return;
          }
          cell = cells.Dequeue();
          col = cell.X;
          row = cell.Y;
          key = HydrologyUtils.CellKey(row, col);
          // Cells already given an id by an earlier group are skipped, so one group gets one id
          // however many of its cells were queued.
          if (assigned.ContainsKey(key)) {
            continue;
          }
          region.Clear();
          visited.Clear();
          pending.Clear();
          found = false;
          pending.Add(key, 1);
          while (pending.Count > 0) {
            // Takes whichever key the dictionary yields first; depth restarts at 0, so the resumed
            // walk may recurse again.
            key = System.Linq.Enumerable.ToArray(pending.Keys)[0];
            cell = HydrologyUtils.KeyCell(key);
            col = cell.X;
            row = cell.Y;
            pending.Remove(key);
            depth = 0;
            if (self.CollectSinkCells(outGrid, pending, region, visited, row, col, ref depth)) {
              found = true;
            }
          }
          if (found) {
            if (region != null) {
              foreach (Point point in region) {
                col = point.X;
                row = point.Y;
                assigned.AddOrSetValue(HydrologyUtils.CellKey(row, col), sinkId);
              }
            }
            ++sinkId;
          }
          else {
            self.ApplyCells(outGrid, visited, true);
          }
        }
        // Ids are written only after the queue is drained, so walks in the loop still read
        // direction sums rather than ids; cleared cells, by contrast, turn no-data at once and end
        // later walks that reach them.
        self.ApplyCells(outGrid, assigned);
      }
      finally {
        object obj = pending;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        pending = (TDictionary<ulong, int>)obj;
        obj = region;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        region = (TList<Point>)obj;
        obj = visited;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        visited = (TDictionary<ulong, int>)obj;
        obj = assigned;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        assigned = (TDictionary<ulong, int>)obj;
        busyManager.EndEvent();
      }
    }

    /// <summary>
    /// Runs ComputeCellDirection with border true on each tile side that lies on the area's edge,
    /// passing that side's outward code: 16 left, 1 right, 64 top, 4 bottom, which MoveDownstream
    /// reads as one column left, one column right, one row up and one row down. BorderContext
    /// carries the grids, queue and id for the static ProcessBorderCell, and the final sinkId is
    /// copied back in finally.
    /// </summary>
    public void ProcessBorders(HydrologyGrid demGrid, HydrologyGrid outGrid, TileIterator tiler, TQueue<Point> undefinedCells, ref int sinkId)
    {
      HydrologyFlowDirectionProcessor.BorderContext context = new HydrologyFlowDirectionProcessor.BorderContext();
      context.owner = this;
      context._demLockEx = demGrid;
      context._outLockEx = outGrid;
      context._undefinedCells = undefinedCells;
      context._sinkId = sinkId;
      try {
        int col, row, firstCol, lastCol, firstRow, lastRow;
        Rectangle tile = tiler.CurrentTile();
        Rectangle area = tiler.GetArea();
        // A tile not starting at row 0 or not ending at the area's bottom leaves that row out; the
        // interior loop covers rows 1 to Height - 2.
        if (tile.Top == 0) {
          firstRow = 0;
        }
        else {
          firstRow = 1;
        }
        if (tile.Bottom == area.Bottom) {
          lastRow = context._demLockEx.Height - 1;
        }
        else {
          lastRow = context._demLockEx.Height - 2;
        }
        if (tile.Left == area.Left) {
          col = 0;
          {
            row = firstRow; var stop = (lastRow);
            if (row <= stop)
              do {
                HydrologyFlowDirectionProcessor.ProcessBorderCell(ref context, row, col, 16);
              }
              while (row++ != stop);
          }
        }
        if (tile.Right == area.Right) {
          col = context._demLockEx.Width - 1;
          {
            row = firstRow; var stop = (lastRow);
            if (row <= stop)
              do {
                HydrologyFlowDirectionProcessor.ProcessBorderCell(ref context, row, col, 1);
              }
              while (row++ != stop);
          }
        }
        if (tile.Left == 0) {
          firstCol = 0;
        }
        else {
          firstCol = 1;
        }
        if (tile.Right == area.Right) {
          lastCol = context._demLockEx.Width - 1;
        }
        else {
          lastCol = context._demLockEx.Width - 2;
        }
        // A corner lies in both a column pass and a row pass; if both calls fail in direction
        // mode, the row pass runs second and its code (64 or 4) is kept.
        if (tile.Top == area.Top) {
          row = 0;
          {
            col = firstCol; var stop = (lastCol);
            if (col <= stop)
              do {
                HydrologyFlowDirectionProcessor.ProcessBorderCell(ref context, row, col, 64);
              }
              while (col++ != stop);
          }
        }
        if (tile.Bottom == area.Bottom) {
          row = context._demLockEx.Height - 1;
          {
            col = firstCol; var stop = (lastCol);
            if (col <= stop)
              do {
                HydrologyFlowDirectionProcessor.ProcessBorderCell(ref context, row, col, 4);
              }
              while (col++ != stop);
          }
        }
      }
      finally {
        sinkId = context._sinkId;
      }
    }

    /// <summary>
    /// Writes each key's value at the cell the key decodes to, or no-data when clear is true; a
    /// null dictionary does nothing.
    /// </summary>
    public void ApplyCells(HydrologyGrid grid, TDictionary<ulong, int> cells, bool clear = false)
    {
      if (cells != null) {
        int col, row;
        Point point;
        foreach (KeyValuePair<ulong, int> pair in cells) {
          point = HydrologyUtils.KeyCell(pair.Key);
          col = point.X;
          row = point.Y;
          if (clear) {
            grid.SetNoData(row, col);
          }
          else {
            grid.SetInt(row, col, pair.Value);
          }
        }
      }
    }

    /// <summary>
    /// Slope to each neighbour is the drop divided by its distances entry. Each neighbour tied
    /// within 1e-12 with the steepest slope adds its code to directionSum and raises maxCount;
    /// direction keeps the last tied code, negated when even the best slope is below zero.
    /// Neighbours outside the grid (checked only when border is true) or holding no-data set
    /// touchesEdge and edgeDirection instead. Returns true for a no-data cell and, in direction
    /// mode, for a single non-negative steepest code.
    /// </summary>
    public bool ComputeCellDirection(int row, int col, bool border, HydrologyGrid demGrid, HydrologyGrid outGrid, TQueue<Point> undefinedCells, ref int sinkId)
    {
      // Entries of 1.414, roughly the square root of two, weight the odd indexes as the longer
      // diagonal steps.
      double[] distances = new double[]{1.0, 1.414, 1.0, 1.414, 1.0, 1.414, 1.0, 1.414};
      int neighborRow, neighborCol, index, maxCount, directionSum, edgeDirection, direction;
      float elevation, neighborElevation;
      double distance, slope, maxSlope;
      bool touchesEdge;
      var result = false;
      if (demGrid.IsNoData(row, col, out elevation)) {
        outGrid.SetNoData(row, col);
        result = true;
        return result;
      }
      if (!directionMode) {
        // Sink mode starts every valid cell as no-data; only pits and flat cells are overwritten
        // below.
        outGrid.SetNoData(row, col);
      }
      maxSlope = -1.7e+308;
      directionSum = 0;
      direction = 0;
      maxCount = 0;
      touchesEdge = false;
      edgeDirection = -1;
      {
        index = 0; var stop = (7);
        if (index <= stop)
          do {
            neighborCol = col + LorlaRel.RENNORIX.__Global.ySB[index];
            neighborRow = row + LorlaRel.RENNORIX.__Global.ISi[index];
            if (border && !demGrid.IsInside(neighborRow, neighborCol)) {
              touchesEdge = true;
              edgeDirection = HydrologyUtils.NeighbourCode(index);
            }
            else if (demGrid.IsNoData(neighborRow, neighborCol, out neighborElevation)) {
              touchesEdge = true;
              edgeDirection = HydrologyUtils.NeighbourCode(index);
            }
            else {
              distance = distances[index];
              slope = (elevation - neighborElevation) / distance;
              if (LorlaRel.RENNORIX.__Global.GisIsSameValue(slope, maxSlope, 1e-12)) {
              }
              else
                if (slope > maxSlope) {
                  maxSlope = slope;
                  directionSum = 0;
                  maxCount = 0;
                }
                else {
                  continue;
                }
              direction = HydrologyUtils.NeighbourCode(index);
              // Example: if every neighbour is higher and the best slope is -0.5 toward code 4, -4
              // is stored, so directionSum is negative; direction mode returns false and sink mode
              // treats the cell as a pit.
              if (maxSlope < -1e-12) {
                direction = -direction;
              }
              directionSum += direction;
              ++maxCount;
            }
          }
          while (index++ != stop);
      }
      if (directionMode) {
        if (touchesEdge) {
          // A cell beside the edge or no-data drains there unless it has exactly one strictly
          // downhill neighbour.
          if (!(maxCount != 1 ? false : maxSlope > 0)) {
            outGrid.SetInt(row, col, edgeDirection);
            return result;
          }
        }
        if (maxCount == 1) {
          outGrid.SetInt(row, col, directionSum);
          if (directionSum >= 0) {
            result = true;
          }
        }
        else
          if (maxCount == 0) {
            outGrid.SetInt(row, col, 0);
          }
          else
            if (LorlaRel.RENNORIX.__Global.GisIsSameValue(maxSlope, 0, 1e-12)) {
              // Several tied neighbours at zero slope keep their summed codes and, with
              // resolveFlats, are queued for ResolveFlats.
              outGrid.SetInt(row, col, directionSum);
              if (resolveFlats) {
                undefinedCells.Enqueue(LorlaRel.RTL.__Global.Point(col, row));
              }
            }
            else {
              // Several tied non-zero slopes keep only the last tied code, negative when uphill.
              outGrid.SetInt(row, col, direction);
            }
      }
      else
        if (touchesEdge ? false : direction < -1e-12) {
          outGrid.SetInt(row, col, sinkId);
          ++sinkId;
        }
        else
          if (LorlaRel.RENNORIX.__Global.GisIsSameValue(maxSlope, 0, 1e-12)) {
            outGrid.SetInt(row, col, directionSum);
            undefinedCells.Enqueue(LorlaRel.RTL.__Global.Point(col, row));
          }
      return result;
    }

    public HydrologyFlowDirectionProcessor(LorlaRel.RENNORIX.DRAROVEL_BusyEventManager busyEventManager, FlowToolMode mode)
    : base (busyEventManager)
    {
      resolveFlats = false;
      directionMode = mode == (FlowToolMode)0;
    }

    /// <summary>
    /// Tiles are TileSize wide; both layers are locked per tile and released in finally, including
    /// when a tile is skipped or the run is cancelled.
    /// </summary>
    public void CalculateFlowDirection(LorlaRel.RENNORIX.DRAROVEL_LayerPixel demLayer, LorlaRel.RENNORIX.DRAROVEL_Extent extent, LorlaRel.RENNORIX.DRAROVEL_LayerPixel outputLayer, bool resolve = false)
    {
      HydrologyFlowDirectionProcessor self = this;
      resolveFlats = resolve;
      demLayer.Open();
      outputLayer.Open();
      // The output's height range starts inverted, minimum above maximum.
      outputLayer.MinHeight = 3.4e+38f;
      outputLayer.MaxHeight = -3.4e+38f;
      LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock demLock, outLock;
      HydrologyGrid demGrid, outGrid;
      int row, col, sinkId, stepCount;
      TQueue<Point> undefinedCells;
      int tileIndex, tileCount;
      Rectangle tile;
      TileIterator tiler = new TileIterator(demLayer, extent, TileSize, 1);
      tileCount = tiler.Count;
      busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_DIRECTIONS), tileCount);
      undefinedCells = new TQueue<Point>();
      int lastRow, lastCol;
      object obj;
      try {
        tileIndex = 0;
        sinkId = 0;
        while (tiler.Next()) {
          ++tileIndex;
          tile = tiler.CurrentTile();
          demLock = demLayer.LockPixels(tile, false);
          outLock = outputLayer.LockPixels(tile, true);
          demGrid = new HydrologyGrid(demLock);
          outGrid = new HydrologyGrid(outLock);
          // The queue is emptied per tile whenever flats are resolved or sink mode runs, so queued
          // points always refer to the current tile's grids; those runs get a second progress step
          // for that pass.
          if (!resolveFlats ? !directionMode : true) {
            stepCount = 2;
            undefinedCells.Clear();
          }
          else {
            stepCount = 1;
          }
          busyManager.StartEvent(LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_TILING_TILEIOFN), tileIndex, tileCount), stepCount);
          try {
            busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_PROCESSING_CELLS), demGrid.Height - 2);
            try {
              self.ProcessBorders(demGrid, outGrid, tiler, undefinedCells, ref sinkId);
              lastRow = demGrid.Height - 2;
              {
                row = 1;
                if (row <= lastRow) {
                  do {
                    if (busyManager.PushEvent()) {
                      return;
                    }
                    lastCol = demGrid.Width - 2;
                    {
                      col = 1;
                      if (col <= lastCol) {
                        do {
                          self.ComputeCellDirection(row, col, false, demGrid, outGrid, undefinedCells, ref sinkId);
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
            // The continue still runs the finally below, so the tile's grids are freed and its
            // locks released.
            if (HydrologyUtils.IsQueueEmpty(undefinedCells)) {
              continue;
            }
            if (directionMode) {
              if (resolveFlats) {
                self.ResolveFlats(demGrid, outGrid);
              }
            }
            else {
              // sinkId continues past this tile's pit ids, so group ids never repeat earlier ones.
              self.ResolveUndefined(outGrid, undefinedCells, ref sinkId);
            }
          }
          finally {
            obj = demGrid;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            demGrid = (HydrologyGrid)obj;
            obj = outGrid;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            outGrid = (HydrologyGrid)obj;
            demLayer.UnlockPixels(ref demLock);
            outputLayer.UnlockPixels(ref outLock);
            busyManager.EndEvent();
          }
        }
      }
      finally {
        obj = undefinedCells;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        undefinedCells = (TQueue<Point>)obj;
        obj = tiler;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        tiler = (TileIterator)obj;
        busyManager.EndEvent();
      }
    }

    /// <summary>
    /// When ComputeCellDirection returns false on a border cell in direction mode, the fixed outward direction
    /// overrides what was computed.
    /// </summary>
    internal static void ProcessBorderCell(ref HydrologyFlowDirectionProcessor.BorderContext context, int row, int col, int direction)
    {
      if (context.owner.ComputeCellDirection(row, col, true, context._demLockEx, context._outLockEx, context._undefinedCells, ref context._sinkId)) {
        return;
      }
      if (context.owner.directionMode) {
        context._outLockEx.SetInt(row, col, direction);
      }
    }
    /// <summary>
    /// Bundles what ProcessBorderCell forwards to ComputeCellDirection; _sinkId is a copy that
    /// ProcessBorders writes back to its caller.
    /// </summary>
    internal struct BorderContext {
      public HydrologyFlowDirectionProcessor owner;
      public HydrologyGrid _demLockEx;
      public HydrologyGrid _outLockEx;
      public TQueue<Point> _undefinedCells;
      public int _sinkId;
    }

  }
}
