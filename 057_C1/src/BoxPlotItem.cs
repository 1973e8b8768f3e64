using System;using System.Collections;using System.Collections.Generic;using System.Collections.ObjectModel;using System.ComponentModel;using System.Diagnostics.CodeAnalysis;using System.IO;using System.Linq;using System.Runtime.Serialization;using System.Security.Permissions;using System.Text;using C1.Chart;
/// <summary>
/// Holds box-and-whisker statistics for one series. Only values that pass DataUtils.IsValid are
/// kept, sorted ascending; with none left, Minimum, Maximum, the quartiles, Median and Mean are
/// NaN.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal class BoxPlotItem{
/// <summary>
/// Initializes a new instance of the <see cref="BoxPlotItem"/> class.
/// </summary>
/// <param name="source">The source.</param>
/// <param name="values">The values.</param>
/// <param name="calculation">The quartile calculation.</param>
/// <param name="notch">if set to <c>true</c> [notch].</param>
public BoxPlotItem(object source, List<double> values, QuartileCalculation calculation, bool notch)
{this.Source = source;  this.quartileCalculation = calculation;  this.Inliers = new List<double>();this.Outliers = new List<double>();this.SortedValues = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(values, i => DataUtils.IsValid(i)));this.SortedValues.Sort();
// SortedValues is ascending, so its first and last items are the minimum and maximum.
if (this.SortedValues.Count > 0){this.Minimum = System.Linq.Enumerable.First(this.SortedValues);this.Maximum = System.Linq.Enumerable.Last(this.SortedValues);}
else{this.Minimum = double.NaN;this.Maximum = double.NaN;}if (calculation == QuartileCalculation.ExclusiveMedian){this.FirstQuartile = this.GetExclusivePercentile(this.SortedValues, 0.25);this.Median = this.GetExclusivePercentile(this.SortedValues, 0.5);this.ThirdQuartile = this.GetExclusivePercentile(this.SortedValues, 0.75);}else{this.FirstQuartile = this.GetInclusivePercentile(this.SortedValues, 0.25);this.Median = this.GetInclusivePercentile(this.SortedValues, 0.5);this.ThirdQuartile = this.GetInclusivePercentile(this.SortedValues, 0.75);}
// Fences sit 1.5 interquartile ranges beyond the quartiles. For example, Q1 = 2 and Q3 = 6 give a
// range of 4 and fences at -4 and 12. If a quartile is NaN, both fences are NaN.
double range = Math.Abs(this.FirstQuartile - this.ThirdQuartile);double lowerFence = this.FirstQuartile - 1.5 * range;double upperFence = this.ThirdQuartile + 1.5 * range;
// Any comparison with a NaN fence is false, so when the quartiles are NaN every value becomes an
// inlier. Walking the sorted list keeps both lists sorted.
foreach (double value in this.SortedValues){if (value < lowerFence || value > upperFence) { this.Outliers.Add(value); } else { this.Inliers.Add(value); }}
// Whiskers are the smallest and largest inliers. With no inliers, FirstOrDefault and LastOrDefault
// give 0, not NaN.
LowerWhisker = System.Linq.Enumerable.FirstOrDefault(this.Inliers);this.UpperWhisker = System.Linq.Enumerable.LastOrDefault(this.Inliers);this.Mean = this.SortedValues.Count > 0 ? System.Linq.Enumerable.Average(this.SortedValues) : double.NaN;}
/// <summary> The number of summary values.</summary>
public const int Precision = 9;
/// <summary> Gets the lower whisker.</summary>
/// <value> The lower whisker.</value>
public double LowerWhisker{get { return lowerWhisker; } set { lowerWhisker = value; }}private double lowerWhisker;
/// <summary> Gets the upper whisker.</summary>
/// <value> The upper whisker.</value>
public double UpperWhisker{get { return upperWhisker; } set { upperWhisker = value; }}private double upperWhisker;
/// <summary> Gets the mean.</summary>
/// <value> The mean.</value>
public double Mean{get { return mean; } set { mean = value; }}private double mean;
/// <value> The q1.</value>
public double FirstQuartile{get { return firstQuartile; } set { firstQuartile = value; }}private double firstQuartile;
/// <value> The q3.</value>
public double ThirdQuartile{get { return thirdQuartile; } set { thirdQuartile = value; }}private double thirdQuartile;
/// <summary> Gets the median.</summary>
/// <value> The median.</value>
public double Median{get { return median; } set { median = value; }}private double median;
/// <summary> Gets the values inside the whiskers.</summary>
/// <value> The inliers.</value>
public List<double> Inliers{get { return inliers; } set { inliers = value; }}private List<double> inliers;
/// <summary> Gets the outliers.</summary>
/// <value> The outliers.</value>
public List<double> Outliers{get { return outliers; } set { outliers = value; }}private List<double> outliers;
/// <summary> Gets the source.</summary>
/// <value> The source.</value>
public object Source{get { return source; } set { source = value; }}private object source;
/// <summary> Gets the sorted values.</summary>
/// <value> The sorted values.</value>
public List<double> SortedValues{get { return sortedValues; } set { sortedValues = value; }}private List<double> sortedValues;
/// <summary>
/// Determines whether all statistics are valid.
/// </summary>
/// <returns><c>true</c> if all statistics are valid; otherwise, <c>false</c>.</returns>
public bool AllStatsValid(){return DataUtils.IsValid(LowerWhisker) && DataUtils.IsValid(this.UpperWhisker) && DataUtils.IsValid(this.FirstQuartile) && DataUtils.IsValid(this.ThirdQuartile) && DataUtils.IsValid(this.Median) && DataUtils.IsValid(this.Mean);}/// <summary>
/// Gets the percentile of sorted values, median included.
/// </summary>
/// <param name="values">The sorted values.</param>
/// <param name="percentile">The percentile.</param>
/// <returns>The percentile value.</returns>
private double GetInclusivePercentile(IList<double> values, double percentile)
{int count = values.Count;if (count < 2) { return double.NaN; }
// Uses a 1-based position (n - 1) * p + 1, interpolated between neighbours. For n = 4 and p =
// 0.25, the position is 1.75, so the result is values[0] + 0.75 * (values[1] - values[0]). Fewer
// than two values return NaN.
double position = (count - 1) * percentile + 1d;int index = (int)Math.Floor(position);double lower = values[index - 1];double fraction = position - index;return lower + (values[index] - lower) * fraction;}/// <summary>
/// Gets the percentile of sorted values, median excluded.
/// </summary>
/// <param name="values">The sorted values.</param>
/// <param name="percentile">The percentile.</param>
/// <returns>The percentile value.</returns>
private double GetExclusivePercentile(IList<double> values, double percentile)
{int count = values.Count;if (count < 3){return double.NaN;}
// When n + 1 is a multiple of 4, (n + 1) * p is whole for 0.25, 0.5 and 0.75, so the value is read
// directly. For n = 7 these are values[1], values[3] and values[5]. This branch also covers n = 3,
// where interpolation would read past the end.
if ((count + 1) % 4 == 0){return values[(int)((count + 1) * percentile) - 1];}
// Otherwise the result is interpolated at the 1-based position (n + 1) * p. For n = 5 and p =
// 0.25, the position is 1.5, giving the midpoint of values[0] and values[1]. Requiring at least
// three values keeps values[index] in range.
double position = (count + 1) * percentile;int index = (int)Math.Floor(position);double lower = values[index - 1];double fraction = position - index;return lower + (values[index] - lower) * fraction;}/// <summary>
/// Gets the minimum.
/// </summary>
/// <value>
/// The minimum.
/// </value>
public double Minimum { get { return minimum; } set { minimum = value; } }private double minimum;
/// <summary>
/// Gets the maximum.
/// </summary>
/// <value>
/// The maximum.
/// </value>
public double Maximum{get { return maximum; } set { maximum = value; }}private double maximum;
/// <summary>
/// Gets the summary values.
/// </summary>
/// <value>
/// The summary values.
/// </value>
public double[] SummaryValues {get{return new double[] { double.NaN, LowerWhisker, this.UpperWhisker, this.FirstQuartile, this.ThirdQuartile, this.Mean, this.Median, this.Minimum, this.Maximum  };}}private QuartileCalculation quartileCalculation;}
