/*
 * Two integers and a string grouped together.
 */
namespace Internal {
    internal struct IntIntText {
        public int First ;
        public int Second ;
        public string Text ;
    }
}
