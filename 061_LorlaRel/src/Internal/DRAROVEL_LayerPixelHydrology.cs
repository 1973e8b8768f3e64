//=============================================================================
//  physical operations like: fill sinks, flow, etc.
//=============================================================================

using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Fills depressions in an elevation grid. ehZ seeds every cell next to the grid edge or a
    /// NoData cell as an outlet at its own elevation and every other cell at a huge value. It then
    /// repeatedly lowers interior cells toward their neighbours plus a small per-direction
    /// increment, until no cell changes.
    /// </summary>
    internal class CZO : HydrologyOperation
    {
        /// <summary>
        /// 1048576 is 2^20. RaiseFrom counts its active nesting in a shared depth counter. Past
        /// this depth it returns without visiting neighbours, and the scan passes in FillSinks
        /// handle those cells instead.
        /// </summary>
        public const int Uhn= 1048576; //!< maximum allowed recursive calls
        /// <summary>
        /// Decides whether InitSlopeIncrements gives each direction a nonzero increment. It is true
        /// after construction; when false, filled cells may end exactly level with the neighbour
        /// they drain to.
        /// </summary>
        private bool applySlope;
        /// <summary>
        /// These six tables describe eight raster scans over interior cells only, that is rows
        /// 1..rows-2 and cols 1..cols-2. Each scan index selects a start cell, a step and a wrap
        /// offset. InitScanOrder must fill them for the current grid size before NextScanCell is
        /// used.
        /// </summary>
        private int[] scanRowStart;
        private int[] scanColStart;
        private int[] scanRowStep;
        private int[] scanColStep;
        private int[] scanRowWrap;
        private int[] scanColWrap;
        /// <summary>
        /// Holds the amount added per step in each of the eight directions, indexed by direction.
        /// It is allocated with length 8 in the constructor, because InitSlopeIncrements writes
        /// into it without allocating.
        /// </summary>
        private float[] slopeIncrement;

        /// <summary>
        /// Builds the eight scan orders used by FillSinks. Scans 0, 1, 4 and 5 run along rows;
        /// scans 2, 3, 6 and 7 run along columns. Each pair starts from opposite corners, so a
        /// change can spread in any direction within a few passes.
        /// </summary>
        internal void InitScanOrder( int rows, int
          cols )
        {
      // Start rows alternate between the first and last interior row. For example, with rows=5,
      // scans start on row 1 or row 3.
      scanRowStart =
        new int[]{
          1,  rows-2, 1, rows-2, 1, rows-2, 1, rows-2
        };

      scanColStart =
        new int[]{
          1,  cols-2, cols-2, 1, cols-2, 1, 1, cols-2
        };

      // Only one of the row and column steps is nonzero per scan, which is what makes a scan run
      // along a row or along a column.
      scanRowStep =
        new int[]{ 0, 0, +1, -1,  0,  0, +1, -1 };

          scanColStep =
        new int[]{ +1, -1,  0,  0, -1, +1,  0, 0 };

          // Each wrap offset undoes a full run and moves one line on. For scan 0 with cols=5, the
          // step leaves at col 4; the wrap adds -3 to land on col 1 and adds +1 to the row.
          scanRowWrap =
        new int[]{ +1, -1, -rows+2, rows-2, +1, -1, -rows+2, rows-2 };

      // For example, scan 2 on rows=5 steps down to row 4; the wrap adds -3 to return to row 1 and
      // shifts one column left.
      scanColWrap =
        new int[]{ -cols+2, cols-2, -1, +1, cols-2, -cols+2, +1, -1 };
    }

    /// <summary>
    /// Sets slopeIncrement. With useSlope true, even directions get 0.001*sqrt(2) ≈ 0.001414 and
    /// odd directions get 0.001. Otherwise every entry is 0.
    /// </summary>
    internal void InitSlopeIncrements( bool useSlope )
    {
      int dir;
      float diagonal;
      float distance = 1;
      diagonal= (float)Math.Sqrt( 2) ;
       for( dir = 0; dir <= 7; dir++)
       {
        if( useSlope )
        {
          switch ( dir% 2 )
          {
            // The even/odd split here lines up with the tie rule in AssignFlatDirections, which
            // prefers odd directions.
            case 0  : distance = diagonal; break;
            case 1  : distance =  1; break;
          }
        }
        else
        {
          // Zero increments let FillSinks settle a sink exactly at its spill height instead of
          // leaving a tiny tilt.
          distance = 0;
        }
        // The increment is the 0.001 per step scaled by the step length chosen above.
        slopeIncrement[ dir ] = (float)( 0.001 *distance);
      }
    }

    /// <summary>
    /// Seeds the fill. Cells for which IsNoData holds on the DEM get SetNoData on the output. A non-NoData cell
    /// with any neighbour outside the grid or flagged by IsNoData keeps its own elevation and is queued
    /// as a drainage outlet. Every other cell starts at 3.4e+38, effectively +infinity, so
    /// FillSinks can only lower it.
    /// </summary>
    internal void InitBorders( HydrologyGrid dem, HydrologyGrid filled,
      TQueue<System.Drawing.Point> queue )
    {
      // The progress total is one step per cell; PushEvent below advances it once per cell.
      FBusyManager.StartEvent(
        LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FILL_STAGE1,
        dem.Height * filled.Width,
        null );
      try
      {
        int col;
        int row;
        int neighbourCol;
        int neighbourRow;
        int dir;
        float elevation;
        bool border;
        for( row = 0; row < dem.Height ; row++ )
        {
          for( col = 0; col < dem.Width; col++)
          {
            // When PushEvent returns true, the run has been aborted. The method then returns with
            // filled only partly set, and ehZ checks Aborted before going on to FillSinks.
            if( FBusyManager.PushEvent()) return;
            if( dem.IsNoData( row, col ) )
            {
              filled.SetNoData( row, col );
            }
            else
            {
              border = false;
              // A single neighbour that is outside the grid or NoData is enough to make the cell
              // an outlet, so the search stops at the first one found.
              for( dir = 0; dir <= 7;  dir++)
              {
                neighbourCol = col + LorlaRel.RENNORIX.__Global.ySB[ dir ];
                neighbourRow = row + LorlaRel.RENNORIX.__Global.ISi[ dir ];
                if( ( !dem.IsInside( neighbourRow, neighbourCol) ) || dem.IsNoData( neighbourRow, neighbourCol ) )
                {
                  border = true;
                  break;
                }
              }
              // Outlet cells are fixed at their true elevation and queued, so FillSinks can start
              // RaiseFrom from each of them.
              if( border )
              {
                elevation = dem[row, col];
                filled[row, col] = elevation;
                queue.Enqueue( LorlaRel.RTL.__Global.Point( col, row ) );
              }
              else
              {
                // Every interior cell starts far above any real elevation, so the later passes can
                // only lower it.
                filled[row, col] = 3.4e+38f;
              }
            }
          }
        }
      }
      finally
      {
        FBusyManager.EndEvent();
      }
    }

    /// <summary>
    /// Runs the second fill stage on the grids that InitBorders prepared; the queue must hold the
    /// outlet cells. It first drains the queue through RaiseFrom, then repeats the eight scans
    /// until a full round changes nothing.
    /// </summary>
    internal void FillSinks( HydrologyGrid dem, HydrologyGrid filled,
      TQueue<System.Drawing.Point> queue )
    {
      int depth;
      int dir;
      int scan;
      int row;
      int col;
      int neighbourRow= 0;
      int neighbourCol= 0;

      // This outer progress event has two steps that wrap the two sections below. Each section
      // opens and closes its own nested event.
      FBusyManager.StartEvent(
        LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FILL_STAGE2, 2, null
      );
      try
      {
        // The scan tables depend on the grid size, so they are rebuilt for every call.
        InitScanOrder(
          dem.Height,
          dem.Width
        );

        // applySlope is read here, so changes to ApplySlope take effect on the next FillSinks
        // call.
        InitSlopeIncrements( applySlope );

        FBusyManager.StartEvent(
          LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FILL_SECTION1,
          queue.Count,
          null
        );
        try
        {
           // depth is shared by reference across every RaiseFrom call. It starts at 0 and returns
           // to 0 after each top-level call, because RaiseFrom decrements on every exit.
           depth= 0;
          while(!HydrologyUtils.IsQueueEmpty(queue))
          {
            // An abort returns out of both try blocks; each finally closes its own progress event.
            if( FBusyManager.PushEvent()) return;
            System.Drawing.Point
              cell = queue.Dequeue();
            col = cell.X;
            row = cell.Y;
            // Each outlet resets reachable upslope neighbours to their own elevations before any
            // scanning starts. This usually leaves far fewer cells for the scan loop to lower.
            RaiseFrom(
              row, col, dem, filled, ref depth );
          }
        }
        finally
        {
          FBusyManager.EndEvent();
        }

        // The progress total for the scan loop is an estimate of (cells)^1.2. For a 100x100 grid
        // that is 10000^1.2 ≈ 63096 PushEvent calls.
        FBusyManager.StartEvent(
          LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FILL_SECTION1,
          LorlaRel.RTL.__Global.RoundS(
            LorlaRel.RTL.__Global.Power( dem.Height
              * dem.Width,
            1.2 )
          ),
          null
        );

        bool modified;
        bool changed;
        float current;
        float elevation;
        float neighbour;
        try
        {
          do
          {
            // modified collects whether any of the eight scans in this round changed a cell. The
            // loop ends only after a full round with no change.
            modified=false;
            for( scan= 0;scan <= 7; scan++
            )
            {
              // Scans cover interior cells only, so every neighbour visited below lies inside the
              // grid and needs no IsInside check.
              row = scanRowStart[scan ];
              col = scanColStart[scan];
              changed = false;
              do
              {
                current=filled[row, col];
                // Skips cells for which IsNoData returns true, and cells already down to their source
                // elevation, since a filled value never goes below the original surface.
                if (dem.IsNoData(row, col, out elevation) || current <= elevation) continue;
                if (FBusyManager.PushEvent())
                {
                  return;
                }
                // The loop over neighbours does two things. Branch one detects that the cell can
                // drain at its own elevation. Branch two lowers the cell to the lowest
                // neighbour-plus-increment seen so far, because current is updated inside the
                // loop.
                for (dir = 0; dir <= 7; dir++)
                {
                    HydrologyUtils.NeighbourCell(row, col, dir, ref neighbourRow, ref neighbourCol);
                    if (filled.IsNoData(neighbourRow, neighbourCol, out neighbour))
                        continue;
                    // The cell's true elevation is at least one increment above this neighbour's
                    // filled value, so the cell needs no filling. It is set to its own elevation,
                    // and RaiseFrom spreads that drained state upslope. For example: elevation 10,
                    // neighbour filled at 9, increment 0.001, so 10 >= 9.001 and the cell becomes
                    // 10.
                    if (elevation >= neighbour + slopeIncrement[dir])
                    {
                        current = elevation;
                        filled[row, col] = current;
                        changed = true;
                        RaiseFrom(row, col, dem, filled, ref depth);
                        break;
                    }

                    // Otherwise the cell can still be lowered to just above this neighbour. For
                    // example: current 3.4e38, neighbour 12, increment 0.001 gives current 12.001.
                    // Later neighbours can only lower it further.
                    if (current > neighbour + slopeIncrement[dir])
                    {
                        current = neighbour + slopeIncrement[dir];
                        filled[row, col] = current;
                        changed = true;
                    }
                }
              }
              while (NextScanCell(ref row, ref col, scan, dem.Height, dem.Width));

              // This is equivalent to modified = modified || changed.
              modified = !modified ? changed : true;
            }
          }
          while( modified );
        }
        finally
        {
          FBusyManager.EndEvent();
        }
      }
      finally
      {
        FBusyManager.EndEvent();
      }
    }


    /// <summary>
    /// Recursive depth-first step that works out from a cell whose filled value is final. Any
    /// inside, non-NoData neighbour whose true elevation is at least the cell's filled value plus
    /// the increment is set to its true elevation, and the step recurses from it.
    /// </summary>
    internal void RaiseFrom( int
      row, int col, HydrologyGrid dem, HydrologyGrid filled, ref int depth )
    {
      depth++;
      // Past the limit the body is skipped but depth is still decremented below, so the counter
      // stays balanced.
      if( depth <= Uhn )
      {
        int
          dir;
        int neighbourRow = row;
        int neighbourCol = col;
        float current;
        float cellFilled;
        float elevation;
        for( dir = 0; dir <= 7; dir++ )
        {
          neighbourRow = row + LorlaRel.RENNORIX.__Global.ISi[ dir ];
          neighbourCol = col + LorlaRel.RENNORIX.__Global.ySB[ dir ];
          // Unlike the scan loop, this call can start from an outlet on the grid edge, so
          // neighbours must be checked for being inside the grid.
          if( !dem.IsInside( neighbourRow , neighbourCol ) ) continue;
          if( dem.IsNoData(neighbourRow, neighbourCol, out elevation) ) continue;
          current=filled[neighbourRow, neighbourCol];
          // A neighbour already equal to its true elevation, within about 1e-7, is final. Skipping
          // it stops the recursion from revisiting cells.
          if( ( LorlaRel.RENNORIX.__Global.GisIsSameValue( current, elevation, 1.0000000116860974E-07 ) ) ) continue;
          cellFilled=filled[row, col];
          // This is the same drain test as in the scan loop, made from the neighbour's side: the
          // neighbour drains through this cell only if it is at least one increment higher.
          if (elevation < cellFilled + slopeIncrement[dir]) continue;
          current = elevation;
          filled[neighbourRow, neighbourCol] = current;
          RaiseFrom(neighbourRow, neighbourCol, dem, filled, ref depth);
        }
      }
      // The decrement runs whether or not the limit was hit, so depth returns to its previous
      // value on every exit.
      depth--;
    }

    /// <summary>
    /// Moves to the next cell of the given scan and returns false when the scan is finished. One
    /// step is tried first; if that leaves the interior, the wrap is added; if the cell is still
    /// outside, the scan is over. For example, scan 0 with rows=cols=5 at (3,3): col becomes 4, the
    /// wrap gives row 4, which is outside, so the result is false.
    /// </summary>
    internal bool NextScanCell( ref int row, ref int col,
      int scan , int rows, int cols)
    {
      bool
        result= true;
      row = row + scanRowStep[ scan ];
      col = col + scanColStep[ scan ];
      // Inside the interior after a plain step: row and col are kept as they are.
      if(
        ( ( ( ( ( ( row >= 1 )&&( col >= 1 ) ) && ( row <= rows-2 ) ) && ( col <= cols-2 ) ) ) )
      )
      {
      }
      else
      {
        row = row + scanRowWrap[ scan ];
        col = col + scanColWrap[ scan ];
        // Leaving the interior even after the wrap only happens past the last line of the scan.
        if(
          (
            ( ( ( ( ( ( row >= 1 )&&( col >= 1 ) ) && ( row <= rows-2 ) )&& ( col
                <= cols-2) ) ) ) )
        )
        {
        }
        else
        {
          result= false;
        }
      }
      return result;
    }

    public CZO()
    {
      avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
      cc6.VTki();
      // The eight increments must exist before InitSlopeIncrements writes them; the values are set
      // on each FillSinks call.
      slopeIncrement = new  float[ 8 ];
      applySlope = true;
    }

    /// <summary>
    /// Runs the whole fill: it opens both layers, locks the extent for reading from source and
    /// writing to target in the source's coordinate system, and wraps both locks in grids. It then
    /// calls InitBorders and FillSinks in that order, because FillSinks relies on the seeded values
    /// and the outlet queue.
    /// </summary>
    public void ehZ( DRAROVEL_LayerPixel source, DRAROVEL_Extent extent,
      DRAROVEL_LayerPixel target )
    {
        source.Open();
      target.Open();
      // The target's height range starts inverted, with the minimum above the maximum.
      target.MinHeight= 3.4e+38f;
      target.MaxHeight= -3.4e+38f;

      DRAROVEL_LayerPixelLock sourceLock =
          source.LockPixels(
            extent, source.CS, false
          );
      // The target is locked in source.CS rather than its own, so both grids cover the same cells.
      DRAROVEL_LayerPixelLock targetLock =
          target.LockPixels(
            extent, source.CS, true
          );

      HydrologyGrid dem=
        new HydrologyGrid( sourceLock );
      HydrologyGrid filled=
        new HydrologyGrid( targetLock );
      TQueue<System.Drawing.Point> queue=
        new TQueue<System.Drawing.Point>();

      FBusyManager.StartEvent(
        LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FILL,
        2,
        null
      );
      try
      {
        InitBorders( dem, filled, queue );
        // After an abort during seeding, filled is only partly initialised, so FillSinks is not
        // run.
        if( FBusyManager.Aborted ) return;
        FillSinks( dem, filled, queue );
        if( FBusyManager.Aborted ) return;
      }
      finally
      {
        // The queue and both grids are freed before the layers are unlocked. This runs whether the
        // method finished, aborted or threw.
        object obj = queue;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        obj = dem;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        obj = filled;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        source.UnlockPixels( ref sourceLock );
        target.UnlockPixels( ref targetLock );
        FBusyManager.EndEvent();
      }
    }

    public bool  ApplySlope
    {
      get
      {
        return applySlope;
      }
      set
      {
        applySlope= value;
      }
    }
  }
}
namespace Internal
{
    internal class HydrologySink : HydrologyOperation
    {
        public HydrologySink()
        {
          avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
          cc6.VTki();
        }

