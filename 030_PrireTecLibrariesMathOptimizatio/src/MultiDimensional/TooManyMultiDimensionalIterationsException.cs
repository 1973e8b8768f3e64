/*
 * Exception that carries a partial result, either one double or an array of doubles, depending on
 * which constructor built it; the property for the other form keeps its default, 0 or null.
 */
using System;
	
namespace PrireTec.Libraries.Math.Optimization.MultiDimensional
{
	
	public class TooManyMultiDimensionalIterationsException : System.SystemException
	{
		private double partial_result_double;
		private double[] partial_result_array;
		
		virtual public double PartialResultDouble
		{
			get
			{
				return partial_result_double;
			}
			
		}
		virtual public double[] PartialResultArray
		{
			get
			{
				return partial_result_array;
			}
			
		}
		
		public TooManyMultiDimensionalIterationsException(double partial_result) : base()
		{
			this.partial_result_double = partial_result;
		}
		
		public TooManyMultiDimensionalIterationsException(double[] partial_result) : base()
		{
			this.partial_result_array = new double[partial_result.Length];
			// The array is copied here, so later changes to the caller's array do not reach the
			// stored partial result.
			System.Array.Copy(partial_result, 0, this.partial_result_array, 0, partial_result.Length);
		}
	}
}
