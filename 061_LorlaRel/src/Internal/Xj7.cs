/*
 * Evaluates ARCCOS on one operand taken from the stack with IOc, and returns NaN for a NaN
 * operand.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class Xj7 : tyf
    {
        public Xj7()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "ARCCOS";
        }
        
        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            // Any exception raised by __Global.ArcCos becomes NaN, so every input yields a float
            // result.
            try
            {
                return __Global.ArcCos(value);
            }
            catch (Exception)
            {
                return Single.NaN;
            }
        }
    }
}
