/*
 * Two uint codes, channel order and channel data type, packed with no padding for interop.
 */
namespace Internal {
    [System.Runtime.InteropServices.StructLayout(
        System.Runtime.InteropServices.LayoutKind.Sequential ,
        Pack = 1
    )]
    internal struct ImageFormat {
        public uint ChannelOrder ;
        public uint ChannelDataType ;
    }
}