        /// <summary>
        /// Performs the sink operation by handing source, extent and target to a flow-direction
        /// processor in Fill mode. The final argument is false here, where LZ4.QhK passes its
        /// ResolveFlat value in the same position.
        /// </summary>
        public void Sink( DRAROVEL_LayerPixel source,
          DRAROVEL_Extent extent, DRAROVEL_LayerPixel target )
        {
          checkLayers(
              source, target
          );

          // The processor gets this operation's busy manager, so its progress and abort state are
          // shared with the caller.
          HydrologyFlowDirectionProcessor
            filler= new HydrologyFlowDirectionProcessor(
              FBusyManager
              , FlowToolMode.Fill
            );
          try
          {
            filler.CalculateFlowDirection(
              source,
              extent,
              target,
              false
            );
          }
          finally
          {
            object obj = filler;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
          }
        }
    }
}
namespace Internal {
    /// <summary>
    /// Resolves flat areas, meaning cells where IsNoData is false and HasNoFlow holds, by building an
    /// integer gradient over each flat. The result either sets flow directions or raises elevations
    /// slightly.
    /// </summary>
    internal class HydrologyResolveFlat : HydrologyOperation
    {

        /// <summary>
        /// Builds the labels and gradient arrays for every flat that has an outlet. It finds flat
        /// edges, labels each flat from its low edges, then combines a distance from higher ground
        /// with a distance to the outlet into one integer gradient per cell. Both arrays are
        /// returned by reference, sized rows x cols.
        /// </summary>
        internal void BuildFlatGradients( HydrologyGrid dem,
          HydrologyGrid dirs, ref int[][] gradient, ref int[][] labels)
        {
          int
            labelCount ;
          TQueue<System.Drawing.Point> highEdges, lowEdges, labeledHighEdges;
            int[] flatHeight = null;
          highEdges = new
                    TQueue<System.Drawing.Point>();
          lowEdges = 
                 new TQueue<System.Drawing.Point>();
          labeledHighEdges = 
                 new TQueue<System.Drawing.Point>();
          try
          {
            int rows =dem.Height;
            int cols=dem.Width;
            int row= 0;
            int oldRows = 0;

            // Existing rows are kept only if their width still matches. Otherwise every row is
            // resized again. When the arrays passed in are null, as in ResolveFlats, every row is
            // a new zero-filled array, which matters because 0 means unlabeled or unvisited.
            if ( gradient != null )
            {
                oldRows = gradient.Length;
            }
            if ((oldRows > 0) && ( gradient[0].Length
              != cols))
            {
              oldRows= 0;
            }
            Array.Resize<int[]>( ref gradient,
              rows );
            for( row=oldRows; row <
              rows ; row++ )
            {
              Array.Resize<int>( ref
                gradient[ row ], cols );
            }

            oldRows = 0;
            if ( labels != null )
            {
                oldRows = labels.Length;
            }
            if ((oldRows > 0) && ( labels[0].Length
              != cols))
            {
              oldRows= 0;
            }
            Array.Resize<int[]>( ref labels,
              rows );
            for( row=oldRows; row <
              rows ; row++ )
            {
              Array.Resize<int>( ref
                labels[ row ], cols );
            }

            // Without any low edges no flat has an outlet. The method then returns with labels and
            // gradient still zero.
            FindFlatEdges( highEdges, lowEdges, dem, dirs);
            if( FBusyManager.Aborted) return;

            if ( lowEdges.Count == 0 ) return ;
            // labelCount is the next unused label, one more than the number of flats. For example,
            // two flats get labels 1 and 2, labelCount is 3, and flatHeight below has room for
            // index 2.
            labelCount = LabelFlats( lowEdges, ref labels,
            dem );
            if( FBusyManager.Aborted) return;
            if( highEdges != null )
            {
              foreach(
                System.Drawing.Point cell
                in
                highEdges
              )
              {
                if( labels[ cell.Y ][
                  cell.X] !=0
                )
                {
                  labeledHighEdges.Enqueue(
                    cell
                  );
                }
              }
            }
            // High edges of flats that were never labeled have no outlet and are dropped, so the
            // gradient passes only work inside labeled flats.
            if( labeledHighEdges.Count < highEdges.Count )
            {
              highEdges.Clear();
              while(!HydrologyUtils.IsQueueEmpty( labeledHighEdges) )
              {
                highEdges.Enqueue(
                  labeledHighEdges.Dequeue()
                );
              }
            }
            // flatHeight starts null, so this creates a zero-filled array indexed by label.
            // GradientAwayFromHigher writes it.
            Array.Resize<int>( ref
              flatHeight, labelCount );

            // This pass must run first. GradientTowardsLower reads the flatHeight and the positive
            // distances it leaves, after negating them.
            GradientAwayFromHigher( highEdges, flatHeight, labels, gradient
            ,dirs );
            if( FBusyManager.Aborted) return;

            GradientTowardsLower( lowEdges, flatHeight, labels, gradient
            ,dirs );
            if( FBusyManager.Aborted) return;
          }
          finally
          {
            object obj = lowEdges;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            obj = highEdges;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            obj = labeledHighEdges;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
          }
        }

