using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;


namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides information about the statistics for a set of data plotted.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RegressionStatistics
	{
		/// <summary>
		/// Fields are internal so the regression code in this assembly fills them; the public
		/// surface is read-only.
		/// </summary>
		public RegressionStatistics() { }

		/// <summary>
		/// Slot order within the array is not fixed by this class; callers assign it.
		/// </summary>
		internal double[] CoeffArray; // linear regression
		internal double SsrValue; // ssr: sum of squares regression
		internal double SseValue; // sse: sum of squares error
		internal double SeyValue; // sey: standard error of y estimate
		internal double RsqValue; // rsq: Coefficient of determination
		/// <summary>
		/// Stored as an int, unlike the other results, which are doubles.
		/// </summary>
		internal int DfCount;	// df: degree of freedom
		internal double FStatValue;	// F Statistics

		/// <summary>
		/// The sum of squares due to regression.
		/// </summary>
		[LocalizedDescription("Gets the sum of squares due to regression.")]
		public double Ssr{ get{ return SsrValue; } }

		/// <summary>
		/// The sum of squares due to error.
		/// </summary>
		[LocalizedDescription("Gets the sum of squares due to error.")]
		public double Sse{ get{ return SseValue; } }

		/// <summary>
		/// The standard error for the y estimate.
		/// </summary>
		[LocalizedDescription("Gets the standard error for the y estimate.")]
		public double Sey{ get{ return SeyValue; } }

		/// <summary>
		/// The coefficients of regression equation.
		/// </summary>
		[LocalizedDescription("Gets the coefficients of regression equation.")]
		public double[] Coeffs{ get{ return CoeffArray; } }

		/// <summary>
		/// The degree of freedom.
		/// </summary>
		[LocalizedDescription("Gets the degrees of freedom.")]
		public int DF{ get{ return DfCount; } }

		/// <summary>
		/// The Coefficient of determination(R-squared).
		/// </summary>
		[LocalizedDescription("Gets the coefficient of determination(R-squared).")]
		public double Rsq{ get{ return RsqValue; } }

		/// <summary>
		/// F-statistic.
		/// </summary>
		[LocalizedDescription("Gets the F-observed(F-statistic) value.")]
		public double F{ get{ return FStatValue; } }
	}
}
