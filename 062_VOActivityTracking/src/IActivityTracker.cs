using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VO.ActivityTracking
{
    /// <summary>
    /// Fire-and-forget activity tracker consumed by the VO.Desktop tray and the
    /// embedded Revit / Plant3D adapters.
    ///
    /// Contract:
    ///   * NEVER throws into, or blocks, the Revit API context. Track* is
    ///     enqueue-and-return; transport runs on the background consume loop.
    ///   * Every public method body is wrapped in a flat try/catch; there is no
    ///     code path a tracker failure can escape.
    ///   * No exception type, message or stack trace is ever transmitted
    ///     (the wire carries a fixed ErrorCode only).
    /// </summary>
    public interface IActivityTracker
    {
        /// <summary>
        /// Always-on event (lifecycle / failures). Enqueues and returns immediately.
        /// Property keys are fixed identifiers; values are bounded and must contain no
        /// engineering data or personal path/filename strings.
        /// </summary>
        void Track(
            string category,
            string action,
            IDictionary<string, string> properties = null,
            int? projectId = null,
            bool success = true,
            int? durationMs = null,
            string errorCode = null);

        /// <summary>
        /// Optional event, gated host-side on the server-provided allow-list; when the event
        /// is not enabled this returns without enqueueing (and without generating an id).
        /// </summary>
        void TrackIfEnabled(
            string category,
            string action,
            IDictionary<string, string> properties = null,
            int? projectId = null,
            bool success = true,
            int? durationMs = null,
            string errorCode = null);

        /// <summary>Pure predicate used to hide UI controls tied to disabled events.</summary>
        bool IsEventEnabled(string category, string action);

        /// <summary>Start a new session; its id is attached to every event until <see cref="EndSession"/>.</summary>
        void StartSession();

        /// <summary>
        /// Events tracked after this carry no session id until StartSession is called again.
        /// </summary>
        void EndSession();

        /// <summary>
        /// Best-effort synchronous drain of the in-memory queue into the local outbox,
        /// called when the host begins unloading. Never throws.
        /// </summary>
        void PersistPendingToDisk();

        /// <summary>
        /// Best-effort final flush, bounded by the caller's budget. Never throws.
        /// </summary>
        Task ShutdownAsync(TimeSpan budget);
    }
}
