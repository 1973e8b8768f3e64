/*
 * Registers the CADRG layer class under "DK-CADRG" for ".toc" files as a local pixel format,
 * passing its meta class singleton.
 */
namespace LorlaRel.RENNORIX {
    using LorlaRel.RTL;
    using _fmxcfg = LorlaRel.RTL.__Global;

    /// <summary>
    /// Unit container. Globals:
    /// 	Top-level routines
    /// 	DRAROVEL_LayerCADRG layer self-registration procedure.
    /// 
    /// </summary>
    public class Unit_GisLayerCADRG {
        /// <summary>
        /// Static and stateless; each call repeats the same registration.
        /// </summary>
        public static void SelfRegisterLayer() {
            LorlaRel.RENNORIX.__Global.RegisterLayer("DK-CADRG",
            "CADRG - Compressed ARC Digitized Raster Graphics (TOC)",
            (DRAROVEL_Layer.MetaClass)DRAROVEL_LayerCADRG.MetaClass.Instance,
            ".toc",
            DRAROVEL_RegisteredLayerType.Pixel,
            DRAROVEL_RegisteredFormatType.Local,
            1, true);
        }
    }
}
