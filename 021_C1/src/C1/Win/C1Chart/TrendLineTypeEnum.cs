namespace C1.Win.C1Chart
{
    /// <summary>
    /// Specifies the type of curve for trend lines.
    /// </summary>
    public enum TrendLineTypeEnum
    {
        /// <summary>
        /// Polynom displays a curve as "y = c + (b * x^1) + (a * x^2) + (p * x^3) + (r * x^4)"
        /// </summary>
        Polynom,

        /// <summary>
        /// Exponent displays a curve as "y = c * a^x"
        /// </summary>
        Exponent,

        /// <summary>
        /// Logarithmic displays a curve as "y = c + b * ln(x)"
        /// </summary>
        Logarithmic,

        /// <summary>
        /// Power displays a curve as "y = c * x^b"
        /// </summary>
        Power,

        /// <summary>
        /// Fourier uses Fast Fourier Transform.
        /// </summary>
        Fourier,

        /// <summary>
        /// MovingAverage doesn't use an algorithm but takes MA moving average as "ym += y / MA".
        /// </summary>
        MovingAverage,

        /// <summary>
        /// Average doesn't use an algorithm but takes the average of all values.
        /// </summary>
        Average,

        /// <summary>
        /// Minimum doesn't use an algorithm but takes the minimum of all values.
        /// </summary>
        Minimum,

        /// <summary>
        /// Maximum doesn't use an algorithm but takes the maximum of all values.
        /// </summary>
        Maximum,
    };
}
