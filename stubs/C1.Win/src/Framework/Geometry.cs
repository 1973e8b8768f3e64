// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): geometry and alignment values.
using System;
using System.Drawing;

namespace C1.Framework
{
    /// <summary>Widths of the four sides of a box (padding, border, margin).</summary>
    [Serializable]
    public struct Thickness
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public static readonly Thickness Empty = new Thickness(0);

        public Thickness(int all) : this(all, all, all, all) { }
        public Thickness(int horizontal, int vertical) : this(horizontal, vertical, horizontal, vertical) { }
        public Thickness(int left, int top, int right, int bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public int Horizontal => Left + Right;
        public int Vertical => Top + Bottom;
        public int Width => Left + Right;
        public int Height => Top + Bottom;
        public bool IsEmpty => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;
        public Size Size => new Size(Horizontal, Vertical);

        /// <summary>Shrinks a rectangle by this thickness.</summary>
        public Rectangle Deflate(Rectangle r)
        {
            return new Rectangle(r.X + Left, r.Y + Top, Math.Max(0, r.Width - Horizontal), Math.Max(0, r.Height - Vertical));
        }

        /// <summary>Grows a rectangle by this thickness.</summary>
        public Rectangle Inflate(Rectangle r)
        {
            return new Rectangle(r.X - Left, r.Y - Top, r.Width + Horizontal, r.Height + Vertical);
        }

        /// <summary>The thickness grown by n on every side.</summary>
        public Thickness Inflate(int n) => new Thickness(Left + n, Top + n, Right + n, Bottom + n);
        public Size Inflate(Size s) => new Size(s.Width + Horizontal, s.Height + Vertical);
        public Size Deflate(Size s) => new Size(Math.Max(0, s.Width - Horizontal), Math.Max(0, s.Height - Vertical));

        /// <summary>Swaps left and right for right-to-left layout.</summary>
        public Thickness Mirror() => new Thickness(Right, Top, Left, Bottom);

        public static Thickness operator +(Thickness a, Thickness b) => new Thickness(a.Left + b.Left, a.Top + b.Top, a.Right + b.Right, a.Bottom + b.Bottom);
        public static Thickness operator -(Thickness a, Thickness b) => new Thickness(a.Left - b.Left, a.Top - b.Top, a.Right - b.Right, a.Bottom - b.Bottom);
        public static bool operator ==(Thickness a, Thickness b) => a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
        public static bool operator !=(Thickness a, Thickness b) => !(a == b);
        public static implicit operator Thickness(int all) => new Thickness(all);
        public static implicit operator System.Windows.Forms.Padding(Thickness t) => new System.Windows.Forms.Padding(t.Left, t.Top, t.Right, t.Bottom);
        public static implicit operator Thickness(System.Windows.Forms.Padding p) => new Thickness(p.Left, p.Top, p.Right, p.Bottom);
        public override bool Equals(object obj) => obj is Thickness && (Thickness)obj == this;
        public override int GetHashCode() => Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24);
        public override string ToString() => Left + "," + Top + "," + Right + "," + Bottom;
    }

    /// <summary>Radii of the four corners of a box, clockwise from the top left.</summary>
    [Serializable]
    public partial struct Corners
    {
        public int LeftTop;
        public int RightTop;
        public int RightBottom;
        public int LeftBottom;

        public static readonly Corners Empty = new Corners(0);

        /// <summary>The corners mirrored top to bottom.</summary>
        public Corners SwapTopBottom() => new Corners(LeftBottom, RightBottom, RightTop, LeftTop);

        public Corners(int all) : this(all, all, all, all) { }
        public Corners(int leftTop, int rightTop, int rightBottom, int leftBottom)
        {
            LeftTop = leftTop; RightTop = rightTop; RightBottom = rightBottom; LeftBottom = leftBottom;
        }

        public bool IsEmpty => LeftTop == 0 && RightTop == 0 && RightBottom == 0 && LeftBottom == 0;
        public Corners Mirror() => new Corners(RightTop, LeftTop, LeftBottom, RightBottom);

        public static explicit operator Corners(int all) => new Corners(all);
        public static bool operator ==(Corners a, Corners b) => a.LeftTop == b.LeftTop && a.RightTop == b.RightTop && a.RightBottom == b.RightBottom && a.LeftBottom == b.LeftBottom;
        public static bool operator !=(Corners a, Corners b) => !(a == b);
        public override bool Equals(object obj) => obj is Corners && (Corners)obj == this;
        public override int GetHashCode() => LeftTop ^ (RightTop << 8) ^ (RightBottom << 16) ^ (LeftBottom << 24);
    }

    /// <summary>Where content sits along one axis of the space given to it.</summary>
    public enum Alignment
    {
        /// <summary>Not set: taken from the parent style.</summary>
        Default = -1,
        Near = 0,
        Center = 1,
        Far = 2,
        /// <summary>Content fills the space.</summary>
        Stretch = 3,
        /// <summary>Children share the space evenly.</summary>
        Spread = 4,
        /// <summary>Centered, as Center (name used by the vertical axis).</summary>
        Middle = Center,
        LeftTop = Near,
        CenterTop = Center,
        Trailing = Far,
        /// <summary>Takes the size of the other axis.</summary>
        Match = 5,
    }

    /// <summary>Where an image sits in its box.</summary>
    public enum ImageAlignment
    {
        LeftTop, CenterTop, RightTop,
        LeftCenter, CenterCenter, RightCenter,
        LeftBottom, CenterBottom, RightBottom,
        Center = CenterCenter,
        MiddleCenter = CenterCenter,
    }

    /// <summary>How an image is sized to its box.</summary>
    public enum ImageScaling
    {
        /// <summary>Original size, clipped.</summary>
        None,
        Original = None,
        Clip = None,
        /// <summary>Made smaller to fit, never larger.</summary>
        Downsized,
        /// <summary>Fills the box.</summary>
        Stretch,
        StretchX,
        StretchY,
        /// <summary>Fits the box keeping the aspect ratio.</summary>
        Zoom,
        StretchAspect = Zoom,
        /// <summary>Repeated over the box.</summary>
        Tile,
    }

    /// <summary>When an image is drawn in one colour.</summary>
    public enum ShowAsMonochrome
    {
        Never,
        Always,
        SpecifiedColorOnly,
    }

    /// <summary>Geometry helpers used by the elements.</summary>
    public static class LayoutUtil
    {
        /// <summary>Places a box of the given size in an outer rectangle.</summary>
        public static Rectangle Align(Rectangle outer, Size size, Alignment h, Alignment v)
        {
            int w = size.Width, hh = size.Height;
            int x = Place(outer.X, outer.Width, ref w, h);
            int y = Place(outer.Y, outer.Height, ref hh, v);
            return new Rectangle(x, y, w, hh);
        }

        private static int Place(int start, int avail, ref int len, Alignment a)
        {
            switch (a)
            {
                case Alignment.Center: return start + (avail - len) / 2;
                case Alignment.Far: return start + avail - len;
                case Alignment.Stretch:
                case Alignment.Spread:
                case Alignment.Match: len = avail; return start;
                default: return start;
            }
        }

        /// <summary>Places an image of the given size in a box according to the alignment and scaling.</summary>
        public static Rectangle PlaceImage(Rectangle box, Size image, ImageAlignment align, ImageScaling scaling)
        {
            Size s = image;
            switch (scaling)
            {
                case ImageScaling.Stretch:
                case ImageScaling.Tile:
                    return box;
                case ImageScaling.StretchX: s.Width = box.Width; break;
                case ImageScaling.StretchY: s.Height = box.Height; break;
                case ImageScaling.Downsized:
                    if (s.Width <= box.Width && s.Height <= box.Height) break;
                    goto case ImageScaling.Zoom;
                case ImageScaling.Zoom:
                    if (s.Width > 0 && s.Height > 0)
                    {
                        double k = Math.Min(box.Width / (double)s.Width, box.Height / (double)s.Height);
                        s = new Size((int)(s.Width * k), (int)(s.Height * k));
                    }
                    break;
            }
            int col = (int)align % 3, row = (int)align / 3;
            int x = col == 0 ? box.X : col == 1 ? box.X + (box.Width - s.Width) / 2 : box.Right - s.Width;
            int y = row == 0 ? box.Y : row == 1 ? box.Y + (box.Height - s.Height) / 2 : box.Bottom - s.Height;
            return new Rectangle(x, y, s.Width, s.Height);
        }
    }
}
