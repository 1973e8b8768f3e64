using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Lookups
    {
        private static SubGroupLookup<BaseSpecificationLookupValue> _BaseSpecificationLookup;
        private static SubGroupLookup<SubBaseSpecificationLookupValue> _SubBaseSpecificationLookup;
        private static SubGroupLookup<SubgradeGroupClassificationLookupValue> _SubgradeGroupClassificationLookup;
        private static Lookup<CountyLookupValue> _CountyLookup;

        /// <summary>The base specification values of all materials (ROAD_zlk_BaseSpec).</summary>
        public static SubGroupLookup<BaseSpecificationLookupValue> BaseSpecificationLookup
        { [DebuggerStepThrough] get { return _BaseSpecificationLookup ?? (_BaseSpecificationLookup = new SubGroupLookup<BaseSpecificationLookupValue>(BaseSpecificationLookupValue.TABLE, BaseSpecificationLookupValue.SUBGROUP, SubGroupLookupValue.DEFAULT_ORDERING)); } }

        /// <summary>The subbase specification values (ROAD_zlk_SubBaseSpec).</summary>
        public static SubGroupLookup<SubBaseSpecificationLookupValue> SubBaseSpecificationLookup
        { [DebuggerStepThrough] get { return _SubBaseSpecificationLookup ?? (_SubBaseSpecificationLookup = new SubGroupLookup<SubBaseSpecificationLookupValue>(SubBaseSpecificationLookupValue.TABLE, SubBaseSpecificationLookupValue.SUBGROUP, SubGroupLookupValue.DEFAULT_ORDERING)); } }

        /// <summary>The subgrade group classification values (ROAD_zlk_SubgrdGrpCls).</summary>
        public static SubGroupLookup<SubgradeGroupClassificationLookupValue> SubgradeGroupClassificationLookup
        { [DebuggerStepThrough] get { return _SubgradeGroupClassificationLookup ?? (_SubgradeGroupClassificationLookup = new SubGroupLookup<SubgradeGroupClassificationLookupValue>(SubgradeGroupClassificationLookupValue.TABLE, SubgradeGroupClassificationLookupValue.SUBGROUP, SubGroupLookupValue.DEFAULT_ORDERING)); } }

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

        private static DefaultLookup<IRRClassLookupValue> _IRRClassLookup;
        private static DefaultLookup<IRRCodeLookupValue> _IRRCodeLookup;

        /// <summary>The IRR class values (zlkFW_IRRClass).</summary>
        public static DefaultLookup<IRRClassLookupValue> IRRClassLookup
        { [DebuggerStepThrough] get { return _IRRClassLookup ?? (_IRRClassLookup = new DefaultLookup<IRRClassLookupValue>(IRRClassLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        /// <summary>The IRR code values (zlkFW_IRRCode).</summary>
        public static DefaultLookup<IRRCodeLookupValue> IRRCodeLookup
        { [DebuggerStepThrough] get { return _IRRCodeLookup ?? (_IRRCodeLookup = new DefaultLookup<IRRCodeLookupValue>(IRRCodeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
    }

    /// <summary>One base specification value of ROAD_zlk_BaseSpec, grouped by its base material (MatlID).</summary>
    public class BaseSpecificationLookupValue : SubGroupLookupValue
    {
        public const string TABLE = "ROAD_zlk_BaseSpec";
        public const string SUBGROUP = "MatlID";

        public BaseSpecificationLookupValue() { }
        public BaseSpecificationLookupValue(int id, string desc) : base(id, desc) { }
        public BaseSpecificationLookupValue(int id, string desc, int subGroup, bool inactive) : base(id, desc, subGroup, inactive) { }

        public override string SubGroupColumn { get { return SUBGROUP; } }
    }

    /// <summary>One subbase specification value of ROAD_zlk_SubBaseSpec, grouped by its subbase material (MatlID).</summary>
    public class SubBaseSpecificationLookupValue : SubGroupLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubBaseSpec";
        public const string SUBGROUP = "MatlID";

        public SubBaseSpecificationLookupValue() { }
        public SubBaseSpecificationLookupValue(int id, string desc) : base(id, desc) { }
        public SubBaseSpecificationLookupValue(int id, string desc, int subGroup, bool inactive) : base(id, desc, subGroup, inactive) { }

        public override string SubGroupColumn { get { return SUBGROUP; } }
    }

    /// <summary>One subgrade group classification value of ROAD_zlk_SubgrdGrpCls, grouped by its soil system (SoilSysID).</summary>
    public class SubgradeGroupClassificationLookupValue : SubGroupLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubgrdGrpCls";
        public const string SUBGROUP = "SoilSysID";

        public SubgradeGroupClassificationLookupValue() { }
        public SubgradeGroupClassificationLookupValue(int id, string desc) : base(id, desc) { }
        public SubgradeGroupClassificationLookupValue(int id, string desc, int subGroup, bool inactive) : base(id, desc, subGroup, inactive) { }

        public override string SubGroupColumn { get { return SUBGROUP; } }
    }

    /// <summary>One IRR class value of zlkFW_IRRClass.</summary>
    public class IRRClassLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkFW_IRRClass";   // name chosen: as the framework's zlkFW_NHS, beside its FW_FWSegIRRData

        public IRRClassLookupValue() { }
        public IRRClassLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>One IRR code value of zlkFW_IRRCode.</summary>
    public class IRRCodeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkFW_IRRCode";   // name chosen: as the framework's zlkFW_NHS, beside its FW_FWSegIRRData

        public IRRCodeLookupValue() { }
        public IRRCodeLookupValue(int id, string desc) : base(id, desc) { }
    }

    public partial class BaseMaterialLookupValue
    {
        private List<BaseSpecificationLookupValue> _BaseSpecificationLookup;

        /// <summary>The base specifications of this base material (the values of <see cref="Lookups.BaseSpecificationLookup"/> in its group), taken on first read.</summary>
        public List<BaseSpecificationLookupValue> BaseSpecificationLookup
        {
            get { return _BaseSpecificationLookup ?? (_BaseSpecificationLookup = Lookups.BaseSpecificationLookup.Where(v => v.SubGroupID == ID).ToList()); }
        }

        /// <summary>Takes the base specifications of this base material again on the next read, after the lookup was edited.</summary>
        public void RefreshBaseSpecificationLookup()
        {
            _BaseSpecificationLookup = null;
        }
    }

    public partial class SubBaseMaterialLookupValue
    {
        private List<SubBaseSpecificationLookupValue> _SubBaseSpecificationLookup;

        /// <summary>The subbase specifications of this subbase material (the values of <see cref="Lookups.SubBaseSpecificationLookup"/> in its group), taken on first read.</summary>
        public List<SubBaseSpecificationLookupValue> SubBaseSpecificationLookup
        {
            get { return _SubBaseSpecificationLookup ?? (_SubBaseSpecificationLookup = Lookups.SubBaseSpecificationLookup.Where(v => v.SubGroupID == ID).ToList()); }
        }

        /// <summary>Takes the subbase specifications of this subbase material again on the next read, after the lookup was edited.</summary>
        public void RefreshSubBaseSpecificationLookup()
        {
            _SubBaseSpecificationLookup = null;
        }
    }

    public partial class SubgradeSoilSystemLookupValue
    {
        private List<SubgradeGroupClassificationLookupValue> _SubgradeGroupClassificationLookup;

        /// <summary>The subgrade group classes of this soil system (the values of <see cref="Lookups.SubgradeGroupClassificationLookup"/> in its group), taken on first read.</summary>
        public List<SubgradeGroupClassificationLookupValue> SubgradeGroupClassificationLookup
        {
            get { return _SubgradeGroupClassificationLookup ?? (_SubgradeGroupClassificationLookup = Lookups.SubgradeGroupClassificationLookup.Where(v => v.SubGroupID == ID).ToList()); }
        }

        /// <summary>Takes the subgrade group classes of this soil system again on the next read, after the lookup was edited.</summary>
        public void RefreshSubgradeGroupClassificationLookup()
        {
            _SubgradeGroupClassificationLookup = null;
        }
    }
}
