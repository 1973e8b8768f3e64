/*
 * Registers nine hydrology pipeline operations with __Global.RegisterPipeline, pairing each
 * "Hydrology." name with the MetaClass.Instance singleton of its operation class. Registration
 * happens only when SelfRegisterPipeline is called; the constructor does not call it.
 */
using Internal;

namespace LorlaRel.RENNORIX
{
  public class Unit_GisHydrology 
  {
    public static void SelfRegisterPipeline(
    )
    {
      // Each entry pairs exactly one name with one operation class. The hillshade step is not
      // among them; only hydrology names are registered here.
      __Global.RegisterPipeline( "Hydrology.Basin", global::Internal.PipelineOperationBasin.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.Fill", global::Internal.PipelineHydrologyFill.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.FlowAccumulation", global::Internal.PipelineHydrologyFlowAccumulation.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.FlowDirection", global::Internal.PipelineHydrologyFlowDirection.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.ResolveFlat", global::Internal.PipelineHydrologyResolveFlat.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.Sink", global::Internal.PipelineHydrologySink.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.StreamOrder", global::Internal.PipelineHydrologyStreamOrder.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.StreamToPolyline", global::Internal.PipelineHydrologyStreamToPolyline.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.Watershed", global::Internal.PipelineHydrologyWatershed.MetaClass.Instance  ) ;
    }

    public Unit_GisHydrology(
    )
    {
      global::Internal.cc6.VTki();
    }
  }
}
