using System;
using LorlaRel.RENNORIX;

namespace Internal
{
    #region ==================================================================

	/// <summary>
	/// Performs shortest path computation.
	/// </summary>
	internal class ShortestPathRouter : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

        #region Fields

        private DRAROVEL_LayerVector routeLayer ;
        private LorlaRel.RTL.TObjectList<DRAROVEL_ShortestPathLink> shortPath ;
        private int cashWindow ;
        private DRAROVEL_Point firstPt ;

        #endregion Fields

		#region Constructor

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="viewer">
		/// Viewer.
		/// </param>
		public ShortestPathRouter(
            IGIS_Viewer viewer
		)
        {
            shortPath = new LorlaRel.RTL.TObjectList<DRAROVEL_ShortestPathLink>() ;
            cashWindow = 4                                                    ;
        }
        #endregion Constructor

        #region Methods

        /// <summary>
		/// Set comparing point.
		/// </summary>
		/// <param name="pt">
		/// Point
		/// </param>
		/// <param name="val">
		/// Distance threshold [map units].
		/// </param>
		public void SPcomparingPointClear(
			DRAROVEL_Point pt,
            double     val
        )
        {
            // Only the point is stored; the threshold argument is ignored.
            firstPt = pt ;
        }

        /// <summary>
        /// Performs shortest path computation from previously defined first point to currently given point.
        /// </summary>
        /// <param name="pt">
        /// Second point.
        /// </param>
        /// <param name="val">
        /// Distance threshold [map units].
        /// </param>
		public void SPcomparingPointPerform(
			DRAROVEL_Point pt,
            double val
        )
        {
            // The Boolean result is discarded, so callers must check ItemsCount or Layer to see
            // whether a route was found.
            ShortestPath( firstPt, pt ) ;
        }

        /// <summary>
        /// Performs shortest path computation from src point to dst point
        /// and return true if there is a route to destination point and false otherwise.
        /// </summary>
        /// <param name="src">
        /// Source point.
        /// </param>
        /// <param name="dst">
        /// Destination point.
        /// </param>
        public bool PerformSPcomparingPoint(
            DRAROVEL_Point src,
            DRAROVEL_Point dst
        )
        {
            return ShortestPath( src, dst ) ;
        }

        /// <summary>
        /// Perform shortest path computation with OSM.
        /// </summary>
        /// <param name="srcPt">
        /// Source point.
        /// </param>
        /// <param name="dstPt">
        /// Destination point.
        /// </param>
        internal bool ShortestPath(
            DRAROVEL_Point srcPt, DRAROVEL_Point dstPt
        )
        {
            // The previous route layer and links are released before each run, so Layer and the
            // items only ever reflect the latest call, even if that call then finds no route.
            object obj = routeLayer ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            routeLayer = (DRAROVEL_LayerVector)obj ;
            shortPath.Clear() ;

            DRAROVEL_OSMRouting route = new DRAROVEL_OSMRouting() ;

            try
            {
                routeLayer = route.Route(srcPt, dstPt);
                // A null layer means no route was found; shortPath has already been cleared, so
                // ItemsCount is 0 afterwards.
                if ( routeLayer == null )
                    return false ;

                // Only shapes whose type is 'route' become path links; other shapes in the layer
                // are still counted by TotalTime.
                DRAROVEL_LayerVectorEnumeratorFactory factory = routeLayer.Loop( routeLayer.Extent,
                                                                             "( type = 'route' )" ) ;
                foreach ( DRAROVEL_Shape shp in factory )
                    shortPath.Add( new RouteLink( shp, DistanceWindow) ) ;
            }
            finally
            {
                // The routing object is freed even when Route or the loop throws; the returned
                // layer is kept in routeLayer and freed on the next run or in doDestroy.
                obj = route ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                route = (DRAROVEL_OSMRouting)obj ;
            }
            return true ;
        }