        /// <summary>
        /// Starts a flood fill at each low edge that is not labeled yet, giving each new flat the
        /// next label from 1 upward. It returns that next unused label. An abort makes it return 0.
        /// </summary>
        internal int LabelFlats(
            TQueue<System.Drawing.Point> lowEdges, ref
            int[][] labels, HydrologyGrid dem )
        {
          int label;
          int result= 0;
               
          FBusyManager.StartEvent(
            LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_LABELS,
            lowEdges.Count,
            null
          );
          try
          {
            label=1;
            if( lowEdges != null )
            {
              foreach(
                System.Drawing.Point cell in
                lowEdges
              )
              {
                // A low edge already reached by an earlier flood belongs to the same flat and does
                // not start a new label.
                if( FBusyManager.PushEvent() ) return result;
                if( labels[ cell.Y ][ cell.X ]
                  == 0
                )
                {
                  LabelFlat(
                    cell, label, dem, labels );
                  label++;
                }
              }
            }
          }
          finally
          {
            FBusyManager.EndEvent();
          }
          result= label;
          return result;
        }


        internal void PrepareLayers( DRAROVEL_LayerPixel
          source, DRAROVEL_LayerPixel target )
        {
        }

        /// <summary>
        /// Sorts cells into the two queues. A low edge is a cell with a flow direction next to a
        /// no-flow cell of the same elevation, so the flat can drain through it. A high edge is a
        /// no-flow cell with a higher neighbour. Each cell is queued at most once, at the first
        /// matching neighbour.
        /// </summary>
        internal void FindFlatEdges( TQueue
          <System.Drawing.Point> highEdges,TQueue
        <System.Drawing.Point> lowEdges, HydrologyGrid
          dem, HydrologyGrid dirs)
        {
          int dir, col, row;
          int neighbourCol = 0;
          int neighbourRow = 0;
          int cellDir = 0;
          int neighbourDir = 0;

          FBusyManager.StartEvent(
            LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_EDGES,
            dem.Height,
            null
          );
          try
          {
            float elevation;
            float neighbourElevation;
            for( row=0; row < dem.Height;
              row++
            )
            {
              if( FBusyManager.PushEvent() ) return;
              for(
                col=0; col < dem.Width;
              col++
              )
              {
                // NoData in the direction grid is skipped, both for the cell and for each
                // neighbour. cellDir and neighbourDir receive the direction codes through the ref
                // arguments.
                if( dirs.IsNoData( row, col,
                  ref cellDir) ) continue;
                elevation=dem[row, col];
                for( dir=0; dir <= 7;
                  dir++ )
                {
                  HydrologyUtils.NeighbourCell( row, col,
                    dir, ref neighbourRow, ref neighbourCol );
                  if( !dirs.IsInside( neighbourRow, neighbourCol) )
                  continue;

                  if( dirs.IsNoData( neighbourRow,
                    neighbourCol, ref neighbourDir)
                  ) continue;

                  neighbourElevation=dem[neighbourRow, neighbourCol];
                  // The low-edge test compares elevations within about 1e-7. The high-edge test
                  // uses a strict less-than, so a no-flow cell beside equal or lower cells only is
                  // not a high edge.
                  if(
                    !HasNoFlow( cellDir )
                    &&
                    HasNoFlow( neighbourDir )
                    &&
                  LorlaRel.RENNORIX.__Global.GisIsSameValue(
                    elevation, neighbourElevation,
                      1.0000000116860974E-07)
                  )
                  {
                    lowEdges.Enqueue(
                      LorlaRel.RTL.__Global.Point( col, row ));
                    break;
                  }
                  else if(
                    HasNoFlow( cellDir )
                    &&
                    (elevation<neighbourElevation)
                  )
                  {
                    highEdges.Enqueue(
                      LorlaRel.RTL.__Global.Point( col,
                        row )
                    );
                    break;
                  }
                }
              }
            }
          }
          finally
          {
            FBusyManager.EndEvent();
          }
        }

