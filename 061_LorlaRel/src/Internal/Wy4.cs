/*
 * Evaluates MIN on two stack operands; the first IOc call gives the right operand and the second
 * gives the left.
 */
using LorlaRel.RTL;
namespace Internal
{
    internal class Wy4 : tyf
    {
        public Wy4()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "MIN";
        }

        public override float DmVh(sy9 stack)
        {
            float right,left;
            right = stack.IOc();
            left = stack.IOc();
            // A NaN operand is skipped instead of passed on, so MIN of NaN and 4 gives 4. When
            // both are NaN, the right operand, which is NaN, is returned.
            if (__Global.IsNan(left))
                return right;
            if (__Global.IsNan(right))
                return left;
            return __Global.Min(left, right);
        }
    }
}
