/*
 * Pairs a name string with a value string, as plain data.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct NameValueText
    {
        internal string Name;

        internal string Value;
    }

}
