/*
 * Wraps locked raster pixel windows as zero-based grids and runs hydrology steps on elevation
 * layers: sink filling, flat resolution, accumulation, basins, watersheds and streams. Each public
 * operation first validates its layers with checkLayers, then either hands the work to a processor
 * object or, for flats, locks the pixels itself and wraps them in HydrologyGrid. Flat resolution
 * runs in a fixed order: find flat edges, label connected flats from their low edges, build a
 * gradient away from higher ground, combine it with a gradient toward lower ground, then either
 * raise elevations or rewrite no-flow directions. Long loops report to a shared busy manager and
 * stop early when it reports an abort.
 */
using System;
using System.Drawing;
using System.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	#region Support Structures

	/// <summary>
	/// Gives zero-based row and column access to a locked pixel window, together with the layer's
	/// no-data value and pixel size, so that the algorithms never deal with lock bounds directly.
	/// </summary>
	internal class HydrologyGrid
	{
		internal float FNoData;
		internal int   FWidth, FHeight;
		internal DRAROVEL_Point FPixelSize;
		internal DRAROVEL_LayerPixelLock FLock;
		/// <summary>
		/// Offsets into FLock.Grid that are added on every read and write; after the constructor,
		/// row 0 and column 0 of this grid map to FTop and FLeft.
		/// </summary>
		internal int FTop, FBottom, FLeft, FRight;

		public HydrologyGrid(
			DRAROVEL_LayerPixelLock _grid
		)
		{
			FLock = _grid;
			FNoData = FLock.Parent.NoDataValue;
			FTop = FLock.Bounds.Top;
			FBottom = FLock.Bounds.Bottom;
			FLeft = FLock.Bounds.Left;
			FRight = FLock.Bounds.Right;
			// Bounds are inclusive, hence the +1: Left 10 and Right 19 give a width of 10.
			FHeight = FBottom - FTop + 1;
			FWidth = FRight - FLeft + 1;
			// When the locked array is exactly window-sized, it holds only the window, so the
			// offsets are shifted to start at zero; otherwise they stay absolute and index into a
			// larger array. Example: Top 50 over a 100-row array gives FTop 0 and FBottom 99.
			if (LorlaRel.RTL.__Global.Point( FLock.Grid[0] != null ? FLock.Grid[0].Length : 0, FLock.Grid != null ? FLock.Grid.Length : 0 ) == LorlaRel.RTL.__Global.Point( FWidth, FHeight )) {
				FTop -= FLock.Bounds.Top;
				FBottom -= FLock.Bounds.Top;
				FLeft -= FLock.Bounds.Left;
				FRight -= FLock.Bounds.Left;
			}
			FPixelSize = FLock.PixelSize;
		}

		/// <summary>
		/// Checks against the window size, not the backing array; the neighbour loops call this
		/// before every read.
		/// </summary>
		public bool IsInside(
			int _row,
			int _col
		)
		{
			return _row >= 0 && _row < Height && _col >= 0 && _col < Width;
		}

		public bool IsNoData(
			int _row,
			int _col
		)
		{
			float value;

			return IsNoData( _row, _col, out value );
		}

		/// <summary>
		/// Matches the no-data value through GisIsSameValue rather than with ==, and returns the
		/// cell value in both cases.
		/// </summary>
		public bool IsNoData(
			int _row,
			int _col,
			out float _value
		)
		{
			_value = this[_row, _col];
			return LorlaRel.RENNORIX.__Global.GisIsSameValue( _value, FNoData );
		}

		/// <summary>
		/// Rounds the stored float with RoundS and returns the no-data test; _value is set even
		/// when the cell holds no data.
		/// </summary>
		public bool IsNoData(
			int _row,
			int _col,
			ref int _value
		)
		{
			float temp;
			bool result;

			result = IsNoData( _row, _col, out temp );
			_value = LorlaRel.RTL.__Global.RoundS( temp );
			return result;
		}

		/// <summary>
		/// x walks rows and y walks columns, so every cell of the window is overwritten.
		/// </summary>
		public void Fill(
			float _value
		)
		{
			int x, y;

			for (x = 0; x < Height; x++)
				for (y = 0; y < Width; y++)
					this[x,y] = _value;
		}

		public void Clear()
		{
			Fill( NoData );
		}

		/// <summary>
		/// The mask is read at the same row and column, so it needs at least this grid's size.
		/// Cells where the mask has no data become no-data, and all others become _value.
		/// </summary>
		public void ApplyMask(
			float _value,
			HydrologyGrid _mask
		)
		{
			int x, y;

			for (x = 0; x < Height; x++)
				for (y = 0; y < Width; y++)
					if (_mask.IsNoData( x, y ))
						SetNoData( x, y );
					else
						this[x,y] = _value;
		}

		/// <summary>
		/// With a threshold of 5, a source value of 4.9 or a no-data source gives no-data, and a
		/// value of 5 gives _value.
		/// </summary>
		public void ApplyThreshold(
			float _value,
			float _threshold,
			HydrologyGrid _source
		)
		{
			int x, y;
			float val;

			for (x = 0; x < Height; x++)
				for (y = 0; y < Width; y++)
				if (_source.IsNoData( x, y, out val ) || val < _threshold) SetNoData(x, y);
				else this[x,y] = _value;
		}

		public void SetNoData(
			int _row,
			int _col
		)
		{
			this[_row, _col] = FNoData;
		}

		public float this[int _row, int _col]
		{
			get => readValue( _row, _col );
			set => writeValue( _row, _col, value );
		}

		public int GetInt(
			int _row,
			int _col
		) => readIntValue( _row, _col );

		public void SetInt(
			int _row,
			int _col,
			int _value
		)
		{
			writeIntValue(_row, _col, _value);
		}

		public float NoData => FNoData;

		public DRAROVEL_LayerPixelLock Lock => FLock;

		public int Width => FWidth;

		public int Height => FHeight;

		public DRAROVEL_Point PixelSize => FPixelSize;

		/// <summary>
		/// No bounds check is done here; callers keep rows and columns inside the window with
		/// IsInside or loop limits.
		/// </summary>
		internal float readValue(
			int _row,
			int _col
		)
		{
			return FLock.Grid[_row + FTop][_col + FLeft];
		}

		internal void writeValue(
			int _row,
			int _col,
			float _value
		)
		{
			FLock.Grid[_row + FTop][_col + FLeft] = _value;
		}

		internal int readIntValue(
			int _row,
			int _col
		)
		{
			return LorlaRel.RTL.__Global.RoundS( this[_row, _col] );
		}

		/// <summary>
		/// The int is stored as a float, and GetInt reads it back through RoundS.
		/// </summary>
		internal void writeIntValue(
			int _row,
			int _col,
			int _value
		)
		{
			this[_row, _col] = _value;
		}
	}

	/// <summary>
	/// Base class for the operations. FBusyManager is not assigned here, yet the flat routines call
	/// it unconditionally, and the other operations pass it on to their processors.
	/// </summary>
	internal class HydrologyOperation
	{
		internal DRAROVEL_BusyEventManager FBusyManager;
		internal int FThreshold;

		public HydrologyOperation()
		{
			FThreshold = 0;
		}

		/// <summary>
		/// Throws EGIS_Exception in this order: a null layer, a layer that is not a grid image, an
		/// EPSG mismatch, then a mismatch of the X pixel size only.
		/// </summary>
		internal void checkLayers(
			DRAROVEL_LayerPixel _source,
			DRAROVEL_LayerPixel _target
		)
		{
			if (_source == null)
				throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERNOEXIST ), "", 0 );

			if (_target == null)
				throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERNOEXIST ), "", 0 );

			if (!_source.IsGridImage)
				throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _source.Name, 0 );

			if (!_target.IsGridImage)
				throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _target.Name, 0 );

			// Layers must share a coordinate system, and the value from HydrologyUtils.PixelSize must match on X;
			// the exception's last argument (0, 1 or 2) tells which check failed.
			if (_target.CS.EPSG != _source.CS.EPSG)
				throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _target.Name, 1 );

			DRAROVEL_Point targetPoint = HydrologyUtils.PixelSize( _target );
			if (targetPoint.X != HydrologyUtils.PixelSize( _source ).X)
				throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _target.Name, 2 );
		}
	}

	#endregion

	#region Processing routines

	/// <summary>
	/// Fills sinks by running the flow-direction processor in Fill mode on the DEM over the extent
	/// and writing the result to _output.
	/// </summary>
	internal class HydrologySinkFill : HydrologyOperation
	{
		public void Fill(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerPixel _output
		)
		{
			checkLayers( _dem, _output ); 
			var tool = new HydrologyFlowDirectionProcessor( FBusyManager, FlowToolMode.Fill );
			try {
				tool.CalculateFlowDirection( _dem, _extent, _output, false );
			}
			finally {
				// The processor is passed to FreeObject through an object temporary, because a ref
				// argument must have exactly the parameter's type; the same pattern appears in
				// every cleanup block below.
				object __o = tool; LorlaRel.RTL.__Global.FreeObject( ref __o ); tool = (HydrologyFlowDirectionProcessor)__o;
			}
		}
	}

	/// <summary>
	/// Resolves flat areas, meaning equal-height cells with no outflow, by giving them small
	/// gradients that lead toward lower edges and away from higher ground.
	/// </summary>
	internal class HydrologyFlats : HydrologyOperation
	{
		/// <summary>
		/// Sizes both arrays to the DEM, finds edges, labels flats and fills _flatMask with the
		/// combined gradient. Every early return still leaves both arrays sized, so the callers can
		/// index them safely.
		/// </summary>
		internal void computeFlatMask(
			HydrologyGrid _dem,
			HydrologyGrid _flowDir,
			ref int[][] _flatMask,
			ref int[][] _labels
		)
		{
			int labelCount;
			TQueue<Point> highEdges, lowEdges, filtered;
			int[]               flatHeight = null;

			highEdges = new TQueue<Point>();
			lowEdges = new TQueue<Point>();
			filtered = new TQueue<Point>();

			try {
				var rows = _dem.Height;
				var cols = _dem.Width;
				int i, start;

				i = 0;
				if (_flatMask != null)
					start = _flatMask.Length;
				else
					start = 0;

				// When the existing rows have a different width, every row is resized; otherwise
				// only the rows added by the outer resize are.
				if (start > 0 && _flatMask[0].Length != cols)
					start = 0;

				Array.Resize( ref _flatMask, rows );
				var last = rows - 1;
				for (i = start; i <= last; i++) 
					Array.Resize( ref _flatMask[i], cols );

				rows = _dem.Height;
				cols = _dem.Width;
				i = 0;
				if (_labels != null)
					start = _labels.Length;
				else
					start = 0;

				if (start > 0 && _labels[0].Length != cols)
					start = 0;

				Array.Resize( ref _labels, rows );
				last = rows - 1;
				for (i = start; i <= last; i++) 
					Array.Resize( ref _labels[i], cols );

				// With no low edges there is no flat that can drain. Labels then stay 0, and
				// alterElevations copies the DEM unchanged.
				findFlatEdges( highEdges, lowEdges, _dem, _flowDir );
				if (FBusyManager.Aborted)
					return;
				if (HydrologyUtils.IsQueueEmpty( lowEdges ))
					return;

				// labelCount is one more than the number of flats, so flatHeight can be indexed by
				// label directly and slot 0 is unused.
				labelCount = labelFlats( lowEdges, ref _labels, _dem );
				if (FBusyManager.Aborted)
					return;

				// High edges that no low-edge flood fill reached, and so have label 0, are
				// dropped, because their flat has no outlet to drain to.
				foreach (Point pt in highEdges)
				if (_labels[pt.Y][pt.X] != 0) filtered.Enqueue( pt );

				if (filtered.Count < highEdges.Count)
				{
					highEdges.Clear();
					while (!HydrologyUtils.IsQueueEmpty( filtered ))
					{
						highEdges.Enqueue( filtered.Dequeue() );
					}
				}

				Array.Resize( ref flatHeight, labelCount );
				awayFromHigher( highEdges, flatHeight, _labels, _flatMask, _flowDir );
				if (FBusyManager.Aborted)
					return;

				towardsLower( lowEdges, flatHeight, _labels, _flatMask, _flowDir );
				if (FBusyManager.Aborted)
					return;
			}
			finally {
				object __o = lowEdges; LorlaRel.RTL.__Global.FreeObject( ref __o ); lowEdges = (TQueue<Point>)__o; 
				__o = highEdges; LorlaRel.RTL.__Global.FreeObject( ref __o ); highEdges = (TQueue<Point>)__o; 
				__o = filtered; LorlaRel.RTL.__Global.FreeObject( ref __o ); filtered = (TQueue<Point>)__o;
			}
		}

		/// <summary>
		/// Flood-fills one flat from each low edge that is still unlabelled, numbering the flats
		/// from 1. Low edges that an earlier fill already covered are skipped. It returns the next
		/// unused label, so two flats give 3; on an abort it returns 0.
		/// </summary>
		internal int labelFlats(
			TQueue<Point> _lowEdges,
			ref int[][] _labels,
			HydrologyGrid _dem
		)
		{
			int label;

			int result = 0;
			FBusyManager.StartEvent(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_LABELS, _lowEdges.Count); 

			try {
			label = 1;
			if (_lowEdges != null)
			foreach (Point pt in _lowEdges)
			{
				if (FBusyManager.PushEvent()) return result;
				if (_labels[pt.Y][pt.X] == 0)
				{
					labelFlat( pt, label, _dem, _labels );
					label++;
				}
			}
		}
		finally {
			FBusyManager.EndEvent(); 
		}
		result = label; return result;
		}

		internal void prepare(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_LayerPixel _output
		)
		{
		}

		/// <summary>
		/// Scans every cell that has valid flow data and queues at most one edge per cell as
		/// (col,row). A low edge drains itself, has a no-flow neighbour and equals that neighbour's
		/// height; a high edge has no flow itself and a higher neighbour.
		/// </summary>
		internal void findFlatEdges(
			TQueue<Point> _highEdges,
			TQueue<Point> _lowEdges,
			HydrologyGrid _dem,
			HydrologyGrid _flowDir
		)
		{
			int n, col, row;
			float height, neighborHeight;
			int nbCol = 0;
			int nbRow = 0;
			int dir = 0;
			int nbDir = 0;

			FBusyManager.StartEvent(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_EDGES, _dem.Height); 
			try {
			var lastRow = _dem.FHeight - 1;
			for (row = 0; row <= lastRow; row++) 
			{
				if (FBusyManager.PushEvent()) return;
				var lastCol = _dem.FWidth - 1;
				for (col = 0; col <= lastCol; col++) 
				{
					if (_flowDir.IsNoData( row, col, ref dir )) continue;
					height = _dem[row, col];
					var lastDir = 7;
					for (n = 0; n <= lastDir; n++) 
					{
						// Direction index n runs from 0 to 7; HydrologyUtils.NeighbourCell gives the neighbor's
						// coordinates for that index.
						HydrologyUtils.NeighbourCell( row, col, n, ref nbRow, ref nbCol );
						if (!_flowDir.IsInside( nbRow, nbCol )) continue;
						if (_flowDir.IsNoData( nbRow, nbCol, ref nbDir )) continue;
						neighborHeight = _dem[nbRow, nbCol];
						if (!hasNoFlow( dir ) && hasNoFlow( nbDir ) && LorlaRel.RENNORIX.__Global.GisIsSameValue( height, neighborHeight )) {
							_lowEdges.Enqueue( LorlaRel.RTL.__Global.Point( col, row ) );
							// The break stops further neighbours from queuing the same cell twice;
							// the low-edge test is tried first for each neighbour.
							break;
						}
						else if (hasNoFlow( dir ) && height < neighborHeight) {
							_highEdges.Enqueue( LorlaRel.RTL.__Global.Point( col, row ) );
							break;
						}
					}
				}
			}
		}
		finally {
			FBusyManager.EndEvent(); 
		}
		}

		/// <summary>
		/// Breadth-first fill that sets _label on every 8-connected cell whose height equals the
		/// start cell's height, whatever its flow direction. A cell can be queued several times,
		/// and the labels&gt;0 check discards the repeats.
		/// </summary>
		internal void labelFlat(
			Point _start,
			int _label,
			HydrologyGrid _dem,
			int[][] _labels
		)
		{
			int n, row, col;
			int nbCol = 0, nbRow = 0;
			float height;
			Point pt;

			var queue = new TQueue<Point>();
			try {
			queue.Enqueue( _start );
			height = _dem[_start.Y, _start.X];
			while (!HydrologyUtils.IsQueueEmpty( queue ))
			{
				pt = queue.Dequeue();

				col = pt.X;
				row = pt.Y;
				if (!LorlaRel.RENNORIX.__Global.GisIsSameValue( _dem[row, col], height )) continue;
				if (_labels[row][col] > 0) continue;
				_labels[row][col] = _label;
				var lastDir = 7;
				for (n = 0; n <= lastDir; n++) 
				{
					HydrologyUtils.NeighbourCell( row, col, n, ref nbRow, ref nbCol );
					if (_dem.IsInside( nbRow, nbCol ))
						queue.Enqueue( LorlaRel.RTL.__Global.Point( nbCol, nbRow ) );
				}
			}
		}
		finally {
			object __o = queue; LorlaRel.RTL.__Global.FreeObject( ref __o ); queue = (TQueue<Point>)__o; 
		}
		}

		/// <summary>
		/// Breadth-first pass from the high edges over same-label no-flow cells. Each reached cell
		/// gets its ring number, starting at 1 for the edges, so values grow with distance from
		/// higher ground.
		/// </summary>
		internal void awayFromHigher(
			TQueue<Point> _highEdges,
			int[] _flatHeight,
			int[][] _labels,
			int[][] _flatMask,
			HydrologyGrid _flowDir
		)
		{
			int n, row, col;
			int nbCol = 0, nbRow = 0, loops = 1;
			// The (-1,-1) marker separates the rings; each time it is dequeued, loops goes up by
			// one and the marker is requeued behind the next ring.
			var marker = LorlaRel.RTL.__Global.Point( -1, -1 );

			FBusyManager.StartEvent(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_HIGHER, _highEdges.Count + 1); 
			try {
			_highEdges.Enqueue( marker );
			// The count is compared with 1 because the marker itself always stays queued; the loop
			// ends once only the marker is left.
			while (_highEdges.Count > 1) {
				if (FBusyManager.PushEvent()) return;
				Point pt = _highEdges.Dequeue();
				col = pt.X; row = pt.Y;
				if (col == -1) {
					loops++;
					_highEdges.Enqueue( marker ); 
				}
				else {
					if (_flatMask[row][col] > 0) continue;
					_flatMask[row][col] = loops;
					// Rings are processed in increasing order, so flatHeight ends up holding the
					// largest ring reached on each flat.
					_flatHeight[_labels[row][col]] = loops;
					var lastDir = 7;
					for (n = 0; n <= lastDir; n++) 
					{
						HydrologyUtils.NeighbourCell( row, col, n, ref nbRow, ref nbCol );
						if (_flowDir.IsInside( nbRow, nbCol ) && _labels[nbRow][nbCol] == _labels[row][col] && hasNoFlow( _flowDir.GetInt( nbRow, nbCol ) ))
							_highEdges.Enqueue( LorlaRel.RTL.__Global.Point( nbCol, nbRow ) );
					}
				}
			}
		}
		finally {
			FBusyManager.EndEvent(); 
		}
		}

		/// <summary>
		/// Second breadth-first pass, run from the low edges, that mixes twice the distance to
		/// lower ground with the inverted away-from-higher value.
		/// </summary>
		internal void towardsLower(
			TQueue<Point> _lowEdges,
			int[] _flatHeight,
			int[][] _labels,
			int[][] _flatMask,
			HydrologyGrid _flowDir
		)
		{
			int n, row, col;
			int nbCol = 0, nbRow = 0, loops = 1;
			Point marker = LorlaRel.RTL.__Global.Point( -1, -1 );

			FBusyManager.StartEvent(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_LOWER, _lowEdges.Count + 1); 
			try {
			var lastRow = _flowDir.Height - 1;
			for (row = 0; row <= lastRow; row++) 
			{
				var lastCol = _flowDir.Width - 1;
				for (col = 0; col <= lastCol; col++) 
				{
					// After negation every earlier value is 0 or less, so a positive value means
					// the cell has already been reached in this pass.
					_flatMask[row][col] = -1 * _flatMask[row][col];
				}
			}
			_lowEdges.Enqueue( marker );
			while (_lowEdges.Count > 1) {
				if (FBusyManager.PushEvent()) return;
				Point pt = _lowEdges.Dequeue();
				col = pt.X; row = pt.Y;
				if (col == -1) {
					loops++;
					_lowEdges.Enqueue( marker ); 
				}
				else {
					if (_flatMask[row][col] > 0) continue;
					// Example: a flat with flatHeight 3 and a cell that held 1, reached in ring 2,
					// gives 3 - 1 + 4 = 6, while an untouched cell in ring 1 gives 2. The result
					// is at least 2, because flatHeight is the largest value stored for that flat.
					if (_flatMask[row][col] != 0)
					_flatMask[row][col] = _flatHeight[_labels[row][col]] + _flatMask[row][col] + (2 * loops);
					else
					_flatMask[row][col] = (2 * loops);
					var lastDir = 7;
					for (n = 0; n <= lastDir; n++) 
					{
						HydrologyUtils.NeighbourCell( row, col, n, ref nbRow, ref nbCol );
						if (_flowDir.IsInside( nbRow, nbCol ) && _labels[nbRow][nbCol] == _labels[row][col] && hasNoFlow( _flowDir.GetInt( nbRow, nbCol ) ))
							_lowEdges.Enqueue( LorlaRel.RTL.__Global.Point( nbCol, nbRow ) );
					}
				}
			}
		}
		finally {
			FBusyManager.EndEvent(); 
		}
		}

		/// <summary>
		/// For each valid cell with no outflow, picks the neighbour in the same flat whose mask
		/// value is lowest and below the cell's own value, and writes that direction's code into
		/// _flowDir in place.
		/// </summary>
		internal void resolveFlowDirections(
			int[][] _flatMask,
			HydrologyGrid _flowDir,
			int[][] _labels
		)
		{
			int col, row;
			int nbCol    = 0, nbRow = 0, dir = 0;

			FBusyManager.StartEvent(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_ALTER, _flowDir.Height); 
			try {
			var lastRow = _flowDir.Height - 1;
			for (row = 0; row <= lastRow; row++) 
			{
				if (FBusyManager.PushEvent()) return;
				var lastCol = _flowDir.Width - 1;
				for (col = 0; col <= lastCol; col++) 
				{
					if (_flowDir.IsNoData( row, col, ref dir )) continue;
					if (!hasNoFlow( dir )) continue;

					var val = _flatMask[row][col];
					int bestDir = 0;
					var lastDir = 7;
					for (int n = 0; n <= lastDir; n++) 
					{
						HydrologyUtils.NeighbourCell( row, col, n, ref nbRow, ref nbCol );
						if (!_flowDir.IsInside( nbRow, nbCol )) continue;
						if (_labels[nbRow][nbCol] != _labels[row][col]) continue;
						var val2 = _flatMask[nbRow][nbCol];
						// A strictly lower value always wins. On a tie, an odd index replaces a
						// chosen even index above 0.
						if (val2 < val || (val2 == val && bestDir > 0 && (bestDir % 2) == 0 && n % 2 == 1)) {
							val = val2;
							bestDir = n;
						}
					}

					_flowDir[row, col] = HydrologyUtils.NeighbourCode( bestDir );
				}
			}
		}
		finally {
			FBusyManager.EndEvent(); 
		}
		}

		/// <summary>
		/// Copies the DEM to _output, raising each labelled cell by its mask times 0.001; a mask of
		/// 6 adds 0.006. Cells outside any flat keep their height.
		/// </summary>
		internal void alterElevations(
			HydrologyGrid _dem,
			int[][] _flatMask,
			int[][] _labels,
			HydrologyGrid _output
		)
		{
			int col, row;
			float height;

			FBusyManager.StartEvent(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT_ALTER, _dem.Height); 
			try {
			var lastRow = _dem.Height - 1;
			for (row = 0; row <= lastRow; row++) 
			{
				if (FBusyManager.PushEvent()) return;
				var lastCol = _dem.Width - 1;
				for (col = 0; col <= lastCol; col++) 
				{
					height = _dem[row, col];
					if (_labels[row][col] > 0)
						height = (float)(height + _flatMask[row][col] * 0.001);
					_output[row, col] = height;
				}
			}
		}
		finally {
			FBusyManager.EndEvent(); 
		}
		}

		internal bool hasNoFlow(
			int _direction
		)
		{
			// A negative code, or one that HydrologyUtils.IsPowerOfTwo rejects, means the cell has no defined outflow.
			bool result = _direction < 0 || !HydrologyUtils.IsPowerOfTwo( _direction );
			return result;
		}

		/// <summary>
		/// When an output grid is given, elevations are adjusted; otherwise the flow-direction grid
		/// is rewritten in place. The busy event is opened with a count of 5.
		/// </summary>
		internal void processFlats(
			HydrologyGrid _dem,
			HydrologyGrid _flowDir,
			HydrologyGrid _output
		)
		{
			int[][] flatMask = null;
			int[][] labels = null;

			FBusyManager.StartEvent(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_HYDROLOGY_FLAT, 5); 
			try {
			computeFlatMask( _dem, _flowDir, ref flatMask, ref labels );
			if (FBusyManager.Aborted) return;
			if (_output != null)
				alterElevations( _dem, flatMask, labels, _output );
			else
				resolveFlowDirections( flatMask, _flowDir, labels );
		}
		finally {
			FBusyManager.EndEvent(); 
		}
		}

		/// <summary>
		/// Locks the DEM and the flow directions over _extent in the DEM's coordinate system. The
		/// output, when present, is locked over the DEM lock's actual extent and coordinate system,
		/// so all three grids cover the same window.
		/// </summary>
		public void ResolveFlats(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_LayerPixel _flowDir,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerPixel _output
		)
		{
			DRAROVEL_LayerPixelLock outputLock = null;

			checkLayers( _dem, _flowDir );

			_dem.Open();
			_flowDir.Open();
			var demLock = _dem.LockPixels( _extent, _dem.CS, false );
			var dirLock = _flowDir.LockPixels( _extent, _dem.CS, false );
			HydrologyGrid outputGrid;
			var demGrid = new HydrologyGrid ( demLock );
			var dirGrid = new HydrologyGrid ( dirLock );
			if (_output != null)
			{
				checkLayers( _dem, _output );
				_output.Open();
				// Before any pixels are written, MinHeight is set near the top of the float range
				// and MaxHeight near the bottom.
				_output.MinHeight = 3.4e+38f;
				_output.MaxHeight = -3.4e+38f;
				outputLock = _output.LockPixels( demLock.Extent, demLock.CS, true );
				outputGrid = new HydrologyGrid ( outputLock );
			}
			else
				outputGrid = null;

			try {
				processFlats( demGrid, dirGrid, outputGrid );
			}
			finally {
				object __o = demGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); demGrid = (HydrologyGrid)__o; 
				__o = dirGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); dirGrid = (HydrologyGrid)__o; 

				_dem.UnlockPixels( ref demLock );
				_flowDir.UnlockPixels( ref dirLock );
				if (_output != null) {
					__o = outputGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); outputGrid = (HydrologyGrid)__o; 

					_output.UnlockPixels( ref outputLock );
				}
			}
		}
	}

	/// <summary>
	/// Despite its name, it runs the accumulation processor's FlowAccumulation over the locked DEM
	/// window and writes the result into the locked output window.
	/// </summary>
	internal class HydrologyFlowDirection : HydrologyOperation
	{
		public void Generate(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerPixel _output
		)
		{
			checkLayers( _dem, _output ); 
			_dem.Open();
			_output.Open();
			_output.MinHeight = 3.4e+38f;
			_output.MaxHeight = -3.4e+38f;

			DRAROVEL_LayerPixelLock demLock = _dem.LockPixels( _extent, _dem.CS, false );
			DRAROVEL_LayerPixelLock outputLock = _output.LockPixels( _extent, _dem.CS, true );
			HydrologyGrid demGrid     = new HydrologyGrid ( demLock );
			HydrologyGrid outputGrid  = new HydrologyGrid ( outputLock );
			var tool     = new HydrologyAccumulationProcessor ( FBusyManager );
			try {
				tool.FlowAccumulation( demGrid, outputGrid );
			}
			finally {
				object __o = demGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); demGrid = (HydrologyGrid)__o; 
				__o = outputGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); outputGrid = (HydrologyGrid)__o; 

				_dem.UnlockPixels( ref demLock ); 
				_output.UnlockPixels( ref outputLock );
				__o = tool; LorlaRel.RTL.__Global.FreeObject( ref __o ); tool = (HydrologyAccumulationProcessor)__o; 
			}
		}
	}

	/// <summary>
	/// Derives basins by running the stream processor's StreamBasin on the DEM with the current
	/// Threshold, which starts at 0.
	/// </summary>
	internal class HydrologyBasins : HydrologyOperation
	{
		public HydrologyBasins()
		{
			FThreshold = 0;
		}

		public void Generate(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerPixel _output
		)
		{
			checkLayers( _dem, _output ); 
			var tool = new HydrologyStreamProcessor ( FBusyManager );
			try {
				tool.StreamBasin( _dem, _extent, _output, Threshold );
			}
			finally {
				object __o = tool; LorlaRel.RTL.__Global.FreeObject( ref __o ); tool = (HydrologyStreamProcessor)__o; 
			}
		}

		public int Threshold
		{
			get => FThreshold; set => FThreshold = value;
		}
	}

	internal class HydrologyWatershed : HydrologyOperation
	{
		internal void buildOutletsGrid(
			DRAROVEL_LayerPixel _outlets,
			DRAROVEL_LayerPixel _dem
		)
		{
			_outlets.Build( true, _dem.CS, _dem.Extent, _dem.BitWidth, _dem.BitHeight ); 
			_outlets.Name = "outlets";
			_outlets.Params.Pixel.Antialias = false;
			_outlets.Params.Pixel.GridShadow = false;
		}

		/// <summary>
		/// Rasterizes outlet vectors into a temporary grid matching the DEM, then derives
		/// watersheds from it with GenerateFromGrid.
		/// </summary>
		public void GenerateFromVector(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_LayerVector _outlets,
			String _field,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerPixel _output
		)
		{
			checkLayers( _dem, _output ); 
			String fieldName;
			int fieldIndex = _outlets.FindField( _field );
			// Falls back to GIS_UID when the field is missing, has an index of 100000 or more, or
			// is not numeric.
			if (fieldIndex < 0 || fieldIndex >= 100000 || _outlets.Fields[fieldIndex].FieldType != DRAROVEL_FieldType.Number)
				fieldName = "GIS_UID";
			else
				fieldName = _field;

			var outletsGrid = new DRAROVEL_LayerPixel ();
			var converter = new DRAROVEL_PointCloudToGrid();
			try {
				buildOutletsGrid( outletsGrid, _dem );
				// Assignment First and a window size of 1 put each outlet value into a single
				// cell.
				converter.Assignment = DRAROVEL_PointCloudAssignment.First;
				converter.WindowSize =  1;
				converter.Generate( _outlets, _extent, fieldName, outletsGrid, _extent ); 

				GenerateFromGrid( _dem, outletsGrid, _extent, _output );
			}
			finally {
				object __o = outletsGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); outletsGrid = (DRAROVEL_LayerPixel)__o; 
				__o = converter; LorlaRel.RTL.__Global.FreeObject( ref __o ); converter = (DRAROVEL_PointCloudToGrid)__o; 
			}
		}

		/// <summary>
		/// Both the outlet grid and the output are checked against the DEM before StreamBasin runs
		/// with a threshold of 0.
		/// </summary>
		public void GenerateFromGrid(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_LayerPixel _outlets,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerPixel _output
		)
		{
			checkLayers( _dem, _outlets ); 
			checkLayers( _dem, _output ); 
			var tool = new HydrologyStreamProcessor ( FBusyManager );
			try {
				tool.StreamBasin( _dem, _outlets, _extent, _output, 0 ); 
			}
			finally {
				object __o = tool; LorlaRel.RTL.__Global.FreeObject( ref __o ); tool = (HydrologyStreamProcessor)__o; 
			}
		}
	}

	/// <summary>
	/// Traces streams from the DEM and the supplied grid into the vector output, passing _field and
	/// the current Threshold to StreamToVector.
	/// </summary>
	internal class HydrologyStreams : HydrologyOperation
	{
		public HydrologyStreams()
		{
			FThreshold = 0;
		}

		public void Generate(
			DRAROVEL_LayerPixel _dem,
			DRAROVEL_LayerPixel _grid,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerVector _output,
			String _field
		)
		{
			checkLayers( _dem, _grid ); 
			var tool = new HydrologyStreamProcessor ( FBusyManager );
			try {
				tool.StreamToVector( _dem, _grid, _extent, _output, _field, Threshold ); 
			}
			finally {
				object __o = tool; LorlaRel.RTL.__Global.FreeObject( ref __o ); tool = (HydrologyStreamProcessor)__o; 
			}
		}

		public int Threshold
		{
			get => FThreshold; set => FThreshold = value;
		}
	}

	#endregion
}
