/*
 * A GPS error type with the three usual constructors chained in sequence: the parameterless one
 * uses DEFAULT_ERROR_MESSAGE, and the message-only one passes a null inner exception.
 */
using System;

namespace DALRINOR.GPS
{
    public class VelvatecGpsException :
        System.Exception
    {
        public static readonly string DEFAULT_ERROR_MESSAGE = "A GPS related exception has occured.";

        #region Public Constructors
        public VelvatecGpsException()
            : this(DEFAULT_ERROR_MESSAGE) { }
        public VelvatecGpsException(string message)
            : this(message, null) { }
        public VelvatecGpsException(string message, Exception innerException)
            : base(message, innerException) { }
        #endregion
    } // class VelvatecGpsException
} // namespace DALRINOR.GPS
