/*
 * Create, update and delete for inactive lookup values; Create returns an int.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IInactiveLookupDAL : IDAL
    {
        int Create(InactiveLookupValue val);
        void Delete(InactiveLookupValue val);
        void Update(InactiveLookupValue val);
    }
}
