/*
 * Registers the Oci PixelStore layer class under the PixelStore identifier and file extensions as
 * a server-type pixel format.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Unit registration.
    /// </summary>
    public class Unit_GisLayerPixelStoreOci
    {
        /// <summary>
        /// Class registration.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // The arguments match the Libpq registration except for the MetaClass instance, so
            // both layer classes claim the same identifier and extensions.
            __Global.RegisterLayer("DK-TTKPS",
                                   "LorlaRel PixelStore",
                                   DRAROVEL_LayerPixelStoreOci.MetaClass.Instance,
                                   ".ttkps;.ttklayer",
                                   DRAROVEL_RegisteredLayerType.Pixel,
                                   DRAROVEL_RegisteredFormatType.Server,
                                   7, true);
        }
    }
}
