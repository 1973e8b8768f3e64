/*
 * Exception that can carry the Interchange it concerns. The four shorter constructors each chain
 * into the three-argument one, supplying a default message, a null interchange or a null inner
 * exception as needed.
 */
using System;


namespace VELVATEC.Roadsoft.Interchange
{
	public class InterchangeException : Exception
	{
		private static string _DefaultMessage = "An unspecified Interchange exception has occured";

		/// <summary>
		/// Readonly, so it is fixed at construction and may be null.
		/// </summary>
		private readonly Interchange _Interchange;

		public InterchangeException()
			: this(_DefaultMessage, (Interchange)null, null)
		{ }

		public InterchangeException(string message)
			: this(message, (Interchange)null, null)
		{ }

		public InterchangeException(string message, Exception innerException)
			: this(message, (Interchange)null, innerException)
		{ }

		public InterchangeException(string message, Interchange interchange)
			: this(message, interchange, null)
		{ }

		public InterchangeException(string message, Interchange interchange, Exception innerException)
			: base(message, innerException)
		{
			_Interchange = interchange;
		}

		public Interchange Interchange
		{
			get { return _Interchange; }
		}
	}
}
