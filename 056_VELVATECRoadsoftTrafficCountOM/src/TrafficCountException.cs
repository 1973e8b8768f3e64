/*
 * Exception that can carry the StationSummaryCount it concerns. Each shorter constructor chains
 * into the three-argument one, passing null for any count or inner exception not given, and the
 * parameterless form uses a default message.
 */
using System;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.TrafficCount.OM {
    public class TrafficCountException : Exception {

        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.TrafficCountException exception has occured";

        /// <summary>
        /// Null unless a count was passed in, and exposed read-only through TrafficCount.
        /// </summary>
        private readonly StationSummaryCount  _TrafficCount = default(StationSummaryCount);

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over these constructors instead of into
        /// them.
        /// </summary>
        [DebuggerStepThrough]
        public TrafficCountException() : this(_DefaultMessage, default(StationSummaryCount), default(Exception)) { }

        [DebuggerStepThrough]
        public TrafficCountException(string messge) : this(messge, default(StationSummaryCount), default(Exception)) { }

        [DebuggerStepThrough]
        public TrafficCountException(string message, Exception innerException) : this(message, default(StationSummaryCount), innerException) { }

        [DebuggerStepThrough]
        public TrafficCountException(string message, StationSummaryCount trafficCount) : this(message, trafficCount, default(Exception)) { }

        [DebuggerStepThrough]
        public TrafficCountException(string message, StationSummaryCount trafficCount, Exception innerException) : base(message, innerException) {
            _TrafficCount = trafficCount;
        }

        public StationSummaryCount TrafficCount {
            [DebuggerStepThrough]
            get { return this._TrafficCount; }
        }
    }
}