        /// <summary>
        /// Breadth-first flood that writes label onto every cell connected to start at start's
        /// elevation, within about 1e-7. Cells at other elevations and cells that already carry any
        /// label are enqueued but dropped when dequeued, so each cell is labeled at most once.
        /// </summary>
        internal void LabelFlat(
            System.Drawing.Point start, int label,
          HydrologyGrid dem, int[][] labels )
        {
          int dir, col, row;
          int neighbourRow = 0;
          int neighbourCol = 0;
          float flatElevation;
          System.Drawing.Point cell;
             

            TQueue<System.Drawing.Point>
            queue = 
          new TQueue<System.Drawing.Point>();
          try
          {
             queue.Enqueue( start );
            // The flat's elevation is taken from the start cell, so every cell in a flat is
            // compared with that single value and not with its neighbour.
            flatElevation=dem[start.Y, start.X];
            while( !HydrologyUtils.IsQueueEmpty( queue ) )
            {
              cell=
                queue.Dequeue();
              col=cell.X;
              row=cell.Y;
              if(
                !( LorlaRel.RENNORIX.__Global.GisIsSameValue(
                  dem[row, col], flatElevation,
                1.0000000116860974E-07)
              )
              )
              {
                continue;
              }
              // Labels never overwrite each other; a cell reached by two floods keeps the first
              // label.
              if(
                labels[ row ][ col
                ] > 0
              )
              {
                continue;
              }
              labels[ row ][ col ]= label;
              for(
                dir=0;
                dir <= 7;
                dir++
              )
              {
                  HydrologyUtils.NeighbourCell(
                    row, col, dir, ref neighbourRow,
                    ref neighbourCol );
                // Neighbours are queued without checking their elevation or label here; both
                // checks happen when the cell is dequeued.
                if( dem.IsInside( neighbourRow, neighbourCol ) )
                {
                  queue.Enqueue(
                    LorlaRel.RTL.__Global.Point( neighbourCol,
                      neighbourRow )
                  );
                }
              }
            }
          }
          finally
          {
            object obj = queue;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
          }
        }

