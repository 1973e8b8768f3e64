namespace LorlaRel.RENNORIX {
  using LorlaRel.RTL;
  using ADODB;
  using System.Data.SqlTypes;
  using Microsoft.SqlServer.Server;

  /// <summary>
  /// Unit containing DRAROVEL_LayerSqlGmMsSpatialAdoNet class which enable using
  /// Miscrosoft Sql Server wiuth Geometry and Geography spatial using ADO
  /// .NET connectivility to database.
  /// </summary>
  public class Unit_GisLayerSqlGmMsSpatialAdoNet
  {

    #region Initialization

    /// <summary>
    /// Self registration of the layer. 
    /// </summary>
    static public void SelfRegisterLayer()
    {
      // Registers under the extensions ".ttkls" and ".ttklayer" as a server-based vector format.
      // The numeric argument 15 and the trailing flag are passed through unchanged to the
      // registry.
      __Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector",
                    DRAROVEL_LayerSqlGmMsSpatialAdoNet.MetaClass.Instance, ".ttkls;.ttklayer",
                    DRAROVEL_RegisteredLayerType.Vector,
                    DRAROVEL_RegisteredFormatType.Server, 15, true);
    }
    #endregion Initialization

  }
}
