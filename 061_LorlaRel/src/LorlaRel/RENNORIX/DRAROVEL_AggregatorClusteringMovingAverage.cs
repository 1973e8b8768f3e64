// start unit
//==============================================================================
// DRAROVEL         Aggregators :: clustering by moving average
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
  using self = LorlaRel.RENNORIX.DRAROVEL_AggregatorClusteringMovingAverage;

    /// <summary>
    /// Aggregates values of points with classes joined with a moving average in cluster.
    /// A centroid of the cluster is a weighted average of all belonging points (without
    /// a distance threshold). After this operation, all other clusters are tested if they
    /// meet a distance threshold (outside the current cluster, from a centroid of a cluster).
    /// If the analyzed cluster is in the distance threshold, it is added to a cluster,
    /// and a new centroid of the cluster is calculated.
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
    public class DRAROVEL_AggregatorClusteringMovingAverage
    : DRAROVEL_AggregatorClusteringAbstract
    {
      #region Negative

        // Default value of the aggregator radius.
        internal new const      string AGGR_RADIUS          = "SIZE:60 pt";

        // Default least number of shapes in each cluster.
        internal const          int    AGGR_THRESHOLD       = 2;

      #endregion Negative

      #region Constructors

        /// <param name="_layer">
        /// vector layer
        /// </param>
        public DRAROVEL_AggregatorClusteringMovingAverage(
             DRAROVEL_LayerVector _layer
        )
         : base( _layer )
        {
            RadiusAsText = AGGR_RADIUS;  // Default value
            Threshold = AGGR_THRESHOLD;  // The least number of shapes in each cluster
        }

      #endregion Constructors

      #region Internal

        /// <summary>
        /// Carries the aggregator, viewer and grid offset into the static helper that adds a point
        /// to a cluster.
        /// </summary>
        internal struct lggsLagsCycle
        {
                    public DRAROVEL_AggregatorClusteringMovingAverage self;
                    public IGIS_Viewer viewer;
                    public Point _offset;
        }

        internal static void lggsAggregateAddShape( ref lggsLagsCycle cycle,
                                                    T_AggregatorItemAbstract agg_item,
                                                    DRAROVEL_Point centroid,
                                                    long uid )
        {
            // Add moves the cluster Position to the new mean, so the screen centre has to be
            // recomputed after every point.
            agg_item.Add( centroid, uid );

            if ( !cycle.self.agg_radius_pp )
            {
                // In pixel mode the updated centre is cached in screen coordinates relative to the
                // offset, so the distance loop can compare without reprojecting every cluster.
                DRAROVEL_Point screen_centroid = cycle.viewer.MapToScreenEx( agg_item.Position );

                // screenCentroid = universal(agg_item.Position ) - offset
                // save screen position in the cell item to reduce calculations
                agg_item.PositionOnScreen = (
                         __Global.GisPoint( screen_centroid.X - cycle.
                                   _offset.X, screen_centroid.Y - cycle.
                                   _offset.Y )
                         );
            }
        }
        /// <summary>
        /// Adds the shape centroid to the nearest cluster within agg_radius_val, or starts a new
        /// cluster when none is in reach. The result depends on the order shapes arrive, since
        /// centres move as points join.
        /// </summary>
        internal override void LagsAddShape( DRAROVEL_Shape _shp,
                                             TObjectList<object> _agg_items,
                                             Point         _cols_rows,
                                             Point         _offset,
                                             // source CS
                                             DRAROVEL_CSCoordinateSystem _cs
                                           )
        {
            DRAROVEL_AggregatorClusteringMovingAverage cluster = this ;
            lggsLagsCycle cycle = new lggsLagsCycle() ;
            
            cycle.self = this;
            cycle._offset = _offset;
            cycle.viewer = cluster.Layer.Viewer.Ref;

            DRAROVEL_Point shp_pos = _shp.Centroid();
            
            // final position
            DRAROVEL_Point  ptg ;
            if ( this.agg_radius_pp )
            {
                // Map-unit mode works in the working CS; positions are converted there before any
                // distance test.
                shp_pos = cycle.viewer.CS.ToCS(_cs, shp_pos );
                ptg = shp_pos ;
            }
            else
            {
                ptg = cycle.viewer.MapToScreenEx( shp_pos );
                // Pixel position is made relative to the grid offset, the same frame as the cached
                // cluster centres.
                ptg = __Global.GisPoint(ptg.X - cycle._offset.X, ptg.Y - cycle._offset.Y);
            }

            // Near the largest double, so any cluster in range is closer.
            double min_len  = 1.7e+308;
            int    item_num = -1  ;

            int agg_items_count = _agg_items.Count - 1;
            for( int i = 0; i <= agg_items_count; ++i )
            {
                T_AggregatorItemAbstract agg_item =
                    _agg_items[i] as
                    T_AggregatorItemAbstract;

                double dist ;

                if (this.agg_radius_pp )
                {
                    // A cheap planar distance filters out far clusters; only those within twice
                    // the radius get the costlier CS distance.
                    dist = __Global.GisPoint2Point(ptg, agg_item.Position);
                    // if point is too close, calculate using projection dependend pixel distance
                    if ( dist < agg_radius_val * 2 )
                        dist = _cs.Distance( ptg, agg_item.Position );
                }
                else

                    dist = __Global.GisPoint2Point( ptg, agg_item.PositionOnScreen );

                // On equal distances the earlier cluster wins, because the test is strictly less
                // than.
                if ( dist <= agg_radius_val && dist < min_len )
                {
                    item_num = i;
                    min_len  = dist;
                }
            }

            if ( item_num > -1 )
            {
                T_AggregatorItemAbstract agg_item = _agg_items[item_num] as
                       T_AggregatorItemAbstract;
                    
                lggsAggregateAddShape( ref cycle, agg_item, shp_pos, _shp.Uid ) ;
            }
            else
            {
                T_AggregatorItemAbstract agg_item =
                new T_AggregatorItemMovingAverage();
                // beyond the radius, so a new cell will be created
                lggsAggregateAddShape( ref cycle, agg_item, shp_pos, _shp.Uid ) ;
                _agg_items.Add( agg_item );
            }
        }

        /// <summary>
        /// Clusters are created on demand, so there is nothing to allocate up front.
        /// </summary>
        internal override void LagsResetItems( TObjectList<object> _agg_items,
                                               Point _cols_rows,
                                               Point _offset
                                             )
        {
        }

        internal override Point LagsGetColsRows( double _width, double _height )
        {
            // Clustering uses no grid, so the size is 0x0.
            Point result = LorlaRel.RTL.__Global.Point(0,0);
            return result;
        }

        internal override DRAROVEL_Extent LagsCheckBounds( DRAROVEL_Extent _ext_draw, DRAROVEL_Extent _ext_map )
        {
            DRAROVEL_Extent result = _ext_draw;
            return result;
        }

        #endregion internal


      #region Public

        ///<inheritdoc />
        protected internal override string fget_Caption()
        {
            string tmp = __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_CLSTR_MOVING_AVG ) ;
            return tmp;
        }

        /// <inheritdoc/>
        public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Metaclass.
        /// </summary>
        public new class MetaClass : DRAROVEL_AggregatorClusteringAbstract.MetaClass
        {
            /// <summary>
            /// Instance of the object.
            /// </summary>
            static public readonly MetaClass Instance ;

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }
            static MetaClass (
            )
            {
                Instance = new MetaClass() ;
            }

            /// <inheritdoc/>
            override public Type ActualType()
            {
                return typeof(DRAROVEL_AggregatorClusteringMovingAverage);
            }


            /// <inheritdoc/>
            override public Object @new(
              DRAROVEL_LayerVector  _layer
            )
            {
                return new DRAROVEL_AggregatorClusteringMovingAverage( _layer );
            }

        };
      #endregion Public




    };

}


// end unit