        /// <summary>
        /// Breadth-first pass out from the high edges through no-flow cells of the same label. Each
        /// cell gets the number of its ring: 1 for the high edges, 2 for their neighbours, and so
        /// on. flatHeight for each label ends as the highest ring reached in that flat.
        /// </summary>
        internal void GradientAwayFromHigher(
            TQueue<System.Drawing.Point> highEdges,
              int[] flatHeight, int[][] labels, int[][] gradient, HydrologyGrid dirs )
        {
          int dir, col, row;
          int neighbourCol = 0;
          int neighbourRow = 0;
          int loop = 1;
          // The (-1,-1) marker separates rings in the queue. Each time it is dequeued, loop
          // increases and the marker is queued again behind the next ring.
          System.Drawing.Point marker =
            LorlaRel.RTL.__Global.Point(
                  -1, -1);
          FBusyManager.StartEvent(
            LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_HIGHER,
            highEdges.Count+1,
            null);
          try
          {
            // With no high edges, the marker alone makes Count equal 1, so the loop below does not
            // run.
            highEdges.Enqueue( marker ) ;
            // The loop stops once only the marker is left, which means every ring has been
            // processed.
            while( highEdges.Count > 1 )
            {
              if( FBusyManager.PushEvent() ) return;
              System.Drawing.Point
                cell =
                 highEdges.Dequeue();
              col=cell.X;
              row=cell.Y;
              // Only the marker has col -1, since real cells have non-negative coordinates.
              if( col == -1)
              {
                loop++;
                highEdges.Enqueue( marker );
              }
              else if( gradient[ row ] [
                col ]
              > 0)
              {
                continue;
              }
              else
              {
                // loop is always at least 1, so a positive gradient marks a cell as visited.
                // Duplicates still in the queue are skipped on the earlier branch.
                gradient[ row ][ col ]= loop;
                // Rings are handed out in increasing order, so the last write per label is the
                // largest distance. For example, a flat whose farthest cell is 4 rings from higher
                // ground gets flatHeight 4.
                flatHeight[ labels[row][
                  col ]]=loop;

                for(
                  dir=0;
                  dir <= 7;
                  dir++
                )
                {
                  HydrologyUtils.NeighbourCell( row
                    , col,
                    dir, ref neighbourRow,
                  ref neighbourCol );
                  // Only no-flow cells of the same flat are expanded; cells that already drain
                  // elsewhere keep their direction and gradient 0.
                  if(
                  ( dirs.IsInside(
                    neighbourRow, neighbourCol )
                  )&& ( labels[ neighbourRow ][ neighbourCol ]
                  == labels[
                    row ][ col ] )&&
                  ( HasNoFlow( dirs.GetInt(
                    neighbourRow, neighbourCol ) ) )
                  )
                  {
                    highEdges.Enqueue(
                      LorlaRel.RTL.__Global.Point(
                        neighbourCol, neighbourRow) );
                  }
                }
              }
            }
          }
          finally
          {
            FBusyManager.EndEvent();
          }
        }

