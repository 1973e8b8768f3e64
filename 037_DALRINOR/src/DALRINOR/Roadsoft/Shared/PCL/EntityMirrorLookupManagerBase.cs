/*
 * Abstract base with no members beyond a protected parameterless constructor.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public abstract class EntityMirrorLookupManagerBase
    {
        protected EntityMirrorLookupManagerBase()
        { }
    }
}
