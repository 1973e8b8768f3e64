/*
 * Holds native interface pointers for a set of WIC, Direct2D and DirectWrite objects, each one
 * paired with a uint tag field. The struct only stores these values and has no code that creates
 * or releases them.
 */
using System;
using System.Text;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    [System.CLSCompliant(false)]
    internal struct Direct2DResources
    {
        /// <summary>
        /// IWICImagingFactory.
        /// </summary>
        internal uint ImagingFactoryTag;

        /// <summary>
        /// Raw interface pointer, zero in a default instance; this struct does not release the
        /// object it points to.
        /// </summary>
        internal nint ImagingFactory;

        /// <summary>
        /// ID2D1Factory.
        /// </summary>
        internal uint FactoryTag;

        internal nint Factory;

        /// <summary>
        /// IWICBitmapDecoder.
        /// </summary>
        internal uint DecoderTag;

        internal nint Decoder;

        /// <summary>
        /// ID2D1RenderTarget.
        /// </summary>
        internal uint RenderTargetTag;

        internal nint RenderTarget;

        /// <summary>
        /// IWICFormatConverter.
        /// </summary>
        internal uint ConverterTag;

        internal nint Converter;

        /// <summary>
        /// ID2D1SolidColorBrush.
        /// </summary>
        internal uint BrushTag;

        internal nint Brush;

        /// <summary>
        /// Tag paired with WriteFactory, following the same tag-then-pointer order as the fields
        /// above.
        /// </summary>
        internal uint WriteFactoryTag;

        /// <summary>
        /// IDWriteFactory.
        /// </summary>
        internal nint WriteFactory;
    }

}
