using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A rectangle in map units, exchanged freely with the kernel's <see cref="DRAROVEL_Extent"/>.
    /// <see cref="Empty"/> (all zero) marks "no extent yet".
    /// </summary>
    public partial struct Extent : IEquatable<Extent>
    {
        /// <summary>
        /// The fields are declared XMin, YMin, XMax, YMax, but the constructor takes xMin, xMax,
        /// yMin, yMax.
        /// </summary>
        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;

        /// <summary>The all-zero extent.</summary>
        public static readonly Extent Empty = new Extent(0, 0, 0, 0);

        /// <summary>
        /// The order is x min, x max, y min, y max. This differs from the kernel type, which takes
        /// XMin, YMin, XMax, YMax.
        /// </summary>
        public Extent(double xMin, double xMax, double yMin, double yMax)
        {
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
        }

        public Extent(DRAROVEL_Extent extent)
            : this(extent.XMin, extent.XMax, extent.YMin, extent.YMax)
        {
        }

        /// <summary>Creates an extent from its bounds, given in the order x min, x max, y min, y max.</summary>
        public static Extent Create(double xMin, double xMax, double yMin, double yMax)
        {
            return new Extent(xMin, xMax, yMin, yMax);
        }

        public static Extent Create(DRAROVEL_Extent extent)
        {
            return new Extent(extent);
        }

        public double Width
        {
            // No order between the bounds is enforced. XMin 10 and XMax 4 give a width of -6.
            get { return XMax - XMin; }
        }

        public double Height
        {
            get { return YMax - YMin; }
        }

        public static implicit operator DRAROVEL_Extent(Extent extent)
        {
            // The kernel constructor takes XMin, YMin, XMax, YMax, unlike this struct's
            // constructor.
            return new DRAROVEL_Extent(extent.XMin, extent.YMin, extent.XMax, extent.YMax);
        }

        public static implicit operator Extent(DRAROVEL_Extent extent)
        {
            return new Extent(extent);
        }

        public static bool operator ==(Extent a, Extent b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Extent a, Extent b)
        {
            return !a.Equals(b);
        }

        public bool Equals(Extent other)
        {
            // Uses == on doubles, so unlike Coordinate2D, an extent with a NaN bound is never
            // equal to itself.
            return XMin == other.XMin && YMin == other.YMin && XMax == other.XMax && YMax == other.YMax;
        }

        public override bool Equals(object obj)
        {
            return obj is Extent && Equals((Extent)obj);
        }

        public override int GetHashCode()
        {
            // The shifts keep swapped bounds from cancelling into the same XOR.
            return XMin.GetHashCode() ^ (YMin.GetHashCode() << 1) ^ (XMax.GetHashCode() << 2) ^ (YMax.GetHashCode() << 3);
        }

        public override string ToString()
        {
            // The numbers are formatted with the current culture, so the decimal separator can
            // vary.
            return string.Format("XMin = {0} YMin = {1} XMax = {2} YMax = {3}", XMin, YMin, XMax, YMax);
        }
    }
}
