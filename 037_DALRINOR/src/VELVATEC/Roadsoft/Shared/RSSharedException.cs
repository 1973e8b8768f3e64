using System;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// A failure of a shared Roadsoft operation (an import, an export, a segment edit), carrying the
    /// exception that caused it.
    /// </summary>
    [Serializable]
    public class RSSharedException : Exception
    {
        public RSSharedException(string message)
            : base(message)
        {
        }

        public RSSharedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
