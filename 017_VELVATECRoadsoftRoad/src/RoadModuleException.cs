/*
 * Defines the Road module's exception type, whose constructors all chain to the base constructor
 * taking a message and inner exception, supplying a default message or a null inner exception when
 * the caller omits them.
 */
using System;

namespace VELVATEC.Roadsoft.Road
{

	// ---------------------------------------------------------------------------------------
	/// <summary>
	/// Generic exception thrown by Road Module
	/// </summary>
	// ---------------------------------------------------------------------------------------
	internal class RoadModuleException : Exception
	{
		#region Constructors
		// --------------------------------------------------------------------------------------
		public RoadModuleException()
			: this(
			_DefaultMessage,
			(Exception)null)
		{
		}

		// --------------------------------------------------------------------------------------
		public RoadModuleException(string message)
			: this(message, (Exception)null)
		{
		}

		// --------------------------------------------------------------------------------------
		public RoadModuleException(string message,
			Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Text used by the parameterless constructor. As a static field initializer, it is
		/// assigned before the first instance is built, so it is already set when that constructor
		/// reads it.
		/// </summary>
		private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Road exception has occured";

		#endregion Constructors
	}
}