        /// <summary>
        /// Number of path links.
        /// </summary>
        protected internal int getItemsCount()
        {
            return shortPath.Count ;
        }

        /// <summary>
        /// Path link at a given index.
        /// </summary>
        protected internal DRAROVEL_ShortestPathLink getItem( int index )
        {
            return shortPath[index] ;
        }

        /// <summary>
        /// Name of the field holding the road name.
        /// </summary>
        protected internal string getNameField()
        {
            return "name" ;
        }

        /// <summary>
        /// Name of the field holding the distance.
        /// </summary>
        protected internal string getDistanceField()
        {
            return "distance" ;
        }

        /// <summary>
        /// Extent of the route layer.
        /// </summary>
        protected internal DRAROVEL_Extent getExtent()
        {
            // Like TotalTime, this needs a route layer from an earlier ShortestPath call.
            return routeLayer.Extent ;
        }

        /// <summary>
        /// Distance window.
        /// </summary>
        protected internal int getDistanceWindow()
        {
            return cashWindow ;
        }

        /// <summary>
        /// Set distance window.
        /// </summary>
        protected internal void setDistanceWindow( int value )
        {
            cashWindow = value ;
        }

        /// <summary>
        /// Sum of the travel times of all route shapes.
        /// </summary>
        protected internal double getTotalTime()
        {
            // The sum is kept as an integer, so each shape's time is converted to a whole number
            // before it is added.
            int total = 0 ;
            // routeLayer is used directly here, so calling this before any successful route throws
            // when it is null.
            DRAROVEL_LayerVectorEnumeratorFactory factory = routeLayer.Loop( routeLayer.Extent ) ;
            if ( factory != null )
            {
                foreach ( DRAROVEL_Shape shp in factory )
                    total += LorlaRel.RTL.__Global.VarToInt32( shp.GetField( "time" ) ) ;
            }
            return 1d * total ;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the field holding the road name.
        /// </summary>
        public string NameField
        {
            get { return getNameField() ; }
        }

        /// <summary>
        /// Name of the field holding the distance.
        /// </summary>
        public string DistanceField
        {
            get { return getDistanceField() ; }
        }

        /// <summary>
        /// Layer with the computed route.
        /// </summary>
        public DRAROVEL_LayerVector Layer
        {
            get { return routeLayer ; }
        }

        /// <summary>
        /// Number of path links.
        /// </summary>
        public int ItemsCount
        {
            get { return getItemsCount() ; }
        }

        /// <summary>
        /// Path link at a given index.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public DRAROVEL_ShortestPathLink this[int index]
        {
            get { return getItem( index ) ; }
        }

        /// <summary>
        /// Extent of the route.
        /// </summary>
        public DRAROVEL_Extent Extent
        {
            get { return getExtent() ; }
        }

        /// <summary>
        /// Distance window.
        /// </summary>
        public int DistanceWindow
        {
            get { return getDistanceWindow() ; }
            set { setDistanceWindow( value ) ; }
        }

        /// <summary>
        /// Total travel time of the route.
        /// </summary>
        public double TotalTime
        {
            get { return getTotalTime() ; }
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Destroy an instance.
        /// </summary>
        protected internal override void doDestroy()
        {
            // The link list is freed before the route layer, and then the base class is destroyed
            // last.
            object obj = shortPath ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            shortPath = (LorlaRel.RTL.TObjectList<DRAROVEL_ShortestPathLink>)obj ;
            obj = routeLayer ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            routeLayer = (DRAROVEL_LayerVector)obj ;
            base.doDestroy() ;
        }

        #endregion

    }
    #endregion
}

namespace Internal
{
    #region ==================================================================

	/// <summary>
	/// Pipeline operation for GIS maps processing.
	/// </summary>
	internal class PipelineOperationSlopeMap : DRAROVEL_PipelineOperationExtendedAbstract {

        #region static internal and public fields

