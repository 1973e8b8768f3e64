using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>One point marking type code of zlkPMARK_PointType (PMARK_Point.MarkType).</summary>
    public class MarkTypeLookupValue : LookupValue
    {
        public MarkTypeLookupValue() { }
        public MarkTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>The values of zlkPMARK_PointType, read through DAL.OMDAL, sorted by description.</summary>
    public class MarkTypeLookup : Lookup<MarkTypeLookupValue>
    {
        public MarkTypeLookup() :
            base("SELECT Code, Description FROM zlkPMARK_PointType ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>One work order activity code of zlkPMARK_Activity.</summary>
    public class ActivityLookupValue : LookupValue
    {
        public ActivityLookupValue() { }
        public ActivityLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>The values of zlkPMARK_Activity, read through DAL.OMDAL, sorted by description.</summary>
    public class ActivityLookup : Lookup<ActivityLookupValue>
    {
        public ActivityLookup() :
            base("SELECT Code, Description FROM zlkPMARK_Activity ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>A marking colour code (PMARK_Point.ColorID).</summary>
    public class ColorLookupValue : LookupValue
    {
        public ColorLookupValue() { }
        public ColorLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>A marking material code (PMARK_Point.Material).</summary>
    public class MaterialLookupValue : LookupValue
    {
        public MaterialLookupValue() { }
        public MaterialLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>A maintenance work type code (PMARK_Maintenance.WorkType).</summary>
    public class WorkTypeLookupValue : LookupValue
    {
        public WorkTypeLookupValue() { }
        public WorkTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// Shared point marking lookups, each read on first access and reused.
    /// </summary>
    public static class Lookups
    {
        private static MarkTypeLookup _MarkTypeLookup;
        private static ActivityLookup _ActivityLookup;

        public static MarkTypeLookup MarkTypeLookup
        {
            get { return _MarkTypeLookup ?? (_MarkTypeLookup = new MarkTypeLookup()); }
        }

        public static ActivityLookup ActivityLookup
        {
            get { return _ActivityLookup ?? (_ActivityLookup = new ActivityLookup()); }
        }
    }
}
