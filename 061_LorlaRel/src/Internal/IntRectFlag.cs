/*
 * Holds left, top, right and bottom int edges with an Enabled flag.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IntRectFlag
    {
        internal int Left;

        internal int Top;

        internal int Right;

        internal int Bottom;

        internal bool Enabled;
    }

}
