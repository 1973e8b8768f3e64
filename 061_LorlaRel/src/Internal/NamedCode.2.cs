namespace Internal {
    /// <summary>
    /// Name is null and Code zero in a default instance.
    /// </summary>
    internal struct NamedCode {
        public string Name ;
        public int Code ;
    } // class NamedCode
} // namespace
