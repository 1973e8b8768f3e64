namespace Internal {
    /// <summary>
    /// Holds a GDI+ bitmap reference; copies of this struct share the same bitmap.
    /// </summary>
    internal struct GdiBitmapEntry {
        public System.Drawing.Bitmap Bitmap ;
        public LorlaRel.RENNORIX.DRAROVEL_Color Color;
    }
}