        /// <summary>
        /// Second breadth-first pass, out from the low edges. It combines the distance to the
        /// outlet with the inverted distance from higher ground, so cells near the outlet and far
        /// from higher ground get the smallest values.
        /// </summary>
        internal void GradientTowardsLower(
              TQueue<System.Drawing.Point> lowEdges,
            int[] flatHeight , int[][] labels, int[][] gradient, HydrologyGrid dirs )
        {
          int dir, row, col;
          int neighbourCol = 0 ;
          int neighbourRow= 0 ;
          int loop = 1 ;
          System.Drawing.Point marker =
            LorlaRel.RTL.__Global.Point(-1, -1);

          FBusyManager.StartEvent(
            LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_LOWER,
            lowEdges.Count+1,
            null);
          try
          {
            System.Drawing.Point
            cell;
            // Negating first turns every value from the previous pass into zero or less. A
            // positive value can then only mean the cell was visited in this pass.
            for (row = 0; row <= dirs.Height - 1; row++)
            {
              for (col = 0; col <= dirs.Width - 1; col++)
                gradient[row][col] = gradient[row][col] * -1;
            }
            // The same marker ring scheme as in GradientAwayFromHigher counts the distance from
            // the outlet.
            lowEdges.Enqueue(marker);  
            while( lowEdges.Count > 1 )
            {
              if( FBusyManager.PushEvent() ) return;
              cell = lowEdges.Dequeue();
              col = cell.X;
              row = cell.Y;
              if( col == -1)
              {
                loop++;
                lowEdges.Enqueue( marker );
              }
              else if( gradient[ row ][
                col ]>0)
              {
                continue;
              }
              else
              {
               // A cell reached by both passes gets flatHeight - away + 2*loop, which is always
               // positive because flatHeight is the largest away value in its flat. For example,
               // flatHeight 4, away value 1, loop 3 gives 4 - 1 + 6 = 9. A cell with away value 4
               // gives 6, so it is lower.
               if( gradient[ row ][ col ]!=0
                )
                {
                  gradient[row][col]=
                  flatHeight[labels[row][
                  col]]+gradient[row][
                  col]+2* loop;
                }
               else
               {
                 // A cell the first pass never reached, such as an outlet cell or a flat with no
                 // high edges, gets only the outlet term. For example, 2 for the first ring.
                 gradient[ row ][ col ]=2 *
                   loop;
               }
                for( dir= 0; dir <=
                  7; dir
                  ++)
                {
                  HydrologyUtils.NeighbourCell( row, col,
                    dir, ref neighbourRow,
                  ref neighbourCol );
                  // This uses the same expansion rule as the first pass: only same-label no-flow
                  // cells, so the wave stays inside the flat.
                  if( ( dirs.IsInside( neighbourRow, neighbourCol
                    )
                    )
                    &&
                    ( labels[ neighbourRow ][ neighbourCol ] ==
                      labels[ row ][ col ] )
                    &&
                    (
                    HasNoFlow( dirs.GetInt(
                    neighbourRow, neighbourCol ) ) )
                  )
                  {
                    lowEdges.Enqueue(
                      LorlaRel.RTL.__Global.Point(
                        neighbourCol, neighbourRow ) );
                  }
                }
              }
            }
          }
          finally
          {
            FBusyManager.EndEvent();
          }
        }

