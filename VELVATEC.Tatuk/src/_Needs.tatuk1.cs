// Private copy of tatuk2's Extent, only what the layers need to build; deleted once tatuk2's Extent is in.
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public struct Extent
    {
        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;

        public static readonly Extent Empty = new Extent(0, 0, 0, 0);

        public Extent(double xMin, double xMax, double yMin, double yMax)
        {
            XMin = xMin; XMax = xMax; YMin = yMin; YMax = yMax;
        }

        public Extent(DRAROVEL_Extent extent) : this(extent.XMin, extent.XMax, extent.YMin, extent.YMax) { }

        public static implicit operator DRAROVEL_Extent(Extent extent) { return new DRAROVEL_Extent(extent.XMin, extent.YMin, extent.XMax, extent.YMax); }

        public static implicit operator Extent(DRAROVEL_Extent extent) { return new Extent(extent); }

        public static bool operator ==(Extent a, Extent b) { return a.XMin == b.XMin && a.XMax == b.XMax && a.YMin == b.YMin && a.YMax == b.YMax; }

        public static bool operator !=(Extent a, Extent b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is Extent && this == (Extent)obj; }

        public override int GetHashCode() { return XMin.GetHashCode() ^ YMax.GetHashCode(); }
    }
}

namespace VELVATEC.Tatuk
{
    // Private copy of tatuk2's VELVATECPoint, only its name; deleted once tatuk2's VELVATECPoint is in.
    public struct VELVATECPoint
    {
    }
}
