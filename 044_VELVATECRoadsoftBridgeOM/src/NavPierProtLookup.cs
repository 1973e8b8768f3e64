/*
 * Defines the NavPierProt lookup value type and a lookup filled from Code and description rows of
 * zlkBRIDGE_NavPierProt, sorted by description. DAL.OMDAL must be assigned before construction,
 * because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class NavPierProtLookupValue : LookupValue
    {
        public NavPierProtLookupValue() { }
        public NavPierProtLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class NavPierProtLookup : Lookup<NavPierProtLookupValue>
    {
        public NavPierProtLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_NavPierProt ORDER BY description", 
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
