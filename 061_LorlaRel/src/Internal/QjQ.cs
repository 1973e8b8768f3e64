/*
 * Evaluates SIN on one operand taken from the stack with IOc. A NaN operand returns NaN without
 * calling __Global.Sin.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class QjQ : tyf
    {
        public QjQ()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "SIN";
        }
        
        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            return __Global.Sin(value);
        }
    }
}
