/*
 * Registers the Libpq PixelStore layer class under the PixelStore identifier and file extensions
 * as a server-type pixel format.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Unit registration.
    /// </summary>
    public class Unit_GisLayerPixelStoreLibpq
    {
        /// <summary>
        /// Class registration.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // The identifier, display name and extensions are the same as in the Oci registration;
            // only the MetaClass instance that creates the layer differs.
            __Global.RegisterLayer("DK-TTKPS",
                                   "LorlaRel PixelStore",
                                   DRAROVEL_LayerPixelStoreLibpq.MetaClass.Instance,
                                   ".ttkps;.ttklayer",
                                   DRAROVEL_RegisteredLayerType.Pixel,
                                   DRAROVEL_RegisteredFormatType.Server,
                                   7, true);
        }
    }
}
