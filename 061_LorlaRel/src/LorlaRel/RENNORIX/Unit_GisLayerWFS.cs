/*
 * Registers DRAROVEL_LayerWFS under the id "DK-TTKWP" as a vector protocol connector for files
 * with the .ttkwp and .ttklayer extensions.
 */
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Unit registrator.
    /// </summary>
    public class Unit_GisLayerWFS
    {
        /// <summary>
        /// Unit self-registration.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer( "DK-TTKWP", "Protocol Layer Connector",
                                    DRAROVEL_LayerWFS.MetaClass.Instance, ".ttkwp;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Protocol, 1, false ) ;
        }
    }
}
