/*
 * Holds an int Count beside an array of AngleEntry values; Count is stored separately from
 * Entries.Length.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct AngleTable
    {

        internal int Count;

        internal AngleEntry[] Entries;
    }

}
