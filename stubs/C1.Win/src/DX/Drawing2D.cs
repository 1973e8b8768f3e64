// Stand-in for the drawing calls of C1.Util.DX's Direct2D wrappers (the vendor's renderer): transforms, rectangle
// and bitmap drawing, and custom effects. They draw with GDI+ on the target bitmap of the device context (see
// Direct2D.cs); no device context is ever made for a window on this machine.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace C1.Util.DX
{
    public static partial class DXUtil
    {
        public static int SizeOf<T>() where T : struct
        {
            return Marshal.SizeOf(typeof(T));
        }
    }

    /// <summary>A 2D affine transform: x' = x * M11 + y * M21 + M31, y' = x * M12 + y * M22 + M32.</summary>
    public struct Matrix3x2
    {
        public static readonly Matrix3x2 Identity = new Matrix3x2 { M11 = 1f, M22 = 1f };

        public float M11, M12, M21, M22, M31, M32;

        public static Matrix3x2 Scale(float scale)
        {
            return new Matrix3x2 { M11 = scale, M22 = scale };
        }

        /// <summary>A turn by the angle in degrees about the origin (clockwise on a screen, where y runs down).</summary>
        public static Matrix3x2 Rotation(float angle)
        {
            double radians = angle * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            return new Matrix3x2 { M11 = cos, M12 = sin, M21 = -sin, M22 = cos };
        }

        public static Matrix3x2 Translation(float x, float y)
        {
            return new Matrix3x2 { M11 = 1f, M22 = 1f, M31 = x, M32 = y };
        }

        /// <summary>The transform that applies a first, then b.</summary>
        public static Matrix3x2 Multiply(ref Matrix3x2 a, ref Matrix3x2 b)
        {
            return new Matrix3x2
            {
                M11 = a.M11 * b.M11 + a.M12 * b.M21,
                M12 = a.M11 * b.M12 + a.M12 * b.M22,
                M21 = a.M21 * b.M11 + a.M22 * b.M21,
                M22 = a.M21 * b.M12 + a.M22 * b.M22,
                M31 = a.M31 * b.M11 + a.M32 * b.M21 + b.M31,
                M32 = a.M31 * b.M12 + a.M32 * b.M22 + b.M32,
            };
        }

        internal Matrix ToGdi()
        {
            return new Matrix(M11, M12, M21, M22, M31, M32);
        }
    }

    public struct Size2F
    {
        public Size2F(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }

        public float Height { get; set; }

        public void Scale(float factor)
        {
            Width *= factor;
            Height *= factor;
        }
    }

    public struct Point2F
    {
        public static readonly Point2F Empty = new Point2F();

        public Point2F(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float DistanceSquared(Point2F other)
        {
            float dx = other.X - X;
            float dy = other.Y - Y;
            return dx * dx + dy * dy;
        }
    }
}

namespace C1.Util.DX.Direct2D
{
    public enum InterpolationMode
    {
        NearestNeighbor = 0,
        Linear = 1,
    }

    public enum CompositeMode
    {
        SourceOver = 0,
        SourceCopy = 5,
    }

    public partial class DeviceContext
    {
        private Matrix3x2 transform = Matrix3x2.Identity;

        public static DeviceContext Create(Device device, DeviceContextOptions options)
        {
            return device.CreateDeviceContext(options);
        }

        public Matrix3x2 Transform
        {
            get { return transform; }
            set
            {
                transform = value;
                if (Drawing != null)
                {
                    Drawing.Transform = value.ToGdi();
                }
            }
        }

        /// <summary>Clears the target to the color, or to transparent when none is given.</summary>
        public void Clear(ColorF? color)
        {
            Clear(color ?? new ColorF(0f, 0f, 0f, 0f));
        }

        public override void FillRectangle(RectF rect, Brush brush)
        {
            if (Drawing != null)
            {
                using (var fill = new SolidBrush(ToGdi(((SolidColorBrush)brush).Color)))
                {
                    Drawing.FillRectangle(fill, rect.Left, rect.Top, rect.Width, rect.Height);
                }
            }
        }

        public void DrawImage(Bitmap image, Point2F offset, InterpolationMode interpolation, CompositeMode composite)
        {
            if (Drawing != null && image != null && image.Image != null)
            {
                Drawing.InterpolationMode = interpolation == InterpolationMode.NearestNeighbor
                    ? System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor : System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                Drawing.CompositingMode = composite == CompositeMode.SourceCopy ? CompositingMode.SourceCopy : CompositingMode.SourceOver;
                Drawing.DrawImage(image.Image, offset.X, offset.Y, image.Image.Width, image.Image.Height);
                Drawing.CompositingMode = CompositingMode.SourceOver;
            }
        }

        /// <summary>Draws the whole bitmap into the destination.</summary>
        public void DrawBitmap(Bitmap1 bitmap, RectF destination, float opacity, WIC.BitmapInterpolationMode interpolation)
        {
            if (bitmap != null && bitmap.Image != null)
                DrawBitmap(bitmap, destination, opacity, interpolation, new RectF(bitmap.Image.Width, bitmap.Image.Height));
        }

        /// <summary>
        /// The opacity is ignored and every mode but NearestNeighbor draws bilinear in this stub;
        /// Direct2D multiplies the bitmap's alpha by the opacity.
        /// </summary>
        public void DrawBitmap(Bitmap1 bitmap, RectF destination, float opacity, WIC.BitmapInterpolationMode interpolation, RectF source)
        {
            if (Drawing != null && bitmap != null && bitmap.Image != null)
            {
                Drawing.InterpolationMode = interpolation == WIC.BitmapInterpolationMode.NearestNeighbor
                    ? System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor : System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                Drawing.DrawImage(bitmap.Image, new RectangleF(destination.Left, destination.Top, destination.Width, destination.Height),
                                  new RectangleF(source.Left, source.Top, source.Width, source.Height), GraphicsUnit.Pixel);
            }
        }

        internal static Color ToGdi(ColorF color)
        {
            return Color.FromArgb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255));
        }
    }

    public partial class Bitmap1
    {
        /// <summary>Makes a bitmap of the size; the pixel data, when given, is rows of 32-bit pixels of the pitch.</summary>
        public static Bitmap1 Create(DeviceContext context, Size2L size, byte[] data, int pitch, BitmapProperties1 properties)
        {
            Bitmap1 bitmap = Create(context, size, properties);
            // In this stub the data is always copied as 32-bit premultiplied pixels, whatever
            // format the properties name; Direct2D reads it in the properties' pixel format.
            if (data != null)
            {
                var bits = bitmap.Image.LockBits(new Rectangle(0, 0, size.Width, size.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly,
                                                 System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                for (int y = 0; y < size.Height; y++)
                {
                    Marshal.Copy(data, y * pitch, bits.Scan0 + y * bits.Stride, size.Width * 4);
                }
                bitmap.Image.UnlockBits(bits);
            }
            return bitmap;
        }
    }

    public partial class Bitmap
    {
        public Size2L GetPixelSize()
        {
            return new Size2L(Image.Width, Image.Height);
        }

        public void GetDpi(out float dpiX, out float dpiY)
        {
            dpiX = Properties.DpiX;
            dpiY = Properties.DpiY;
        }

        /// <summary>Wraps a GDI+ bitmap (made by an effect) as a drawable bitmap.</summary>
        public static Bitmap FromGdi(System.Drawing.Bitmap image, float dpiX, float dpiY)
        {
            return new Bitmap(image, new BitmapProperties(new PixelFormat(), dpiX, dpiY));
        }
    }

    /// <summary>
    /// A custom effect: its CustomEffect object (made by RegisterAndCreateCustom) reads the inputs and values set
    /// here when it is applied.
    /// </summary>
    public class Effect : ComObject
    {
        private readonly Bitmap[] inputs = new Bitmap[4];
        private readonly System.Collections.Generic.Dictionary<int, object> values = new System.Collections.Generic.Dictionary<int, object>();

        public object CustomEffect { get; private set; }

        /// <summary>
        /// The factory and context are ignored and nothing is registered in this stub; Direct2D
        /// registers the effect class with the factory before creating it.
        /// </summary>
        public static Effect RegisterAndCreateCustom<T>(Factory1 factory, DeviceContext context) where T : new()
        {
            return new Effect { CustomEffect = new T() };
        }

        public void SetInput(int index, Bitmap input, bool invalidate)
        {
            inputs[index] = input;
        }

        public Bitmap GetInput(int index)
        {
            return inputs[index];
        }

        public void SetValue(int index, bool value)
        {
            values[index] = value;
        }
    }
}
