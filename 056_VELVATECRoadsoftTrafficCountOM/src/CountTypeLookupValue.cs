/*
 * Defines the count type lookup value, stored in zlkTCount_CountTypes, with the same overrides as
 * the other traffic count lookup values: table, shared lookup, 1 to 50 character limits and the
 * referring column. It declares no ORDERING, because Lookups passes its own sort clause when it
 * builds CountTypeLookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class CountTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkTCount_CountTypes";

        public CountTypeLookupValue()
        { }

        public CountTypeLookupValue(int id, String desc)
            : base(id, desc)
        { }

        public CountTypeLookupValue(int id, String abbr, String desc)
            : base(id, abbr, desc)
        { }

        [StringLength(50, MinimumLength = 1)]
        public override String Abbreviation { get { return base.Abbreviation; } set { base.Abbreviation = value; } }

        public override Int32 AbbreviationMaxLength { get { return 50; } }

        public override List<KeyValuePair<String, String>> Dependencies
        {
            // The CountType column of TCOUNT_StationCount is the only listed reference to these
            // values; each get returns a fresh list.
            get { return new List<KeyValuePair<String, String>>() { new KeyValuePair<String, String>("TCOUNT_StationCount", "CountType") }; }
        }

        [StringLength(50, MinimumLength = 1)]
        public override String Description { get { return base.Description; } set { base.Description = value; } }

        public override Int32 DescriptionMaxLength { get { return 50; } }

        public override IEnhancedLookup Lookup { get { return Lookups.CountTypeLookup; } }

        public override String Table { get { return TABLE; } }
    }

}
