/*
 * Exception type for this library whose three constructors all end in the base Exception
 * constructor, supplying a fixed default message or a null inner exception when the caller omits
 * them.
 */
using System;

namespace VELVATEC.Roadsoft.Core.LDC
{
    public class CoreLDCException : Exception
    {
        #region Private/Static

        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Core.LDC exception has occured";

        #endregion


        #region Constructors

        public CoreLDCException()
            : this(_DefaultMessage)
        { }

        public CoreLDCException(string message)
            : this(message, null)
        { }

        public CoreLDCException(string message, Exception innerException)
            : base(message, innerException)
        { }

        #endregion
    }
}
