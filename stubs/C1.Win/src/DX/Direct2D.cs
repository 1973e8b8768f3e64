// Stand-in for the Direct2D wrappers of C1.Util.DX (the vendor's renderer), which has no device on this machine.
// A Direct2D bitmap is a GDI+ 32 bpp bitmap here; mapping it locks its bits; a device context makes such bitmaps and clears
// its target bitmap, and no device context is ever made for a window (see Devices.cs).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using C1.Util.DX.DXGI;
using WIC = C1.Util.DX.WIC;

namespace C1.Util.DX.Direct2D
{
    [Flags]
    public enum BitmapOptions
    {
        None = 0,
        Target = 1,
        CannotDraw = 2,
        CpuRead = 4,
        GdiCompatible = 8,
    }

    [Flags]
    public enum MapOptions
    {
        None = 0,
        Read = 1,
        Write = 2,
        Discard = 4,
    }

    public struct PixelFormat
    {
        public PixelFormat(Format format, AlphaMode alphaMode)
        {
            Format = format;
            AlphaMode = alphaMode;
        }

        public Format Format { get; set; }

        public AlphaMode AlphaMode { get; set; }
    }

    public struct MappedRectangle
    {
        public int Pitch;
        public IntPtr Bits;
    }

    public class BitmapProperties1
    {
        public BitmapProperties1(PixelFormat pixelFormat, float dpiX, float dpiY, BitmapOptions options)
        {
            PixelFormat = pixelFormat;
            DpiX = dpiX;
            DpiY = dpiY;
            BitmapOptions = options;
        }

        public PixelFormat PixelFormat { get; set; }

        public float DpiX { get; set; }

        public float DpiY { get; set; }

        public BitmapOptions BitmapOptions { get; set; }
    }

    /// <summary>Draws into a GDI+ bitmap or window surface (the render target of this stand-in).</summary>
    public partial class DeviceContext : RenderTarget
    {
        private Bitmap1 target;
        private Graphics drawing;

        /// <summary>The GDI+ drawing open between BeginDraw and EndDraw, or null.</summary>
        internal Graphics Drawing
        {
            get { return drawing; }
        }

        /// <summary>Text is not drawn through this context, so the parameters are not kept.</summary>
        public void SetTextRenderingParams(DirectWrite.RenderingParams renderingParams)
        {
        }

        public void SetTarget(Bitmap1 bitmap)
        {
            target = bitmap;
        }

        public Bitmap1 CreateBitmap1FromDxgiSurface(Surface2 surface, BitmapProperties1 properties)
        {
            throw new NotSupportedException("No DXGI surface on this machine.");
        }

        public Bitmap CreateBitmapFromWicBitmap(WIC.BitmapSource source, BitmapProperties properties)
        {
            var gdi = WIC.GdiImaging.ToGdi(source, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            return new Bitmap(gdi, properties);
        }

        public SolidColorBrush CreateSolidColorBrush(ColorF color, object brushProperties)
        {
            return new SolidColorBrush(color);
        }

        public void BeginDraw()
        {
            if (target != null && target.Image != null)
            {
                drawing = Graphics.FromImage(target.Image);
            }
        }

        public void Clear(ColorF color)
        {
            if (drawing != null)
            {
                drawing.Clear(Color.FromArgb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255)));
            }
        }

        /// <summary>Ends the drawing begun by BeginDraw; true when it had a target to draw on.</summary>
        public bool EndDraw(bool throwOnError)
        {
            if (drawing == null)
            {
                return false;
            }
            drawing.Dispose();
            drawing = null;
            return true;
        }

