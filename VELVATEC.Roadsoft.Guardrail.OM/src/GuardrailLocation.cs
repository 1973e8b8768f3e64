using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Where a guardrail stands (the location columns of GRAIL that GRAIL_Insert saves: RefPRNo,
    /// RefPtID, FWSegID, RefEndMP, DepPRNo, DepEndMP, DepPtID, GrailLine) and its map feature (UID);
    /// the guardrail's inventory (Guardrail) builds on it. A property marks the guardrail changed only
    /// when its value really changes.
    /// </summary>
    public class GuardrailLocation : Selectable
    {
        public GuardrailLocation()
        {
        }

        public GuardrailLocation(int id, int uid, PR pr, int frameworkSegmentID, decimal milepoint, string ptID,
                                 string intersectionName, bool isGPS, decimal approachLatitude, decimal approachLongitude,
                                 decimal departingLatitude, decimal departingLongitude, int departingPRNo, decimal departingMP,
                                 string departingPtID, byte grailLine)
        {
            _ID = id;
            _UID = uid;
            _PR = pr;
            _PRNo = pr == null ? 0 : pr.PRNo;
            _FrameworkSegmentID = frameworkSegmentID;
            _Milepoint = milepoint;
            _PtID = ptID;
            _IntersectionName = intersectionName;
            _IsGPS = isGPS;
            _ApproachLatitude = approachLatitude;
            _ApproachLongitude = approachLongitude;
            _DepartingLatitude = departingLatitude;
            _DepartingLongitude = departingLongitude;
            _DepartingPRNo = departingPRNo;
            _DepartingMP = departingMP;
            _DepartingPtID = departingPtID;
            _GrailLine = grailLine;
        }

        /// <summary>True once a value was changed and not yet saved.</summary>
        public bool DataChanged { get; set; }

        /// <summary>Sets the field; a new value marks the data changed and raises PropertyChanged.</summary>
        protected void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            DataChanged = true;
            OnPropertyChanged(propertyName);
        }

        /// <summary>The value of a column of the row, or the type's default when the row lacks the column or holds null.</summary>
        protected static T Column<T>(DataRow row, string name)
        {
            return row.Table.Columns.Contains(name) ? row[name].ToValueOrDefault<T>() : default(T);
        }

        /// <summary>Reads the location's columns from a GRAIL row.</summary>
        protected void ReadLocation(DataRow row)
        {
            _ID = Column<int>(row, "ID");
            _UID = Column<int>(row, "UID");
            _PRNo = Column<int>(row, "RefPRNo");
            _PR = new PR(_PRNo);
            _PtID = Column<string>(row, "RefPtID") ?? "";
            _FrameworkSegmentID = Column<int>(row, "FWSegID");
            _Milepoint = Column<decimal>(row, "RefEndMP");
            _DepartingPRNo = Column<int>(row, "DepPRNo");
            _DepartingMP = Column<decimal>(row, "DepEndMP");
            _DepartingPtID = Column<string>(row, "DepPtID") ?? "";
            _GrailLine = Column<byte>(row, "GrailLine");
            // The names the form's GPS rows give these values (no SQL shows the columns: chosen).
            _IntersectionName = Column<string>(row, "IntersectionName") ?? "";
            _IsGPS = Column<bool>(row, "IsGPS");
            _ApproachLatitude = Column<decimal>(row, "ApproachLatitude");
            _ApproachLongitude = Column<decimal>(row, "ApproachLongitude");
            _DepartingLatitude = Column<decimal>(row, "DepartingLatitude");
            _DepartingLongitude = Column<decimal>(row, "DepartingLongitude");
        }

        private int _ID;
        private int _UID;
        private int _PRNo;
        private PR _PR;
        private int _FrameworkSegmentID;
        private decimal _Milepoint;
        private string _PtID = "";
        private string _IntersectionName = "";
        private bool _IsGPS;
        private decimal _ApproachLatitude;
        private decimal _ApproachLongitude;
        private decimal _DepartingLatitude;
        private decimal _DepartingLongitude;
        private int _DepartingPRNo;
        private decimal _DepartingMP;
        private string _DepartingPtID = "";
        private byte _GrailLine;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public int UID { get { return _UID; } set { Set(ref _UID, value, nameof(UID)); } }
        public int PRNo { get { return _PRNo; } set { Set(ref _PRNo, value, nameof(PRNo)); } }
        public PR PR { get { return _PR ?? (_PR = new PR(_PRNo)); } set { Set(ref _PR, value, nameof(PR)); } }
        public int FrameworkSegmentID { get { return _FrameworkSegmentID; } set { Set(ref _FrameworkSegmentID, value, nameof(FrameworkSegmentID)); } }
        public decimal Milepoint { get { return _Milepoint; } set { Set(ref _Milepoint, value, nameof(Milepoint)); } }
        public string PtID { get { return _PtID; } set { Set(ref _PtID, value, nameof(PtID)); } }
        public string IntersectionName { get { return _IntersectionName; } set { Set(ref _IntersectionName, value, nameof(IntersectionName)); } }
        public bool IsGPS { get { return _IsGPS; } set { Set(ref _IsGPS, value, nameof(IsGPS)); } }
        public decimal ApproachLatitude { get { return _ApproachLatitude; } set { Set(ref _ApproachLatitude, value, nameof(ApproachLatitude)); } }
        public decimal ApproachLongitude { get { return _ApproachLongitude; } set { Set(ref _ApproachLongitude, value, nameof(ApproachLongitude)); } }
        public decimal DepartingLatitude { get { return _DepartingLatitude; } set { Set(ref _DepartingLatitude, value, nameof(DepartingLatitude)); } }
        public decimal DepartingLongitude { get { return _DepartingLongitude; } set { Set(ref _DepartingLongitude, value, nameof(DepartingLongitude)); } }
        public int DepartingPRNo { get { return _DepartingPRNo; } set { Set(ref _DepartingPRNo, value, nameof(DepartingPRNo)); } }
        public decimal DepartingMP { get { return _DepartingMP; } set { Set(ref _DepartingMP, value, nameof(DepartingMP)); } }
        public string DepartingPtID { get { return _DepartingPtID; } set { Set(ref _DepartingPtID, value, nameof(DepartingPtID)); } }
        /// <summary>Which of the two lines beside the road the guardrail runs along (1 or 2).</summary>
        public byte GrailLine { get { return _GrailLine; } set { Set(ref _GrailLine, value, nameof(GrailLine)); } }
    }
}
