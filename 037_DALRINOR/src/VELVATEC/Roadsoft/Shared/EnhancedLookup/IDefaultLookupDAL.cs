/*
 * Create, update and delete for default lookup values; Create returns an int.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface IDefaultLookupDAL : IDAL
    {
        int Create(DefaultLookupValue val);
        void Delete(DefaultLookupValue val);
        void Update(DefaultLookupValue val);
    }
}
