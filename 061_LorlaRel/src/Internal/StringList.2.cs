/*
 * Wraps a string array; a default instance has null Items.
 */
namespace Internal {
    internal struct StringList {
        public string[] Items ;
    }
} // namespace
