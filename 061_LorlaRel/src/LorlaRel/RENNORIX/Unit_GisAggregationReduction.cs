/*
 * Turns the features in each aggregation bin into a single point marker, and provides the shared
 * base for square binning aggregators plus the bin records they fill. The shape-reduction
 * aggregator owns a square binning helper. It passes grid sizing and shape placement to that
 * helper and copies its own radius into it, so both work on the same cells. The bin records keep
 * the unique ids of the shapes they collect. Their subclasses differ in how they set the bin
 * position: a running mean, the first point only, or left unchanged. Each aggregator class exposes
 * a singleton MetaClass whose @new builds an instance for a given layer.
 */
using System;
using System.Drawing;
using System.Windows.Controls;


#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;

    /// <summary>
    ///   Shape reduction aggregator. It converts each bin to a single point.
    ///   Point's position is the position of the first shape added to the bin.
    /// </summary>
    public class DRAROVEL_AggregatorShapeReduction : DRAROVEL_AggregatorClusteringAbstract
    {
        #region properties

            /// <summary>
            /// Square binning helper created in the constructor and freed in doDestroy. Grid size,
            /// shape placement and radius conversion all go through it.
            /// </summary>
            internal DRAROVEL_AggregatorBinningSquare binning_algorithm ;

        #endregion properties

        #region private

            /// <summary>
            /// Default marker size text, assigned to RadiusAsText by the constructor.
            /// </summary>
            internal const string SHP_SIZE = "SIZE:2 pt" ;

            internal const bool RAW_AS_IS = false ;

            internal const bool SPREAD_DEF_CS = false ;

            // Whether raw shapes are used and whether the default CS is spread; the constructor
            // sets them. The aggregator base built here has no such switch and reads neither.
            internal bool fld_RawUsed ;

            internal bool fld_DefaultCSIsUsed ;

        #endregion private

        #region fine-tuned method

            /// <summary>
            /// Binning is left entirely to the square helper, so a shape lands in the same cell
            /// that LagsGetColsRows sized the grid for.
            /// </summary>
            internal override void LagsAddShape( DRAROVEL_Shape     _shp,
                                                    TObjectList<object> _agg_items,
                                                    Point      _cols_rows,
                                                    Point      _offset,
                                                    DRAROVEL_CSCoordinateSystem _cs
                                                  )
            {
                binning_algorithm.LagsAddShape( _shp, _agg_items, _cols_rows, _offset, _cs ) ;
            }


            internal override void LggsCalcRAdiusInUni()
            {
                base.LggsCalcRAdiusInUni() ;

                // Once the base conversion has run, the radius is copied to the helper only when
                // it differs. The helper's own conversion is skipped when both already match.
                if( binning_algorithm.Radius == this.Radius ) return ;
                binning_algorithm.Radius = this.Radius ;

                binning_algorithm.LggsCalcRAdiusInUni() ;
            }


            internal override void LggsCalcThresholdInUni()
            {
                base.LggsCalcThresholdInUni() ;

                // This runs after base.LggsCalcThresholdInUni, so the threshold of 1 overrides whatever the
                // base conversion set.
                this.Threshold = 1 ;
            }


            internal override void LagsResetItems( TObjectList<object>  _agg_items,
                                                       Point           _cols_rows,
                                                       Point           _offset
                                                     )
            {
                var rows = _cols_rows.X ;
                var cols = _cols_rows.Y ;

                // Reserves room for one item per grid cell; for example, a grid of (3, 2) gives a
                // capacity of 6.
                _agg_items.Capacity = rows * cols ;

                T_AggregatorItemOnlyFirst o;
                // Adds X times Y fresh items. Each one keeps only the first value it gets, which
                // gives the one-point-per-bin result.
                for( var c = 0; c < rows; ++c ) {
                    for( var r = 0; r < cols; ++r ) {
                        o = new T_AggregatorItemOnlyFirst() ;
                        _agg_items.Add( o ) ;
                    }
                }
            }


            /// <summary>
            /// Intentionally empty: the legend is not re-centred for reduced shapes.
            /// </summary>
            internal override void LagsCenterLegend( Point _agg_min_max ) {

                return ;
            }


            internal override Point LagsGetColsRows( double _width, double _height )
            {
                // The screen grid size also comes from the square binning, keeping it consistent
                // with LagsAddShape.
                var res = binning_algorithm.LagsGetColsRows( _width, _height ) ;

                return res ;
            }


            internal override void LagsPrepareLayer()
            {
                // When the layer is driven by configuration, its params are left untouched.
                if( useConfig ) return ;

                // Only features that carry an aggregated value are drawn. SmartSize 0 keeps the
                // marker at its set size.
                this.Layer.Params.Query = LorlaRel.RTL.__Global.Format( "%s IS NOT NULL", new object[] { "GIS_AGGREGATED_VALUE" } ) ;
                this.Layer.Params.Legend = "Reduced shapes" ;
                this.Layer.Params.Marker.SmartSize = 0 ;
            }


            /// <summary>
            /// Always reports the output as not clustered.
            /// </summary>
            internal override bool LagsIsClustered() {
                var res = false ;

                return res ;
            }


            /// <summary>
            /// Returns the drawing extent unchanged; the map extent is not used.
            /// </summary>
            internal override DRAROVEL_Extent LagsCheckBounds( DRAROVEL_Extent _ext_draw,
                                                          DRAROVEL_Extent _ext_map )
            {
                var res = _ext_draw ;

                return res ;
            }


        #endregion fine-tuned method

        /// <summary>
        ///   Destroy an instance.
        /// </summary>
        protected internal override void doDestroy()
        {
            // FreeObject takes a ref, so the field is reassigned from whatever FreeObject leaves
            // in obj. The helper is released before the base class is destroyed.
            object obj = binning_algorithm ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            binning_algorithm = ( DRAROVEL_AggregatorBinningSquare )obj ;

            base.doDestroy() ;
        }


        /// <summary>
        /// The caption is read from the resource table, not hard-coded.
        /// </summary>
        protected internal override string fget_Caption()
        {
            return __Global._rsrc( __Global.GIS_RS_AGGREGATION_METHOD_SHAPE_REDUCTION ) ;
        }


        /// <summary>
        ///   Basic constructor. Shouldn't be used directly.
        /// </summary>
        /// <param name="_layer">
        ///   layer to which this aggregator belong
        /// </param>
        public DRAROVEL_AggregatorShapeReduction( DRAROVEL_LayerVector _layer )
            : base( _layer )
        {
            // The helper gets the same layer as this aggregator, so both bin the same features.
            this.binning_algorithm = new DRAROVEL_AggregatorBinningSquare( _layer ) ;

            // fld_RawUsed is assigned only for layers whose default shape type is neither Point
            // nor MultiPoint.
            if( !(    this.Layer.DefaultShapeType == DRAROVEL_ShapeType.Point
                   || this.Layer.DefaultShapeType == DRAROVEL_ShapeType.MultiPoint )
              )
                this.fld_RawUsed = RAW_AS_IS ;

            this.fld_DefaultCSIsUsed = SPREAD_DEF_CS ;

            // Assigning the text form of the radius; the numeric radius is derived from it later
            // by the radius conversion.
            this.RadiusAsText = SHP_SIZE ;
        }


        /// <summary>
        /// Type descriptor used as a factory; its single Instance is what GetMetaClass returns.
        /// </summary>
        public class MetaClass : DRAROVEL_AggregatorClusteringAbstract.MetaClass
        {
            /// <summary>
            ///   Instance of the class.
            /// </summary>
            public static readonly DRAROVEL_AggregatorShapeReduction.MetaClass
                Instance
            ;

            /// <inheritdoc fromFile="GisUnit.xml" path="doc/member[@name='M:LorlaRel.RTL.DRAROVEL_Object.#ctor']/*"/>
            protected internal MetaClass() : base()
            {
            }

            /// <summary>
            /// Instance is created once, when the type is first used.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_AggregatorShapeReduction.MetaClass() ;
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_AggregatorShapeReduction ) ;
            }

            /// <inheritdoc/>
            public override Object @new( DRAROVEL_LayerVector _layer )
            {
                return new DRAROVEL_AggregatorShapeReduction( _layer ) ;
            }
        }

        /// <summary>
        /// Each aggregator returns its own singleton descriptor, so the type can be found and
        /// rebuilt through the MetaClass.
        /// </summary>
        public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass() { return
            DRAROVEL_AggregatorShapeReduction.MetaClass.Instance ;
        }
    }


    /// <summary>
    ///   Abstract Binning class for binning aggregator implementation for LorlaRel RENNORIX
    ///   It provides general implementation for all squared binning aggregators.
    /// </summary>
    public abstract class DRAROVEL_AggregatorBinningAbstract : DRAROVEL_AggregatorAbstract
    {
        #region private

            /// <summary>
            /// Default cell size for binning aggregators; it is larger than the point size used by
            /// shape reduction.
            /// </summary>
            internal const string SHP_SIZE = "SIZE:20 pt" ;

            internal const bool RAW_AS_IS = false ;

        #endregion private

        #region fine-tuned method

            internal override void LagsPrepareLayer()
            {
                // The polygon shape type is set before the useConfig check, so it applies even
                // when params come from configuration.
                this.useShapeType( DRAROVEL_ShapeType.Polygon ) ;

                if( useConfig ) return ;

                // Takes a copy of the current params before ParamsList is cleared, because the old
                // legend flags are still needed afterwards.
                DRAROVEL_ParamsSectionVector sect = new DRAROVEL_ParamsSectionVector() ;
                try {
                    sect.Assign( this.Layer.Params ) ;
                    this.Layer.ParamsList.Clear() ;
                    this.Layer.Params.Query = LorlaRel.RTL.__Global.Format( "%s IS NOT NULL", new object[] { "GIS_AGGREGATED_VALUE" } ) ;
                    this.Layer.Params.Legend = "Binned" ;
                    this.Layer.Params.Area.ColorAsText = "RENDERER" ;
                    this.Layer.Params.Marker.ShowLegend = false ;
                    // The area legend stays visible if any of the old area, line or marker legends
                    // was shown. Bins are drawn as areas, so that flag carries the legend on its
                    // own.
                    this.Layer.Params.Area.ShowLegend = sect.Area.ShowLegend
                                                     || sect.Line.ShowLegend
                                                     || sect.Marker.ShowLegend  ;
                }
                finally {
                    // The temporary copy is freed in finally, so it is released even if assigning
                    // the params fails.
                    object obj = sect ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                }
            }


            /// <summary>
            /// Binning output is never treated as clustered.
            /// </summary>
            internal override bool LagsIsClustered() {
                var res = false ;

                return res ;
            }


        #endregion fine-tuned method


        /// <summary>
        ///   Basic constructor. Shouldn't be used directly.
        /// </summary>
        /// <param name="_layer">
        ///   layer to which this aggregator belong
        /// </param>
        public DRAROVEL_AggregatorBinningAbstract( DRAROVEL_LayerVector _layer )
            : base( _layer )
        {
            // Every binning subclass starts with this cell size unless it sets another one.
            this.RadiusAsText = SHP_SIZE ;
        }

        public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass() { return
            DRAROVEL_AggregatorBinningAbstract.MetaClass.Instance ;
        }

        public class MetaClass : DRAROVEL_AggregatorAbstract.MetaClass
        {
            /// <summary>
            ///   Instance of the class.
            /// </summary>
            public static readonly DRAROVEL_AggregatorBinningAbstract.MetaClass
                Instance
            ;

            /// <inheritdoc fromFile="GisUnit.xml" path="doc/member[@name='M:LorlaRel.RTL.DRAROVEL_Object.#ctor']/*"/>
            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_AggregatorBinningAbstract.MetaClass() ;
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_AggregatorBinningAbstract ) ;
            }

            /// <inheritdoc/>
            public override Object @new( DRAROVEL_LayerVector _layer)
            {
                // The class is abstract, so the factory refuses to build it.
                throw new Exception( "abstract method" ) ;
            }
        }
    }
}


