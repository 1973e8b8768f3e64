using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A PASER rating and/or treatment of a segment on a date (table ROAD_History: ID, SegmentID, RSMDate,
    /// SurfaceSubType, Rating, Treatment, EditedBy, Purpose, IncludeInCurve, Memo, ProjectID). Stored through
    /// <see cref="DAL.OMDAL"/>; each setter notifies a change.
    /// </summary>
    public class History : INotifyPropertyChanged
    {
        /// <summary>ID of a history entry that is not in the database yet.</summary>
        public const int NEW_ID = 0;

        /// <summary>ID an entry takes once it is deleted from the database.</summary>
        public const int DELETED_HISTORY = -1;

        private int _ID = NEW_ID;
        private int _SegmentID;
        private DateTime _Date = DateTime.Today;
        private SurfaceSubtype _SurfaceType = SurfaceSubtype.UndefinedValue;
        private PavementPaserRatings _Rating = PavementPaserRatings.NoRating;
        private int _TreatmentID;
        private Treatment _Treatment;
        private string _EditedBy;
        private RatingPurposeLookupValue _Purpose;
        private bool _IncludeInCurve = true;
        private string _Memo;
        private int _ProjectID;
        private string _RegionCrew;
        private string _JALLETECCrew;

        /// <summary>A new entry of the segment, rated on its surface subtype by the given user.</summary>
        public History(int segmentID, SurfaceSubtype surfaceType, string editedBy, string regionCrew, string jalletecCrew)
        {
            _SegmentID = segmentID;
            _SurfaceType = surfaceType ?? SurfaceSubtype.UndefinedValue;
            _EditedBy = editedBy;
            _RegionCrew = regionCrew;
            _JALLETECCrew = jalletecCrew;
            _Treatment = Treatment.UndefinedValue;
            _Purpose = new RatingPurposeLookupValue();
        }

        /// <summary>An entry read from a row of ROAD_History (the columns its save procedure writes).</summary>
        public History(DataRow row)
        {
            _ID = Convert.ToInt32(row["ID"]);
            _SegmentID = Convert.ToInt32(row["SegmentID"]);
            _Date = Convert.ToDateTime(row["RSMDate"]);
            if (Has(row, "SurfaceSubType"))
            {
                int subTypeID = Convert.ToInt32(row["SurfaceSubType"]);
                _SurfaceType = Lookups.SurfaceSubTypeLookup.GetByID(subTypeID) ?? SurfaceSubtype.UndefinedValue;
            }
            if (Has(row, "Rating")) _Rating = (PavementPaserRatings)Convert.ToInt16(row["Rating"]);
            if (Has(row, "Treatment")) _TreatmentID = Convert.ToInt32(row["Treatment"]);
            if (Has(row, "EditedBy")) _EditedBy = row["EditedBy"].ToString();
            _Purpose = new RatingPurposeLookupValue(Has(row, "Purpose") ? Convert.ToInt32(row["Purpose"]) : 0, string.Empty);
            if (Has(row, "IncludeInCurve")) _IncludeInCurve = Convert.ToBoolean(row["IncludeInCurve"]);
            if (Has(row, "Memo")) _Memo = row["Memo"].ToString();
            if (Has(row, "ProjectID")) _ProjectID = Convert.ToInt32(row["ProjectID"]);
            if (Has(row, "RegionCrew")) _RegionCrew = row["RegionCrew"].ToString();
            if (Has(row, "JALLETECCrew")) _JALLETECCrew = row["JALLETECCrew"].ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public int SegmentID { get { return _SegmentID; } set { Set(ref _SegmentID, value, nameof(SegmentID)); } }
        public DateTime Date { get { return _Date; } set { Set(ref _Date, value, nameof(Date)); } }
        public SurfaceSubtype SurfaceType { get { return _SurfaceType; } set { Set(ref _SurfaceType, value, nameof(SurfaceType)); } }
        public PavementPaserRatings Rating { get { return _Rating; } set { Set(ref _Rating, value, nameof(Rating)); } }
        public string EditedBy { get { return _EditedBy; } set { Set(ref _EditedBy, value, nameof(EditedBy)); } }
        public RatingPurposeLookupValue Purpose { get { return _Purpose; } set { Set(ref _Purpose, value, nameof(Purpose)); } }
        public bool IncludeInCurve { get { return _IncludeInCurve; } set { Set(ref _IncludeInCurve, value, nameof(IncludeInCurve)); } }
        public string Memo { get { return _Memo; } set { Set(ref _Memo, value, nameof(Memo)); } }
        public string RegionCrew { get { return _RegionCrew; } set { Set(ref _RegionCrew, value, nameof(RegionCrew)); } }
        public string JALLETECCrew { get { return _JALLETECCrew; } set { Set(ref _JALLETECCrew, value, nameof(JALLETECCrew)); } }

        /// <summary>The project the entry was made by (0 when none).</summary>
        public int ProjectID { get { return _ProjectID; } set { Set(ref _ProjectID, value, nameof(ProjectID)); } }

        /// <summary>The project ID as shown in the segment's property grid.</summary>
        public string ProjectIDString { get { return ProjectID.ToString(); } }

        /// <summary>The treatment applied (read by its ID on first use); <see cref="OM.Treatment.UndefinedValue"/> when none.</summary>
        public Treatment Treatment
        {
            get
            {
                if (_Treatment == null)
                    _Treatment = _TreatmentID > 0 ? DAL.OMDAL.Treatment.LoadFromID(_TreatmentID) ?? Treatment.UndefinedValue : Treatment.UndefinedValue;
                return _Treatment;
            }
            set
            {
                if (Set(ref _Treatment, value, nameof(Treatment)))
                    _TreatmentID = value == null ? 0 : value.ID;
            }
        }

        /// <summary>Whether the entry is not in the database yet.</summary>
        public bool IsNew => ID == NEW_ID;

        /// <summary>A copy to edit, so that the original stays as it was until the edit is taken.</summary>
        public History Clone()
        {
            var copy = (History)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>Stores the entry and keeps the ID the database gives it.</summary>
        public void Save()
        {
            ID = DAL.OMDAL.History.Save(this);
        }

        /// <summary>Deletes the stored entry; its ID becomes <see cref="DELETED_HISTORY"/>.</summary>
        public void Delete()
        {
            if (!IsNew)
            {
                DAL.OMDAL.History.Delete(ID);
            }
            ID = DELETED_HISTORY;
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>The date and rating; with details, also the surface subtype and the treatment.</summary>
        public string ToString(bool details)
        {
            string text = string.Format("{0:d} {1}", Date, Rating);
            if (details)
            {
                text += ", " + SurfaceType;
                if (Treatment.ID > 0) text += ", " + Treatment;
            }
            return text;
        }

        private static bool Has(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value;
        }

        private bool Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    /// <summary>
    /// The treatment kinds (<see cref="OM.Treatment.TypeCode"/>) that reset a segment's rating, under the names the
    /// rating edit form uses: aliases of the <see cref="TreatmentType"/> codes of the same meaning.
    /// </summary>
    public static class H_TreatmentType
    {
        public const int Restruction = (int)TreatmentType.Reconstruction;
        public const int ResurfacOrGradingOrIC = (int)TreatmentType.Rehabilitation;
    }

    public interface IHistoryDAL
    {
        void Delete(int id);
        int Save(History history);
    }

    public partial interface IRoadOMDataAccessLayer
    {
        IHistoryDAL History { get; }
    }
}
