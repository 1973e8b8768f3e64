/*
 * Defines the counter type lookup value, stored in zlkTCount_CounterTypes, by overriding the
 * DefaultLookupValue members for table, shared lookup, 1 to 50 character limits and referring
 * column. Its sort clause is written inline in Lookups.CounterTypeLookup, not held here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class CounterTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkTCount_CounterTypes";

        public CounterTypeLookupValue()
        { }

        public CounterTypeLookupValue(int id, String desc)
            : base(id, desc)
        { }

        public CounterTypeLookupValue(int id, String abbr, String desc)
            : base(id, abbr, desc)
        { }

        [StringLength(50, MinimumLength = 1)]
        public override String Abbreviation { get { return base.Abbreviation; } set { base.Abbreviation = value; } }

        public override Int32 AbbreviationMaxLength { get { return 50; } }

        public override List<KeyValuePair<String, String>> Dependencies
        {
            // The CounterType column of TCOUNT_StationCount is the only listed reference to these
            // values; each get builds a new list.
            get { return new List<KeyValuePair<String, String>>() { new KeyValuePair<String, String>("TCOUNT_StationCount", "CounterType") }; }
        }

        [StringLength(50, MinimumLength = 1)]
        public override String Description { get { return base.Description; } set { base.Description = value; } }

        public override Int32 DescriptionMaxLength { get { return 50; } }

        public override IEnhancedLookup Lookup { get { return Lookups.CounterTypeLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