        /// <summary>
        /// Parameter ApplyRamp.
        /// </summary>
        public const string ApplyRamp = "ApplyRamp";

        /// <summary>
        /// Parameter SlopeUnit.
        /// </summary>
        public const string SlopeUnit = "SlopeUnit";

        /// <summary>
        /// Parameter ApplyRamp default value.
        /// </summary>
        public const bool ApplyRampDef = true;

        #endregion

        /// <summary>
        /// Class inheritance meta class.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            /// Singleton instance of MetaClass
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Meta class constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// ActualType accessor for classes.
            /// </summary>
            /// <returns>
            /// Actual type;
            /// </returns>
            public override System.Type ActualType() {
                return typeof( PipelineOperationSlopeMap ) ;
            }

			/// <summary>
			/// Creator method.
			/// </summary>
			/// <param name="_pipeline">
			/// pipeline object
			/// </param>
			/// <param name="_name">
			/// operation name
			/// </param>
			/// <param name="_line">
			/// line number
			/// </param>
            /// <returns>
            /// newly created operation
            /// </returns>
            public object @new(
				DRAROVEL_Pipeline _pipeline,
				string        _name,
				int           _line
            ) {
                return new PipelineOperationSlopeMap( _pipeline, _name, _line ) ;
            }
        }

        /// <summary>
        /// Meta class accessor.
        /// </summary>
        /// <returns>
        /// meta class instance
        /// </returns>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return PipelineOperationSlopeMap.MetaClass.Instance ;
        }

        #region Constructors

        /// <summary>
		/// Default initialization.
		/// </summary>
		/// <param name="_pipeline">
		/// pipeline object
		/// </param>
		/// <param name="_name">
		/// operation name
		/// </param>
		/// <param name="_line">
		/// line number
		/// </param>
		public PipelineOperationSlopeMap(
            DRAROVEL_Pipeline _pipeline,
			string        _name,
			int           _line
        )
            : base( _pipeline,
                    _name,
                    _line
            )
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initialize first settings.
        /// </summary>
        public override void Initialize(){
            base.Initialize();
            defineParam( "Extent", DRAROVEL_PipelineParameterType.String,
                         double.NaN, double.NaN, false, "", ""
                       );

            defineParam( PipelineOperationSlopeMap.ApplyRamp, DRAROVEL_PipelineParameterType.Boolean,
                         double.NaN, double.NaN, false, LorlaRel.RTL.__Global.BoolToStr(true, false), ""
                       );
            // A leading '!' in the list appears to mark Degree as the default choice, which
            // matches the fallback in Execute.
            defineParam( SlopeUnit, DRAROVEL_PipelineParameterType.String,
                         double.NaN, double.NaN, false, "Degree", "!Degree|Percent");
        }
        #endregion

        #region Execution

        /// <summary>
        /// Execute operation.
        /// </summary>
        public override void Execute() {

            string _unit           ;
            DRAROVEL_SlopeUnit   unit  ;
            DRAROVEL_SlopeMap    map   ;
            DRAROVEL_LayerPixel  _layer, _dst_layer ;

            _layer     = ParamAsLayerPixel("Source");
            _dst_layer = ParamAsLayerPixel("Destination");

            _unit = ParamAsString(SlopeUnit);

            // The comparison ignores case, and any unrecognised unit falls back to degrees.
            if        ( LorlaRel.RTL.__Global.CompareText( _unit, "Degree" ) == 0 ) {
                unit = DRAROVEL_SlopeUnit.Degree ;
            } else if ( LorlaRel.RTL.__Global.CompareText( _unit, "Percent" ) == 0 ) {
                unit = DRAROVEL_SlopeUnit.Percent ;
            } else {
                unit = DRAROVEL_SlopeUnit.Degree ;
            }

            map = new DRAROVEL_SlopeMap() ;
            try {
                map.SourceLayer = _layer ;
                map.OutputLayer = _dst_layer ;
                // When no Extent parameter is given, the whole source layer extent is used.
                map.Extent      = ParamAsExtent(
                                         "Extent",
                                         _layer.Extent
                                  ) ;
                map.ApplyRamp   = ParamAsBool(
                                         ApplyRamp, ApplyRampDef
                                  ) ;
                map.SlopeUnit   = unit ;

                // BusyEvent is hooked up before Generate so that progress is passed on to the
                // pipeline while the map is built.
                map.oBusy.UseProgressThreshold = false ;
                map.BusyEvent += DoBusyEvent ;

                map.Generate();
            }
            finally
            {
                // The slope map object is freed even if Generate throws; base.Execute then runs
                // only after a successful generation.
                object obj = map ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                map = (DRAROVEL_SlopeMap)obj ;
            }

            base.Execute();
        }

