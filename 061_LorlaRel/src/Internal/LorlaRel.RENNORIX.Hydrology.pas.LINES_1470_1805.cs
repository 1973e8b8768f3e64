/*
 * Derives basin rasters, stream-order rasters and stream polylines from a flow-direction grid. The
 * entry points StreamBasin, StreamToVector and StreamOrder, along with StreamOrder's two wrappers,
 * first queue outlet cells. StreamOutlets finds those outlets from the flow directions, and
 * GridOutlets reads them from an outlets grid. The code then walks upstream from each queued cell
 * to the neighbours whose flow-direction value equals Kew for that direction. Basin delineation
 * spreads ids breadth-first through the queue. Stream ordering recurses, and when the depth cap is
 * reached it spills cells back into the same queue. Vectorising follows equal-order runs by
 * recursion and queues the branches. Walk state shared across recursive calls lives in
 * StreamTraceContext or GridStreamContext, both passed by ref.
 */
#pragma warning disable 1591

namespace Internal {
	using System;
	using System.Linq;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	/// <summary>
	/// Traces streams and basins over flow-direction grids held in HydrologyGrid wrappers, reporting progress
	/// through busyManager; every long loop returns early when PushEvent reports cancellation.
	/// </summary>
	internal class HydrologyStreamProcessor : HydrologyProcessor {
		/// <summary>
		/// Queues every cell of the outlet grid for which IsNoData returns false, tagging each with its
		/// cell value, and appends the same value to _values so the ids list matches the queued
		/// outlets.
		/// </summary>
		public void GridOutlets ( TQueue<DRAROVEL_Point3DInt> _outlets, HydrologyGrid _grid , TList<int> _values ) {
			int row, lastRow ;
			int value = 0 ;
			lastRow = _grid.Height - 1;
			row = 0;
			// The guarded do-while is a plain row loop; when the grid height is zero, nothing is
			// enqueued.
			if (row <= lastRow) do {
				for( int col = 0, lastCol = _grid.Width - 1; col <= lastCol; col++ ) {
					// IsNoData returning true skips the cell, so only cells it rejects become outlets.
					if(_grid.IsNoData(row, col, ref value))
						continue;

					// The point is built as (col, row, value), so X is the column, Y the row and Z
					// the outlet id; the exec methods read it back in the same way.
					_outlets.Enqueue(LorlaRel.RENNORIX.__Global.GisPoint3DInt(col, row, value));
					_values.Add(value);
				}
			}
			while (++row <= lastRow) ;
		}

          public void AccurateStreamsToVectorExec(
            TQueue<DRAROVEL_Point3DInt> _outlets,
            HydrologyGrid _flowDir,
            HydrologyGrid _stream,
            DRAROVEL_LayerVector _streamsVec,
            string _orderField,
            int _threshold)
         { // procedure AccurateStreamsToVectorExec
            // The context is a struct passed by ref into TraceStream, so the last_r and last_c
            // values written deep in the recursion are seen by later calls.
            HydrologyStreamProcessor.StreamTraceContext ctx = default(HydrologyStreamProcessor.StreamTraceContext);
            
            // The progress total is the outlet count at the start; branch cells that TraceStream
            // queues later add work beyond this total.
            busyManager.StartEvent( LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_UPSTREAM), _outlets.Count, null );

            ctx._flowdirLockEx = _flowDir;
            ctx._streamsVec = _streamsVec;
            ctx._orderField = _orderField;

            ctx.owner = this;
            ctx._streamLockEx = _stream;
            ctx._outlets = _outlets;
            // Starting far outside any grid means no real cell can match the previous-cell check
            // in TraceStream on the first step.
            ctx.last_r = -99999;
            ctx.last_c = -99999;

            // Both collections are shared by every trace in this run. StoreFinalData empties
            // points after each polyline, while visits keeps its counts until the run ends.
            TDictionary<ulong, int> visits = new TDictionary<ulong, int>();
            TList<Point> points = new TList<Point>();
            try
            {
               // loop through the list outlets while it is not empty
               while (!HydrologyUtils.IsQueueEmpty(ctx._outlets))
               {
                  // A cancellation returns through finally, so points and visits are still freed
                  // and EndEvent is still called.
                  if( busyManager.PushEvent() ) return ;

                  DRAROVEL_Point3DInt outlet = ctx._outlets.Dequeue();
                  int col = outlet.X;
                  int row = outlet.Y;
                  // The starting order is read from the stream grid at the outlet, not from
                  // outlet.Z; StreamToVector's outlets all carry Z = 1.
                  int order = ctx._streamLockEx.GetInt(row, col);
                  TraceStream(ref ctx, row, col, order, points, _threshold, visits );
               }
            }
            finally
            {
               object p = points;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               points = (TList<Point>)p;
               p = visits;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               visits = (TDictionary<ulong, int>)p;

               busyManager.EndEvent();
            }
         } // procedure AccurateStreamsToVectorExec

