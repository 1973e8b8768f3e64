using System.ComponentModel;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;

namespace C1.Win.BeldaTor
{
    /// <summary>
    /// RenderImageFragment is an image that may appear on the page.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RenderImageFragment : RenderFragment
    {
        #region ctor

        /// <summary>
        /// Create object.
        /// </summary>
        /// <param name="renderObject">RenderObject.</param>
        public RenderImageFragment(RenderImage renderObject)
            : base(renderObject)
        {
        }

        #endregion

        #region Render overrides

        /// <summary>
        /// Draw content.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="fdp">FragmentDrawParams</param>
        protected override void DrawContent(C1Graphics graphics, ref FragmentDrawParams fdp)
        {
            // An empty content area has nothing to draw into, so drawing stops before the image or
            // its alignment is read.
            if (fdp.ContentBoundsPx.IsEmpty)
            {
                return;
            }

            var image = RenderObject.Image;
            // A render image without a picture draws nothing and is not treated as an error.
            if (image != null)
            {
                IImageAlign ia = RenderObject.Style.ImageAlign;
                // The content bounds are passed as both the target and the clip, so the alignment
                // positions the picture inside that area and nothing outside it is painted.
                graphics.DrawImage(image, fdp.ContentBoundsPx, fdp.ContentBoundsPx, ia);
            }
        }

        /// <summary>
        /// Create RenderFragment.
        /// </summary>
        /// <returns>The same RenderFragment as this.</returns>
        public override RenderFragment CreateSame()
        {
            // The copy shares the same render image; only the fragment is new.
            return new RenderImageFragment(RenderObject);
        }

        /// <summary>
        /// Gets RenderObject.
        /// </summary>
        public new RenderImage RenderObject
        {
            get
            {
                return (RenderImage)base.RenderObject;
            }
        }
        #endregion
    }
}
