/*
 * Registers the metaclass of DRAROVEL_LayerSqlPgisAdoNet under the same id, description and
 * extensions as the ADO layer's registration.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL ;

    public class Unit_GisLayerSqlPgisAdoNet
    {
        public static void SelfRegisterLayer()
        {
            LorlaRel.RENNORIX.__Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector", LorlaRel.RENNORIX.DRAROVEL_LayerSqlPgisAdoNet.MetaClass.Instance,
                                                ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true);
        }
    }
}
