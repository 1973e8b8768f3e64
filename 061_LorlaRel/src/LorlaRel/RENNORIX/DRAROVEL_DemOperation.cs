namespace LorlaRel.RENNORIX
{
	using System ;
	using LorlaRel.RTL;

	/// <summary>
	/// DEM operation class.
	/// </summary>
	public class DRAROVEL_DemOperation
	{
		/// <summary>
		/// NoData value.
		/// </summary>
		protected internal float      NoDataValue ;
		/// <summary>
		/// X scale.
		/// </summary>
		protected internal double         XRes ;
		/// <summary>
		/// Y scale.
		/// </summary>
		protected internal double         YRes ;
		/// <summary>
		/// Slope scale.
		/// </summary>
		protected internal double         Scale ;
		/// <summary>
		/// Process window.
		/// </summary>
		protected internal float[]    DWindow ;

		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperation() {
			// The window holds the 3x3 neighbourhood row by row, so index 4 is the centre cell, 1
			// and 7 are the cells above and below, 3 and 5 the cells left and right.
			DWindow = new float[9] ;
			// Cell sizes default to 1 so a caller that never sets them still divides by a non-zero
			// value.
			XRes = 1 ;
			YRes = 1 ;
			Scale = 1 ;
		}
  
		/// <summary>
		/// The main operation function.
		/// </summary>
		/// <returns>
		/// New value of processed pixel.
		/// </returns>
		public virtual float Run()
		{
			// The base operation has no formula, so every cell comes out as NoData until a
			// subclass overrides Run.
			float Result = NoDataValue;
			return Result ;
		}

		/// <summary>
		/// Method will be called once before the first call to Run()
		/// </summary> 
		public virtual void Prepare(){  }

		/// <summary>
		/// Description.
		/// </summary>
		/// <returns>
		/// DEM algorithm format
		/// </returns>
		public string Description()
		{
			// Drops the first 17 characters of the type name and keeps the rest; the 32767 count
			// only means "to the end of the string".
			string Result = LorlaRel.RTL.__Global.Copy( ToString(), 18, 32767 ) ;
			return Result ;
		}

		/// <summary>
		/// Get the underlying type object of the actual class
		/// </summary>
		/// <returns>
		/// Type of actual instance.
		/// </returns>
		public virtual MetaClass GetMetaClass()
		{
			// Each subclass overrides this with its own nested MetaClass, so the returned instance
			// always describes the runtime type.
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		public class MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type.
			/// </returns>
			public virtual Type ActualType() {
				return typeof(DRAROVEL_DemOperation);
			}

			/// <summary>
			/// Cast to class Type.
			/// </summary>
			/// <param name="aInst">
			/// Meta class instance.
			/// </param>
			/// <returns>
			/// Type.
			/// </returns>
			public static implicit operator Type( MetaClass aInst )
			{
				// Lets a MetaClass be used wherever a Type is expected, resolving to the subclass
				// type through the virtual ActualType.
				return aInst.ActualType();
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance.
			/// </returns>
			public virtual object @new(
			)
			{
				return new DRAROVEL_DemOperation(
				) ;
			}

		}

	}

	/// <summary>
	/// Implementation of DEM Slope. The same output values as in GDAL Slope
	/// </summary>
	public class DRAROVEL_DemOperationSlope: DRAROVEL_DemOperation
	{
		/// <summary>
		/// Slope mode.
		/// </summary>
		protected internal DRAROVEL_DemSlopeMode Mode ;

		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperationSlope() {
			Mode = DRAROVEL_DemSlopeMode.Degrees ;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_mode">
        /// Defines whether slope will be returned in degree (0-90) or percent (0-100+ ) (Default false).
        /// </param>
        /// <param name="_scale">
        /// ratio of vertical units to horizontal
        /// (Default 1)
        /// </param>
		public DRAROVEL_DemOperationSlope(
			  DRAROVEL_DemSlopeMode _mode,
			  double                            _scale
		) {
			Mode = _mode;
			Scale = _scale;
		}

		/// <inheritdoc/>
		override public float Run()
		{
			// Central differences across the centre: left minus right over XRes and lower minus
			// upper over YRes, each spanning two cells, which is why the result is halved by 2 *
			// Scale below.
			double dx   = (DWindow[3] - DWindow[5])/ XRes ;
			double dy   = (DWindow[7] - DWindow[1])/ YRes ;
			// Squared gradient length; for example dx = 4 and dy = 3 give val = 25 and a magnitude
			// of 5.
			double val  = dx * dx + dy * dy ;
			float  Result ;

			// With Scale 1 and the magnitude 5 from above, degrees give atan(5 / 2) of about 68.2,
			// and percent gives 100 * 2.5 = 250, so percent has no upper bound.
			if ( Mode == DRAROVEL_DemSlopeMode.Degrees )
				Result = (float)( LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.Sqrt( val ) / ( 2 * Scale ) ) * 180 / Math.PI ) ;
			else
				Result = (float)( 100*( LorlaRel.RTL.__Global.Sqrt( val ) / ( 2 * Scale ) ) ) ;

			return Result ;
		}

		/// <inheritdoc/>
		override public DRAROVEL_DemOperation.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		new public class MetaClass : DRAROVEL_DemOperation.MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			override public Type ActualType() {
				return typeof(DRAROVEL_DemOperationSlope);
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance
			/// </returns>
			override public object @new()
			{
				return new DRAROVEL_DemOperationSlope(
				) ;
			}

			/// <summary>
			/// Create an instance
			/// </summary>
            /// <param name="_mode">
            /// Defines whether slope will be returned in degree (0-90) or percent (0-100+ ) (Default false).
            /// </param>
            /// <param name="_scale">
            /// ratio of vertical units to horizontal
            /// (Default 1)
            /// </param>
			/// <returns>
			/// Created instance
			/// </returns>
			public object @new(
				  DRAROVEL_DemSlopeMode _mode,
				  double                            _scale
			)
			{
				return new DRAROVEL_DemOperationSlope(
					_mode, _scale
				) ;
			}
		}
	}

	/// <summary>
	/// Implementation of DEM Slope Hydro.
	/// </summary>
	public class DRAROVEL_DemOperationSlopeHydro: DRAROVEL_DemOperation
	{
		/// <summary>
		/// Slope mode.
		/// </summary>
		protected internal DRAROVEL_DemSlopeMode Mode ;

		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperationSlopeHydro() {
			Mode = DRAROVEL_DemSlopeMode.Degrees ;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_mode">
        /// Defines whether slope will be returned in degree (0-90) or percent (0-100+ ) (Default false).
        /// </param>
        /// <param name="_scale">
        /// ratio of vertical units to horizontal
        /// (Default 1)
        /// </param>
		public DRAROVEL_DemOperationSlopeHydro(
			  DRAROVEL_DemSlopeMode _mode,
			  double                            _scale
		) {
			Mode = _mode;
			Scale = _scale;
		}

		/// <inheritdoc/>
		override public float Run()
		{
			double val  ;
			float  Result ;
			// Both extremes start from the first cell so the loop only has to visit indices 1 to
			// 8.
			var local = DWindow[0] ;
			var global = DWindow[0] ;

			// The centre cell at index 4 also takes part in the minimum, so local never exceeds
			// the centre and val below is never negative.
			for( int i = 1; i <= 8; i++ )
			{
				if( DWindow[ i ] < local ) local = DWindow[i ];
				if( DWindow[ i ] > global ) global = DWindow[i ];                    
			}

			// Calculate slope as the maximum slope between the window_std_center and their 8 neighbors                    
			val  = DWindow[4] - local;

			// The drop is not divided by XRes or YRes, so unlike the plain slope the result
			// depends on Scale alone.
			if ( Mode == DRAROVEL_DemSlopeMode.Degrees )
				Result = (float)( LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.Sqrt( val ) / ( 2 * Scale ) ) * 180 / Math.PI ) ;
			else
				Result = (float)( 100*( LorlaRel.RTL.__Global.Sqrt( val ) / ( 2 * Scale ) ) ) ;

			return Result ;
		}

		/// <inheritdoc/>
		override public DRAROVEL_DemOperation.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		new public class MetaClass : DRAROVEL_DemOperation.MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			override public Type ActualType() {
				return typeof(DRAROVEL_DemOperationSlopeHydro);
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance
			/// </returns>
			override public object @new()
			{
				return new DRAROVEL_DemOperationSlopeHydro(
				) ;
			}

			/// <summary>
			/// Create an instance
			/// </summary>
            /// <param name="_mode">
            /// Defines whether slope will be returned in degree (0-90) or percent (0-100+ ) (Default false).
            /// </param>
            /// <param name="_scale">
            /// ratio of vertical units to horizontal
            /// (Default 1)
            /// </param>
			/// <returns>
			/// Created instance
			/// </returns>
			public object @new(
				  DRAROVEL_DemSlopeMode _mode,
				  double                          _scale
			)
			{
				return new DRAROVEL_DemOperationSlopeHydro(
					_mode, _scale
				) ;
			}
		}
	}
  
	/// <summary>
	/// Implementation of DEM HillShade operation. 0-254 grayscale.
	/// </summary>
	public class DRAROVEL_DemOperationHillShade: DRAROVEL_DemOperation
	{
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal double              mSinVerticalRad ;
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal double              AYFactor ;
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal double              azRadians ;
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal double              zFactorSquare ;
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal double              zfactor ;
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal double              azimuth ;
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal double              altitude ;
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal bool            combined ;

		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperationHillShade() {
			// Defaults of 315 degrees azimuth and 45 degrees altitude put the light source in the
			// north-west, half way up the sky.
			zfactor = 1 ;
			azimuth = 315 ;
			altitude = 45 ;
			combined = false ;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_zfactor">
        /// how quickly thr color values change with elevation in the hydroshade.Multiplicative factor to scale elevation values.
        /// </param>
        /// <param name="_azimuth">
        /// The direction of the light source.
        /// </param>
        /// <param name="_altitude">
        /// The inclination of the light source.
        /// </param>
        /// <param name="_combined">
        /// must be set to true when combine shade and slope.
        /// (Default false)
        /// </param>
		public DRAROVEL_DemOperationHillShade(
				   double   _zfactor,
				   double   _azimuth,
				   double   _altitude,
				   bool     _combined
         ) {
			zfactor = _zfactor ;
			azimuth = _azimuth ;
			altitude = _altitude ;
			combined = _combined ;
		}

		/// <inheritdoc/>
		override public float Run()
		{
			double dzx, dzy, aspect, asqPlusbsq, slopeRadQuad, sinZen, tmp ;
			float  Result ;

			// The combined branch darkens the hillshade further by the slope angle, so steep cells
			// end up darker than the plain branch would make them.
			if ( combined ) {
				dzx   = ( DWindow[3] - DWindow[5] ) / XRes ;
				dzy   = ( DWindow[7] - DWindow[1] ) / YRes ;
				asqPlusbsq = dzx * dzx + dzy * dzy ;
				aspect = LorlaRel.RTL.__Global.ArcTan2( dzy, dzx ) ;
				slopeRadQuad = asqPlusbsq * zFactorSquare ;
				// Cosine of the angle between the surface normal and the light direction; the
				// denominator normalises the normal vector by its length sqrt(1 + slope squared).
				sinZen = ( mSinVerticalRad - AYFactor * LorlaRel.RTL.__Global.Sqrt( asqPlusbsq ) * LorlaRel.RTL.__Global.Sin( aspect - azRadians ) ) / LorlaRel.RTL.__Global.Sqrt ( 1 + slopeRadQuad ) ;
				tmp = LorlaRel.RTL.__Global.ArcCos( sinZen ) ;
				// Both angles are at most pi/2, so dividing their product by (pi/2) squared keeps
				// the darkening term between 0 and 1.
				tmp = 1 - tmp * LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.Sqrt(slopeRadQuad) ) / ( ( Math.PI / 2 ) * ( Math.PI / 2 ) ) ;
				// Values at or below zero face away from the light and are clamped to 1, so the
				// output runs from 1 to 255.
				if ( tmp <= 0 )
					tmp = 1 ;
				else
					tmp = 1 + 254 * tmp ;

				Result = (float)tmp ;
			} else {
				dzx   = ( DWindow[3] - DWindow[5] ) / XRes ;
				dzy   = ( DWindow[7] - DWindow[1] ) / YRes ;
				asqPlusbsq = dzx * dzx + dzy * dzy ;
				aspect = LorlaRel.RTL.__Global.ArcTan2( dzy, dzx ) ;
				// Same illumination term as the combined branch, without the slope darkening
				// factor.
				tmp = ( mSinVerticalRad - AYFactor * LorlaRel.RTL.__Global.Sqrt( asqPlusbsq ) * LorlaRel.RTL.__Global.Sin( aspect - azRadians ) ) / LorlaRel.RTL.__Global.Sqrt ( 1 + zFactorSquare * asqPlusbsq ) ;
				if ( tmp <= 0 )
					tmp = 1 ;
				else
					tmp = 1 + 254 * tmp ;
				Result = (float)tmp ;
			}
			return Result ;
		}

		/// <inheritdoc/>
		override public void Prepare()
		{
			// hs: hill shade, 0-254 grayscale
			//-------------------------------
			base.Prepare();
            // Prepare must run before the first Run; all the factors used there stay zero until it
            // has been called. The constant is pi / 180.
            mSinVerticalRad = LorlaRel.RTL.__Global.Sin( altitude * 0.0174532925199432957 );
            azRadians = azimuth * 0.0174532925199432957;
            // Halved because the gradients in Run span two cells.
            double zf = ( zfactor ) / ( 2 * Scale );

            AYFactor = LorlaRel.RTL.__Global.Cos( altitude* 0.0174532925199432957 ) * zf;
            zFactorSquare = zf * zf;
		}

		/// <inheritdoc/>
		override public DRAROVEL_DemOperation.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		new public class MetaClass : DRAROVEL_DemOperation.MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			override public Type ActualType() {
				return typeof(DRAROVEL_DemOperationHillShade);
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance
			/// </returns>
			override public object @new()
			{
				return new DRAROVEL_DemOperationHillShade(
				) ;
			}

			/// <summary>
			/// Create an instance
			/// </summary>
            /// <param name="_zfactor">
            /// how quickly thr color values change with elevation in the hydroshade.Multiplicative factor to scale elevation values.
            /// </param>
            /// <param name="_azimuth">
            /// The direction of the light source.
            /// </param>
            /// <param name="_altitude">
            /// The inclination of the light source.
            /// </param>
            /// <param name="_combined">
            /// must be set to true when combine shade and slope.
            /// (Default false)
            /// </param>
			/// <returns>
			/// Created instance
			/// </returns>
			public object @new(
				  double   _zfactor,
				  double   _azimuth,
				  double   _altitude,
				  bool     _combined
			)
			{
				return new DRAROVEL_DemOperationHillShade(
					_zfactor, _azimuth, _altitude, _combined
				) ;
			}
		}
	}

	/// <summary>
	/// Implementation of DEM Aspect operation. The same output values as in GDAL Hillshade.
	/// </summary>
	public class DRAROVEL_DemOperationAspect: DRAROVEL_DemOperation
	{
		/// <summary>
		/// Internal parameter.
		/// </summary>
		internal bool       angleAsAzimuth ;

		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperationAspect() {
			angleAsAzimuth = true ;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_angleAsAzimuth">
        /// Setting this parameter true will resolve angle.
        /// </param>
		public DRAROVEL_DemOperationAspect(
			   bool       _angleAsAzimuth
		){
			angleAsAzimuth = _angleAsAzimuth ;
		}

		/// <inheritdoc/>
		override public float Run()
		{
			double   dx, dy ;
			float    Result ;

			// as:  angle in 0-360 degree, using the compoass angle
			//--------------------------------------------------
			dx  = DWindow[5] - DWindow[3] ;
			dy  = DWindow[7] - DWindow[1] ;

			// The angle of (dy, -dx) is in degrees in the range -180 to 180 before it is remapped
			// below.
			Result = (float)( LorlaRel.RTL.__Global.ArcTan2( dy, -dx ) / Math.PI * 180 ) ;
			// A flat window has no direction, so it is reported as NoData rather than as angle 0.
			if ( ( dx == 0 ) && ( dy == 0 ) ) {
				Result = NoDataValue ;
			} else {
				if ( angleAsAzimuth ) {
					// Turns the mathematical angle, counter-clockwise from east, into a compass
					// bearing clockwise from north; for example 120 becomes 330 and 30 becomes 60.
					if ( Result > 90.0 )
						Result = (float)( 450 - Result ) ;
					else
						Result = (float)( 90 - Result ) ;
				} else {
					if ( Result < 0 )
						Result = (float)( Result + 360 ) ;
				}
			}
			// Folds 360 onto 0 so a bearing stays in the range 0 up to 360, never equal to 360; a
			// NoData value of exactly 360 would also be turned into 0.
			if ( Result == 360 )
				Result = 0 ;
			return Result ;
		}

		/// <inheritdoc/>
		override public DRAROVEL_DemOperation.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		new public class MetaClass : DRAROVEL_DemOperation.MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			override public Type ActualType() {
				return typeof(DRAROVEL_DemOperationAspect);
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance
			/// </returns>
			override public object @new()
			{
				return new DRAROVEL_DemOperationAspect(
				) ;
			}

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="_angleAsAzimuth">
            /// setting this parameter true will resolve angle.
            /// </param>
			/// <returns>
			/// Created instance
			/// </returns>
			public object @new(
				bool	_angleAsAzimuth
			)
			{
				return new DRAROVEL_DemOperationAspect(
					_angleAsAzimuth
				) ;
			}
		}
	}

	/// <summary>
	/// Implementation of DEM Terrain Ruggedness. The same output values as
	/// in GDAL Terrain Ruggedness
	/// </summary>
	public class DRAROVEL_DemOperationTRI : DRAROVEL_DemOperation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperationTRI()
		{}

		/// <inheritdoc/>
		override public float Run()
		{
			// Mean absolute difference between the centre and its 8 neighbours; for example
			// neighbours all 2 higher than the centre give 2.
			float Result = (float)( ( LorlaRel.RTL.__Global.Abs( (double)( DWindow[0] - DWindow[4] ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( DWindow[1] - DWindow[4] ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( DWindow[2] - DWindow[4] ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( DWindow[3] - DWindow[4] ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( DWindow[5] - DWindow[4] ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( DWindow[6] - DWindow[4] ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( DWindow[7] - DWindow[4] ) ) +
								LorlaRel.RTL.__Global.Abs( (double)( DWindow[8] - DWindow[4] ) ) ) / 8 ) ;

			return Result ;
		}

		/// <inheritdoc/>
		override public DRAROVEL_DemOperation.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		new public class MetaClass : DRAROVEL_DemOperation.MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			override public Type ActualType() {
				return typeof(DRAROVEL_DemOperationTRI);
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance
			/// </returns>
			override public object @new()
			{
				return new DRAROVEL_DemOperationTRI(
				) ;
			}
		}
	}
  
	/// <summary>
	/// Implementation of DEM Topographic Position Index.
	/// </summary>
	public class DRAROVEL_DemOperationTPI : DRAROVEL_DemOperation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperationTPI()
		{}

		/// <inheritdoc/>
		override public float Run()
		{
			// Centre minus the mean of the 8 neighbours, so a positive value means a local high
			// and a negative value a local low.
			float Result = DWindow[4] - (float)( 0.125 * ( DWindow[0] + DWindow[1] +
										DWindow[2] + DWindow[3] +
										DWindow[5] + DWindow[6] +
										DWindow[7] + DWindow[8] ) ) ;

			return Result ;
		}

		/// <inheritdoc/>
		override public DRAROVEL_DemOperation.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		new public class MetaClass : DRAROVEL_DemOperation.MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			override public Type ActualType() {
				return typeof(DRAROVEL_DemOperationTPI);
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance
			/// </returns>
			override public object @new()
			{
				return new DRAROVEL_DemOperationTPI(
				) ;
			}
		}
	}

	/// <summary>
	/// Implementation of DEM Roughness. The same output values as in GDAL Roughness
	/// </summary>
	public class DRAROVEL_DemOperationRoughness : DRAROVEL_DemOperation
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DRAROVEL_DemOperationRoughness()
		{}

		/// <inheritdoc/>
		override public float Run()
		{
			// Despite the names, local ends as the maximum and global as the minimum of all 9
			// cells, so the result is never negative.
			float global = DWindow[0] ;
			float local = DWindow[0] ;
			for( int i = 1; i <= 8; i++ )
			{
				if( DWindow[ i ] > local ) local = DWindow[i ];
				if( DWindow[ i ] < global ) global = DWindow[i ];                    
			}
			return local - global;
		}

		/// <inheritdoc/>
		override public DRAROVEL_DemOperation.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Actual instance type (used for reflection).
		/// </summary>
		new public class MetaClass : DRAROVEL_DemOperation.MetaClass {

			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Constructor.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Return type.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			override public Type ActualType() {
				return typeof(DRAROVEL_DemOperationRoughness);
			}

			/// <summary>
			/// Create an instance
			/// </summary>
			/// <returns>
			/// Created instance
			/// </returns>
			override public object @new()
			{
				return new DRAROVEL_DemOperationRoughness(
				) ;
			}
		}
	}
}
