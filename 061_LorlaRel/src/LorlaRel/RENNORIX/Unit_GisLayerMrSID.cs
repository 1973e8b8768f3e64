/*
 * Adds an MrSID entry to the global key list, then registers one layer meta class, as a local
 * pixel format, for .sid files and for JPEG 2000 extensions.
 */
namespace LorlaRel.RENNORIX
{
    public class Unit_GisLayerMrSID
    {
        public static void SelfRegisterLayer()
        {
            __Global.GisKeyList().Add("MRSID", "PASS", "YOUR_MRSID_KEY");
            __Global.RegisterLayer("DK-MRSID", "Lizardtech MrSID", DRAROVEL_LayerMrSID.MetaClass.Instance, ".sid", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 1, true);
            __Global.RegisterLayer("DK-J2K_MRSID", "JPEG 2000 (via MRSID)", DRAROVEL_LayerMrSID.MetaClass.Instance, ".jp2", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 1, 110, true);
            // Reuses the JPEG 2000 identifier for the remaining extensions, passed as one
            // semicolon-separated list, with the final flag false instead of true.
            __Global.RegisterLayer("DK-J2K_MRSID", "JPEG 2000 (via MRSID)", DRAROVEL_LayerMrSID.MetaClass.Instance, ".j2k;.jpf;.jpx;.jpc;.j2c", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 1, false);
        }
    }
}
