namespace Internal {
    /// <summary>
    /// Bounding box.
    /// </summary>
    internal struct BoundingBox {
        /// <summary>
        /// Low corner.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_SingleVector Low;
        /// <summary>
        /// High corner.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_SingleVector High;
    } // class
}
