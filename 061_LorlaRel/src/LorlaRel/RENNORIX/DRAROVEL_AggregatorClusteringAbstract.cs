// start unit
//==============================================================================
// DRAROVEL         Aggregators :: clustering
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
  using self = LorlaRel.RENNORIX.DRAROVEL_AggregatorClusteringAbstract;

    /// <summary>
    /// Abstract class for dynamical aggregating shapes to avoid
    /// an overlapping shapes symbols and text labelss. Clusters points using
    /// the given distance threshold.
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
    public abstract class DRAROVEL_AggregatorClusteringAbstract
    : DRAROVEL_AggregatorAbstract
    {
      #region Negative

        #region internal

        // Default value of the aggregator radius.
        internal const          string AGGR_RADIUS          = "SIZE:40 pt";


        // True if aggregating shapes with opacity should be semitransparent
        internal new const      bool   TRANSPARENT_AGG          = true;


        #endregion internal

      #endregion Negative

      #region Constructors

        /// <param name="_layer">
        /// vector layer
        /// </param>
        public DRAROVEL_AggregatorClusteringAbstract(
             DRAROVEL_LayerVector _layer
        )
         : base( _layer )
        {
            // Subclasses may overwrite this default radius in their own constructors.
            RadiusAsText = AGGR_RADIUS;  // Default value
        }

      #endregion Constructors

      #region Internal

        /// <summary>
        /// Splits the layer into two sections: the first keeps the original style for features
        /// without GIS_AGGREGATED_VALUE, the second draws aggregated points. LagsInit relies on the
        /// second being last.
        /// </summary>
        internal override void LagsPrepareLayer()
        {
            // Sets the point shape type before the useConfig check, so it applies even with a user
            // configuration.
            useShapeType( DRAROVEL_ShapeType.Point );

            if ( useConfig ) return ;
            
            DRAROVEL_ParamsSectionVector s = new DRAROVEL_ParamsSectionVector() ;
            try
            {
            // Copy of the current style, taken before ParamsList.Clear discards it, then restored
            // into the first section.
            s.Assign( this.Layer.Params ) ;

            this.Layer.ParamsList.Clear();

            this.Layer.Params.Assign( s );
            this.Layer.Params.Query = LorlaRel.RTL.__Global.Format( "%s IS NULL",
                                                new object[] { "GIS_AGGREGATED_VALUE" }
                                              );
            this.Layer.Params.Legend = "Non-clustered";

            this.Layer.ParamsList.Add();
            this.Layer.Params.Query = LorlaRel.RTL.__Global.Format( "%s IS NOT NULL",
                                                new object[] { "GIS_AGGREGATED_VALUE" }
                                              );
            this.Layer.Params.Legend = "Clustered";

            this.Layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            this.Layer.Params.Marker.OutlineWidthAsText = "SIZE:HAIRLINE";
            // RENDERER makes marker colour and size come from the zones of the Render settings.
            this.Layer.Params.Marker.ColorAsText = "RENDERER";
            this.Layer.Params.Marker.SizeAsText  = "RENDERER";
            this.Layer.Params.Marker.SmartSize = 0;

            // legend is for clustered:
            this.Layer.Params.Marker.ShowLegend = s.Marker.ShowLegend || s.Area.ShowLegend || s.Line.ShowLegend;
            this.Layer.Params.Line.ShowLegend = false;
            this.Layer.Params.Area.ShowLegend = false;
            }
            finally
            {
                object temp = s ;
                LorlaRel.RTL.__Global.FreeObject( ref temp );
                s = temp as DRAROVEL_ParamsSectionVector ;
            }


        }

        ///<inheritdoc cref="DRAROVEL_AggregatorAbstract"/>
        internal override bool LagsIsClustered()
        {
            // Clustering hides member shapes in LagsMakeItemsVisit; binning does not.
            bool result = true;
            return result;
        }

        ///<inheritdoc cref="DRAROVEL_AggregatorAbstract"/>
        internal override DRAROVEL_Shape LagsCreateAggregatedShape(
                                 object _agg_item,
                                 Point _offset
                               )
        {
            DRAROVEL_AggregatorClusteringAbstract cluster = this ;
            // The cluster symbol is placed at the running average position of its members.
            DRAROVEL_Point centroid = ( _agg_item as T_AggregatorItemAbstract ).Position;
            return cluster.LagsClusterShape( centroid );
        }

        /// <summary>
        /// Create a shape for a cluster.
        /// </summary>
        /// <param name="_pt">point</param>
        /// <returns>shape</returns>
        internal DRAROVEL_Shape LagsClusterShape(DRAROVEL_Point _pt
                                             )
        {
            DRAROVEL_Shape shp = new DRAROVEL_ShapePoint();
            shp.Lock(DRAROVEL_Lock.Extent);
            shp.AddPart();
            shp.AddPoint(_pt);
            shp.Unlock();
            return shp;
        }

      #endregion Internal


      #region Public

        /// <inheritdoc/>
        public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Metaclass
        /// </summary>
        public new class MetaClass : DRAROVEL_AggregatorAbstract.MetaClass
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
                return typeof(DRAROVEL_AggregatorClusteringAbstract);
            }


            /// <inheritdoc/>
            override public Object @new(
              DRAROVEL_LayerVector  _layer
            )
            {
              throw new Exception("abstract method");
            }

        };
      #endregion Public

    };

}


// end unit
