/*
 * Sixteen single-precision elements named by row and column, M11 through M44. The fields are
 * declared row by row, so the default sequential layout stores each row's four values next to each
 * other.
 */
namespace Internal {
using System;

    [System.CLSCompliant(false)]
    internal struct Float4x4 {
        public float   M11 ;
        public float   M12 ;
        public float   M13 ;
        public float   M14 ;
        public float   M21 ;
        public float   M22 ;
        public float   M23 ;
        public float   M24 ;
        public float   M31 ;
        public float   M32 ;
        public float   M33 ;
        public float   M34 ;
        public float   M41 ;
        public float   M42 ;
        public float   M43 ;
        public float   M44 ;
    } ;
}
