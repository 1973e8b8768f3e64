/*
 * Derives an eight-neighbour flow-direction raster from a DEM tile by tile, then walks that raster
 * downstream to produce inflow counts, accumulated values and order values.
 * FlowDirectionSpecialist.CalculateFlowDirection locks each tile of both layers, runs
 * ProcessBorders for cells on the edges of the whole area and ComputeCellDirection for interior
 * cells, and then, depending on the mode, resolves flats with ResolveFlats or groups flat and pit
 * cells into numbered sinks with ResolveUndefined. One sinkId counter and one queue of undefined
 * cells are passed by reference through all of these. InverseFlowSpecialist first counts inflows
 * per cell with CountInflows and only then runs Accumulate, where a confluence passes its total
 * downstream only after its last inflow arrives. MoveDownstream steps on the single-bit codes 1 to
 * 128, while a flat cell's value may be a sum of several codes.
 */
namespace Internal
{
    using RT = LorlaRel.RTL;
    using System;
    using System.Collections.Generic;
    using LorlaRel.RENNORIX;
    using Point = System.Drawing.Point;
    using Rectangle = System.Drawing.Rectangle;
    using DK = LorlaRel.RENNORIX;

  /// <summary>
  ///   Flow Direction layer total processing specialist.
  /// </summary>
  internal partial class FlowDirectionSpecialist : iVB
  {
    #region STATIC PUBLIC INTERNAL

    internal const bool DetectSinks = false;

    #endregion STATIC PUBLIC INTERNAL

    #region PUBLIC

    #region PUBLIC INTERNAL

    /// <summary>
    /// Bundles what the static ProcessBorderCell needs: the owning specialist, both grids, the
    /// queue and the running sink counter. ProcessBorders copies _sinkId back to its caller when it
    /// finishes.
    /// </summary>
    internal struct BorderContext
    {
      public FlowDirectionSpecialist owner;
      public HydrologyGrid
        _demLockEx;
      public HydrologyGrid
        _outLockEx;
      public RT.TQueue<Point>
        _undefinedCells;
      public int _sinkId;
    }

    /// <summary>
    /// Set by CalculateFlowDirection from its processUndefined argument. In DEM mode it decides
    /// whether flat cells are queued and whether ResolveFlats runs.
    /// </summary>
    internal bool processUndefinedCells;
    /// <summary>
    /// True when the constructor received zVr.DEM. DEM mode writes a code for every cell. Otherwise
    /// only pits away from the edge and NoData (new sink id) and flats (code sum, queued) get
    /// values, and every other cell is left NoData.
    /// </summary>
    internal bool demMode;

    /// <summary>
    /// Splits a code into the powers of two it contains, highest first, by testing 128, 64 and so
    /// on down to 1. Example: 12 finds nothing down to step 16, then step 8 takes 8 and leaves 4,
    /// then step 4 takes 4 and leaves 0, so the result is [8, 4]. An input of 0 gives an empty
    /// array. At step 1 the subtraction always empties rest, so the loop always ends.
    /// </summary>
    public int[] SplitDirections(int value)
    {
      RT.TList<int> parts = new RT.TList<int>();
      int step, count, rest, size;
      int[] result = default;
      try
      {
        rest = value;
        step = 128;
        while (rest != 0)
        {
          count = rest / step;
          if (count == 1)
          {
            parts.Add(step);
          }
          // Subtracting and then taking the remainder keeps rest below step, so each smaller power
          // is tested only against what is left.
          rest -= step * count;
          rest %= step;
          step /= 2;
        }
        size = parts.Count;
        Array.Resize<int>(ref result, size);
        result = parts.ToArray();
      }
      finally
      {
        object obj = parts;
        RT.__Global.FreeObject(ref obj);parts = (RT.TList<int>)obj;
      }
      return result;
    }