        /// <summary>
        /// Writes a direction code into dirs for every no-flow, non-NoData cell. It picks the
        /// same-label neighbour with the lowest gradient that is strictly below the cell's own
        /// value.
        /// </summary>
        internal void AssignFlatDirections(
           int[][] gradient, HydrologyGrid dirs, int[][] labels
        )
        {
          int row, col;
          int neighbourCol = 0 ;
          int neighbourRow = 0 ;
          int cellDir = 0 ;
          int lowest;
          int neighbourGradient;
          int dir;
          int bestDir;
          FBusyManager.StartEvent(
            LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_ALTER,
            dirs.Height,
            null );
          try
          {
            for(
              row=0;
              row <= dirs.Height - 1;
              row++ )
            {
              if( FBusyManager.PushEvent() ) return;
              for(
                col=0;
                col <= dirs.Width - 1;
                col++ )
              {
                if( dirs.IsNoData( row, col,
                  ref cellDir) ) continue;
                if(
                  !HasNoFlow( cellDir )
                )
                {
                  continue;
                }
                // The cell's own gradient is the starting bar, so only neighbours strictly lower
                // can be chosen.
                lowest=gradient[ row ][
                  col ];
                // bestDir starts at 0, so the code written is NeighbourCode(0) unless some
                // neighbour improves on it.
                bestDir=0;
                for(
                  dir=0;
                  dir <= 7;
                  dir++
                )
                {
                  HydrologyUtils.NeighbourCell( row,
                    col,
                    dir, ref neighbourRow, ref
                  neighbourCol );
                  if( !dirs.IsInside( neighbourRow, neighbourCol)
                    )
                  {
                    continue;
                  }

                  if(
                    labels[ neighbourRow ][
                      neighbourCol ] !=
                      labels[ row ][
                        col
                      ]
                  )
                  {
                    continue;
                  }

                  neighbourGradient=gradient[ neighbourRow
                  ][ neighbourCol ];

                  // On a tie, an odd direction replaces an even one already chosen, other than 0.
                  // For example, dir 2 with gradient 5 followed by dir 3 with gradient 5 switches
                  // to 3.
                  if(
                  ( neighbourGradient < lowest )
                  ||
                  ( ( neighbourGradient == lowest )
                    && ( bestDir > 0 )
                    && ( bestDir % 2 == 0 )
                    && ( dir % 2 == 1 )
                  )
                  )
                  {
                    lowest=neighbourGradient;
                    bestDir=dir;
                  }
                }
                // NeighbourCode turns the direction index into the code stored in the direction
                // grid.
                dirs[row, col] = HydrologyUtils.NeighbourCode( bestDir );
              }
            }
          }
          finally
          {
            FBusyManager.EndEvent();
          }
        }

        /// <summary>
        /// Writes a copy of dem to output, raising labeled flat cells by 0.001 per gradient unit so
        /// the flat gains a slope toward its outlet. For example, elevation 100 with gradient 9
        /// becomes 100.009. Unlabeled cells are copied unchanged.
        /// </summary>
        internal void AlterElevations( HydrologyGrid
          dem, int[][] gradient, int[][] labels, HydrologyGrid output)
        {
          FBusyManager.StartEvent(
            LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_ALTER,
            dem.Height,
            null );
          try
          {
            int col;
            int row;
            float elevation;
            for(
              row=0;
              row <= dem.Height - 1;
              row++
            )
            {
              if( FBusyManager.PushEvent() ) return;
              for(
                col=0;
                col <= dem.Width - 1;
                col++)
              {
                elevation= dem[row, col];
                if( labels[ row ][ col ]>0
                  )
                {
                  // The gradient can be negative for cells reached only from higher ground, and
                  // then the cell is lowered.
                  elevation=(float)(
                  elevation+(gradient[ row ][
                    col ] * 0.001));
                }
                output[row, col] = elevation;
              }
            }
          }
          finally
          {
            FBusyManager.EndEvent();
          }
        }

        /// <summary>
        /// A code counts as flowing only when it is non-negative and IsPowerOfTwo accepts it, so
        /// every negative code is treated as no-flow.
        /// </summary>
        internal bool HasNoFlow( int dir )
        {
          bool
            result;
          result=(( dir < 0 )
              || !( HydrologyUtils.IsPowerOfTwo(dir) )
          );
          return result;
        }

        /// <summary>
        /// Builds the flat gradients, then either writes adjusted elevations to output or, when
        /// output is null, writes new directions into dirs.
        /// </summary>
        internal void ResolveFlats( HydrologyGrid dem, HydrologyGrid
          dirs, HydrologyGrid output )
        {
          int[][] gradient = null;
          int[][] labels = null;

          FBusyManager.StartEvent(
            LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT,
            5,
            null
          );
          try
          {
            BuildFlatGradients(
              dem, dirs,
              ref gradient, ref labels );
            if( FBusyManager.Aborted )
            {
              return;
            }

            // With null output the direction grid itself is changed in place.
            if( output != null)
            {
              AlterElevations(
                dem, gradient, labels, output );
            }
            else
            {
              AssignFlatDirections(
                gradient, dirs, labels );
            }
          }
          finally
          {
            FBusyManager.EndEvent();
          }
        }

        public HydrologyResolveFlat()
        {
          avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
          cc6.VTki();
        }

