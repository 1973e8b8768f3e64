/*
 * Wraps a single string in a value type; it is null by default.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct TextHolder
    {
        internal string Text;
    }

}
