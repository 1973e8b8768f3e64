/*
 * Wraps one native pointer; same shape as NativeHandleA, but a separate type.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct NativeHandleC
    {
        /// <summary>
        /// Pointer.
        /// </summary>
        public nint Pointer;
    }

}
