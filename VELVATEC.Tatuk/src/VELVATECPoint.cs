using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A point (map units or WGS degrees, as the holder says), exchanged freely with the kernel's
    /// <see cref="DRAROVEL_Point"/>. <see cref="Empty"/> marks "no point".
    /// </summary>
    public struct VELVATECPoint : IEquatable<VELVATECPoint>
    {
        public double X;
        public double Y;

        /// <summary>
        /// Compare with == Empty, not with X == double.NaN: Equals uses double.Equals, which treats
        /// NaN as equal to NaN.
        /// </summary>
        public static readonly VELVATECPoint Empty = new VELVATECPoint(double.NaN, double.NaN);

        public VELVATECPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static implicit operator DRAROVEL_Point(VELVATECPoint point)
        {
            return new DRAROVEL_Point(point.X, point.Y);
        }

        public static implicit operator VELVATECPoint(DRAROVEL_Point point)
        {
            return new VELVATECPoint(point.X, point.Y);
        }

        public static bool operator ==(VELVATECPoint a, VELVATECPoint b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(VELVATECPoint a, VELVATECPoint b)
        {
            return !a.Equals(b);
        }

        public bool Equals(VELVATECPoint other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is VELVATECPoint && Equals((VELVATECPoint)obj);
        }

        public override int GetHashCode()
        {
            // Y's hash is shifted so (1,2) and (2,1) usually hash differently.
            return X.GetHashCode() ^ (Y.GetHashCode() << 1);
        }

        public override string ToString()
        {
            // Numbers are formatted in the current culture.
            return string.Format("X = {0} Y = {1}", X, Y);
        }
    }
}
