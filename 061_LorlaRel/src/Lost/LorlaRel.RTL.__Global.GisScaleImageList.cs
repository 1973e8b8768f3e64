namespace LorlaRel.RTL
{
    using System.Drawing;
    using System.Windows.Forms;

    public static partial class __Global
    {
        /// <summary>
        ///   Fills _target with the images of _source, scaled by _ppi / _basePpi (the form's
        ///   PPI against the PPI the images were drawn for); the buttons show _target.
        /// </summary>
        public static void GisScaleImageList(ImageList _source, ImageList _target, int _ppi, int _basePpi)
        {
            int w = _source.ImageSize.Width * _ppi / _basePpi;
            int h = _source.ImageSize.Height * _ppi / _basePpi;

            _target.Images.Clear();
            _target.ColorDepth = ColorDepth.Depth32Bit;
            _target.ImageSize = new Size(w, h);
            foreach (Image img in _source.Images)
                _target.Images.Add(new Bitmap(img, w, h));
        }
    }
}
