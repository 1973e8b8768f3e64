/*
 * Defines an exception for the sign module whose constructors all chain to the base Exception
 * constructor, passing null as the inner exception when none is given.
 */
using System;

namespace VELVATEC.Roadsoft.Sign
{
    class SignModuleException : Exception
    {
        public SignModuleException()
            : this(_DefaultMessage, null)
        {
        }

        public SignModuleException(string message)
            : this(message, null)
        {
        }

        public SignModuleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Static initializers run before any instance constructor, so the parameterless
        /// constructor receives this message even though it is declared after it.
        /// </summary>
        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Sign exception has occured";
    }

}
