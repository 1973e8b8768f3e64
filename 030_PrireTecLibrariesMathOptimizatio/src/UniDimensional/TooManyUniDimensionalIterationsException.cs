/*
 * Exception that carries a partial result, either one double or a copied array of doubles;
 * whichever form the chosen constructor did not set keeps its default, 0 or null.
 */
using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	public class TooManyUniDimensionalIterationsException : System.SystemException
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
		
		public TooManyUniDimensionalIterationsException(double partial_result):base()
		{
			this.partial_result_double = partial_result;
		}

		public TooManyUniDimensionalIterationsException(double[] partial_result):base()
		{
			this.partial_result_array = new double[partial_result.Length];
			// Copying keeps the stored result independent of later changes to the caller's array.
			System.Array.Copy(partial_result, 0, this.partial_result_array, 0, partial_result.Length);
		}
	}
}
