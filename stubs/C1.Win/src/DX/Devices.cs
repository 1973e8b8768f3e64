// Stand-in for the device pieces of C1.Util.DX (the vendor's DirectX wrappers): Direct3D 11, DXGI, the Direct2D factory
// and device, DirectWrite's factory and rendering parameters. There is no Direct3D or Direct2D on this machine: a Direct2D
// factory reports itself unsupported (so DxControl keeps its GDI+ painting), and creating a Direct3D device fails with
// DXGI_ERROR_UNSUPPORTED, as on a machine without a display driver.
using System;

namespace C1.Util.DX
{
    /// <summary>A COM call result; a negative code is a failure.</summary>
    public struct HResult
    {
        public static readonly HResult Ok = new HResult(0);

        /// <summary>DXGI_ERROR_UNSUPPORTED: the device or feature is not available.</summary>
        public static readonly HResult Unsupported = new HResult(unchecked((int)0x887A0004));

        public HResult(int code)
        {
            Code = code;
        }

        public int Code { get; private set; }

        public void CheckError()
        {
            if (Code < 0)
            {
                throw new NotSupportedException(string.Format("DirectX call failed (0x{0:X8}): no DirectX device on this machine.", Code));
            }
        }
    }

    public static partial class DXUtil
    {
        /// <summary>The interface id of a wrapper type (its GUID attribute, or the type's own id).</summary>
        public static Guid GetGuidFromType(Type type)
        {
            // No type here carries a GuidAttribute, so this gives an id that .NET generates for
            // the type, not a Direct3D or DXGI interface id.
            return type.GUID;
        }
    }

    /// <summary>A colour as four floats from 0 to 1.</summary>
    public struct ColorF
    {
        public static readonly ColorF Black = new ColorF(0f, 0f, 0f, 1f);
        public static readonly ColorF White = new ColorF(1f, 1f, 1f, 1f);
        public static readonly ColorF Red = new ColorF(1f, 0f, 0f, 1f);
        public static readonly ColorF LightBlue = new ColorF(173 / 255f, 216 / 255f, 230 / 255f, 1f);
        public static readonly ColorF SkyBlue = new ColorF(135 / 255f, 206 / 255f, 235 / 255f, 1f);

        public float R, G, B, A;

        public ColorF(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public ColorF(System.Drawing.Color color)
            : this(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f)
        {
        }

        public static ColorF FromArgb(int r, int g, int b)
        {
            return new ColorF(System.Drawing.Color.FromArgb(r, g, b));
        }

        public bool IsTransparent
        {
            get { return A == 0f; }
        }

        public static bool operator ==(ColorF a, ColorF b)
        {
            return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;
        }

        public static bool operator !=(ColorF a, ColorF b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is ColorF && this == (ColorF)obj;
        }

        public override int GetHashCode()
        {
            return R.GetHashCode() ^ G.GetHashCode() * 3 ^ B.GetHashCode() * 7 ^ A.GetHashCode() * 11;
        }
    }
}

namespace C1.Util.DX.Direct3D11
{
    public enum DriverType
    {
        Unknown = 0,
        Hardware = 1,
        Reference = 2,
        Null = 3,
        Software = 4,
        Warp = 5,
    }

    [Flags]
    public enum DeviceCreationFlags
    {
        None = 0,
        SingleThreaded = 1,
        Debug = 2,
        BgraSupport = 0x20,
    }

    public enum FeatureLevel
    {
        Level_9_1 = 0x9100,
        Level_10_0 = 0xa000,
        Level_11_0 = 0xb000,
    }

    public class Device : ComObject
    {
        public Device(IntPtr pointer)
        {
        }

        public T QueryInterface<T>() where T : class
        {
            throw new NotSupportedException("No Direct3D device on this machine.");
        }
    }

    public class DeviceContext : ComObject
    {
    }

    public static class D3D11
    {
        /// <summary>Fails for every driver type: this machine has no Direct3D.</summary>
        public static HResult CreateDevice(DXGI.Adapter adapter, DriverType driverType, IntPtr software, DeviceCreationFlags flags,
                                           FeatureLevel[] featureLevels, int featureLevelCount, int sdkVersion, Device device,
                                           ref FeatureLevel featureLevel, ref DeviceContext immediateContext)
        {
            // This fails even for DriverType.Warp, whereas Direct3D's software WARP driver gives a
            // device with no display driver. The device and immediateContext arguments are left as
            // passed.
            return HResult.Unsupported;
        }
    }
}

namespace C1.Util.DX.DXGI
{
    public enum Usage
    {
        RenderTargetOutput = 0x20,
    }

    public enum SwapEffect
    {
        Discard = 0,
        Sequential = 1,
    }

    [Flags]
    public enum SwapChainFlags
    {
        None = 0,
        GdiCompatible = 4,
    }

    [Flags]
    public enum PresentFlags
    {
        None = 0,
    }

    public struct SampleDescription
    {
        public int Count;
        public int Quality;
    }

