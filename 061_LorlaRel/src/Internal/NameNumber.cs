/*
 * Associates a name string with an integer number.
 */
namespace Internal {
    internal struct NameNumber {
            public string Name ;
            public int Number ;
        }
} // namespace
