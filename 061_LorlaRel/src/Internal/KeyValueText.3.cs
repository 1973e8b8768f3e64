/*
 * A string key paired with a string value.
 */
namespace Internal {
    internal struct KeyValueText {
        public string Key ;
        public string Value ;
    }
}
