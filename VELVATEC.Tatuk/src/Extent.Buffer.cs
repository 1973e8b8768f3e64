using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public partial struct Extent
    {
        /// <summary>Whether the rectangle has no area (no width or no height), as the extent of a click has.</summary>
        public bool IsEmpty()
        {
            return Width == 0 || Height == 0;
        }

        /// <summary>Grows the rectangle by the given number of the viewer's screen pixels on every side.</summary>
        public void Buffer(IGIS_Viewer viewer, double pixels)
        {
            TatukUtils.BufferExtent(ref this, pixels, viewer);
        }
    }
}
