using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public partial struct Extent
    {
        /// <summary>The middle of the rectangle, in map units.</summary>
        public DRAROVEL_Point Center
        {
            get { return new DRAROVEL_Point((XMin + XMax) / 2, (YMin + YMax) / 2); }
        }
    }
}