    public struct SwapChainDescription1
    {
        public int Width;
        public int Height;
        public Format Format;
        public SampleDescription SampleDesc;
        public Usage BufferUsage;
        public int BufferCount;
        public SwapEffect SwapEffect;
        public AlphaMode AlphaMode;
        public SwapChainFlags Flags;
    }

    /// <summary>The DXGI side of a Direct3D device; none is ever made here (see D3D11.CreateDevice).</summary>
    public class Device1 : ComObject
    {
        public Adapter GetAdapter()
        {
            throw new NotSupportedException("No DXGI device on this machine.");
        }

        public void SetMaximumFrameLatency(int latency)
        {
        }
    }

    public class Adapter : ComObject
    {
        public T GetParent<T>() where T : class
        {
            throw new NotSupportedException("No DXGI adapter on this machine.");
        }

        public Output GetOutput(int index)
        {
            throw new NotSupportedException("No DXGI adapter on this machine.");
        }
    }

    public class Output : ComObject
    {
        /// <summary>
        /// This returns at once, whereas DXGI blocks until the next vertical blank.
        /// </summary>
        public void WaitForVBlank()
        {
        }
    }

    public class Factory2 : ComObject
    {
        public SwapChain1 CreateSwapChain1ForHwnd(Direct3D11.Device device, IntPtr hwnd, ref SwapChainDescription1 description,
                                                  object fullscreenDescription, Output restrictToOutput)
        {
            throw new NotSupportedException("No DXGI swap chain on this machine.");
        }
    }

    public class SwapChain1 : ComObject
    {
        public IntPtr GetBuffer(int index, Guid interfaceId)
        {
            throw new NotSupportedException("No DXGI swap chain on this machine.");
        }

        public void ResizeBuffers(int count, int width, int height, Format format, SwapChainFlags flags)
        {
        }

        public bool Present1(int syncInterval, PresentFlags flags, object parameters)
        {
            return false;
        }
    }

    public class Surface2 : ComObject
    {
        public Surface2(IntPtr pointer)
        {
        }
    }
}

namespace C1.Util.DX.Direct2D
{
    public enum FactoryType
    {
        SingleThreaded = 0,
        MultiThreaded = 1,
    }

    public enum DeviceContextOptions
    {
        None = 0,
        EnableMultithreadedOptimizations = 1,
    }

    /// <summary>The Direct2D factory; on this machine it is never supported.</summary>
    public class Factory1 : ComObject
    {
        public static Factory1 Create(FactoryType type)
        {
            return new Factory1();
        }

        /// <summary>False: there is no Direct2D here, and the controls paint with GDI+.</summary>
        public bool IsSupported
        {
            get { return false; }
        }

        public void GetDesktopDpi(out float dpiX, out float dpiY)
        {
            // This is always 96, whatever the display scaling, whereas Direct2D reports the
            // desktop's actual DPI.
            dpiX = 96f;
            dpiY = 96f;
        }

        public Device CreateDevice(DXGI.Device1 device)
        {
            throw new NotSupportedException("No Direct2D on this machine.");
        }
    }

    public class Device : ComObject
    {
        public DeviceContext CreateDeviceContext(DeviceContextOptions options)
        {
            throw new NotSupportedException("No Direct2D on this machine.");
        }
    }
}

namespace C1.Util.DX.DirectWrite
{
    public enum FactoryType
    {
        Shared = 0,
        Isolated = 1,
    }

    public enum PixelGeometry
    {
        Flat = 0,
        Rgb = 1,
        Bgr = 2,
    }

    public enum RenderingMode
    {
        Default = 0,
        Aliased = 1,
        GdiClassic = 2,
        GdiNatural = 3,
        Natural = 4,
        NaturalSymmetric = 5,
        Outline = 6,
    }

    public class Factory1 : Factory
    {
        public static Factory1 Create(FactoryType type)
        {
            return new Factory1();
        }
    }

    /// <summary>Text rendering settings; the defaults are those of a plain 96 dpi screen.</summary>
    public class RenderingParams : ComObject
    {
        private float gamma = 1.8f;
        private float enhancedContrast = 0.5f;
        private float clearTypeLevel = 1f;
        private PixelGeometry pixelGeometry = PixelGeometry.Rgb;

        public static RenderingParams Create(Factory1 factory)
        {
            // These are fixed defaults, whereas DirectWrite takes them from the primary monitor's
            // settings.
            return new RenderingParams();
        }

        public static RenderingParams Create(Factory1 factory, float gamma, float enhancedContrast, float clearTypeLevel,
                                             PixelGeometry pixelGeometry, RenderingMode renderingMode)
        {
            // The renderingMode argument is dropped, and nothing can read it back.
            return new RenderingParams
            {
                gamma = gamma,
                enhancedContrast = enhancedContrast,
                clearTypeLevel = clearTypeLevel,
                pixelGeometry = pixelGeometry,
            };
        }

        public float GetGamma() { return gamma; }

        public float GetEnhancedContrast() { return enhancedContrast; }

        public float GetClearTypeLevel() { return clearTypeLevel; }

        public PixelGeometry GetPixelGeometry() { return pixelGeometry; }
    }
}
