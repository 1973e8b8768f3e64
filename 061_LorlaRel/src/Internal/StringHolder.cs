/*
 * Wraps one string in a value type; Text is null by default.
 */
namespace Internal {
    internal struct StringHolder {
        public string Text ;
    }
} // namespace
