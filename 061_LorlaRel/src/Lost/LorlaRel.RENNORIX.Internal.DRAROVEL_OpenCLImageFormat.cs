using System;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL <c>cl_image_format</c>, as returned by clGetSupportedImageFormats.
    /// </summary>
    internal struct DRAROVEL_OpenCLImageFormat
    {
        public UInt32 image_channel_order;
        public UInt32 image_channel_data_type;
    }
}
