/*
 * Evaluates LOG on two operands taken from the stack, returning NaN if either one is NaN.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class TjV : tyf
    {
        public TjV()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "LOG";
        }

        public override float DmVh(sy9 stack)
        {
            float left,right;
            // The first IOc call gives the right argument of LogN and the second gives the left,
            // so these two lines must stay in this order.
            right = stack.IOc();
            left = stack.IOc();
            if ((__Global.IsNan(left)) || (__Global.IsNan(right)))
                return Single.NaN;
            // Any exception from __Global.LogN is turned into NaN.
            try
            {
                return __Global.LogN(left, right);
            }
            catch (Exception)
            {
                return Single.NaN;
            }
        }
    }
}
