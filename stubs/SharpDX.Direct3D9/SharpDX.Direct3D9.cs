// Stand-in for SharpDX.Direct3D9, which NuGet does not serve at the version beside the served SharpDX
// packages: only the members that the kernel calls. Direct3D 9 is a Windows device; none exists here.
// A Direct3D object can be made and answers that no adapter supports anything; creating a device raises,
// so the kernel's Direct3D renderer reports failure and the kernel falls back the way its code does.

namespace SharpDX.Direct3D9
{
    using System;
    using System.IO;
    using SharpDX.Mathematics.Interop;

    internal static class NoDevice
    {
        /// <summary>
        /// SharpDX reports a failed native call as SharpDXException; this stub raises
        /// NotSupportedException instead, so a handler that catches only SharpDXException does not
        /// catch it.
        /// </summary>
        internal static Exception Error()
        {
            return new NotSupportedException("Direct3D 9 is not available on this platform");
        }
    }

#pragma warning disable 1591
    [Flags] public enum VertexFormat { None = 0, Position = 0x002, Normal = 0x010, Diffuse = 0x040, Texture1 = 0x100 }
    public enum RenderState { ZEnable = 7, FillMode = 8, ShadeMode = 9, SourceBlend = 19, DestinationBlend = 20, CullMode = 22, AlphaBlendEnable = 27, SpecularEnable = 29, Lighting = 137, Ambient = 139, ColorVertex = 141, DiffuseMaterialSource = 145, SpecularMaterialSource = 146, AmbientMaterialSource = 147, BlendOperation = 171 }
    [Flags] public enum LockFlags { None = 0, ReadOnly = 0x10, Discard = 0x2000, NoSystemLock = 0x800 }
    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }
    public enum Format { Unknown = 0, A8R8G8B8 = 21, X8R8G8B8 = 22, D16 = 80, D24S8 = 75, Index16 = 101, Index32 = 102, B8G8R8A8_UNorm = 87 }
    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2, Scratch = 3 }
    [Flags] public enum Usage { None = 0, WriteOnly = 0x8, Dynamic = 0x200, AutoGenerateMipMap = 0x400 }
    public enum SamplerState { AddressU = 1, AddressV = 2, BorderColor = 4, MagFilter = 5, MinFilter = 6, MipFilter = 7, MaxAnisotropy = 10 }
    public enum MultisampleType { None = 0, TwoSamples = 2, FourSamples = 4 }
    public enum TransformState { View = 2, Projection = 3, World = 256 }
    [Flags] public enum ClearFlags { None = 0, Target = 1, ZBuffer = 2, Stencil = 4 }
    public enum TextureFilter { None = 0, Point = 1, Linear = 2, Anisotropic = 3 }
    [Flags] public enum MeshFlags { None = 0, SystemMemory = 0x110, Managed = 0x220 }
    [Flags] public enum CreateFlags { None = 0, FpuPreserve = 0x2, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    public enum TextureStage { ColorOperation = 1, ColorArg1 = 2, ColorArg2 = 3, AlphaOperation = 4, AlphaArg1 = 5, AlphaArg2 = 6 }
    public enum TextureArgument { Diffuse = 0, Current = 1, Texture = 2 }
    public enum TextureOperation { Disable = 1, SelectArg1 = 2, SelectArg2 = 3, Modulate = 4 }
    public enum TextureAddress { Wrap = 1, Mirror = 2, Clamp = 3, Border = 4 }
    public enum ShadeMode { Flat = 1, Gouraud = 2 }
    public enum LightType { Point = 1, Spot = 2, Directional = 3 }
    [Flags] public enum Filter { None = 1, Point = 2, Linear = 3, Default = -1 }
    public enum FillMode { Point = 1, Wireframe = 2, Solid = 3, Winding = 4 }
    public enum ColorSource { Material = 0, Color1 = 1, Color2 = 2 }
    public enum Blend { Zero = 1, One = 2, SourceAlpha = 5, InverseSourceAlpha = 6 }
    public enum BlendOperation { Add = 1, Subtract = 2 }
    public enum Cull { None = 1, Clockwise = 2, Counterclockwise = 3 }
    public enum ImageFileFormat { Bmp = 0, Jpg = 1, Tga = 2, Png = 3 }
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
    public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }
    [Flags] public enum PresentInterval { Default = 0, One = 1, Immediate = unchecked((int)0x80000000) }

    public struct DisplayMode { public int Width; public int Height; public int RefreshRate; public Format Format; }

    public struct SurfaceDescription { public Format Format; public int Width; public int Height; public Pool Pool; public Usage Usage; public MultisampleType MultiSampleType; public int MultiSampleQuality; }

    public struct ImageInformation { public int Width; public int Height; public int Depth; public int MipLevels; public Format Format; public ImageFileFormat ImageFileFormat; }

    public struct Material { public RawColor4 Diffuse; public RawColor4 Ambient; public RawColor4 Specular; public RawColor4 Emissive; public float Power; }

    public struct Light
    {
        public LightType Type; public RawColor4 Diffuse; public RawColor4 Specular; public RawColor4 Ambient;
        public RawVector3 Position; public RawVector3 Direction; public float Range; public float Falloff;
        public float Attenuation0; public float Attenuation1; public float Attenuation2; public float Theta; public float Phi;
    }

    public struct PresentParameters
    {
        public int BackBufferWidth; public int BackBufferHeight; public Format BackBufferFormat; public int BackBufferCount;
        public MultisampleType MultiSampleType; public int MultiSampleQuality; public SwapEffect SwapEffect; public IntPtr DeviceWindowHandle;
        public bool Windowed; public bool EnableAutoDepthStencil; public Format AutoDepthStencilFormat; public int FullScreenRefreshRateInHz;
        public PresentInterval PresentationInterval;

        public PresentParameters(int _backBufferWidth, int _backBufferHeight) : this()
        {
            BackBufferWidth = _backBufferWidth;
            BackBufferHeight = _backBufferHeight;
            Windowed = true;
            SwapEffect = SwapEffect.Discard;
        }
    }

    public class Capabilities { public int MaxAnisotropy; public int MaxTextureWidth; public int MaxTextureHeight; }

    /// <summary>Direct3D 9 object. Stand-in: it knows no adapter, so every check fails.</summary>
    public class Direct3D : DisposeBase
    {
        public int AdapterCount => 0;
        public DisplayMode GetAdapterDisplayMode(int _adapter) { throw NoDevice.Error(); }
        public bool CheckDeviceMultisampleType(int _adapter, DeviceType _deviceType, Format _surfaceFormat, bool _windowed, MultisampleType _multisampleType) { return false; }
        public bool CheckDeviceMultisampleType(int _adapter, DeviceType _deviceType, Format _surfaceFormat, bool _windowed, MultisampleType _multisampleType, out int _qualityLevels) { _qualityLevels = 0; return false; }
        public bool CheckDeviceMultisampleType(int _adapter, DeviceType _deviceType, Format _surfaceFormat, bool _windowed, MultisampleType _multisampleType, out int _qualityLevels, out int _result) { _qualityLevels = 0; _result = -1; return false; }
        public Capabilities GetDeviceCaps(int _adapter, DeviceType _deviceType) { throw NoDevice.Error(); }
        /// <summary>
        /// This releases nothing, since no native object is held; in SharpDX the Direct3D object is
        /// a COM object and disposing it releases that object.
        /// </summary>
        protected override void Dispose(bool _disposing) { }
    }

    /// <summary>Resource of a device. Stand-in: none can be made.</summary>
    public abstract class Resource : DisposeBase
    {
        protected override void Dispose(bool _disposing) { }
    }

    public abstract class BaseTexture : Resource { }

    /// <summary>Device. Stand-in: the constructor raises; no instance exists.</summary>
    public class Device : DisposeBase
    {
        public Device(Direct3D _direct3D, int _adapter, DeviceType _deviceType, IntPtr _controlHandle, CreateFlags _createFlags, params PresentParameters[] _presentParameters)
        {
            throw NoDevice.Error();
        }

        public VertexFormat VertexFormat { get { throw NoDevice.Error(); } set { throw NoDevice.Error(); } }
        public Material Material { get { throw NoDevice.Error(); } set { throw NoDevice.Error(); } }
        public RawViewport Viewport { get { throw NoDevice.Error(); } set { throw NoDevice.Error(); } }
        public IndexBuffer Indices { get { throw NoDevice.Error(); } set { throw NoDevice.Error(); } }
        public Capabilities Capabilities => throw NoDevice.Error();
        public void SetRenderState(RenderState _state, int _value) { throw NoDevice.Error(); }
        public void SetRenderState(RenderState _state, bool _value) { throw NoDevice.Error(); }
        public void SetRenderState(RenderState _state, float _value) { throw NoDevice.Error(); }
        public void SetRenderState<T>(RenderState _state, T _value) where T : struct, IConvertible { throw NoDevice.Error(); }
        public void SetTextureStageState(int _stage, TextureStage _type, int _value) { throw NoDevice.Error(); }
        public void SetTextureStageState(int _stage, TextureStage _type, TextureOperation _value) { throw NoDevice.Error(); }
        public void SetTextureStageState(int _stage, TextureStage _type, TextureArgument _value) { throw NoDevice.Error(); }
        public void SetSamplerState(int _sampler, SamplerState _type, int _value) { throw NoDevice.Error(); }
        public void SetSamplerState(int _sampler, SamplerState _type, TextureFilter _value) { throw NoDevice.Error(); }
        public void SetSamplerState(int _sampler, SamplerState _type, TextureAddress _value) { throw NoDevice.Error(); }
        public void SetTexture(int _sampler, BaseTexture _texture) { throw NoDevice.Error(); }
        public void SetStreamSource(int _stream, VertexBuffer _data, int _offset, int _stride) { throw NoDevice.Error(); }
        public void DrawPrimitives(PrimitiveType _type, int _startVertex, int _primitiveCount) { throw NoDevice.Error(); }
        public void DrawIndexedPrimitive(PrimitiveType _type, int _baseVertexIndex, int _minVertexIndex, int _numVertices, int _startIndex, int _primCount) { throw NoDevice.Error(); }
        public void Clear(ClearFlags _flags, RawColorBGRA _color, float _z, int _stencil) { throw NoDevice.Error(); }
        public void BeginScene() { throw NoDevice.Error(); }
        public void EndScene() { throw NoDevice.Error(); }
        public void Present() { throw NoDevice.Error(); }
        public void Reset(params PresentParameters[] _presentParameters) { throw NoDevice.Error(); }
        public Surface GetBackBuffer(int _swapChain, int _backBuffer) { throw NoDevice.Error(); }
        public Surface GetRenderTarget(int _index) { throw NoDevice.Error(); }
        public void SetRenderTarget(int _index, Surface _target) { throw NoDevice.Error(); }
        public void StretchRectangle(Surface _source, RawRectangle? _sourceRect, Surface _dest, RawRectangle? _destRect, TextureFilter _filter) { throw NoDevice.Error(); }
        public void StretchRectangle(Surface _source, Surface _dest, TextureFilter _filter) { throw NoDevice.Error(); }
        public RawMatrix GetTransform(TransformState _state) { throw NoDevice.Error(); }
        public void SetTransform(TransformState _state, ref RawMatrix _matrix) { throw NoDevice.Error(); }
        public void SetTransform(TransformState _state, RawMatrix _matrix) { throw NoDevice.Error(); }
        public Light GetLight(int _index) { throw NoDevice.Error(); }
        public void SetLight(int _index, ref Light _light) { throw NoDevice.Error(); }
        public void EnableLight(int _index, bool _enable) { throw NoDevice.Error(); }
        protected override void Dispose(bool _disposing) { }
    }

    public class Surface : Resource
    {
        private Surface() { }
        public SurfaceDescription Description => throw NoDevice.Error();
        public DataRectangle LockRectangle(LockFlags _flags) { throw NoDevice.Error(); }
        public DataRectangle LockRectangle(RawRectangle _rect, LockFlags _flags) { throw NoDevice.Error(); }
        public DataRectangle LockRectangle(RawRectangle _rect, LockFlags _flags, out DataStream _stream) { throw NoDevice.Error(); }
        public void UnlockRectangle() { throw NoDevice.Error(); }
        public static Surface CreateOffscreenPlain(Device _device, int _width, int _height, Format _format, Pool _pool) { throw NoDevice.Error(); }
        public static Surface CreateRenderTarget(Device _device, int _width, int _height, Format _format, MultisampleType _multisampleType, int _multisampleQuality, bool _lockable) { throw NoDevice.Error(); }
        public static void FromSurface(Surface _destination, Surface _source, Filter _filter, int _colorKey, RawRectangle _sourceRect, RawRectangle _destinationRect) { throw NoDevice.Error(); }
        public static void FromSurface(Surface _destination, Surface _source, Filter _filter, int _colorKey) { throw NoDevice.Error(); }
        public static void ToFile(Surface _surface, string _fileName, ImageFileFormat _format) { throw NoDevice.Error(); }
        public static DataStream ToStream(Surface _surface, ImageFileFormat _format) { throw NoDevice.Error(); }
    }

    public class Texture : BaseTexture
    {
        public Texture(Device _device, int _width, int _height, int _levelCount, Usage _usage, Format _format, Pool _pool) { throw NoDevice.Error(); }
        public DataRectangle LockRectangle(int _level, LockFlags _flags) { throw NoDevice.Error(); }
        public DataRectangle LockRectangle(int _level, RawRectangle _rect, LockFlags _flags, out DataStream _stream) { throw NoDevice.Error(); }
        public void UnlockRectangle(int _level) { throw NoDevice.Error(); }
        public Surface GetSurfaceLevel(int _level) { throw NoDevice.Error(); }
        public SurfaceDescription GetLevelDescription(int _level) { throw NoDevice.Error(); }
        public static Texture FromStream(Device _device, Stream _stream) { throw NoDevice.Error(); }
        public static Texture FromStream(Device _device, Stream _stream, int _sizeBytes, int _width, int _height, int _levelCount, Usage _usage, Format _format, Pool _pool, Filter _filter, Filter _mipFilter, int _colorKey) { throw NoDevice.Error(); }
    }

    public class VertexBuffer : Resource
    {
        public VertexBuffer(Device _device, int _sizeInBytes, Usage _usage, VertexFormat _format, Pool _pool) { throw NoDevice.Error(); }
        public DataStream Lock(int _offsetToLock, int _sizeToLock, LockFlags _flags) { throw NoDevice.Error(); }
        public void Unlock() { throw NoDevice.Error(); }
    }

    public class IndexBuffer : Resource
    {
        public IndexBuffer(Device _device, int _sizeInBytes, Usage _usage, Pool _pool, bool _sixteenBit) { throw NoDevice.Error(); }
        public DataStream Lock(int _offsetToLock, int _sizeToLock, LockFlags _flags) { throw NoDevice.Error(); }
        public void Unlock() { throw NoDevice.Error(); }
    }

    public class Mesh : Resource
    {
        private Mesh() { }
        public int FaceCount => throw NoDevice.Error();
        public int VertexCount => throw NoDevice.Error();
    }
#pragma warning restore 1591
}
