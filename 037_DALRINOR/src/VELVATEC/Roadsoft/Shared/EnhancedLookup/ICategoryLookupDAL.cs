/*
 * Create, update and delete for category lookup values; Create returns an int.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface ICategoryLookupDAL : IDAL
    {
        int Create(CategoryLookupValue val);
        void Delete(CategoryLookupValue val);
        void Update(CategoryLookupValue val);
    }
}
