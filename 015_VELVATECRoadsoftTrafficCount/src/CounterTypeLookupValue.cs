/*
 * Describes one row of the counter-type lookup table. It names the table, limits abbreviation and
 * description to 1–50 characters through the attributes and the max-length overrides, and links
 * back to Lookups.CounterTypeLookup. Dependencies points at the station-count column that uses
 * these codes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CounterTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkTCount_CounterTypes";
        public CounterTypeLookupValue() { }
        public CounterTypeLookupValue(int id, string desc) : base(id, desc) { }
        public CounterTypeLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }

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
            // A new list on each read, naming the station-count table and its CounterType column.
            get { return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("TCOUNT_StationCount", "CounterType") }; }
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
            get { return Lookups.CounterTypeLookup; }
        }
        public override string Table
        {
            get { return TABLE; }
        }
    }
}
