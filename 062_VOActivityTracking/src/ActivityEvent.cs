using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VO.ActivityTracking
{
    /// <summary>
    /// One client event in transit. Closed columns are the first-class fields;
    /// per-event-type detail rides in Properties so a new event type never changes
    /// the wire shape. JSON keys are camelCase.
    /// </summary>
    public sealed class ActivityEvent
    {
        /// <summary>Client-generated idempotency key.</summary>
        public Guid EventId { get; set; }

        /// <summary>
        /// Built as "category/action", or just category when action is empty.
        /// </summary>
        public string EventType { get; set; }

        public int? ProjectId { get; set; }

        public string SessionId { get; set; }

        /// <summary>"revit" / "plant3d" / "desktop"; set by ActivityTracker from context.Client.</summary>
        public string Client { get; set; }

        /// <summary>Optional host/application version.</summary>
        public string AppVersion { get; set; }

        public int ContractVersion { get; set; }

        /// <summary>
        /// Set from DateTimeOffset.UtcNow when the event is enqueued, not when it is sent, so
        /// replayed events keep their original time.
        /// </summary>
        public DateTimeOffset TimestampUtc { get; set; }

        /// <summary>
        /// Defaults to true so a deserialized event without a success key reads as success; note
        /// that false is still written, since only nulls are omitted.
        /// </summary>
        public bool Success { get; set; } = true;

        public int? DurationMs { get; set; }

        public string ErrorCode { get; set; }

        /// <summary>
        /// A copy of the caller's dictionary, so changes the caller makes after Track do not reach
        /// the event.
        /// </summary>
        public Dictionary<string, string> Properties { get; set; }
    }

    /// <summary>
    /// Single source of truth for how activity events are serialized on the wire
    /// and in the on-disk outbox.
    ///
    /// EventType is a plain string, e.g. "transfer/completed".
    /// </summary>
    internal static class ActivityJson
    {
        /// <summary>
        /// Used for both the outbox and the wire, so changing it changes the server payload and how
        /// existing outbox lines are read back.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };
    }
}
