namespace LorlaRel.RENNORIX 
{
  using System;

  #region Unit_..
  /// <summary>
  ///   SlopeMap Unit
  /// </summary>
  public class Unit_GisSlopeMap
  {
	  /// <summary>
	  ///   Self registration method for native Modules binded to the kernel
	  /// </summary>
    public static void SelfRegisterPipeline() { __Global.RegisterPipeline("SlopeMap", global::Internal.PipelineSlopeMap.MetaClass.Instance); }
  } // Unit_GisSlopeMap
  #endregion
}

namespace LorlaRel.RENNORIX
{
  using System;
  using System.Linq;

  /// <summary>
  /// The DRAROVEL_SlopeMap class is the main class to generate layer with slope map from DEM.
  /// </summary>
  public class DRAROVEL_SlopeMap : DRAROVEL_BaseObjectDisposable
  {
      #region Implementation

    internal DRAROVEL_SlopeUnit       umnFwi   ;
    internal DRAROVEL_LayerPixel      demFwi   ;
    internal DRAROVEL_Extent          extentFwi;
    internal DRAROVEL_LayerPixel      slopemapFwi;
    internal Boolean              rampFwi  ;

    internal DRAROVEL_BusyEventManager oBusy ;

    internal void addSlopeMapRamp(
    )
    {
        // Zone bounds in degrees. Seven bounds make six zones, and zone i runs from entry i to
        // entry i + 1.
        string[] name = new string[] { new string( '0', 1 ), new string( '5', 1 ), "10", "15", "21", "31", "90" } ;
        // The same six zones with bounds in percent. The top bound only closes the last zone,
        // whose label shows its lower bound alone.
        string[] name_percent = new string[] { new string( '0', 1 ), new string( '9', 1 ), "18", "27", "38", "60", "1000"};
        // One colour per zone, picked by the zone index and read as BGR.
        uint[] clrs = new uint[] { 0x8000, 0xB900, 0xF500, 0xF0FF, 0xA1FF, 0xFF };

        slopemapFwi.Params.Pixel.GridShadow = false ;
        if ( umnFwi == DRAROVEL_SlopeUnit.Degree )
        {
          for ( int i = 0 ; i <= 5 ; i++ )
          {
            String limit;
            // The first zone is labelled by its upper bound only and the last by its lower bound
            // only. For example, degree zone 2 is added as "10,15,<colour>,10° - 15°".
            if ( i == 0 ) limit = "< " + name[(int)(i + 1)] + "°" ;
            else if ( i == 5 ) limit = "> " + name[(int)(i)] + "°" ;
            else limit = name[(int)(i)] + "° - " +  name[(int)(i + 1)] + "°";
            // Each zone entry is "min,max,colour,label".
            slopemapFwi.Params.Pixel.AltitudeMapZones.Add(
              name[(int)(i)] + "," + name[(int)(i + 1)] + "," +
              __Global.ConstructParamColor(DRAROVEL_Color.FromBGR(clrs[i]))+ "," +
                limit);

          }
        }
        else
        {
          for ( int i = 0 ; i <= 5 ; i++ )
          {
            string slabel;
            if ( i == 0 ) slabel = "< " + name_percent[(int)(i + 1)] + "%" ;
            else if ( i == 5 ) slabel = "> " + name_percent[(int)(i)] + "%" ;
            else slabel = name_percent[(int)(i)] + "% - " + name_percent[(int)(i + 1)] + "%" ;

            slopemapFwi.Params.Pixel.AltitudeMapZones.Add(
              name_percent[(int)(i)] + "," + name_percent[(int)(i + 1)] + "," +
              __Global.ConstructParamColor(DRAROVEL_Color.FromBGR(clrs[i]))+ "," +
              slabel
              );
          }
        }
    } // addSlopeMapRamp

	  internal void ProgressEvent( DRAROVEL_BusyEvent _evt )
	  {
		  oBusy.BusyEvent += _evt ;
	  } //ProgressEvent

	  internal void ProgressEventRemove( DRAROVEL_BusyEvent _evt )
	  {
		  oBusy.BusyEvent -= _evt ;
	  } //ProgressEventRemove
	  #endregion

	  #region Destructors

