/*
 * Defines the driveway module's exception. The parameterless and message-only constructors chain
 * to the full constructor, passing the fixed default message or a null inner exception.
 */
using System;

namespace VELVATEC.Roadsoft.Driveway
{
	class DrivewayModuleException : Exception
	{
		private static String _DefaultMessage = "A VELVATEC.Roadsoft.Driveway exception has occured";
		public DrivewayModuleException() : this(_DefaultMessage, null) { }
		public DrivewayModuleException(string message) : this(message, null) { }
		public DrivewayModuleException(string message, Exception innerException) : base(message, innerException)
		{

		}
	}
}
