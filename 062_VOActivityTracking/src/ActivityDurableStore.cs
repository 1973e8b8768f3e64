using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace VO.ActivityTracking
{
    /// <summary>
    /// On-disk outbox for events that could not be delivered: appended as
    /// newline-delimited JSON (one event per line) under
    /// %LOCALAPPDATA%\VO\activity\pending.jsonl.
    ///
    /// * Hard size cap in bytes: when the file grows past the cap it is halved.
    /// * Every entry is one self-contained event, so replay is simply "re-post each
    ///   event"; idempotency is carried by the event's own EventId.
    /// * All file access is serialized through a single in-process lock.
    /// </summary>
    internal sealed class ActivityDurableStore
    {
        private readonly string _filePath;
        private readonly long _maxBytes;
        private readonly object _gate = new object();

        /// <summary>
        /// Default cap is 5 MiB (5,242,880 bytes).
        /// </summary>
        public ActivityDurableStore(long maxBytes = 5L * 1024 * 1024)
        {
            _maxBytes = maxBytes;
            var dir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "VO", "activity");
            _filePath = Path.Combine(dir, "pending.jsonl");
        }

        /// <summary>Appends events as lines. Never throws.</summary>
        public void Append(IEnumerable<ActivityEvent> events)
        {
            if (events == null) return;

            lock (_gate)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                    // Opened again for each append and disposed before the trim, so TrimIfNeeded
                    // reads a file that is already flushed and closed.
                    using (var writer = new StreamWriter(_filePath, append: true, encoding: Encoding.UTF8))
                    {
                        foreach (var evt in events)
                        {
                            writer.WriteLine(JsonConvert.SerializeObject(evt, ActivityJson.Settings));
                        }
                    }

                    // The trim runs only after a write, so the file can go over the cap by up to
                    // one appended batch before it is halved.
                    TrimIfNeeded();
                }
                catch
                {
                    // Persistence must never surface errors to the user.
                }
            }
        }

        /// <summary>True when there is something worth replaying.</summary>
        public bool HasPending
        {
            get
            {
                lock (_gate)
                {
                    try
                    {
                        var fi = new FileInfo(_filePath);
                        // A file of only blank lines still counts as pending; the next Drain then
                        // deletes it.
                        return fi.Exists && fi.Length > 0;
                    }
                    catch { return false; }
                }
            }
        }

        /// <summary>
        /// Removes and returns up to <paramref name="maxEvents"/> events
        /// from the head of the file (oldest first, same order as Append wrote them).
        /// Drained events are NOT re-appended here — the caller decides whether to
        /// re-enqueue or re-append them. Unreadable lines are dropped. Never throws.
        /// </summary>
        public List<ActivityEvent> Drain(int maxEvents)
        {
            lock (_gate)
            {
                var result = new List<ActivityEvent>();

                try
                {
                    // A non-positive maxEvents reads nothing and leaves the file as it is.
                    if (maxEvents <= 0 || !File.Exists(_filePath)) return result;

                    var lines = File.ReadAllLines(_filePath);
                    int taken = 0;
                    // Blank and corrupt lines still advance taken, so they are removed without
                    // counting toward maxEvents.
                    while (taken < lines.Length && result.Count < maxEvents)
                    {
                        var line = lines[taken];
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            try
                            {
                                var evt = JsonConvert.DeserializeObject<ActivityEvent>(line, ActivityJson.Settings);
                                if (evt != null) result.Add(evt);
                            }
                            catch { /* corrupt line — drop it */ }
                        }

                        taken++;
                    }

                    // Example: 10 lines with maxEvents 4 leaves lines 5–10; 3 lines with maxEvents
                    // 4 deletes the file.
                    if (taken >= lines.Length)
                    {
                        // Fully drained — remove the file rather than leaving an empty one.
                        File.Delete(_filePath);
                    }
                    else
                    {
                        var rest = new string[lines.Length - taken];
                        Array.Copy(lines, taken, rest, 0, rest.Length);
                        // The file is rewritten with the rest before returning, so drained events
                        // are gone from disk even if the caller loses them.
                        File.WriteAllLines(_filePath, rest, Encoding.UTF8);
                    }
                }
                catch
                {
                    // Read/write failure: return whatever was collected, never throw.
                }

                // If the rewrite fails, the events are returned while their lines stay on disk, so
                // they may come back later; the server's EventId dedup covers this.
                return result;
            }
        }

        /// <summary>
        /// If the file exceeds the cap, keep only the newer half (drop the oldest lines).
        /// </summary>
        private void TrimIfNeeded()
        {
            try
            {
                var fi = new FileInfo(_filePath);
                if (!fi.Exists || fi.Length <= _maxBytes) return;

                var lines = File.ReadAllLines(_filePath);
                // Keeps the newer half by line count, not by bytes. Example: 7 lines keeps the
                // last 3; 1 line keeps nothing and deletes the file.
                int keep = lines.Length / 2;
                if (keep <= 0)
                {
                    File.Delete(_filePath);
                    return;
                }

                var kept = new string[keep];
                Array.Copy(lines, lines.Length - keep, kept, 0, keep);
                File.WriteAllLines(_filePath, kept, Encoding.UTF8);
            }
            catch
            {
                // Trim failure just means the file stays large a bit longer.
            }
        }
    }
}
