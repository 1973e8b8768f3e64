/*
 * Defines the count duration lookup value, stored in zlkTCount_Durations, by overriding the
 * DefaultLookupValue members that give its table, its shared lookup in Lookups, its 1 to 50
 * character limits and the station count column that uses it. Lookups builds the shared
 * DefaultLookup from TABLE and ORDERING.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class CountDurationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkTCount_Durations";
        /// <summary>
        /// Appended to the lookup query: 'Undefined' sorts as 2 and every other row as 1, so
        /// 'Undefined' comes last; no further key is given, so the order among other rows is left
        /// to the database.
        /// </summary>
        public const string ORDERING = " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END";

        public CountDurationLookupValue()
        { }

        public CountDurationLookupValue(int id, String desc)
            : base(id, desc)
        { }

        public CountDurationLookupValue(int id, String abbr, String desc)
            : base(id, abbr, desc)
        { }

        [StringLength(50, MinimumLength = 1)]
        public override String Abbreviation { get { return base.Abbreviation; } set { base.Abbreviation = value; } }

        public override Int32 AbbreviationMaxLength { get { return 50; } }

        public override List<KeyValuePair<String, String>> Dependencies
        {
            // Pairs the TCOUNT_StationCount table with its Duration column as the one place that
            // refers to this lookup; a new list is built on each get.
            get { return new List<KeyValuePair<String, String>>() { new KeyValuePair<String, String>("TCOUNT_StationCount", "Duration") }; }
        }

        [StringLength(50, MinimumLength = 1)]
        public override String Description { get { return base.Description; } set { base.Description = value; } }

        public override Int32 DescriptionMaxLength { get { return 50; } }

        public override IEnhancedLookup Lookup { get { return Lookups.CountDurationLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