///======================================================================================
///                     INTERNAL BIN CLASSES
///======================================================================================

namespace Internal
{
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Base bin record: the ids of the shapes it holds, plus a position in screen units and in map
    /// units.
    /// </summary>
    internal class DRAROVEL_AggregatorBinningClass : LorlaRel.RTL.DRAROVEL_Object
    {
        private DRAROVEL_Point fld_Position ;
                                     // cemtre coordinates in screen measurement
        private DRAROVEL_Point fld_PositionM ;
                                     // cemtre coordinates in map measurement

        internal TList<Int64> fld_ShpUIDs ;  // list of shapes in this aggregated items

        internal IGIS_Viewer fld_Viewer ;


        internal virtual void fset_Position( DRAROVEL_Point _value ) { fld_Position = _value ; }


        /// <summary>
        /// The count is the number of stored ids, so it goes up only when Add actually stores one.
        /// </summary>
        internal int fget_Count() {
            var res = fld_ShpUIDs.Count ;

            return res ;
        }


        protected internal override void doDestroy()
        {
            // Same ref-based release as in the aggregator: the list field is reassigned from
            // whatever FreeObject leaves behind.
            object obj = fld_ShpUIDs ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            fld_ShpUIDs = ( TList<Int64> )obj ;

            base.doDestroy() ;
        }


