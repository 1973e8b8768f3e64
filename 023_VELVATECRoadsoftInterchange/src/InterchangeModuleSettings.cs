/*
 * Holds the interchange module's persisted settings on top of the base settings, adding an export
 * path that raises a change notification only when the new value actually differs.
 */
using System;
using System.Xml.Serialization;

using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;

using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Reports;

namespace VELVATEC.Roadsoft.Interchange
{
    [Serializable]
    public class InterchangeModuleSettings : ModuleSettingsBase
    {
        private string _ExportToCSVPath;
        public string ExportToCSVPath
        {
            get { return _ExportToCSVPath; }
            set
            {
                if (_ExportToCSVPath != value)
                {
                    _ExportToCSVPath = value;
                    OnPropertyChanged("ExportToCSVPath");
                }
            }
        }
    }
}
