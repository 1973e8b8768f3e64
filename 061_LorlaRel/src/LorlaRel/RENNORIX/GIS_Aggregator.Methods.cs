/*
 * Geometry for binning shapes into flat-topped hexagons, pointy-topped hexagons and squares. The
 * hexagon classes supply the cell metrics: how many columns and rows cover an area, six vertices
 * around a center, a cell center from column and row, and two candidate cell indices for a point,
 * one in an even and one in an odd column or row. The sizes hexStep, hexAcross, apothem,
 * halfRadius, hexRadius and hexDoubleStep come from the base class. Pointy hexagons swap the roles
 * of X and Y, yet both keep items column-major, index = column * rows + row. The square class runs
 * the whole cycle itself: LagsResetItems fills one item per cell, LagsAddShape drops each centroid
 * into its cell, LagsCreateAggregatedShape draws a cell as a polygon, and LagsCheckBounds widens
 * an extent to whole cells.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using LorlaRel.RTL;
	namespace Internal
	{
		using LorlaRel.RTL;
	}

	/// <summary>
	/// Flat-topped hexagons: columns step by hexStep along X and rows by hexAcross along Y, and odd
	/// columns are offset by apothem in Y from even ones.
	/// </summary>
	public class DRAROVEL_AggregatorBinningHexagonFlat : DRAROVEL_AggregatorBinningHexagonAbstract
	{

		internal override System.Drawing.Point LagsGetColsRows(double _width, double _height)
		{
			// One column more than the whole steps that fit after adding halfRadius; if hexStep
			// were 15 and halfRadius 5, a width of 100 gives floor(105 / 15) + 1 = 8 columns.
			int width  = (int)LorlaRel.RTL.__Global.FloorS((_width+halfRadius)/hexStep)+1;
			// Rows are counted the same way, with apothem as the margin and hexAcross as the step.
			int height = (int)LorlaRel.RTL.__Global.FloorS((_height+apothem)/hexAcross )+1;

			var result = LorlaRel.RTL.__Global.Point(width, height);

			return result;
		}

		internal override DRAROVEL_PointList CreateHexagonPointList(DRAROVEL_Point _center)
		{
			double cx = _center.X;
			double cy = _center.Y;
			DRAROVEL_PointList result = new DRAROVEL_PointList();

			// The vertices run around the center in one direction: from the left end of the edge
			// at cy - apothem, through the left point at cx - hexRadius, across the edge at cy +
			// apothem and back through the right point, without repeating the first vertex.
			result.Add(__Global.GisPoint(cx-halfRadius, cy-apothem));
			result.Add(__Global.GisPoint(cx-hexRadius,  cy    ));
			result.Add(__Global.GisPoint(cx-halfRadius, cy+apothem));
			result.Add(__Global.GisPoint(cx+halfRadius, cy+apothem));
			result.Add(__Global.GisPoint(cx+hexRadius,  cy    ));
			result.Add(__Global.GisPoint(cx+halfRadius, cy-apothem));

			return result;
		}

		internal override int GetClosest1HexIndex(DRAROVEL_Point _ptg, System.Drawing.Point _cols_rows, System.Drawing.Point _offset)
		{
			// Even-column candidate: doubling the floor makes colnum always even, and the row is
			// the plain band of height hexAcross; with 4 rows, colnum 2 and rownum 3 give index 2
			// * 4 + 3 = 11.
			int cols  = _cols_rows.X;
			int rows  = _cols_rows.Y;
			int count = cols * rows;

			int colnum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.X - _offset.X + hexRadius) / hexDoubleStep) * 2;
			int rownum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.Y - _offset.Y) / hexAcross);

			// Only the combined index is clamped into 0 .. count - 1, so points beyond either end
			// of the grid land in the first or last item.
			int result = LorlaRel.RTL.__Global.Max(0, LorlaRel.RTL.__Global.Min(count-1, colnum * rows + rownum));

			return result;
		}

		internal override int GetClosest2HexIndex(DRAROVEL_Point _ptg, System.Drawing.Point _cols_rows, System.Drawing.Point _offset)
		{
			int cols  = _cols_rows.X;
			int rows  = _cols_rows.Y;
			int count = cols * rows;

			// Odd-column candidate: doubling the floor and adding one always gives an odd column,
			// and subtracting halfRadius shifts these column bands against the even ones.
			int colnum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.X - _offset.X - halfRadius)/hexDoubleStep)*2+1;
			// The apothem added here undoes the half-row downward shift that odd columns have in
			// HexFromXY.
			int rownum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.Y - _offset.Y + apothem)/hexAcross);
			int result = LorlaRel.RTL.__Global.Max(0, LorlaRel.RTL.__Global.Min(count-1, colnum*rows+rownum));
			return result;
		}

		internal override DRAROVEL_Point HexFromXY(int _x, int _y, System.Drawing.Point _offset)
		{
			double xd = _x * hexStep + halfRadius + _offset.X;
			double yd = _y * hexAcross + apothem + _offset.Y;

			// Odd columns are moved by minus apothem, so column 1, row 0 has its center at Y =
			// _offset.Y, while column 0, row 0 has it at _offset.Y + apothem.
			if( _x % 2 == 1 )
				yd -= apothem;

			var result = __Global.GisPoint(xd, yd);

			return result;
		}

		internal override DRAROVEL_Extent LagsCheckBounds(DRAROVEL_Extent _ext_draw, DRAROVEL_Extent _ext_map)
		{
			var cr1 = LagsGetColsRows(_ext_draw.XMin - _ext_map.XMin,
				_ext_draw.YMin - _ext_map.YMin);
			// Making the first column even keeps column parity the same when counted from the new
			// extent's origin, so the odd-column shift in HexFromXY still lines up; cr1.X of 7
			// becomes 6 and the extent starts at column 4.
			if( LorlaRel.RTL.__Global.Odd(cr1.X) )
				cr1.X = cr1.X - 1;

			var cr2 = LagsGetColsRows(_ext_draw.XMax - _ext_map.XMin,
				_ext_draw.YMax - _ext_map.YMin);

			// Starting two cells before cr1 leaves a margin of cells that partly overlap the left
			// and bottom edges, while cr2 from LagsGetColsRows already rounds up past the far edge.
			DRAROVEL_Extent result = __Global.GisExtent(
				_ext_map.XMin + (cr1.X-2) * hexStep,
				_ext_map.YMin + (cr1.Y-2) * hexAcross,
				_ext_map.XMin +  cr2.X    * hexStep,
				_ext_map.YMin +  cr2.Y    * hexAcross
			);

			return result;
		}

		protected internal override string fget_Caption()
		{
			string result = __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_BIN_HEX_FLAT );

			return result;
		}
		public DRAROVEL_AggregatorBinningHexagonFlat( DRAROVEL_LayerVector _layer ) : base( _layer )
		{
}

		public class MetaClass : DRAROVEL_AggregatorBinningHexagonAbstract.MetaClass {
			public static readonly DRAROVEL_AggregatorBinningHexagonFlat.MetaClass Instance;

			protected internal MetaClass(
			) {

}

			static MetaClass(
			) {

				Instance = new DRAROVEL_AggregatorBinningHexagonFlat.MetaClass();
}

			/// <inheritdoc/>
			public override System.Type ActualType(
			) {

				return typeof( DRAROVEL_AggregatorBinningHexagonFlat );
}

			/// <inheritdoc/>
			public override object @new(
				DRAROVEL_LayerVector _layer
			) {
				return new DRAROVEL_AggregatorBinningHexagonFlat( _layer );
}
		}

		/// <inheritdoc/>
		public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass(
		) {

			return DRAROVEL_AggregatorBinningHexagonFlat.MetaClass.Instance;
}
	}
	/// <summary>
	/// Pointy-topped hexagons: rows step by hexStep along Y and columns by hexAcross along X, and
	/// odd rows are offset by apothem in X.
	/// </summary>
	public class DRAROVEL_AggregatorBinningHexagonPointy : DRAROVEL_AggregatorBinningHexagonAbstract
	{

		internal override System.Drawing.Point LagsGetColsRows(double _width, double _height)
		{
			// The reverse of the flat case: rows count by hexStep with halfRadius as margin,
			// columns by hexAcross with apothem.
			int height = (int)LorlaRel.RTL.__Global.FloorS((_height+halfRadius)/hexStep)+1;
			int width = (int)LorlaRel.RTL.__Global.FloorS((_width+apothem)/hexAcross)+1;

			var result = LorlaRel.RTL.__Global.Point(width, height);

			return result;
		}

		internal override DRAROVEL_PointList CreateHexagonPointList(DRAROVEL_Point _center)
		{
			double cx = _center.X;
			double cy = _center.Y;
			DRAROVEL_PointList result = new DRAROVEL_PointList();

			// The vertices run around the center in one direction, with the two pointed vertices
			// at cy - hexRadius and cy + hexRadius and the flat sides at cx plus or minus apothem.
			result.Add(__Global.GisPoint(cx-apothem,  cy-halfRadius));
			result.Add(__Global.GisPoint(cx,       cy-hexRadius));
			result.Add(__Global.GisPoint(cx+apothem,  cy-halfRadius));
			result.Add(__Global.GisPoint(cx+apothem,  cy+halfRadius));
			result.Add(__Global.GisPoint(cx,       cy+hexRadius));
			result.Add(__Global.GisPoint(cx-apothem,  cy+halfRadius));

			return result;
		}

		internal override int GetClosest1HexIndex(DRAROVEL_Point _ptg, System.Drawing.Point _cols_rows, System.Drawing.Point _offset)
		{
			int cols  = _cols_rows.X;
			int rows  = _cols_rows.Y;
			int count = cols * rows;

			// Even-row candidate: the column is the plain band of width hexAcross and the doubled
			// floor makes rownum always even; the index stays column-major.
			int colnum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.X - _offset.X) / hexAcross);
			int rownum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.Y - _offset.Y + hexRadius) / hexDoubleStep)*2;
			int result = LorlaRel.RTL.__Global.Max(0, LorlaRel.RTL.__Global.Min(count-1, colnum*rows+rownum));
			return result;
		}

		internal override int GetClosest2HexIndex(DRAROVEL_Point _ptg, System.Drawing.Point _cols_rows, System.Drawing.Point _offset)
		{
			int cols  = _cols_rows.X;
			int rows  = _cols_rows.Y;
			int count = cols * rows;

			// Odd-row candidate: adding apothem shifts the column bands, and doubling the floor
			// then adding one always gives an odd row.
			int colnum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.X - _offset.X + apothem)/hexAcross);
			int rownum = (int)LorlaRel.RTL.__Global.FloorS((_ptg.Y - _offset.Y - halfRadius)/hexDoubleStep)*2+1;
			int result = LorlaRel.RTL.__Global.Max(0, LorlaRel.RTL.__Global.Min(count-1, colnum*rows+rownum));
			return result;
		}

		internal override DRAROVEL_Point HexFromXY(int _x, int _y, System.Drawing.Point _offset)
		{
			double xd = _x * hexAcross + apothem + _offset.X;
			double yd = _y * hexStep + halfRadius + _offset.Y;

			// Odd rows are moved by minus apothem, so row 1, column 0 has its center at X =
			// _offset.X.
			if( _y % 2 == 1 )
				xd -= apothem;

			var result = __Global.GisPoint(xd, yd);

			return result;
		}

		internal override DRAROVEL_Extent LagsCheckBounds(DRAROVEL_Extent _ext_draw, DRAROVEL_Extent _ext_map)
		{
			var cr1 = LagsGetColsRows(_ext_draw.XMin - _ext_map.XMin,
				_ext_draw.YMin - _ext_map.YMin);
			// The first row is made even so row parity, and with it the odd-row shift, stays
			// aligned from the new extent's origin.
			if( LorlaRel.RTL.__Global.Odd(cr1.Y) )
				cr1.Y = cr1.Y - 1;

			var cr2 = LagsGetColsRows(_ext_draw.XMax - _ext_map.XMin,
				_ext_draw.YMax - _ext_map.YMin);

			// The same two-cell margin as the flat case, using hexAcross along X and hexStep along
			// Y.
			DRAROVEL_Extent result = __Global.GisExtent(
				_ext_map.XMin + (cr1.X-2) * hexAcross,
				_ext_map.YMin + (cr1.Y-2) * hexStep,
				_ext_map.XMin +  cr2.X    * hexAcross,
				_ext_map.YMin +  cr2.Y    * hexStep
			);

			return result;
		}

		protected internal override string fget_Caption()
		{
			string result = __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_BIN_HEX_POINTY );

			return result;
		}
		public DRAROVEL_AggregatorBinningHexagonPointy( DRAROVEL_LayerVector _layer ) : base( _layer )
		{
}

		public class MetaClass : DRAROVEL_AggregatorBinningHexagonAbstract.MetaClass {
			public static readonly DRAROVEL_AggregatorBinningHexagonPointy.MetaClass Instance;

			protected internal MetaClass(
			) {

}

			static MetaClass(
			) {

				Instance = new DRAROVEL_AggregatorBinningHexagonPointy.MetaClass();
}

			/// <inheritdoc/>
			public override System.Type ActualType(
			) {

				return typeof( DRAROVEL_AggregatorBinningHexagonPointy );
}

			/// <inheritdoc/>
			public override object @new(
				DRAROVEL_LayerVector _layer
			) {
				return new DRAROVEL_AggregatorBinningHexagonPointy( _layer );
}
		}

		/// <inheritdoc/>
		public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass(
		) {

			return DRAROVEL_AggregatorBinningHexagonPointy.MetaClass.Instance;
}
	}
	/// <summary>
	/// Square cells of edge 2 * agg_radius_val, with items stored column-major and each item's grid
	/// point holding its column and row.
	/// </summary>
	public class DRAROVEL_AggregatorBinningSquare : DRAROVEL_AggregatorBinningAbstract
	{

		internal override void LagsAddShape(DRAROVEL_Shape _shp, LorlaRel.RTL.TObjectList<object> _agg_items, System.Drawing.Point _cols_rows, System.Drawing.Point _offset, DRAROVEL_CSCoordinateSystem _cs)
		{
			DRAROVEL_Point centroid = _shp.Centroid() ;

			IGIS_Viewer vwr = Layer.Viewer.Ref;

			System.Drawing.Point sa ;

			if( agg_radius_pp )
			{
				// In this branch the centroid is replaced by its converted value, and that
				// converted point is what gets added to the item.
				centroid = vwr.CS.ToCS(_cs, centroid);
				sa = LorlaRel.RTL.__Global.Point(
					(int)LorlaRel.RTL.__Global.RoundS(centroid.X - _offset.X),
					(int)LorlaRel.RTL.__Global.RoundS(centroid.Y - _offset.Y)
				);
			}
			else
			{
				// Otherwise the cell is found in screen pixels, measured from the pixel offset.
				sa = vwr.MapToScreen(centroid);
				sa = LorlaRel.RTL.__Global.Point(sa.X - _offset.X, sa.Y - _offset.Y);
			}

			int cols = _cols_rows.X;
			int rows = _cols_rows.Y;
			int squarSize = (int)LorlaRel.RTL.__Global.RoundS(2 * agg_radius_val);
			// For agg_radius_val 25 the cell is 50 wide, so sa (130, 40) falls in column 2, row 0;
			// integer division truncates toward zero and Max lifts negative results to 0, while
			// Min clamps past the last column or row.
			int colNum = LorlaRel.RTL.__Global.Max(0, LorlaRel.RTL.__Global.Min(cols-1, sa.X / squarSize));
			int rowNum = LorlaRel.RTL.__Global.Max(0, LorlaRel.RTL.__Global.Min(rows-1, sa.Y / squarSize));
			// Column-major order, which must match the nested loops in LagsResetItems (outer over
			// columns, inner over rows).
			int binNum = colNum*rows+rowNum;

			// This relies on LagsResetItems having already filled _agg_items with cols*rows items; a
			// cast that fails here would give null.
			var item = _agg_items[binNum] as T_AggregatorItemAbstract;
			// The item collects the shape's centroid together with its Uid.
			item.Add(centroid, _shp.Uid);
		}

		internal override void LagsResetItems(LorlaRel.RTL.TObjectList<object> _agg_items, System.Drawing.Point _cols_rows, System.Drawing.Point _offset)
		{
			int width  = _cols_rows.X;
			int height = _cols_rows.Y;
			_agg_items.Capacity = width * height ;

			Internal.DRAROVEL_AggregateItem item;

			int j;
			int i;
			int iq;
			int jq;
			for( i = 0, iq = width - 1 ; i <= iq ; ++i )
			{
				for( j = 0, jq = height - 1 ; j <= jq ; ++j ) {
					item = new Internal.DRAROVEL_AggregateGridItem();
					// The grid point stores the column and row indices, not a position;
					// LagsCreateAggregatedShape turns them back into the cell rectangle.
					item.SetGridPoint( __Global.GisPoint(i, j));
					_agg_items.Add( item );
				}
			}

		}

		internal override System.Drawing.Point LagsGetColsRows(double _width, double _height)
		{
			double sz     = 2 * agg_radius_val;
			// Each dimension is rounded up to whole cells: with agg_radius_val 25, a width of 120
			// gives 3 columns and a height of 100 gives 2 rows; a zero size gives zero cells.
			int    width  = (int)LorlaRel.RTL.__Global.CeilS(_width/sz);
			int    height = (int)LorlaRel.RTL.__Global.CeilS(_height/sz);

			var result = LorlaRel.RTL.__Global.Point(width, height);
			return result;
		}

		internal override DRAROVEL_Shape LagsCreateAggregatedShape(object _agg_item, System.Drawing.Point _offset)
		{
			var pt = (_agg_item as Internal.DRAROVEL_AggregateItem).GetGridPoint();

			int mx = (int)LorlaRel.RTL.__Global.RoundS(pt.X) ;
			int my = (int)LorlaRel.RTL.__Global.RoundS(pt.Y) ;
			// The size is rounded the same way as in LagsAddShape; for mx 2, my 1, sz 50 and
			// offset (10, 0) the cell spans X 110 to 160 and Y 50 to 100.
			int sz = (int)LorlaRel.RTL.__Global.RoundS(2 * agg_radius_val );

			// The grid point holds the column and row, and the rectangle covers that cell. It uses
			// the same rounded size as LagsAddShape, so outlines line up with the binning.
			System.Drawing.Rectangle r = LorlaRel.RTL.__Global.Rect(
				mx       * sz + _offset.X,
				my       * sz + _offset.Y,
				(mx + 1) * sz + _offset.X,
				(my + 1) * sz + _offset.Y
			);

			DRAROVEL_Extent e ;

			// With agg_radius_pp set, the rectangle is already in the units used for binning;
			// otherwise it is in screen pixels and is converted to a map extent through the
			// viewer.
			if( agg_radius_pp )
				e = __Global.GisExtent(r.Left, r.Top, r.Right, r.Bottom);
			else
				e = Layer.Viewer.Ref.ScreenToMapRect(r);

			DRAROVEL_Shape result = new DRAROVEL_ShapePolygon() ;
			result.Lock( DRAROVEL_Lock.Extent );
			// One part with the four corners taken in turn around the extent, without repeating
			// the first corner.
			result.AddPart();
			result.AddPoint( __Global.GisPoint(e.XMin, e.YMin) );
			result.AddPoint( __Global.GisPoint(e.XMin, e.YMax) );
			result.AddPoint( __Global.GisPoint(e.XMax, e.YMax) );
			result.AddPoint( __Global.GisPoint(e.XMax, e.YMin) );
			result.Unlock();

			return result ;
		}

		internal override DRAROVEL_Extent LagsCheckBounds(DRAROVEL_Extent _ext_draw, DRAROVEL_Extent _ext_map)
		{
			double sz = 2 * agg_radius_val ;

			// The draw extent is snapped outward to cell multiples counted from the map's minimum
			// corner; with sz 50 and map XMin 0, a draw range of 120 to 260 becomes 100 to 300.
			var p1 = __Global.GisPoint(sz * LorlaRel.RTL.__Global.FloorS((_ext_draw.XMin - _ext_map.XMin) / sz),
				sz * LorlaRel.RTL.__Global.FloorS((_ext_draw.YMin - _ext_map.YMin) / sz)) ;
			var p2 = __Global.GisPoint(sz * LorlaRel.RTL.__Global.CeilS ((_ext_draw.XMax - _ext_map.XMin) / sz),
				sz * LorlaRel.RTL.__Global.CeilS ((_ext_draw.YMax - _ext_map.YMin) / sz)) ;

			var result = __Global.GisExtent(_ext_map.XMin + p1.X, _ext_map.YMin + p1.Y,
				_ext_map.XMin + p2.X, _ext_map.YMin + p2.Y) ;
			return result ;
		}

		protected internal override string fget_Caption()
		{
			string result = __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_BIN_SQUARE );

			return result;
		}
		public DRAROVEL_AggregatorBinningSquare( DRAROVEL_LayerVector _layer ) : base( _layer )
		{
}

		/// <summary>
		/// Metaclass singleton for the square binning; its factory creates a new binning for the
		/// given layer.
		/// </summary>
		public class MetaClass : DRAROVEL_AggregatorBinningAbstract.MetaClass {
			public static readonly DRAROVEL_AggregatorBinningSquare.MetaClass Instance;

			protected internal MetaClass(
			) {

}

			static MetaClass(
			) {

				Instance = new DRAROVEL_AggregatorBinningSquare.MetaClass();
}

			/// <inheritdoc/>
			public override System.Type ActualType(
			) {

				return typeof( DRAROVEL_AggregatorBinningSquare );
}

			/// <inheritdoc/>
			public override object @new(
				DRAROVEL_LayerVector _layer
			) {
				return new DRAROVEL_AggregatorBinningSquare( _layer );
}
		}

		/// <inheritdoc/>
		public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass(
		) {

			return DRAROVEL_AggregatorBinningSquare.MetaClass.Instance;
}
	}
}
