/*
 * Integer entries, with a count stored as its own field.
 */
namespace Internal {
    internal struct IntEntryList {
        public int Count ;
        public IntEntry[] Items ;
    }
} // namespace
