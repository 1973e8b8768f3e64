/*
 * Evaluates ARCCOT on one operand taken from the stack with IOc. A NaN operand returns NaN before
 * __Global.ArcCot is ever called.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class Bjd : tyf
    {
        public Bjd()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "ARCCOT";
        }
        
        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            return __Global.ArcCot(value);
        }
    }
}
