using System;

namespace VELVATEC.Roadsoft.Crash.OM
{
	/// <summary>
	/// Signals that a crash object model exception has occured.
	/// </summary>
	public class CrashOMException : Exception
	{
		/// <summary>
		/// Shared by the parameterless constructor so a thrown instance always carries a message
		/// instead of the framework's generic text.
		/// </summary>
		private static string _DefaultMessage = @"An unspecified VELVATEC.Roadsoft.Crash.OM exception has occured";

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CrashOMException"/> class.
		/// </summary>
		public CrashOMException()
			: this(_DefaultMessage, null)
		{
			// no-op
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CrashOMException"/> class with a specified error message.
		/// </summary>
		/// <param name="message">The exception message.</param>
		public CrashOMException(string message)
			: this(message, null)
		{
			// no-op
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CrashOMException"/> class with a specified error message and a reference to the exception that caused this exception.
		/// </summary>
		/// <param name="message">The exception message.</param>
		/// <param name="innerException">The inner exception.</param>
		public CrashOMException(string message, Exception innerException)
			: base(message, innerException)
		{
			// no-op
		}
		#endregion
	}
}
