/*
 * Shared static helpers for the input controls: DPI scaling, culture-independent color and font
 * text, popup corner regions, three- and nine-slice image drawing, accelerator-key detection and
 * assignment, loading embedded images, and argument exceptions for property ranges. The static
 * constructor runs once before first use. It measures the screen DPI into the factor used by the
 * one-argument Scale and the helpers built on it, caches the Color and Font converters, and cuts
 * four corner masks out of an embedded strip into regions that CreatePopupRegion later subtracts
 * from a rectangle. Resource lookups share a name prefix learned on the first successful search of
 * this assembly. GetFormAccelerators walks a control tree to collect the keys already taken, and
 * AddAccelerator can then choose a free one.
 */
using C1.Framework;
using C1.Win.BrataRel.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using System.Text;
using Win32 = C1.Util.Win.Win32;

namespace C1.Win.BrataRel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class InputUtil
    {
        #region ** fields
        /// <summary>
        /// Ratio of the average screen DPI to the 96 DPI baseline, set once in the static
        /// constructor; for example 120 x 120 DPI gives 1.25.
        /// </summary>
        private static float _dpiK;
        internal static Object InputLock = new object();
        internal static Size NotSetSize = new Size(-1, -1);
        internal static ElementList EmptyElementList = new ElementList(null);
        private static Version _version;
        /// <summary>
        /// Cached converters behind FormatColor/ParseColor and FormatFont/ParseFont.
        /// </summary>
        private static TypeConverter _tc;
        private static TypeConverter _tf;
        /// <summary>
        /// Corner shapes built once and shared by every CreatePopupRegion call; at rest each sits
        /// at the origin, and CreatePopupRegion moves it and then moves it back.
        /// </summary>
        private static Region _rgPopupTopLeft, _rgPopupTopRight;
        private static Region _rgPopupBottomLeft, _rgPopupBottomRight;
        private const int _popupMaskWidth = 2;
        private const int _popupMaskHeight = 2;
        #endregion

        #region ** initialization
        static InputUtil()
        {
            // An information context for the display is enough to query device capabilities
            // without creating a drawing surface.
            IntPtr hdc = Win32.CreateIC("DISPLAY", IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            var dpiX = Win32.GetDeviceCaps(hdc, 0x58); // LOGPIXELSX
            var dpiY = Win32.GetDeviceCaps(hdc, 0x5a); // LOGPIXELSY
            if (hdc != IntPtr.Zero)
                Win32.DeleteDC(hdc);
            // Averages both axes against 96: 96/96 gives 1.0, and 144/144 gives 1.5.
            _dpiK = (dpiX + dpiY) / (96f * 2f);

			// get version from assembly
			_version = Assembly.GetExecutingAssembly().GetName().Version;

            _tc = TypeDescriptor.GetConverter(typeof(Color));
            _tf = TypeDescriptor.GetConverter(typeof(Font));

            // The strip holds four equal-width cells, indexed 0 to 3, which map to top-left,
            // top-right, bottom-left and bottom-right below.
            Image batchImage = GetImageFromResource("PopupCornerMask.png");

            Bitmap bitmap;

            bitmap = (Bitmap)ExtractImageH(batchImage, 0, 4);
            _rgPopupTopLeft = CreateRegionFromMask(bitmap);
            // Each cell bitmap can be disposed at once because the region is built from plain
            // rectangles and keeps no link to the pixels.
            bitmap.Dispose();

            bitmap = (Bitmap)ExtractImageH(batchImage, 1, 4);
            _rgPopupTopRight = CreateRegionFromMask(bitmap);
            bitmap.Dispose();

            bitmap = (Bitmap)ExtractImageH(batchImage, 2, 4);
            _rgPopupBottomLeft = CreateRegionFromMask(bitmap);
            bitmap.Dispose();

            bitmap = (Bitmap)ExtractImageH(batchImage, 3, 4);
            _rgPopupBottomRight = CreateRegionFromMask(bitmap);
            bitmap.Dispose();

            batchImage.Dispose();
        }

        /// <summary>
        /// Turns every pixel whose 32-bit ARGB value is exactly 0 into region area, merging
        /// horizontal runs into 1-pixel-high rectangles; a row 0,0,X,0 yields (0,y,2,1) and
        /// (3,y,1,1).
        /// </summary>
        static private Region CreateRegionFromMask(Bitmap bitmap)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height),
                ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            IntPtr pBits = data.Scan0;
            // Stride is in bytes, so dividing by 4 gives the number of ints per scan line, which
            // is used to step to the next row.
            int yStep = data.Stride / 4;
            int Length = width * height;
            int[] bits = new int[Length];
            // The pixels are copied out before UnlockBits because Scan0 is no longer valid once
            // the bits are unlocked.
            Marshal.Copy(pBits, bits, 0, Length);
            bitmap.UnlockBits(data);
            Region region = new Region();
            // A new Region is infinite, so it must be emptied first; otherwise the unions would
            // not limit it to the masked pixels.
            region.MakeEmpty();
            // collect runs of fully transparent black pixels
            int index = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (bits[index + x] == 0) // argb == 0,0,0,0
                    {
                        int left = x;
                        // Advances past the run; the for loop then steps over the pixel that ended
                        // it, which is either non-zero or past the row end.
                        do
                        {
                            x++;
                        }
                        while ( x < width && bits[index + x] == 0);
                        region.Union(new Rectangle(left, y, x - left, 1));
                    }
                }
                index += yStep;
            }
            return region;
        }

        /// <summary>
        /// Starts from the full rectangle and removes the four corner shapes; for width 100 and
        /// height 30 the right corners move to x 98 and the bottom corners to y 28.
        /// </summary>
        internal static Region CreatePopupRegion(int width, int height)
        {
            Region region = new Region(new Rectangle(0, 0, width, height));
            region.Exclude(_rgPopupTopLeft);
            // The offset of 2 places 2-pixel corner cells flush with the right and bottom edges.
            int offsetX = width - 2;
            int offsetY = height - 2;
            _rgPopupTopRight.Translate(offsetX, 0);
            region.Exclude(_rgPopupTopRight);
            // Each translation is undone right away so that the shared regions stay at the origin
            // for the next call.
            _rgPopupTopRight.Translate(-offsetX, 0);
            _rgPopupBottomLeft.Translate(0, offsetY);
            region.Exclude(_rgPopupBottomLeft);
            _rgPopupBottomLeft.Translate(0, -offsetY);
            _rgPopupBottomRight.Translate(offsetX, offsetY);
            region.Exclude(_rgPopupBottomRight);
            _rgPopupBottomRight.Translate(-offsetX, -offsetY);
            return region;
        }
        #endregion

        #region ** utils
        internal static bool IsWinXPOrBetter
        {
            get
            {
                Version osVersion = Environment.OSVersion.Version;
                return osVersion.Major > 5 ||
                    osVersion.Major == 5 && osVersion.Minor >= 1 && osVersion.MajorRevision >= 1;
            }
        }

        internal static bool IsVistaOrBetter
        {
            get { return Environment.OSVersion.Version.Major >= 6; }
        }

        internal static float DpiK
        {
            get { return _dpiK; }
        }

        public static int Scale(int n)
        {
            // Adds just under one half toward the sign and then truncates toward zero. At 1.25: 3
            // gives 3.75 + 0.4995, which is 4; -3 gives -4; and 2 gives 2.5 + 0.4995 = 2.9995,
            // which is 2, so exact halves round toward zero; 0 stays 0.
            return (int)(_dpiK * n + (n > 0 ? 0.4995f : -0.4995f));
        }

        internal static Size Scale(int width, int height)
        {
            return new Size(Scale(width), Scale(height));
        }

        internal static Size ScaleSize(Size size)
        {
            return new Size(Scale(size.Width), Scale(size.Height));
        }

        /// <summary>
        /// Each side is scaled separately with the same rounding as Scale.
        /// </summary>
        internal static Thickness ScaleThick(Thickness thickness)
        {
            return new Thickness(
                Scale(thickness.Left),
                Scale(thickness.Top),
                Scale(thickness.Right),
                Scale(thickness.Bottom));
        }

        internal static DateTime TimeAsDateTime
        {
            get
            {
                // Keeps the current local hour, minute and second on DateTime's first possible day
                // and drops the milliseconds, so values can be compared by time of day alone.
                TimeSpan ts = DateTime.Now.TimeOfDay;
                return new DateTime(1, 1, 1, ts.Hours, ts.Minutes, ts.Seconds, 0);
            }
        }

        internal static string FormatColor(Color color)
        {
            // The invariant culture makes the stored text the same on every locale, so ParseColor
            // reads back what FormatColor wrote.
            return _tc.ConvertToString(null, CultureInfo.InvariantCulture, color);
        }

        internal static Color ParseColor(string s)
        {
            return (Color)_tc.ConvertFromString(null, CultureInfo.InvariantCulture, s);
        }

        internal static Color MakeOpaque(Color color)
        {
            if (color.A < 255)
            {
                // Keeps the RGB channels and forces full alpha.
                color = Color.FromArgb(255, color);
            }
            return color;
        }

        internal static string FormatFont(Font font)
        {
            // The invariant culture keeps the font text the same whatever the current culture, to
            // pair with ParseFont.
            return _tf.ConvertToString(null, CultureInfo.InvariantCulture, font);
        }

        internal static Font ParseFont(string s)
        {
            return (Font)_tf.ConvertFromString(null, CultureInfo.InvariantCulture, s);
        }

        /// <summary>
        /// Returns true on the first property that is not marked Hidden and reports a value worth
        /// serializing; an object with no such property gives false.
        /// </summary>
        internal static bool ShouldSerializeObject(object obj)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(obj);
            foreach (PropertyDescriptor pd in pdc)
            {
                if (pd.SerializationVisibility == DesignerSerializationVisibility.Hidden)
                {
                    continue;
                }
                if (pd.ShouldSerializeValue(obj))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Возвразщает true, если указатель мыши находится на элементе.
        /// </summary>
        internal static bool IsElementHot(Element e)
        {
            bool retval = false;
            // Only elements hosted in an XView that is not disposed, and that are themselves
            // visible and enabled, can be hot.
            XView xv = e.HostControl as XView;
            if (xv != null && !xv.IsDisposed && e.IsVisible && e.IsEnabled)
            {
                var form = xv.FindForm();
                // A host that sits on no form still counts; a hidden form means no element is hot.
                if (form == null || form.Visible)
                {
                    Point pt = Cursor.Position;
                    pt = xv.PointToClient(pt);
                    Rectangle rc = xv.GetBounds(e);
                    // Margins are removed from the bounds, so a pointer over the margin area does
                    // not count as hot.
                    rc = e.RenderStyle.Margins.Deflate(rc);
                    retval = rc.Contains(pt);
                }
            }
            return retval;
        }

        /// <summary>
        /// Достоверно отмечает как неактуальные все дочерние
        /// элементы заданного элемента и его родителей.
        /// </summary>
        internal static void SetElementDirty(Element element)
        {
            // Stops at the first ancestor that is already dirty, relying on all of that ancestor's
            // own parents being dirty as well.
            for (Element e = element.Parent; e != null && !e.IsDirty; e = e.Parent)
            {
                e.SetFlags(Element.ElementFlags.IsDirty, true);
            }
            // The element itself is flagged and its subtree is visited even if it is already
            // dirty; the recursive calls find their parents already dirty and stop climbing at
            // once.
            element.SetFlags(Element.ElementFlags.IsDirty, true);
            if (element.HasChildren)
            {
                // Children must be an ArrayList for this cast; null entries are skipped.
                foreach (Element child in (ArrayList)element.Children)
                {
                    if (child != null)
                    {
                        SetElementDirty(child);
                    }
                }
            }
            // A drop-down's Content is marked as well, through the same recursive walk.
            if (element is DropDownElement2 dropDown)
            {
                InputUtil.SetElementDirty(dropDown.Content);
            }
        }

        internal static int Scale(int n, float k)
        {
            // The same rounding as the one-argument Scale, with the factor given by the caller
            // instead of the screen factor.
            return (int)(k * n + (n > 0 ? 0.4995f : -0.4995f));
        }

        internal static bool CanClick(InputComponent ic)
        {
            // Clickable only when the element is enabled and visible, has a host control, the
            // component has an InputPanel, and the host is enabled and visible.
            bool can = false;
            XInputElement element = ic.XInputElement;
            if (element.IsEnabled && element.IsVisible)
            {
                Control hostControl = element.HostControl;
                if (hostControl != null && ic.InputPanel != null)
                {
                    can = true;
                    if (!hostControl.Enabled || !hostControl.Visible)
                    {
                        can = false;
                    }
                }
            }
            return can;
        }

        internal static Image ScaleImageToSmall(Image image)
        {
            // Returns the same instance when the image is null or already 16x16; otherwise it
            // returns a new 16x16 Bitmap for the caller to dispose, and the input is left alone.
            int size = 16;
            if (image != null)
            {
                if (image.Width != size || image.Height != size)
                {
                    image = new Bitmap(image, new Size(size, size));
                }
            }
            return image;
        }

        internal static void ScaleBitmapLogicalToDevice(ref Bitmap logicalBitmap, float scaleFactor)
        {
            if (logicalBitmap == null)
                return;

            // SizeF.ToSize truncates, so 15 pixels at 1.25 becomes 18, not 19.
            var destinationSize = new SizeF(
                logicalBitmap.Width * scaleFactor,
                logicalBitmap.Height * scaleFactor
            ).ToSize();
            var deviceBitmap = new Bitmap(
                destinationSize.Width,
                destinationSize.Height,
                logicalBitmap.PixelFormat
            );
            using (var graphics = Graphics.FromImage(deviceBitmap))
            {
                var interpolationMode = InterpolationMode.Invalid;
                // The factor in percent picks the filter: 100 or 200 use nearest neighbour so
                // whole multiples keep sharp pixels, 75 uses bilinear, and 150 uses bicubic.
                var scale = (int)Math.Round(scaleFactor * 100);
                if (scale % 100 == 0)
                {
                    interpolationMode = InterpolationMode.NearestNeighbor;
                }
                else if (scale < 100)
                {
                    interpolationMode = InterpolationMode.HighQualityBilinear;
                }
                else
                {
                    interpolationMode = InterpolationMode.HighQualityBicubic;
                }
                graphics.InterpolationMode = interpolationMode;
                var src = new RectangleF(0, 0, logicalBitmap.Size.Width, logicalBitmap.Size.Height);
                var dest = new RectangleF(0, 0, destinationSize.Width, destinationSize.Height);
                // Shifting the source by half a pixel lines up sampling with pixel centres, so the
                // first row and column are not blended with the area outside the image.
                src.Offset(-0.5f, -0.5f);
                graphics.DrawImage(logicalBitmap, dest, src, GraphicsUnit.Pixel);
            }
            if (deviceBitmap != null)
            {
                // The original is disposed and the caller's reference is swapped for the scaled
                // copy, so no other reference to the old bitmap may still be in use.
                logicalBitmap.Dispose();
                logicalBitmap = deviceBitmap;
            }
        }

        internal static Image GetDisabledImage(Image image)
        {
            // Works on a copy, so the input image is unchanged and the caller owns the returned
            // bitmap.
            Bitmap bitmap = new Bitmap(image);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                ControlPaint.DrawImageDisabled(g, image, 0, 0, Color.Transparent);
            }
            return bitmap;
        }

        internal static void TileStretchImageH(Graphics g, Image image, int left, int top, int width, int height)
        {
            // Three-slice horizontal stretch: the left and right thirds keep their width, the
            // middle third is stretched, and the height is stretched to the target.
            int w = image.Width;
            int h = image.Height;
            // The edge width is capped by a third of the target. For a 30-pixel image into 100
            // pixels it is 10 and the middle source 10..20 fills 80 pixels; into 20 pixels it is
            // 6.
            int threeWidth = Math.Min(w / 3, width / 3);

            // draw 3-part row
            Rectangle rc = new Rectangle(left + threeWidth, top, width - threeWidth - threeWidth, height);
            g.DrawImage(image, rc, threeWidth, 0, w - threeWidth - threeWidth, h, GraphicsUnit.Pixel);

            // With an image or target narrower than 3 pixels, the edge width is 0 and the whole
            // image was already stretched as the middle part.
            if (threeWidth > 0)
            {
                // draw left and right edges
                rc.X = left;
                rc.Width = threeWidth;
                g.DrawImage(image, rc, 0, 0, threeWidth, h, GraphicsUnit.Pixel);
                rc.X = left + width - threeWidth;
                g.DrawImage(image, rc, w - threeWidth, 0, threeWidth, h, GraphicsUnit.Pixel);
            }
        }

        internal static void TileStretchImageV(Graphics g, Image image, int left, int top,
            int width, int height)
        {
            // The vertical counterpart of TileStretchImageH: the top and bottom thirds keep their
            // height and the middle third is stretched.
            int w = image.Width;
            int h = image.Height;
            // The edge height is capped by a third of both the image height and the target height;
            // when it is 0 the whole image is stretched as the middle part.
            int threeHeight = Math.Min(h / 3, height / 3);

            // draw 3-part column
            Rectangle rc = new Rectangle(left, top + threeHeight, width, height - threeHeight - threeHeight);
            g.DrawImage(image, rc, 0, threeHeight, w, h - threeHeight - threeHeight, GraphicsUnit.Pixel);

            if (threeHeight > 0)
            {
                // draw top and bottom edges
                rc.Y = top;
                rc.Height = threeHeight;
                g.DrawImage(image, rc, 0, 0, w, threeHeight, GraphicsUnit.Pixel);
                rc.Y = top + height - threeHeight;
                g.DrawImage(image, rc, 0, h - threeHeight, w, threeHeight, GraphicsUnit.Pixel);
            }
        }

        internal static void TileStretchImage(Graphics g, Image image, int left, int top,
            int width, int height)
        {
            int w = image.Width;
            int h = image.Height;
            // Chooses the cheapest path: a plain draw when the size matches, a one-axis slice when
            // only one dimension differs, and a nine-slice otherwise.
            if (h == height)
            {
                if (w != width)
                {
                    TileStretchImageH(g, image, left, top, width, height);
                }
                else
                {
                    g.DrawImage(image, left, top);
                }
            }
            else if (w == width)
            {
                TileStretchImageV(g, image, left, top, width, height);
            }
            else
            {
                // Nine-slice case. A 30x30 image into 100x60 gives thirds of 10 and 10, and the
                // centre source (10,10,10,10) fills (left+10, top+10, 80, 40).
                int threeWidth = Math.Min(w / 3, width / 3);
                int threeHeight = Math.Min(h / 3, height / 3);
                int twoThreeWidth = threeWidth + threeWidth;
                int twoThreeHeight = threeHeight + threeHeight;

                // draw 3x3
                Rectangle rc = new Rectangle(left + threeWidth, top + threeHeight,
                    width - twoThreeWidth, height - twoThreeHeight);
                g.DrawImage(image, rc, threeWidth, threeHeight, w - twoThreeWidth, h - twoThreeHeight,
                    GraphicsUnit.Pixel);

                // draw rest if possible
                if (threeWidth > 0 && threeHeight > 0)
                {
                    // rc is reused and changed one field at a time, so the order of these
                    // assignments fixes where each slice lands: left and right columns, then top
                    // and bottom rows, then the four corners.
                    rc.X = left;
                    rc.Width = threeWidth;
                    g.DrawImage(image, rc, 0, threeHeight, threeWidth, h - twoThreeHeight, GraphicsUnit.Pixel);
                    rc.X = left + width - threeWidth;
                    g.DrawImage(image, rc, w - threeWidth, threeHeight, threeWidth, h - twoThreeHeight,
                        GraphicsUnit.Pixel);
                    rc.X = left + threeWidth;
                    rc.Width = width - twoThreeWidth;
                    rc.Y = top;
                    rc.Height = threeHeight;
                    g.DrawImage(image, rc, threeWidth, 0, w - twoThreeWidth, threeHeight, GraphicsUnit.Pixel);
                    rc.Y = top + height - threeHeight;
                    g.DrawImage(image, rc, threeWidth, h - threeHeight, w - twoThreeWidth, threeHeight,
                        GraphicsUnit.Pixel);
                    // corners
                    rc.X = left;
                    rc.Width = threeWidth;
                    g.DrawImage(image, rc, 0, h - threeHeight, threeWidth, threeHeight, GraphicsUnit.Pixel);
                    rc.X = left + width - threeWidth;
                    g.DrawImage(image, rc, w - threeWidth, h - threeHeight, threeWidth, threeHeight,
                        GraphicsUnit.Pixel);
                    rc.Y = top;
                    g.DrawImage(image, rc, w - threeWidth, 0, threeWidth, threeHeight, GraphicsUnit.Pixel);
                    rc.X = left;
                    g.DrawImage(image, rc, 0, 0, threeWidth, threeHeight, GraphicsUnit.Pixel);
                }
                else
                {
                    // When only one axis has non-zero edges, only that axis's edge strips are
                    // drawn at full length along the other axis.
                    if (threeWidth > 0)
                    {
                        rc.X = left;
                        rc.Width = threeWidth;
                        g.DrawImage(image, rc, 0, 0, threeWidth, h, GraphicsUnit.Pixel);
                        rc.X = left + width - threeWidth;
                        g.DrawImage(image, rc, w - threeWidth, 0, threeWidth, h, GraphicsUnit.Pixel);
                    }
                    else if (threeHeight > 0)
                    {
                        rc.Y = top;
                        rc.Height = threeHeight;
                        g.DrawImage(image, rc, 0, 0, w, threeHeight, GraphicsUnit.Pixel);
                        rc.Y = top + height - threeHeight;
                        g.DrawImage(image, rc, 0, h - threeHeight, w, threeHeight, GraphicsUnit.Pixel);
                    }
                }
            }
        }

        /// <summary>
        /// Turns mnemonic text into tooltip markup: every single '&amp;' is removed, '&amp;&amp;'
        /// collapses to one '&amp;', and the character after the last single '&amp;' is wrapped in
        /// &lt;u&gt;&lt;/u&gt;; "Save &amp;As" becomes "Save &lt;u&gt;A&lt;/u&gt;s".
        /// </summary>
        internal static string StringToToolTip(string s)
        {
            int acceleratorIndex = -1;
            int prevIndex = -1;
            while (true)
            {
                prevIndex = s.IndexOf('&', prevIndex + 1);
                if (prevIndex < 0) // not found
                {
                    break;
                }
                s = s.Remove(prevIndex, 1);
                // A trailing '&' is simply dropped, with nothing to underline.
                if (prevIndex == s.Length) // last char
                {
                    break;
                }
                // After removal, a following '&' means the pair was an escaped ampersand; the
                // search then resumes past it.
                if (s[prevIndex] != '&')
                {
                    acceleratorIndex = prevIndex;
                }
            }
            if (acceleratorIndex >= 0)
            {
                s = s.Substring(0, acceleratorIndex) + "<u>" + s.Substring(acceleratorIndex, 1) + "</u>"
                    + s.Substring(acceleratorIndex + 1);
            }
            return s;
        }
        #endregion

        #region ** component management
        internal static string CreateUniqueName(IContainer container, string proposedName)
        {
            // Null or empty input gives null, and so does a name with no usable leading letter or
            // underscore.
            if (string.IsNullOrEmpty(proposedName))
            {
                return null;
            }
            // remove all invalid characters
            StringBuilder sb = new StringBuilder(proposedName.Length);
            // Before the first kept character, whitespace is skipped and a letter or '_' starts
            // the name; a digit or other character ends the scan. After that, letters, digits and
            // '_' are kept, whitespace is dropped, and any other character ends the name, so "Save
            // As..." becomes "SaveAs".
            for (int i = 0; i < proposedName.Length; i++)
            {
                var c = proposedName[i];
                if (sb.Length > 0)
                {
                    if (Char.IsLetterOrDigit(c) || c == '_')
                    {
                        sb.Append(c);
                    }
                    else if (Char.IsWhiteSpace(c))
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (Char.IsLetter(c) || c == '_')
                {
                    sb.Append(c);
                }
                else if (!Char.IsWhiteSpace(c))
                {
                    break;
                }
            }
            if (sb.Length == 0)
            {
                return null;
            }
            proposedName = sb.ToString();

            // make unique
            string name = proposedName;
            int index = 0;
            bool matched;
            // Appends 1, 2 and so on, rescanning all components after each clash with
            // case-insensitive comparison; with "button" and "Button1" present, "button" becomes
            // "button2". Every component in the container needs a Site.
            do
            {
                matched = false;
                foreach (object c in container.Components)
                {
                    if (string.Compare(((IComponent)c).Site.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        index++;
                        name = proposedName + index;
                        matched = true;
                        break;
                    }
                }
            } while (matched);
            return name;
        }
        #endregion

        #region ** accelerator support
        internal static bool IsMouseDownInControl(Control control)
        {
            bool mouseDown = false;
            // Only when exactly the left button is down on a visible control; the bounds test
            // includes Width and Height, so a point one pixel past the right or bottom edge still
            // counts.
            if (Control.MouseButtons == MouseButtons.Left && control.Visible)
            {
                var point = control.PointToClient(Control.MousePosition);
                if (point.X >= 0 && point.Y >= 0 && point.X <= control.Width && point.Y <= control.Height)
                {
                    mouseDown = true;
                }
            }
            return mouseDown;
        }

        /// <summary>
        /// Maps an upper-case accelerator character to the control, tool strip item or input
        /// component that owns it.
        /// </summary>
        internal class AcceleratorTable : Dictionary<char, Component>
        {
        }

        // search for &&\x
        internal static int GetAcceleratorIndex(string text)
        {
            // Returns the index of the character after the first single '&', skipping '&&' pairs,
            // or -1 when there is none or the '&' is last. "A&&B&c" gives 5, and "Tom&" gives -1.
            if (string.IsNullOrEmpty(text))
            {
                return -1;
            }
            int start = -1;
            while (true)
            {
                start = text.IndexOf('&', start + 1);
                if (start < 0 || start >= text.Length - 1)
                {
                    return -1;
                }
                if (text[start + 1] != '&')
                {
                    break;
                }
                start++;
            }
            return start + 1;
        }

        internal static char GetAccelerator(string text)
        {
            int index = GetAcceleratorIndex(text);
            if (index <= -1)
                return '\0';
            // Upper-cased to match the keys of AcceleratorTable; '\0' means no accelerator.
            return char.ToUpper(text[index]);
        }

        internal static string RemoveAccelerator(string text)
        {
            int index = GetAcceleratorIndex(text);
            if (index > -1)
            {
                // Only the marker '&' is removed; escaped "&&" pairs stay, so "&Open" becomes
                // "Open".
                text = text.Substring(0, index - 1) + text.Substring(index);
            }
            return text;
        }

        internal static string AddAccelerator(string text, bool html, AcceleratorTable used)
        {
            // The text must be non-empty. The first choice is its first character if that is a
            // letter or digit and still free.
            char c = char.ToUpper(text[0]);
            if (char.IsLetterOrDigit(c) && !used.ContainsKey(c))
            {
                return "&" + text;
            }
            // Second choice: any free upper-case letter outside tags; digits never match here
            // because they are not upper-case.
            for (int i = 0; i < text.Length; i++)
            {
                c = text[i];
                if (html && c == '<')
                {
                    // In HTML mode, tag contents are skipped; if no closing > exists, the rest of
                    // the text is treated as part of the tag.
                    i = text.IndexOf('>', i);
                    if (i < 0)
                    {
                        break;
                    }
                }
                else if (char.IsLetterOrDigit(c) && char.IsUpper(c) && !used.ContainsKey(c))
                {
                    return string.Format("{0}&{1}", text.Substring(0, i), text.Substring(i));
                }
            }
            // Third choice: the first letter or digit of any word, that is, one at index 0 or
            // after a non-letter; "save file" with S taken becomes "save &file".
            for (int i = 0; i < text.Length; i++)
            {
                c = char.ToUpper(text[i]);
                if (html && c == '<')
                {
                    i = text.IndexOf('>', i);
                    if (i < 0)
                    {
                        break;
                    }
                }
                else if (char.IsLetterOrDigit(c))
                {
                    if (i == 0 || !char.IsLetter(text[i - 1])) // first word char
                    {
                        if (!used.ContainsKey(c))
                        {
                            return string.Format("{0}&{1}", text.Substring(0, i), text.Substring(i));
                        }
                    }
                }
            }
            // Last choice: any free letter at all. The used table is not updated here, and text
            // comes back unchanged when every candidate is taken.
            for (int i = 0; i < text.Length; i++)
            {
                c = char.ToUpper(text[i]);
                if (html && c == '<')
                {
                    i = text.IndexOf('>', i);
                    if (i < 0)
                    {
                        break;
                    }
                }
                else if (char.IsLetter(c))
                {
                    if (!used.ContainsKey(c))
                    {
                        return string.Format("{0}&{1}", text.Substring(0, i), text.Substring(i));
                    }
                }
            }
            return text; // not modified
        }

        internal static void GetAccelerators(Control ctl, Control exclude, bool inheritMode, AcceleratorTable accelerators)
        {
            // Walks the tree depth-first, writing each accelerator with the indexer, so a later
            // control with the same key replaces an earlier one.
            var inputPanel = ctl as BrataRel;

            if (ctl == null || ctl == exclude)
            {
                // The excluded subtree is skipped entirely; in inherit mode only the excluded
                // panel's own menu items that have no Site still count.
                if (ctl == exclude && inheritMode && inputPanel != null)
                {
                    foreach (InputComponent ic in inputPanel.Items)
                    {
                        if (ic is IInputMenuElement && ic.Site == null)
                        {
                            char ch = GetAccelerator(ic.Text);
                            if (ch != '\0')
                            {
                                accelerators[ch] = ic;
                            }
                        }
                    }
                }
                return; // not interested in exclude pad
            }
            // Text boxes and list boxes are skipped because their Text holds data, not a caption.
            if (!(ctl is TextBoxBase) && !(ctl is ListBox))
            {
                char ch = GetAccelerator(ctl.Text);
                if (ch != '\0')
                {
                    accelerators[ch] = ctl;
                }
            }
            if (inputPanel != null)
            {
                foreach (InputComponent ic in inputPanel.Items)
                {
                    if (ic is IInputMenuElement)
                    {
                        char ch = GetAccelerator(ic.Text);
                        if (ch != '\0')
                        {
                            accelerators[ch] = ic;
                        }
                    }
                }
            }
            var toolStrip = ctl as ToolStrip; // ToolStripDropDown not included!
            if (toolStrip != null)
            {
                foreach (ToolStripItem tsi in toolStrip.Items)
                {
                    char ch = GetAccelerator(tsi.Text);
                    if (ch != '\0')
                    {
                        accelerators[ch] = tsi;
                    }
                }
            }
            MenuStrip menuStrip = ctl as MenuStrip;
            if (menuStrip != null)
            {
                foreach (ToolStripItem tsi in menuStrip.Items)
                {
                    char ch = GetAccelerator(tsi.Text);
                    if (ch != '\0')
                    {
                        accelerators[ch] = tsi;
                    }
                }
            }
            // Recursion covers every child control, whether or not the parent contributed keys of
            // its own.
            foreach (Control child in ctl.Controls)
            {
                GetAccelerators(child, exclude, inheritMode, accelerators);
            }
        }

        internal static AcceleratorTable GetFormAccelerators(Control ctl, bool inheritMode)
        {
            // Climbs to the topmost parent (not necessarily a Form) so the whole window is
            // scanned, leaving out only ctl and its subtree.
            Control parent = ctl;
            while (parent != null && parent.Parent != null)
            {
                parent = parent.Parent;
            }
            AcceleratorTable accelerators = new AcceleratorTable();
            GetAccelerators(parent, ctl, inheritMode, accelerators);
            return accelerators;
        }
        #endregion

        #region ** image support
        private static Stream GetStreamFirstTime(Assembly asm, string resourceName)
        {
            // The leading dot makes the match align with a name segment, so "Img.png" does not
            // match "BigImg.png"; the first suffix match in manifest order wins, and null is
            // returned when nothing matches.
            resourceName = "." + resourceName;
            string[] names = asm.GetManifestResourceNames();
            Stream stream = null;
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                if (name.EndsWith(resourceName, StringComparison.OrdinalIgnoreCase))
                {
                    // store prefix for other calls to GetStream
                    if (asm == Assembly.GetExecutingAssembly())
                    {
                        // Keeps the prefix including its trailing dot; for "Ns.Res.Img.png" and
                        // ".Img.png" this gives "Ns.Res.", and later lookups in this assembly use
                        // it directly.
                        _resourcePrefix = name.Substring(0, name.Length - resourceName.Length + 1);
                    }
                    stream = asm.GetManifestResourceStream(name);
                    break;
                }
            }
            return stream;
        }

        static string _resourcePrefix;

        static Stream GetStream(string resourceName)
        {
            return GetStream(resourceName, Assembly.GetExecutingAssembly());
        }
        
        static Stream GetStream(string resourceName, Assembly asm)
        {
            // Other assemblies always take the slow search, since the cached prefix applies only
            // to this assembly.
            if (_resourcePrefix == null || asm != Assembly.GetExecutingAssembly())
            {
                return GetStreamFirstTime(asm, resourceName);
            }
            return asm.GetManifestResourceStream(_resourcePrefix + resourceName);
        }

        public static Image GetImageFromResource(string resourceName)
        {
            // The stream is left open because Image.FromStream needs it for the lifetime of the
            // image.
            return Image.FromStream(GetStream(resourceName));
        }

        public static Image GetImageFromResource(string resourceName, Assembly asm)
        {
            return Image.FromStream(GetStream(resourceName, asm));
        }

        static Image _defaultImage;

        static internal Image GetDefaultImage()
        {
            // Loaded once and shared, so the same instance comes back on every call and disposing
            // it would affect all callers.
            if (_defaultImage == null)
            {
                _defaultImage = GetImageFromResource("DefaultImage.png");
            }
            return _defaultImage;
        }

        internal static Image ExtractImageV(Image batchImage, int index, int count)
        {
            Bitmap image = null;
            // Returns null when the strip is null or index is not less than count; otherwise it
            // returns a new premultiplied-ARGB bitmap that the caller owns.
            if (batchImage != null && index < count)
            {
                // Integer division drops any leftover rows: a 66-row strip with count 4 gives
                // 16-row cells, and index 2 starts at row 32.
                int height = batchImage.Height / count;
                int width = batchImage.Width;
                image = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(image);
                g.DrawImage(batchImage, new Rectangle(0, 0, width, height),
                    0, index * height, width, height, GraphicsUnit.Pixel);
                g.Dispose();
            }
            return image;
        }

        internal static Image ExtractAndZoomImageV(Image batchImage, int index, int count)
        {
            Bitmap image = null;
            if (batchImage != null && index < count)
            {
                int hh = batchImage.Height / count;
                int ww = batchImage.Width;
                // Like ExtractImageV, but the cell is drawn into a DPI-scaled target; a 16x16 cell
                // at a factor of 1.5 becomes 24x24.
                int height = Scale(hh);
                int width = Scale(ww);
                image = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(image);
                g.DrawImage(batchImage, new Rectangle(0, 0, width, height),
                    0, index * hh, ww, hh, GraphicsUnit.Pixel);
                g.Dispose();
            }
            return image;
        }

        public static Image ExtractImageH(Image batchImage, int index, int count)
        {
            Bitmap image = null;
            if (batchImage != null && index < count)
            {
                int height = batchImage.Height;
                // The horizontal counterpart: cells are Width / count pixels wide and span the
                // full height; the static constructor reads its corner masks this way with count
                // 4.
                int width = batchImage.Width / count;
                image = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(image);
                g.DrawImage(batchImage, new Rectangle(0, 0, width, height),
                    index * width, 0, width, height, GraphicsUnit.Pixel);
                g.Dispose();
            }
            return image;
        }

        internal static Image ExtractAndZoomImageH(Image batchImage, int index, int count)
        {
            Bitmap image = null;
            if (batchImage != null && index < count)
            {
                int hh = batchImage.Height;
                int ww = batchImage.Width / count;
                // Scales each cell by the screen factor; a 20x10 cell at 1.25 becomes 25x13 (12.5
                // rounds to 13 because Scale adds 0.4995 before truncating).
                int height = Scale(hh);
                int width = Scale(ww);
                image = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(image);
                g.DrawImage(batchImage, new Rectangle(0, 0, width, height),
                        index * ww, 0, ww, hh, GraphicsUnit.Pixel);
                g.Dispose();
            }
            return image;
        }
        #endregion

        #region ** properties support
        internal static void ConstraintGE(int value, int minValue, string propertyName)
        {
            // Throws unconditionally, so callers invoke it only after finding a violation; the
            // format receives the value, the property name and the limit as arguments 0, 1 and 2,
            // and the property name is also the exception's parameter name.
            throw new ArgumentException(string.Format(Strings.MustBeGreaterOrEqual,
                value, propertyName, minValue), propertyName);
        }

        internal static void ConstraintGE(decimal value, decimal minValue, string propertyName)
        {
            throw new ArgumentException(string.Format(Strings.MustBeGreaterOrEqual,
                value, propertyName, minValue), propertyName);
        }

        internal static void ConstraintLE(int value, int maxValue, string propertyName)
        {
            // Same pattern as ConstraintGE, for values above the maximum.
            throw new ArgumentException(string.Format(Strings.MustBeLessOrEqual,
                value, propertyName, maxValue), propertyName);
        }

        internal static void ConstraintLE(decimal value, decimal maxValue, string propertyName)
        {
            throw new ArgumentException(string.Format(Strings.MustBeLessOrEqual,
                value, propertyName, maxValue), propertyName);
        }

        internal static void ConstraintPositive(string propertyName)
        {
            // Throws unconditionally; only the property name goes into the message.
            throw new ArgumentException(string.Format(Strings.MustBePositive, propertyName), propertyName);
        }
        #endregion
    }
}
