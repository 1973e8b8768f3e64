using System;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A plain two-dimensional coordinate. <see cref="Empty"/> marks "no location".
    /// </summary>
    public struct Coordinate2D : IEquatable<Coordinate2D>
    {
        public double X;
        public double Y;

        /// <summary>
        /// NaN marks "no location". double.Equals treats NaN as equal to NaN, so comparing with
        /// Empty works.
        /// </summary>
        public static readonly Coordinate2D Empty = new Coordinate2D(double.NaN, double.NaN);

        public Coordinate2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static bool operator ==(Coordinate2D a, Coordinate2D b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Coordinate2D a, Coordinate2D b)
        {
            return !a.Equals(b);
        }

        public bool Equals(Coordinate2D other)
        {
            // This uses Equals, not ==, on purpose: with ==, Empty would never equal Empty because
            // NaN == NaN is false.
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is Coordinate2D && Equals((Coordinate2D)obj);
        }

        public override int GetHashCode()
        {
            // The shift keeps (1, 2) and (2, 1) from cancelling into the same XOR.
            return X.GetHashCode() ^ (Y.GetHashCode() << 1);
        }
    }
}
