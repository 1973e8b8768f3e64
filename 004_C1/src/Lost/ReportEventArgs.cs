using System;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// An error met while a report is made: the report raises <see cref="C1FlexReport.ReportError"/>
	/// with it, and throws the exception on unless a handler sets <see cref="Handled"/>.
	/// </summary>
	public class ReportErrorEventArgs : EventArgs
	{
		public ReportErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// A report event without data of its own.
	/// </summary>
	public class ReportEventArgs : EventArgs
	{
	}

	/// <summary>
	/// A request of the report's scripts for an object; the engine runs no scripts, so nothing
	/// raises it.
	/// </summary>
	public class ReportGetScriptObjectEventArgs : EventArgs
	{
	}
}
