/*
 * Exception that carries a message plus an arbitrary object, supplied at construction, in the
 * public ExceptionValue field.
 */
using System;
using System.ComponentModel;

namespace C1.Win.C1Chart
{
	#region Exceptions

	[EditorBrowsable(EditorBrowsableState.Never)]
	public class C1ChartDataConverterException : Exception 
	{
		public object ExceptionValue;
		public C1ChartDataConverterException(string msg, object val) : base(msg) 
		{ 
			this.ExceptionValue = val; 
		}
	}

	#endregion
}
