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

    /// <summary>One purpose of a rating (why a rating was taken) of zlkROAD_RatingPurpose.</summary>
    public class RatingPurposeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_RatingPurpose";   // name chosen: as the rating tables zlkROAD_SurfaceRating and zlkROAD_RatingStatus

        public RatingPurposeLookupValue() { }
        public RatingPurposeLookupValue(int id, string desc) : base(id, desc) { }
        public RatingPurposeLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    public partial class Lookups
    {
        private static DefaultLookup<RatingPurposeLookupValue> _RatingPurposeLookup;

        /// <summary>The rating purposes (zlkROAD_RatingPurpose).</summary>
        public static DefaultLookup<RatingPurposeLookupValue> RatingPurposeLookup
        { [System.Diagnostics.DebuggerStepThrough] get { return _RatingPurposeLookup ?? (_RatingPurposeLookup = new DefaultLookup<RatingPurposeLookupValue>(RatingPurposeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
    }
}
