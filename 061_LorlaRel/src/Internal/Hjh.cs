/*
 * Evaluates ARCTAN2 on two operands taken from the stack, returning NaN if either one is NaN.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class Hjh : tyf
    {
        public Hjh()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "ARCTAN2";
        }
        
        public override float DmVh(sy9 stack)
        {
            float left,right;
            // The first IOc call supplies the right argument and the second the left, so
            // reordering these lines would swap the ArcTan2 arguments.
            right = stack.IOc();
            left = stack.IOc();
            if ((__Global.IsNan(left)) || (__Global.IsNan(right)))
                return Single.NaN;
            return __Global.ArcTan2(left, right);
        }
    }
}
