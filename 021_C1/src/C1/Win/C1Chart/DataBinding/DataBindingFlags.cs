using System.Runtime.CompilerServices;

namespace C1.Win.C1Chart.DataBinding
{
	/// <summary>
	/// The bind source mode describes details of how a C1Chart operates in relation to  
	/// the related DataSource and DataMember properties. It specifies whether data are copied into the internal 
	/// object model after each Binding (the default <see cref="DataBindingFlags.Default"/>) or whether the Internal 
	/// ObjectModel are cleared before each Binding
	/// event (the <see cref="DataBindingFlags.SingleSeries"/>).
	/// <seealso cref="DataBindingHandler"/>
	/// </summary>
	public enum DataBindingFlags
	{
		/// <summary>
		/// Indicates the default flag.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Specifies that data copied into the internal object model after each Binding. When copied, this data
		/// is unrelated to the original data source. 
		/// </summary>
		KeepData = 1,

		/// <summary>
		/// Clears the Internal ObjectModel of a C1Chart before each data-binding event 
		/// (a change to <see cref="C1Chart.DataSource"/> or <see cref="C1Chart.DataMember"/>)
		/// and does not automatically use the second data series (that is, it ignores <see cref="ChartDataSeries.Y2Values"/>
		/// values found in the data source). It synchronizes chart text with the text displayed in the caption bar of the series data grid
		/// window (that is, it applies the string values in the <b><i>Label</i></b>
		/// columns of a data source and these string values are used, for example, in pie and LineMarker chart 
		/// legends and in pop-up text labels for points). It also adjusts points plotted
		/// by charts, changing <see cref="C1.Win.C1Chart.ChartGroup.Compass"/> and axis settings to try to maintain the current layout of
		/// the chart. (If you only want to synchronize the text in the chart and change nothing else, 
		/// set <see cref="Axis.AutoMin"/>, <see cref="Axis.AutoMax"/>, and <see cref="ChartGroup.Compass"/> to <b>False</b> before calling <b>DataBindByCollection</b>.)
		/// <seealso cref="DataBindingHandler"/>
		/// </summary>
		SingleSeries = 0x2,

		/// <summary>
		/// Uses first and second groups of series as first and second groups of chart series.
		/// </summary>
		UseSecongGroup = 0x4,
	}

	

}
