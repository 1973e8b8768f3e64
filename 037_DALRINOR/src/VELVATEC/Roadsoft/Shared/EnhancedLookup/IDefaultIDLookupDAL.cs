/*
 * Create, update and delete for default-id lookup values; Create returns an int.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface IDefaultIDLookupDAL : IDAL
    {
        int Create(DefaultIDLookupValue val);
        void Delete(DefaultIDLookupValue val);
        void Update(DefaultIDLookupValue val);
    }
}
