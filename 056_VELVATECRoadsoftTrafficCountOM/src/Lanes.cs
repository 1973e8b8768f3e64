/*
 * Defines two lane lookups. CountLaneLookupValue is an editable DefaultLookupValue stored in
 * zlkTCount_Lanes, with 1 to 50 character limits and the station count column that uses it. The
 * lane-of-travel value is a plain LookupValue loaded read-only by CountLaneOfTravelLookup from
 * zlkTCOUNT_LaneOfTravel by description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class CountLaneLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkTCount_Lanes";
        /// <summary>
        /// Puts 'Undefined' last: it sorts as 2 and every other row as 1, with no further key, so
        /// the order of the other rows is left to the database.
        /// </summary>
        public const string ORDERING = " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END";

        public CountLaneLookupValue()
        { }

        public CountLaneLookupValue(int id, String desc)
            : base(id, desc)
        { }

        public CountLaneLookupValue(int id, String abbr, String desc)
            : base(id, abbr, desc)
        { }

        [StringLength(50, MinimumLength = 1)]
        public override String Abbreviation { get { return base.Abbreviation; } set { base.Abbreviation = value; } }

        public override Int32 AbbreviationMaxLength { get { return 50; } }

        public override List<KeyValuePair<String, String>> Dependencies
        {
            // The CountLane column of TCOUNT_StationCount is the only listed reference to these
            // values; each get returns a new list.
            get { return new List<KeyValuePair<String, String>> { new KeyValuePair<String, String>("TCOUNT_StationCount", "CountLane") }; }
        }

        [StringLength(50, MinimumLength = 1)]
        public override String Description { get { return base.Description; } set { base.Description = value; } }

        public override Int32 DescriptionMaxLength { get { return 50; } }

        public override IEnhancedLookup Lookup { get { return Lookups.CountLaneLookup; } }

        public override String Table { get { return TABLE; } }
    }

    /// <summary>
    /// Carries only an ID and a description, with none of the table, length or dependency overrides
    /// of CountLaneLookupValue.
    /// </summary>
    public class CountLaneOfTravelLookupValue : LookupValue
    {
        public CountLaneOfTravelLookupValue()
        { }

        public CountLaneOfTravelLookupValue(int id, string desc)
            : base(id, desc)
        { }

        /// <summary>
        /// ID 0, held as one shared instance for when no lane of travel is set.
        /// </summary>
        public static readonly CountLaneOfTravelLookupValue UndefinedValue = new CountLaneOfTravelLookupValue(0, "Undefined");
    }

    public class CountLaneOfTravelLookup : Lookup<CountLaneOfTravelLookupValue>
    {
        /// <summary>
        /// The connection provider is read from DAL.OMDAL here, so OMDAL must already be set.
        /// </summary>
        public CountLaneOfTravelLookup()
            : base("SELECT code, description FROM zlkTCOUNT_LaneOfTravel ORDER BY description", DAL.OMDAL.ConnectionProvider)
        { }
    }
}
