/*
 * Evaluates DEG2RAD on one operand taken from the stack with IOc. It returns NaN for NaN, and
 * otherwise returns __Global.DegToRad cast to float.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class oyU : tyf
    {
        public oyU()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "DEG2RAD";
        }
        
        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            return (float)(__Global.DegToRad(value));
        }
    }
}
