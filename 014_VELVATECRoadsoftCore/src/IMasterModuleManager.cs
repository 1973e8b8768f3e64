using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Core
{
    //nomenclature: 'Master' and 'Slave' are technical names associated with model-view design.
    //The Master has control and can talk (via events and otherwise) to its associated Slaves.
    //A Slave could be said to view 'on top' of its Master.
    public interface IMasterModuleManager : IModuleManager
    {
        //Perform create
        void CreateNewSlaveModule();
        //Perform delete
        void DeleteSlaveModule( ISlaveModuleInfo slaveModule );
        //Reflect upon the Slave type
        System.Type GetSlaveModuleManagerType();        
        //Retrieve
        System.Collections.Generic.IEnumerable<ISlaveModuleInfo> GetSlaveModuleInfos();
        //Manage Slave modules
        void RegisterSlaveModule( ISlaveModuleManager module, ISlaveModuleInfo moduleInfo );
        /// <summary>
        /// Registers the module's settings separately from the module itself.
        /// </summary>
        void RegisterSlaveModuleSettings( ISlaveModuleManager module, ISlaveModuleInfo moduleInfo );
        //Rename
        ISlaveModuleInfo RenameSlaveModule( ISlaveModuleInfo slaveModule );

        //Add slave to a view
        void AddSlaveToView( ISlaveModuleInfo slaveModuleInfo, ref View view );

    }
}