	  /// <inheritdoc/>
	  protected internal override void doDestroy( )
	  {
      // FreeObject works on an object reference, so the result is copied back to keep the field in
      // step with what FreeObject leaves.
      object obj = oBusy;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      oBusy = (DRAROVEL_BusyEventManager)obj;

      base.doDestroy();
	  } // doDestroy
	  #endregion

    #region public

	  /// <summary>
	  /// Create an instance of the DRAROVEL_SlopeMap.
	  /// </summary>
	  public DRAROVEL_SlopeMap(
	  )
	  {
	    // New instances default to degrees with the ramp turned on.
	    umnFwi   = DRAROVEL_SlopeUnit.Degree;
	    rampFwi  = true;

	    oBusy = new DRAROVEL_BusyEventManager( this );
	  } // DRAROVEL_SlopeMap

    /// <summary>
    /// Generate slop map from DEM and store it in new raster layer.
    /// </summary>
    /// <param name="_dem">
    /// source dem layer
    /// </param>
    /// <param name="_extent">
    /// extent for processing
    /// </param>
    /// <param name="_slope_map">
    /// destination layer
    /// </param>
    /// <param name="_ramp">
    /// if true ramp will be appended to destination layer parameters
    /// </param>
    public void Generate(
       DRAROVEL_LayerPixel _dem,
       DRAROVEL_Extent     _extent,
       DRAROVEL_LayerPixel _slope_map,
       Boolean         _ramp
    )
    {
        // These values stay in the fields, so a later parameterless Generate call reuses them.
        demFwi = _dem;
        extentFwi = _extent;
        slopemapFwi = _slope_map;
        rampFwi = _ramp;

        Generate();
    }


    /// <summary>
    /// Generate slop map from DEM and store it in new raster layer
    /// </summary>
    public void Generate(
    )
    {
      global::Internal.SlopeMapGenerator gen;

      // The OpenCL generator is used only when the engine is both available and enabled; otherwise
      // the CPU generator runs.
      if ( ( OpenCL.__Global.GisOpenCLEngine().Available ) &&
           ( OpenCL.__Global.GisOpenCLEngine().Enabled )
        )
        gen = new Internal.SlopeMapGeneratorOpenCL();
      else
        gen = new global::Internal.SlopeMapGeneratorCpu();
      // The generator is freed even when generation throws. In that case the ramp is not added.
      try
      {
        gen.Generate( demFwi, slopemapFwi, extentFwi, umnFwi, oBusy );
      }
      finally
      {
        object obj = gen;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        gen = (global::Internal.SlopeMapGenerator)obj;
      }

      // The ramp is added only after generation has returned normally.
      if ( rampFwi )
        addSlopeMapRamp();
    } // Generate
	  #endregion

    #region Properties

	  /// <summary>
	  /// Value of SlopeMap unit.
	  /// </summary>
	  public DRAROVEL_SlopeUnit SlopeUnit
	  {
		  get { return umnFwi ; }
		  set
		  {
			umnFwi = value;
		  }
	  }

	  /// <summary>
	  /// Source Dem layer.
	  /// </summary>
	  public DRAROVEL_LayerPixel SourceLayer
	  {
		  get { return demFwi ; }
		  set
		  {
			demFwi = value;
		  }
	  }

	  /// <summary>
	  /// Extent for executioning.
    /// </summary>
    public DRAROVEL_Extent Extent
    {
      get { return extentFwi; }
      set
      {
        extentFwi = value;
      }
    }

	  /// <summary>
	  /// Destination raster layer.
	  /// </summary>
	  public DRAROVEL_LayerPixel OutputLayer
	  {
		  get { return slopemapFwi ; }
		  set
		  {
        slopemapFwi = value;
		  }
	  }

	  /// <summary>
	  /// If true ramp will be prepared.
	  /// </summary>
	  public Boolean ApplyRamp
	  {
		  get { return rampFwi ; }
		  set
		  {
        rampFwi = value;
		  }
	  }

    /// <summary>
    /// Provides a progress information.
    /// </summary>
	  public event DRAROVEL_BusyEvent BusyEvent
	  {
		  // Handlers go to the same busy manager that is handed to the generator, so they receive
		  // its progress.
		  add { ProgressEvent( value ) ; }
		  remove { ProgressEventRemove( value ) ; }
	  }

	  #endregion

  }


} // namespace LorlaRel.RENNORIX
