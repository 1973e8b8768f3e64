// Stand-in for SharpDX.Direct3D10, which NuGet does not serve at the version beside the served SharpDX
// packages: only the members that the kernel calls. Direct3D 10 is a Windows device; none exists here,
// so creating a device raises and the kernel's Direct2D renderer falls back the way its code does.

namespace SharpDX.Direct3D10
{
    using System;

    internal static class NoDevice
    {
        internal static Exception Error()
        {
            return new NotSupportedException("Direct3D 10 is not available on this platform");
        }
    }

#pragma warning disable 1591
    [Flags] public enum BindFlags { None = 0, ShaderResource = 0x8, RenderTarget = 0x20 }
    [Flags] public enum CpuAccessFlags { None = 0, Write = 0x10000, Read = 0x20000 }
    [Flags] public enum DeviceCreationFlags { None = 0, BgraSupport = 0x20 }
    public enum DriverType { Hardware = 1, Reference = 2, Null = 3, Software = 4, Warp = 5 }
    [Flags] public enum ResourceOptionFlags { None = 0, Shared = 0x2, GdiCompatible = 0x200 }
    public enum ResourceUsage { Default = 0, Immutable = 1, Dynamic = 2, Staging = 3 }

    public struct Texture2DDescription
    {
        public int Width; public int Height; public int MipLevels; public int ArraySize;
        public SharpDX.DXGI.Format Format; public SharpDX.DXGI.SampleDescription SampleDescription;
        public ResourceUsage Usage; public BindFlags BindFlags; public CpuAccessFlags CpuAccessFlags;
        public ResourceOptionFlags OptionFlags;
    }

    /// <summary>Device. Stand-in: the constructor raises; no instance exists.</summary>
    public class Device : ComObject
    {
        public Device(DriverType _driverType, DeviceCreationFlags _flags) { throw NoDevice.Error(); }
        public void CopyResource(Resource _source, Resource _destination) { throw NoDevice.Error(); }
    }

    /// <summary>Device 10.1. Stand-in: the constructor raises; no instance exists.</summary>
    public class Device1 : Device
    {
        public Device1(DriverType _driverType, DeviceCreationFlags _flags) : base(_driverType, _flags) { }
    }

    public abstract class Resource : ComObject { }

    /// <summary>2D texture. Stand-in: without a device none can be made.</summary>
    public class Texture2D : Resource
    {
        public Texture2D(Device _device, Texture2DDescription _description) { throw NoDevice.Error(); }
        public Device Device => throw NoDevice.Error();
        public Texture2DDescription Description => throw NoDevice.Error();
        public SharpDX.DXGI.Surface AsSurface() { throw NoDevice.Error(); }
    }

    /// <summary>Mesh. Stand-in: without a device none can be made.</summary>
    public class Mesh : ComObject
    {
        private Mesh() { }
        public int FaceCount => throw NoDevice.Error();
        public int VertexCount => throw NoDevice.Error();
        public MeshBuffer GetIndexBuffer() { throw NoDevice.Error(); }
        public MeshBuffer GetVertexBuffer(int _index) { throw NoDevice.Error(); }
        public MeshBuffer GetAttributeBuffer() { throw NoDevice.Error(); }
    }

    /// <summary>Mesh buffer. Stand-in: without a device none can be made.</summary>
    public class MeshBuffer : ComObject
    {
        private MeshBuffer() { }
        public SharpDX.DataStream Map() { throw NoDevice.Error(); }
    }
#pragma warning restore 1591
}
