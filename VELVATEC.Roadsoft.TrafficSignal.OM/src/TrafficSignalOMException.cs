using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// General error for the traffic signal object model; the database error, if any, is the inner
    /// exception.
    /// </summary>
    public class TrafficSignalOMException : Exception
    {
        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.TrafficSignal.OM exception has occured";

        public TrafficSignalOMException() : this(_DefaultMessage, default(Exception)) { }

        public TrafficSignalOMException(string message) : this(message, default(Exception)) { }

        public TrafficSignalOMException(string message, Exception innerException) : base(message, innerException) { }
    }
}