    /// <summary>
    /// Computes the outer ring of the tile lock, but only on sides where the current tile lies on
    /// the edge of the whole area; the ring on other sides is not computed for this tile. Each cell
    /// goes through ProcessBorderCell with a fallback code for its side: 16 on the left (col-1 in
    /// MoveDownstream), 1 on the right, 64 on top (row-1) and 4 at the bottom.
    /// </summary>
    public void ProcessBorders(HydrologyGrid demLock, HydrologyGrid outLock, TileIterator tiles, RT.TQueue<Point> undefinedCells, ref int sinkId)
    {
      BorderContext
          ctx;
      ctx = new BorderContext();
      ctx.owner = this;
      ctx._demLockEx = demLock;
      ctx._outLockEx = outLock;
      ctx._undefinedCells = undefinedCells;
      ctx._sinkId = sinkId;
      try
      {
        int col, row, firstCol, lastCol, firstRow, lastRow;
        Rectangle tile = tiles.CurrentTile();
        Rectangle full = tiles.GetArea();
        // Row 0 is included only when the tile's Top is 0, and the last row only when the tile
        // reaches the area's bottom. For a middle tile of lock height H, this covers rows 1 to
        // H-2.
        if (tile.Top == 0)
        {
          firstRow = 0;
        }
        else
        {
          firstRow = 1;
        }
        if (tile.Bottom == full.Bottom)
        {
          lastRow = ctx._demLockEx.Height - 1;
        }
        else
        {
          lastRow = ctx._demLockEx.Height - 2;
        }
        if (tile.Left == full.Left)
        {
          col = 0;
          for (row = firstRow; row <= lastRow; row++)
          {
            ProcessBorderCell(ref ctx, row, col, 16);
          }
        }
        if (tile.Right == full.Right)
        {
          col = ctx._demLockEx.Width - 1;
          for (row = firstRow; row <= lastRow; row++)
          {
            ProcessBorderCell(ref ctx, row, col, 1);
          }
        }
        if (tile.Left == 0)
        {
          firstCol = 0;
        }
        else
        {
          firstCol = 1;
        }
        if (tile.Right == full.Right)
        {
          lastCol = ctx._demLockEx.Width - 1;
        }
        else
        {
          lastCol = ctx._demLockEx.Width - 2;
        }
        // A corner cell can be met by a column pass and again by a row pass. In DEM mode, a corner
        // that keeps its fallback then ends with the row pass's code, 64 or 4.
        if (tile.Top == full.Top)
        {
          row = 0;
          for (col = firstCol; col <= lastCol; col++)
          {
            ProcessBorderCell(ref ctx, row, col, 64);
          }
        }
        if (tile.Bottom == full.Bottom)
        {
          row = ctx._demLockEx.Height - 1;
          for (col = firstCol; col <= lastCol; col++)
          {
            ProcessBorderCell(ref ctx, row, col, 4);
          }
        }
      }
      finally
      {
        // Written back in finally, so the caller's counter includes every id handed out even if a
        // cell computation throws.
        sinkId = ctx._sinkId;
      }
    }

    /// <summary>
    /// Groups the flat cells queued by the non-DEM pass into sinks. Each dequeued cell that is not
    /// yet in a sink starts a fresh CollectSinkCells walk. If the walk completes, every collected
    /// cell receives the current sinkId in `sinks` and the counter advances. If it fails, the
    /// walk's cells are set to NoData at once.
    /// </summary>
    public void ResolveUndefined(HydrologyGrid outLock, RT.TQueue<Point> undefinedCells, ref int sinkId)
    {
      FlowDirectionSpecialist self = this;
      hf6.StartEvent(DK.__Global._rsrc(DK.__Global.GIS_RS_BUSY_PROCESSING_CELLS), undefinedCells.Count, null);
      int col, row;
      Point cell;
      RT.TList<Point> path = new RT.TList<Point>();
      RT.TDictionary<ulong, int> visited = new RT.TDictionary<ulong, int>();
      RT.TDictionary<ulong, int> sinks = new RT.TDictionary<ulong, int>();
      try
      {
        while (undefinedCells.Count > 0)
        {
          if (hf6.PushEvent())
          {
            return;
          }
          cell = undefinedCells.Dequeue();
          col = cell.X;
          row = cell.Y;
          // A cell that an earlier walk already placed in a sink is not walked again.
          if (sinks.ContainsKey(self.xfl(row, col)))
          {
            continue;
          }
          // Both collections are per walk, so they are emptied before each new start cell.
          path.Clear();
          visited.Clear();
          // Failed walks set their cells to NoData immediately, so a later walk that reaches any
          // of those cells fails as well.
          if (self.CollectSinkCells(outLock, path, visited, row, col))
          {
            if (path != null)
            {
              foreach (Point pt in path)
              {
                col = pt.X;
                row = pt.Y;
                // AddOrSetValue lets a later successful walk through the same cells replace their
                // earlier id. Ids reach the grid only at the end.
                sinks.AddOrSetValue(self.xfl(row, col), sinkId);
              }
            }
            sinkId = sinkId + 1;
          }
          else
          {
            // The walk reached a cell that IsNoData flags, so every cell it touched is cleared instead.
            self.ApplyCells(outLock, visited, true);
          }
        }
        // Writes all sink ids in one pass. An abort through PushEvent returns before this line, so
        // none are written, while cells cleared by failed walks are already NoData.
        self.ApplyCells(outLock, sinks, false);
      }
      finally
      {
        object obj = path;
        RT.__Global.FreeObject(ref obj);path = (RT.TList<Point>)obj;
        obj = visited;
        RT.__Global.FreeObject(ref obj);visited = (RT.TDictionary<ulong, int>)obj;
        obj = sinks;
        RT.__Global.FreeObject(ref obj);sinks = (RT.TDictionary<ulong, int>)obj;
        hf6.EndEvent();
      }
    }

    /// <summary>
    /// Hands both tile grids to a cVv instance that reports through this specialist's hf6, calls
    /// its AM8 with a null third argument, and frees the instance in finally.
    /// </summary>
    public void ResolveFlats(HydrologyGrid demLock, HydrologyGrid outLock)
    {
      cVv resolver = new cVv();
      try
      {
        resolver.zMr = hf6;
        resolver.AM8(demLock, outLock, null);
      }
      finally
      {
        object obj = resolver;
        RT.__Global.FreeObject(ref obj);resolver = (cVv)obj;
      }
    }

