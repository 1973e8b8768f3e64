/*
 * Create, update and delete for sub-group lookup values; Create returns an int.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface ISubGroupLookupDAL : IDAL
    {
        int Create(SubGroupLookupValue val);
        void Delete(SubGroupLookupValue val);
        void Update(SubGroupLookupValue val);
    }
}
