//==============================================================================
// Aggregates
// aggregate values for each cell
// In a project use only dedicated files (those with suffix 'Dedicated'),  not
//  those with 'Abstract' infix
//==============================================================================
using System;
namespace LorlaRel.RENNORIX
{

  // #Abstract imports
  using System.Drawing;
  using LorlaRel.RTL;
  using self = LorlaRel.RENNORIX.DRAROVEL_AggregatorAbstract;

    /// <summary>
    /// Abstract class for dynamical aggregating shapes to avoid
    /// an overlapping shapes symbols and text labelss.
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
    public abstract class DRAROVEL_AggregatorAbstract
    : DRAROVEL_DynamicAggregatorAbstract
    {

      #region Negative

        #region private

        // Default value of the aggregator color.
        internal const          string AGGR_COLOR               = "ARGB:FFC0C0C0";

        // Default value of the aggregator start color.
        internal const          string AGGR_SCOLOR              = "ARGB:FFFFFF00";

        // Default value of the aggregator end color.
        internal const          string AGGR_ECOLOR              = "ARGB:FFFF0000";

        // Default value of the aggregator text color.
        internal const          string AGGR_TEXT_COLOR          = "ARGB:FFFFFFFF";

        // Default value of the aggregator start size.
        internal const          string AGGR_SSTYLE              = "SIZE:10 pt";

        // Default value of the aggregator end size.
        internal const          string AGGR_ESTYLE              = "SIZE:50 pt";

        // True if aggregating shapes with opacity should be semitransparent
        internal const          bool   TRANSPARENT_AGG          = true;


        // Rendered aggregated shapes are calculated once for every output.
        internal                bool             agg_calculated ;

        // ShapeAggregate radius.
        internal                double           agg_radius_val ;

        // True if ShapeAggregate radius is given in map units.
        internal                bool             agg_radius_pp;

        // True if aggregated shapes should be labeled.
        internal                bool             agg_labels_desired;


        // agg_radius_val in pixels
        internal                int              agg_radius_val_uni;

        // agg_threshold in pixels
        internal                int              agg_threshold_uni;

        #endregion private

      #endregion Negative

      #region Constructors

        /// <param name="_layer">
        /// vector layer
        /// </param>
        public DRAROVEL_AggregatorAbstract(
             DRAROVEL_LayerVector _layer
        )
         : base( _layer )
        {
            // Aggregation starts enabled; Prepare and SetUp return at once while agg_calculated is
            // false.
            agg_calculated = true;
            agg_labels_desired = true;
            // -1 never equals a real Radius or Threshold, so the first LagsPrepareStep always
            // converts both values.
            agg_radius_val_uni = -1;
            agg_threshold_uni = -1;
        }

      #endregion Constructors

      #region Internal

        internal abstract void LagsAddShape( DRAROVEL_Shape     _shp,
                                             TObjectList<object> _agg_items,
                                             Point        _cols_rows,
                                             Point        _offset,
                                             // source CS
                                             DRAROVEL_CSCoordinateSystem _cs
                                           );

        internal abstract void LagsResetItems( TObjectList<object> _agg_items,
                                               Point        _cols_rows,
                                               Point        _offset
                                             );

        internal abstract void LagsPrepareLayer();

        internal abstract Point LagsGetColsRows( double _width, double _height );

        internal abstract DRAROVEL_Shape LagsCreateAggregatedShape(
                                         object _agg_item,
                                         Point _offset
                                       );

        internal abstract bool LagsIsClustered();

        internal abstract DRAROVEL_Extent LagsCheckBounds( DRAROVEL_Extent _ext_draw,
                                                       DRAROVEL_Extent _ext_view
                                                     );


        /// <summary>
        /// Set up default rendering parameters.
        /// </summary>
        internal void LagsInit()
        {
           // With a user configuration the layer params are left untouched and none of these
           // defaults are written.
           if ( useConfig ) return ;

           // Selects the last params section, which LagsPrepareLayer in the clustering subclass
           // adds for aggregated shapes, so the renderer and label settings land there.
           this.Layer.ParamsList.Selected = this.Layer.ParamsList.Count - 1 ;

           this.Layer.Params.Render.Expression      = "GIS_AGGREGATED_VALUE" ;
           // Five zones between StartSize/StartColor and EndSize/EndColor; the range they span is
           // set later by LagsCenterLegend from the min and max counts.
           this.Layer.Params.Render.Zones           = 5 ;
           this.Layer.Params.Render.ColorDefaultAsText   = AGGR_COLOR;
           this.Layer.Params.Render.StartColorAsText     = AGGR_SCOLOR;
           this.Layer.Params.Render.StartSizeAsText       = AGGR_SSTYLE;
           this.Layer.Params.Render.EndColorAsText        = AGGR_ECOLOR;
           this.Layer.Params.Render.EndSizeAsText         = AGGR_ESTYLE;
           // ZonesEx is set to zero so only the five positive zones are used.
           this.Layer.Params.Render.ZonesEx = 0;

           if ( agg_labels_desired )
           {
              // The label shows the aggregated count of each group at its centre.
              this.Layer.Params.Labels.Value =
               LorlaRel.RTL.__Global.Format( "{%s}", new object[] { "GIS_AGGREGATED_VALUE" } );
              this.Layer.Params.Labels.Position =
               DRAROVEL_LabelPosition.MiddleCenter;
              this.Layer.Params.Labels.ColorAsText = AGGR_TEXT_COLOR;
              this.Layer.Params.Labels.Visible = true;
           }

        }

        /// <summary>
        /// Turns each aggregation item that reaches Threshold into one shape and adds it to the
        /// layer. Returns a Point whose X is the smallest and Y the largest count seen. If no item
        /// qualifies, X stays Int32.MaxValue and Y stays -Int32.MaxValue, and the list is cleared
        /// so the caller skips the legend.
        /// </summary>
        internal Point LagsMakeItemsVisit( TObjectList<object> _agg_items,
                                           DRAROVEL_Extent   _ext,
                                           Point         _offset,
                                           DRAROVEL_CSCoordinateSystem _cs
                                         )
        {
            // _ext in the _cs

            int shape_num ;
            int max_size ;
            int min_size ;
            int empty_cells;
            long[] delete_points = null ;

            // Sentinels so that the first counted item sets both bounds.
            min_size =  Int32.MaxValue;
            max_size = -Int32.MaxValue;
            empty_cells = 0 ;

            IGIS_Viewer viewer = this.Layer.Viewer.Ref;

            // Bounding polygon of the working CS, used to crop aggregated shapes when the layer CS
            // differs; it is freed in the finally block.
            DRAROVEL_ShapePolygon containing_polygon = _cs.BoundingPolygon( _cs )
                                        as DRAROVEL_ShapePolygon ;
            try
            {

            for ( shape_num = 0 ; shape_num <= _agg_items.Count -1 ; shape_num++ )
            {
                T_AggregatorItemAbstract agg_item =
                    _agg_items[shape_num] as
                    T_AggregatorItemAbstract;
                int nshp = agg_item.Count ;

                // Items below Threshold are not drawn and their member shapes stay visible; they
                // are counted so an all-below-threshold result can be detected afterwards.
                if ( nshp < Threshold )
                {
                    empty_cells++ ; // [ A ]
                    continue;
                }

                // When clustering, the member points are hidden so only the cluster symbol is
                // drawn in their place.
                if ( LagsIsClustered() && agg_item.uids != null )
                {
                    foreach ( long uid in agg_item.uids )
                        HideShape( uid );
                }

                if ( nshp > max_size ) max_size = nshp ;
                if ( nshp < min_size ) min_size = nshp ;

                DRAROVEL_Shape shp_n = LagsCreateAggregatedShape(
                                     agg_item,
                                     _offset
                                   );

                DRAROVEL_Shape shp = shp_n ;
                
                // if projection exist
                // aggregate in the original projection
                // we have to check if the new shape is in the right boundaries
                if( this.Layer.CS.EPSG != _cs.EPSG )
                {
                    // crop part of the shape outside the viewer
                    if( containing_polygon != null )
                        shp = shp.Combine( containing_polygon,
                                           DRAROVEL_TopologyCombineType.Intersection,
                                           false
                                           );

                    // stop if shape is outside the width in the current projection
                    if( shp == null )
                        break;

                    // cast it back to the original projection
                    shp_n = LagsCastShapeBack( shp, _cs, this.Layer.CS );

                    // free the unnecesary shape
                    object temp = shp ;
                    LorlaRel.RTL.__Global.FreeObject( ref temp );
                    shp = temp as DRAROVEL_Shape ;
                }

                // Passes an empty delete list, so AddShape removes no points.
                Array.Resize<long>( ref delete_points, 0 );
                AddShape( shp_n, nshp, delete_points );
            }

            }
            finally
            {
                object temp = containing_polygon ;
                LorlaRel.RTL.__Global.FreeObject( ref temp );
                containing_polygon = temp as DRAROVEL_ShapePolygon ;
            }

            // Every item was below Threshold, so Count drops to zero and Prepare does not recentre
            // the legend on the sentinel min/max.
            if( _agg_items.Count == empty_cells )
                _agg_items.Clear();
            
            return LorlaRel.RTL.__Global.Point( min_size, max_size );
        }

        /// <summary>
        /// Rebuilds a point or polygon by converting every vertex from _cs to _cs_orig. Any other
        /// shape type is returned as an unconverted copy.
        /// </summary>
        internal DRAROVEL_Shape LagsCastShapeBack( DRAROVEL_Shape _sh,
                                               DRAROVEL_CSCoordinateSystem _cs,
                                               DRAROVEL_CSCoordinateSystem _cs_orig )
        {
            DRAROVEL_ShapeType st = _sh.ShapeType ;
            DRAROVEL_Shape r = null ;
            switch( st )
            {
                case DRAROVEL_ShapeType.Point   : r = new DRAROVEL_ShapePoint()   ; break ;
                case DRAROVEL_ShapeType.Polygon : r = new DRAROVEL_ShapePolygon() ; break ;
                default:
                    r = _sh.CreateCopy();
                    return r;
            }

            // The extent lock stops the shape being rechecked after each AddPoint; Unlock ends it.
            r.Lock(DRAROVEL_Lock.Extent);
            
            // All parts are merged into the single part added here, so a multi-part shape comes
            // back as one part.
            r.AddPart();
            for( int p = 0; p <= _sh.GetNumParts()-1; p++ )
                for( int j = 0; j <= _sh.GetPartSize(p)-1; j++ )
                    r.AddPoint( _cs.ToCS( _cs_orig, _sh.GetPoint( p, j ) ) );

            r.Unlock();
            
            return r;
        }

        /// <summary>
        /// Recalculate radius and threshold if they were changed.
        /// </summary>
        internal virtual void LagsPrepareStep()
        {
            // Conversion runs only when the value changed since the last call, so repeated Prepare
            // calls do not redo it.
            if ( agg_radius_val_uni != this.Radius )
            {
              LggsCalcRAdiusInUni();
              agg_radius_val_uni = this.Radius;
            }

            if ( agg_threshold_uni != this.Threshold )
            {
              LggsCalcThresholdInUni();
              agg_threshold_uni = this.Threshold;
            }
        }

        /// <summary>
        /// Calculate agg_radius_val value in universal dimension.
        /// </summary>
        internal virtual void LggsCalcRAdiusInUni()
        {
            // A radius with a screen unit (px, dip, twips, pt) is measured in pixels; any other
            // unit is measured in map units of the working CS. Pos returns a 1-based index, so a
            // value greater than 0 means the unit was found.
            if ((LorlaRel.RTL.__Global.Pos("px", RadiusAsText) > 0) ||
                (LorlaRel.RTL.__Global.Pos("dip", RadiusAsText) > 0) ||
                (LorlaRel.RTL.__Global.Pos("twips", RadiusAsText) > 0) ||
                (LorlaRel.RTL.__Global.Pos("pt", RadiusAsText) > 0)
                )
            {
                this.agg_radius_pp = false;
                if ( this.Layer.Viewer != null )
                {
                    // Radius is converted from twips to pixels; without a viewer its absolute
                    // value is used instead.
                    agg_radius_val = this.Layer.Viewer.Ref.TwipsToPixels(this.Radius);
                }
                else
                {
                    agg_radius_val = Math.Abs(this.Radius);
                }
            }
            else
            {
                this.agg_radius_pp = true;
                // Maps a map-unit Radius to a positive distance; for example a Radius of
                // -1000005000 gives -0.001 * (-5000) = 5.
                agg_radius_val = -0.001 * (this.Radius + 1000000000);
            }
        }

        /// <summary>
        /// Calculate threshold value in universal dimension.
        /// </summary>
        internal virtual void LggsCalcThresholdInUni()
        {
        }

        /// <summary>
        /// Set the renderer range to the min and max number of shapes in a cell.
        /// </summary>
        /// <param name="_agg_min_max">min and max number of shapes in a bin</param>
        internal virtual void LagsCenterLegend( Point _agg_min_max )
        {
            // Clamped to at least 1 so the renderer range never starts at zero or below.
            int min = LorlaRel.RTL.__Global.Max(1, _agg_min_max.X );
            int max = LorlaRel.RTL.__Global.Max(1, _agg_min_max.Y );

            // The renderer needs distinct bounds: a min and max of 1,1 become 1,2, and 7,7 become
            // 1,7.
            if ( min == max )
            {
                if ( min == 1 )
                     max = 2 ;
                else
                     min = 1 ;
            }

            this.Layer.ParamsList.Selected = this.Layer.ParamsList.Count - 1;
            this.Layer.Params.Render.MinVal  = min  ;
            this.Layer.Params.Render.MaxVal  = max ;
        }

      #endregion Internal


      #region Public

        ///<inheritdoc/>
        public override void Prepare( DRAROVEL_Extent _extent,
                                      string _query
                                    )
                                      
        {
            // Aggregation is off, so the layer is drawn unaggregated.
            if ( !agg_calculated ) return ;

            LagsPrepareStep();

            // A zero or negative radius would give no usable cells or clusters, so nothing is
            // aggregated.
            if ( agg_radius_val <= 0 ) return;

            IGIS_Viewer viewer = this.Layer.Viewer.Ref;

            DRAROVEL_Extent ext_draw = _extent ;
            DRAROVEL_CSCoordinateSystem cs ;
            Point bottom_left ;
            Point cols_rows ;

            if ( agg_radius_pp )
            {
                // Map-unit radius needs metric distances; a geographic layer CS is replaced by
                // EPSG 4087.
                if ( this.Layer.CS is DRAROVEL_CSProjectedCoordinateSystem )
                    cs = this.Layer.CS ;
                else
                    cs = DRAROVEL_CSFactory.ByEPSG( 4087 );

                // calculate extents in the working CS
                DRAROVEL_Extent ext_draw_in_cs = viewer.CS.ExtentToCS( cs, ext_draw ) ;
                DRAROVEL_Extent map_extent_in_cs = viewer.CS.ExtentToCS( cs, viewer.Extent );
                ext_draw_in_cs = LagsCheckBounds( ext_draw_in_cs, map_extent_in_cs );
                ext_draw = cs.ExtentToCS( viewer.CS, ext_draw_in_cs ) ;

                // avoid to huge number of hexagons
                if( ( 2 * agg_radius_val >= ( ext_draw_in_cs.XMax - ext_draw_in_cs.XMin ) ) ||
                    ( 2 * agg_radius_val >= ( ext_draw_in_cs.YMax - ext_draw_in_cs.YMin ) ) )
                    return;

                // Grid origin is rounded to whole map units because a Point holds integers.
                bottom_left = LorlaRel.RTL.__Global.Point(
                                (int)LorlaRel.RTL.__Global.RoundS( ext_draw_in_cs.XMin ),
                                (int)LorlaRel.RTL.__Global.RoundS( ext_draw_in_cs.YMin )
                              );
                cols_rows   = LagsGetColsRows(
                                ext_draw_in_cs.XMax - ext_draw_in_cs.XMin,
                                ext_draw_in_cs.YMax - ext_draw_in_cs.YMin
                              );
            }
            else
            {
                // Pixel mode: the grid origin is the top-left pixel of the drawn extent.
                cs = viewer.CS;

                // viewer rectangle is set in viewer pixels
                Rectangle ext_pixels = viewer.MapToScreenRect( ext_draw ) ;

                bottom_left     =
                    new Point(ext_pixels.Left, ext_pixels.Top);
                cols_rows       = LagsGetColsRows(
                                    ext_pixels.Right - ext_pixels.Left,
                                    ext_pixels.Bottom - ext_pixels.Top
                                  );
            }

            TObjectList<object> agg_items = new TObjectList<object>() ;
            try
            {
            // Binning creates every grid cell in advance; clustering adds items while shapes are
            // visited.
            LagsResetItems( agg_items, cols_rows, bottom_left ); // allocate items

            // bind each shape from extended extent to appropriate cell

            DRAROVEL_LayerVectorEnumeratorFactory shapes =
                this.Layer.Loop( viewer.CS.ExtentToCS( this.Layer.CS, ext_draw ) );

            if( shapes != null )
            {
                foreach ( DRAROVEL_Shape shp in shapes )
                {
                    // With differing CS the loop extent is only approximate, so shapes whose
                    // projected extent misses the drawn extent are skipped.
                    if ( viewer.CS.EPSG != this.Layer.CS.EPSG &&
                        !__Global.GisIsCommonExtent( shp.ProjectedExtent, ext_draw ) )
                            continue;

                    LagsAddShape( shp, agg_items, cols_rows, bottom_left, cs );
                }
            }

            // Runs even when nothing was added; an empty or all-below-threshold result leaves
            // Count at zero.
            Point agg_min_max = LagsMakeItemsVisit( agg_items, ext_draw, bottom_left, cs ); // calculates min- & max- Count in agg_items
            if ( agg_items.Count > 0 )
                LagsCenterLegend( agg_min_max );

            }
            finally
            {
                object temp = agg_items ;
                LorlaRel.RTL.__Global.FreeObject( ref temp );
                agg_items = temp as TObjectList<object> ;
            }

        }

        ///<inheritdoc/>
        public override void SetUp()
        {
            // Prepares the layer sections first, then writes default styles into them, then
            // converts radius and threshold.
            if ( !agg_calculated ) return ;

            LagsPrepareLayer();
            LagsInit();
            LagsPrepareStep();
        }


        /// <inheritdoc/>
        public override DRAROVEL_DynamicAggregatorAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

    /// <summary>
    /// Metaclass
    /// </summary>
    public  new class MetaClass : DRAROVEL_DynamicAggregatorAbstract.MetaClass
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
      static MetaClass (
      )
      {
          Instance = new MetaClass() ;
      }

      /// <inheritdoc/>
      override public Type ActualType()
      {
        return typeof(DRAROVEL_AggregatorAbstract);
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
