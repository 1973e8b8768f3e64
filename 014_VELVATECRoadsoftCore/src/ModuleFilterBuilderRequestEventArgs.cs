/*
 * A callback that names the module whose filter builder is requested.
 */
using DALRINOR.Roadsoft.Shared.PCL;

        

namespace VELVATEC.Roadsoft.Core
{
    public delegate void ModuleFilterBuilderRequestEventHandler( RoadsoftModuleType module );
}
