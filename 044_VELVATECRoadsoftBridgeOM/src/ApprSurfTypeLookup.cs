/*
 * Defines the ApprSurfType lookup value type and a lookup filled from distinct Code and
 * Description rows of zlkBRIDGE_ApprSurfType, in no set order. DAL.OMDAL must be assigned before
 * construction, because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class ApprSurfTypeLookupValue : LookupValue
    {
        public ApprSurfTypeLookupValue() { }
        public ApprSurfTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class ApprSurfTypeLookup : Lookup<ApprSurfTypeLookupValue>
    {
        public ApprSurfTypeLookup()
            : base("SELECT DISTINCT Code, Description from zlkBRIDGE_ApprSurfType", DAL.OMDAL.ConnectionProvider) { }
    }
}
