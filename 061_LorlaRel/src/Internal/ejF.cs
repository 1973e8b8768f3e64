/*
 * Evaluates COS on one operand taken from the stack with IOc. A NaN operand returns NaN without
 * calling __Global.Cos.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class ejF : tyf
    {
        public ejF()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "COS";
        }
        
        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            return __Global.Cos(value);
        }
    }
}
