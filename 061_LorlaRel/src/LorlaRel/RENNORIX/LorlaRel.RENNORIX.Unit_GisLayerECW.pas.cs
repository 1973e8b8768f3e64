/*
 * Registers the ECW layer class with the global registry as a local pixel format for ECW and
 * several JPEG 2000 extensions.
 */
using System;

namespace LorlaRel.RENNORIX {
    public class Unit_GisLayerECW {
        public static void SelfRegisterLayer() {
            // Skipped when bit value 4 is set: a kernel type of 5 gives 4 & 5 = 4, so nothing
            // registers.
            if ( !( ( 4 & (Int32)(__Global.GisDeveloperKernelType) ) == 4 ) ) {
                __Global.RegisterLayer( "DK-ECW", "Enhanced Compressed Wavelet", (DRAROVEL_Layer.MetaClass)DRAROVEL_LayerECW.MetaClass.Instance, ".ecw", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 1, true );
                __Global.RegisterLayer( "DK-J2K_ECW", "JPEG 2000 (via ECW)", (DRAROVEL_Layer.MetaClass)DRAROVEL_LayerECW.MetaClass.Instance, ".jp2", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 1, true );
                // Repeats the JPEG 2000 id for further extensions, passing an extra 110 and false.
                __Global.RegisterLayer( "DK-J2K_ECW", "JPEG 2000 (via ECW)", (DRAROVEL_Layer.MetaClass)DRAROVEL_LayerECW.MetaClass.Instance, ".j2k;.jpf;.jpx;.jpc;.j2c", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 1, 110, false );
            }
        }
    }
}
