/*
 * Holds a name, an int code and a double value.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct NamedValueA
    {
        internal string Name;

        internal int Code;

        internal double Value;
    }
}
