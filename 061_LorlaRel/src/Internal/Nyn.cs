/*
 * Evaluates CEIL on one operand taken from the stack with IOc, and returns NaN for a NaN operand.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class Nyn : tyf
    {
        public Nyn()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "CEIL";
        }

        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            // The result of CeilS is cast to double and then back to float before it is returned.
            return (float)(((double)(__Global.CeilS(value))));
        }
    }
}