    /// <summary>
    /// Finds the steepest drop from the cell to its eight neighbours, dividing the height
    /// difference by 1 for even neighbour indexes and 1.414 for odd ones. Neighbours that are
    /// NoData, or outside the lock when `border` is set, are not compared; instead they set
    /// atBorder and leave their code in borderDir. Returns true for a NoData cell and, in DEM mode,
    /// for a single non-negative code. ProcessBorderCell relies on this result.
    /// </summary>
    public bool ComputeCellDirection(int row, int col, bool border, HydrologyGrid demLock, HydrologyGrid outLock,
      RT.TQueue<Point> undefinedCells, ref int sinkId)
    {
      double[] distances =
      { 1, 1.414, 1, 1.414, 1, 1.414, 1, 1.414
      };
      int nRow, nCol, dir, count, sum, borderDir, lastDir;
      float height, neighborHeight;
      double distance, slope, maxSlope;
      bool
        atBorder;
      bool result = false;
      if (demLock.IsNoData(row, col, out height))
      {
        outLock.SetNoData(row, col);
        result = true;
        return result;
      }
      // In non-DEM mode, NoData is the default; it is overwritten below only for pits and flats.
      if (!demMode)
      {
        outLock.SetNoData(row, col);
      }
      // Starts at the lowest double so that the first compared neighbour always becomes the
      // steepest.
      maxSlope = -1.7e+308;
      sum = 0;
      lastDir = 0;
      count = 0;
      atBorder = false;
      borderDir = -1;
      for (dir = 0; dir <= 7; dir++)
      {
        nCol = col + DK.__Global.DC_NEIGHBOR[dir];
        nRow = row + DK.__Global.DR_NEIGHBOR[dir];
        // The interior pass in CalculateFlowDirection passes border as false, so it does no
        // IsInside test here.
        if (border && !demLock.IsInside(nRow, nCol))
        {
          atBorder = true;
          borderDir = sVK.sUj(dir);
          continue;
        }
        if (demLock.IsNoData(nRow, nCol, out neighborHeight))
        {
          atBorder = true;
          borderDir = sVK.sUj(dir);
          continue;
        }
        distance = distances[dir];
        slope = (height - neighborHeight) / distance;
        // A slope within 1e-12 of the best joins the current set, a steeper one restarts it, and a
        // lower one is ignored. Example: at height 10, with east and south neighbours at 9 and the
        // rest at 10, two neighbours tie at slope 1. count becomes 2 and sum adds both codes.
        if (RT.__Global.SameValue(slope, maxSlope, 1e-12))
        {
        }
        else if (slope > maxSlope)
        {
          maxSlope = slope;
          sum = 0;
          count = 0;
        }
        else
        {
          continue;
        }
        lastDir = sVK.sUj(dir);
        // When even the best slope is uphill, the cell is a pit and each code is negated. With
        // count 1 this gives a negative sum, and non-DEM mode detects the pit through lastDir.
        if (maxSlope < -1e-12)
        {
          lastDir = -lastDir;
        }
        sum += lastDir;
        count++;
      }
      if (demMode)
      {
        // Next to the edge or to NoData, the cell takes borderDir unless it has exactly one
        // strictly downhill neighbour.
        if (atBorder)
        {
          if (!((count == 1) && ((maxSlope > 0))))
          {
            outLock.SetInt(row, col, borderDir);
            return result;
          }
        }
        // With one steepest neighbour its code is written. A negated (uphill) code is also
        // written, but the method returns false.
        if (count == 1)
        {
          outLock.SetInt(row, col, sum);
          if (sum >= 0)
          {
            result = true;
          }
        }
        else if (count == 0)
        {
          // Zero is written when no neighbour was taken into the set.
          outLock.SetInt(row, col, 0);
        }
        else if (RT.__Global.SameValue(maxSlope, 0, 1e-12))
        {
          // Several neighbours tied at zero slope: the sum of their codes marks the flat. The cell
          // is queued only when processUndefinedCells is set.
          outLock.SetInt(row, col, sum);
          if (processUndefinedCells)
          {
            undefinedCells.Enqueue(RT.__Global.Point(col, row));
          }
        }
        else
        {
          // Several neighbours tied on a non-zero slope: the code of the last tied neighbour in
          // index order wins. In the example above, that is whichever of east and south has the
          // higher index.
          outLock.SetInt(row, col, lastDir);
        }
      }
      else if (!atBorder && (lastDir < -1e-12))
      {
        // Non-DEM pit with no NoData or outside neighbour: it receives a new sink id and the
        // shared counter advances.
        outLock.SetInt(row, col, sinkId);
        sinkId = sinkId + 1;
      }
      else if (RT.__Global.SameValue(maxSlope, 0, 1e-12))
      {
        // Non-DEM flat, even next to the edge: the code sum is written and the cell is always
        // queued for ResolveUndefined.
        outLock.SetInt(row, col, sum);
        undefinedCells.Enqueue(RT.__Global.Point(col, row));
      }
      return result;
    }

