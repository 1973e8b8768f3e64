namespace VELVATEC.Roadsoft.Core
{ 
    public static class TravelerMapExtensions
    {
        /// <summary>
        /// Converts traveler units (out of 100,000) to actual miles based on the corridor length.
        /// </summary>
        /// <param name="travelerUnits">Unit location (0 - 100,000)</param>
        /// <param name="maxLength">Total length of corridor in miles</param>
        /// <returns>Position in miles</returns>
        public static double ToMileFromTravelers(this double travelerUnits, double maxLength)
        {
            // Worked example: 50,000 units on a 2.5-mile corridor gives 0.5 × 2.5 = 1.25,
            // formatted "1.250" and parsed back to 1.25 miles.
            return double.Parse(((travelerUnits / 100_000.0) * maxLength).ToString("0.000"));
        }

        /// <summary>
        /// Converts miles to traveler units (0 - 100,000) based on corridor length.
        /// </summary>
        public static double ToTravelerFromMiles(this double miles, double maxLength)
        {
            // A maxLength of zero gives infinity or NaN rather than an error, and results are not
            // rounded.
            return (miles / maxLength) * 100_000.0;
        }
    }
}
