using System;


namespace VELVATEC.Roadsoft.Bridge
{
    /// <summary>
    /// Bridge Module Exception for any exception that isn't defined within this module
    /// </summary>
    public class BridgeModuleException : Exception
    {
        /// <summary>
        /// Default message to be displayed when the creating module exception
        /// </summary>
        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Bridge exception has occured";

        #region Constructors

        /// <summary>
        /// Default constructor using the <c>VELVATEC.Roadsoft.Bridge</c> default message
        /// </summary>
        public BridgeModuleException() :
            this(_DefaultMessage, null)
        {
        }

        /// <summary>
        /// Creates a new exception using the specified user message for the exception.
        /// </summary>
        /// <param name="message">The user friendly message to be displayed when the
        /// exception is displayed.</param>
        public BridgeModuleException(string message) :
            this(message, null)
        {
        }

        /// <summary>
        /// Constructs a new exception with a given user friendly message and
        /// underlying exception that was thrown
        /// </summary>
        /// <param name="message">The user friendly message to be displayed when the
        /// exception is displayed.</param>
        /// <param name="innerException">The underlying exception that was thrown.</param>
        public BridgeModuleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
