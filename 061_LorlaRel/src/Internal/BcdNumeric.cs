namespace Internal
{
    /// <summary>
    /// Internal usage only.
    /// </summary>
    internal struct BcdNumeric
    {
        /// <summary>
        /// Internal usage only.
        /// </summary>
        internal byte _buf;

        /// <summary>
        /// Internal usage only.
        /// </summary>
        internal byte _rdwr;

        /// <summary>
        /// Internal usage only.
        /// </summary>
        internal byte[] _pub_key; // 32 bytes

        /// <summary>
        /// Internal usage only.
        /// </summary>
        public BcdNumeric()
        {
            // Both flags start at zero for a new instance.
            _buf = 0;
            _rdwr = 0;
            // The key buffer is allocated at 32 bytes up front, so it is never null after
            // construction.
            _pub_key = new byte[32];
        }
    }

}
