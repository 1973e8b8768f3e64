/*
 * Holds one serializable boolean module setting, SyncMapWithModule, which starts true and reports
 * changes through the base class's OnPropertyChanged.
 */
using System;
using VELVATEC.Roadsoft.Core;
using DALRINOR.WinForms.Controls;
using DALRINOR.Roadsoft.Shared;
using System.Xml.Serialization;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.PavementMarking.Linear
{
    [Serializable]
    public class LinearMarkModuleSettings : ModuleSettingsBase
    {
        public bool SyncMapWithModule
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _SyncMapWithModule; }
            set
            {
                // The notification fires only on an actual change, so assigning the current value
                // again is silent.
                if (_SyncMapWithModule != value)
                {
                    _SyncMapWithModule = value;
                    OnPropertyChanged("SyncMapWithModule");
                }
            }
        }
        private bool _SyncMapWithModule = true;
    }
}
