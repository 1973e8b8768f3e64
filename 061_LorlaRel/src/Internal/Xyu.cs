/*
 * Evaluates IF from three operands taken from the stack.
 */
using System;
using LorlaRel.RTL;
namespace Internal
{
    internal class Xyu : tyf
    {
        public Xyu()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            xzk = "IF";
        }

        public override float DmVh(sy9 stack)
        {
            float condition,thenValue,elseValue;
            // Operands come off in reverse order: else first, then then, then condition.
            elseValue = stack.IOc();
            thenValue = stack.IOc();
            condition = stack.IOc();
            // Only a NaN condition gives NaN. Any nonzero condition, negative ones included,
            // selects thenValue, and 0 selects elseValue even when the chosen value is NaN.
            if (__Global.IsNan(condition))
                return Single.NaN;
            if (condition != 0)
                return thenValue;
            return elseValue;
        }
    }
}
