using System;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Core.Reports
{
    /// <summary>
    /// A module's saved report choices: the report group and report last shown on the report form. Kept with the
    /// module's settings, so it is serializable; each setter notifies only on an actual change.
    /// </summary>
    [Serializable()]
    public class ReportEngineSettings : INotifyPropertyChanged, IDisposable
    {
        private string _LastReportGroup;
        private string _LastReportName;

        public string LastReportGroup
        {
            get { return _LastReportGroup; }
            set
            {
                if (_LastReportGroup != value)
                {
                    _LastReportGroup = value;
                    OnPropertyChanged("LastReportGroup");
                }
            }
        }

        public string LastReportName
        {
            get { return _LastReportName; }
            set
            {
                if (_LastReportName != value)
                {
                    _LastReportName = value;
                    OnPropertyChanged("LastReportName");
                }
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Drops the listeners; the settings hold nothing else to release.
        /// </summary>
        public virtual void Dispose()
        {
            PropertyChanged = null;
        }
    }
}
