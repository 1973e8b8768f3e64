/*
 * Left and right strings held as a pair.
 */
namespace Internal {
    internal struct TextPair {
        public string Left ;
        public string Right ;
    }
}
