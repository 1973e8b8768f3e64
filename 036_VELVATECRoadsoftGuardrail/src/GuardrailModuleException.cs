/*
 * Module-specific exception. The parameterless and message-only constructors chain to the
 * two-argument one, which supplies the default message and a null inner exception.
 */
#region

using System;

#endregion

namespace VELVATEC.Roadsoft.Guardrail
{

    internal class GuardrailModuleException : Exception
    {

        private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Guardrail exception has occured";

        public GuardrailModuleException() : this(_DefaultMessage, null)
        {

        }

        public GuardrailModuleException(string message) : this(message, null)
        {

        }

        public GuardrailModuleException(string message, Exception innerException) : base(message, innerException)
        {


        }

    }
}
