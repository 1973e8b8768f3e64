using System;
using System.Diagnostics;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Lookups
    {
        private static DefaultLookup<BaseSpecificationLookupValue> _BaseSpecificationLookup;
        private static DefaultLookup<SubBaseSpecificationLookupValue> _SubBaseSpecificationLookup;
        private static DefaultLookup<SubgradeGroupClassificationLookupValue> _SubgradeGroupClassificationLookup;
        private static Lookup<CountyLookupValue> _CountyLookup;

        /// <summary>The base specification values (ROAD_zlk_BaseSpec).</summary>
        public static DefaultLookup<BaseSpecificationLookupValue> BaseSpecificationLookup
        { [DebuggerStepThrough] get { return _BaseSpecificationLookup ?? (_BaseSpecificationLookup = new DefaultLookup<BaseSpecificationLookupValue>(BaseSpecificationLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        /// <summary>The subbase specification values (ROAD_zlk_SubBaseSpec).</summary>
        public static DefaultLookup<SubBaseSpecificationLookupValue> SubBaseSpecificationLookup
        { [DebuggerStepThrough] get { return _SubBaseSpecificationLookup ?? (_SubBaseSpecificationLookup = new DefaultLookup<SubBaseSpecificationLookupValue>(SubBaseSpecificationLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        /// <summary>The subgrade group classification values (ROAD_zlk_SubgrdGrpCls).</summary>
        public static DefaultLookup<SubgradeGroupClassificationLookupValue> SubgradeGroupClassificationLookup
        { [DebuggerStepThrough] get { return _SubgradeGroupClassificationLookup ?? (_SubgradeGroupClassificationLookup = new DefaultLookup<SubgradeGroupClassificationLookupValue>(SubgradeGroupClassificationLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        /// <summary>
        /// The counties by county code (the segment's CountyL/CountyR/OwnerCo), read as the interchange module
        /// reads them from zlk_FipsJalletec, with code 0 as Unknown (named Code and Description, as the lookup reads them).
        /// </summary>
        public static Lookup<CountyLookupValue> CountyLookup
        {
            [DebuggerStepThrough]
            get
            {
                return _CountyLookup ?? (_CountyLookup = new Lookup<CountyLookupValue>(
                    "SELECT 0 AS Code, 'Unknown' AS Description UNION ALL SELECT DISTINCT COCODE, County FROM zlk_FipsJalletec ORDER BY Code",
                    CoreUtils.GlobalUserInfo.ConnectionInfo));
            }
        }

        /// <summary>The IRR class values. No file names the table they are read from, so reading them raises.</summary>
        public static DefaultLookup<IRRClassLookupValue> IRRClassLookup
        { get { throw new NotSupportedException("The table of Lookups.IRRClassLookup is lost."); } }

        /// <summary>The IRR code values. No file names the table they are read from, so reading them raises.</summary>
        public static DefaultLookup<IRRCodeLookupValue> IRRCodeLookup
        { get { throw new NotSupportedException("The table of Lookups.IRRCodeLookup is lost."); } }
    }

    /// <summary>One base specification value of ROAD_zlk_BaseSpec.</summary>
    public class BaseSpecificationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_BaseSpec";

        public BaseSpecificationLookupValue() { }
        public BaseSpecificationLookupValue(int id, string desc) : base(id, desc) { }
        public BaseSpecificationLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One subbase specification value of ROAD_zlk_SubBaseSpec.</summary>
    public class SubBaseSpecificationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubBaseSpec";

        public SubBaseSpecificationLookupValue() { }
        public SubBaseSpecificationLookupValue(int id, string desc) : base(id, desc) { }
        public SubBaseSpecificationLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One subgrade group classification value of ROAD_zlk_SubgrdGrpCls.</summary>
    public class SubgradeGroupClassificationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubgrdGrpCls";

        public SubgradeGroupClassificationLookupValue() { }
        public SubgradeGroupClassificationLookupValue(int id, string desc) : base(id, desc) { }
        public SubgradeGroupClassificationLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One IRR class value.</summary>
    public class IRRClassLookupValue : DefaultLookupValue
    {
        public IRRClassLookupValue() { }
        public IRRClassLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>One IRR code value.</summary>
    public class IRRCodeLookupValue : DefaultLookupValue
    {
        public IRRCodeLookupValue() { }
        public IRRCodeLookupValue(int id, string desc) : base(id, desc) { }
    }
}
