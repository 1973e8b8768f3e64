/*
 * Three single-precision coordinates, X, Y and Z, held in one value type.
 */
namespace Internal {
using System;

    [System.CLSCompliant(false)]

    internal struct Float3 {

        public float  X ;
        public float  Y ;
        public float  Z ;

    }
}
