namespace LorlaRel.RENNORIX{
    using LorlaRel.RTL;

    using ADODB;

    /// <summary>
    ///   Ado provider for LayerSql.
    /// </summary>
    public class Unit_GisLayerSqlSwAdo {
        /// <summary>
        ///   Registers layer in the system.
        /// </summary>
        public static void SelfRegisterLayer() {
          // Registers the connector under the name "DK-TTKLS" for .ttkls and .ttklayer files as a
          // server-backed vector format, with priority 15, and marks it as the default project
          // layer.
          __Global.RegisterLayer (
            "DK-TTKLS" ,                                       // layer name
            "SQL Layer Connector" ,                            // layer caption
            DRAROVEL_LayerSqlSwAdo.MetaClass.Instance,             // meta
            ".ttkls;.ttklayer" ,                               // filter
            DRAROVEL_RegisteredLayerType.Vector,                   // layer type
            DRAROVEL_RegisteredFormatType.Server,                  // format type
            15,                                                // registered priority
            true                                               // default ptoject layer
          ) ;
        }
    }
}