    /// <summary>
    /// Gives each queued cell a single code, using a per-cell value array. It takes the first
    /// neighbour whose height matches the cell's within 1e-5. Failing that, it takes the neighbour
    /// with the highest `values` entry, skipping entries of -99999 and the neighbour whose code
    /// equals sVK.mUz of the cell's current value. The chosen code is written and its value is
    /// copied into `values`, so cells later in the queue can build on it. Neighbours are read
    /// without an IsInside check.
    /// </summary>
    public void ProcessQueuedCells(HydrologyGrid demLock, HydrologyGrid outLock, RT.TQueue<Point> cells, float[][] values)
    {
      Point cell;
      int col, row, dir, nRow, count, current, nCol, best;
      float height, neighborHeight, value;
      double maxValue;
      float
        noValue = -99999;
      hf6.StartEvent(DK.__Global._rsrc(DK.__Global.GIS_RS_BUSY_PROCESSING_CELLS), cells.Count, null);
      try
      {
        while (cells.Count > 0)
        {
          cell = cells.Dequeue();
          col = cell.X;
          row = cell.Y;
          maxValue = -1.7e+308;
          count = 0;
          best = 0;
          height = demLock[row, col];
          for (dir = 0; dir <= 7; dir++)
          {
            nCol = col + DK.__Global.DC_NEIGHBOR[dir];
            nRow = row + DK.__Global.DR_NEIGHBOR[dir];
            current = (int)RT.__Global.RoundS(outLock[row, col]);
            if (sVK.sUj(dir) == sVK.mUz(current))
            {
              continue;
            }
            neighborHeight = demLock[nRow, nCol];
            // An equal-height neighbour ends the search at once with value 0, even if a later
            // neighbour has a higher value.
            if (RT.__Global.SameValue((double)neighborHeight, (double)height, 1e-5f))
            {
              count = 1;
              maxValue = 0;
              best = sVK.sUj(dir);
              break;
            }
            value = values[nRow][nCol];
            if (RT.__Global.SameValue((double)value, (double)noValue, 1e-5f))
            {
              continue;
            }
            if (RT.__Global.SameValue((double)value, maxValue, 1e-12))
            {
            }
            else if (value > maxValue)
            {
              maxValue = value;
              count = 0;
              best = sVK.sUj(dir);
            }
            else
            {
              continue;
            }
            count++;
          }
          // No usable neighbour: the cell goes back to the end of the queue. The loop therefore
          // runs until every cell is settled or PushEvent reports true.
          if (count == 0)
          {
            cells.Enqueue(cell);
            if (hf6.PushEvent())
            {
              return;
            }
          }
          else
          {
            outLock.SetInt(row, col, best);
            values[row][col] = (float)maxValue;
            if (hf6.PushEvent())
            {
              return;
            }
          }
        }
      }
      finally
      {
        hf6.EndEvent();
      }
    }

    /// <summary>
    /// Depth-first walk along every bit of each cell's mask. Cells go into `cells` after their
    /// downstream cells, so the list holds each set once. Returns false as soon as a cell that IsNoData
    /// flags is reached. Cells already in `visited` count as fine, which ends cycles among flat
    /// cells.
    /// </summary>
    public bool CollectSinkCells(HydrologyGrid outLock, RT.TList<Point> cells, RT.TDictionary<ulong, int> visited, int row, int col)
    {
      FlowDirectionSpecialist self = this;
      int nCol, nRow, i, dir;
      int value = 0;
      int[] directions;
      bool result = true;
      if (visited.ContainsKey(self.xfl(row, col)))
      {
        return result;
      }
      // The cell is recorded before the NoData test, so a failing cell is itself in visited and
      // ResolveUndefined clears it with the rest.
      visited.Add(self.xfl(row, col), 1);
      if (outLock.IsNoData(row, col, ref value))
      {
        result = false;
        return result;
      }
      // Each bit of the cell's value is followed in turn, and recursion depth grows with the
      // length of the path.
      directions = self.SplitDirections(value);
      if (directions != null)
      {
        for (i = 0; i < directions.Length; i++)
        {
          dir = sVK.iUh(directions[i]);
          // A negative index from sVK.iUh ends this cell with success, and the cell is not added
          // to cells.
          if (dir < 0)
          { return result; }
          nCol = col + DK.__Global.DC_NEIGHBOR[dir];
          nRow = row + DK.__Global.DR_NEIGHBOR[dir];
          result = self.CollectSinkCells(outLock, cells, visited, nRow, nCol);
          if (!result)
          {
            return result;
          }
        }
      }
      // The cell is added only after all its downstream cells, which gives a downstream-first
      // order.
      cells.Add(RT.__Global.Point(col, row));
      return result;
    }

    /// <summary>
    /// Writes dictionary entries back to the grid, reading each key back into a point with NfR.
    /// With clear set, every listed cell becomes NoData and the stored values are ignored. A null
    /// dictionary writes nothing.
    /// </summary>
    public void ApplyCells(HydrologyGrid outLock, RT.TDictionary<ulong, int> cells, bool clear = false)
    {
      FlowDirectionSpecialist self = this;
      if (cells != null)
      {
        int col, row;
        Point pt;
        foreach (KeyValuePair<ulong, int> kvp in cells)
        {
          pt = self.NfR(kvp.Key);
          col = pt.X;
          row = pt.Y;
          if (clear)
          {
            outLock.SetNoData(row, col);
          }
          else
          {
            outLock.SetInt(row, col, kvp.Value);
          }
        }
      }
    }
    #endregion PUBLIC INTERNAL

    #region PUBLIC STATIC

    /// <summary>
    ///   Create specialist.
    /// </summary>
    /// <param name="events">
    ///   events handler
    /// </param>
    /// <param name="hydrologyLayers">
    ///   layers type
    /// </param>
    public FlowDirectionSpecialist(DRAROVEL_BusyEventManager events, zVr hydrologyLayers) : base(
      events)
    {
      processUndefinedCells =
        false;
      demMode = (hydrologyLayers == zVr.DEM);
    }

