/*
 * Four single-precision components, X, Y, Z and W, held in one struct.
 */
namespace Internal {
using System;

    [System.CLSCompliant(false)]
    internal struct Float4 {
        public float X ;
        public float Y ;
        public float Z ;
        public float W ;
    }
} // namespace
