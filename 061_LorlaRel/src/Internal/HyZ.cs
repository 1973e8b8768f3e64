/*
 * Evaluates SQR by squaring one operand taken from the stack with IOc. NaN stays NaN, while 3
 * gives 9 and -3 also gives 9.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class HyZ : tyf
    {
        public HyZ()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "SQR";
        }
        
        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            return (value * value);
        }
    }
}
