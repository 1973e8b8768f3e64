using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The images of the preset image lists (Preset_SmallImages, Preset_MediumImages,
    /// Preset_LargeImages) that bitmap icons name by key and index.
    /// </summary>
    internal static class PresetImageManager
    {
        /// <summary>
        /// One image per size, shared by every preset icon of that size.
        /// </summary>
        static readonly Dictionary<int, Image> _placeholders = new Dictionary<int, Image>();

        /// <summary>
        /// The preset image of the given size, key and index. The preset images are not in this
        /// repository, so every key, index and flag gives a blank image of the size.
        /// </summary>
        internal static Image GetImage(int size, string key, int imageIndex, bool flag)
        {
            if (size <= 0)
                size = 16;
            Image image;
            if (!_placeholders.TryGetValue(size, out image))
            {
                image = new Bitmap(size, size);
                _placeholders.Add(size, image);
            }
            return image;
        }
    }
}
