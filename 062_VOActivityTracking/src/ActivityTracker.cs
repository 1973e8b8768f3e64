using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace VO.ActivityTracking
{
    /// <summary>
    /// Fire-and-forget activity tracker for the VO.Desktop tray and the embedded
    /// Revit / Plant3D adapters.
    ///
    /// Contract:
    ///   * NEVER throws into, or blocks, the host. Track* = enqueue-and-return.
    ///   * Every public method body is wrapped in a flat try/catch; a failure here
    ///     cannot break out into host code.
    ///   * No exception type, message or stack trace is ever transmitted (the wire carries
    ///     a fixed ErrorCode only).
    ///   * Exceptions are reported only through <see cref="ErrorLog"/>; when the host
    ///     wires it to the user log it must itself be failure-safe.
    /// </summary>
    public sealed class ActivityTracker : IActivityTracker
    {
        // Events dropped because the in-memory queue was full. Surfaced through ErrorLog
        // (rate-limited) and DroppedEventCount. Interlocked — read from arbitrary host threads.
        private static long _droppedEvents;
        /// <summary>
        /// The drop total at the last ErrorLog notice; used to rate-limit the messages.
        /// </summary>
        private static long _droppedEventsReported;

        /// <summary>
        /// When full, TryAdd fails right away and the event is dropped; host threads never block.
        /// </summary>
        private const int QueueCapacity = 10000;
        private const int MaxBatch = 50;
        /// <summary>
        /// Caps how many outbox events one replay reads, which bounds how much extra a pass puts on
        /// the queue.
        /// </summary>
        private const int MaxReplayPerPass = 2000;

        private static readonly TimeSpan FlushInterval = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan ConfigRetryInterval = TimeSpan.FromSeconds(30);
        private static readonly TimeSpan ConfigRefreshInterval = TimeSpan.FromMinutes(10);

        // Set by the host; read by the track paths, the consume loop and the config refresh.
        public static Action<string, Exception> ErrorLog { get; set; }

        private static ActivityTracker _instance;

        public static ActivityTracker Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Events shed because the queue was full (bounded-queue backpressure): telemetry
        /// is lost instead of growing memory or stalling the UI thread.
        /// </summary>
        public static long DroppedEventCount
        {
            get { return Interlocked.Read(ref _droppedEvents); }
        }

        private readonly IActivityContext _context;
        private readonly ActivityBatchSender _sender;
        private readonly ActivityDurableStore _store;
        private readonly CircuitBreaker _breaker;
        private readonly BlockingCollection<ActivityEvent> _queue;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        private Task _consumer;
        /// <summary>
        /// Volatile so host threads see a session change without locking; null means events carry
        /// no session id.
        /// </summary>
        private volatile string _sessionId;
        /// <summary>
        /// Replaced as a whole, never changed in place, so readers on other threads never see a
        /// half-built set.
        /// </summary>
        private volatile HashSet<string> _allowList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private volatile bool _remoteEnabled = true;
        private Timer _configTimer;
        private volatile bool _configLoaded;

        private ActivityTracker(IActivityContext context)
        {
            _context = context;
            _sender = new ActivityBatchSender(context);
            _store = new ActivityDurableStore();
            // Opens after 5 failures in a row, then allows one probe every 60 seconds.
            _breaker = new CircuitBreaker(5, TimeSpan.FromSeconds(60));
            _queue = new BlockingCollection<ActivityEvent>(QueueCapacity);
        }

        public static void Initialize(IActivityContext context)
        {
            try
            {
                // Built before the CAS, so a losing caller's tracker is simply dropped; no loop or
                // timer was started for it.
                var tracker = new ActivityTracker(context);
                if (Interlocked.CompareExchange(ref _instance, tracker, null) != null)
                {
                    // Already initialized (tray/add-in double-load). Keep the first instance.
                    return;
                }

                // LongRunning gives the blocking consume loop its own thread instead of holding a
                // pool thread.
                tracker._consumer = Task.Factory.StartNew(
                    tracker.ConsumeLoop, TaskCreationOptions.LongRunning);

                tracker.StartConfigRefresh();
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.Initialize", ex));
            }
        }

        /// <summary>Start a new session; its id is attached to every event until EndSession.</summary>
        public void StartSession()
        {
            Safe(() => { _sessionId = Guid.NewGuid().ToString("N"); });
        }

        public void EndSession()
        {
            Safe(() => { _sessionId = null; });
        }

        public void Track(
            string category,
            string action,
            IDictionary<string, string> properties = null,
            int? projectId = null,
            bool success = true,
            int? durationMs = null,
            string errorCode = null)
        {
            Enqueue(category, action, properties, projectId, success, durationMs, errorCode);
        }

        public void TrackIfEnabled(
            string category,
            string action,
            IDictionary<string, string> properties = null,
            int? projectId = null,
            bool success = true,
            int? durationMs = null,
            string errorCode = null)
        {
            try
            {
                // With no config loaded the allow-list is empty, so optional events are dropped
                // until the first successful fetch.
                if (!IsAllowed(category, action)) return;
                Enqueue(category, action, properties, projectId, success, durationMs, errorCode);
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.TrackIfEnabled", ex));
            }
        }

        private void Enqueue(
            string category,
            string action,
            IDictionary<string, string> properties,
            int? projectId,
            bool success,
            int? durationMs,
            string errorCode)
        {
            try
            {
                // Checked at enqueue time only; events already queued or in the outbox still go
                // out after the server disables tracking.
                if (!_context.Enabled || !_remoteEnabled) return;

                var evt = new ActivityEvent
                {
                    EventId = Guid.NewGuid(),
                    EventType = string.IsNullOrEmpty(action) ? category : category + "/" + action,
                    ProjectId = projectId,
                    SessionId = _sessionId,
                    Client = _context.Client,
                    AppVersion = _context.AppVersion,
                    ContractVersion = _context.ContractVersion,
                    TimestampUtc = DateTimeOffset.UtcNow,
                    Success = success,
                    DurationMs = durationMs,
                    ErrorCode = errorCode,
                    Properties = properties != null ? new Dictionary<string, string>(properties) : null
                };

                if (!_queue.TryAdd(evt))
                {
                    NoteDroppedEvent();
                }
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.Enqueue", ex));
            }
        }

        // Bounded-queue shed: count every drop, but only re-notify every 100 drops (plus the
        // first) so a sustained backlog cannot flood the user log. The count rides in the
        // message — ErrorLog takes a pre-built string, not structured fields.
        private static void NoteDroppedEvent()
        {
            var total = Interlocked.Increment(ref _droppedEvents);

            // Reports the 1st drop, then again once at least 100 more have piled up since the last
            // notice. Example: 1, 101, 201. Two threads racing here can both report.
            if (total - Interlocked.Read(ref _droppedEventsReported) < 100 && total != 1)
            {
                return;
            }

            Interlocked.Exchange(ref _droppedEventsReported, total);
            Safe(() => ErrorLog?.Invoke(
                $"ActivityTracker: activity queue full, dropped {total} event(s) so far", null));
        }

        /// <summary>Pure check used to hide UI controls tied to disabled events.</summary>
        public bool IsEventEnabled(string category, string action)
        {
            try { return IsAllowed(category, action); }
            catch { return false; }
        }

        private bool IsAllowed(string category, string action)
        {
            var list = _allowList;
            // An empty list refuses everything, wildcards included.
            if (list == null || list.Count == 0) return false;

            var eventType = string.IsNullOrEmpty(action) ? category : category + "/" + action;
            return list.Contains(eventType) || list.Contains(category + "/*");
        }

        /// <summary>
        /// Best-effort final flush, bounded by <paramref name="budget"/>. Never throws.
        /// Cancels the consume loop and drains the in-memory queue toward the server;
        /// if the send does not finish inside the budget the remaining events are
        /// written to the local outbox so the next session replays them.
        /// </summary>
        public async Task ShutdownAsync(TimeSpan budget)
        {
            try
            {
                // Cancelled first so the consume loop stops taking; a batch already being sent by
                // the loop may still finish or be parked on its own.
                _cts.Cancel();

                // Drain everything currently buffered.
                var remaining = new List<ActivityEvent>();
                ActivityEvent evt;
                while (_queue.TryTake(out evt))
                {
                    remaining.Add(evt);
                }

                if (remaining.Count > 0)
                {
                    // Run the whole send off-thread and race it against the clock, so
                    // shutdown returns within budget even if the send stalls. On timeout or
                    // failure every drained event is journaled for replay; the server
                    // ignores duplicates by EventId.
                    var sendTask = Task.Run(() => TrySendAll(remaining));

                    // Losing the race does not stop sendTask; it keeps posting in the background
                    // after the events were already journaled, which can send duplicates.
                    var completed = await Task.WhenAny(sendTask, Task.Delay(budget)).ConfigureAwait(false);
                    // Result is read only when sendTask is the task that finished, so it never
                    // blocks here.
                    var sent = ReferenceEquals(completed, sendTask) && sendTask.Result;

                    if (!sent)
                    {
                        // Budget exhausted or send failed: keep the events durable
                        // so the next session replays them.
                        _store.Append(remaining);
                    }
                }
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.ShutdownAsync", ex));
            }
            finally
            {
                Safe(() =>
                {
                    // Done in finally so the config refresh stops even if the drain throws.
                    _configTimer?.Dispose();
                    _configTimer = null;
                });
            }
        }

        /// <summary>Synchronous best-effort drain of the in-memory queue into the outbox.</summary>
        public void PersistPendingToDisk()
        {
            try
            {
                var pending = new List<ActivityEvent>();
                ActivityEvent evt;
                while (_queue.TryTake(out evt))
                {
                    pending.Add(evt);
                }

                if (pending.Count > 0)
                {
                    _store.Append(pending);
                }
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.PersistPendingToDisk", ex));
            }
        }

        /// <summary>
        /// Drain up to MaxReplayPerPass durable events and re-enqueue them while the queue
        /// has room. Anything that does not fit is appended back for the next pass.
        /// Never throws.
        /// </summary>
        private void ReplayDurableStore()
        {
            try
            {
                if (!_store.HasPending) return;

                // Removed from disk before re-queueing; events that do not fit the queue are
                // written back at the tail, after newer lines.
                var drained = _store.Drain(MaxReplayPerPass);
                var stillPending = new List<ActivityEvent>();

                foreach (var evt in drained)
                {
                    if (!_queue.TryAdd(evt))
                    {
                        stillPending.Add(evt);
                    }
                }

                if (stillPending.Count > 0)
                {
                    _store.Append(stillPending);
                }
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.Replay", ex));
            }
        }

        private void StartConfigRefresh()
        {
            try
            {
                // Load once now, then retry on the faster interval until the first load
                // succeeds; after that the timer settles to the 10-minute cadence.
                RefreshConfigSafe();

                // Both due time and period start at the 30-second retry; RefreshConfigSafe
                // switches to 10 minutes after the first success.
                _configTimer = new Timer(
                    _ => RefreshConfigSafe(),
                    null,
                    dueTime: ConfigRetryInterval,
                    period: ConfigRetryInterval);
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.StartConfigRefresh", ex));
            }
        }

        /// <summary>
        /// async void from a timer callback: it must never throw, or the process could crash; the
        /// outer catch guarantees that.
        /// </summary>
        private async void RefreshConfigSafe()
        {
            try
            {
                var remote = await _sender.GetConfigAsync(CancellationToken.None).ConfigureAwait(false);
                if (remote == null) return;

                // Server-side disable applies only to future Enqueue calls, not to the outbox
                // replay below.
                _remoteEnabled = remote.Enabled;

                var list = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (remote.TrackedEventTypes != null)
                {
                    foreach (var item in remote.TrackedEventTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(item)) list.Add(item.Trim());
                    }
                }

                _allowList = list;

                // Replay can only succeed once auth material exists, so only attempt
                // it after a successful fetch.
                if (!_cts.IsCancellationRequested)
                {
                    // Put after the fetch succeeds, since that shows the token and base URL work.
                    ReplayDurableStore();
                }

                if (!_configLoaded)
                {
                    // Set before Change, so a failed Change leaves the timer at 30 seconds for
                    // good.
                    _configLoaded = true;
                    try
                    {
                        // First successful load: settle to the slower steady-state cadence.
                        _configTimer?.Change(ConfigRefreshInterval, ConfigRefreshInterval);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                Safe(() => ErrorLog?.Invoke("ActivityTracker.RefreshConfig", ex));
            }
        }

        private void ConsumeLoop()
        {
            // Puts events from a previous session on the queue before any new batching starts.
            ReplayDurableStore();

            var ct = _cts.Token;
            while (!ct.IsCancellationRequested)
            {
                try
                {
                    ActivityEvent first;
                    try
                    {
                        // Waits with no limit while the queue is empty; only cancellation ends the
                        // wait.
                        if (!_queue.TryTake(out first, Timeout.Infinite, ct)) continue;
                    }
                    catch (OperationCanceledException)
                    {
                        break;
                    }

                    var batch = new List<ActivityEvent>(MaxBatch) { first };
                    // A batch goes out at 50 events or 5 seconds after its first event, whichever
                    // comes first.
                    var deadline = DateTime.UtcNow + FlushInterval;

                    while (batch.Count < MaxBatch)
                    {
                        var waitMs = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                        if (waitMs <= 0) break;

                        ActivityEvent next;
                        try
                        {
                            if (!_queue.TryTake(out next, waitMs, ct)) break;
                        }
                        catch (OperationCanceledException)
                        {
                            break;
                        }

                        batch.Add(next);
                    }

                    FlushBatch(batch);
                }
                catch (Exception ex)
                {
                    Safe(() => ErrorLog?.Invoke("ActivityTracker.ConsumeLoop", ex));

                    // Back-off so a fault that repeats cannot spin the loop at full CPU.
                    try { Thread.Sleep(1000); } catch { }
                }
            }
        }

        private void FlushBatch(List<ActivityEvent> batch)
        {
            try
            {
                if (batch == null || batch.Count == 0) return;

                // Parked rather than sent, so a host without a token keeps collecting into the
                // outbox.
                if (!_sender.IsReady)
                {
                    _store.Append(batch);
                    return;
                }

                // While the breaker is open, each batch goes straight to disk with no network
                // call.
                if (!_breaker.AllowRequest())
                {
                    _store.Append(batch);
                    return;
                }

                // Blocking wait is fine here because this runs on the dedicated consumer thread,
                // never the host's.
                var outcome = _sender.SendAsync(batch, CancellationToken.None).GetAwaiter().GetResult();
                switch (outcome)
                {
                    case SendOutcome.Sent:
                        _breaker.RecordSuccess();
                        break;
                    case SendOutcome.NotReady:
                        // Token not available yet (e.g. before API key load) — hold, no penalty.
                        _store.Append(batch);
                        break;
                    default:
                        _breaker.RecordFailure();
                        _store.Append(batch);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Never lose the batch silently: park it on disk for the next pass.
                Safe(() => _store.Append(batch));
                Safe(() => ErrorLog?.Invoke("ActivityTracker.FlushBatch", ex));
            }
        }

        private bool TrySendAll(List<ActivityEvent> events)
        {
            for (var i = 0; i < events.Count; i += MaxBatch)
            {
                // Example: 120 events go as slices of 50, 50 and 20.
                var slice = events.GetRange(i, Math.Min(MaxBatch, events.Count - i));
                var result = _sender.SendAsync(slice, CancellationToken.None).GetAwaiter().GetResult();
                if (result != SendOutcome.Sent)
                {
                    // Stops at the first failed slice; the caller re-journals every event,
                    // including slices already sent, and relies on EventId dedup.
                    return false;
                }
            }

            return true;
        }

        private static void Safe(Action a)
        {
            try { a(); } catch { }
        }
    }
}
