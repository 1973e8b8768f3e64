/*
 * Holds two float arrays of one shared length, both allocated and zero-filled by the constructor.
 */
using System;

namespace Internal
{
    internal class FloatArrayPair
    {
        public float[] First;
        public float[] Second;

        public FloatArrayPair(int size)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            // Array.Resize on a null field allocates a fresh array, and a negative size throws
            // ArgumentOutOfRangeException.
            Array.Resize(ref First, size);
            Array.Resize(ref Second, size);
        }
    }
}
