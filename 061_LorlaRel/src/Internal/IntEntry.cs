/*
 * An integer key paired with an integer value.
 */
namespace Internal {
    internal struct IntEntry {
        public int Key ;
        public int Value ;
    }
}
