using System;

namespace Internal
{
    /// <summary>
    /// A value type, so assignment copies all three components.
    /// </summary>
    internal struct Vector3D
    {
        internal double X;

        internal double Y;

        internal double Z;

        public Vector3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Euclidean length, for example (3, 4, 0) gives 5.
        /// </summary>
        public double Length()
        {
            double length = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Power(this.X, 2) + LorlaRel.RTL.__Global.Power(this.Y, 2) + LorlaRel.RTL.__Global.Power(this.Z, 2));
            return length;
        }

        public static Vector3D operator +(Vector3D a, Vector3D b)
        {
            double x = a.X + b.X;
            double y = a.Y + b.Y;
            double z = a.Z + b.Z;
            Vector3D result = new Vector3D(x, y, z);
            return result;
        }

        public static Vector3D operator -(Vector3D a, Vector3D b)
        {
            double x = a.X - b.X;
            double y = a.Y - b.Y;
            double z = a.Z - b.Z;
            Vector3D result = new Vector3D(x, y, z);
            return result;
        }

        /// <summary>
        /// The * operator is the cross product, not a scalar product. For example, (1, 0, 0) * (0,
        /// 1, 0) = (0, 0, 1). Swapping the operands flips the sign, and parallel vectors give zero.
        /// </summary>
        public static Vector3D operator *(Vector3D a, Vector3D b)
        {
            double x = a.Y * b.Z - a.Z * b.Y;
            double y = a.Z * b.X - a.X * b.Z;
            double z = a.X * b.Y - a.Y * b.X;
            Vector3D result = new Vector3D(x, y, z);
            return result;
        }
    }
}
