/*
 * Exception type derived from SystemException, carrying only an optional message.
 */
using System;

namespace PrireTec.Libraries.Math.Optimization
{
	
	
	public class EasySolverException:System.SystemException
	{
		public EasySolverException()
		{
		}
		
		public EasySolverException(System.String s):base(s)
		{
		}
	}
}
