using System;

namespace PrireTec.Libraries.Math.Optimization.MultiDimensional
{
	
	/// <summary> Exception thrown when a multidimensional function thows an exception for a given argument
	/// 
	/// </summary>
	public class InvalidMultiDimensionalFunctionException:System.SystemException
	{
		public virtual double Value
		{
			get
			{
				return invalid_value;
			}
			
		}
		public virtual double[] XArray
		{
			get
			{
				return invalid_x_array;
			}
			
		}
		public virtual double[] ValueArray
		{
			get
			{
				return invalid_value_array;
			}
			
		}
		/// <summary>
		/// Set only by the value constructor; after the nabla constructor it stays 0.
		/// </summary>
		internal double invalid_value;
		
		/// <summary> An invalid point for which the MultiDimensionalFunction's values can't be computed</summary>
		internal double[] invalid_x_array;
		
		/// <summary> The corresponding nabla vector</summary>
		internal double[] invalid_value_array;

		/// <summary> Constructor indicating a bad value for the given point.
		/// 
		/// </summary>
		/// <param name="value_Renamed">a function value
		/// </param>
		/// <param name="x">a point in the function's domain
		/// </param>
		public InvalidMultiDimensionalFunctionException(double value_Renamed, double[] x)
		{
			invalid_value = value_Renamed;
			// Both constructors clone x, so later changes to the caller's array do not alter the
			// point recorded here; a null x throws NullReferenceException.
			invalid_x_array = (double[]) x.Clone();
		}
		
		/// <summary> Constructor indicating a bad nabla vec for the given point.
		/// 
		/// </summary>
		/// <param name="nabla">nabla vector
		/// </param>
		/// <param name="x">a point in the function's domain
		/// </param>
		public InvalidMultiDimensionalFunctionException(double[] nabla, double[] x)
		{
			invalid_x_array = (double[]) x.Clone();
			// nabla is cloned as well; invalid_value stays 0 on this path, so read ValueArray
			// rather than Value.
			invalid_value_array = (double[]) nabla.Clone();
		}
	}
}
