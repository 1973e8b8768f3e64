/*
 * Evaluates NODATA and, unlike the similar classes, sets Gzq to true in its constructor.
 */
using LorlaRel.RTL;
namespace Internal
{
    internal class uyG : tyf
    {
        public uyG()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "NODATA";
            Gzq = true;
        }

        public override float DmVh(sy9 stack)
        {
            // Returns 1 when the popped operand is NaN and 0 otherwise, so NaN itself is never
            // returned.
            return !(__Global.IsNan(stack.IOc())) ? 0 : 1;
        }
    }
}
