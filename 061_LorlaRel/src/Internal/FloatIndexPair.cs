/*
 * Associates one float value with an integer index.
 */
namespace Internal {
using System;

    internal struct FloatIndexPair
    {
        public float Value;
        public int Index;
    }
}
