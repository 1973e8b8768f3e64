/*
 * Has the same fields as NamedValueA: a name, an int code and a double value.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct NamedValueB
    {
        internal string Name;

        internal int Code;

        internal double Value;
    }

}
