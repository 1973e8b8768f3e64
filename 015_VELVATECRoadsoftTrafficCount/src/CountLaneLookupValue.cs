/*
 * Describes one row of the count-lane lookup table. It names that table and limits abbreviation
 * and description to 1–50 characters, through both the validation attributes and the max-length
 * overrides. Lookup refers to the shared Lookups.CountLaneLookup. Dependencies names the
 * station-count column that stores lane codes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountLaneLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkTCount_Lanes";
        /// <summary>
        /// Sort clause that gives the 'Undefined' row key 2 and all others key 1, so it lists last;
        /// the leading space lets it follow a query directly.
        /// </summary>
        public const string ORDERING = " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END";
        public CountLaneLookupValue() { }
        public CountLaneLookupValue(int id, string desc) : base(id, desc) { }
        public CountLaneLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }

        [StringLength(50, MinimumLength = 1)]
        public override string Abbreviation
        {
            get { return base.Abbreviation; }
            set { base.Abbreviation = value; }
        }
        public override int AbbreviationMaxLength
        {
            get { return 50; }
        }
        public override List<KeyValuePair<string, string>> Dependencies
        {
            // Builds a fresh list on each read, so callers may change it freely.
            get { return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("TCOUNT_StationCount", "CountLane") }; }
        }
        [StringLength(50, MinimumLength = 1)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }
        public override int DescriptionMaxLength
        {
            get { return 50; }
        }
        public override IEnhancedLookup Lookup
        {
            get { return Lookups.CountLaneLookup; }
        }
        public override string Table
        {
            get { return TABLE; }
        }
    }
}
