/*
 * A lookup whose base gets a query for code and description from zlkROAD_FunctionClass, ordered by
 * description, and the shared SharedDAL.OM connection provider.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class NFCLookupValue : LookupValue
    {
        public NFCLookupValue() : base() { }
        public NFCLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class NFCLookup : Lookup<NFCLookupValue>
    {
        public NFCLookup() :
            base("SELECT code, description FROM zlkROAD_FunctionClass ORDER BY description", SharedDAL.OM.ConnectionProvider)
        {
        }
    }
}
