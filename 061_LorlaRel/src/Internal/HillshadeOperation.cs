/*
 * Pipeline step that shades the Source pixel layer into the Destination pixel layer with
 * DRAROVEL_Hillshade. Initialize declares the Extent, ZFactor, Azimuth and Altitude parameters
 * with text defaults. Execute reads them back with matching numeric defaults, runs the generator
 * and frees it before calling the base Execute. The nested MetaClass exposes one shared instance
 * that reports the operation's type and constructs new operations for a pipeline.
 */
namespace Internal{
using System;
using LorlaRel.RENNORIX;

internal class HillshadeOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
{
  public const string PARAM_ZFACTOR = "ZFactor";

  public const string PARAM_AZIMUTH = "Azimuth";

  public const string PARAM_ALTITUDE = "Altitude";

  public override void Initialize() {
		   HillshadeOperation self = this;
   base.Initialize();
  self.defineParam("Extent",DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "");
  // ZFactor defaults to 1.0, Azimuth to 315.0 and Altitude to 45.0; Execute falls back to the same
  // numbers.
  self.defineParam(PARAM_ZFACTOR, DRAROVEL_PipelineParameterType.Float, 0, double.NaN, false, "1.0", "");
  self.defineParam(PARAM_AZIMUTH, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, "315.0", "");
  self.defineParam(PARAM_ALTITUDE, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, "45.0", "");
  }

  public override void Execute() {
   HillshadeOperation self = this;

   DRAROVEL_LayerPixel source = self.ParamAsLayerPixel("Source");

  DRAROVEL_LayerPixel destination =
    self.ParamAsLayerPixel("Destination");

   DRAROVEL_Hillshade hillshade = new LorlaRel.RENNORIX.DRAROVEL_Hillshade();
try {
 hillshade.SourceLayer = source;
 hillshade.OutputLayer = destination;
 hillshade.ZFactor = self.ParamAsFloat(PARAM_ZFACTOR, 1);
 hillshade.Azimuth = self.ParamAsFloat(PARAM_AZIMUTH, 315);
 hillshade.Altitude = self.ParamAsFloat(PARAM_ALTITUDE, 45);
 // Without an Extent parameter, the whole source extent is shaded.
 hillshade.Extent = self.ParamAsExtent("Extent", source.Extent);
 // Progress is reported without threshold filtering and is forwarded to the operation's busy
 // handler.
 hillshade.FBusyEventManager.UseProgressThreshold = false;
 hillshade.BusyEvent += new DRAROVEL_BusyEvent(self.DoBusyEvent);
 hillshade.Generate();
} finally { object obj = hillshade; LorlaRel.RTL.__Global.FreeObject(ref obj); hillshade = (DRAROVEL_Hillshade) obj; }


  base.Execute();
  }

  public HillshadeOperation(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
  }

  public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
    return HillshadeOperation.MetaClass.Instance;
  }

  public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
{
    public static readonly HillshadeOperation.MetaClass Instance;

    protected internal MetaClass() {
		     {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	    {mbd.rbKt();
	    }}
    }

    static MetaClass() {
		     {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	    {mbd.rbKt();
	    }}
		     // Built once by the static constructor; GetMetaClass returns this instance.
		     Instance = new HillshadeOperation.MetaClass();
    }

    public override System.Type ActualType() {
      return typeof(HillshadeOperation);
    }

    public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
      return new HillshadeOperation(_pipeline, _name,
      _line);
    }
  }

}
}
