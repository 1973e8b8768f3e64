using System;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    /// <summary>
    /// Exception thrown by the Bridge OM library
    /// </summary>
    public class BridgeOMException : Exception
    {
        /// <summary>
        /// Message used by the parameterless constructor, which chains through the message overload
        /// with a null inner exception.
        /// </summary>
        static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Bridge.OM exception has occured";

        /// <summary>
        /// Exception constructor
        /// </summary>
        public BridgeOMException()
            : this(BridgeOMException._DefaultMessage)
        {

        }

        /// <summary>
        /// Exception constructor
        /// </summary>
        public BridgeOMException(string message)
            : this(message, (Exception)null)
        { }

        /// <summary>
        /// Exception constructor
        /// </summary>

        public BridgeOMException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
