// Stand-in for the DXGI enumerations of C1.Util.DX (the vendor's DirectX wrappers): the values that the parts name.
namespace C1.Util.DX.DXGI
{
    public enum Format
    {
        FormatUnknown = 0,
        R8G8B8A8Unorm = 28,
        A8Unorm = 65,
        B8G8R8A8Unorm = 87,
        B8G8R8A8_UNorm = B8G8R8A8Unorm,
        B8G8R8X8Unorm = 88,
    }

    public enum AlphaMode
    {
        Unknown = 0,
        Premultiplied = 1,
        Straight = 2,
        Ignore = 3,
    }
}
