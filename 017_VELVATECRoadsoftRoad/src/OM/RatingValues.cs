using System;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A PASER rating of a non-paved surface, stored in the same rating column as
    /// <see cref="PavementPaserRatings"/>. Only the names the files use stand here; their codes stand in
    /// no file.
    /// </summary>
    public enum NonPavementPaserRatings
    {
        NoRating = 0,       // the same code as PavementPaserRatings.NoRating (the rating edit form relies on it)
        Fair = 3,           // chosen code
        Undefined = 255     // chosen code
    }

    /// <summary>The purposes of a rating that the code names (codes of the rating purpose lookup).</summary>
    public enum PurposeLookupValues
    {
        Validated = 1       // chosen code
    }

    /// <summary>One purpose of a rating (why a rating was taken).</summary>
    public class RatingPurposeLookupValue : DefaultLookupValue
    {
        public RatingPurposeLookupValue() { }
        public RatingPurposeLookupValue(int id, string desc) : base(id, desc) { }
        public RatingPurposeLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    public partial class Lookups
    {
        /// <summary>The rating purposes.</summary>
        public static DefaultLookup<RatingPurposeLookupValue> RatingPurposeLookup
        { get { throw new NotSupportedException("The table of Lookups.RatingPurposeLookup is lost."); } }
    }
}