        public Bitmap1 CreateBitmap1FromWicBitmap(WIC.BitmapSource source, BitmapProperties1 properties)
        {
            var bitmap = new Bitmap1(properties);
            using (var gdi = WIC.GdiImaging.ToGdi(source, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
            {
                bitmap.Image = gdi.Clone(new Rectangle(0, 0, gdi.Width, gdi.Height),
                                         System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            }
            return bitmap;
        }
    }

    /// <summary>A 32 bpp bitmap (B8G8R8A8 layout in memory, as GDI+ keeps it).</summary>
    public partial class Bitmap1 : ComObject
    {
        private BitmapData _mapped;

        internal Bitmap1(BitmapProperties1 properties)
        {
            Properties = properties;
        }

        internal BitmapProperties1 Properties { get; private set; }

        /// <summary>The GDI+ bitmap that holds the pixels.</summary>
        public System.Drawing.Bitmap Image { get; internal set; }

        public static Bitmap1 Create(DeviceContext context, Size2L size, BitmapProperties1 properties)
        {
            return new Bitmap1(properties)
            {
                Image = new System.Drawing.Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
            };
        }

        public BitmapOptions GetOptions()
        {
            return Properties.BitmapOptions;
        }

        public PixelFormat GetPixelFormat()
        {
            return Properties.PixelFormat;
        }

        public Size2L GetPixelSize()
        {
            return new Size2L(Image.Width, Image.Height);
        }

        public void GetDpi(out float dpiX, out float dpiY)
        {
            dpiX = Properties.DpiX;
            dpiY = Properties.DpiY;
        }

        public void Map(MapOptions options, ref MappedRectangle mapped)
        {
            _mapped = Image.LockBits(new Rectangle(0, 0, Image.Width, Image.Height),
                                     (options & MapOptions.Write) != 0 ? ImageLockMode.ReadWrite : ImageLockMode.ReadOnly,
                                     System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            mapped.Bits = _mapped.Scan0;
            mapped.Pitch = _mapped.Stride;
        }

        public void Unmap()
        {
            Image.UnlockBits(_mapped);
            _mapped = null;
        }

        public void CopyFromBitmap(Bitmap1 source, RectL sourceRect)
        {
            using (var g = Graphics.FromImage(Image))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.DrawImage(source.Image, new Rectangle(0, 0, sourceRect.Width, sourceRect.Height),
                            new Rectangle(sourceRect.Left, sourceRect.Top, sourceRect.Width, sourceRect.Height),
                            GraphicsUnit.Pixel);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }
    }
}

namespace C1.Util.DX.Direct2D
{
    public class BitmapProperties
    {
        public BitmapProperties(PixelFormat pixelFormat, float dpiX, float dpiY)
        {
            PixelFormat = pixelFormat;
            DpiX = dpiX;
            DpiY = dpiY;
        }

        public PixelFormat PixelFormat { get; set; }

        public float DpiX { get; set; }

        public float DpiY { get; set; }
    }

    /// <summary>A drawable bitmap: a GDI+ 32 bpp premultiplied bitmap here.</summary>
    public partial class Bitmap : ComObject
    {
        internal Bitmap(System.Drawing.Bitmap image, BitmapProperties properties)
        {
            Image = image;
            Properties = properties;
        }

        public System.Drawing.Bitmap Image { get; private set; }

        public BitmapProperties Properties { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }
    }

    /// <summary>What a shape is painted with; only the solid colour brush below is made here.</summary>
    public abstract class Brush : ComObject
    {
    }

    /// <summary>The brush's opacity and transform; the stand-in keeps neither (brushes are solid and opaque).</summary>
    public struct BrushProperties
    {
    }

    /// <summary>A surface that draws shapes; the device context is the only one made here.</summary>
    public abstract class RenderTarget : ComObject
    {
        public abstract void FillRectangle(RectF rect, Brush brush);

        public abstract void DrawLine(Point2F point0, Point2F point1, Brush brush, float strokeWidth = 1f, object strokeStyle = null);
    }

    public partial class SolidColorBrush : Brush
    {
        internal SolidColorBrush(ColorF color)
        {
            Color = color;
        }

        internal ColorF Color { get; private set; }

        public void SetColor(ColorF color)
        {
            Color = color;
        }
    }
}
