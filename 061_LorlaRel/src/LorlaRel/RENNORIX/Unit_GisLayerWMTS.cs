/*
 * Registers one layer type with the global layer registry: pixel kind, protocol format, bound to
 * DRAROVEL_LayerWMTS's meta class.
 */
namespace LorlaRel.RENNORIX;

public class Unit_GisLayerWMTS
{
    /// <summary>
    /// Static, so the registration needs no instance of this class.
    /// </summary>
    public static void SelfRegisterLayer()
    {
        __Global.RegisterLayer("DK-TTKWP", "Protocol Layer Connector", DRAROVEL_LayerWMTS.MetaClass.Instance, ".ttkwp;.ttklayer", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Protocol, 1, false);
    }

    public Unit_GisLayerWMTS()
    {
    }
}
