/*
 * Pipeline operation that calls GenerateRamp on a DRAROVEL_LayerPixel. Initialize declares the
 * layer name, three colors, min/mid/max values, a middle switch, ramp and legend intervals and a
 * color space, using the public constants as parameter names. Execute wraps its work in
 * Parent.GIS.BusyPrepare and BusyRelease. It looks up the layer as a pipeline variable or else
 * through Parent.GIS.Get, fills unset values from the layer's height range, and passes everything
 * to GenerateRamp with the GIS busy event attached.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    internal class T_Pipeline_GridGenerateRamp
                   : DRAROVEL_PipelineOperationAbstract
    {
        #region MetaClass

        /// <summary>
        /// Helper class.
        /// </summary>
        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
              /// <summary>
              /// Singleton.
              /// </summary>
             public readonly static T_Pipeline_GridGenerateRamp.MetaClass Instance
                                                              = new T_Pipeline_GridGenerateRamp.MetaClass();
             protected internal MetaClass()
                     : base()
             {
             }

             /// <inheritdoc />
             public override Type ActualType()
             {
                 return typeof( T_Pipeline_GridGenerateRamp );
             }

             /// <inheritdoc />
             public override Object @new( DRAROVEL_Pipeline _pipeline, String _name, int _line )
             {
                 return new T_Pipeline_GridGenerateRamp( _pipeline, _name, _line ) ;
             }
         }

         #endregion

    /// <summary>
    /// Parameter names are public constants so that the defineParam calls and the later ParamAs
    /// reads use identical strings.
    /// </summary>
    public const string PARAM_START_COLOR      = "StartColor";
    public const string PARAM_MID_COLOR        = "MidColor";
    public const string PARAM_END_COLOR        = "EndColor";
    public const string PARAM_MIN_VAL = "MinValue";
    public const string PARAM_MID_VAL = "MidValue";
    public const string PARAM_MAX_VAL = "MaxValue";
    public const string PARAM_USE_MIDDLE = "UseMiddle";
    /// <summary>
    /// DEFAULT_USE_MIDDLE supplies both the declared default (through BoolToStr) and the
    /// ParamAsBool fallback in Execute, which keeps the two in step.
    /// </summary>
    public const bool   DEFAULT_USE_MIDDLE = true;
    public const string PARAM_RAMP_INTERVAL = "RampInterval";
    public const string PARAM_LEGEND_INTERVAL = "LegendInterval";

    public const string PARAM_COLOR_SPACE = "ColorSpace";
    public const string COLOR_SPACE_RGB = "RGB";
    public const string COLOR_SPACE_HSL = "HSL";

    public const string DEFAULT_COLOR_SPACE = COLOR_SPACE_HSL;

        /// <inheritdoc />
        public override void Initialize()
        {
            // Layer defaults to "$layer1". Execute treats the value as a name, resolved first
            // against pipeline variables and then against Parent.GIS.
            defineParam("Layer", DRAROVEL_PipelineParameterType.String,
                        Double.NaN, Double.NaN, true, "$layer1", "");

            defineParam(PARAM_START_COLOR, DRAROVEL_PipelineParameterType.String,
                       Double.NaN, Double.NaN, false, "", "");

            defineParam(PARAM_MID_COLOR, DRAROVEL_PipelineParameterType.String,
                       Double.NaN, Double.NaN, false, "", "");

            defineParam(PARAM_END_COLOR, DRAROVEL_PipelineParameterType.String,
                       Double.NaN, Double.NaN, false, "", "");

            // Min, mid and max have empty declared defaults, and Execute passes layer-derived
            // values as the ParamAsFloat fallbacks.
            defineParam(PARAM_MIN_VAL, DRAROVEL_PipelineParameterType.Float,
                      Double.NaN, Double.NaN, false, "", "");

            defineParam(PARAM_MID_VAL, DRAROVEL_PipelineParameterType.Float,
                      Double.NaN, Double.NaN, false, "", "");

            defineParam(PARAM_MAX_VAL, DRAROVEL_PipelineParameterType.Float,
                      Double.NaN, Double.NaN, false, "", "");

            defineParam(PARAM_USE_MIDDLE, DRAROVEL_PipelineParameterType.Boolean,
                      Double.NaN, Double.NaN, false, LorlaRel.RTL.__Global.BoolToStr( DEFAULT_USE_MIDDLE, false ), "");

            defineParam( PARAM_RAMP_INTERVAL, DRAROVEL_PipelineParameterType.Float,
                      0, double.NaN, false, "", "");

            defineParam( PARAM_LEGEND_INTERVAL, DRAROVEL_PipelineParameterType.Float,
                      0, double.NaN, false, "", "");

            defineParam( PARAM_COLOR_SPACE, DRAROVEL_PipelineParameterType.String,
                       Double.NaN, Double.NaN, false, DEFAULT_COLOR_SPACE,
                       COLOR_SPACE_HSL + "|" + COLOR_SPACE_RGB );
      }

    /// <inheritdoc />
    public override void Execute()
    {
      DRAROVEL_Color     sc, mc, ec;
      DRAROVEL_ColorInterpolationMode cmode ;
      DRAROVEL_LayerPixel layer1  = null ;

      // Paired with BusyRelease in the finally block at the end of Execute.
      Parent.GIS.BusyPrepare( this, Name );
      try {

      // prepare layer

      string lname = ParamAsString( "Layer" );
      Object t = Parent.GetVar( lname );
      // A pipeline variable with that name takes precedence, and Parent.GIS.Get is consulted only
      // when GetVar returns null.
      if (t == null) t = Parent.GIS.Get( lname ) ;

      // The is test rejects both a null lookup result and an object of another type.
      if (t is DRAROVEL_LayerPixel)
        {
           layer1 = t as DRAROVEL_LayerPixel ;
        }
      else {
        LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", lname ) ) ;
        return ;
      }

      // The fallback colors are blue for start, lime for middle and red for end.
      sc = this.ParamAsColor( PARAM_START_COLOR, DRAROVEL_Color.Blue );
      mc = this.ParamAsColor( PARAM_MID_COLOR, DRAROVEL_Color.Lime );
      ec = this.ParamAsColor( PARAM_END_COLOR, DRAROVEL_Color.Red );

      string scs = this.ParamAsString( PARAM_COLOR_SPACE );
         // "RGB" selects RGB interpolation. "HSL" and any other text select HSL, which matches
         // DEFAULT_COLOR_SPACE.
         if (LorlaRel.RTL.__Global.CompareText( scs, COLOR_SPACE_RGB ) == 0 )
            cmode = DRAROVEL_ColorInterpolationMode.RGB;
      else if (LorlaRel.RTL.__Global.CompareText( scs, COLOR_SPACE_HSL ) == 0 )
                 cmode = DRAROVEL_ColorInterpolationMode.HSL;
      else
        cmode = DRAROVEL_ColorInterpolationMode.HSL;

      // Min and max fall back to the layer's height range. The mid fallback uses the resolved minv
      // and maxv, so it must be read after them. For example, with MinHeight 0, MaxHeight 200 and
      // no overrides, midv is 100.
      float minv = (float)this.ParamAsFloat  (PARAM_MIN_VAL, layer1.MinHeight) ;
      float maxv = (float)this.ParamAsFloat  (PARAM_MAX_VAL, layer1.MaxHeight) ;
      float midv = (float)this.ParamAsFloat  (PARAM_MID_VAL, (minv + maxv)/2) ;
      bool middle = this.ParamAsBool((PARAM_USE_MIDDLE), DEFAULT_USE_MIDDLE);

      // Continuing the example, the ramp interval defaults to (200 - 0) / 100 = 2 and the legend
      // interval to (200 - 0) / 10 = 20.
      float i = (float)this.ParamAsFloat(PARAM_RAMP_INTERVAL, (maxv - minv) / 100);   //default 1% of height

      float li = (float)this.ParamAsFloat(PARAM_LEGEND_INTERVAL, (maxv - minv) / 10);  //default 10% of height

      // Progress from the layer goes to the GIS busy event, and it is attached while the
      // BusyPrepare bracket opened above is still active.
      layer1.FOnBusy = Parent.GIS.AssignedBusyEvent() ;

      layer1.GenerateRamp( sc, mc, ec, (double)minv, (double)midv, (double)maxv, middle,
                           (double)i, (double)li, null, true, cmode ) ;
      }
      finally {
      // Runs whether GenerateRamp finishes, throws, or the layer lookup returned early.
      Parent.GIS.BusyRelease( this );
      }
    }

    /// <inheritdoc />
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
    {
      // Returns the nested singleton cast to the base MetaClass type.
      return ( DRAROVEL_PipelineOperationAbstract.MetaClass )T_Pipeline_GridGenerateRamp.MetaClass.Instance ;
    }

    public T_Pipeline_GridGenerateRamp( DRAROVEL_Pipeline _pipeline, String _name, int _line )
    : base( _pipeline, _name, _line )
    {
    }
 }
}
