/*
 * Exception raised by the one-dimensional routines, with or without a message.
 */
using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	public class UniDimensionalException : System.SystemException
	{
		public UniDimensionalException():base() {}
		public UniDimensionalException(string s):base(s){}
	}
}
