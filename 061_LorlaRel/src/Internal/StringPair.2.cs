/*
 * Two strings grouped together as First and Second.
 */
namespace Internal {
    internal struct StringPair {
            public string First ;
            public string Second ;
        }
} // namespace
