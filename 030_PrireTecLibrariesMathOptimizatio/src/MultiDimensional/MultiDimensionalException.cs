using System;

namespace PrireTec.Libraries.Math.Optimization.MultiDimensional
{
	
	/// <summary> Signals an exception occured within the boundaries of the Multidimensional algorithms.
	/// 
	/// </summary>
	public class MultiDimensionalException:System.SystemException
	{
		/// <summary>
		/// Raised for failures inside the multidimensional routines; it derives from
		/// SystemException.
		/// </summary>
		public MultiDimensionalException()
		{
		}
		
		public MultiDimensionalException(System.String s):base(s)
		{
		}
	}
}
