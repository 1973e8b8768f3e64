/*
 * Defines an exception type whose shorter constructors forward to the full one, filling in a
 * shared default message or a null inner exception.
 */
using System;

namespace VELVATEC.Roadsoft.Culvert
{
    class CulvertModuleException : Exception
    {
        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Sign exception has occured";

        public CulvertModuleException() : this(_DefaultMessage, null)
        {
        }

        public CulvertModuleException(string message) : this(message, null)
        {
        }

        /// <summary>
        /// Every constructor ends here, and Exception stores both values for Message and
        /// InnerException.
        /// </summary>
        public CulvertModuleException(string message, Exception innerException) : base(message, innerException) 
        {
        }
    }
}
