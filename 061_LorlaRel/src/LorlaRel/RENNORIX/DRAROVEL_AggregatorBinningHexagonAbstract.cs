// start unit
//==============================================================================
// DRAROVEL         Aggregators :: hexagonal binning
//
// In a project use only dedicated files (those with suffix 'Dedicated'),  not
// those with 'Abstract' infix
//==============================================================================
using System;
namespace LorlaRel.RENNORIX
{

  // #Abstract imports
  using System.Drawing;
  using LorlaRel.RTL;
  using self = LorlaRel.RENNORIX.DRAROVEL_AggregatorBinningHexagonAbstract;

    /// <summary>
    /// Abstract class for dynamical aggregating shapes to avoid
    /// an overlapping shapes symbols and text labelss. Performs an explicit binning
    /// by collecting shapes into a hexagonal bin.
    /// </summary>
    /// <remarks>
    /// Use enumerator for Aggregators.
    /// </remarks>
    /// <example>
    /// <code>
    /// foreach( var aggr in DRAROVEL_DynamicAggregatorFactory.PredefinedAggregators )
    ///   Aggregators.Add( aggr.GetType() );
    ///
    /// for( int i = 0; i &lt; Aggregators.Count; i++ ) {
    ///   var aa = DRAROVEL_DynamicAggregatorFactory.CreateAggregator(
    ///              Aggregators[i]
    ///            );
    ///   combobox1.Items.Add( aa.Caption );
    /// }
    /// </code>
    /// </example>
    [Serializable][LorlaRel.RTL.LorlaRelConditionalInherit]
    public abstract class DRAROVEL_AggregatorBinningHexagonAbstract
    : DRAROVEL_AggregatorBinningAbstract
    {
      #region Negative

        #region internal

        /// <summary>
        /// All seven are derived together in LggsCalcRAdiusInUni from agg_radius_val, the distance
        /// from a cell centre to an edge midpoint. For example, agg_radius_val 30 gives hexRadius ≈
        /// 34.64, halfRadius ≈ 17.32, hexStep ≈ 51.96, hex_xDim2 ≈ 69.28, hexDoubleStep ≈ 103.92,
        /// hexAcross 60 and apothem 30. They go stale until LagsPrepareStep sees Radius change.
        /// </summary>
        internal double halfRadius;
        internal double hexRadius;
        internal double hexStep;
        internal double hex_xDim2;
        internal double hexDoubleStep;
        internal double apothem;
        internal double hexAcross;

        #endregion internal

      #endregion Negative

      #region Constructors

        /// <param name="_layer">
        /// vector layer
        /// </param>
        public DRAROVEL_AggregatorBinningHexagonAbstract(
             DRAROVEL_LayerVector _layer
        )
         : base( _layer )
        {
        }

      #endregion Constructors

      #region Internal
        /// <summary>
        /// Returns the vertices around a cell centre. They must be in the same space as the grid
        /// points: working CS units when agg_radius_pp is set, screen pixels otherwise, because
        /// LagsCreateAggregatedShape converts them on that basis.
        /// </summary>
        internal abstract DRAROVEL_PointList CreateHexagonPointList( DRAROVEL_Point _center);

        /// <summary>
        /// The two candidate indices are used directly on _agg_items, so they must fall within
        /// cols*rows and follow the x-major order that LagsResetItems uses.
        /// </summary>
        internal abstract int GetClosest1HexIndex( DRAROVEL_Point _ptg, Point _cols_rows, Point _offset );

        internal abstract int GetClosest2HexIndex( DRAROVEL_Point _ptg, Point _cols_rows, Point _offset );

        /// <summary>
        /// Gives the centre of column _x, row _y, which LagsResetItems stores as each cell's grid
        /// point.
        /// </summary>
        internal abstract DRAROVEL_Point HexFromXY( int _x, int _y, Point _offset );

        /// <summary>
        /// Assigns one shape to a cell by its centroid: two candidate cells are found, and the
        /// shape joins whichever centre lies nearer.
        /// </summary>
        internal override void LagsAddShape( DRAROVEL_Shape _shp,
                                             TObjectList<object> _agg_items,
                                             Point        _cols_rows,
                                             Point        _offset,
                                             // source CS
                                             DRAROVEL_CSCoordinateSystem _cs
                                           )
        {
            DRAROVEL_AggregatorBinningHexagonAbstract grid = this ;
            IGIS_Viewer viewer = this.Layer.Viewer.Ref;
            DRAROVEL_Point shp_pos = _shp.Centroid();

            DRAROVEL_Point ptg;
            // Map-unit radius: the centroid is moved from the viewer CS into the working CS, so
            // both the lookup and the distances use that CS.
            if ( this.agg_radius_pp )
            {
                shp_pos = viewer.CS.ToCS(_cs, shp_pos );
                ptg = shp_pos ;
            }
            else
            {
                // Pixel mode keeps raw screen coordinates; the grid offset is applied inside the
                // index lookups, not here.
                ptg = viewer.MapToScreenEx( shp_pos );
            }

            int closest1HexIndex = GetClosest1HexIndex( ptg, _cols_rows, _offset );
            int closest2HexIndex = GetClosest2HexIndex( ptg, _cols_rows, _offset );

            // agg_item1 is reused for both lookups, and only the grid centres are kept.
            Internal.DRAROVEL_AggregateItem agg_item1 = _agg_items[closest1HexIndex] as
                                             Internal.DRAROVEL_AggregateItem;
            DRAROVEL_Point center1 = agg_item1.GetGridPoint();

            agg_item1 = _agg_items[closest2HexIndex] as Internal.DRAROVEL_AggregateItem;
            DRAROVEL_Point center2 = agg_item1.GetGridPoint();

            double dist1 ;
            double dist2 ;

            if (this.agg_radius_pp)
            {
                // Uses _cs.Distance here rather than plain point-to-point distance on pixels.
                dist1 = _cs.Distance(center1, ptg);
                dist2 = _cs.Distance(center2, ptg);
            }
            else
            {
                dist1 = __Global.GisPoint2Point(center1, ptg);
                dist2 = __Global.GisPoint2Point(center2, ptg);
            }

            // A tie goes to the second candidate; for example, dist1 = 5 and dist2 = 5 picks
            // closest2HexIndex.
            int best_index = dist1 < dist2 ? closest1HexIndex : closest2HexIndex;
            agg_item1 = _agg_items[best_index] as Internal.DRAROVEL_AggregateItem;
            // The stored position is in the working CS in map-unit mode, but stays in viewer map
            // coordinates in pixel mode.
            agg_item1.Add( shp_pos, _shp.Uid );
        }

        internal override void LggsCalcRAdiusInUni()
        {
            // The base method sets agg_radius_val and agg_radius_pp first, so every derived value
            // below follows the current unit mode.
            base.LggsCalcRAdiusInUni();

            // 2/√3 turns the centre-to-edge distance into the centre-to-vertex distance.
            hexRadius = 2.0 * Math.Sqrt(3.0) / 3.0 * agg_radius_val;
            halfRadius = hexRadius / 2.0;
            hexStep = 1.5 * hexRadius;
            hex_xDim2 = 2.0 * hexRadius;
            hexDoubleStep = 3.0 * hexRadius;
            hexAcross = 2.0 * agg_radius_val;
            apothem = agg_radius_val;
        }
        /// <summary>
        /// Fills the list with one grid item per cell, in column-major order, so cell (x, y) sits
        /// at index x*rows + y. For example, with cols_rows (3,4), cell (2,1) is index 9. A zero
        /// column or row count leaves the list empty.
        /// </summary>
        internal override void LagsResetItems( TObjectList<object> _agg_items,
                                               Point        _cols_rows,
                                               Point        _offset
                                             )
        {
            int max_x = _cols_rows.X;
            int max_y = _cols_rows.Y;
            // Preallocates the list so that adding cols*rows items does not regrow it.
            _agg_items.Capacity = max_x * max_y ;

            for( int x = 0; x <= max_x - 1; x++ )
                for( int y = 0; y <= max_y - 1; y++ )
                {
                    Internal.DRAROVEL_AggregateItem agg_item ;
                    agg_item = new Internal.DRAROVEL_AggregateGridItem();
                    
                    agg_item.SetGridPoint( HexFromXY( x, y, _offset ) );
                    _agg_items.Add( agg_item );
                }

        }

        /// <summary>
        /// Turns a cell's grid centre into a hexagon polygon. In map-unit mode the polygon stays in
        /// the working CS, which LagsMakeItemsVisit casts back when the layer CS differs.
        /// </summary>
        internal override DRAROVEL_Shape LagsCreateAggregatedShape(
                                         object _agg_item,
                                         Point _offset
                                       )
        {
            DRAROVEL_AggregatorBinningHexagonAbstract hex = this ;
            DRAROVEL_Point centroid = (_agg_item as Internal.DRAROVEL_AggregateItem).GetGridPoint();

            DRAROVEL_PointList plist = CreateHexagonPointList(centroid);
            try
            {
            DRAROVEL_Shape shp = new DRAROVEL_ShapePolygon();
            try
            {
            shp.Lock(DRAROVEL_Lock.Extent);
            shp.AddPart();
            for(int i = 0; i <= plist.Count - 1; ++i)
            {
                DRAROVEL_Point pt ;
                if ( this.agg_radius_pp )
                    pt = plist[i];
                else
                    pt = hex.Layer.Viewer.Ref.ScreenToMapEx(plist[i]);

                shp.AddPoint(pt);
            }
            }
            finally
            {
                // we use own lock, so unlock the shape to
                // avoid structural shape checking after each AddPoint()
                shp.Unlock();
            }
            // The polygon goes to the caller. Only the temporary vertex list is freed.
            return shp;
            }
            finally
            {
                // Runs even if building the polygon throws, so the vertex list is always released.
                object temp = plist ;
                LorlaRel.RTL.__Global.FreeObject( ref temp );
                plist = temp as DRAROVEL_PointList ;
            }
        }

      #endregion Internal


      #region Public

       
        ///<inheritdoc/>
        public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

    /// <summary>
    /// Metaclass
    /// </summary>
    public  new class MetaClass : DRAROVEL_AggregatorBinningAbstract.MetaClass
    { /// <summary>
      /// Instance of the object.
      /// </summary>
      static public readonly MetaClass Instance ;

      /// <summary>
      /// Constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }
      /// <summary>
      /// Creates the single shared metaclass instance once, on first use of the type.
      /// </summary>
      static MetaClass (
      )
      {
          Instance = new MetaClass() ;
      }

      /// <inheritdoc/>
      override public Type ActualType()
      {
        return typeof(DRAROVEL_AggregatorBinningHexagonAbstract);
      }


      /// <inheritdoc/>
      override public Object @new(
        DRAROVEL_LayerVector  _layer
      )
      {
        // This type is abstract and cannot be created. Concrete metaclasses override @new to build
        // their own aggregator.
        throw new Exception("abstract method");
      }

    };
      #endregion Public

    };

}


// end unit
