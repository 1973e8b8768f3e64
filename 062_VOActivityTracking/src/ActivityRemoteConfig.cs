using System.Collections.Generic;

namespace VO.ActivityTracking
{
    /// <summary>
    /// Subset of the server's activity configuration used client-side.
    /// TrackedEventTypes entries are either an exact "category/action" or "category/*"
    /// to enable a whole category. Fields the server adds later deserialize cleanly
    /// and change nothing here.
    /// </summary>
    public sealed class ActivityRemoteConfig
    {
        /// <summary>false ⇒ the server disabled tracking; every track shortcuts to no-op.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Null or empty means no optional event is allowed; blank entries are dropped and the rest
        /// trimmed when loaded.
        /// </summary>
        public List<string> TrackedEventTypes { get; set; }

        /// <summary>
        /// Deserialized but not read by the tracker, which stamps events from the context's
        /// ContractVersion.
        /// </summary>
        public int ContractVersion { get; set; } = 1;
    }
}
