/*
 * Clustering aggregators that lay a regular grid over a layer and pass most grid work to an inner
 * binning object. The hexagonal classes keep a flat or pointy hexagon binning in hexBinning, and
 * the square class keeps a square binning in squareBinning. Each concrete subclass creates its
 * inner binning in its constructor. When the radius is recalculated, a changed Radius is copied
 * into the inner binning so its sizes follow the outer settings. The square clusterer builds its
 * own cell items with cell-center points, while shape placement, grid size and bounds come from
 * the square binning; on destroy each class frees its inner binning before the base destroy runs.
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
	/// Abstract base for the hexagon clusterers; every grid operation is forwarded to hexBinning,
	/// which a subclass constructor must assign before any of these methods is called.
	/// </summary>
	public abstract class DRAROVEL_AggregatorClusteringHexagonalGridAbstract : DRAROVEL_AggregatorClusteringAbstract
	{

		/// <summary>
		/// Inner binning that does all hexagon geometry; this object owns it and releases it in
		/// doDestroy.
		/// </summary>
		internal DRAROVEL_AggregatorBinningHexagonAbstract hexBinning;

		internal override void LagsAddShape(DRAROVEL_Shape _shp, LorlaRel.RTL.TObjectList<object> _agg_items, System.Drawing.Point _cols_rows, System.Drawing.Point _offset, DRAROVEL_CSCoordinateSystem _cs)
		{
			hexBinning.LagsAddShape(_shp, _agg_items, _cols_rows, _offset, _cs);
		}

		internal override void LggsCalcRAdiusInUni()
		{
			base.LggsCalcRAdiusInUni();
			// The inner binning's sizes are only recomputed when the radius has changed;
			// base.LggsCalcRAdiusInUni runs first so that Radius is current.
			if( hexBinning.Radius == Radius )
				return;
			hexBinning.Radius = Radius;
			hexBinning.LggsCalcRAdiusInUni();
		}

		internal override void LagsResetItems(LorlaRel.RTL.TObjectList<object> _agg_items, System.Drawing.Point _cols_rows, System.Drawing.Point _offset)
		{
			hexBinning.LagsResetItems(_agg_items, _cols_rows, _offset);
		}

		internal override System.Drawing.Point LagsGetColsRows(double _width, double _height)
		{
			var result = hexBinning.LagsGetColsRows(_width, _height);
			return result;
		}

		internal override DRAROVEL_Shape LagsCreateAggregatedShape(object _agg_item, System.Drawing.Point _offset)
		{
			DRAROVEL_Point c ;
			// The as-cast gives null for an item that is not a DRAROVEL_AggregateItem, and calling
			// GetGridPoint on that null would throw.
			var pt = (_agg_item as Internal.DRAROVEL_AggregateItem).GetGridPoint();
			if( agg_radius_pp )
				c = pt;
			else
				c = Layer.Viewer.Ref.ScreenToMapEx(pt);

			// The returned shape is built by the inner binning from the same item and offset.
			var result = hexBinning.LagsCreateAggregatedShape(_agg_item, _offset);
			return result;
		}

		internal override DRAROVEL_Extent LagsCheckBounds(DRAROVEL_Extent _ext_draw, DRAROVEL_Extent _ext_map)
		{
			var result = hexBinning.LagsCheckBounds(_ext_draw, _ext_map);
			return result;
		}

		protected internal override void doDestroy()
		{
			// A ref argument must match the parameter type exactly, so the field goes through an
			// object local and is reassigned from it after the call, taking whatever FreeObject
			// leaves in the variable.
			object obj = hexBinning;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			hexBinning = obj as DRAROVEL_AggregatorBinningHexagonAbstract;
			// The base destroy runs only after the inner binning has been released.
			base.doDestroy();
		}
		/// <summary>
		/// This constructor leaves hexBinning unset; the Flat and Pointy constructors assign it.
		/// </summary>
		public DRAROVEL_AggregatorClusteringHexagonalGridAbstract( DRAROVEL_LayerVector _layer ) : base( _layer )
		{
}

		/// <summary>
		/// Type descriptor and factory for this class; a single instance is created in the static
		/// constructor and handed out by GetMetaClass.
		/// </summary>
		public class MetaClass : DRAROVEL_AggregatorClusteringAbstract.MetaClass {
			public static readonly DRAROVEL_AggregatorClusteringHexagonalGridAbstract.MetaClass Instance;

			protected internal MetaClass(
			) {

}

			static MetaClass(
			) {

				Instance = new DRAROVEL_AggregatorClusteringHexagonalGridAbstract.MetaClass();
}

			/// <inheritdoc/>
			public override System.Type ActualType(
			) {

				return typeof( DRAROVEL_AggregatorClusteringHexagonalGridAbstract );
}

			/// <inheritdoc/>
			public override object @new(
				DRAROVEL_LayerVector _layer
			) {
				// This class cannot be instantiated through its metaclass; only the Flat and
				// Pointy metaclasses create objects.
				throw new System.Exception( "abstract method");
}
		}

		/// <inheritdoc/>
		public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass(
		) {

			return DRAROVEL_AggregatorClusteringHexagonalGridAbstract.MetaClass.Instance;
}
	}

	/// <summary>
	/// Hexagon clusterer whose grid geometry comes from a flat-topped hexagon binning; apart from
	/// its caption and metaclass it adds nothing to the abstract base.
	/// </summary>
	public class DRAROVEL_AggregatorClusteringHexagonalGridFlat : DRAROVEL_AggregatorClusteringHexagonalGridAbstract
	{

		protected internal override string fget_Caption()
		{
			string result = __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_CLSTR_HEX_GRID_FLAT );

			return result;
		}
		public DRAROVEL_AggregatorClusteringHexagonalGridFlat( DRAROVEL_LayerVector _layer ) : base( _layer )
		{
// The inner binning is built for the same layer that is passed to this clusterer.
hexBinning = new DRAROVEL_AggregatorBinningHexagonFlat( _layer );
}

		public class MetaClass : DRAROVEL_AggregatorClusteringHexagonalGridAbstract.MetaClass {
			public static readonly DRAROVEL_AggregatorClusteringHexagonalGridFlat.MetaClass Instance;

			protected internal MetaClass(
			) {

}

			static MetaClass(
			) {

				Instance = new DRAROVEL_AggregatorClusteringHexagonalGridFlat.MetaClass();
}

			/// <inheritdoc/>
			public override System.Type ActualType(
			) {

				return typeof( DRAROVEL_AggregatorClusteringHexagonalGridFlat );
}

			/// <inheritdoc/>
			public override object @new(
				DRAROVEL_LayerVector _layer
			) {
				return new DRAROVEL_AggregatorClusteringHexagonalGridFlat( _layer );
}
		}

		/// <inheritdoc/>
		public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass(
		) {

			return DRAROVEL_AggregatorClusteringHexagonalGridFlat.MetaClass.Instance;
}
	}
	/// <summary>
	/// Hexagon clusterer whose grid geometry comes from a pointy-topped hexagon binning.
	/// </summary>
	public class DRAROVEL_AggregatorClusteringHexagonalGridPointy : DRAROVEL_AggregatorClusteringHexagonalGridAbstract
	{

		protected internal override string fget_Caption()
		{
			string result = __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_CLSTR_HEX_GRID_POINTY );

			return result;
		}
		public DRAROVEL_AggregatorClusteringHexagonalGridPointy( DRAROVEL_LayerVector _layer ) : base( _layer )
		{
// The inner binning is built for the same layer that is passed to this clusterer.
hexBinning = new DRAROVEL_AggregatorBinningHexagonPointy( _layer );
}

		public class MetaClass : DRAROVEL_AggregatorClusteringHexagonalGridAbstract.MetaClass {
			public static readonly DRAROVEL_AggregatorClusteringHexagonalGridPointy.MetaClass Instance;

			protected internal MetaClass(
			) {

}

			static MetaClass(
			) {

				Instance = new DRAROVEL_AggregatorClusteringHexagonalGridPointy.MetaClass();
}

			/// <inheritdoc/>
			public override System.Type ActualType(
			) {

				return typeof( DRAROVEL_AggregatorClusteringHexagonalGridPointy );
}

			/// <inheritdoc/>
			public override object @new(
				DRAROVEL_LayerVector _layer
			) {
				return new DRAROVEL_AggregatorClusteringHexagonalGridPointy( _layer );
}
		}

		/// <inheritdoc/>
		public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass(
		) {

			return DRAROVEL_AggregatorClusteringHexagonalGridPointy.MetaClass.Instance;
}
	}
	/// <summary>
	/// Square-grid clusterer: shape placement, grid size and bounds come from squareBinning, but
	/// the items are made here with cell-center points instead of the column and row indices the
	/// square binning stores.
	/// </summary>
	public class DRAROVEL_AggregatorClusteringSquareGrid : DRAROVEL_AggregatorClusteringAbstract
	{

		/// <summary>
		/// Owned inner binning, released in doDestroy.
		/// </summary>
		internal DRAROVEL_AggregatorBinningSquare squareBinning;

		internal override void LagsAddShape(DRAROVEL_Shape _shp, LorlaRel.RTL.TObjectList<object> _agg_items, System.Drawing.Point _cols_rows, System.Drawing.Point _offset, DRAROVEL_CSCoordinateSystem _cs)
		{
			squareBinning.LagsAddShape(_shp, _agg_items, _cols_rows, _offset, _cs);
		}

		internal override void LggsCalcRAdiusInUni()
		{
			base.LggsCalcRAdiusInUni();
			// Same rule as the hexagonal clusterer: squareBinning is touched only when its Radius
			// differs.
			if( squareBinning.Radius == Radius )
				return;
			squareBinning.Radius = Radius;
			squareBinning.LggsCalcRAdiusInUni();
		}

		internal override void LagsResetItems(LorlaRel.RTL.TObjectList<object> _agg_items, System.Drawing.Point _cols_rows, System.Drawing.Point _offset)
		{
			int width  = _cols_rows.X;
			int height = _cols_rows.Y;
			// Capacity is reserved for one item per cell; a grid with zero columns or rows adds no
			// items.
			_agg_items.Capacity = width * height ;

			// sz is the cell edge length, twice the radius value.
			double sz = agg_radius_val * 2;
			Internal.DRAROVEL_AggregateItem item;
			DRAROVEL_Point pt;
			int i;
			int j;
			int xmap;
			int ymap;
			int iq;
			int jq;
			// Columns in the outer loop and rows in the inner one give column-major order, the
			// same index squareBinning.LagsAddShape computes; with 5 rows, column 2 row 3 is item
			// 2 * 5 + 3 = 13.
			for( i = 0, iq = width - 1 ; i <= iq ; ++i )
			{
				// Each item's grid point is the cell center, which is the origin plus half a cell.
				// For example, with agg_radius_val 50, column 2 is at 250 plus the X offset.
				xmap = (int)(LorlaRel.RTL.__Global.RoundS(i * sz + agg_radius_val) + _offset.X);
				for( j = 0, jq = height - 1 ; j <= jq ; ++j ) {
					item = new Internal.DRAROVEL_AggregateGridItem();
					ymap = (int)(LorlaRel.RTL.__Global.RoundS(j * sz + agg_radius_val) + _offset.Y);
					pt = __Global.GisPoint(xmap, ymap);
					item.SetGridPoint(pt);
					// With agg_radius_pp set, the grid point is used as the position unchanged;
					// otherwise the grid point is treated as a screen point and the position is
					// its map conversion through the layer's viewer.
					if( agg_radius_pp )
						item.Position = pt;
					else {
						item.SetGridPoint(pt);
						item.Position = Layer.Viewer.Ref.ScreenToMapEx(item.GetGridPoint());
					}
					_agg_items.Add( item );
				}
			}
		}

		internal override System.Drawing.Point LagsGetColsRows(double _width, double _height)
		{
			// The square binning counts cells by rounding each dimension up to whole cells.
			var result = squareBinning.LagsGetColsRows(_width, _height);
			return result;
		}

		internal override DRAROVEL_Extent LagsCheckBounds(DRAROVEL_Extent _ext_draw, DRAROVEL_Extent _ext_map)
		{
			var result = squareBinning.LagsCheckBounds(_ext_draw, _ext_map);
			return result;
		}

		protected internal override void doDestroy()
		{
			object obj = squareBinning;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			squareBinning = obj as DRAROVEL_AggregatorBinningSquare;
			// The base destroy runs only after the inner binning has been released.
			base.doDestroy();
		}

		protected internal override string fget_Caption()
		{
			string result = __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_CLSTR_SQUARE_GRID );

			return result;
		}
		public DRAROVEL_AggregatorClusteringSquareGrid( DRAROVEL_LayerVector _layer ) : base( _layer )
		{
squareBinning = new DRAROVEL_AggregatorBinningSquare( _layer );
}

		/// <summary>
		/// Metaclass singleton for the square clusterer; its factory creates a new clusterer for
		/// the given layer.
		/// </summary>
		public class MetaClass : DRAROVEL_AggregatorClusteringAbstract.MetaClass {
			public static readonly DRAROVEL_AggregatorClusteringSquareGrid.MetaClass Instance;

			protected internal MetaClass(
			) {

}

			static MetaClass(
			) {

				Instance = new DRAROVEL_AggregatorClusteringSquareGrid.MetaClass();
}

			/// <inheritdoc/>
			public override System.Type ActualType(
			) {

				return typeof( DRAROVEL_AggregatorClusteringSquareGrid );
}

			/// <inheritdoc/>
			public override object @new(
				DRAROVEL_LayerVector _layer
			) {
				return new DRAROVEL_AggregatorClusteringSquareGrid( _layer );
}
		}

		/// <inheritdoc/>
		public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass(
		) {

			return DRAROVEL_AggregatorClusteringSquareGrid.MetaClass.Instance;
}
	}
}
