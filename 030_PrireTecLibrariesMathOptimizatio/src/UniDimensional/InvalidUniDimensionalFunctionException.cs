using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	
	/// <summary> Exception thrown when an algorithm tries to refer to an incorrect value
	/// (i.e. NaN) or to a value that can't be computed (an exception is thrown).
	/// 
	/// </summary>
	public class InvalidUniDimensionalFunctionException:System.SystemException
	{
		public virtual double Value
		{
			get
			{
				return invalid_value;
			}
			
		}
		public virtual double X
		{
			get
			{
				return invalid_x;
			}
			
		}
		/// <summary>
		/// Both fields default to 0 when not given, so X reads 0 after the one-argument
		/// constructor.
		/// </summary>
		internal double invalid_value;
		internal double invalid_x;
		
		/// <summary> Constructor indicating a bad value for a given argument.
		/// </summary>
		public InvalidUniDimensionalFunctionException(double value_Renamed)
		{
			invalid_value = value_Renamed;
		}

		/// <summary> Constructor indicating a bad value for a given argument.
		/// </summary>
		public InvalidUniDimensionalFunctionException(double value_Renamed, double x)
		{
			invalid_value = value_Renamed;
			invalid_x = x;
		}
	}
}
