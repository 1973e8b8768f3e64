using System;

namespace PrireTec.Libraries.Math.Optimization
{
    /// <summary>
    /// Values are signs, so multiplying an objective by one lets a maximum be sought as a minimum
    /// of the negated value. NO_EXTREMUM (0) marks a search that found no bracket.
    /// </summary>
    [Serializable]
    public enum ExtremumTypes { MINIMUM = 1, MAXIMUM = -1, NO_EXTREMUM = 0 };
}
