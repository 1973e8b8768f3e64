/*
 * Defines the OpenPostedClosed lookup value type and a lookup filled from distinct Code and
 * Description rows of zlkBRIDGE_OpenPostedClosed, in no set order. DAL.OMDAL must be assigned
 * before construction, because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class OpenPostedClosedLookupValue : LookupValue
    {
        public OpenPostedClosedLookupValue() { }
        public OpenPostedClosedLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class OpenPostedClosedLookup : Lookup<OpenPostedClosedLookupValue>
    {
        public OpenPostedClosedLookup()
            : base("SELECT DISTINCT Code, Description from zlkBRIDGE_OpenPostedClosed", DAL.OMDAL.ConnectionProvider) { }
    }
}
