/*
 * Create, update and delete for generic lookup values; Create returns an int.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface IGenericLookupDAL : IDAL
    {
        int Create(GenericLookupValue val);
        void Delete(GenericLookupValue val);
        void Update(GenericLookupValue val);
    }
}
