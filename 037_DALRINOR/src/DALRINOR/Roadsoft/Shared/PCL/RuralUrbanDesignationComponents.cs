/*
 * Same pattern as the NFC lookup, here over dbo.zlkROAD_RuralUrbanDesignation: the value type only
 * forwards its constructors, and the lookup hands its ordered query and the shared connection
 * provider to its base.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class RuralUrbanDesignationLookupValue : LookupValue
    {
        public RuralUrbanDesignationLookupValue() : base() { }
        public RuralUrbanDesignationLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class RuralUrbanDesignationLookup : Lookup<RuralUrbanDesignationLookupValue>
    {
        public RuralUrbanDesignationLookup() :
            base("SELECT code, description FROM dbo.zlkROAD_RuralUrbanDesignation ORDER BY description", SharedDAL.OM.ConnectionProvider)
        {
        }
    }
}
