using System;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// General error for the guardrail object model; the database error, if any, is the inner
    /// exception.
    /// </summary>
    public class GuardrailOMException : Exception
    {
        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Guardrail.OM exception has occured";

        public GuardrailOMException() : this(_DefaultMessage, default(Exception)) { }

        public GuardrailOMException(string message) : this(message, default(Exception)) { }

        public GuardrailOMException(string message, Exception innerException) : base(message, innerException) { }
    }
}
