// The images of VELVATEC.Roadsoft.Sidewalk are not in the tree: every resource here is a blank
// placeholder of 16 pixels.
using System.Collections.Generic;
using System.Drawing;

namespace VELVATEC.Roadsoft.Sidewalk.Properties
{
    /// <summary>
    /// The sidewalk module's menu images and window icons.
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<string, Bitmap> _Images = new Dictionary<string, Bitmap>();
        private static readonly Dictionary<string, Icon> _Icons = new Dictionary<string, Icon>();

        private static Bitmap Image(string name)
        {
            Bitmap image;
            if (!_Images.TryGetValue(name, out image))
                _Images[name] = image = new Bitmap(16, 16);
            return image;
        }

        private static Icon Icon(string name)
        {
            Icon icon;
            if (!_Icons.TryGetValue(name, out icon))
                _Icons[name] = icon = System.Drawing.Icon.FromHandle(new Bitmap(16, 16).GetHicon());
            return icon;
        }

        public static Icon find_icon => Icon(nameof(find_icon));
        public static Bitmap sidewalk => Image(nameof(sidewalk));
        public static Icon Sidewalk_icon => Icon(nameof(Sidewalk_icon));
        public static Bitmap sidewalk_report => Image(nameof(sidewalk_report));
    }
}
