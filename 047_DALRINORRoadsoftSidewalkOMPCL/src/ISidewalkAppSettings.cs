/*
 * Settings contract for the sidewalk module that combines shared settings interfaces with change
 * notification, a FormStateReset flag, Clear and a read-only curb-ramp flag.
 */
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    using System.ComponentModel;

    public interface ISidewalkAppSettings : IRoadsoftModuleSettings, ICTTSettings, INotifyPropertyChanged, IModuleSettingsPortable
    {
        bool FormStateReset { get; set; }

        void Clear();

        bool SidewalkVMShowEditCurbRamp { get; }
    }
}
