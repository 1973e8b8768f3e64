using System;
using System.Runtime.Serialization;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// C1ChartDataConverterException class is used for error reporting in case
	/// of data conversion between different data types throws an error
	/// </summary>
	public class C1ChartDataConverterException : System.Exception
	{
		#region Constructor, Destructor
		/// <summary>
		/// Constructor1: Constructor that constructs an empty exception
		/// </summary>
		public C1ChartDataConverterException()
			: base()
		{
		}

		/// <summary>
		/// Constructor2: Constructor that constructs an exception that throws
		/// the message passed to the Message parameter
		/// </summary>
		/// <param name="message">Exception message</param>
		public C1ChartDataConverterException(string message):
			base (message)
		{
			// The exception is written to debug output when it is built while a debugger is
			// attached, even if it is caught later.
			if (System.Diagnostics.Debugger.IsAttached)
				System.Diagnostics.Debug.WriteLine(this.ToString());
		}

		/// <summary>
		/// Constructor3: Constructor that constructs an exception that throws
		/// the message passed to the Message parameter and the data value in src
		/// parameter
		/// </summary>
		/// <param name="message">Exception message</param>
		/// <param name="src">Data value that caused the exception</param>
		public C1ChartDataConverterException(string message,
			object src):
			base (message + " " + src.ToString())
		{
			if (System.Diagnostics.Debugger.IsAttached)
				System.Diagnostics.Debug.WriteLine(this.ToString());
		}

		/// <summary>
		/// Constructor4: Constructor that takes serialization information as parameter
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Stream context</param>
		protected C1ChartDataConverterException(SerializationInfo info,
			StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>
		/// Constructor5: Constructs the exception object by taking inner exception 
		/// as parameter
		/// </summary>
		/// <param name="message">Exception message</param>
		/// <param name="exc">Inner exception that is caught</param>
		public C1ChartDataConverterException(string message, Exception exc):
			base(message, exc)
		{
			if (System.Diagnostics.Debugger.IsAttached)
				System.Diagnostics.Debug.WriteLine(this.ToString());
		}
		#endregion Constructor, Destructor
	}
}
