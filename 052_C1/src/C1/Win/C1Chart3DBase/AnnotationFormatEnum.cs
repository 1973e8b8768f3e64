using System;

namespace C1.Win.C1Chart3DBase
{
    /// <summary>
    /// Used in the <see cref="C1.Win.C1Chart.Axis.AnnoFormat"/> property to specify the annotation format style and in the <see cref="C1.Win.C1Chart.PieDataSeries.LabelsFormat"/> property to specify the pie chart label text format style.
    /// </summary>
    public enum AnnotationFormatEnum
    {
	    /// <summary>
	    /// Use Y axis format strings.
	    /// </summary>
	    NumericManual,

	    /// <summary>
	    /// Format as currency in user's locale.
	    /// For example, in the United States, this method formats the number as U.S. currency.
	    /// </summary>
	    NumericCurrency,

	    /// <summary>
	    /// Format as a fixed-point number with the precision you specify.
	    /// </summary>
	    NumericGeneral,

	    /// <summary>
	    /// Format as exponential notation, as in 1.0125010e+002
	    /// </summary>
	    NumericExponential,

	    /// <summary>
	    /// Format as a percentage of the number
	    /// </summary>
	    NumericPercentage,

	    /// <summary>
	    /// Format as a text value that is round-trippable using 
	    /// the <see cref="Double.Parse(System.String)"/> method.
	    /// </summary>
	    NumericRoundtrip,

	    /// <summary>
	    /// Format as a hexadecimal value. Negative numbers are treated
	    /// as unsigned numbers, which simply means that the number is
	    /// formatted in two's complement form. 
	    /// </summary>
	    NumericHexadecimal,

	    /// <summary>
	    /// Format the number as a <see cref="System.String"/> using a manual format string.
	    /// </summary>
	    DateManual,

	    /// <summary>
	    /// Format as <see cref="System.DateTimeFormatInfo.ShortDatePattern"/> in the user's locale.
	    /// </summary>
	    DateShort,

	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormatInfo.LongDatePattern"/> in the user's locale.
	    /// </summary>
	    DateLong,

	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormatInfo.ShortDatePattern"/> plus 
	    /// the <see cref="System.DateTimeFormatInfo.LongTimePattern"/> pattern in the user's locale.
	    /// </summary>
	    DateFullShortTime,

	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormatInfo.LongDatePattern"/> plus 
	    /// the <see cref="System.DateTimeFormatInfo.LongTimePattern"/> pattern in the user's locale.
	    /// </summary>
	    DateFull,

	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormatInfo.ShortDatePattern"/> plus 
	    /// the <see cref="System.DateTimeFormatInfo.ShortTimePattern"/> pattern in the user's locale.
	    /// </summary>
	    DateGeneralShortTime,
	    
	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormatInfo.ShortDatePattern"/> plus 
	    /// the <see cref="System.DateTimeFormatInfo.LongTimePattern"/> pattern in the user's locale.
	    /// </summary>
	    DateGeneral,
	    
	    /// <summary>
	    /// Format as a shortened
	    /// <see cref="System.DateTimeFormatInfo.MonthDayPattern"/> in the user's locale.
	    /// </summary>
	    DateMonth,
	    
	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormat.RfcDate"/>.
	    /// </summary>
	    DateRFC1123,

	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormat.SortableDateTime"/>.
	    /// </summary>
	    DateSortable,

	    /// <summary>
	    /// Format as the timestamp <see cref="System.DateTimeFormatInfo.ShortTimePattern"/> in the user's locale.
	    /// </summary>
	    DateShortTime,

	    /// <summary>
	    /// Format as the timestamp <see cref="System.DateTimeFormatInfo.LongTimePattern"/> in the user's locale.
	    /// </summary>
	    DateLongTime,

	    /// <summary>
	    /// Format as a <see cref="System.DateTimeFormat.UniversalSortableDateTime"/>.
	    /// </summary>
	    DateUniversalSortable,

	    /// <summary>
	    /// Format as an uppercase <see cref="System.DateTimeFormatInfo.UniversalDateTimePattern"/> in the user's locale. 
	    /// </summary>
	    DateUniversal,

	    /// <summary>
	    /// Format as a shortened
	    /// <see cref="System.DateTimeFormatInfo.YearMonthPattern"/> in the user's locale.
	    /// </summary>
	    DateYear,
    };
}
