/*
 * Holds a string and a stream in internal fields that callers fill directly; the constructor makes
 * the same two static calls.
 */
using System.Runtime.CompilerServices;

namespace Internal
{
    internal class Ih6
    {
        internal string KiZ9;
        internal System.IO.Stream KiZM;
        public Ih6()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
        }
    }
}
