/*
 * Exposes the item currently selected in a module, typed as T.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IModuleSelection<T> 
    {
        T CurrentModuleSelection { get; }
    }
}
