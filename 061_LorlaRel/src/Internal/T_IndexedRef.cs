using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
    /// <summary>
    ///   Object paired with an index.
    /// </summary>
    internal class T_IndexedRef
    {
        /// <summary>
        /// Keeps an object together with its position.
        /// </summary>
        public int Index ;
        public object Value ;
        public T_IndexedRef( int a, object b ) {
            Value = b;
            Index = a;
        }

    }

}
