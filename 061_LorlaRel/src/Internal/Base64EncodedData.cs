using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Base64 encoded data.
    /// </summary>
    internal struct Base64EncodedData
    {
        /// <summary>
        /// Standard.
        /// </summary>
        public string Standard;

        /// <summary>
        /// Url-safe.
        /// </summary>
        public string UrlSafe;
    } 
}
