/*
 * Exception thrown for infeasible or unbounded problems and for empty coefficients or too few
 * positivity entries.
 */
using System;

namespace PrireTec.Libraries.Math.Optimization.LinearProgramming
{
	
	public class LinearProgrammingException:System.Exception
	{	
		public LinearProgrammingException():base()
		{
		}
		
		public LinearProgrammingException(System.String s):base(s)
		{
		}
	}
}
