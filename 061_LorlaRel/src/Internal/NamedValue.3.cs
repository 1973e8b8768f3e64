/*
 * A name and an integer code paired with a double value.
 */
namespace Internal {
    internal struct NamedValue {
            public string Name ;
            public int Code ;
            public double Value ;
        } ;
} // namespace
