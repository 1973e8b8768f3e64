/*
 * Carries a barcode encoding failure to event handlers. The constructor copies the message, the
 * exception and its error code, and a handler may then replace the text or ask for the exception
 * to be thrown.
 */
using System;
using C1.BarCode;

namespace C1.Win.BarCode
{
	#region //* EncodingErrorEventArgs class
	/// <summary>
	/// Provides data for barcode encoding error events.
	/// </summary>
	public class EncodingErrorEventArgs : EventArgs
	{
		bool _throwException;
		public EncodingErrorEventArgs(BarCodeException exception)
		{
			Text = exception.Message;
			Exception = exception;
			ErrorCode = exception.ErrorCode;
		}

		public Exception Exception { get; private set; }

		public string Text { get; set;}

		public BarCodeException.EnumErrorCode ErrorCode { get; private set; }

		public bool ThrowException
		{
			get { return _throwException; }
			set {
				// A request to throw is rejected only when no exception is stored, and setting
				// false is always accepted.
				if (value && Exception == null)
				{
					throw new ArgumentException("Cannot Throw Null Exception");
				}
				_throwException = value;
			}
		}
	}
	#endregion //* EncodingErrorEventArgs class
}
