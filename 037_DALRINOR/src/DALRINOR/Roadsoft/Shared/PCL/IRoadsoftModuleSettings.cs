using DALRINOR.Common.PCL;
using System.ComponentModel;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Justification for an Entity.View.Core dependency on Common.PCL - The majority of settings are implemented in the Common.PCL layer
    /// </summary>
    public interface IRoadsoftModuleSettings : ICTTSettings, INotifyPropertyChanged, IModuleSettingsPortable
    {
        /// <summary>
        /// Serialized dock panel layout; store it unchanged and round-trip it as a whole.
        /// </summary>
        string DockPanelStateXML { get; set; }

        string ModulePropertyGridAssetFieldViewSettings { get; set; }
        string SelectionInfoAssetFieldViewSettings { get; set; }
        string ModuleDataGridAssetFieldViewSettings { get; set; }
        /// <summary>
        /// Which suite application (Roadsoft, LDC or Mobile) these settings belong to. Read-only.
        /// </summary>
        RoadsoftSuiteApplicationType ApplicationType { get; }

    }
}
