/*
 * Contract for one detail traffic count, tied to a station and a summary count by ID, that raises
 * property-change notifications when its values change.
 */
using System;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.TrafficCount.OM {
    public interface IStationDetailCount: INotifyPropertyChanged {
        DateTime CountDate { get; set; }
        CountHourLookupValue CountHour { get; set; }
        int ID { get; set; }
        int SummaryCountID { get;  set; }
        int StationID { get; set; }
        int TrafficCount { get; set; }
    }
}
