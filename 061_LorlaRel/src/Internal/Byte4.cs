/*
 * Four byte values grouped in one struct, marked with CLSCompliant(false).
 */
namespace Internal {
using System;

    [System.CLSCompliant(false)]
    internal struct Byte4 {
        public byte   Value1 ;
        public byte   Value2 ;
        public byte   Value3 ;
        public byte   Value4 ;
    }
} // namespace
