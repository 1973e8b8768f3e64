/*
 * Settings type for the URCI sample module, adding nothing to ModuleSettingsBase; the module
 * manager loads it from the database or constructs defaults.
 */
using System;
using System.Data.SqlClient;

using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    [Serializable]
    internal class URCISampleModuleSettings : ModuleSettingsBase
    {
        #region --- Constructors ---
        public URCISampleModuleSettings()
            : base()
        {
        }
        #endregion --- Constructors ---
    }
}
