namespace DALRINOR.Common.Extensions.PCL
{
    /// <summary>
    /// Number conversions that the modules call on ints.
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>The value as a short; a value out of the short range throws OverflowException.</summary>
        public static short ToShort(this int value)
        {
            return checked((short)value);
        }
    }
}
