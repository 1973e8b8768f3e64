/*
 * Registers both SDTS layer classes with the layer factory under the same .ddf extension: the
 * vector profile as a Vector layer and the raster profile as a Pixel layer, both as local formats.
 * Each registration passes its class's MetaClass singleton, through which instances are created.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    using LorlaRel.RENNORIX;


    /// <summary>
    /// Auto-registration of SDTS layers.
    /// </summary>
    public class Unit_GisLayerSDTS
    {

        /// <summary>
        /// Register SDTS layers with LayerFactory.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer("DK-SDTS_TVP", "SDTS Topological Vector Profile", 
                                        DRAROVEL_LayerSDTS_TVP.MetaClass.Instance, ".ddf", DRAROVEL_RegisteredLayerType.Vector, 
                                        DRAROVEL_RegisteredFormatType.Local, 1, false);

            __Global.RegisterLayer("DK-SDTS_RPE", "SDTS Raster Profile and Extensions", 
                                        DRAROVEL_LayerSDTS_RPE.MetaClass.Instance, ".ddf", DRAROVEL_RegisteredLayerType.Pixel, 
                                        DRAROVEL_RegisteredFormatType.Local, 1, false);
        }
    }
}
