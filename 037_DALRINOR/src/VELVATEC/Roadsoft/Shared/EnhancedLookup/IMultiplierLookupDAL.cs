/*
 * Create, update and delete for multiplier lookup values; this one does not extend IDAL.
 */
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    public interface IMultiplierLookupDAL
    {
        void Update(MultiplierLookupValue val);
        void Delete(MultiplierLookupValue val);
        int Create(MultiplierLookupValue val);
    }
}
