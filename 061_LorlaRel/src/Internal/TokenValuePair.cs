/*
 * Pairs an Eqh token with a value stored as object.
 */
namespace Internal {
    internal struct TokenValuePair {
        public  Eqh Token ;
        public object Value ;
    }
}
