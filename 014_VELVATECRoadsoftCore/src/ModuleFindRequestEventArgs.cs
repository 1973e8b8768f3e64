/*
 * A callback that carries the module type and module info of a find request.
 */
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    public delegate void ModuleFindRequestEventHandler( RoadsoftModuleType module, ModuleInfo moduleInfo );
}