        /// <summary>
        /// Public entry point. It checks and opens dem and dirs, locks both over the extent in
        /// dem's coordinate system, optionally prepares an output layer, and runs ResolveFlats.
        /// Grids are freed and every lock taken is released in the finally block.
        /// </summary>
        public void ResolveFlat( DRAROVEL_LayerPixel
              dem, DRAROVEL_LayerPixel dirs,
                DRAROVEL_Extent extent, DRAROVEL_LayerPixel
              output
          )
        {
          DRAROVEL_LayerPixelLock
            outputLock = null;

          checkLayers( dem, dirs );
          dem.Open();
          dirs.Open();

          // Both input locks use dem.CS, so the elevation and direction grids cover the same
          // cells.
          DRAROVEL_LayerPixelLock
            demLock=
            dem.LockPixels( 
              extent,
            dem.CS, false
            );

          DRAROVEL_LayerPixelLock
            dirsLock =
            dirs.LockPixels(
              extent,
              dem.CS, false
            );


          HydrologyGrid
            outputGrid,
            demGrid =
            new HydrologyGrid( demLock );

          HydrologyGrid
            dirsGrid =
            new HydrologyGrid( dirsLock );
          if( output != null
          )
          {
            checkLayers( dem, output );
            output.Open();
            output.MinHeight= 3.4e+38f;
            output.MaxHeight= -3.4e+38f;
            // Output is locked on demLock's actual extent and coordinate system, not the requested
            // extent, so its cells match the dem grid one for one.
            outputLock=
            output.LockPixels(
            demLock.Extent,
              demLock.CS,
              true
            );
            outputGrid=new HydrologyGrid(
          outputLock
            );
          }
          else
          {
            outputGrid=null;
          }

          try
          {
            ResolveFlats(
              demGrid, dirsGrid, outputGrid );
          }
          finally
          {
            object obj = demGrid;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            obj = dirsGrid;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            dem.UnlockPixels(
              ref demLock );
            dirs.UnlockPixels(
              ref dirsLock );
            // The output grid and lock exist only when an output layer was given, so they are
            // released only in that case.
            if( output
            != null
            )
            {
              obj = outputGrid;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
              output.UnlockPixels(
                ref outputLock );
            }
          }
        }
    }

    /// <summary>
    /// Computes flow directions in D8 mode through the shared processor; ResolveFlat decides
    /// whether flats are resolved too.
    /// </summary>
    internal class LZ4 : HydrologyOperation
    {
      private bool resolveFlat;

      public LZ4()
      {
        avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
        cc6.VTki();
        resolveFlat= false;
      }

      /// <summary>
      /// Hands the layers and extent to a D8 flow-direction processor and frees it afterwards, even
      /// on an exception. The ResolveFlat property is read at call time.
      /// </summary>
      public void QhK( DRAROVEL_LayerPixel
          source, DRAROVEL_Extent extent,
        DRAROVEL_LayerPixel target )
      {
        checkLayers(
              source, target
          );

        HydrologyFlowDirectionProcessor
          flow= new HydrologyFlowDirectionProcessor(
            FBusyManager
            , FlowToolMode.D8
          );
        try
        {
          flow.CalculateFlowDirection(
            source,
            extent,
            target,
            ResolveFlat
          );
        }
        finally
        {
          object obj = flow;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
        }
      }

      /// <summary>
      /// Starts false in the constructor and is passed straight to CalculateFlowDirection.
      /// </summary>
      public bool  ResolveFlat
      {
        get
        {
          return resolveFlat;
        }
        set
        {
          resolveFlat= value;
        }
      }
    }

    /// <summary>
    /// Wraps HydrologyAccumulationProcessor for pixel layers, handling opening, locking, grid
    /// creation and cleanup.
    /// </summary>
    internal class HydrologyFlowAccumulation : HydrologyOperation
    {
        public HydrologyFlowAccumulation()
        {
          avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
          cc6.VTki();
        }

        /// <summary>
        /// Locks source for reading and target for writing over the same extent in source.CS, then
        /// runs the accumulation on the two grids.
        /// </summary>
        public void FlowAccumulation( DRAROVEL_LayerPixel
          source, DRAROVEL_Extent extent, DRAROVEL_LayerPixel
          target )
        {
          checkLayers(
              source, target
          );
          source.Open();
          target.Open();
          // As in the fill, the target's height range starts inverted before any pixels are
          // written.
          target.MinHeight= 3.4e+38f;
          target.MaxHeight= -3.4e+38f;

          DRAROVEL_LayerPixelLock
            sourceLock =
              source.LockPixels( 
                extent, source.CS, false
              );
          DRAROVEL_LayerPixelLock
            targetLock =
              target.LockPixels( 
                extent, source.CS, true
              );

          HydrologyGrid
            sourceGrid=
              new HydrologyGrid( sourceLock );
          HydrologyGrid
            targetGrid=
              new HydrologyGrid( targetLock );

          HydrologyAccumulationProcessor
            accumulation= new HydrologyAccumulationProcessor(
            FBusyManager
          );
          try
          {
            accumulation.FlowAccumulation(
              sourceGrid, targetGrid
            );
          }
          finally
          {
            // Grids are freed before the locks they wrap are released; the processor is freed
            // last.
            object obj = sourceGrid;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            obj = targetGrid;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            source.UnlockPixels( ref sourceLock );
            target.UnlockPixels( ref targetLock );
            obj = accumulation;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
          }
        }
    }

    /// <summary>
    /// Extracts streams through HydrologyStreamProcessor with the current Threshold.
    /// </summary>
    internal class TZB : HydrologyOperation
    {
        public TZB()
        {
          avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
          cc6.VTki();
          FThreshold= 0;
        }

        /// <summary>
        /// Stream extraction. Threshold, initially 0, is passed to StreamBasin unchanged.
        /// </summary>
        public void HwV( DRAROVEL_LayerPixel
          source, DRAROVEL_Extent extent, DRAROVEL_LayerPixel
          target )
        {
          checkLayers(
              source, target
          );

          HydrologyStreamProcessor
            streams= new HydrologyStreamProcessor(
            FBusyManager
          );
          try
          {
            streams.StreamBasin(
              source,
              extent,
              target,
              Threshold
            );
          }
          finally
          {
            object obj = streams;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
          }
        }

        /// <summary>
        /// Read when HwV runs; changing it affects only later calls.
        /// </summary>
        public int  Threshold
        {
          get
          {
            return FThreshold;
          }
          set
          {
            FThreshold= value;
          }
        }
    }
}
