/*
 * Pairs an unsigned integer index with a float value.
 */
namespace Internal {
using System;

    [System.CLSCompliant(false)]
    internal struct IndexedValue {
        public uint Index ;
        public float Value ;
    }
} // namespace
