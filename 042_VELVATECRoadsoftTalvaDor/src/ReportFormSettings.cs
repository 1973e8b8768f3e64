/*
 * Holds report-form settings as a serializable object that can notify bound listeners of changes.
 * Each property setter writes its backing field only when the new value differs. LaneMiles is the
 * only property that then raises PropertyChanged; the year, filter and strategy setters change
 * state silently. Serialization leaves out the event's subscribers and the filter ID, so a
 * deserialized copy has FilterID 0 and no listeners but keeps the lane-mile flag, the three years
 * and the strategy reference.
 */
using System;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.TalvaDor
{
    [Serializable]
    public class ReportFormSettings : INotifyPropertyChanged
    {
        #region RALLANEX

        /// <summary>
        /// Options is 0 and every other member counts down by one from -1 to -11, so no two members
        /// share a value.
        /// </summary>
        public enum RALLANEXOptions
        {
            Options = 0,
            Jurisdiction = -1,
            HideData = -2,
            LaneMiles = -3,
            RoadNetwork = -4,
            SelectSavedNetwork = -5,
            OpenNetBuilder = -6,
            Strategy = -7,
            SelectSavedStrategy = -8,
            SelectStrategyBeginYear = -9,
            SelectReportBeginYear = -10,
            SelectReportEndYear = -11
        }

        #endregion

        #region RALLANEX Properties

        bool _LaneMiles = false;
        int _StrategyBeginYear = 0;
        int _ReportBeginYear = 0;
        int _ReportEndYear = 0;

        /// <summary>
        /// This attribute covers only _FilterID; _Strategy below is still serialized, so a non-null
        /// strategy must itself be serializable for the settings to serialize.
        /// </summary>
        [NonSerialized]
        short _FilterID = 0;
        VELVATEC.Roadsoft.Core.Strategy _Strategy = null;

        public short FilterID
        {
            get { return _FilterID;}
            set
            {
                if (_FilterID != value)
                {
                    _FilterID = value;
                 }
            }
        }

        public VELVATEC.Roadsoft.Core.Strategy Strategy
        {
            get { return _Strategy; }
            set
            {
                if (_Strategy != value)
                {
                    _Strategy = value;
                }
            }
        }

        public bool LaneMiles
        {
            get { return _LaneMiles; }
            set
            {
                if (_LaneMiles != value)
                {
                    _LaneMiles = value;
                    // This is the only notification the class raises, so bindings to the other
                    // properties do not refresh when those values change.
                    OnPropertyChanged("LaneMiles");
                }
            }
        }

        public int ReportEndYear
        {
            get { return _ReportEndYear; }
            set
            {
                if (_ReportEndYear != value)
                {
                    _ReportEndYear = value;
                }
            }
        }

        public int ReportBeginYear
        {
            get { return _ReportBeginYear; }
            set
            {
                if (_ReportBeginYear != value)
                {
                    _ReportBeginYear = value;
                }
            }
        }

        public int StrategyBeginYear
        {
            get { return _StrategyBeginYear; }
            set
            {
                if (_StrategyBeginYear != value)
                {
                    _StrategyBeginYear = value;
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field: target puts the attribute on the delegate that stores the subscribers, so
        /// handlers are not serialized along with the settings.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler that unsubscribes on another
            // thread between the null check and the call cannot cause a null reference.
            var tempevent = PropertyChanged;
            if (tempevent != null)
                tempevent(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
