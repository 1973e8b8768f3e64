/*
 * Pairs a uint tag with a native pointer, like the tag and pointer pairs in Direct2DResources.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    [System.CLSCompliant(false)]
    internal struct TaggedPointer
    {
        internal uint Tag;

        internal nint Pointer;
    }

}
