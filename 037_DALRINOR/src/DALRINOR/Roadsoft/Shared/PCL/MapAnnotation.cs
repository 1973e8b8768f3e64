/*
 * Holds one map annotation, a titled note placed at a latitude/longitude and a road location, with
 * change tracking, and reads and writes it through the shared MapAnnotationDAL. An ID of -1 marks
 * an unsaved note: the parameterless constructor sets it, and Save inserts when the ID is -1 and
 * updates otherwise. The int constructor and Undo both fill fields straight from the DAL through
 * Load, bypassing the setters, so loading raises no change events. Each setter that changes a
 * value goes through OnPropertyChanged, which sets IsDirty unless the property is in the
 * non-dirtying list. Equality compares IDs only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using ViewType = DALRINOR.Common.Extensions.PCL.ViewType;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class MapAnnotation : INotifyPropertyChanged, IAssociatedModel<MapAnnotation>
    {
        /// <summary>The annotations' data access, as the shared DAL hands it out.</summary>
        private static IMapAnnotationDAL MapAnnotationDAL => SharedDAL.OM.MapAnnotationDAL;

        #region New for Operation Manager
        public static List<MapAnnotation> GetList()
        {
            return MapAnnotationDAL.RetrieveList();
        }

        public static List<MapAnnotation> GetListFromDT(DataTable table)
        {
            return MapAnnotationDAL.RetrieveListFromDT(table);
        }

        public static List<MapAnnotation> GetFullListFromDT(DataTable table)
        {
            return MapAnnotationDAL.RetrieveFullMapListFromDT();
        }

        /// <summary>
        /// Names of properties whose change events must not mark the object dirty. Both
        /// constructors add IsDirty, so that setting IsDirty does not set itself again.
        /// </summary>
        protected readonly List<string> _NonDirtyingPropertyChangedList = new List<string>();

        #endregion New for Operation Manager

        /// <summary>
        /// Marks a note not yet stored; Save compares _ID against -1 to choose between insert and
        /// update.
        /// </summary>
        private const int DEFAULT_MapAnnotation_ID = -1;
        protected bool _DataChanged;
        private DateTime _CreatedDate;
        private int _FWSegID;
        private int _ID;
        private bool _IsDirty;
        private decimal _Latitude;
        private decimal _Longitude;
        private string _Notes;
        private string _Title;

        private string _CreatedBy;
        private int _PRNo;
        private string _RoadName;
        private decimal _MP;
        private int _UID;

        public MapAnnotation(int mapAnnotationID)
        {
            //These things should not cause the object to become dirty
            _NonDirtyingPropertyChangedList.Add("IsDirty");

            _ID = mapAnnotationID;
            // _ID is assigned before Load, so it holds the requested ID even when the DAL returns
            // no row. In that case the other fields keep their type defaults: null strings, zero
            // numbers and DateTime.MinValue.
            Load(mapAnnotationID);
        }

        public MapAnnotation()
        {
            _NonDirtyingPropertyChangedList.Add("IsDirty");

            _ID = DEFAULT_MapAnnotation_ID;
            // CreatedDate has no setter, so only Load can replace this value.
            _CreatedDate = DateTime.Now.RemoveMilliseconds();
            _CreatedBy = string.Empty;
            _PRNo = 0;
            _RoadName = string.Empty;
            _FWSegID = 0;
            _MP = -1;
            _Notes = string.Empty;
            _Title = string.Empty;
            _Latitude = 0;
            _Longitude = 0;
        }

        [DisplayName("Created By")]
        public string CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                if (_CreatedBy != value)
                {
                    _CreatedBy = value;
                    OnPropertyChanged("CreatedBy");
                }
            }
        }
        [DisplayName("Created Date")]
        public DateTime CreatedDate
        {
            get { return _CreatedDate; }
        }
        [Browsable(false)]
        public int FWSegID
        {
            get { return _FWSegID; }
            set
            {
                if (_FWSegID != value)
                {
                    _FWSegID = value;
                    OnPropertyChanged("FWSegID");
                }
            }
        }
        [Browsable(false)]
        public int ID
        {
            get { return _ID; }
        }
        [Browsable(false)]
        public virtual bool IsDirty
        {
            get { return _IsDirty; }
            set
            {
                if (_IsDirty != value)
                {
                    // The field is assigned before the event is raised, so handlers see the new
                    // value. Because IsDirty is in the non-dirtying list, this call does not set
                    // IsDirty again.
                    _IsDirty = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }
        public event EventHandler IsDirtyChanged;
        protected virtual void OnIsDirtyChanged()
        {
            if (IsDirtyChanged != null)
                IsDirtyChanged(this, EventArgs.Empty);
        }
        public decimal Latitude
        {
            get { return _Latitude; }
            set
            {
                if (_Latitude != value)
                {
                    _Latitude = value;
                    OnPropertyChanged("Latitude");
                }
            }
        }
        public decimal Longitude
        {
            get { return _Longitude; }
            set
            {
                if (_Longitude != value)
                {
                    _Longitude = value;
                    OnPropertyChanged("Longitude");
                }
            }
        }
        [DisplayName("Milepoint")]
        public decimal MP
        {
            get { return _MP; }
            set
            {
                if (_MP != value)
                {
                    _MP = value;
                    OnPropertyChanged("MP");
                }
            }
        }
        [DisplayName("Notes"), ViewAttribute(ViewType.TextArea, Order = 3)]
        public string Notes
        {
            get { return _Notes; }
            set
            {
                if (_Notes != value)
                {
                    _Notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }
        [DisplayName("PR Number")]
        public int PRNo
        {
            get { return _PRNo; }
            set
            {
                if (_PRNo != value)
                {
                    _PRNo = value;
                    OnPropertyChanged("PRNo");
                }
            }
        }
        [DisplayName("Road Name")]
        public string RoadName
        {
            get { return _RoadName; }
            set
            {
                if (_RoadName != value)
                {
                    _RoadName = value;
                    OnPropertyChanged("RoadName");
                }
            }
        }
        [DisplayName("Title"), ViewAttribute(ViewType.Default, Order = 3)]
        public string Title
        {
            get { return _Title; }
            set
            {
                if (_Title != value)
                {
                    _Title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public int UID
        {
            get { return this._UID; }
        }

        public void BeginEdit()
        {
            return;
        }
        public void CancelEdit()
        {
            // CancelEdit drops unsaved edits by reloading the stored state through Undo, while
            // EndEdit saves at once.
            Undo();
        }
        public void EndEdit()
        {
            Save();
        }

        public void Create()
        {
            throw new NotImplementedException();
        }

        public object DefaultModel(int assetID)
        {
            // Loads a note from the store by ID. The explicit interface version does the same but
            // returns the typed model.
            return new MapAnnotation(assetID);
        }

        MapAnnotation IAssociatedModel<MapAnnotation>.DefaultModel(int assocationID)
        {
            return new MapAnnotation(assocationID);
        }

        public IEnumerable<MapAnnotation> DefaultOrder(IEnumerable<MapAnnotation> enumerable)
        {
            // Sorts highest ID first, so unsaved notes with ID -1 come last.
            return enumerable.OrderByDescending(c => c.ID);
        }

        public bool IsValid(out string reason)
        {
            reason = "";
            return true;
        }

        private void Load(int mapAnnotationID)
        {
            using (DataTable mapAnnotation = MapAnnotationDAL.GetMapAnnotation(mapAnnotationID))
            {
                // Fields are overwritten for each row, so if the DAL returns several rows the last
                // one wins.
                foreach (DataRow tblRow in mapAnnotation.Rows)
                {
                    _ID = mapAnnotationID;
                    // A NULL UID becomes -1. PRNo, MP and FWSegID are unboxed directly, so a NULL
                    // in any of them throws InvalidCastException.
                    _UID = tblRow["UID"] == DBNull.Value? -1 : (int)tblRow["UID"];
                    _CreatedBy = tblRow["CreatedBy"].ToSafeString();
                    _CreatedDate = DateTime.Parse(tblRow["CreatedDate"].ToSafeString());
                    _Title = tblRow["Title"].ToSafeString();
                    _PRNo = (int)tblRow["PRNo"];
                    _RoadName = tblRow["RoadName"].ToSafeString();
                    _MP = (decimal)tblRow["MP"];
                    _FWSegID = (int)tblRow["FWSegID"];
                    _Notes = tblRow["Notes"].ToSafeString();
                    if (tblRow["Latitude"] != DBNull.Value)
                    {
                        decimal result;
                        if ((decimal.TryParse(tblRow["Latitude"].ToString(), out result)))
                        {
                            // decimal.Round keeps six places with banker's rounding: 42.1234565
                            // becomes 42.123456 and 42.1234575 becomes 42.123458. A failed
                            // TryParse leaves the previous value in place.
                            var lat = decimal.Round(result, 6);
                            _Latitude = lat;
                        }
                    }
                    if (tblRow["Longitude"] != DBNull.Value)
                    {
                        decimal result;
                        if ((decimal.TryParse(tblRow["Longitude"].ToString(), out result)))
                        {
                            var lon = decimal.Round(result, 6);
                            _Longitude = lon;
                        }
                    }
                }
            }

            // Tags are cleared first, so a reload through Undo replaces the list instead of
            // appending to it.
            Tags.Clear();
            using (DataTable tags = MapAnnotationDAL.GetTags(mapAnnotationID))
            {
                foreach (DataRow tagRow in tags.Rows)
                {
                    Tags.Add(new TagLookupValue(Convert.ToInt32(tagRow["Code"]), tagRow["Description"].ToSafeString()));
                }
            }
        }

        /// <summary>
        /// The tags linked to the note; saving a new note links them, deleting it unlinks them.
        /// </summary>
        [Browsable(false)]
        public List<TagLookupValue> Tags { get; } = new List<TagLookupValue>();

        public void Delete()
        {
            MapAnnotationDAL.Delete(this); 
        }

        public void Save()
        {
            // For a new note, the ID is taken from the object the DAL returns, so a second Save
            // updates the row instead of inserting it again.
            if (_ID == -1)
            {
                MapAnnotation anno = MapAnnotationDAL.Insert(this);
                _ID = anno.ID;
            }
            else 
            {
                MapAnnotationDAL.Update(this);
            }
        }

        public void Undo()
        {
            // Load writes the fields without using the setters, so no change events fire; both
            // flags are cleared afterwards.
            Load(ID);
            _DataChanged = false;
            IsDirty = false;
        }

        public string ToPrettyString()
        {
            // Example: MP 1.5, PRNo 12 and RoadName Main give "MP: 1.500", a newline, then "PR#12
            // : Main".
            return string.Format("MP: {0:0.000}{1}PR#{2} : {3}", MP, Environment.NewLine, PRNo,RoadName);
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // For a Title change the order is: IsDirty flips and raises its own PropertyChanged
            // first, then handlers see Title. _DataChanged ends true after any property change,
            // including IsDirty.
            if (!_NonDirtyingPropertyChangedList.Contains(propertyName))
            {
                _DataChanged = true;
                IsDirty = true;
            }

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            _DataChanged = true;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The explicit interface event forwards to the public one, so subscribers through either
        /// see the same notifications.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }

        #endregion

        #region IEquatable Members

        public override bool Equals(object obj)
        {
            return Equals(obj as MapAnnotation);
        }

        public bool Equals(MapAnnotation other)
        {
            if (ReferenceEquals(other, null))
                return false;

            // Only the ID counts, so any two unsaved notes, both with ID -1, compare equal.
            return _ID == other._ID;
        }

        public static bool operator ==(MapAnnotation lhs, MapAnnotation rhs)
        {
            // Two nulls are equal; a null and a note are not.
            if (ReferenceEquals(lhs, null))
                return ReferenceEquals(rhs, null);

            return lhs.Equals(rhs);
        }

        public static bool operator !=(MapAnnotation lhs, MapAnnotation rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
