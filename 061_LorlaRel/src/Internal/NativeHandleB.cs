/*
 * Wraps one native pointer; same shape as NativeHandleA, but a separate type.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct NativeHandleB
    {
        /// <summary>
        /// Pointer.
        /// </summary>
        public nint Pointer;
    }

}
