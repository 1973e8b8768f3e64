/*
 * Pairs a key string with a value string, as plain data.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct KeyValueText
    {
        internal string Key;

        internal string Value;
    }

}
