namespace LorlaRel.RENNORIX {
    using LorlaRel.RTL;

    /// <summary>
    ///   Unit self-register class.
    /// </summary>
    public class Unit_GisLayerWexBIM {
        /// <summary>
        ///   Registers layer in the system.
        /// </summary>
        public static void SelfRegisterLayer() {
          // Registers local .wexBIM files as a 3D vector layer with priority 1. It is not the
          // default project layer, unlike the SQL connector.
          __Global.RegisterLayer (
            "DK-WexBIM" ,                                      // layer name
            "WexBIM" ,                                         // layer caption
            DRAROVEL_LayerWexBIM.MetaClass.Instance,               // meta
            ".wexBIM" ,                                        // filter
            DRAROVEL_RegisteredLayerType.Vector3D,                 // layer type
            DRAROVEL_RegisteredFormatType.Local,                   // format type
            1,                                                 // registered priority
            false                                              // default ptoject layer
          ) ;
        }
    }
}
