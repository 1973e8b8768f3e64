using System;

namespace DALRINOR.Common
{
	/// <summary>
	/// Thrown when an argument names something the called object does not hold.
	/// </summary>
	public class InvalidArgumentException : ArgumentException
	{
		public InvalidArgumentException(string message)
			: base(message)
		{
		}
	}
}
