namespace Internal {
    /// <summary>
    /// Both strings are null in a default instance.
    /// </summary>
    internal struct NameValuePair {
        public string Name ;
        public string Value ;
    } // class struct NameValuePair
} // namespace
