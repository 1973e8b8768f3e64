/*
 * Exception type for the traffic signal module; the parameterless and message-only constructors
 * chain to the two-argument one, passing a null inner exception and, when no message is given, a
 * fixed default text.
 */
using System;


namespace VELVATEC.Roadsoft.TrafficSignal
{
    class TrafficSignalModuleException : Exception
    {
        #region Static

        private static String _DefaultMessage = "An unspecified VELVATEC.Roadsoft.TrafficSignal exception has occured";

        #endregion

        #region Public

        public TrafficSignalModuleException() : this(_DefaultMessage, null) { }

        public TrafficSignalModuleException(String message) : this(message, null) { }

        public TrafficSignalModuleException(String message, Exception innerException) : base(message, innerException) { }

        #endregion
    }
}
