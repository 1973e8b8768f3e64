/*
 * Holds the major-road and minor-road attributes of an intersection element, read from one data
 * row on top of the description, type and segment count that ElementDetailsBase reads. Each
 * property raises PropertyChanged only when its value changes, and the owning ElementBase forwards
 * that as an IsChanged notification while in edit mode. ElementBase.IsChanged compares these
 * private fields by reflection against the clone taken at BeginEdit. CancelEdit writes the clone's
 * values back through the public setters.
 */
using System;
using System.Data;

namespace VELVATEC.Roadsoft.Interchange {
    /// <summary>
    /// Represents an intersection ramp (non-IIA) in an Interchange.
    /// </summary>
    public sealed class IntersectionElementDetails : ElementDetailsBase {

        //fields
        private string _MajorRoadName;
        private CardinalDirection _MajorRoadDirection;
        private int _MajorRoadPRNo;
        private decimal _MajorMp;
        private decimal _MajorBeginInfluenceZone;
        private decimal _MajorEndInfluenceZone;

        private string _MinorRoadName;
        private CardinalDirection _MinorRoadDirection;
        private int _MinorRoadPRNo;
        private decimal _MinorMp;
        private decimal _MinorBeginInfluenceZone;

        private int _TrafficControl;

        private int _OffsetIntersection;
        private decimal _OffsetDistance;

        /// <summary>
        /// The base constructor has already rejected a null row and read ElementDescription,
        /// ElementType and NumberOfFWSegments. This constructor then reads each intersection column
        /// by direct cast, so a missing column throws ArgumentException from the DataRow indexer.
        /// </summary>
        public IntersectionElementDetails(DataRow row) : base(row) {
            
            if (row == null)
                throw new ArgumentNullException("row", "Parameter 'row' can not be null.");

            // The string cast does not turn DBNull into an empty name; a null column throws
            // InvalidCastException.
            _MajorRoadName = (string)row["MajorRoadName"];
            // The cast to CardinalDirection succeeds only when the stored value is the enum itself
            // or its underlying integer type. DBNull in any of these columns throws
            // InvalidCastException.
            _MajorRoadDirection = (CardinalDirection)row["MajorRoadDirection"];
            _MajorRoadPRNo = (int)row["MajorRoadPRNo"];
            _MajorBeginInfluenceZone = (decimal)row["MajorBeginInfluenceZone"];
            _MajorEndInfluenceZone = (decimal)row["MajorEndInfluenceZone"];

            _MinorRoadName = (string)row["MinorRoadName"];
            _MinorRoadDirection = (CardinalDirection)row["MinorRoadDirection"];
            _MinorRoadPRNo = (int)row["MinorRoadPRNo"];
            _MinorBeginInfluenceZone = (decimal)row["MinorBeginInfluenceZone"];

            _TrafficControl = (int)row["TrafficControl"];

            _OffsetIntersection = (int)row["OffsetIntersection"];
            // The unboxing cast must be int to match that column. The int then widens to decimal
            // without loss, so 150 becomes 150m.
            _OffsetDistance = (int)row["OffsetDistance"]; // stored as an integer in the database schema
        }

        #region Required Properties

        public decimal OffsetDistance {
            get {
                return _OffsetDistance;
            }
            set {
                // As in every setter here, this comparison suppresses the event for an unchanged
                // value, so assigning 150m over 150m raises nothing on the owning element.
                if (_OffsetDistance != value) {
                    _OffsetDistance = value;
                    OnPropertyChanged("OffsetDistance");
                }
            }
        }

        public int OffsetIntersection {
            get {
                return _OffsetIntersection;
            }
            set {
                if (_OffsetIntersection != value) {
                    _OffsetIntersection = value;
                    OnPropertyChanged("OffsetIntersection");
                }
            }
        }

        public int TrafficControl {
            get {
                return _TrafficControl;
            }
            set {
                if (_TrafficControl != value) {
                    _TrafficControl = value;
                    OnPropertyChanged("TrafficControl");
                }
            }
        }

        public decimal MinorBeginInfluenceZone {
            get {
                return _MinorBeginInfluenceZone;
            }
            set {
                if (_MinorBeginInfluenceZone != value) {
                    _MinorBeginInfluenceZone = value;
                    OnPropertyChanged("MinorBeginInfluenceZone");
                }
            }
        }

        public decimal MinorMp {
            get {
                return _MinorMp;
            }
            set {
                if (_MinorMp != value) {
                    _MinorMp = value;
                    OnPropertyChanged("MinorMp");
                }
            }
        }

        public int MinorRoadPRNo {
            get {
                return _MinorRoadPRNo;
            }
            set {
                if (_MinorRoadPRNo != value) {
                    _MinorRoadPRNo = value;
                    OnPropertyChanged("MinorRoadPRNo");
                }
            }
        }

        public CardinalDirection MinorRoadDirection {
            get {
                return _MinorRoadDirection;
            }
            set {
                // CancelEdit restores through this setter after it has cleared the edit flag. The
                // restore's PropertyChanged therefore does not reach the element's IsChanged
                // forwarding; the element raises IsChanged once at the end instead.
                if (_MinorRoadDirection != value) {
                    _MinorRoadDirection = value;
                    OnPropertyChanged("MinorRoadDirection");
                }
            }
        }

        public string MinorRoadName {
            get {
                return _MinorRoadName;
            }
            set {
                if (_MinorRoadName != value) {
                    _MinorRoadName = value;
                    OnPropertyChanged("MinorRoadName");
                }
            }
        }

        public decimal MajorEndInfluenceZone {
            get {
                return _MajorEndInfluenceZone;
            }
            set {
                if (_MajorEndInfluenceZone != value) {
                    _MajorEndInfluenceZone = value;
                    OnPropertyChanged("MajorEndInfluenceZone");
                }
            }
        }

        public decimal MajorBeginInfluenceZone {
            get {
                return _MajorBeginInfluenceZone;
            }
            set {
                if (_MajorBeginInfluenceZone != value) {
                    _MajorBeginInfluenceZone = value;
                    OnPropertyChanged("MajorBeginInfluenceZone");
                }
            }
        }

        public decimal MajorMp {
            get {
                return _MajorMp;
            }
            set {
                if (_MajorMp != value) {
                    _MajorMp = value;
                    OnPropertyChanged("MajorMp");
                }
            }
        }

        public int MajorRoadPRNo {
            get {
                return _MajorRoadPRNo;
            }
            set {
                if (_MajorRoadPRNo != value) {
                    _MajorRoadPRNo = value;
                    OnPropertyChanged("MajorRoadPRNo");
                }
            }
        }

        public CardinalDirection MajorRoadDirection {
            get {
                return _MajorRoadDirection;
            }
            set {
                if (_MajorRoadDirection != value) {
                    _MajorRoadDirection = value;
                    OnPropertyChanged("MajorRoadDirection");
                }
            }
        }

        public string MajorRoadName {
            get {
                return _MajorRoadName;
            }
            set {
                if (_MajorRoadName != value) {
                    _MajorRoadName = value;
                    OnPropertyChanged("MajorRoadName");
                }
            }
        }

        #endregion

        /// <summary>
        /// This runs from ElementBase.Save when EndEdit finds IsChanged true. It plays the system
        /// beep, and the element then raises its Saved event.
        /// </summary>
        public override void Save(ElementBase element) {

            System.Media.SystemSounds.Beep.Play();
        }
    }
}
