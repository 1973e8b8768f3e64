/*
 * Fifteen strings, with a shape type placed between Text4 and Text5. Every string is null in a
 * default instance, so unset fields must be expected, and copying the struct copies only the
 * references.
 */
namespace Internal {
    internal struct ShapeTextRecord {
            public string Text1;
            public string Text2;
            public string Text3;
            public string Text4;
            public LorlaRel.RENNORIX.DRAROVEL_ShapeType ShapeType;
            public string Text5;
            public string Text6;
            public string Text7;
            public string Text8;
            public string Text9;
            public string Text10;
            public string Text11;
            public string Text12;
            public string Text13;
            public string Text14;
            public string Text15;
        }
} // namespace
