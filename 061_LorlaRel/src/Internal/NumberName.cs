/*
 * An integer number paired with a name string.
 */
namespace Internal {
    internal struct NumberName {
        public int Number ;
        public string Name ;
        } ;
} // namespace
