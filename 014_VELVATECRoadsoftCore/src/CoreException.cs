/*
 * Project-specific exception type. Its parameterless constructor falls back to a fixed default
 * message, and each constructor hands the message and any inner exception to Exception.
 */
using System;

namespace VELVATEC.Roadsoft.Core
{
	public class CoreException
		:Exception
	{
		public CoreException()
			:this(_DefaultMessage, null)
		{ }

		public CoreException(string message)
			:this(message, null)
		{ }

		public CoreException(string message, Exception innerException)
			:base(message, innerException)
		{ }

		
		static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Core exception has occured";
	}
}