    /// <summary>
    ///   Calculate flow direction layer from DEM source.
    /// </summary>
    /// <param name="demLayer">
    ///   DEM surface layer
    /// </param>
    /// <param name="demExtent">
    ///   extent for processing
    /// </param>
    /// <param name="outputLayer">
    ///   flow direction output layer
    /// </param>
    /// <param name="processUndefined">
    ///   if true - value -1 is possible for directions (sinks)
    /// </param>
    public void CalculateFlowDirection(DRAROVEL_LayerPixel demLayer, DRAROVEL_Extent demExtent,
      DRAROVEL_LayerPixel outputLayer, bool processUndefined = false)
    {
      FlowDirectionSpecialist self = this;
      processUndefinedCells =
        processUndefined;
      demLayer.Open();
      outputLayer.Open();
      // Min and max start inverted: min at the largest float and max at the lowest.
      outputLayer.MinHeight =
        3.4e+38f;
      outputLayer.MaxHeight =
        -3.4e+38f;
      DRAROVEL_LayerPixelLock demLockEx;
      DRAROVEL_LayerPixelLock outputLockEx;
      HydrologyGrid demLock, outputLock;
      int row, col, sinkId, steps, lastRow, lastCol;
      RT.TQueue<Point> undefinedCells;
      int tileNo, tileCount;
      Rectangle tileRect;
      TileIterator tiles = new TileIterator(demLayer, demExtent, 4096, 1);
      tileCount = tiles.Count;
      hf6.StartEvent(DK.__Global._rsrc(
        DK.__Global.GIS_RS_BUSY_HYDROLOGY_DIRECTIONS), tileCount, null);
      undefinedCells = new RT.TQueue<Point>();
      try
      {
        tileNo = 0;
        // Starts at 0 once and is carried across tiles, so sink ids do not repeat between tiles.
        sinkId = 0;
        while (tiles.Next())
        {
          tileNo++;
          tileRect = tiles.CurrentTile();
          demLockEx = demLayer.LockPixels(tileRect, false);
          outputLockEx = outputLayer.LockPixels(tileRect,
            true);
          demLock = new HydrologyGrid(demLockEx);
          outputLock = new HydrologyGrid(outputLockEx);
          // A tile has two progress steps when a resolution pass follows the cell pass. The queue
          // is cleared per tile only in those modes; in plain DEM mode, ComputeCellDirection never
          // enqueues.
          if (processUndefinedCells || !demMode)
          {
            steps = 2;
            undefinedCells.Clear();
          }
          else
          {
            steps = 1;
          }
          hf6.StartEvent(RT.__Global.Format(
            DK.__Global._rsrc(DK.__Global
          .GIS_RS_BUSY_TILING_TILEIOFN), new object[] { tileNo, tileCount }), steps, null);
          try
          {
            hf6.StartEvent(DK.__Global._rsrc(DK.__Global
              .GIS_RS_BUSY_PROCESSING_CELLS), demLock.Height - 2, null);
            try
            {
              // Border cells come first. Then interior rows and columns 1 to Height-2 and Width-2
              // are computed with border set to false.
              self.ProcessBorders(demLock, outputLock, tiles, undefinedCells, ref sinkId);
              lastRow = demLock.Height - 2;
              for (row = 1; row <= lastRow; row++)
              {
                if (hf6.PushEvent())
                {
                  // An abort returns from inside the try blocks. The finally blocks still free the
                  // grids, unlock both layers and end the events.
                  return;
                }
                lastCol = demLock.Width - 2;
                for (col = 1; col <= lastCol; col++)
                {
                  self.ComputeCellDirection(row, col, false, demLock, outputLock,
                                    undefinedCells, ref sinkId);
                }
              }
            }
            finally
            {
              hf6.EndEvent();
            }
            // When sVK.LB6 reports true for the queue, continue skips the resolution step for this
            // tile, and the tile is still unlocked in finally.
            if (sVK.LB6(undefinedCells))
            {
              continue;
            }
            // DEM mode resolves flats only when asked. Non-DEM mode always groups the queued cells
            // into sinks.
            if (demMode)
            {
              if (processUndefinedCells)
              {
                self.ResolveFlats(demLock, outputLock);
              }
            }
            else
            {
              self.ResolveUndefined(outputLock, undefinedCells, ref sinkId);
            }
          }
          finally
          {
            object obj = demLock;
            RT.__Global.FreeObject(ref obj);demLock = (HydrologyGrid)obj;
            obj = outputLock;
            RT.__Global.FreeObject(ref obj);outputLock = (HydrologyGrid)obj;
            demLayer.UnlockPixels(ref demLockEx);
            outputLayer.UnlockPixels(ref outputLockEx);
            hf6.EndEvent();
          }
        }
      }
      finally
      {
        object obj = undefinedCells;
        RT.__Global.FreeObject(ref obj);undefinedCells = (RT.TQueue<Point>)obj;
        obj = tiles;
        RT.__Global.FreeObject(ref obj);tiles = (TileIterator)obj;
        hf6.EndEvent();
      }
    }
    #endregion PUBLIC STATIC

