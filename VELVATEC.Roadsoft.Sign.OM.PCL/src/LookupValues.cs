using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>Maintenance activity (zlkSIGN_WorkType).</summary>
    public class WorkTypeLookupValue : LookupValue
    {
        public WorkTypeLookupValue() { }

        public WorkTypeLookupValue(int id, string description) : base(id, description) { }
    }

    /// <summary>Reason of a maintenance activity (zlkSIGN_WorkReason).</summary>
    public class WorkReasonLookupValue : LookupValue
    {
        public WorkReasonLookupValue() { }

        public WorkReasonLookupValue(int id, string description) : base(id, description) { }
    }

    /// <summary>ASTM sheeting type (SIGN_RetroType).</summary>
    public class RetroTypeLookupValue : LookupValue
    {
        public RetroTypeLookupValue() { }

        public RetroTypeLookupValue(int id, string description) : base(id, description) { }
    }
}
