using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One waterway (CULV_Water: ID, Name).
    /// </summary>
    public class WaterwayLookupValue : LookupValue
    {
        public WaterwayLookupValue() { }
        public WaterwayLookupValue(int id, string desc) : base(id, desc) { }

        private static WaterwayLookupValue _Undefined;
        /// <summary>
        /// The unset waterway (id 0, Undefined), built once and shared, as the defaults form compares it by reference.
        /// </summary>
        public static WaterwayLookupValue Undefined
        {
            get { return _Undefined ?? (_Undefined = new WaterwayLookupValue(0, "Undefined")); }
        }
    }

    /// <summary>
    /// The values of CULV_Water, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class WaterwayLookup : Lookup<WaterwayLookupValue>
    {
        public WaterwayLookup() :
            base("SELECT ID AS Code, Name AS Description FROM CULV_Water ORDER BY Name",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One entrance or exit structure code of zlkCULV_EndStructure.
    /// </summary>
    public class EndStructureLookupValue : EnhancedLookupValue
    {
        public EndStructureLookupValue() { }
        public EndStructureLookupValue(int id, string desc) : base(id, desc, "") { }
    }

    /// <summary>
    /// The values of zlkCULV_EndStructure, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class EndStructureLookup : EnhancedLookup<EndStructureLookupValue>
    {
        public EndStructureLookup() :
            base("SELECT Code, Description FROM zlkCULV_EndStructure", "ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One material subtype code of zlkCULV_MaterialSubType.
    /// </summary>
    public class MaterialSubtypeLookupValue : EnhancedLookupValue
    {
        public MaterialSubtypeLookupValue() { }
        public MaterialSubtypeLookupValue(int id, string desc) : base(id, desc, "") { }
    }

    /// <summary>
    /// The values of zlkCULV_MaterialSubType, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class MaterialSubtypeLookup : EnhancedLookup<MaterialSubtypeLookupValue>
    {
        public MaterialSubtypeLookup() :
            base("SELECT Code, Description FROM zlkCULV_MaterialSubType", "ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One shape code of zlkCULV_Shape.
    /// </summary>
    public class ShapeLookupValue : LookupValue
    {
        public ShapeLookupValue() { }
        public ShapeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// The values of zlkCULV_Shape, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class ShapeLookup : Lookup<ShapeLookupValue>
    {
        public ShapeLookup() :
            base("SELECT Code, Description FROM zlkCULV_Shape ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One maintenance activity code of zlkCULV_Activity.
    /// </summary>
    public class ActivityLookupValue : EnhancedLookupValue
    {
        public ActivityLookupValue() { }
        public ActivityLookupValue(int id, string desc) : base(id, desc, "") { }
    }

    /// <summary>
    /// The values of zlkCULV_Activity, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class ActivityLookup : EnhancedLookup<ActivityLookupValue>
    {
        public ActivityLookup() :
            base("SELECT Code, Description FROM zlkCULV_Activity", "ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One activity type code of zlkCULV_ActivityType.
    /// </summary>
    public class ActivityTypeLookupValue : EnhancedLookupValue
    {
        public ActivityTypeLookupValue() { }
        public ActivityTypeLookupValue(int id, string desc) : base(id, desc, "") { }
    }

    /// <summary>
    /// The values of zlkCULV_ActivityType, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class ActivityTypeLookup : EnhancedLookup<ActivityTypeLookupValue>
    {
        public ActivityTypeLookup() :
            base("SELECT Code, Description FROM zlkCULV_ActivityType", "ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One work authorization code of zlkCULV_WorkAuthorization.
    /// </summary>
    public class WorkAuthorizationLookupValue : EnhancedLookupValue
    {
        public WorkAuthorizationLookupValue() { }
        public WorkAuthorizationLookupValue(int id, string desc) : base(id, desc, "") { }
    }

    /// <summary>
    /// The values of zlkCULV_WorkAuthorization, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class WorkAuthorizationLookup : EnhancedLookup<WorkAuthorizationLookupValue>
    {
        public WorkAuthorizationLookup() :
            base("SELECT Code, Description FROM zlkCULV_WorkAuthorization", "ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One legacy culvert type code of zlkCULV_Type (dbo.CULVERT.Type).
    /// </summary>
    public class CulvertTypeLookupValue : LookupValue
    {
        public CulvertTypeLookupValue() { }
        public CulvertTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// The values of zlkCULV_Type, read through DAL.OMDAL, sorted by description.
    /// </summary>
    public class CulvertTypeLookup : Lookup<CulvertTypeLookupValue>
    {
        public CulvertTypeLookup() :
            base("SELECT Code, Description FROM zlkCULV_Type ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One owner or custodian of a culvert (a code of dbo.FW_CountyCityList_VIEW, which the culvert's
    /// CustodianCode refers to).
    /// </summary>
    public class OwnershipLookupValue : LookupValue
    {
        public OwnershipLookupValue() { }
        public OwnershipLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// The jurisdictions of dbo.FW_CountyCityList_VIEW, read through DAL.OMDAL, sorted by name; owner
    /// and custodian share them.
    /// </summary>
    public class OwnershipLookup : Lookup<OwnershipLookupValue>
    {
        public OwnershipLookup() :
            base("SELECT Code, Jurisdiction AS Description FROM dbo.FW_CountyCityList_VIEW ORDER BY Jurisdiction",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>
    /// One city, county or township the culvert dashboard filters by (Lookups.TownShipLookup).
    /// </summary>
    public class TownshipLookupValue : LookupValue
    {
        public TownshipLookupValue() { }
        public TownshipLookupValue(int id, string desc) : base(id, desc) { }
    }
}
