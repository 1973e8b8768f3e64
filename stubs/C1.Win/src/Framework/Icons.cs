// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): icons drawn from bitmaps or from vector paths.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Framework
{
    /// <summary>How a bitmap icon fills its size.</summary>
    public enum Stretch { None, Fill, Uniform, ToButton }

    /// <summary>An icon of a given size that draws itself into a rectangle.</summary>
    public abstract class C1Icon : ICloneable
    {
        public string Key { get; set; } = string.Empty;
        public Size Size { get; set; } = new Size(16, 16);
        /// <summary>The colour of a path icon, or the single colour of a monochrome bitmap.</summary>
        public Color Color { get; set; } = Color.Empty;
        public Thickness Padding { get; set; }
        public bool AllowSmoothing { get; set; } = true;
        public ShowAsMonochrome ShowAsMonochrome { get; set; }

        /// <summary>Draws the icon in <paramref name="bounds"/> (inside the padding).</summary>
        public abstract void Render(Graphics g, Rectangle bounds, Color foreColor);

        /// <summary>The icon drawn into a new bitmap of its size.</summary>
        public Image GetImage(Color foreColor)
        {
            Bitmap b = new Bitmap(Math.Max(1, Size.Width), Math.Max(1, Size.Height));
            using (Graphics g = Graphics.FromImage(b)) Render(g, new Rectangle(Point.Empty, Size), foreColor);
            return b;
        }

        public virtual object Clone() => MemberwiseClone();
    }

    /// <summary>An icon from a bitmap (its Source, or an image of an image list).</summary>
    public class C1BitmapIcon : C1Icon
    {
        public Image Source { get; set; }
        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public Stretch Stretch { get; set; } = Stretch.Uniform;

        private Image Picture => Source ?? (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count ? ImageList.Images[ImageIndex] : null);

        public override void Render(Graphics g, Rectangle bounds, Color foreColor)
        {
            Image img = Picture;
            if (img == null) return;
            Rectangle box = Padding.Deflate(bounds);
            Rectangle r = Stretch == Stretch.Fill || Stretch == Stretch.ToButton ? box
                : LayoutUtil.PlaceImage(box, img.Size, ImageAlignment.Center, Stretch == Stretch.None ? ImageScaling.None : ImageScaling.Zoom);
            g.InterpolationMode = AllowSmoothing ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
            Color mono = Color.IsEmpty ? foreColor : Color;
            if (ShowAsMonochrome == ShowAsMonochrome.Always && !mono.IsEmpty)
            {
                // every pixel takes the colour, keeping its alpha
                using (var attrs = new System.Drawing.Imaging.ImageAttributes())
                {
                    attrs.SetColorMatrix(new System.Drawing.Imaging.ColorMatrix(new[]
                    {
                        new float[] { 0, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 0, 0 },
                        new float[] { 0, 0, 0, 1, 0 }, new float[] { mono.R / 255f, mono.G / 255f, mono.B / 255f, 0, 1 },
                    }));
                    g.DrawImage(img, r, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attrs);
                }
            }
            else g.DrawImage(img, r);
        }
    }

    /// <summary>An icon from vector path data (SVG path syntax: M, L, H, V, Z, absolute or relative) in its view box.</summary>
    public class C1PathIcon : C1Icon
    {
        private static readonly Regex Tokens = new Regex(@"[MmLlHhVvZz]|-?\d*\.?\d+(?:[eE][-+]?\d+)?", RegexOptions.Compiled);

        public C1PathIcon() { }
        public C1PathIcon(string key) { Key = key; }

        public string Data { get; set; } = string.Empty;
        /// <summary>The part of the path coordinates shown; empty means the size of the icon.</summary>
        public Rectangle ViewBox { get; set; }

        /// <summary>The path in view box coordinates.</summary>
        public GraphicsPath CreatePath()
        {
            GraphicsPath p = new GraphicsPath();
            char cmd = 'M';
            PointF cur = PointF.Empty, start = PointF.Empty;
            var nums = new System.Collections.Generic.List<float>();
            foreach (Match m in Tokens.Matches(Data ?? string.Empty))
            {
                if (char.IsLetter(m.Value[0]))
                {
                    cmd = m.Value[0];
                    if (cmd == 'Z' || cmd == 'z') { p.CloseFigure(); cur = start; }
                    continue;
                }
                nums.Add(float.Parse(m.Value, CultureInfo.InvariantCulture));
                bool rel = char.IsLower(cmd);
                char c = char.ToUpperInvariant(cmd);
                if ((c == 'M' || c == 'L') && nums.Count == 2)
                {
                    PointF pt = new PointF(nums[0] + (rel ? cur.X : 0), nums[1] + (rel ? cur.Y : 0));
                    if (c == 'M') { p.StartFigure(); start = pt; cmd = rel ? 'l' : 'L'; }
                    else p.AddLine(cur, pt);
                    cur = pt; nums.Clear();
                }
                else if (c == 'H' || c == 'V')
                {
                    PointF pt = c == 'H' ? new PointF(nums[0] + (rel ? cur.X : 0), cur.Y) : new PointF(cur.X, nums[0] + (rel ? cur.Y : 0));
                    p.AddLine(cur, pt);
                    cur = pt; nums.Clear();
                }
            }
            return p;
        }

        public override void Render(Graphics g, Rectangle bounds, Color foreColor)
        {
            Rectangle box = Padding.Deflate(bounds);
            Rectangle vb = ViewBox.IsEmpty ? new Rectangle(Point.Empty, Size) : ViewBox;
            using (GraphicsPath p = CreatePath())
            using (Brush b = new SolidBrush(Color.IsEmpty ? foreColor : Color))
            using (Matrix m = new Matrix())
            {
                m.Translate(box.X, box.Y);
                m.Scale(box.Width / (float)Math.Max(1, vb.Width), box.Height / (float)Math.Max(1, vb.Height));
                m.Translate(-vb.X, -vb.Y);
                p.Transform(m);
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = AllowSmoothing ? SmoothingMode.AntiAlias : SmoothingMode.None;
                g.FillPath(b, p);
                g.SmoothingMode = old;
            }
        }
    }

    /// <summary>Path data of the window button glyphs, drawn in a 10 by 10 box.</summary>
    public static class C1IconTemplate
    {
        public const string CloseButton = "M1,0 L5,4 L9,0 L10,1 L6,5 L10,9 L9,10 L5,6 L1,10 L0,9 L4,5 L0,1 Z";
        public const string MinimizeButton = "M0,8 H10 V9 H0 Z";
        public const string MaximizeButton = "M0,0 H10 V10 H0 Z M1,2 V9 H9 V2 Z";
        public const string RestoreButton = "M2,0 H10 V8 H8 V7 H9 V1 H3 V2 H2 Z M0,2 H8 V10 H0 Z M1,4 V9 H7 V4 Z";
        /// <summary>A question mark in a 26 by 26 box.</summary>
        public const string HelpButton = "M8,8 H11 V6 H15 V11 H12 V17 H15 V14 H18 V5 L16,3 H10 L8,5 Z M12,20 H15 V23 H12 Z";
    }

    /// <summary>The icons of one picture in several sizes.</summary>
    public class IconSet : ObservableCollection<C1Icon>
    {
        /// <summary>The icon of the given size, else the smallest larger one, else the largest one (null when empty).</summary>
        public C1Icon GetNextAvailableIcon(Size size)
        {
            C1Icon best = null, largest = null;
            foreach (C1Icon i in this)
            {
                if (largest == null || i.Size.Width > largest.Size.Width) largest = i;
                if (i.Size.Width >= size.Width && i.Size.Height >= size.Height && (best == null || i.Size.Width < best.Size.Width)) best = i;
            }
            return best ?? largest;
        }

        public C1Icon GetNextAvailableIcon(int size) => GetNextAvailableIcon(new Size(size, size));
    }
}
