// Stand-in (C1.Framework element engine): draws a path icon into a bitmap at a screen resolution,
// in a colour, mirrored for right-to-left (the ribbon's caption buttons use it).
using System;
using System.Drawing;

namespace C1.Framework
{
    public class PathIconRenderer : IDisposable
    {
        private readonly C1PathIcon _icon;
        private readonly int _baseDpi;
        private Image _image;
        private Color _color;
        private int _deviceDpi;
        private bool _rightToLeft;

        /// <param name="icon">The icon to draw.</param>
        /// <param name="baseDpi">The resolution the icon's size is given at.</param>
        public PathIconRenderer(C1PathIcon icon, int baseDpi)
        {
            _icon = icon;
            _baseDpi = baseDpi;
            _deviceDpi = baseDpi;
        }

        public Color Color { get => _color; set { if (_color != value) { _color = value; Reset(); } } }
        public int DeviceDpi { get => _deviceDpi; set { if (_deviceDpi != value) { _deviceDpi = value; Reset(); } } }
        public bool RightToLeft { get => _rightToLeft; set { if (_rightToLeft != value) { _rightToLeft = value; Reset(); } } }

        /// <summary>The icon drawn at the device resolution (made again after a change).</summary>
        public Image GetImage()
        {
            if (_image == null && _icon != null)
            {
                Size s = _icon.Size;
                int w = Math.Max(1, s.Width * _deviceDpi / _baseDpi), h = Math.Max(1, s.Height * _deviceDpi / _baseDpi);
                Bitmap b = new Bitmap(w, h);
                using (Graphics g = Graphics.FromImage(b)) _icon.Render(g, new Rectangle(0, 0, w, h), _color);
                if (_rightToLeft) b.RotateFlip(RotateFlipType.RotateNoneFlipX);
                _image = b;
            }
            return _image;
        }

        private void Reset()
        {
            _image?.Dispose();
            _image = null;
        }

        public void Dispose() => Reset();
    }
}
