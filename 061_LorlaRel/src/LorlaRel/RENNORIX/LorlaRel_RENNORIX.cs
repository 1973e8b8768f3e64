using System;
using LorlaRel.RTL;
using System.Drawing;
using System.Runtime;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX {
	#region ==================== DRAROVEL_DemOperationTotalCurvature ==========
	/// <summary>
	///  Implements the total curvature from a DEM grid.
	/// </summary>
    public class DRAROVEL_DemOperationTotalCurvature : LorlaRel.RENNORIX.DRAROVEL_DemOperation 
    {

      /// <summary>
      /// Squared and four-times cell sizes, cached by Prepare so Run does not recompute them for
      /// every cell. Example: XRes = YRes = 10 gives FXResSqr = 100 and FXYRes4 = 400.
      /// </summary>
      internal double FXResSqr;
      internal double FYResSqr;
      internal double FXYRes4;
      internal DRAROVEL_DemTotalCurvatureMode FMode;


      #region constructors

      /// <summary>
      ///  Create a new instance of demTotalCurvature operation.
      /// </summary>
      /// <remarks>
      ///  The newly created instance is mode Profile.
      /// </remarks>
      public DRAROVEL_DemOperationTotalCurvature(
      ) : base (
      )
      { 	
        // Scale is not set here, so this constructor keeps whatever the base class gives it, while
        // the mode constructor sets it to 1.
        FMode = DRAROVEL_DemTotalCurvatureMode.Profile ;
      } //.ctor


      /// <summary>
      ///  Create a new instance of the demTotalCurvature operation.
      /// </summary>
      /// <param name="_mode">
      ///  profile or tanget mode
      /// </param>
      public DRAROVEL_DemOperationTotalCurvature(
        DRAROVEL_DemTotalCurvatureMode _mode
      ) : base ( 
      )
      { 	
        FMode   = _mode ;
        Scale = 1 ;
      } //.ctor
      #endregion constructors


      #region protected utils

      /// <summary>
      /// See  <see cref="LorlaRel.RENNORIX.DRAROVEL_DemOperation.Run"/>
      /// </summary>
      /// <returns>
      /// See  <see cref="LorlaRel.RENNORIX.DRAROVEL_DemOperation.Run"/>
      /// </returns>
      public override float Run(
      )      
      {
        // Window layout: DWindow[0..2] is the row above, [3..5] is the centre row and [6..8] is
        // the row below, each read left to right. DWindow[4] is the centre cell.
        float    wt; 
        double a, b, c, d, e, f, g ;

        float z1 = this.DWindow[0]  ; 	float z2 = this.DWindow[1]  ; 	float z3 = this.DWindow[2]  ;
        float z4 = this.DWindow[3]  ; 	float z5 = this.DWindow[4]  ; 	float z6 = this.DWindow[5]  ;
        float z7 = this.DWindow[6]  ; 	float z8 = this.DWindow[7]  ; 	float z9 = this.DWindow[8]  ;

        f = this.XRes ;
        g = this.YRes ;

        // a and b are second differences along x and y, and c is the mixed term. They use the
        // cached squares, so Prepare must run after XRes and YRes are set. Otherwise these divide
        // by zero or by stale values.
        a=( z1+z3+z4+z6+z7+z9  ) / ( 6*FXResSqr ) - ( z2+z5+z8  )/ (3*FXResSqr );              
        b=( z1+z2+z3+z7+z8+z9  ) / ( 6*FYResSqr  )- (z4+z5+z6   )/ ( 3*FYResSqr  );
        c=(-z1+z3+z7-z9        ) / FXYRes4;
        // d and e are first differences (slope) along x and y. Example: with f = 10 and a plane
        // rising 1 per cell to the right, -z1+z3-z4+z6-z7+z9 = 6, so d = 6 / 60 = 0.1.
        d=( -z1+z3-z4+z6-z7+z9 ) / ( 6*f   );
        e=(  z1+z2+z3-z7-z8-z9 ) / ( 6*g   );

        double tcM, tcT ;        

        // Denominator for the profile mode. It is zero only when both slopes are zero, because
        // (1+d²+e²) is never below 1.
        double tcTmpM=( Sqr(e) + Sqr(d) ) * Power ( 1+Sqr(d)+Sqr(e), 1.5 ); 
        // The value is multiplied by 10^7 and then by 10^-7. The result equals tcTmpM apart from
        // rounding.
        double a1D = Power ( 10, 7 )*tcTmpM ;
  
        tcM = a1D*Power ( 10, -7 ) ; 
  	
        // Denominator for the tangent mode: (d²+e²)^1.5. Like tcM, it is zero exactly when the
        // cell is flat.
        double tmpT = Power ( 10, 7 ) * Power (Sqr(e) + Sqr(d), 1.5 ) 
                   * Power ( 10, -7 ) ;
        tcT = tmpT ;
      
        // On a flat cell both denominators are zero, so the curvature formulas cannot be used. The
        // result then comes from the second differences alone.
        if( (tcM == 0) || (tcT == 0) )
        {         
          // -(a+b) is used only when both second differences have the same sign, that is a bowl or
          // a dome. A saddle or a mixed case yields 0.
          if( (   a > 0  &&  b > 0 ) || 
              (   a < 0  &&  b < 0 )    )
          {
            wt = (float)( -( a + b ) * Scale );
          } 
          else
          {
            wt = 0 ;        
          }
        }
        else
        {        
          if ( this.FMode == DRAROVEL_DemTotalCurvatureMode.Profile )
          {
            // Profile mode combines the terms weighted by the slope direction (d², e², d·e) and
            // divides by tcM. The sign is flipped and doubled, as in the tangent branch.
            double TC = ( a*Sqr(d) + b*Sqr(e) + c*d*e ) / tcM ;
            wt = (float)( Scale * -2 *TC );
          }
          else
          {
            // Tangent mode swaps a and b, negates the cross term, and divides by tcT.
            double TC = ( b*Sqr(d) + a*Sqr(e) - c*d*e ) / tcT ;
            wt = (float)( Scale * -2 *TC );
          }        
        }
        
        return wt;
      } //.Run
    
      /// <summary>
      ///  See  <see cref="LorlaRel.RENNORIX.DRAROVEL_DemOperation.Prepare"/> 
      /// </summary>
      public override void Prepare(
      )
      {
        // base.Prepare runs first, and the cached squares are derived from XRes and YRes
        // afterwards. Process sets XRes and YRes before it calls Prepare.
        base.Prepare();
        FXResSqr = XRes*XRes  ;
        FYResSqr = YRes*YRes  ;
        FXYRes4 = 4*XRes*YRes;
      } //.Prepare

      #endregion protected utils

      #region DotNetSpecific


      /// <summary>
      /// Returns the metaclass of the class.  This is same as
      /// GetType() of .NET with the exception that the types are
      ///  matched if Turbo.NET style classes are supported.
      /// </summary>
      /// <returns>
      /// The actual type of the instance
      /// </returns>
      public override DRAROVEL_DemOperation.MetaClass  GetMetaClass(
      )
      {
        return DRAROVEL_DemOperationTotalCurvature.MetaClass.Instance  ;
      } //.GetMetaClass
      #endregion DotNetSpecific

    #region DRAROVEL_DemOperationTotalCurvature.MetaClass

    /// <summary>
    /// Metaclass for demOperationTotalCurvature
    /// </summary>
    public new class MetaClass : DRAROVEL_DemOperation.MetaClass
    {
      /// <summary>
      /// Instance of the MetaClass for public usage
      /// </summary>
      public  static readonly 
        DRAROVEL_DemOperationTotalCurvature.MetaClass Instance
      ;
  
      static MetaClass()
      {
        Instance = new DRAROVEL_DemOperationTotalCurvature.MetaClass()  ;
      } //.cctor

      /// <summary>
      /// Protected constructor of the metaclass
      /// </summary>
      protected internal MetaClass(
      )
      {
      } //.ctor

      /// <summary>
      /// Returns the actual runtime type of the class.
      /// </summary>
      /// <returns>returns type</returns>
      public   override System.Type ActualType() 
      {
        return typeof( DRAROVEL_DemOperationTotalCurvature ) ;
      } //.ActualType

      /// <summary>
      /// Invokes the default constructor for DRAROVEL_DemOperationTotalCurvature()
      /// </summary>
      /// <returns>
      /// The newly created DRAROVEL_DemOperationTotalCurvature object
      /// </returns>
      public override object @new(
      ) 
      {
        return new DRAROVEL_DemOperationTotalCurvature() 
        ;
      } //.New

      /// <summary>
      /// Invokes the constructor for DRAROVEL_DemOperationTotalCurvature(DRAROVEL_DemTotalCurvatureMode _mode)
      /// </summary>
      /// <param name="_mode">
      /// profile or tanget mode
      /// </param>
      /// <returns>
      /// The newly created DRAROVEL_DemOperationTotalCurvature object
      /// </returns>
      public object @new(
        DRAROVEL_DemTotalCurvatureMode _mode
      ) 
      {
        return new DRAROVEL_DemOperationTotalCurvature(
          _mode
        ) 
        ;
      } //.New

      }//.MetaClass

    #endregion DRAROVEL_DemOperationTotalCurvature.MetaClass
    } //.DRAROVEL_DemOperationTotalCurvature
  #endregion DRAROVEL_DemOperationTotalCurvature 

	#region ==================== DRAROVEL_DemOperationMatrixGain =============

	/// <summary>
	///  Amplifies/attenuates the elevation grid using 3x3 matrix gain.
	/// </summary>
	public class DRAROVEL_DemOperationMatrixGain: LorlaRel.RENNORIX.DRAROVEL_DemOperation
    {
      /// <summary>
      /// Weights are indexed [row, column] to match the DWindow layout. Run reads indices 0..2 in
      /// both dimensions, so a smaller array throws IndexOutOfRangeException.
      /// </summary>
      internal double[,] FMatrix;
      internal double FGainFactor;

      #region constructors

			/// <summary>
			///  Create a new instance of demGain operations with default gain matrix.
			/// </summary>
			/// <remarks>
			///  The newly created instance is iniiated with 3x3 matrix. 0 -1  0	-1  12 -1 0 -1  0
			/// </remarks>
			public DRAROVEL_DemOperationMatrixGain(
			) : base (
			)
			{
				// The default weights sum to 12 - 4 = 8. A flat area of value 100 therefore maps
				// to 800 × FGainFactor, while local peaks and pits are amplified further.
				FMatrix    = new double[3,3];
				FMatrix[0,0]  =  0 ;
				FMatrix[0,1]  =  -1;
				FMatrix[0,2]  =  0 ;
				FMatrix[1,0]  =  -1;
				FMatrix[1,1]  =  12;
				FMatrix[1,2]  =  -1;
				FMatrix[2,0]  =  0 ;
				FMatrix[2,1]  =  -1;
				FMatrix[2,2]  =  0 ;
				FGainFactor  =  1;
			} //.ctor


      /// <summary>
			///  Create a new instance of demGain operation with user defined gain  matrix.
			/// </summary>
			/// <param name="_matrix">
			///  weight gain matrix
			/// </param>
			/// <param name="_gainFactor">
			///  gain factor
			/// </param>
			public DRAROVEL_DemOperationMatrixGain(
				double[,] _matrix,
				double   _gainFactor
			) : base ( 
			)
			{
				FMatrix    = new double[3,3] ;
				// The caller's array is held by reference, so later edits to it change the results
				// of Run. A null matrix is accepted here and only fails when Run is called.
				FMatrix    = _matrix ;
				FGainFactor    = _gainFactor;
			} //.ctor
      #endregion constructors

      #region protected utils

      /// <summary>
			/// See  <see cref="LorlaRel.RENNORIX.DRAROVEL_DemOperation.Run"/>
			/// </summary>
			/// <returns>
			/// See  <see cref="LorlaRel.RENNORIX.DRAROVEL_DemOperation.Run"/>
			/// </returns>
			public override float Run(
			)      
      {
        // Weighted sum of the 3x3 window times the gain factor. The arithmetic is done in double
        // and narrowed to float only on return.
        float wt= (float)(
            (DWindow[0]*FMatrix[0,0] + DWindow[1]*FMatrix[0,1] + DWindow[2]*FMatrix[0,2]
          + DWindow[3]*FMatrix[1,0] + DWindow[4]*FMatrix[1,1] + DWindow[5]*FMatrix[1,2]
          + DWindow[6]*FMatrix[2,0] + DWindow[7]*FMatrix[2,1] + DWindow[8]*FMatrix[2,2])*FGainFactor
          );
        return wt;
      } //.Run
 	

      #endregion protected utils
 
     
      #region DotNetSpecific


      /// <summary>
      /// Returns the metaclass of the class.  This is same as
      /// GetType() of .NET with the exception that the types are
      ///  matched if Turbo.NET style classes are supported.
      /// </summary>
      /// <returns>
      /// The actual type of the instance
      /// </returns>
      public override DRAROVEL_DemOperation.MetaClass  GetMetaClass(
      )
      {
        return DRAROVEL_DemOperationMatrixGain.MetaClass.Instance ;
      } //.GetMetaClass
      #endregion DotNetSpecific

    #region DRAROVEL_DemOperationMatrixGain.MetaClass

    /// <summary>
    /// Metaclass for demOperationMatrixGain
    /// </summary>
    public new class MetaClass : DRAROVEL_DemOperation.MetaClass
    {
      /// <summary>
      /// Instance of the MetaClass for public usage
      /// </summary>
      public  static readonly 
        DRAROVEL_DemOperationMatrixGain.MetaClass Instance
      ;
  
      static MetaClass()
      {
        Instance = new DRAROVEL_DemOperationMatrixGain.MetaClass()  ;
      } //.cctor

      /// <summary>
      /// Protected constructor of the metaclass
      /// </summary>
      protected internal MetaClass(
      )
      {
      } //.ctor

      /// <summary>
      /// Returns the actual runtime type of the class.
      /// </summary>
      /// <returns>returns type</returns>
      public   override System.Type ActualType() 
      {
        return typeof( DRAROVEL_DemOperationMatrixGain ) ;
      } //.ActualType

      /// <summary>
      /// Invokes the default constructor for DRAROVEL_DemOperationMatrixGain()
      /// </summary>
      /// <returns>
      /// The newly created DRAROVEL_DemOperationMatrixGain object
      /// </returns>
      public override object @new(
      ) 
      {
        return new DRAROVEL_DemOperationMatrixGain() 
        ;
      } //.New

      /// <summary>
      /// Invokes the constructor for DRAROVEL_DemOperationMatrixGain(double[,] _matrix, double _gainFactor)
      /// </summary>
      /// <param name="_matrix">
      /// weight gain matrix
      /// </param>
      /// <param name="_gainFactor">
      /// gain factor
      /// </param>
      /// <returns>
      /// The newly created DRAROVEL_DemOperationMatrixGain object
      /// </returns>
      public object @new(
        double[,] _matrix,
        double _gainFactor
      ) 
      {
        return new DRAROVEL_DemOperationMatrixGain(
          _matrix,
          _gainFactor
        ) 
        ;
      } //.New

      }//.MetaClass
    #endregion DRAROVEL_DemOperationMatrixGain.MetaClass  

    } //.DRAROVEL_DemOperationMatrixGain
	#endregion DRAROVEL_DemOperationMatrixGain

	#region ==================== DRAROVEL_DemOperationFlowDir ================

	/// <summary>
	/// Implements the flow direction from the DEM grid. 
	/// </summary>
	public class DRAROVEL_DemOperationFlowDir:LorlaRel.RENNORIX.DRAROVEL_DemOperation 
	{
  
    #region constructors

			/// <summary>
			///  Create a new instance of a demFlowDir operation.
			/// </summary>
			public DRAROVEL_DemOperationFlowDir(
			) : base (
			)
			{
			} //.ctor

    #endregion constructors

     #region protected utils

      /// <summary>
			/// See  <see cref="LorlaRel.RENNORIX.DRAROVEL_DemOperation.Run"/>
			/// </summary>
			/// <returns>
			/// See  <see cref="LorlaRel.RENNORIX.DRAROVEL_DemOperation.Run"/>
			/// </returns>
			public override float Run(
			)      
      {
        // Despite its name, "largest" tracks the lowest value in the window, so "large" is the
        // index of the steepest-descent cell. It starts at the centre, so a cell counts only if it
        // is strictly lower than everything seen so far.
        float largest = this.DWindow[4];
        int large = 4;
        int small = 0;
        float smallest = this.DWindow[0];
        int i;
        for( i=0; i<=8; i++ )
        {
          if (this.DWindow[i] < largest)
          {
            largest = this.DWindow[i];
            large = i;
          }
                
          else
            if  ((i!=4) && (this.DWindow[i]<smallest))
            {
              smallest = this.DWindow[i];
              small = i;
            }
        }    
        // When no neighbour is lower than the centre, the fallback index is used instead. Code 0
        // therefore arises only through the default branch, or through case 4 if the fallback
        // itself were 4.
        if  (large==4) large = small;
        float tmpRes;
      
        // Direction codes are powers of two, going clockwise from the right-hand neighbour: right
        // 1, lower-right 2, below 4, lower-left 8, left 16, upper-left 32, above 64 and
        // upper-right 128.
        switch (large)
	      {
          case 0 : tmpRes = 32;
          break;
          case 1:	 tmpRes = 64;
          break;
          case 2:  tmpRes = 128;
          break;
          case 3:	 tmpRes = 16;
          break;
          case 4:  tmpRes = 0;
          break;
          case 5:	 tmpRes = 1;
          break;
          case 6:  tmpRes = 8;
          break;
          case 7:	 tmpRes = 4;
          break;
          case 8:  tmpRes = 2;
          break;
          default: tmpRes = 0; 
          break;
        }
        return tmpRes ;
      }//.Run
 

      #endregion protected utils

      #region DotNetSpecific
    
      
      /// <summary>
      /// Returns the metaclass of the class.  This is same as
      /// GetType() of .NET with the exception that the types are
      ///  matched if Turbo.NET style classes are supported.
      /// </summary>
      /// <returns>
      /// The actual type of the instance
      /// </returns>
      public override DRAROVEL_DemOperation.MetaClass  GetMetaClass(
      )
      {
        return DRAROVEL_DemOperationFlowDir.MetaClass.Instance;
      } //.GetMetaClass

      #endregion DotNetSpecific

    #region DRAROVEL_DemOperationFlowDir.MetaClass

    /// <summary>
    /// Metaclass for demOperationFlowDir
    /// </summary>
    public new class MetaClass : DRAROVEL_DemOperation.MetaClass
    {
      /// <summary>
      /// Instance of the MetaClass for public usage
      /// </summary>
      public  static readonly 
        DRAROVEL_DemOperationFlowDir.MetaClass Instance
      ;
  
      static MetaClass()
      {
        Instance = new DRAROVEL_DemOperationFlowDir.MetaClass()  ;
      } //.cctor

      /// <summary>
      /// Protected constructor of the metaclass
      /// </summary>
      protected internal MetaClass(
      )
      {
      } //.ctor

      /// <summary>
      /// Returns the actual runtime type of the class.
      /// </summary>
      /// <returns>returns type</returns>
      public   override System.Type ActualType() 
      {
        return typeof( DRAROVEL_DemOperationFlowDir ) ;
      } //.ActualType

      /// <summary>
      /// Invokes the default constructor for DRAROVEL_DemOperationFlowDir()
      /// </summary>
      /// <returns>
      /// The newly created DRAROVEL_DemOperationFlowDir object
      /// </returns>
      public override object @new(
      ) 
      {
        return new DRAROVEL_DemOperationFlowDir() 
        ;
      } //.New

      }//.MetaClass
    #endregion DRAROVEL_DemOperationFlowDir.MetaClass  
    } //.DRAROVEL_DemOperationFlowDir
	#endregion DRAROVEL_DemOperationFlowDir

	#region ==================== DRAROVEL_DemGenerator ======================

    public class DRAROVEL_DemGenerator : LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable
	{

    #region constructors
      /// <summary>
      /// Create an instance of demGenerator operation. 
      /// </summary>
      public DRAROVEL_DemGenerator()
      : base()
      {} //.ctor
    #endregion constructors
         
    #region protected utils


		///  <summary>
		/// 	  Processes the morphology operation on a  grid located in DRAROVEL_LayerPixel.
		///  </summary>
		///  <param name="_input">
		/// 	  grid input layer.
		///  </param>
		///  <param name="_extent">
		/// 	  order of extent construction.
		///  </param>
		///  <param name="_output">
		/// 	  grid output layer.
		///  </param>
		///  <param name="_operation">
		/// 	  operation class.
		///  </param>  
    ///  <param name="_onbusy">
    ///    event to descibe the progress of the function.
    ///  </param>
		public void Process(
        DRAROVEL_LayerPixel _input,
        DRAROVEL_Extent _extent,
				DRAROVEL_LayerPixel _output,
				DRAROVEL_DemOperation _operation,
        DRAROVEL_BusyEvent _onbusy
			)
			{
				// A missing input, output or operation makes Process return silently, without
				// writing anything or raising the busy events.
				if(
					_input == null
				)
					return ;

				if(
					_output == null
				)
					return ;

				if(
					_operation == null
				)
					return ;

				int     i,j;
        int     width, height ;

				// Grid size comes from the input layer. The output lock is indexed with the same
				// row and column numbers, so the output must have at least as many rows and
				// columns.
				width  = _input.BitWidth ;
				height = _input.BitHeight ;


				double pixX, pixY ;
				// Cell size in extent units. Example: an extent 1000 wide over 500 columns gives
				// pixX = 2.
				pixX = ( _extent.XMax - _extent.XMin ) / width; 
				pixY = ( _extent.YMax - _extent.YMin ) / height ;

				float[][] sline ;

        float tmpVal ;
        bool  st ;
        bool  isbusy = false ;

				int t1, p1, o1 ;
				float ndv ;
				
				ndv = _input.NoDataValue ;
				// The operation writes the output's no-data value, while the input's no-data value
				// (ndv) is used only to detect missing cells in the window.
				_operation.NoDataValue = _output.NoDataValue ;
				_operation.XRes = pixX ;
				_operation.YRes = pixY ;
				// Prepare must follow the XRes and YRes assignments, because operations such as
				// total curvature cache values derived from them.
				_operation.Prepare() ;

				// A ring of three row buffers holding the rows above, at and below the current
				// row. Only these three rows of the input are held in memory at once.
				sline = InitializeGrid( 3, width+1 ) ;

        if( _onbusy!=null)
          _onbusy( null, new DRAROVEL_BusyEventArgs(-1,-1,isbusy) );

				_input.SetCurrentFileScale( 1, 1 ) ;

		  DRAROVEL_LayerPixelLock plock = _output.LockPixels(
		  	_extent, _output.CS, false ) ;
		  try
	  	  {
				// The first two rows are preloaded so that each pass of the loop needs to read
				// only one new row (i+1).
				_input.ReadGridLine( ref sline[0], 0 , 0, width ) ;
				_input.ReadGridLine( ref sline[1], 1 , 0, width ) ;

				// The first and last rows have no full 3x3 neighbourhood, so they are always
				// written as no-data. The same applies to the first and last column of every row
				// below.
				for( j=0 ; j<=width-1 ; j++ )
				{
					plock.Grid[0][j]          = _operation.NoDataValue ;
					plock.Grid[height-1][j]   = _operation.NoDataValue ;
				}

				// t1, p1 and o1 index the top, middle and bottom buffers in sline. They are
				// rotated after each row, never copied.
				t1 = 0 ; p1 = 1; o1 = 2;

				for( i=1 ; i<=height-2; i++ )
				{
					// The row below the current one is read into the buffer that held the row two
					// above, which is no longer needed.
					_input.ReadGridLine(  ref sline[o1], i+1, 0, width ) ;
					plock.Grid[i][0]        = _operation.NoDataValue ;
					plock.Grid[i][width-1]  = _operation.NoDataValue ;
         
					for(j=1 ; j<=width-2 ; j++)
					{
						_operation.DWindow[0]= sline[t1][j-1];  
						_operation.DWindow[1]= sline[t1][j];
						_operation.DWindow[2]= sline[t1][j+1];

						_operation.DWindow[3]= sline[p1][j-1];
						_operation.DWindow[4]= sline[p1][j];
						_operation.DWindow[5]= sline[p1][j+1];

						_operation.DWindow[6]= sline[o1][j-1];
						_operation.DWindow[7]= sline[o1][j];
						_operation.DWindow[8]= sline[o1][j+1];

            st  = true ;
            tmpVal = _operation.NoDataValue ;


            // A cell whose centre or any neighbour matches the input no-data value (within 1e-10)
            // is written as no-data, and Run is not called for it. The centre is tested first, so
            // the loop is skipped for it.
            if ( Math.Abs(_operation.DWindow[4]-ndv)<1e-10 ) 
            {
              tmpVal = _operation.NoDataValue ;
              st = false ;        
            } 
            else
            {
              for( int k=0 ; k<=8; k++ )
              {
                if(Math.Abs(_operation.DWindow[k] - ndv)<1e-10)
                {
                  tmpVal = _operation.NoDataValue ;
                  st = false; 
                  break;
                }
              }
            }          

            // st is true only when all nine window values are valid data.
            if (st) tmpVal=_operation.Run();
              plock.Grid[i][j]= tmpVal ;
                                                     

            // The output height range is widened only by real results. No-data values never become
            // MinHeight or MaxHeight.
            if ( tmpVal < _output.MinHeight ) 
            {
              if ( tmpVal != _operation.NoDataValue )
              _output.MinHeight = tmpVal;
            }

            if ( tmpVal > _output.MaxHeight ) 
            {
              if ( tmpVal != _operation.NoDataValue )
              _output.MaxHeight = tmpVal;
            }

            // Progress is reported only on rows where (i+1) is a multiple of 200, and then once
            // per column of that row.
            if ( _onbusy!=null && ( (i+1)%200 == 0 ) )
            {
              _onbusy( null, new DRAROVEL_BusyEventArgs((long)i+1,(long)height, isbusy) ) ;

              if (isbusy)
                return ;
            }
					}//for j

					// Rotate the buffers: the middle row becomes the top, the bottom becomes the
					// middle, and the old top buffer is reused for the next row to read.
					int StCounter; 

					StCounter = t1 ;
					t1 = p1 ;
					p1 = o1 ;
					o1 = StCounter ;

				}//for i
			  }//try
		  finally
		  {
			  // Unlocking is in a finally block, so the output is released even if a read or Run
			  // throws. It is also released on the early return inside the loop.
			  _output.UnlockPixels( ref plock ) ;
		  }//finally
      // The closing busy event uses -1, -1, the same as the opening call. It is skipped when the
      // loop returns early.
      if( _onbusy!=null)
        _onbusy( null, new DRAROVEL_BusyEventArgs(-1,-1,isbusy) ) ;
    } //.Process

    #endregion protected utils   

	}//.DRAROVEL_DemGenerator



	#endregion DRAROVEL_DemGenerator

	#region ==================== DRAROVEL_EditorToolLockedParams =============

	/// <summary>
	///	  Container for settings of locked parameters.
	/// </summary>
  public class DRAROVEL_EditorToolLockedParams
  {
    
    /// <summary>
    /// 1.7e308 in these fields means "not locked". The editor tool's init writes that value and
    /// compares against it.
    /// </summary>
    internal double      FDistance;      
    internal double    FAngle;    
    internal bool FRelativeAngle;

    /// <summary>
		///  Sets locked distance.
		/// </summary>
		/// <param name="_value">
		///  value
		/// </param>
    public void LockDistance(
		  double _value
		)
		{
		  this.FDistance = _value;
		} //.LockDistance


    /// <summary>
		///  Sets locked angle.
		/// </summary>
		/// <param name="_value">
		///  value
		/// </param>
		public void LockAngle(
		  double _value
		)
		{
		  this.FAngle = _value;
		} //.LockAngle

     /// <summary>
		///  If true locked angle value alters a last edited line,
		///  which means relative angle.
		/// </summary>
		/// <param name="_value">
		///  value
		/// </param>
    public void LockRelativeAngle(
		  bool _value
		)
		{
		  this.FRelativeAngle = _value;
		} //.LockRelativeAngle

    /// <summary>
		///  Locked distance 
		/// </summary>
    public double Distance
    {
      get {return FDistance;}
      set {FDistance = value;}
    } //.Distance
    
    /// <summary>
		///  Locked angle 
		/// </summary>
    public double Angle
    {
      get {return FAngle;}
      set {FAngle = value;}
    } //.Angle
    
    /// <summary>
		///  If true locked angle value alters a last edited line,
		///  which means relative angle.
		/// </summary>
    public bool RelativeAngle
    {
      get {return FRelativeAngle;}
      set {FRelativeAngle = value;}
    } //.RelativeAngle
    
    /// <summary>
    ///  Create an instance of EditorToolLockedParams class.
    /// </summary>
    public DRAROVEL_EditorToolLockedParams()
    : base()
    {
  }
 } //.DRAROVEL_EditorToolLockedParams 
  #endregion DRAROVEL_EditorToolLockedParams

   
	#region ==================== DRAROVEL_EditorToolAbstract =================

	/// <summary>
	///	  This abstract class defines a procedure for editing certain shape. 
	/// </summary>
	public abstract class DRAROVEL_EditorToolAbstract
  {
    /// <summary> 
    ///   Reference to renderer object.
    /// </summary>
    protected internal DRAROVEL_RendererAbstract FRenderer;

    /// <summary> 
	  ///	  Object to which the tool is connected.
	  /// </summary>
	  protected internal object FParent;
    
    /// <summary>
    ///	  Layer to which the editor is connected.
    /// </summary>
    protected internal DRAROVEL_Layer FLayer;

		/// <summary> 
	  ///	  Reference to Editor object.
	  /// </summary>
	  protected internal IGIS_Editor FEditor;

    /// <summary>
    ///   An array of points.
    /// </summary>
    protected internal DRAROVEL_Point[] FPoints;
    
    /// <summary>
    ///   Current number of points.
    /// </summary>
    protected internal int FPointsCount;

    /// <summary>
    ///   Distance in map units.
    /// </summary>
    protected internal double FDistance;

    /// <summary>
    ///   Distance in pixels.
    /// </summary>
    protected internal int FDistanceI;
    
    /// <summary>
    /// Angle in degrees.
    /// </summary>
    protected internal double FAngle; 

    /// <summary> 
    ///   Internal name.
    /// </summary>
    protected internal string FName;

    /// <summary>
    /// Created in the constructor before init runs, because init writes into it.
    /// </summary>
    internal DRAROVEL_EditorToolLockedParams FLockedParams ;
    internal DRAROVEL_Point                  FLastPoint ;

    #region protected utils    


    /// <summary>
    ///  Initialize the instance of object. Must be called before managing any
    ///  user's input.
    /// </summary>
    protected internal virtual void init(
    )
    {
      // 1.7e308 is the sentinel meaning "not locked". applyLockedParams compares against it with
      // GisIsSameValue, so any other value, including 0, counts as a lock.
      FLockedParams.Distance = 1.7e308;
      FLockedParams.Angle    = 1.7e308;
      FLockedParams.RelativeAngle = false;

      // The same sentinel marks that no last point has been recorded yet.
      FLastPoint.X = 1.7e308;
      FLastPoint.Y = 1.7e308;

    } //.init


    /// <summary>
    ///  Method to restore the point array. Meant to be used
    ///  when global editor's undo/redo feature is called.
    /// </summary>
    /// <param name="_points">
    ///  array of points to set as a point array state.
    /// </param>
    protected internal virtual void restoreState(
      DRAROVEL_Point[] _points
    )
    {
    }//.restoreState

    /// <summary>
    ///  Method to correct the points taking under consideration the current
    ///  state of lock parameters.
    /// </summary>
    protected internal virtual void applyLockedParams(
    )     
    {
      var _this = this ;
      // FPointsCount is the index of the point being placed, so it must be below the array length.
      // It must also be at least 1, because the previous point FPoints[FPointsCount - 1] is read.
      if( FPointsCount >= (FPoints != null ? FPoints.Length : 0))
        return;
      bool clockwise;

      // The direction sign comes only from whether the new point lies above the previous one in Y.
      // It also sets the sign of a locked angle.
      clockwise 
      	= FPoints[FPointsCount].Y > FPoints[FPointsCount - 1].Y;

      // When either distance or angle is locked, the point is rebuilt from the previous point. The
      // part that is not locked is taken from the current segment.
      if( !GisIsSameValue( _this.LockedParams.Distance,1.7e308) ||
          !GisIsSameValue( _this.LockedParams.Angle   ,1.7e308))
      {
        if( !GisIsSameValue( _this.LockedParams.Distance,1.7e308))
          FDistance=_this.LockedParams.Distance;
        else
          FDistance = Internal.vZZ.MfY(
            FPoints[FPointsCount - 1],
            FPoints[FPointsCount]);

        if( !GisIsSameValue( _this.LockedParams.Angle   ,1.7e308))
        {
          // A locked angle is applied with its sign flipped when the point moves downward in Y.
          if( clockwise )
            FAngle = _this.LockedParams.Angle;
          else
            FAngle = -_this.LockedParams.Angle;
        }
        else
        {
          if(clockwise)
    				FAngle = RadToDeg( 
              Internal.vZZ.ffh(
                FPoints[FPointsCount - 1],
                FPoints[FPointsCount],
                clockwise
              )
            );
          else
    				FAngle = -RadToDeg( 
              Internal.vZZ.ffh(
                FPoints[FPointsCount - 1],
                FPoints[FPointsCount],
                clockwise
              )
            );
        }
        // The new point replaces the cursor position, so further edits see the constrained point.
        FPoints[FPointsCount] 
        = Internal.vZZ.mfn(FPoints[ FPointsCount - 1], DegToRad(FAngle), FDistance);
      }
      else
      {
        // With nothing locked, only the displayed distance and angle are updated. The point itself
        // is left where it is.
        FDistance = Internal.vZZ.MfY(
          FPoints[FPointsCount - 1], 
          FPoints[FPointsCount]);

        FAngle = RadToDeg(
          Internal.vZZ.ffh(
            FPoints[FPointsCount - 1],
            FPoints[FPointsCount],
            clockwise
          )
        );
      }

      // Screen distance in pixels between the two points. This cast assumes that FParent is a
      // DRAROVEL_EditorHelper.
      var pt = 
      	(FParent as DRAROVEL_EditorHelper).Viewer
          .MapToScreen(FPoints[FPointsCount - 1]) ;
      FDistanceI = Internal.vZZ.YfC(
          pt,
          (FParent as DRAROVEL_EditorHelper).Viewer
          .MapToScreen(FPoints[FPointsCount])
      );
    } //.applyLockedParams

    /// <summary>
    ///  Write any text with a default editor font anc color on canvas.
    /// </summary>
    /// <param name="_str">
    ///  Text to write.
    /// </param>
    /// <param name="_rect"> 
    ///  Position of zone which contains text.
    /// </param>
    protected internal void drawCanvasText(
      string        _str,
      System.Drawing.Rectangle  _rect
    )
    {
      // These settings change the shared renderer pen and brush. A later drawing call inherits
      // them unless it sets its own.
      FRenderer.CanvasFont.Color = DRAROVEL_Color.Blue;
      FRenderer.CanvasPen.Width = 1;
      FRenderer.CanvasPen.Color = DRAROVEL_Color.Gray;
    	FRenderer.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
      // A clear brush keeps the rectangle from hiding what lies under the text.
      FRenderer.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;
      FRenderer.CanvasDrawRectangle( _rect);
      FRenderer.CanvasDrawText( _rect, _str);
    } //.drawCanvasText

    /// <summary>
    ///  Prepare the editor helper pen as a default style for helper line.
    /// </summary>
    protected internal void prepareHelperPen(
    )
    {
    	FRenderer.CanvasPen.Width = 2;
	    FRenderer.CanvasPen.Color = DRAROVEL_Color.Gray;
	  	FRenderer.CanvasPen.Style = DRAROVEL_PenStyle.Dot;
      FRenderer.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;
    } //.prepareHelperPen

    /// <summary>
    ///  Prepare the editor pen as a default style for main line.
    /// </summary>
    protected internal void prepareMainPen(
    )
    {
    	FRenderer.CanvasPen.Width = 2;
	    FRenderer.CanvasPen.Color = DRAROVEL_Color.Red;
	  	FRenderer.CanvasPen.Style = DRAROVEL_PenStyle.Dash;
      FRenderer.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;
    } //.prepareMainPen

    /// <summary>
    ///  Sends the message to parent to show prompt in status bar.
    /// </summary>
    /// <param name="_prompt">
    ///  Prompt to show
    /// </param>
    protected internal void notifyAction(
      string _prompt
    )
    {
      // The prompt is sent only when the parent is an editor helper with a handler assigned.
      if ( FParent != null && (FParent as DRAROVEL_EditorHelper).NotifyAction != null )
        (FParent as DRAROVEL_EditorHelper).NotifyAction(_prompt);
    } //.notifyAction


    /// <summary>
    /// Set the UpdatingEditor flag in the  viewers editor helper.
    /// </summary>
    protected internal void beginUpdatingEditor(
    )
    {
      if ( FParent != null )
        (FParent as DRAROVEL_EditorHelper).UpdatingEditor = true;
    }//.beginUpdatingEditor 


    /// <summary>
    /// Unset the UpdatingEditor flag in the  viewers editor helper.
    /// </summary>
    protected internal void endUpdatingEditor(
    )
    {
      if ( FParent != null )
        (FParent as DRAROVEL_EditorHelper).UpdatingEditor = false;
    }//.endUpdatingEditor

    /// <summary>
    /// Call to start from beginning. Needed if editor was changed manually.
    /// </summary>
    protected internal void resetToolPoints(
    )
    {
      // init clears the locks and the last point before the points are emptied, so the reset
      // starts from the unlocked state.
      init();
      restoreState(new DRAROVEL_Point[0]);

      // With the editor still holding points, the tool resumes from the editor's current point.
      // The point is projected through the layer when there is one, converted to screen
      // coordinates and replayed as a mouse down.
      if( FEditor.PointCount>0 )
      {
        DRAROVEL_Point _p ;
        if( FLayer!=null )        
          _p = __Global.GisPoint2DFrom3D( FLayer.Project3D(FEditor[FEditor.PointPos]) ) ;
        else
          _p = __Global.GisPoint2DFrom3D( FEditor[FEditor.PointPos] ) ;        

          DoMouseDown( (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( _p ) );
      }
    } //.resetToolPoints

    #endregion protected utils

    /// <summary>
    ///  Create an instance of EditorToolAbstract class.
    /// </summary>
    public DRAROVEL_EditorToolAbstract(
    )
    : base()
    {
  		// Must precede init, which writes into the locked-parameter container.
  		FLockedParams = new DRAROVEL_EditorToolLockedParams();
      init() ;
    } //.ctor

    #region public utils
    
    /// <summary>
    ///  Reference to renderer object.
    /// </summary> 
    public DRAROVEL_RendererAbstract Renderer
    {
      get{return FRenderer;}
      set{FRenderer = value;}
    } //.Renderer

    /// <summary> 
	  ///	  Object to which the tool is connected.
	  /// </summary>
	  public object Parent
    {
      get{return FParent;}
      set{FParent = value;}
    } //.Parent
    
    /// <summary>
    ///	  Layer to which the editor is connected.
    /// </summary>	
    public DRAROVEL_Layer Layer
    {
      get{return FLayer;}
      set{FLayer = value;}
    } //.Layer

		/// <summary> 
	  ///	  Reference to Editor object.
	  /// </summary>
	  public IGIS_Editor Editor
    {
      get{return FEditor;}
      set{FEditor=value;}
    } //.Editor

    /// <summary> 
    ///   Internal name.
    /// </summary>
    public string Name
    { 
      get{return FName;}
    } //.Name

    /// <summary>
    ///   Container for locked parameters.
    /// </summary>
    public DRAROVEL_EditorToolLockedParams LockedParams
    { 
      get{return FLockedParams;}
    } //.LockedParams    

    /// <summary> 
    ///   Last point of the shape.
    /// </summary>
    public DRAROVEL_Point LastPoint
    { 
      get{return FLastPoint;}
      set{FLastPoint=value;}
    } //.LastPoint
    #endregion public utils

    #region abstract

    /// <summary>
    ///   Manages the mouse down event.
    /// </summary>
    /// <param name="_pt">
    ///   Screen position (in pixels).
    /// </param>
    public abstract void DoMouseDown(
      System.Drawing.Point _pt
    ) ;

   /// <summary>
    ///   Manages the mouse move event.
    /// </summary>
    /// <param name="_pt">
    ///   Screen position (in pixels).
    /// </param>
    public abstract void DoMouseMove(
      System.Drawing.Point _pt
    ) ;

   /// <summary>
    ///   Manages the mouse up event.
    /// </summary>
    /// <param name="_pt">
    ///   Screen position (in pixels).
    /// </param>
    public abstract void DoMouseUp(
      System.Drawing.Point _pt
    ) ;

    /// <summary>
    ///   Fired when Canvas was painted.
    /// </summary>
    public abstract void DoCanvasPaint(
    ) ;
   #endregion abstract

    #region DotNetSpecific
    /// <summary>
    /// Returns the metaclass of the class.  This is same as
    /// GetType() of .NET with the exception that the types are
    ///  matched if Tubo.NET style classes are supported.
    /// </summary>
    /// <returns>
    /// The actual type of the instance
    /// </returns>
    public virtual MetaClass GetMetaClass(
    )
    {
      return MetaClass.Instance ;
    } //.GetMetaClass


    /// <summary>
    /// Metaclass for EditorToolAbstract
    /// </summary>
    public class MetaClass  
    {
      /// <summary>
      /// Instance of the MetaClass for public usage
      /// </summary>
      public  static readonly 
        DRAROVEL_EditorToolAbstract.MetaClass Instance
      ;
  
      static MetaClass()
      {
        Instance = new DRAROVEL_EditorToolAbstract.MetaClass()  ;
      } //.cctor

      /// <summary>
      /// Protected constructor of the metaclass
      /// </summary>
      protected internal MetaClass(
      )
      {
      } //.ctor

      /// <summary>
      /// Returns the actual runtime type of the class.
      /// </summary>
      /// <returns>returns type</returns>
      public virtual System.Type ActualType() 
      {
        return typeof( DRAROVEL_EditorToolAbstract ) ;
      } //.ActualType

      /// <summary>
      /// Facilitates using metaclass object as equivalent
      /// of ActualType() 
      /// </summary>
      /// <returns>returns type</returns>
      public  static implicit operator System.Type (
        MetaClass aInst
      ) 
      {
        return aInst.ActualType() ;
      } //.operator Type

      /// <summary>
      /// Invokes the default constructor for DRAROVEL_EditorToolAbstract()
      /// </summary>
      /// <returns>
      /// The newly created DRAROVEL_EditorToolAbstract object
      /// </returns>
      public virtual object @new(
      ) 
      {
        // The abstract class cannot be instantiated, so this always throws. A subclass metaclass
        // must override it.
        throw new Exception( "abstract method" );
      } //.New
 
    } //.MetaClass
    #endregion DotNetSpecific
	}//.DRAROVEL_EditorToolAbstract
	#endregion DRAROVEL_EditorToolAbstract
}//.namespace LorlaRel.RENNORIX
