using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DALRINOR.Common.Extensions
{
    /// <summary>
    /// Helpers on images.
    /// </summary>
    public static class ImageExtensions
    {
        /// <summary>
        /// The image encoded as PNG, the bytes kept in image columns and read back with
        /// Image.FromStream.
        /// </summary>
        public static byte[] ConvertToByteArray(this Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
