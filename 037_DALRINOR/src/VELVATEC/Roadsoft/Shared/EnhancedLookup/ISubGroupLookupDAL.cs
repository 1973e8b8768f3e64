using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
    /// <summary>
    /// Create returns an int; Delete and Update take the same value type.
    /// </summary>
    public interface ISubGroupLookupDAL : IDAL
    {
        int Create(SubGroupLookupValue val);
        void Delete(SubGroupLookupValue val);
        void Update(SubGroupLookupValue val);
    }
}
