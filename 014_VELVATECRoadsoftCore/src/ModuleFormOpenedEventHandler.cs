/*
 * A callback that receives the manager whose form opened, with the event arguments.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.Core
{
    public delegate void ModuleFormOpenedEventHandler( IModuleManager moduleManager, ModuleFormOpenedEventArgs e );
}
