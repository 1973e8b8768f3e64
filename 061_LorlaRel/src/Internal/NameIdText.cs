/*
 * A name, an integer id and a text string grouped in one struct.
 */
namespace Internal {
    internal struct NameIdText {
            public string Name ;
            public int Id ;
            public string Text ;
        }
} // namespace
