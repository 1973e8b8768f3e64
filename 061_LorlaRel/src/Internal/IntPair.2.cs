namespace Internal {
    /// <summary>
    /// Two integers; zero for both in a default instance.
    /// </summary>
    internal struct IntPair {
        public int First ;
        public int Second ;
    } // class IntPair
} // namespace