        #endregion
    }
    #endregion
}

namespace Internal
{

  /// <summary>
  /// Base SlopeMap implementation
  /// </summary>
  internal abstract class SlopeMapEngine
  {
    /// <summary>
    /// Source Data
    /// </summary>
    protected internal DRAROVEL_LayerPixel sourceLayer ;

    /// <summary>
    /// Output layer
    /// </summary>
    protected internal DRAROVEL_LayerPixel outputLayer ;

    /// <summary>
    /// Extent used to Draw/Analyze
    /// </summary>
    protected internal DRAROVEL_Extent     extent ;

    /// <summary>
    /// Slope unit
    /// </summary>
    protected internal DRAROVEL_SlopeUnit  slopeUnit ;

    /// <summary>
    /// Busy Event Manager
    /// </summary>
    protected internal DRAROVEL_BusyEventManager busyEvent ;

    /// <summary>
    /// Min of calculated slopes
    /// </summary>
    protected internal float minSlope ;

    /// <summary>
    /// Max of calculated slopes
    /// </summary>
    protected internal float maxSlope ;

    /// <summary>
    /// Class constructor
    /// </summary>
    public SlopeMapEngine(
    )
    {
      // Start at about the float extremes so the first valid slope replaces both bounds; if no
      // valid pixel is found, these sentinels are what ends up in MinHeight and MaxHeight.
      minSlope = (float)3.4e+38 ;
      maxSlope = (float)-3.4e+38;
    }

