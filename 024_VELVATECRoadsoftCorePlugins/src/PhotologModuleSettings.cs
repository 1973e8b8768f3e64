/*
 * Empty settings type for photolog modules; adds nothing to ModuleSettingsBase.
 */
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public class PhotologModuleSettings : ModuleSettingsBase
    {
        public PhotologModuleSettings() : base()
        {
        }

    }
}
