/*
 * Registers the Windows bitmap layer in the list of formats, binding its metaclass to the .bmp
 * extension, and defines TiffStripContext, which holds image size, decoder, strip table, current
 * strip and bit depth for reading TIFF strips.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Drawing;
    using LorlaRel.RTL;
    using RC = LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Registration of the Windows Bitmap (.BMP) layer.
    /// </summary>
    public class Unit_GisLayerBMP
    {
        /// <summary>
        ///   Register the layer in the list of supported formats.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer("DK-BMP", "Window Bitmap", DRAROVEL_LayerBMP.MetaClass.Instance, ".bmp",
                DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 7, true);
        }
    }
}
namespace Internal
{
    using System;
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.Internal;

    internal class TiffStripContext
    {
        internal int width;

        internal int height;

        internal DRAROVEL_FileTIFFDecoder decoder;

        internal DRAROVEL_FileTIFF_StripInfo64[] strips;

        internal int currentStrip;

        internal byte bitsPerSample;

        internal bool isTiled;

        public AdfTileRowReader Owner;

        public TiffStripContext()
        {
            // strips starts with one entry, so index 0 is valid from construction.
            System.Array.Resize<DRAROVEL_FileTIFF_StripInfo64>(ref strips, 1);
        }
    }
}