    #endregion PUBLIC

    #region STATIC INTERNAL

    /// <summary>
    /// Computes a border cell with the outside test on. In DEM mode, every result except a single
    /// non-negative code is then replaced by the fixed fallback code for that side. A NoData cell
    /// returns true and keeps NoData.
    /// </summary>
    internal static void ProcessBorderCell(ref BorderContext ctx, int row, int col, int direction)
    {
      if (ctx.owner.ComputeCellDirection(row, col,
          true, ctx._demLockEx, ctx._outLockEx,
        ctx._undefinedCells, ref ctx._sinkId))
      {
        return;
      }
      if (ctx.owner.demMode)
      {
        ctx._outLockEx.SetInt(row, col, direction);
      }
    }
    #endregion STATIC INTERNAL
  }

  /// <summary>
  ///   Inverse flow operations specialist.
  /// </summary>
  internal class InverseFlowSpecialist : iVB
  {
    #region STATIC PRIVATE

    /// <summary>
    /// Bit mask over PVT values. A mode whose bit (1 &lt;&lt; (int)mode) is set here uses the
    /// reverse check in CountInflows, NoData for cells marked -99999, and the -1 last-inflow marker
    /// in Accumulate. The static constructor sets it to 6, which selects the modes with integer
    /// values 1 and 2.
    /// </summary>
    public static readonly int AccumulationFlags;
    #endregion STATIC PRIVATE

    #region PUBLIC

    #region PUBLIC INTERNAL

    /// <summary>
    /// State of one downstream walk. rn and cn give the current cell, acc_cells_count is what the
    /// walk carries forward, nidp is the inflow count read at the current cell, order_factor is the
    /// sign used by AccumulateOrder, and _outLockEx is the output grid.
    /// </summary>
    internal struct AccumulationState
    {
      public int
        current_acc;
      public HydrologyGrid
        _outLockEx;
      public int rn;
      public int cn;
      public int acc_cells_count;
      public int nidp;
      public int order_factor;
    }

    /// <summary>
    /// Builds a Height by Width array in which each cell holds the number of cells that step into
    /// it through MoveDownstream. Cells with multi-bit codes step nowhere and add nothing. An abort
    /// returns the partly filled array, which is why the public callers test hf6.Aborted.
    /// </summary>
    internal int[][] CountInflows(HydrologyGrid flowDir, HydrologyGrid weights = null, int limit = 0, PVT mode = PVT.Count)
    {
      int[][] result = default;
      InverseFlowSpecialist self = this;
      int dir, col, row, nRow, nCol;
      bool useLimit, checkReverse;
      int rows = flowDir.Height;
      int cols = flowDir.Width;
      int i;
      Array.Resize<int[]>(ref result, rows);
      for (i = 0; i < rows; i++)
      {
        Array.Resize<int>(ref result[i], cols);
      }
      useLimit = ((weights != null) && (limit > 0));
      checkReverse = ((1 << (int)mode & AccumulationFlags) != 0);
      hf6.StartEvent(DK.__Global._rsrc(DK.__Global
        .GIS_RS_BUSY_HYDROLOGY_ACC_NIDP), flowDir.Height, null);
      try
      {
        rows = flowDir.Height;
        for (row = 0; row < rows; row++)
        {
          if (hf6.PushEvent())
          {
            return result;
          }
          cols = flowDir.Width;
          for (col = 0; col < cols; col++)
          {
            if (flowDir.IsNoData(row, col))
            {
              continue;
            }
            if (useLimit && (weights.GetInt(row, col) < limit))
            {
              // With weights and a positive limit, a cell below limit is marked -99999 and neither
              // counts into others nor receives counts. Because the mark is assigned, a cell
              // counted into before its own exclusion still ends at -99999.
              result[row][col] = -99999;
              continue;
            }
            nRow = row;
            nCol = col;
            dir = flowDir.GetInt(row, col);
            if (self.MoveDownstream(ref nRow, ref nCol, dir, flowDir, checkReverse) && (result[nRow][nCol] != -99999))
            {
              result[nRow][nCol] = result[nRow][nCol] + 1;
            }
          }
        }
      }
      finally
      {
        hf6.EndEvent();
      }
      return result;
    }

    /// <summary>
    /// Moves row and col one step along a single-bit code. The step is kept only when it stays
    /// inside the lock, lands on a cell that IsNoData does not flag, and, if `checkReverse` is set, does
    /// not point back along the code given by sVK.mUz. An unknown code, such as a combined flat
    /// mask, moves nothing and returns false. On a false result the row and column may already have
    /// moved.
    /// </summary>
    internal bool MoveDownstream(ref int row, ref int col, int direction, HydrologyGrid flowDir, bool checkReverse = false)
    {
      int value = 0;
      bool result = false;
      int dir = direction;
      // Example: from row 5, col 5, code 8 moves to row 6, col 4. A code with more than one bit
      // matches no case.
      switch (dir)
      {
        case 1:
          col = col + 1;break;
        case 2:
          col = col + 1;
          row = row + 1;break;
        case 4:
          row = row + 1;break;
        case 8:
          col = col - 1;
          row = row + 1;break;
        case 16:
          col = col - 1;break;
        case 32:
          col = col - 1;
          row = row - 1;break;
        case 64:
          row = row - 1;break;
        case 128:
          col = col + 1;
          row = row - 1;break;
        default: return result;
      }
      if (!flowDir.IsInside(row, col))
      {
        return result;
      }
      // IsNoData also fills value with the target's code, which the reverse check then compares
      // with sVK.mUz of this code.
      if (flowDir.IsNoData(row, col, ref value))
      {
        return result;
      }
      if (checkReverse && (value == sVK.mUz(direction)))
      {
        return result;
      }
      result = true;
      return result;
    }

