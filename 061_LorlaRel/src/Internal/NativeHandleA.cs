/*
 * Wraps one native pointer in its own struct type.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct NativeHandleA
    {
        /// <summary>
        /// Pointer.
        /// </summary>
        public nint Pointer;
    }

}
