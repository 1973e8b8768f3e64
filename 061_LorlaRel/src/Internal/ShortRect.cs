/*
 * Holds a rectangle as four 16-bit edges: left, top, right and bottom.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct ShortRect
    {
        internal short Left;

        internal short Top;

        internal short Right;

        internal short Bottom;
    }

}