    /// <summary>
    /// Starts a walk at each cell whose inflow count is 0 and follows MoveDownstream, applying the
    /// mode's update at every cell. At a cell that still expects more inflows, the walk adds its
    /// share, lowers the count and stops. The arrival that finds one (or -1) left continues, so
    /// each cell passes its total on only once. The output must start at 0, as the public callers
    /// ensure with Fill(0).
    /// </summary>
    internal void Accumulate(HydrologyGrid flowDir, HydrologyGrid output, int[][] inflows, PVT mode, bool checkReverse)
    {
      InverseFlowSpecialist
          self = this;
      AccumulationState
          state;
      int dir, col, row;
      state = new AccumulationState();
      state._outLockEx = output;
      hf6.StartEvent(DK.__Global._rsrc(DK.__Global
        .GIS_RS_BUSY_HYDROLOGY_DOWNSTREAM), flowDir.Height, null);
      try
      {
        int lastRow = flowDir.Height - 1;
        for (row = 0; row <= lastRow; row++)
        {
          if (hf6.PushEvent())
          {
            return;
          }
          int lastCol = flowDir.Width - 1;
          for (col = 0; col <= lastCol; col++)
          {
            if (flowDir.IsNoData(row, col))
            {
              state._outLockEx.SetNoData(row, col);
              continue;
            }
            state.nidp = inflows[row][col];
            if (((1 << (int)mode & AccumulationFlags) != 0)
                && (state.nidp == -99999))
            {
              state._outLockEx.SetNoData(row, col);
              continue;
            }
            // Only cells with no inflow start a walk; every other cell is reached from upstream.
            if (state.nidp != 0)
            {
              continue;
            }
            state.rn = row;
            state.cn = col;
            // Count mode carries 0 from a head, so the head holds 0 and each cell below holds the
            // number of cells above it. The other modes carry 1.
            if (mode == PVT.Count)
            {
              state.acc_cells_count = 0;
            }
            else
            {
              state.acc_cells_count = 1;
            }
            do
            {
              state.nidp = inflows[state.rn][state.cn];
              if (((1 << (int)mode & AccumulationFlags) != 0)
                  && (state.nidp == -99999))
              {
                state._outLockEx.SetNoData(state.rn, state.cn);
                break;
              }
              switch (mode)
              {
                case PVT.Count:
                  AccumulateCount(ref state);break;
                case PVT.Weighted:
                  AccumulateWeighted(ref state);break;
                case PVT.Order:
                  AccumulateOrder(ref state);break;
              }
              // Count example: two single-cell heads meet at a cell with nidp 2. The first arrival
              // adds 1 and leaves nidp 1. The second adds 1 more, sees 1 and continues, so the
              // confluence holds 2 and passes 3 downstream.
              if (state.nidp >= 2)
              {
                state.nidp = state.nidp - 1;
                inflows[state.rn][state.cn] = state.nidp;
                // In flagged modes a count that drops to 1 becomes -1. The last arrival then sees
                // -1, which tells AccumulateWeighted and AccumulateOrder that it is the last.
                if (((1 << (int)mode & AccumulationFlags) != 0)
                    && (state.nidp == 1))
                {
                  inflows[state.rn][state.cn] = -1;
                }
                break;
              }
              dir = flowDir.GetInt(state.rn, state.cn);
            } while (self.MoveDownstream(ref state.rn, ref state.cn, dir, flowDir, checkReverse));
          }
        }
      }
      finally
      {
        hf6.EndEvent();
      }
    }
    #endregion PUBLIC INTERNAL

    #region PUBLIC STATIC

    /// <summary>
    ///  Constructor.
    /// </summary>
    /// <param name="events">
    ///   event manager
    /// </param>
    public InverseFlowSpecialist(DRAROVEL_BusyEventManager events) : base(events)
    {
    }

    /// <summary>
    ///   Inverse flow operations for Direction.
    /// </summary>
    /// <param name="flowDir">
    ///   input flow direction layer
    /// </param>
    /// <param name="flowCount">
    ///   output layer - without weights
    /// </param>
    public void FlowCount(HydrologyGrid flowDir, HydrologyGrid flowCount)
    {
      InverseFlowSpecialist self = this;
      hf6.StartEvent(DK.__Global._rsrc(DK.__Global
        .GIS_RS_BUSY_HYDROLOGY_ACCUMULATION), 2, null);
      try
      {
        int[][] inflows = self.CountInflows(flowDir);
        if (hf6.Aborted)
        {
          return;
        }
        // Accumulate adds to existing values, so the output is zeroed first. After an abort in
        // CountInflows, the output is left untouched.
        flowCount.Fill(0);
        self.Accumulate(flowDir, flowCount, inflows, PVT.Count, false);
      }
      finally
      {
        hf6.EndEvent();
      }
    }

