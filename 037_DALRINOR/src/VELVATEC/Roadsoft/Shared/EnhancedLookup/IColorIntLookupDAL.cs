/*
 * Create, update and delete for color-int lookup values; Create returns an int.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface IColorIntLookupDAL : IDAL
    {
        int Create(ColorIntLookupValue val);
        void Delete(ColorIntLookupValue val);
        void Update(ColorIntLookupValue val);
    }
}
