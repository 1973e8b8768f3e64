using System;

namespace VO.ActivityTracking
{
    /// <summary>
    /// Trips after N consecutive delivery failures, then holds off retries for a
    /// cooldown so a long offline/firewalled period does not hammer the endpoint.
    /// </summary>
    internal sealed class CircuitBreaker
    {
        private readonly int _failureThreshold;
        private readonly TimeSpan _cooldown;
        private readonly object _gate = new object();

        private int _consecutiveFailures;
        private DateTime _openedUtc = DateTime.MinValue;

        public CircuitBreaker(int failureThreshold, TimeSpan cooldown)
        {
            _failureThreshold = failureThreshold;
            _cooldown = cooldown;
        }

        /// <summary>True when a send may proceed: breaker closed, or open long enough to allow a probe.</summary>
        public bool AllowRequest()
        {
            lock (_gate)
            {
                if (_consecutiveFailures < _failureThreshold)
                {
                    return true;
                }

                // Each failed probe moves _openedUtc forward, starting a new full cooldown.
                return DateTime.UtcNow - _openedUtc >= _cooldown;
            }
        }

        public void RecordSuccess()
        {
            lock (_gate)
            {
                _consecutiveFailures = 0;
                // Reset only by a real success; an empty batch also counts as a success.
                _openedUtc = DateTime.MinValue;
            }
        }

        public void RecordFailure()
        {
            lock (_gate)
            {
                // Counts failures in a row; there is no time window, so five failures spread over
                // hours still open the breaker.
                _consecutiveFailures++;
                if (_consecutiveFailures >= _failureThreshold)
                {
                    _openedUtc = DateTime.UtcNow;
                }
            }
        }
    }
}
