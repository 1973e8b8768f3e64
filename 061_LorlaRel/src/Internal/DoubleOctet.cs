/*
 * Holds eight public double fields, Value1 to Value8, declared in one statement; in a default
 * instance all are 0.0.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal  struct DoubleOctet
    {
        public double       Value1,
                            Value2,
                            Value3,
                            Value4,
                            Value5,
                            Value6,
                            Value7,
                            Value8
                            ;
    }
}
