/*
 * Groups two doubles, First and Second, with no behavior.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct DoublePair
    {
        internal double First;

        internal double Second;
    }

}
