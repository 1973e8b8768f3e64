/*
 * Evaluates SEC on one operand taken from the stack with IOc, and returns NaN for a NaN operand.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class Mjy : tyf
    {
        public Mjy()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "SEC";
        }
        
        public override float DmVh(sy9 stack)
        {
            float value;
            value = stack.IOc();
            if (__Global.IsNan(value))
                return Single.NaN;
            // An exception from __Global.Sec is turned into NaN, so the caller gets a float result
            // instead of an exception.
            try
            {
                return __Global.Sec(value);
            }
            catch (Exception)
            {
                return Single.NaN;
            }
        }
    }
}