        public DRAROVEL_AggregatorBinningClass() : base()
        {
            // Both positions start at (0, 0) until a subclass or a caller sets them.
            this.fld_ShpUIDs = new TList<Int64>() ;

            fld_Position = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) ;
            fld_PositionM = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) ;
        }

        /**
          <summary>
              Add shape to the clustered set
          </summary>
          <param name="_pt">
              central point
          </param>
          <param name="_uid">
              unique identifier
          </param>
        */
        public virtual void Add( DRAROVEL_Point _pt, Int64 _uid )
        {
            // The base record only stores the id; the point is ignored here and used only by
            // subclasses.
            this.fld_ShpUIDs.Add( _uid ) ;
        }

        /**
          <summary>
              Number of shapes in the set.
          </summary>
        */
        public int Count { get { return this.fget_Count() ; } }

        /**
          <summary>
              Central position.
          </summary>
        */
        public DRAROVEL_Point Position
        {
            get { return fld_Position ; }
            set { fld_Position = value ; }
        }


        /**
          <summary>
              Central position in map measurement.
          </summary>
        */
        public DRAROVEL_Point PositionM
        {
            get { return fld_PositionM ; }
            set { fld_PositionM = value ; }
        }
    }



    /// <summary>
    /// Bin whose position is the running mean of all the points added to it.
    /// </summary>
    internal class DRAROVEL_AggregatorBinningMean : DRAROVEL_AggregatorBinningClass
    {
        public override void Add( DRAROVEL_Point _pt, Int64 _uid )
        {
                        base.Add( _pt, _uid ) ;

            // The first point becomes the position as it is. The base Add has already run, so
            // Count is already 1 at this point.
            if( this.Count == 1 ) {
                this.Position = _pt ;
            }
            else {
                var x = this.Position.X;
                var y = this.Position.Y ;

                // Incremental mean, new = old + (p - old) / n. Example: position (4, 2) and a
                // second point (0, 0) with n = 2 give x = 4 + (0 - 4) / 2 = 2 and y = 2 + (0 - 2)
                // / 2 = 1, so the position becomes (2, 1).
                x += (_pt.X - x) / this.Count ;
                y += (_pt.Y - y) / this.Count ;
                this.Position  = LorlaRel.RENNORIX.__Global.GisPoint( x, y ) ;
            }
        }
    }


    /// <summary>
    /// Bin that keeps only the first shape it receives.
    /// </summary>
    internal class DRAROVEL_AggregatorShapeReductionClass : DRAROVEL_AggregatorBinningClass
    {
        public override void Add( DRAROVEL_Point _pt, Int64 _uid )
        {
            // Later adds are ignored. Count stays at 1, and the position and id stay those of the
            // first shape.
            if( this.Count == 0 ) {
                base.Add( _pt, _uid ) ;
                this.Position = _pt ;
            }
        }
    }


    /// <summary>
    /// Adds no behaviour. Add only records ids, and the position stays at whatever the constructor
    /// or a caller sets.
    /// </summary>
    internal class DRAROVEL_AggregatorBinningCentre : DRAROVEL_AggregatorBinningClass
    {
    }
}
