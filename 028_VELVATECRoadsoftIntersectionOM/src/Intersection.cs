using System.Collections.Generic;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Intersection.OM
{
    /// <summary>
    /// An intersection's inventory (Intersection, joined to its framework point) with its legs.
    /// Name, Geometry, TrafficControl, IsMaintained and Memo are the values the module edits and saves.
    /// </summary>
    public class Intersection : INotifyPropertyChanged
    {
        private string _Name;
        private LookupValue _Geometry;
        private LookupValue _TrafficControl;
        private bool _IsMaintained;
        private string _Memo;

        // The edited values as loaded or last saved, which Undo puts back.
        private string _SavedName;
        private LookupValue _SavedGeometry;
        private LookupValue _SavedTrafficControl;
        private bool _SavedIsMaintained;
        private string _SavedMemo;

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get; set; }
        public string PointID { get; set; }
        public int UID { get; set; }
        public IntersectionType_Legacy Type_Legacy { get; set; }
        public TrafficControl_Legacy TrafficControl_Legacy { get; set; }
        public int RoundaboutID { get; set; }
        public LookupValue JALLETECGeometry { get; set; }
        public LookupValue JALLETECTrafficControl { get; set; }
        public string MDOTMIREDataSource { get; set; }
        public string MDOTMIRESourceType { get; set; }
        public List<IntersectionLeg> Legs { get; set; } = new List<IntersectionLeg>();

        public string Name { get { return _Name; } set { Set(ref _Name, value, nameof(Name)); } }
        public LookupValue Geometry { get { return _Geometry; } set { Set(ref _Geometry, value, nameof(Geometry)); } }
        public LookupValue TrafficControl { get { return _TrafficControl; } set { Set(ref _TrafficControl, value, nameof(TrafficControl)); } }
        public bool IsMaintained { get { return _IsMaintained; } set { Set(ref _IsMaintained, value, nameof(IsMaintained)); } }
        public string Memo { get { return _Memo; } set { Set(ref _Memo, value, nameof(Memo)); } }

        /// <summary>Whether an edited value differs from the one loaded or last saved.</summary>
        [Browsable(false)]
        public bool DataChanged =>
            _Name != _SavedName || !Equals(_Geometry, _SavedGeometry) || !Equals(_TrafficControl, _SavedTrafficControl)
            || _IsMaintained != _SavedIsMaintained || _Memo != _SavedMemo;

        /// <summary>The intersection with the ID id and its legs, read through the module's data access.</summary>
        public static Intersection LoadIntersectionData(int id)
        {
            Intersection intersection = DAL.OMDAL.Intersection.Load(id);
            intersection.Legs = DAL.OMDAL.Intersection.LoadLegs(id);
            intersection.AcceptValues();
            return intersection;
        }

        /// <summary>Writes the edited values and takes them as the saved ones.</summary>
        public void Save()
        {
            DAL.OMDAL.Intersection.Save(this);
            AcceptValues();
        }

        /// <summary>Puts back the values loaded or last saved.</summary>
        public void Undo()
        {
            Name = _SavedName;
            Geometry = _SavedGeometry;
            TrafficControl = _SavedTrafficControl;
            IsMaintained = _SavedIsMaintained;
            Memo = _SavedMemo;
        }

        private void AcceptValues()
        {
            _SavedName = _Name;
            _SavedGeometry = _Geometry;
            _SavedTrafficControl = _TrafficControl;
            _SavedIsMaintained = _IsMaintained;
            _SavedMemo = _Memo;
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The legacy intersection type (column IntTypeLegacy, a byte). No file names its codes but the unset one;
    /// Unselected = 0 is chosen here (a free value, the byte a row without one reads as).
    /// </summary>
    public enum IntersectionType_Legacy : byte
    {
        Unselected = 0,
    }

    /// <summary>
    /// The legacy traffic control (column TrafCtrlLegacy, a byte). No file names its codes but the unset one;
    /// Unselected = 0 is chosen here (a free value, the byte a row without one reads as).
    /// </summary>
    public enum TrafficControl_Legacy : byte
    {
        Unselected = 0,
    }
}
