/*
 * Groups three single-precision floats into one value type, marked as not CLS-compliant.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    [System.CLSCompliant(false)]
    internal struct FloatTriple
    {
        internal float Value1;

        internal float Value2;

        internal float Value3;
    }

}