          public void StreamOrderExec(
            TQueue<DRAROVEL_Point3DInt> _outlets,
            HydrologyGrid _flowDir,
            HydrologyGrid _flowAcc,
            HydrologyGrid _stream,
            int _threshold,
            MFI _method)
         { // procedure StreamOrderExec
            // The struct is passed by ref into TraceGridStream, so every level of the recursion
            // shares outlets_q.
            HydrologyStreamProcessor.GridStreamContext ctx = default(HydrologyStreamProcessor.GridStreamContext);

            ctx.owner = this ;
            ctx._flowDirLockEx = _flowDir;
            ctx._flowAccLockEx = _flowAcc;
            ctx._streamLockEx = _stream;
            ctx.outlets_q = _outlets;
            // Reset so cells the trace never reaches keep the value Clear leaves.
            ctx._streamLockEx.Clear();
            // MFI.AP selects the rule in which only the highest-accumulation tributary keeps the
            // order. Any other value selects the rule in which a cell with exactly one tributary
            // passes its order on, and a cell with several tributaries passes on order + 1.
            bool useMaxAccumulation = _method == MFI.AP;
            
            busyManager.StartEvent( LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_UPSTREAM), ctx.outlets_q.Count, null );

            try 
            {
               while (!HydrologyUtils.IsQueueEmpty(ctx.outlets_q))
               {
                  if( busyManager.PushEvent() ) return ;

                  DRAROVEL_Point3DInt outlet = ctx.outlets_q.Dequeue();
                  int col = outlet.X;
                  int row = outlet.Y;
                  // Z is the starting order. StreamOutlets called with null ids sets it to 1, so
                  // outlets get order 1 and the order grows upstream.
                  int order = outlet.Z;
                  // Depth restarts at 0 for each dequeued cell, including cells that the depth cap
                  // pushed back into the queue.
                  int depth = 0 ;

                  TraceGridStream(ref ctx, row, col, order, _threshold, useMaxAccumulation, ref depth);
               }
            }
            finally
            {
               busyManager.EndEvent();
            }
         } // procedure StreamOrderExec

          public void StreamBasinRasterExec(
            TQueue<DRAROVEL_Point3DInt> _outlets,
            HydrologyGrid _flowDir,
            HydrologyGrid _basins,
            TDictionary<int, int> _basinSizes)
         { // procedure StreamBasinRasterExec
            
            // PushEvent fires once per dequeued cell, measured against a total of Height × Width.
            busyManager.StartEvent( LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_BASIN_DELINEATE), _flowDir.Height * _flowDir.Width, null );

            try
            {
               // A cell counts as unclaimed when IsNoData is true at the check below, so the
               // spread depends on Clear leaving cells in that state.
               _basins.Clear();

               while (!HydrologyUtils.IsQueueEmpty(_outlets))
               {
                  if( busyManager.PushEvent() ) return ;

                  DRAROVEL_Point3DInt cell = _outlets.Dequeue();
                  int col = cell.X;
                  int row = cell.Y;
                  int basinId = cell.Z;
                  // The outlet labels itself. In StreamBasin each id's size already starts at 1 to
                  // count this cell.
                  _basins.SetInt(row, col, basinId);

                  int lastDir = 7;
                  for( int dir = 0; dir <= lastDir; dir++ )
                  {
                     int nextRow = 0;
                     int nextCol = 0;
                     // Directions 0 to 7 visit the eight neighbours; NeighbourCell returns the row
                     // and column for dir.
                     HydrologyUtils.NeighbourCell(row, col, dir, ref nextRow, ref nextCol );

                     bool flowsIn;
                     int value = 0;
                     bool match = false;
                     if(!_flowDir.IsInside(nextRow, nextCol)) 
                        flowsIn = match;
                     else if(_flowDir.IsNoData(nextRow, nextCol, ref value)) 
                        flowsIn = match;
                     else
                     {
                        // A neighbour counts as flowing in only when its value equals Kew[dir];
                        // cells outside the grid or with no data never do.
                        match = value == LorlaRel.RENNORIX.__Global.Kew[dir];
                        flowsIn = match;
                     }

                     if (flowsIn)
                     {
                        // An unclaimed upstream cell joins this basin, adds 1 to its size and is
                        // queued so its own upstream neighbours are checked. For example, an
                        // outlet with two upstream cells, each fed by one more cell, ends at size
                        // 1 + 2 + 2 = 5.
                        if (_basins.IsNoData(nextRow, nextCol))
                        {
                           int size = 0;
                           // Sizes change only for ids already in _basinSizes; an id that is
                           // missing there is still spread but never counted.
                           if(_basinSizes.TryGetValue(basinId, out size))
                              _basinSizes.AddOrSetValue(basinId, size + 1);
                           _outlets.Enqueue(LorlaRel.RENNORIX.__Global.GisPoint3DInt(nextCol, nextRow, basinId));
                           _basins.SetInt(nextRow, nextCol, basinId);
                        }  
                        else
                        {
                           // A cell already claimed by another id is moved to this basin and that
                           // id's size drops by 1. The cell is not queued again, so the cells
                           // above it keep the id they already had.
                           int otherId = _basins.GetInt(nextRow, nextCol);
                           int size = 0;
                           if(_basinSizes.TryGetValue(otherId, out size))
                              _basinSizes.AddOrSetValue(otherId, size - 1);
                           _basins.SetInt(nextRow, nextCol, basinId);
                        }		
                     }
                  }
               }
            }
            finally
            {
               busyManager.EndEvent();
            }
         } // procedure StreamBasinRasterExec

          /// <summary>
          /// Takes as outlets the cells whose flow leaves the grid, reaches a cell IsNoData rejects, or
          /// reaches a neighbour that flows straight back; with _ids given, each outlet gets a
          /// running id 0, 1, 2 and so on, otherwise every outlet carries 1.
          /// </summary>
          public void StreamOutlets(TQueue<DRAROVEL_Point3DInt> _outlets, HydrologyGrid _flowDir, TList<int> _ids)
         { // procedure StreamOutlets
            int row , col ;
            int nextDir = 0 ;
            int dir = 0 ;

            bool storeIds;

            // With _ids null, the outlet ids are not collected and every outlet carries Z = 1.
            storeIds = _ids != null;
            busyManager.StartEvent( LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_BASIN_OUTLETS), _flowDir.Height, null );

            try
            {
               int cnt = 0;
               int lastRow = _flowDir.Height - 1;
               row = 0;
               if (row <= lastRow)
                  do
                  {
                     // Progress is reported once per row, against the row count given to
                     // StartEvent.
                     if( busyManager.PushEvent() ) return ;

                     int lastCol = _flowDir.Width - 1;
                     col = 0;
                     if (col <= lastCol)
                        do
                        {
                           // Inside a do-while, continue jumps to the while test, so ++col still
                           // runs and the scan moves on.
                           if(_flowDir.IsNoData(row, col, ref dir))
                              continue;
                           
                           // A negative side skips the neighbour test, so the cell is taken as an
                           // outlet.
                           int side = HydrologyUtils.NeighbourIndex(dir);

                           if (side >= 0 )
                           {
                              // The target cell is offset by ySB[side] in columns and ISi[side] in
                              // rows.
                              int nextCol = col + LorlaRel.RENNORIX.__Global.ySB[side];
                              int nextRow = row + LorlaRel.RENNORIX.__Global.ISi[side];

                              bool flowsOn;
                              if(!_flowDir.IsInside(nextRow, nextCol))
                                 flowsOn = false;
                              else if(_flowDir.IsNoData(nextRow, nextCol, ref nextDir))
                                 flowsOn = false;
                              else
                                 flowsOn = nextDir != LorlaRel.RENNORIX.__Global.Kew[side];

                              // The flow continues into a valid cell that does not point back, so
                              // this cell is not an outlet.
                              if (flowsOn)
                                 continue;
                           }  
                           // Outlets are numbered in row-major scan order. For example, three
                           // outlets get ids 0, 1 and 2, and _ids ends up as [0, 1, 2].
                           if(storeIds)
                           {
                              _ids.Add(cnt);
                              _outlets.Enqueue( LorlaRel.RENNORIX.__Global.GisPoint3DInt(col, row, cnt));
                              cnt++;
                           }
                           else
                           {
                              _outlets.Enqueue( LorlaRel.RENNORIX.__Global.GisPoint3DInt(col, row, 1));
                           }			
                        }
                        while (++col <= lastCol);
                  }
                  while (++row <= lastRow);
            }
            finally
            {
               busyManager.EndEvent();
            }
         } // procedure StreamOutlets

          /// <summary>
          /// Renumbers basins no smaller than _minSize to labels 0, 1, 2 in _ids order, calls SetNoData
          /// on every other labelled cell, and returns how many labels were kept.
          /// </summary>
          public int StreamBasinRasterLabel( HydrologyGrid _basins, TDictionary<int, int> _basinSizes, TList<int> _ids, int _minSize )
         { // function StreamBasinRasterLabel
            int label , col , row ;
            int basinId = 0 ;
            int size = 0 ;
            int count = 0;
            TDictionary<int, int> labels;
            
            labels = new TDictionary<int, int>();
            try
            {
               label = 0;
               // Labels follow the order of _ids and skip ids with no size entry or a size below
               // _minSize. For example, with sizes {0:5, 1:2, 2:9} and _minSize 3, the map is
               // {0→0, 2→1}, basin 1's cells become NoData, and the method returns 2.
               if (_ids != null)
                  foreach(int id in _ids)
                  {
                     if(!_basinSizes.TryGetValue(id, out size)) 
                        continue;
                     
                     if(size < _minSize) 
                        continue;
                      
                     labels.Add(id, label );
                     label++;
                  }

               busyManager.StartEvent( LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_BASIN_LABEL), _basins.Height, null );

               try
               {
                  int lastRow = _basins.Height - 1;
                  row = 0;
                  if (row <= lastRow)
                     do
                     {
                        // A cancellation returns 0, because count is set only after the scan; the
                        // grid may then be partly relabelled.
                        if( busyManager.PushEvent() ) return count ;

                        int lastCol = _basins.Width - 1;
                        col = 0;
                        if (col <= lastCol)
                           do
                           {
                              // IsNoData also reads the cell's id into basinId, so only labelled
                              // cells are touched.
                              if(!_basins.IsNoData(row, col, ref basinId))
                              {
                                 if(labels.TryGetValue(basinId, out label))
                                    _basins.SetInt(row, col, label);
                                 else
                                    _basins.SetNoData(row, col);
                              }
                           }
                           while (++col <= lastCol);
                     }
                     while (++row <= lastRow);
               }
               finally
               {
                  busyManager.EndEvent();
               }

               // The count of labels kept equals the highest new label plus one.
               count = labels.Count;
            }
            finally
            {
               object p = labels;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               labels = (TDictionary<int, int>)p;
            }

            return count;
         } // function StreamBasinRasterLabel

          public HydrologyStreamProcessor(DRAROVEL_BusyEventManager _busyEventManager ): base(_busyEventManager)
         {
         }

          public void StreamBasin(
            DRAROVEL_LayerPixel _flowDir,
            DRAROVEL_Extent _extent,
            DRAROVEL_LayerPixel _basins,
            int _minSize)
         { // procedure StreamBasin
            HydrologyStreamProcessor self = this ;
            self.StreamBasin(_flowDir, null, _extent, _basins, _minSize);
         } // procedure StreamBasin

          public void StreamBasin(
            DRAROVEL_LayerPixel _flowDir,
            DRAROVEL_LayerPixel _outletsLayer,
            DRAROVEL_Extent _extent,
            DRAROVEL_LayerPixel _basins,
            int _minSize = 0)
         { // procedure StreamBasin
            HydrologyStreamProcessor self = this;
            TQueue<DRAROVEL_Point3DInt> outlets ;
            TDictionary<int, int> basinSizes ;
            TList<int> ids ;
            DRAROVEL_LayerPixelLock flowDirLock, basinsLock , outletsLock = null ;
            HydrologyGrid flowDirEx, basinsEx;
            HydrologyGrid outletsEx = null ;
            int steps ;
            string caption ;

            bool noOutlets;

            noOutlets = !(_outletsLayer != null);
            _flowDir.Open();
            _basins.Open();
            // Starts the layer's height range inverted, with the minimum above the maximum.
            _basins.MinHeight = 3.4e+38f;
            _basins.MaxHeight = -3.4e+38f;
            flowDirLock = _flowDir.LockPixels(_flowDir.Extent, _flowDir.CS, false);
            // Both grids are locked over the flow-direction layer's extent and CS, so a row and
            // column index the same place in each.
            basinsLock = _basins.LockPixels(_flowDir.Extent, _flowDir.CS, true);
            flowDirEx = new HydrologyGrid( flowDirLock );
            basinsEx = new HydrologyGrid( basinsLock );

            if(noOutlets)
            {
               // Three progress steps cover outlets, spreading and labelling; the two-step case
               // has no labelling.
               steps = 3;
               caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_BASIN);
            }
            else
            {
               // The outlets grid uses the same extent and CS, so its cells line up with the flow
               // directions.
               outletsLock = _outletsLayer.LockPixels(_flowDir.Extent, _flowDir.CS, false);
               outletsEx = new HydrologyGrid( outletsLock );
               steps = 2;
               caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_BASIN);
            }

            outlets = new TQueue<DRAROVEL_Point3DInt>();
            basinSizes = new TDictionary<int, int>();
            ids = new TList<int>();
            busyManager.StartEvent(caption, steps, null);		

            try
            {
               // find outlets
               if(noOutlets)
                  self.StreamOutlets(outlets, flowDirEx, ids);
               else
                  self.GridOutlets(outlets, outletsEx, ids);

               // Return still runs finally, so every wrapper and lock is released.
               if(busyManager.Aborted) 
                  return ;

               // create a separate basin for each outlet
               if(ids != null)
                  foreach(int id in ids)
                     basinSizes.AddOrSetValue(id, 1);	

               self.StreamBasinRasterExec(outlets, flowDirEx, basinsEx, basinSizes);
            
               if(busyManager.Aborted) 
                  return ;
            
               // Labelling runs only for derived outlets; with an outlets layer, the basins keep
               // the grid values as their ids.
               if(noOutlets)
                  self.StreamBasinRasterLabel(basinsEx, basinSizes, ids, _minSize);
            }
            finally
            {
               object p ;

               // The outlets lock exists only when an outlets layer was given.
               if(!noOutlets)
               {
                  p = outletsEx;
                  LorlaRel.RTL.__Global.FreeObject( ref p );
                  outletsEx = (HydrologyGrid)p;
                  _outletsLayer.UnlockPixels( ref outletsLock );
               }

               p = outlets;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               outlets = (TQueue<DRAROVEL_Point3DInt>)p;
               p = basinSizes;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               basinSizes = (TDictionary<int, int>)p;
               p = basinsEx;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               basinsEx = (HydrologyGrid)p;
               p = flowDirEx;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               flowDirEx = (HydrologyGrid)p;

               // Unlock only after the HydrologyGrid wrappers over these locks are freed.
               _flowDir.UnlockPixels( ref flowDirLock );
               _basins.UnlockPixels( ref basinsLock );

               busyManager.EndEvent();
            }

         } // procedure StreamBasin
          public void StreamToVector(
            DRAROVEL_LayerPixel _flowDir,
            DRAROVEL_LayerPixel _stream,
            DRAROVEL_Extent _extent,
            DRAROVEL_LayerVector _streamsVec,
            string _orderField,
            int _threshold)
         { // procedure StreamToVector
            HydrologyStreamProcessor self = this;
            // Two progress steps: finding outlets, then tracing.
            busyManager.StartEvent(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_STREAMTOVEC), 2, null);
            
            
            TQueue<DRAROVEL_Point3DInt> outlets;

            // Both layers are locked over _extent, with the flow-direction CS for each, so the two
            // grids align cell for cell.
            DRAROVEL_LayerPixelLock flowDirLock = _flowDir.LockPixels(_extent, _flowDir.CS, false);
            DRAROVEL_LayerPixelLock streamLock = _stream.LockPixels(_extent, _flowDir.CS, false);
            HydrologyGrid flowDirEx = new HydrologyGrid(flowDirLock);
            HydrologyGrid streamEx = new HydrologyGrid(streamLock);
            outlets = new TQueue<DRAROVEL_Point3DInt>();

            try
            {
               // find outlets

               self.StreamOutlets(outlets, flowDirEx, null);
             
               // The outlets were found with null ids, so their Z is 1; the trace takes its orders
               // from the stream grid instead.
               self.AccurateStreamsToVectorExec(outlets, flowDirEx, streamEx, _streamsVec, _orderField, _threshold);
     
            }
            finally
            {
               object obj = outlets;
               LorlaRel.RTL.__Global.FreeObject(ref obj);
               outlets = (TQueue<DRAROVEL_Point3DInt>)obj;
               obj = flowDirEx;
               LorlaRel.RTL.__Global.FreeObject(ref obj);
               flowDirEx = (HydrologyGrid)obj;
               obj = streamEx;
               LorlaRel.RTL.__Global.FreeObject(ref obj);
               streamEx = (HydrologyGrid)obj;

               _flowDir.UnlockPixels(ref flowDirLock);
               _stream.UnlockPixels(ref streamLock);
               busyManager.EndEvent();
            }
         } // procedure StreamToVector

          public void StreamOrder(
             HydrologyGrid _flowDir, HydrologyGrid _flowAcc, HydrologyGrid _stream, int _threshold, MFI _method)
         { // procedure StreamOrder
            HydrologyStreamProcessor self = this ;
            // The grids arrive already wrapped, so their locks belong to the caller and are not
            // released here.
            busyManager.StartEvent(
               LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_STREAM_ORDER), 2, null);

            TQueue<DRAROVEL_Point3DInt> outlets;
            outlets = new TQueue<DRAROVEL_Point3DInt>();
            try
            {
               // find outlets
               self.StreamOutlets(outlets, _flowDir, null);

               // Works on the same queue StreamOutlets filled; the queue is freed afterwards even
               // if an exception is thrown.
               self.StreamOrderExec(outlets, _flowDir, _flowAcc, _stream, _threshold, _method);
            }
            finally
            {
               object obj = outlets;
               LorlaRel.RTL.__Global.FreeObject(ref obj);
               outlets = (TQueue<DRAROVEL_Point3DInt>)obj;
               busyManager.EndEvent();
            }
         }  // procedure StreamOrder

          public void StreamOrderELF(
            HydrologyGrid _flowDir,
            HydrologyGrid _flowAcc,
            HydrologyGrid _stream,
            int _threshold)
         { // procedure StreamOrderELF
            HydrologyStreamProcessor self = this;
            // Passes MFI.AP, which selects the highest-accumulation rule in TraceGridStream.
            self.StreamOrder(_flowDir, _flowAcc, _stream, _threshold, MFI.AP);
         } // procedure StreamOrderELF

          public void StreamOrderS3(
			  HydrologyGrid _flowDir,
              HydrologyGrid _flowAcc,
              HydrologyGrid _stream,
              int _threshold)
         { // procedure StreamOrderS3
            HydrologyStreamProcessor self = this;
            // Passes MFI._, which selects the tributary-count rule.
            self.StreamOrder(_flowDir, _flowAcc, _stream, _threshold, MFI._ );
         } // procedure StreamOrderS3
          internal static void StoreFinalData(
            ref HydrologyStreamProcessor.StreamTraceContext _ctx,
            int _order,
            TList<Point> _points)
         { // procedure StoreFinalData
            // A run of one point makes no line, but the list is still cleared below.
            if (_points.Count > 1)
            {
               double x ;
               double y ;
               double xmin;
               double ymax;
               DRAROVEL_Shape shp ;
               DRAROVEL_Point pixelSize;
               			
               pixelSize = _ctx._flowdirLockEx.PixelSize;
               xmin = _ctx._flowdirLockEx.Lock.Extent.XMin;
               ymax = _ctx._flowdirLockEx.Lock.Extent.YMax;
               shp = _ctx._streamsVec.CreateShape(DRAROVEL_ShapeType.Arc);
               shp.Lock(DRAROVEL_Lock.Projection);
               shp.AddPart();
               if(_points != null)
                  foreach(Point pt in _points)
                  {
                     // Points are placed at cell centres. For example, with xmin 100, a pixel
                     // width of 10 and col 2, x = 100 + 2.5 × 10 = 125; y counts down from ymax in
                     // the same way.
                     x = xmin + (pt.X + 0.5) * pixelSize.X;
                     y = ymax - (pt.Y + 0.5) * pixelSize.Y;
                     shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(x, y));
                  }
               shp.Unlock();

               // The order is written only when a field name was given.
               if (!LorlaRel.RTL.__Global.IsStringEmpty(_ctx._orderField))
                  shp.SetField(_ctx._orderField, _order);
            }
            // Clearing lets the caller reuse the same list for the next run.
            _points.Clear();
         } // procedure StoreFinalData

          internal static TList<DRAROVEL_Point3DInt> NeighbourStreamCells(
            ref HydrologyStreamProcessor.StreamTraceContext _ctx,
            int _row,
            int _col,
            int _threshold)
         { // function NeighbourStreamCells
            int order;
            TList<DRAROVEL_Point3DInt> cells;
            
            // The caller owns the returned list and frees it.
            cells = new TList<DRAROVEL_Point3DInt>();
            int lastDir = 7;
            for( int dir = 0; dir <= lastDir; dir++ )
            {

               int x = _col + LorlaRel.RENNORIX.__Global.ySB[dir];
               int y = _row + LorlaRel.RENNORIX.__Global.ISi[dir];
                
               bool flowsIn;
               int value = 0;
               bool match = false;
               if(!_ctx._flowdirLockEx.IsInside(y, x)) 
                  flowsIn = match;
               else if(_ctx._flowdirLockEx.IsNoData(y, x, ref value)) 
                  flowsIn = match;
               else
               {
                  // The inflow test is the same one used by StreamBasinRasterExec and
                  // FindFlowDirNeighbour.
                  match = value == LorlaRel.RENNORIX.__Global.Kew[dir];
                  flowsIn = match;
               }

               if (!flowsIn)
                  continue;
               
               order = _ctx._streamLockEx.GetInt(y, x);
               // Upstream cells whose stream-grid value is below _threshold are not counted as
               // branches.
               if (order < _threshold)
                  continue;
               
               cells.Add(LorlaRel.RENNORIX.__Global.GisPoint3DInt(x, y, order));
            }	
            return cells;
         } // function NeighbourStreamCells

          internal static void TraceStream(
            ref HydrologyStreamProcessor.StreamTraceContext _ctx,
            int _row,
            int _col,
            int _order,
            TList<Point> _points,
            int _threshold,
            TDictionary<ulong, int> _visits)
         { // procedure TraceStream
            // Below the threshold, nothing is added and _points is left unchanged.
            if (_order < _threshold)
                return;

            // The cell is added before its neighbours are searched, so each polyline starts at its
            // downstream end and runs upstream.
            _points.Add(LorlaRel.RTL.__Global.Point(_col, _row));
            int col, row, i, order;
            TList<DRAROVEL_Point3DInt> cells;
            
            cells = HydrologyStreamProcessor.NeighbourStreamCells(ref _ctx, _row, _col, _threshold);
            try
            {
               if (cells.Count == 0)		// the end of the stream reached
               {
                  HydrologyStreamProcessor.StoreFinalData(ref _ctx, _order, _points);
               }
               else
               {
                  ulong key = 0 ;
                  DRAROVEL_Point3DInt cell;
                  bool sameStream;
                  
                  // The walk stays on the same stream only when there is exactly one upstream
                  // neighbour and it has the same order.
                  if (cells.Count == 1)
                  {
                     cell = cells[0] ;
                     sameStream = cell.Z == _order;
                  }
                  else
                     sameStream = false;
                  
                  if (sameStream)
                  {
                     col = cells[0].X;
                     cell = cells[0] ;
                     row = cell.Y;
                     // Stepping back onto the previous cell would retrace the run, so the line is
                     // closed here instead.
                     if ((row == _ctx.last_r) && (col == _ctx.last_c))
                     {// avoid double segment in case when stream is one pixel wide
                        HydrologyStreamProcessor.StoreFinalData(ref _ctx, _order, _points);
                        return;
                     }
                     // This cell is recorded as the previous one before recursing, so the next
                     // step can detect a step back onto it.
                     _ctx.last_c = _col;
                     _ctx.last_r = _row;
                     HydrologyStreamProcessor.TraceStream(ref _ctx, row, col, _order, _points, _threshold, _visits);
                  }
                  else
                  {
                     // At a junction or an order change, the run up to this cell is written first;
                     // each branch then gets a two-point connector at the branch's order and is
                     // queued to start its own run.
                     HydrologyStreamProcessor.StoreFinalData(ref _ctx, _order, _points);
                     int last = cells.Count - 1;
                     i = 0;
                     if (i <= last)
                        do
                        {
                           cell = cells[i];
                           col = cell.X;
                           cell = cells[i];
                           row = cell.Y;
                           cell = cells[i];
                           order = cell.Z;
                           _points.Add(LorlaRel.RTL.__Global.Point(_col, _row));
                           _points.Add(LorlaRel.RTL.__Global.Point(col, row));
                           HydrologyStreamProcessor.StoreFinalData(ref _ctx, order, _points);
                           // The key is the junction cell, not the branch cell, so every branch
                           // leaving this cell shares one counter.
                           key = HydrologyUtils.CellKey(_row, _col);

                           DRAROVEL_Point3DInt next = LorlaRel.RENNORIX.__Global.GisPoint3DInt(col, row, order);
                           int visitCount = 0;
                           // The first branch stores a count of 1, and counts 1 to 8 each allow
                           // one more, so a single cell can queue at most nine branch starts in a
                           // run.
                           if (_visits.TryGetValue(key, out visitCount))
                           {
                              if (visitCount <= 8)
                              {
                                 _ctx._outlets.Enqueue(next);
                                 _visits.AddOrSetValue(key, visitCount + 1);
                              }
                           }
                           else
                           {
                              _ctx._outlets.Enqueue(next);
                              _visits.Add(key, 1);
                           }
                        }
                        while (++i <= last);
                  }
               }
            }
            finally
            {
               object p = cells;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               cells = (TList<DRAROVEL_Point3DInt>)p;
            }
         } // procedure TraceStream
         /// <summary>
         /// This is a struct, so every method takes it by ref to keep one shared state across the
         /// recursion.
         /// </summary>
         internal struct StreamTraceContext
         {
            public HydrologyGrid _flowdirLockEx;
            public DRAROVEL_LayerVector _streamsVec;
            public string _orderField;
            public HydrologyStreamProcessor owner;
            public HydrologyGrid _streamLockEx;
            public int last_r;
            public int last_c;
            public TQueue<DRAROVEL_Point3DInt> _outlets;
         }

          internal static TList<int> FindFlowDirNeighbour(
            ref HydrologyStreamProcessor.GridStreamContext _ctx,
            int _row,
            int _col,
            int _threshold,
            bool _useMaxAccumulation,
            ref int _mainIndex)
         { // function FindFlowDirNeighbour
            int acc, maxAcc;
            TList<int> dirs ;
            // Starting at int.MinValue makes the first qualifying neighbour the main one, and the
            // strict > keeps the earliest direction on ties. For example, accumulations 50, 80 and
            // 80 give mainIndex 1.
            maxAcc = int.MinValue;
            _mainIndex = -1;
            dirs = new TList<int>();
            int lastDir = 7;
            for( int dir = 0; dir <= lastDir; dir++ )
            {

               int col = _col + LorlaRel.RENNORIX.__Global.ySB[dir];
               int row = _row + LorlaRel.RENNORIX.__Global.ISi[dir];
               
               bool flowsIn;
               int value = 0;
               bool match = false;
               if(!_ctx._flowDirLockEx.IsInside(row, col)) 
                  flowsIn = match;
               else if(_ctx._flowDirLockEx.IsNoData(row, col, ref value)) 
                  flowsIn = match;
               else
               {
                  match = value == LorlaRel.RENNORIX.__Global.Kew[dir];
                  flowsIn = match;
               }

               if (!flowsIn)
                  continue;
               
               acc = _ctx._flowAccLockEx.GetInt(row, col);
               // The threshold here applies to flow accumulation, not to stream order.
               if (acc < _threshold)
                  continue;
               
               if (_useMaxAccumulation && acc > maxAcc)
               {
                  maxAcc = acc;
                  // mainIndex is a position in dirs, not a direction number; it stays -1 when the
                  // max rule is off or no neighbour qualifies.
                  _mainIndex = dirs.Count;
               }
               dirs.Add(dir);
            }

            return dirs ;
         } // function FindFlowDirNeighbour

          internal static void TraceGridStream(
            ref HydrologyStreamProcessor.GridStreamContext _ctx,
            int _row,
            int _col,
            int _order,
            int _threshold,
            bool _useMaxAccumulation,
            ref int _depth)
         { // procedure TraceGridStream
            int col , order, i, row;
            int mainIndex = 0 ;
            // Counts the active recursion levels; it is raised here and lowered at the end.
            _depth = _depth + 1;//only used to prevent stack overflow

            // The cell is written before its neighbours are explored, and cells the trace never
            // reaches keep the value Clear left.
            _ctx._streamLockEx.SetInt(_row, _col, _order);

            TList<int> dirs = HydrologyStreamProcessor.FindFlowDirNeighbour(ref _ctx, _row, _col, _threshold, _useMaxAccumulation, ref mainIndex);
            try
            {
               order = 0;
               // Tributary-count rule: for example, from order 2, a single upstream cell gets 2,
               // while each of three upstream cells gets 3.
               if (!_useMaxAccumulation)
               {
                  if (dirs.Count == 1)
                     order = _order;
                  else
                     order = _order + 1;
               }

               int last = dirs.Count - 1;
               i = 0;
               if (i <= last)
                  do
                  {
                     col = _col + LorlaRel.RENNORIX.__Global.ySB[dirs[i]];
                     row = _row + LorlaRel.RENNORIX.__Global.ISi[dirs[i]]; 

                     // Max rule: only the main neighbour keeps _order and every other neighbour
                     // gets _order + 1.
                     if (_useMaxAccumulation)
                     {
                        if (i == mainIndex)
                           order = _order;
                        else
                           order = _order + 1;
                     }

                     // The test is for exact equality. At depth 0x100000 the neighbours are queued
                     // with their orders, and StreamOrderExec later traces them starting again
                     // from depth 0.
                     if (_depth == 0x100000)
                        // too deep, continue from the outlets queue instead of recursion
                        _ctx.outlets_q.Enqueue(LorlaRel.RENNORIX.__Global.GisPoint3DInt(col, row, order));
                     else
                        HydrologyStreamProcessor.TraceGridStream(ref _ctx, row, col, order, _threshold, _useMaxAccumulation, ref _depth);
                  }
                  while (++i <= last);
            }
            finally
            {
               object p = dirs;
               LorlaRel.RTL.__Global.FreeObject( ref p );
               dirs = (TList<int>)p;
            }

            // Restores the caller's depth, so sibling branches start from the same level.
            _depth = _depth - 1;
         } // procedure TraceGridStream

		 /// <summary>
		 /// This is a struct passed by ref, so outlets_q is shared by StreamOrderExec and every
		 /// recursive TraceGridStream call.
		 /// </summary>
		 internal struct GridStreamContext
           {
			public HydrologyStreamProcessor owner;
            public HydrologyGrid _flowDirLockEx;
            public HydrologyGrid _flowAccLockEx;
            public HydrologyGrid _streamLockEx;
            public TQueue<DRAROVEL_Point3DInt> outlets_q;
           }
      }
}
