using System;

namespace PrireTec.Libraries.Math.Optimization
{
    /// <summary>
    /// Values are signs, so multiplying an objective by one lets a maximum be sought as a minimum
    /// of the negated value.
    /// </summary>
    [Serializable]
    public enum ExtremumTypes { MINIMUM = 1, MAXIMUM = -1 };
}
