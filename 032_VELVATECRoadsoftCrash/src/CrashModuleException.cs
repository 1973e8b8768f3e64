using System;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Defines the structure of a crash exception
    /// </summary>
    public class CrashModuleException : Exception
    {
        /// <summary>
        /// Creates a crash exception using the default message
        /// </summary>
        public CrashModuleException()
            : this(_DefaultMessage, null)
        { }

        /// <summary>
        /// Creates a crash exception using a provided exception message
        /// </summary>
        public CrashModuleException(string message)
            : this(message, null)
        { }

        /// <summary>
        /// Creates a crash exception using a provided exception message and inner exception
        /// </summary>
        public CrashModuleException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Shared by the parameterless constructor, which passes it through the chained constructor
        /// along with a null inner exception. The field is not readonly, so reassigning it changes
        /// the message of later default-constructed exceptions.
        /// </summary>
        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Crash exception has occured";
    }
}
