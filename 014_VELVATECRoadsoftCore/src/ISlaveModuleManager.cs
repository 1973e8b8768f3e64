/*
 * A module manager that is started from a slave module info and linked to its master manager.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core
{
    public interface ISlaveModuleManager
        : IModuleManager
    {
        //Initialization
        void Initialize( ViewManager viewManager, ISlaveModuleInfo genericModuleInfo );

        //Object to hold module meta information
        ISlaveModuleInfo SlaveModuleInfo { get; }

        IMasterModuleManager MasterModuleManager {get; set;}
    }
}
