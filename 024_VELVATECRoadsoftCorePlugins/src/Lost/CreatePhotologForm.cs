using System;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    /// <summary>
    /// The document that creates a photolog for the photolog master module. Lost: how a photolog is
    /// created (its import table, its procedures and its map layer) no file tells.
    /// </summary>
    public class CreatePhotologForm : DockContent
    {
        public CreatePhotologForm(ViewManager viewManager, PhotologMasterModuleManager masterModuleManager, SlaveModuleManagementForm managementForm)
        {
            throw new NotSupportedException("CreatePhotologForm is lost: how a photolog is created is not known.");
        }
    }
}
