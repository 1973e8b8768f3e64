/*
 * Registers the ".gdf" extension as a local vector format named "DK-GDF".
 */
namespace LorlaRel.RENNORIX
{
  using System.Drawing.Imaging ;
  
  using LorlaRel.RTL;
  
  /// <summary>Unit itself; allow self-registration.
  /// </summary>
  public class Unit_GisLayerGDF
  {
    /// <summary>Internal use only. None.
    /// </summary>
    public static void SelfRegisterLayer()
    {
      // Layers for this entry are created through the DRAROVEL_LayerGDF metaclass singleton.
      __Global.RegisterLayer( "DK-GDF",
                              "Geographic Data Files",
                              DRAROVEL_LayerGDF.MetaClass.Instance,
                              ".gdf" ,
                              DRAROVEL_RegisteredLayerType.Vector ,
                              DRAROVEL_RegisteredFormatType.Local,
                              1,
                              false
                            ) ;
    }

  }
} // LorlaRel.RENNORIX namespace
