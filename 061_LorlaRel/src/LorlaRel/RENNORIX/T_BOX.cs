/*
 * Holds a sequential, 8-byte-packed record of minimum and maximum bounds along X, Y, Z and M, as
 * eight doubles in min-max pairs.
 */
namespace LorlaRel.RENNORIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=8)]
    internal struct T_BOX
    {
        public double xmin;
        public double xmax;
        public double ymin;
        public double ymax;
        public double zmin;
        public double zmax;
        public double mmin;
        public double mmax;
    }
}
