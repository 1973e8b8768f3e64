/*
 * Accumulates a stream of cell strings into summary values and keeps three views of them at once:
 * dates, while every value so far parses as one; text minimum and maximum; and numeric statistics
 * over the values that parse as numbers. GetAggregate derives results from the running sums.
 * FormatAggregate shows numeric results if any value was numeric, otherwise date results,
 * otherwise text results.
 */
using System;
using C1.Win.GaldaTia;

internal class AggregateAccumulator
{
  private string caption = string.Empty;
  private double sum;
  private double sumOfSquares;
  private double numericCount;
  private double count;
  private double dateCount;
  private double max;
  private double min;
  private string minText;
  private string maxText;
  private DateTime minDate;
  private DateTime maxDate;

  internal string Caption
  {
    get
    {
      return this.caption;
    }
    set
    {
      this.caption = value;
    }
  }

  public void AddValue(string a)
  {
    if (a == null || a.Length == 0)
      return;
    // Dates are tried only while every non-empty value so far has parsed as a date; one failure
    // sets dateCount to 0, which never again equals count, so later values are not tried.
    if (this.dateCount == this.count)
    {
      try
      {
        DateTime dateTime = DateTime.Parse(a);
        // The count check makes the first date seed both minDate and maxDate.
        if (this.count == 0.0 || dateTime < this.minDate)
          this.minDate = dateTime;
        if (this.count == 0.0 || dateTime > this.maxDate)
          this.maxDate = dateTime;
        ++this.dateCount;
      }
      catch
      {
        this.dateCount = 0.0;
      }
    }
    // count includes every non-empty value, numeric or not.
    this.count = this.count + 1.0;
    if (this.minText == null || string.Compare(a, this.minText) < 0)
      this.minText = a;
    if (this.maxText == null || string.Compare(a, this.maxText) > 0)
      this.maxText = a;
    double num = AggregateAccumulator.ParseNumber(a);
    if (double.IsNaN(num))
      return;
    // The first number seeds min and max, so the zero defaults never win.
    if (this.numericCount == 0.0)
      this.max = this.min = num;
    this.numericCount = this.numericCount + 1.0;
    this.sum += num;
    this.sumOfSquares += num * num;
    if (num < this.min)
      this.min = num;
    if (num <= this.max)
      return;
    this.max = num;
  }

  public static double ParseNumber(string a)
  {
    // A trailing percent sign scales the value, so "50%" becomes 0.5.
    bool toAdd = a.EndsWith("%");
    if (toAdd)
      a = a.Substring(0, a.Length - 1);
    double result;
    // Uses NumberStyles.Any with the current culture; unparsable text yields NaN, which AddValue
    // skips.
    if (!double.TryParse(a, System.Globalization.NumberStyles.Any, (IFormatProvider) null, out result))
      return double.NaN;
    if (toAdd)
      result /= 100.0;
    return result;
  }

  public double GetAggregate(AggregateEnum a)
  {
    switch (a)
    {
      case AggregateEnum.Sum:
        return this.sum;
      case AggregateEnum.Count:
        return this.count;
      case AggregateEnum.Average:
        if (this.numericCount == 0.0)
          return 0.0;
        return this.sum / this.numericCount;
      case AggregateEnum.Max:
        return this.max;
      case AggregateEnum.Min:
        return this.min;
      case AggregateEnum.VarPop:
        if (this.numericCount <= 1.0)
          return 0.0;
        double num1 = this.sum / this.numericCount;
        // Population variance is the mean of the squares minus the squared mean; for 2 and 4 that
        // is 20/2 - 3*3 = 1.
        double num2 = this.sumOfSquares / this.numericCount - num1 * num1;
        return num2;
      case AggregateEnum.StdPop:
        if (this.numericCount <= 1.0)
          return 0.0;
        return Math.Sqrt(this.GetAggregate(AggregateEnum.VarPop));
      case AggregateEnum.Var:
        if (this.numericCount <= 1.0)
          return 0.0;
        // Sample variance rescales the population variance by n/(n-1), so for 2 and 4 it is 1*2/1
        // = 2.
        return this.GetAggregate(AggregateEnum.VarPop) * this.numericCount / (this.numericCount - 1.0);
      case AggregateEnum.Std:
        if (this.numericCount <= 1.0)
          return 0.0;
        return Math.Sqrt(this.GetAggregate(AggregateEnum.Var));
      default:
        return 0.0;
    }
  }

  public string FormatAggregate(AggregateEnum a)
  {
    if (this.numericCount > 0.0)
    {
      // Numeric results use two decimals with thousands separators; Count is shown plain and
      // counts all non-empty values, not only the numeric ones.
      string format = "{0:#,##0.00}";
      if (a == AggregateEnum.Count)
        format = "{0}";
      return string.Format(format, (object) this.GetAggregate(a));
    }
    if (this.dateCount > 0.0)
    {
      string format = "{0:d}";
      switch (a)
      {
        case AggregateEnum.Max:
          return string.Format(format, (object) this.maxDate);
        case AggregateEnum.Min:
          return string.Format(format, (object) this.minDate);
        case AggregateEnum.Count:
          return this.dateCount.ToString();
      }
    }
    if (this.count > 0.0)
    {
      switch (a)
      {
        case AggregateEnum.Max:
          return this.maxText;
        case AggregateEnum.Min:
          return this.minText;
        case AggregateEnum.Count:
          return this.count.ToString();
      }
    }
    return string.Empty;
  }
}
