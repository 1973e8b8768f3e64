/*
 * Pairs a native pointer with a pnK Kind field.
 */
namespace Internal {
using System;

    [System.CLSCompliant(false)]
    internal struct TypedPointer {
        public pnK Kind ;
        public IntPtr Pointer ;
    }
} // namespace
