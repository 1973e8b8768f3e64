using System.ComponentModel;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents options of a trend line.
	/// </summary>
	/// <remarks>
	/// Trend lines allow you to visually identify trends in your data. You can add trend lines
	/// to one or more data series in your chart.
	/// </remarks>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RegressionOptions
	{
		#region ** fields
		/// <summary>
		/// The options hold no state of their own. Every property reads and writes the owning
		/// TrendLine, so changes made here and on the line are the same values.
		/// </summary>
		private TrendLine _trendLine;
		#endregion ** fields

		#region ** constructor
		/// <summary>
		/// Created only inside the assembly, always tied to one TrendLine.
		/// </summary>
		internal RegressionOptions(TrendLine tl)
		{
			_trendLine = tl;
		}
		#endregion ** constructor

		/// <summary>
		/// Gets or sets the number of terms in regression equation. Only for polynomial and Fourier trend lines.
		/// </summary>
		[LocalizedDescription("Gets or sets the number of terms in regression equation. Only for polynomial and Fourier trend lines.")]
		[DefaultValue(2)]
		public int NumTerms
		{
			get
			{
				// Used only by polynomial and Fourier lines; other trend types ignore it. The
				// example sets 3 terms for a quadratic.
				return _trendLine.NumTerms;
			}
			set
			{
				// Forwarded unchanged; any range checking or refit is left to TrendLine.NumTerms.
				_trendLine.NumTerms = value;
			}
		}		

		/// <summary>
		/// Gets or sets whether the trend line uses YIntercept property. Only for polynomial trend line.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the trend line uses YIntercept property. Only for polynomial trend line.")]
		[DefaultValue(false)]
		public bool UseYIntercept
		{
			get
			{
				// YIntercept has an effect only while this is true, and only for polynomial lines.
				return _trendLine.UseYIntercept;
			}
			set
			{
				_trendLine.UseYIntercept = value;
			}
		}

		/// <summary>
		/// Gets or sets the y value at which trend line intercepts x=0 line. Only for polynomial trend line.
		/// </summary>
		/// <example>
		/// The following code example demonstrates how to create a new TrendLine for C1Chart. 
		/// The new TrendLine is added to <see cref="ChartGroup"/> and initialized to be quadratic 
		/// polynomial trend line with Y-intercept forced to -0.5.
		/// <code lang="Visual Basic">
		/// Private Sub InitChart()
		///     Me.SuspendLayout()
		///     
		///     Me.C1Chart1.ChartGroups(0).Data.Y(0) = 0.0
		///     Me.C1Chart1.ChartGroups(0).Data.Y(1) = 1.0
		///     Me.C1Chart1.ChartGroups(0).Data.Y(2) = 2.0
		///     
		///     Dim tl As TrendLine = Me.C1Chart1.ChartGroups(0).TrendLines.AddNewTrendLine()
		///     
		///     tl.TrendType = TrendTypeEnum.Polynomial
		///     tl.RegressionOptions.NumTerms = 3
		///     tl.RegressionOptions.UseYIntercept = true
		///     tl.RegressionOptions.YIntercept = -0.5
		///     
		///     Me.ResumeLayout()
		///     Me.C1Chart1.Invalidate()
		/// End Sub
		/// 'InitChart
		/// </code>
		/// <code lang="C#">
		/// private void InitChart() 
		/// {
		///     this.SuspendLayout();
		///     
		///     this.c1Chart1.ChartGroups[0].Data.Y[0] = 0;
		///     this.c1Chart1.ChartGroups[0].Data.Y[1] = 1;
		///     this.c1Chart1.ChartGroups[0].Data.Y[2] = 2;
		/// 
		///     TrendLine tl = this.c1Chart1.ChartGroups[0].TrendLines.AddNewTrendLine();
		///     
		///     tl.TrendType = TrendTypeEnum.Polynomial;
		///     tl.RegressionOptions.NumTerms = 3;
		///     tl.RegressionOptions.UseYIntercept = true;
		///     tl.RegressionOptions.YIntercept = -0.5;
		///     
		///     this.ResumeLayout();
		///     this.c1Chart1.Invalidate();
		/// }
		/// </code>
		/// </example>
		[LocalizedDescription("Gets or sets the y value at which trend line intercepts x=0 line. Only for polynomial trend line.")]
		[DefaultValue(0.0d)]
		public double YIntercept
		{
			get
			{
				// With the default of 0, a line using it is forced through the origin.
				return _trendLine.YIntercept;
			}
			set
			{
				// Forwarded as is; the value is not used unless UseYIntercept is also set.
				_trendLine.YIntercept = value;
			}
		}
	}
}
