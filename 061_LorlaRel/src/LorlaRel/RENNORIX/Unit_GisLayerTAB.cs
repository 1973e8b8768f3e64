/*
 * Registers the MapInfo TAB vector layer under the id DK-TAB for local .tab files.
 * SelfRegisterLayer passes __Global.RegisterLayer the format name, the DRAROVEL_LayerTAB meta
 * object that creates layers, the extension and the vector and local type flags.
 */
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Unit GisLayerTAB Extender.
    /// </summary>
    public class Unit_GisLayerTAB
    {
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer("DK-TAB",
                                    "MapInfo Native Format",
                                    DRAROVEL_LayerTAB.MetaClass.Instance,
                                    ".tab",
                                    DRAROVEL_RegisteredLayerType.Vector,
                                    DRAROVEL_RegisteredFormatType.Local,
                                    7,
                                    true) ;
        }
    }
}

#pragma warning restore 1591
