using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core.DAL;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    /// <summary>
    /// Shrinks the photos of the photo store whose stored bytes pass a size: each is scaled down to a
    /// longest side and stored again as JPEG when that makes it smaller.
    /// </summary>
    public class LargePhotoResizer : Form
    {
        /// <summary>
        /// The threshold is in KB, from 100 to 100000. It reaches the query as bytes: 1024 KB is
        /// 1,048,576 bytes, and 100000 KB (102,400,000) still fits an int.
        /// </summary>
        private readonly NumericUpDown _SizeUpDown = new NumericUpDown { Minimum = 100, Maximum = 100000, Value = 1024, Increment = 100, Dock = DockStyle.Fill };
        private readonly NumericUpDown _SideUpDown = new NumericUpDown { Minimum = 320, Maximum = 10000, Value = 1600, Increment = 100, Dock = DockStyle.Fill };
        private readonly Label _StatusLabel = new Label { AutoSize = true, Dock = DockStyle.Fill };

        public LargePhotoResizer()
        {
            Text = "Large Photo Resizer";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 150);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.Controls.Add(new Label { Text = "Photos larger than (KB):", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(_SizeUpDown, 1, 0);
            layout.Controls.Add(new Label { Text = "Longest side after resizing (pixels):", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_SideUpDown, 1, 1);
            layout.Controls.Add(_StatusLabel, 0, 2);
            layout.SetColumnSpan(_StatusLabel, 2);
            var resize = new Button { Text = "Resize", AutoSize = true };
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true };
            resize.Click += (s, e) => ResizePhotos();
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(close);
            buttons.Controls.Add(resize);
            layout.Controls.Add(buttons, 0, 3);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            CancelButton = close;
        }

        /// <summary>
        /// Works on the UI thread, one photo at a time. A failure stops the loop, and photos saved
        /// before it stay resized.
        /// </summary>
        private void ResizePhotos()
        {
            var connection = CoreUtils.GlobalUserInfo.ConnectionInfo;
            var manager = new PhotoStoreManager(connection, CoreUtils.GlobalUserInfo);
            int resized = 0;
            try
            {
                Cursor = Cursors.WaitCursor;
                DataTable large = new FileStoreDAL(connection).GetPhotos(new object[] { "@maximumDataSize", (int)_SizeUpDown.Value * 1024 });
                // The GUIDs are collected first so that the total is known for the progress text.
                var guids = large.Rows.Cast<DataRow>().Select(row => row["GUID"]).ToList();
                int done = 0;
                foreach (object guid in guids)
                {
                    _StatusLabel.Text = string.Format("Resizing photo {0} of {1}...", ++done, guids.Count);
                    // Repaints now, because the loop keeps the UI thread from painting until it
                    // ends.
                    _StatusLabel.Refresh();

                    object fsid = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(connection, "SELECT ID FROM dbo.FS_FileStore WHERE [GUID]=@GUID", "@GUID", guid);
                    if (fsid == null || fsid == DBNull.Value)
                        continue;

                    var photo = manager.GetPhoto(PhotoStoreIDQueryType.FileStore, Convert.ToInt32(fsid)) as FileStoreFile;
                    if (photo == null)
                        continue;

                    byte[] smaller = Shrink(photo.File, (int)_SideUpDown.Value);
                    // Stored only when strictly smaller, so a recompressed JPEG that grows keeps
                    // the original bytes.
                    if (smaller == null || smaller.Length >= photo.File.Length)
                        continue;

                    photo.ReplaceFile(smaller);
                    manager.Save(photo);
                    resized++;
                }

                _StatusLabel.Text = string.Format("{0} of {1} large photos were resized.", resized, guids.Count);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>The photo scaled to the longest side, as JPEG; null when it is no larger than that already.</summary>
        private static byte[] Shrink(byte[] data, int longestSide)
        {
            // The stream stays open while the image is in use, as an Image from FromStream needs
            // its stream.
            using (var input = new MemoryStream(data))
            using (Image image = Image.FromStream(input))
            {
                int longest = Math.Max(image.Width, image.Height);
                // Never enlarges: a photo already within the side is left as it is.
                if (longest <= longestSide)
                    return null;

                // For example, 4000 × 3000 with side 1600 gives scale 0.4 and a 1600 × 1200
                // result. Sizes are truncated, and Max keeps a very thin photo at least 1 pixel
                // wide.
                double scale = (double)longestSide / longest;
                using (var bitmap = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                    }
                    // The photo's EXIF tags (place, date) go with it.
                    foreach (PropertyItem item in image.PropertyItems)
                        bitmap.SetPropertyItem(item);

                    using (var output = new MemoryStream())
                    {
                        // No quality is given, so the JPEG encoder's default applies.
                        bitmap.Save(output, ImageFormat.Jpeg);
                        return output.ToArray();
                    }
                }
            }
        }
    }
}