    /// <summary>
    ///   Inverse flow operations for Direction.
    /// </summary>
    /// <param name="flowDir">
    ///   input flow direction layer
    /// </param>
    /// <param name="flowRaster">
    ///   weight layer raster
    /// </param>
    /// <param name="flowAccumulation">
    ///   output layer - with weights
    /// </param>
    /// <param name="pixelLimit">
    ///   limit for process
    /// </param>
    public void FlowAccumulation(HydrologyGrid flowDir, HydrologyGrid flowRaster, HydrologyGrid flowAccumulation, int pixelLimit)
    {
      InverseFlowSpecialist self = this;
      hf6.StartEvent(DK.__Global._rsrc(DK.__Global
        .GIS_RS_BUSY_HYDROLOGY_ACCUMULATION), 2, null);
      try
      {
        // flowRaster only serves to exclude cells below pixelLimit; its values are never summed.
        int[][] inflows = self.CountInflows(flowDir, flowRaster, pixelLimit, PVT.Weighted);
        if (hf6.Aborted)
        {
          return;
        }
        flowAccumulation.Fill(0);
        self.Accumulate(flowDir, flowAccumulation, inflows, PVT.Weighted, true);
      }
      finally
      {
        hf6.EndEvent();
      }
    }

    /// <summary>
    /// Works like FlowAccumulation, but with PVT.Order, so each cell gets an order value that rises
    /// by one only where equal orders meet.
    /// </summary>
    public void FlowOrder(HydrologyGrid flowDir, HydrologyGrid flowRaster, HydrologyGrid flowOrder, int pixelLimit)
    {
      InverseFlowSpecialist self = this;
      hf6.StartEvent(DK.__Global._rsrc(DK.__Global
        .GIS_RS_BUSY_HYDROLOGY_ACCUMULATION), 2, null);
      try
      {
        int[][] inflows = self.CountInflows(flowDir, flowRaster, pixelLimit, PVT.Order);
        if (hf6.Aborted)
        {
          return;
        }
        flowOrder.Fill(0);
        self.Accumulate(flowDir, flowOrder, inflows, PVT.Order, true);
      }
      finally
      {
        hf6.EndEvent();
      }
    }
    #endregion PUBLIC STATIC

    #endregion PUBLIC

    #region STATIC INTERNAL

    static InverseFlowSpecialist()
    {
      AccumulationFlags = 6;
    }

    /// <summary>
    /// Adds the carried amount to the cell and carries the new total plus one for the cell itself.
    /// A chain of three cells starting at a head gets 0, 1 and 2.
    /// </summary>
    internal static void AccumulateCount(ref AccumulationState state)
    {
      state.current_acc = state._outLockEx.GetInt(state.rn, state.cn);
      state.current_acc = state.current_acc + state.acc_cells_count;
      state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      state.acc_cells_count = state.current_acc + 1;
    }

    /// <summary>
    /// Adds the carried amount, but only a last arrival (nidp -1, which occurs only in flagged
    /// modes) carries the cell's total onward. Heads carry 1 and a chain holds 1; where two such
    /// chains meet, the cell ends at 2 and carries 2.
    /// </summary>
    internal static void AccumulateWeighted(ref AccumulationState state)
    {
      state.current_acc = state._outLockEx.GetInt(state.rn, state.cn);
      state.current_acc = state.current_acc + state.acc_cells_count;
      state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      if (state.nidp == -1)
      {
        state.acc_cells_count = state.current_acc;
      }
    }

    /// <summary>
    /// The stored order rises by one when an arrival equals it, and otherwise takes the larger of
    /// the two. A negative stored value marks an order already raised at this confluence, so
    /// another equal arrival does not raise it again. Example: at a three-inflow cell, arrivals 1,
    /// 1 and 2 store 1, then -2, then 2.
    /// </summary>
    internal static void AccumulateOrder(ref AccumulationState state)
    {
      state.current_acc = state._outLockEx.GetInt(state.rn, state.cn);
      if (state.current_acc >= 0)
      {
        state.order_factor = 1;
      }
      else
      {
        state.order_factor = -1;
        state.current_acc = RT.__Global.Abs(state.current_acc);
      }
      if (((state.nidp >= 2)
            || (state.nidp == -1)))
      {
        if (state.current_acc == state.acc_cells_count)
        {
          if (state.order_factor > 0)
          {
            state.current_acc = state.current_acc + 1;
            state.order_factor = -1;
          }
          else
          {
            state.current_acc = state.acc_cells_count;
            state.order_factor = 1;
          }
        }
        else
        {
          state.current_acc = RT.__Global.Max(state.current_acc, state.acc_cells_count);
        }
        if (state.nidp == -1)
        {
          state.order_factor = 1;
          state.acc_cells_count = state.current_acc;
        }
        state.current_acc = state.order_factor * state.current_acc;
      }
      else
      {
        // Heads and single-inflow cells add the carried order to 0, so a chain from a head holds
        // 1.
        state.current_acc = state.current_acc + state.acc_cells_count;
      }
      state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      if (state.current_acc < 0)
      {
        state._outLockEx.SetInt(state.rn, state.cn, state.current_acc);
      }
    }
    #endregion STATIC INTERNAL
  }
}
