/*
 * Holds the names of the statistical functions as string constants. Several values differ from
 * their member names: Mean is "Average", Maximum is "Max" and Minimum is "Min". Code that matches
 * function names must compare against these values, not against the member names.
 */
namespace Internal
{
  internal class StatisticalFunctionNames {

    #region Constants

    // Mean
    public const string Mean = "Average";

    // Count
    public const string Count = "Count";

    // CountMissings
    public const string CountMissings = "CountMissings";

    // Majority
    public const string Majority = "Majority";

    // Maximum
    public const string Maximum = "Max";

    // Median
    public const string Median = "Median";

    // Minimum
    public const string Minimum = "Min";

    // Minority
    public const string Minority = "Minority";

    // Percentile
    public const string Percentile = "Percentile";

    // Range
    public const string Range = "Range";

    // Sample
    public const string Sample = "Sample";

    // StandardDeviation
    public const string StandardDeviation = "StandardDeviation";

    //  Sum layer values
    public const string Sum = "Sum";

    // Variance
    public const string Variance = "Variance";

    // Variety
    public const string Variety = "Variety";

    // Unique
    public const string Unique = "Unique";
    #endregion
  }
}
