/*
 * Evaluates MAX on two stack operands; the first IOc call gives the right operand and the second
 * gives the left.
 */
using LorlaRel.RTL;
namespace Internal
{
    internal class hyI : tyf
    {
        public hyI()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "MAX";
        }

        public override float DmVh(sy9 stack)
        {
            float right, left;
            right = stack.IOc();
            left = stack.IOc();
            // NaN operands are skipped, so MAX of 2 and NaN gives 2. When both operands are NaN,
            // the right operand, which is NaN, is returned.
            if (__Global.IsNan(left))
                return right;
            if (__Global.IsNan(right))
                return left;
            return __Global.Max(left, right);
        }
    }
}
