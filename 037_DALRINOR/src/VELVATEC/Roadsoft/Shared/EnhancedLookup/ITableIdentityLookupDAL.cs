/*
 * Create, update and delete for table-identity lookup values; Create returns an int id.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface ITableIdentityLookupDAL : IDAL
    {
        int Create(TableIdentityLookupValue val);
        void Delete(TableIdentityLookupValue val);
        void Update(TableIdentityLookupValue val);
    }
}
