/*
 * Static helpers for the split container. The static constructor reads the display DPI once and
 * derives a scale factor and a DPI mode bucket; `Scale` uses the factor to round pixel sizes, and
 * the theme uses the mode to pick image resources. The other helpers test whether the mouse is
 * over an element, build a unique designer name for a component, cut one state out of an image
 * strip, and swap pure red and blue pixels for other colors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using C1.Framework;
using C1.Util.Win;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using System.ComponentModel;

using Rect = C1.Util.Win.Win32.RECT;
using System.Drawing.Imaging;

namespace C1.Win.C1SplitContainer
{
    internal static class ScUtil
    {
        /// <summary>
        /// Average of horizontal and vertical DPI over 96; for example, 120 and 120 DPI give 240 /
        /// 192 = 1.25.
        /// </summary>
        internal static readonly float ScaleFactor;
        static private Version _version;

        internal static readonly DpiMode DpiMode;

        static ScUtil()
        {
            const int LOGPIXELSX = 88;
            const int LOGPIXELSY = 90;

            // An information context for the display is enough to query device caps without
            // drawing; it is deleted right after the two reads.
            var hdc = Win32.CreateIC("DISPLAY", IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            var xdpi = Win32.GetDeviceCaps(hdc, LOGPIXELSX);
            var ydpi = Win32.GetDeviceCaps(hdc, LOGPIXELSY);
            Win32.DeleteDC(hdc);

            _version = Assembly.GetExecutingAssembly().GetName().Version;

            // Example: 144 and 144 DPI give 288 / 192 = 1.5, which falls between 1.375 and 1.75
            // and so selects `Dpi144`.
            var dpiFactor = (xdpi + ydpi) / 192f;
            // Each threshold sits halfway between two standard scale steps, so nearby factors fall
            // into the closest bucket.
            if (dpiFactor < 1.125f) // 96dpi -> 1 (100%)
                DpiMode = DpiMode.Default;
            else if (dpiFactor < 1.375f) // 120dpi -> 1.25(125%)
                DpiMode = DpiMode.Dpi120;
            else if (dpiFactor < 1.75f) // 144dpi -> 1.5(150%)
                DpiMode = DpiMode.Dpi144;
            else if (dpiFactor < 2.25f) // 192dpi -> 2(200%)
                DpiMode = DpiMode.Dpi192;
            else if (dpiFactor < 2.75f) // 240dpi -> 2.5(250%)
                DpiMode = DpiMode.Dpi240;
            else // 288dpi -> 3(300%)
                DpiMode = DpiMode.HighDpi;
            
            ScaleFactor = dpiFactor;
        }

        internal static int Scale(int n)
        {
            return Scale(n, ScaleFactor);
        }

        internal static int Scale(int n, float k)
        {
            // Adds or subtracts 0.499 before truncating, so rounding is symmetric around zero but
            // exact halves drop toward zero: with k = 1.25, 10 becomes 12.5 and then 12, 3 becomes
            // 3.75 and then 4, and -3 becomes -4.
            if (n >= 0)
                n = (int)(k * n + 0.499f);
            else
                n = (int)(k * n - 0.499f);
            return n;
        }

        /// <summary>
        /// Determines whether the specified object has any serializable properties with values assigned to them.
        /// </summary>
        internal static bool ShouldSerializeObject(object obj)
        {
            // Properties marked Hidden are skipped; the first remaining property whose value
            // should be serialized returns true, and an object with none returns false.
            foreach (PropertyDescriptor pdc in TypeDescriptor.GetProperties(obj))
            {
                if (pdc.SerializationVisibility == DesignerSerializationVisibility.Hidden)
                    continue;

                if (pdc.ShouldSerializeValue(obj))
                    return true;
            }
            return false;
        }

        internal static bool IsMouseInWindow(IntPtr controlHandle)
        {
            // Walks up the parent chain from the window under the cursor; reaching `controlHandle`
            // means the cursor is over that window or one of its descendants, and reaching the top
            // returns false.
            var hWindow = Win32.WindowFromPoint(new Win32.POINT(Control.MousePosition));
            while (hWindow != IntPtr.Zero && hWindow != controlHandle)
                hWindow = Win32.GetParent(hWindow);
            return hWindow != IntPtr.Zero;
        }

        internal static bool IsElementHot(Element e)
        {
            var isHot = false;
            var control = e.HostControl as XView;
            // Hit testing is only attempted for a live `XView` host showing a visible, enabled
            // element while the cursor is inside that window.
            if (control != null && !control.IsDisposed && e.IsVisible && e.IsEnabled && IsMouseInWindow(control.Handle))
            {
                var form = control.FindForm();
                // A control not on a form still counts; on a hidden form the element is never hot.
                if (form == null || form.Visible)
                {
                    var ptMouse = Cursor.Position;
                    ptMouse = control.PointToClient(ptMouse);
                    var bounds = control.GetBounds(e);
                    // The cursor is tested in client coordinates against the element bounds,
                    // shrunk by its right-to-left-aware margins.
                    bounds = e.RenderStyle.MarginsRtl.Deflate(bounds);
                    isHot = bounds.Contains(ptMouse);
                }
            }
            return isHot;
        }

        /// <summary>
        /// Keeps only identifier characters from the proposed name, then appends a counter until no
        /// site name in the container matches, ignoring case.
        /// </summary>
        internal static string CreateUniqueName(IContainer container, string proposedName)
        {
            if (string.IsNullOrEmpty(proposedName))
                return null;

            var sb = new System.Text.StringBuilder(proposedName.Length);
            for (var i = 0; i < proposedName.Length; ++i)
            {
                char c = proposedName[i];
                // The first kept character must be a letter or underscore, and later ones may also
                // be digits. Whitespace is skipped anywhere, and any other character ends the
                // scan: "my panel-1" becomes "mypanel", while "1abc" keeps nothing and yields
                // null.
                if (sb.Length > 0)
                {
                    if (Char.IsLetterOrDigit(c) || c == '_')
                        sb.Append(c);
                    else if (!Char.IsWhiteSpace(c))
                        break;
                }
                else
                {
                    if (Char.IsLetter(c) || c == '_')
                        sb.Append(c);
                    else if (!Char.IsWhiteSpace(c))
                        break;
                }
            }

            if (sb.Length == 0)
                return null;

            proposedName = sb.ToString();

            var name = proposedName;
            int counter = 0;
            // The search restarts from the first component after each rename, since a new
            // candidate may clash with one already passed. With "panel" and "Panel1" present,
            // "panel" becomes "panel2".
            while (true)
            {
                bool conflict = false;
                foreach (var comp in container.Components)
                {
                    if (String.Compare(((IComponent)comp).Site.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        counter++;
                        name = proposedName + counter.ToString();
                        conflict = true;
                        break;
                    }
                }
                if (!conflict)
                    break;
            }
            return name;
        }

        // extract image, batchImage is a vertical strip of 'count' states
        // return a memory image of one state
        internal static Image ExtractImageV(Image batchImage, int index, int count)
        {
            Bitmap result = null;
            // Returns null when there is no image or the index is not below the count.
            if (batchImage != null && index < count)
            {
                // Each state is an equal horizontal band; a 64-pixel-tall strip with 4 states
                // gives 16-pixel slices, and index 2 copies rows 32 to 47.
                int h = batchImage.Height / count;
                int w = batchImage.Width;
                result = new Bitmap(w, h, PixelFormat.Format32bppPArgb);
                var gr = Graphics.FromImage(result);
                gr.DrawImage(batchImage, new Rectangle(0, 0, w, h), 0, index * h, w, h, GraphicsUnit.Pixel);
                gr.Dispose();
            }
            return result;
        }

        // extract image, batchImage is a horizontal strip of 'count' states
        // return a memory image of one state
        internal static Image ExtractImageH(Image batchImage, int index, int count)
        {
            Bitmap result = null;
            if (batchImage != null && index < count)
            {
                int h = batchImage.Height;
                // The horizontal variant splits the width instead; a 96-pixel-wide strip of 3
                // states gives 32-pixel slices starting at index × 32.
                int w = batchImage.Width / count;
                result = new Bitmap(w, h, PixelFormat.Format32bppPArgb);
                var gr = Graphics.FromImage(result);
                gr.DrawImage(batchImage, new Rectangle(0, 0, w, h), index * w, 0, w, h, GraphicsUnit.Pixel);
                gr.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Returns a copy of the image in which pixels exactly equal to opaque `Color.Red` become
        /// `colorRed`, and those equal to opaque `Color.Blue` become `colorBlue`; all other pixels
        /// are unchanged.
        /// </summary>
        internal static Image Replace2Colors(Image sourceImage, Color colorRed, Color colorBlue)
        {
            var targetRed = Color.Red.ToArgb();
            var repRed = colorRed.ToArgb();
            var targetBlue = Color.Blue.ToArgb();
            var repBlue = colorBlue.ToArgb();

            var resultImage = new Bitmap(sourceImage);
            int width = resultImage.Width;
            int height = resultImage.Height;

            var bmpData = resultImage.LockBits(new Rectangle(0, 0, width, height),
                                               ImageLockMode.ReadWrite, resultImage.PixelFormat);
            IntPtr ptr = bmpData.Scan0;
            // The array takes width × height 32-bit values read from `Scan0`, one per pixel, each
            // compared as a whole ARGB value.
            int bytes = width * height;
            int[] argbValues = new int[bytes];

            // copy image data to int array
            Marshal.Copy(ptr, argbValues, 0, bytes);

            // process image data
            for (int i = 0; i < bytes; i++)
            {
                var argb = argbValues[i];
                if (argb == targetRed)
                    argbValues[i] = repRed;
                else if (argb == targetBlue)
                    argbValues[i] = repBlue;
            }

            // Copy pixel data back into the Bitmap
            Marshal.Copy(argbValues, 0, ptr, bytes);
            // Unlocking writes the edited buffer back into the bitmap before it is returned.
            resultImage.UnlockBits(bmpData);
            return resultImage;
        }
    }
}
