/*
 * An integer index tagged with two double values.
 */
namespace Internal {
using System;

    internal struct IndexedDoublePair {
        public int Index ;
        public double Value1;
        public double Value2;
    }
} // namespace
