using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Same text in standard and url-safe Base64 alphabets.
    /// </summary>
    internal struct Base64Text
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
