namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Registers the Oracle SDO_TIN layer.
  /// </summary>
  public class Unit_GisLayerSqlSdoTinOci
  {
    /// <summary>
    /// Fills LorlaRel Layer Registrar (DRAROVEL_RegisteredLayers).
    /// </summary>
    public static void SelfRegisterLayer()
    {
      // Binds the extensions .ttkls and .ttklayer to this layer under a server-format vector
      // connector. The shared MetaClass instance lets the registry create layers without knowing
      // the concrete type.
      __Global.RegisterLayer( "DK-TTKLS", "SQL Layer Connector",
                              DRAROVEL_LayerSqlSdoTinOci.MetaClass.Instance,
                              ".ttkls;.ttklayer",
                              DRAROVEL_RegisteredLayerType.Vector,
                              DRAROVEL_RegisteredFormatType.Server,
                              1,
                              true
                            ) ;
    }
  }
}
