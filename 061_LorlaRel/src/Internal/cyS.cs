/*
 * Evaluates ROUND on one operand taken from the stack with IOc, and returns NaN for a NaN operand.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class cyS : tyf
    {
        public cyS()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "ROUND";
        }

        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            // The result of RoundS is cast to double and then back to float before it is returned.
            return (float)(((double)(__Global.RoundS(value))));
        }
    }
}