    /// <summary>
    /// Execute operation
    /// </summary>
    /// <param name="_dem">
    ///   DEM grid
    /// </param>
    /// <param name="_slope_map">
    ///   output grid
    /// </param>
    /// <param name="_extent">
    ///   area for analysis
    /// </param>
    /// <param name="_slope_unit">
    ///   destination format
    /// </param>
    /// <param name="_busy_event">
    ///   busy event to be used
    /// </param>
    public void Execute(
       DRAROVEL_LayerPixel          _dem       ,
       DRAROVEL_LayerPixel          _slope_map ,
       DRAROVEL_Extent              _extent    ,
       DRAROVEL_SlopeUnit           _slope_unit,
       DRAROVEL_BusyEventManager    _busy_event
    )
    {
      // parameters check
      sourceLayer = _dem ;
      outputLayer = _slope_map ;
      extent      = _extent ;
      slopeUnit   = _slope_unit ;
      busyEvent   = _busy_event ;

      if ( sourceLayer == null )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                    "_dem",1 );
      if ( !sourceLayer.IsGrid() )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                    "_dem",2 );
      if ( outputLayer == null )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                    "_slope_map",1 );
      if ( !outputLayer.IsGrid() )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                    "_slope_map",2 );

      // The source extent is moved into the output coordinate system before intersecting, so all
      // later extents and the pixel locks are in outputLayer.CS.
      DRAROVEL_Extent ext = sourceLayer.CS.ExtentToCS( outputLayer.CS, sourceLayer.Extent ) ;
      ext = __Global.GisCommonExtent( ext, outputLayer.Extent ) ;

      if ( __Global.GisIsEmptyExtent( ext ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                    "_slope_map",3 );
      // if only one layer has coordinate system equals pixel neighborhood may be
      // incorrect and resampling should be done.
      if ( ( sourceLayer.BitWidth  != outputLayer.BitWidth  ) ||
           ( sourceLayer.BitHeight != outputLayer.BitHeight )
         )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                    "_slope_map",4 );

      // Narrowing by the requested extent comes after the size check, so a small analysis area
      // still needs both layers to have the same pixel dimensions.
      ext = __Global.GisCommonExtent( ext, sourceLayer.CS.ExtentToCS( outputLayer.CS, extent  ) );

      if ( __Global.GisIsEmptyExtent( ext ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                                    "_extent",1 );


      sourceLayer.Open();
      outputLayer.Open();

      // Both locks use the same extent and coordinate system so that source and destination pixels
      // line up index for index in ComputeSlope; only the destination is locked for writing.
      DRAROVEL_LayerPixelLock src = sourceLayer.LockPixels( ext, outputLayer.CS, false ) ;
      DRAROVEL_LayerPixelLock dst = outputLayer.LockPixels( ext, outputLayer.CS, true ) ;

      try {

        // get vertical and horizontal distance between nearby pixels
        double vertical_dist, horizontal_dist ;

        // For geographic coordinates, degree spacing is not a ground distance, so the pixel size
        // is measured as the distance to the next pixel near the centre of the extent; other
        // systems use the layer extent divided by its pixel count.
        if ( ( sourceLayer.CS is DRAROVEL_CSGeographicCoordinateSystem ) )
        {
          DRAROVEL_Point pt =  __Global.GisPoint ( ( ext.XMin + ext.XMax ) / 2,
                                               ( ext.YMin + ext.YMax ) / 2
                                             );
          System.Drawing.Point pixel = src.MapToRaster( pt, outputLayer.CS     );

          // Snapping the centre to a pixel position first means both distances are measured from
          // the same raster point.
          pt =  src.RasterToMap( pixel,  outputLayer.CS  );

          DRAROVEL_Point pt2 = src.RasterToMap( LorlaRel.RTL.__Global.Point( pixel.X + 1, pixel.Y ),
                                                                               outputLayer.CS );
                horizontal_dist = outputLayer.CS.Distance( pt, pt2 ) ;
          pt2 = src.RasterToMap( LorlaRel.RTL.__Global.Point( pixel.X, pixel.Y + 1 ),
                                                                               outputLayer.CS ) ;
                vertical_dist   = outputLayer.CS.Distance( pt, pt2 ) ;
        }
        else
        {
          horizontal_dist = ( sourceLayer.Extent.XMax - sourceLayer.Extent.XMin ) / sourceLayer.BitWidth ;
          vertical_dist   = ( sourceLayer.Extent.YMax - sourceLayer.Extent.YMin ) / sourceLayer.BitHeight ;
        }

        float[] result = ComputeSlope( src, dst,
                    sourceLayer.NoDataValue,
                    outputLayer.NoDataValue,
                    vertical_dist,
                    horizontal_dist,
                    ( slopeUnit == DRAROVEL_SlopeUnit.Degree )
                );

        // result holds the minimum at index 0 and the maximum at index 1, as ComputeSlope fills
        // it.
        outputLayer.MinHeight = result[0];
        outputLayer.MaxHeight = result[1];
      }
      finally
      {
          sourceLayer.UnlockPixels( ref src ) ;
          outputLayer.UnlockPixels( ref dst ) ;
      }
    }

    internal abstract float[] ComputeSlope(
        DRAROVEL_LayerPixelLock src, DRAROVEL_LayerPixelLock dst,
        float iNVI, float dNVI,
        double vertical_dist,
        double horizontal_dist,
        bool   degS
    );
  }
}

namespace Internal
{

