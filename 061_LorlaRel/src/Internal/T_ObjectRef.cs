using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
    /// <summary>
    ///   Reference holder for an object.
    /// </summary>
    internal class T_ObjectRef
    {
        /// <summary>
        /// Wraps an object so that it can be passed and replaced by reference.
        /// </summary>
        public object Value ;
        public T_ObjectRef( object a ) {
            Value = a;
        }

    }

}
