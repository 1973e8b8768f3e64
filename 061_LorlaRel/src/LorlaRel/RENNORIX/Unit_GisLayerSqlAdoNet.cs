using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Registration unit of the Ado.Net SQL layer.
    /// </summary>
    public class Unit_GisLayerSqlAdoNet
    {
        /// <summary>
        ///   Registers the layer.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // Both the Ado and Ado.Net units register the same "DK-TTKLS" name and extensions,
            // each bound to its own layer class.
            __Global.RegisterLayer(
                "DK-TTKLS",
                "SQL Layer Connector",
                DRAROVEL_LayerSqlAdoNet.MetaClass.Instance,
                ".ttkls;.ttklayer",
                DRAROVEL_RegisteredLayerType.Vector,
                DRAROVEL_RegisteredFormatType.Server,
                15,
                true
            );
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        public Unit_GisLayerSqlAdoNet()
        {
            // Runs the shared startup call that every constructor in these units makes before
            // doing anything else.
            global::Internal.cc6.VTki();
        }
    }
}