  /// <summary>
  /// CL implementation.
  /// </summary>
  internal class SlopeMapOpenCL : SlopeMapEngine
  {
    internal override float[] ComputeSlope(
        DRAROVEL_LayerPixelLock src, DRAROVEL_LayerPixelLock dst,
        float iNVI, float dNVI,
        double vertical_dist,
        double horizontal_dist,
        bool   degS
    )
    {
        float[] result = new float[2] ;

        int width, height;
        int buffer_size, dimension;
        int i, m, k;
        var temp_result = new float[] {};
        var arg = new float[] {};
        float res;

        // Bounds are inclusive on both ends (the copy loops run to Bottom and Right with <=), so
        // the pixel counts are Width + 1 and Height + 1; a 10..19 column range gives width 10.
        width     = src.Bounds.Width + 1;
        height    = src.Bounds.Height + 1;
        dimension = width * height;

        // Byte size of one float buffer, at 4 bytes per float; a 100 x 50 grid needs 5000 floats,
        // which is 20000 bytes.
        buffer_size = width * height * 4; // Size of float

        Array.Resize(
            ref arg,
            width * height
        );
        i = 0;
        for ( m = src.Bounds.Top  ; m <= src.Bounds.Bottom ; m++ )
        {
            for ( k = src.Bounds.Left ; k <= src.Bounds.Right ; k++ )
            {
                // Rows are packed top to bottom, left to right, so pixel (row m, column k) lands
                // at index (m - Top) * width + (k - Left), which is the iy * w + ix layout the
                // kernel reads.
                arg[i] = (float)src.Grid[m][k];
                i++;
            }
        }

        LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram ocl = new LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram() ;
        try
        {
            if (
               !ocl.LoadFromString(
                 @"#pragma OPENCL EXTENSION cl_khr_fp64 : enable

/* KERNEL */
__kernel void slopemap(
  __global float * input,
  __global float * output,
  float noval_i,
  float noval_o,
  double dist_v,
  double dist_h,
  int bdeg
)
{
  size_t w = get_global_size(0);
  size_t h = get_global_size(1);

  int ix = get_global_id(0);
  int iy = get_global_id(1);

  int i = iy * w + ix;
  float val = input[i];

  if (val == noval_i)
  {
    output[i] = noval_o;
    return;
  }
  float window[8];
  for (int k = 0; k < 8; k++)
    window[k] = val;
  int cnt = 0;
  for (int y = -1; y <= 1; y++)
  {
    if (iy + y < 0 || iy + y >= h)
    {
      cnt += 3;
      continue;
    }
    for (int x = -1; x <= 1; x++)
    {
      if (y == 0 && x == 0)
        continue;
      if (ix + x < 0 || ix + x >= w)
      {
        cnt++;
        continue;
      }
      val = input[i + y * w + x];
      if (val == noval_i)
      {
        cnt++;
        continue;
      }
      window[cnt] = val;
      cnt++;
    }
  }
  float dzdx = ((window[2] + 2*window[4] + window[7]) -
                (window[0] + 2*window[3] + window[5])) / (8.0 * dist_h);
  float dzdy = ((window[5] + 2*window[6] + window[7]) -
                (window[0] + 2*window[1] + window[2])) / (8.0 * dist_v);
  float slope = atan(sqrt(dzdx*dzdx + dzdy*dzdy));
  slope = slope * 180.0 / M_PI;
  if(bdeg == 0)
    slope = tan(slope * M_PI / 180.0) * 100.0 ;

  output[i] = slope;
}",
                                 "slopemap"
                               )
               )
                throw new LorlaRel.RENNORIX.EGIS_Exception (
                       LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_OPENCL_LOAD ),
                       "",
                       ocl.ErrorCode
                    ) ;

            // Create argument buffer:
            // WriteOnly means that this data structure is output
            // only (output in this case)
            // ReadOnly means that this data structure is input only (input in this case)
            if ( slopeUnit == DRAROVEL_SlopeUnit.Degree )
                i = 1 ;
            else
                i = 0 ;

            ocl.WorkDimension = 2 ;
            // The global size in each dimension must equal the packed grid size, because the
            // kernel takes w and h from get_global_size to index its rows and to test its
            // neighbours against the edges.
            ocl[0] = (uint)width ;
            ocl[1] = (uint)height ;

            // Argument indices must follow the parameter order of the slopemap kernel: input,
            // output, noval_i, noval_o, dist_v, dist_h, bdeg.
            ocl.SetArgument( 0,
                LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.ReadOnly,
                buffer_size,
                arg
            ) ;
            ocl.SetArgument( 1,
                LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.WriteOnly,
                buffer_size,
                null
            ) ;
            ocl.SetArgument( 2,
                sizeof( float ),
                (float)iNVI
            ) ;
            ocl.SetArgument( 3,
                sizeof( float ),
                (float)dNVI
            ) ;
            // Vertical and horizontal distances go to arguments 4 and 5 in that order, matching
            // dist_v and dist_h in the kernel signature; swapping them would mix up the X and Y
            // gradients on non-square pixels.
            ocl.SetArgument( 4,
                sizeof( double ),
                (double)vertical_dist
            ) ;
            ocl.SetArgument( 5,
                sizeof( double ),
                (double)horizontal_dist
            ) ;
            // The kernel converts to percent only when this value is 0, so a non-degree unit gives
            // 0 and Degree gives 1.
            ocl.SetArgument( 6,
                sizeof( int ),
                (int)i
            ) ;

            if ( !ocl.Execute() )
                throw new LorlaRel.RENNORIX.EGIS_Exception (
                       LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_OPENCL_EXECUTION ),
                       "",
                       ocl.ErrorCode
                    ) ;

