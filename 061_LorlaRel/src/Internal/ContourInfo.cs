/*
 * Carries the context passed to each ContourWriter call: an owner object, a level array, a field
 * name, a flag, an index and a value.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct ContourInfo
    {
        internal object Owner;

        internal double[] Levels;

        internal string FieldName;

        internal bool Flag;

        internal int Index;

        internal double Value;
    }

}
