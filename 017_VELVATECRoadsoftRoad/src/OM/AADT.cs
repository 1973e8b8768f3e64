using System.Collections.Generic;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The annual average daily traffic of a segment: its count, the year and the source of the count,
    /// and whether the traffic count module supplies it. Stored with the segment through
    /// <see cref="DAL.OMDAL"/>; each setter notifies a change.
    /// </summary>
    public class AADT : INotifyPropertyChanged
    {
        private int _Count;
        private short _Year;
        private string _Source;
        private bool _AADTFromTCountModule;

        public AADT(int count, short year, bool aadtFromTCountModule, string source)
        {
            _Count = count;
            _Year = year;
            _AADTFromTCountModule = aadtFromTCountModule;
            _Source = source;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count { get { return _Count; } set { Set(ref _Count, value, nameof(Count)); } }
        public short Year { get { return _Year; } set { Set(ref _Year, value, nameof(Year)); } }
        public string Source { get { return _Source; } set { Set(ref _Source, value, nameof(Source)); } }

        /// <summary>Whether a traffic count station of the traffic count module supplies the value.</summary>
        public bool AADTFromTCountModule { get { return _AADTFromTCountModule; } set { Set(ref _AADTFromTCountModule, value, nameof(AADTFromTCountModule)); } }

        /// <summary>Whether any value was set to something else since the AADT was made.</summary>
        public bool DataChanged { get; private set; }

        /// <summary>Stores the AADT of the segment.</summary>
        public void Save(int segmentID)
        {
            DAL.OMDAL.Segment.SaveAADT(segmentID, this);
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            DataChanged = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public partial interface ISegmentDAL
    {
        void SaveAADT(int segmentID, AADT aadt);
    }

    public partial interface IRoadOMDataAccessLayer
    {
        ISegmentDAL Segment { get; }
    }
}
