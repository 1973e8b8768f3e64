using System;
namespace C1.Win.FlexViewer
{
	using C1.Win.BeldaTor;
	using System;

	/// <summary>
	/// Describes the OperationError event.
	/// </summary>
	public class OperationErrorEventArgs : EventArgs
	{
		private Exception exception;
		private FlexViewerErrorOperation operation;
		private string statusText;
		private bool throwException;
		private bool handled;
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="OperationErrorEventArgs"/> class.
		/// </summary>
		/// <param name="fvp"><see cref="C1FlexViewerPane"/> in which error occurred.</param>
		/// <param name="ex">The exception that caused the OperationError event.</param>
		/// <param name="operation">The operation during which the OperationError event was raised.</param>
		public OperationErrorEventArgs(C1FlexViewerPane fvp, Exception ex, FlexViewerErrorOperation operation)
		{
			this.exception = ex;
			this.operation = operation;
			// The inner exception's message is preferred, as it usually names the underlying
			// cause.
			if (ex.InnerException != null)
			{
				this.statusText = ex.InnerException.Message;
			}
			else
			{
				this.statusText = ex.Message;
			}
			// The message is wrapped in the localized error format; handlers may replace it
			// through StatusText.
			this.statusText = string.Format(fvp.MiscStrings.ErrorFmt, this.statusText);
		}
		/// <summary>
		/// Gets the exception associated with the error.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return this.exception;
			}
		}
		/// <summary>
		/// Gets the operation during which the error occurred.
		/// </summary>
		public FlexViewerErrorOperation Operation
		{
			get
			{
				return this.operation;
			}
		}
		/// <summary>
		/// Gets or sets the error message displayed on the status bar.
		/// </summary>
		public string StatusText
		{
			get
			{
				return this.statusText;
			}
			set
			{
				this.statusText = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the error should
		/// be thrown as an exception after the event is handled.
		/// </summary>
		public bool ThrowException
		{
			get
			{
				return this.throwException;
			}
			set
			{
				this.throwException = value;
			}
		}
		/// <summary>
		/// Indicates that the OperationError event is handled.
		/// </summary>
		/// <remarks>
		/// This property forces the event to be considered as handled
		/// and to not display an exception message if the event parameter's
		/// <see cref="ThrowException"/> property is set to false.
		/// </remarks>
		public bool Handled
		{
			get
			{
				return this.handled;
			}
			set
			{
				this.handled = value;
			}
		}
	}
}
