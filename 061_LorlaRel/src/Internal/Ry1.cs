/*
 * Evaluates POW on two operands taken from the stack, returning NaN if either one is NaN.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class Ry1 : tyf
    {
        public Ry1()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "POW";
        }

        public override float DmVh(sy9 stack)
        {
            float left,right;
            // The first IOc call gives the right argument, the exponent position of Power, and the
            // second gives the left, the base.
            right = stack.IOc();
            left = stack.IOc();
            if ((__Global.IsNan(left)) || (__Global.IsNan(right)))
                return Single.NaN;
            // An exception from __Global.Power is reported as NaN instead of being thrown.
            try
            {
                return __Global.Power(left, right);
            }
            catch (Exception)
            {
                return Single.NaN;
            }
        }
    }
}
