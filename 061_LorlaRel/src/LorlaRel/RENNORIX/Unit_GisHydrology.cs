using Internal;

namespace LorlaRel.RENNORIX
{
  public class Unit_GisHydrology 
  {
    /// <summary>
    /// Maps script names to their operation metaclasses. A pipeline script can use only the names
    /// registered here.
    /// </summary>
    public static void SelfRegisterPipeline(
    )
    {
      __Global.RegisterPipeline( "Hydrology.Basin", Internal.rZj.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.Fill", Internal.eZS.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.FlowAccumulation", Internal.bZv.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.FlowDirection", Internal.NZq.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.ResolveFlat", Internal.eZR.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.Sink", Internal.IZi.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.StreamOrder", Internal.uZy.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.StreamToPolyline", Internal.NZo.MetaClass.Instance  ) ;
      __Global.RegisterPipeline( "Hydrology.Watershed", Internal.FZ5.MetaClass.Instance  ) ;
    }

    public Unit_GisHydrology(
    )
    {
      global::Internal.cc6.VTki();
    }
  }
}
