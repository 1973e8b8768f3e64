/*
 * Wraps one native graphic control pointer, with the same shape as GraphicControlHandleA.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct GraphicControlHandleB
    {
        /// <summary>
        /// Graphic Control.
        /// </summary>
        public nint Control;
    }
}