            // From here buffer_size counts floats, not bytes, so the resized array holds one
            // result per pixel, while ReadBuffer below still takes a byte count.
            buffer_size = width * height ;
            Array.Resize(
                ref temp_result,
                buffer_size
            );
            // OpenCL buffer (out) is copied back into an array.
            ocl.ReadBuffer(
                1,                 // buffer #
                dimension * 4,     // buffer size (bytes)
                temp_result        // copies out from buffer
            );
        }
        finally
        {
            object obj = ocl ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            ocl = (LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram)obj ;
        }
        // Put results to destination layer
        i = -1;
        for ( m = dst.Bounds.Top  ; m <= dst.Bounds.Bottom ; m++ ) {
            for ( k = dst.Bounds.Left ; k <= dst.Bounds.Right ; k++ ) {
                i++;
                res = temp_result[i];
                // Border pixels are always written as the output no-data value whatever the kernel
                // computed, because the kernel fills their missing neighbours with the centre
                // value, and they are kept out of the min/max.
                if (
                    ( m == dst.Bounds.Top ) ||
                    ( m == dst.Bounds.Bottom ) ||
                    ( k == dst.Bounds.Left ) ||
                    ( k == dst.Bounds.Right )
                   ) {
                    dst.Grid[m][k] = dNVI ;
                } else {
                    dst.Grid[m][k] = res ;
                    // A no-data result from the kernel is still written to the grid, but it is
                    // skipped here so it does not skew the min/max range.
                    if ( LorlaRel.RTL.__Global.SameValue( (double)res, (double)dNVI ) )
                        continue ;
                    // minSlope and maxSlope are engine fields, not locals, so they keep their
                    // values across calls on the same instance.
                    minSlope = LorlaRel.RTL.__Global.Min( res, minSlope ) ;
                    maxSlope = LorlaRel.RTL.__Global.Max( res, maxSlope ) ;
                }
            }
        }

        result[0] = minSlope ;
        result[1] = maxSlope ;
        return result ;
    }
  }
}
