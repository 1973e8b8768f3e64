/*
 * Holds eight double coefficients, C0 to C7, in one value type that copies all eight on
 * assignment.
 */
using System.Drawing.Drawing2D;
using LorlaRel.RENNORIX;

namespace Internal {
	internal struct CoefficientSet
	{
		public double C0 ;
		public double C1 ;
		public double C2 ;
		public double C3 ;
		public double C4 ;
		public double C5 ;
		public double C6 ;
		public double C7 ;
	}
}
