/*
 * Associates an index and a double value with a point.
 */
namespace Internal {
using System;

    internal struct IndexedPointValue {
        public int Index ;
        public double Value ;
        public LorlaRel.RENNORIX.DRAROVEL_Point Point ;
    } ;

}
