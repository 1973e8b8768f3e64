/*
 * Defines the custodian lookup value type and a lookup filled from Code and description rows of
 * zlkBRIDGE_Custodian, sorted by description. DAL.OMDAL must be assigned before construction,
 * because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;
namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class CustodianLookupValue : LookupValue
    {
        public CustodianLookupValue() { }
        public CustodianLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class CustodianLookup : Lookup<CustodianLookupValue>
    {
        public CustodianLookup() :
            base("SELECT Code, description FROM zlkBRIDGE_Custodian ORDER BY description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
