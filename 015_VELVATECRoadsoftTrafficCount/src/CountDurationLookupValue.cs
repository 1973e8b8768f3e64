/*
 * Describes one row of the count-duration lookup table. It names that table and limits
 * abbreviation and description to 1–50 characters, both through the validation attributes and
 * through the max-length overrides. Lookup points back to the shared Lookups.CountDurationLookup
 * collection. Dependencies names the station-count table column that holds these codes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountDurationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkTCount_Durations";
        /// <summary>
        /// Sort clause that gives the row described 'Undefined' key 2 and every other row key 1, so
        /// it lists last; the leading space lets it be appended straight after a query.
        /// </summary>
        public const string ORDERING = " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END";
        public CountDurationLookupValue() { }
        public CountDurationLookupValue(int id, string desc) : base(id, desc) { }
        public CountDurationLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }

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
            // A new list is built on every read, so changing the returned list has no effect on
            // later reads.
            get { return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("TCOUNT_StationCount", "Duration") }; }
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
            get { return Lookups.CountDurationLookup; }
        }
        public override string Table
        {
            get { return TABLE; }
        }
    }
}
