/*
 * Registers the ADO.NET variant of the SQL spatial layer, passing
 * DRAROVEL_LayerSqlMsSpatialAdoNet.MetaClass.Instance with the same identifier, description,
 * extensions and flags as the ADO registration, so the two registrations differ only in the
 * metaclass.
 */
namespace LorlaRel.RENNORIX
{
    using avEuQsNX65nYF5N6Zc;
    using LorlaRel.RTL;

    using System.Data.SqlTypes;
    public class Unit_GisLayerSqlMsSpatialAdoNet
    {
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer
            (
                 "DK-TTKLS",
                 "SQL Layer Connector",
                 DRAROVEL_LayerSqlMsSpatialAdoNet.MetaClass.Instance,
                 ".ttkls;.ttklayer",
                 DRAROVEL_RegisteredLayerType.Vector,
                 DRAROVEL_RegisteredFormatType.Server,
                 15,
                 true
            );
        }

        public Unit_GisLayerSqlMsSpatialAdoNet()
        {
            gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
        }
    }
}
