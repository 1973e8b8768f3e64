/*
 * Contract for a station's summary traffic count. Lookup values describe how it was counted,
 * alongside its date and times, lanes, peak AM and PM figures and source. It also holds its list
 * of detail counts, and changes are announced through INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.TrafficCount.OM {
    public interface IStationSummaryCount: INotifyPropertyChanged {
        BindingList<StationDetailCount> CountDetails { get; set; }
        CountTypeLookupValue CountType { get; set; }
        CounterTypeLookupValue CounterType { get; set; }
        DateTime Date { get; set; }
        CountDurationLookupValue Duration { get; set; }
        DateTime EndTime { get; set; }
        /// <summary>
        /// HasDetails is a separate settable flag, and nothing in this contract ties it to whether
        /// CountDetails has entries.
        /// </summary>
        bool HasDetails { get; set; }
        int ID { get; set; }
        CountIntervalLookupValue Interval { get; set; }
        CountLaneLookupValue LaneCounted { get; set; }
        short Lanes { get; set; }
        /// <summary>
        /// Lanes, the peak hours and TrafficCount each have a string twin, and this contract does
        /// not say how each pair is kept in step.
        /// </summary>
        string LanesString { get; set; }
        CountLaneOfTravelLookupValue LaneOfTravel { get; set; }
        int PeakAMCount { get; set; }
        short PeakAMHour { get; set; }
        string PeakAMHourString { get; set; }
        int PeakPMCount { get; set; }
        short PeakPMHour { get; set; }
        string PeakPMHourString { get; set; }
        string Source { get; set; }
        int StationID { get; set; }
        DateTime StartTime { get; set; }
        int TrafficCount { get; set; }
        string TrafficCountString { get; set; }
    }
}
