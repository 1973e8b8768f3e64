using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>The entry of an enum description list that stands for every value.</summary>
        private const string ALL_ENTRY = "ALL";

        /// <summary>
        /// The descriptions of T's values in the order of the values, so that an index in the list
        /// is the value's place; with includeAll the list starts with an "ALL" entry (the sign
        /// library's type filter selects it by that text).
        /// </summary>
        public static List<string> MakeEnumDescriptionList<T>(bool includeAll) where T : struct
        {
            var list = new List<string>();
            if (includeAll)
                list.Add(ALL_ENTRY);
            list.AddRange(Enum.GetValues(typeof(T)).Cast<Enum>().Select(value => value.GetEnumDescription()));
            return list;
        }

        /// <summary>The size scaled, keeping its proportions, so that its longer side is longerSide.</summary>
        public static Size GetProportionalSize(this Size size, int longerSide)
        {
            if (size.Width <= 0 || size.Height <= 0)
                return new Size(longerSide, longerSide);
            double ratio = (double)longerSide / Math.Max(size.Width, size.Height);
            return new Size((int)Math.Round(size.Width * ratio), (int)Math.Round(size.Height * ratio));
        }

        /// <summary>A dimension given for 96 dots per inch, scaled to the resolution the control is shown at.</summary>
        public static int AdjustSizeDimensionForDPI(this int dimension, Control control)
        {
            using (Graphics graphics = control.CreateGraphics())
            {
                return (int)Math.Round(dimension * graphics.DpiX / 96f);
            }
        }

        /// <summary>
        /// Lets the user pick an image file and loads it; null when the user cancels or the file is
        /// larger than maxBytes (the user is told so).
        /// </summary>
        public static Image ImageLoadProcess(int maxBytes)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All files|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                if (new FileInfo(dialog.FileName).Length > maxBytes)
                {
                    MessageBox.Show("The image file is larger than " + maxBytes + " bytes.", "Image Too Large", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                using (var stream = new MemoryStream(File.ReadAllBytes(dialog.FileName)))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
        }
    }
}
