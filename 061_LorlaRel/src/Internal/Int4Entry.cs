/*
 * Pairs an Int4 group of four integers with one extra number.
 */
namespace Internal {
    internal struct Int4Entry {
        public Int4 Values ;
        public int Number ;
    }

}
