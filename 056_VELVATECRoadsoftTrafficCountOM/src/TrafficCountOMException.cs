/*
 * General exception for this object model: the parameterless and message-only constructors chain
 * to the message-and-inner-exception form, filling in a default message or a null inner exception.
 */
using System;

namespace VELVATEC.Roadsoft.TrafficCount.OM {
    public class TrafficCountOMException : Exception {

        private static string _DefaultMessage = "An unspecified DALRINOR.Roadsoft.TrafficCount.OM exception has occured";

        public TrafficCountOMException() : this(_DefaultMessage, default(Exception)) { }

        public TrafficCountOMException(string message) : this(message, default(Exception)) { }

        public TrafficCountOMException(string message, Exception innerException) : base(message, innerException) { 
        }
    }
}
