/*
 * Wraps a one-variable function so that callers always get a finite number or an exception.
 * Infinite arguments and results are clamped to double.MaxValue or double.MinValue. A NaN argument
 * becomes MaxValue. A NaN result, including one left by a swallowed exception, raises
 * InvalidUniDimensionalFunctionException with the argument.
 */
using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
    [Serializable]
	public class SafeFunction
	{
		private UniDimensionalFunction function = null;
		
		public SafeFunction(UniDimensionalFunction f)
		{
			function = f;
		}
		
		public static double safeConvert(double x)
		{
			if (x == double.PositiveInfinity)
				x = double.MaxValue;
			
			if (x == double.NegativeInfinity)
				x = double.MinValue;
			
			if (Double.IsNaN(x)) 
				x = double.MaxValue;
			return x;
		}
		
		/// <summary>
		/// Static, so it counts every f and fd call across all instances.
		/// </summary>
		public static int count = 0;
		
		public virtual double f(double x)
		{
			count++;
			x = safeConvert(x);
			double r = double.NaN;
			try 
			{
				// Any exception from the function is swallowed, leaving r as NaN, which is then
				// reported below as an invalid result at x.
				r = ((UniDimensionalFunction) function).GetValueAt(x);
			}
			catch (System.Exception) { }

			if (r == double.PositiveInfinity)
				return double.MaxValue;
			else if (r == double.NegativeInfinity)
				return double.MinValue;
			else if (double.IsNaN(r))
				throw new InvalidUniDimensionalFunctionException(r, x);
			else
				return r;
		}
		
		public virtual double fd(double x)
		{
			count++;
			x = safeConvert(x);
			double r = double.NaN;
			try 
			{
				// If the wrapped function is not a Derivative, the cast throws, r stays NaN, and
				// InvalidUniDimensionalFunctionException follows.
				r = ((Derivative) function).GetDerivativeAt(x);
			}
			catch (System.Exception) { }
			
			if (r == double.PositiveInfinity)
				return double.MaxValue;
			else if (r == double.NegativeInfinity)
				return double.MinValue;
			else if (Double.IsNaN(r))
				throw new InvalidUniDimensionalFunctionException(r, x);
			else
				return r;
		}
	}
}
