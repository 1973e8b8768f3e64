using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// An Inventory Based Rating value. 0 is no rating: Undefined, also read as Unknown.
    /// </summary>
    public enum IBRRatings : byte
    {
        Undefined = 0,
        Unknown = Undefined,
        Poor = 1,
        Fair = 2,
        Good = 3
    }

    /// <summary>
    /// An Inventory Based Rating (IBR) of a segment on a date: its width, drainage and structure ratings, who
    /// entered it and a memo. Stored through <see cref="DAL.OMDAL"/>; each setter notifies a change.
    /// </summary>
    public partial class IBR : INotifyPropertyChanged
    {
        /// <summary>ID of a rating that is not in the database yet.</summary>
        public const int NEW_ID = 0;

        /// <summary>ID a rating takes once it is deleted from the database.</summary>
        public const int DELETED_RATING = -1;

        /// <summary>Whether the surface subtype is a paved one: it is rated as pavement.</summary>
        public static bool IsPaved(SurfaceSubtype subtype)
        {
            return subtype != null && subtype.RatingTypeValue == SurfaceSubtype.RatingType.Pavement;
        }

        /// <summary>The latest rating of each of these segments.</summary>
        public static List<IBR> GetLatestIBRs(List<int> segmentIDs)
        {
            return DAL.OMDAL.IBR.GetLatestIBRs(segmentIDs);
        }

        private int _ID = NEW_ID;
        private int _SegmentID;
        private DateTime _Date = DateTime.Today;
        private IBRRatings _WidthRating;
        private IBRRatings _DrainageRating;
        private IBRRatings _StructureRating;
        private string _EditedBy;
        private string _Memo;

        public IBR(int segmentID)
        {
            _SegmentID = segmentID;
        }

        public IBR(int segmentID, IBRRatings widthRating, IBRRatings drainageRating, IBRRatings structureRating)
            : this(segmentID)
        {
            _WidthRating = widthRating;
            _DrainageRating = drainageRating;
            _StructureRating = structureRating;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public int SegmentID { get { return _SegmentID; } set { Set(ref _SegmentID, value, nameof(SegmentID)); } }
        public DateTime Date { get { return _Date; } set { Set(ref _Date, value, nameof(Date)); } }
        public IBRRatings WidthRating { get { return _WidthRating; } set { Set(ref _WidthRating, value, nameof(WidthRating)); } }
        public IBRRatings DrainageRating { get { return _DrainageRating; } set { Set(ref _DrainageRating, value, nameof(DrainageRating)); } }
        public IBRRatings StructureRating { get { return _StructureRating; } set { Set(ref _StructureRating, value, nameof(StructureRating)); } }
        public string EditedBy { get { return _EditedBy; } set { Set(ref _EditedBy, value, nameof(EditedBy)); } }
        public string Memo { get { return _Memo; } set { Set(ref _Memo, value, nameof(Memo)); } }

        /// <summary>Whether the rating is not in the database yet.</summary>
        public bool IsNew => ID == NEW_ID;

        /// <summary>A copy to edit, so that the original stays as it was until the edit is taken.</summary>
        public IBR Clone()
        {
            var copy = (IBR)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>Stores the rating and keeps the ID the database gives it.</summary>
        public void Save()
        {
            ID = DAL.OMDAL.IBR.Save(this);
        }

        /// <summary>Deletes the stored rating; its ID becomes <see cref="DELETED_RATING"/>.</summary>
        public void Delete()
        {
            if (!IsNew)
            {
                DAL.OMDAL.IBR.Delete(ID);
            }
            ID = DELETED_RATING;
        }

        public override string ToString()
        {
            return string.Format("{0:d} W:{1} D:{2} S:{3}", Date, WidthRating, DrainageRating, StructureRating);
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A preset structure rating for segments (only the structure rating is stored for a preset), with the
    /// date and who entered it; each setter notifies a change.
    /// </summary>
    public class IBRPreset : INotifyPropertyChanged
    {
        private int _ID = IBR.NEW_ID;
        private int _SegmentID;
        private DateTime _Date = DateTime.Today;
        private IBRRatings _StructureRating;
        private string _EditedBy;

        public IBRPreset(int segmentID)
        {
            _SegmentID = segmentID;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public int SegmentID { get { return _SegmentID; } set { Set(ref _SegmentID, value, nameof(SegmentID)); } }
        public DateTime Date { get { return _Date; } set { Set(ref _Date, value, nameof(Date)); } }
        public IBRRatings StructureRating { get { return _StructureRating; } set { Set(ref _StructureRating, value, nameof(StructureRating)); } }
        public string EditedBy { get { return _EditedBy; } set { Set(ref _EditedBy, value, nameof(EditedBy)); } }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public interface IIBRDAL
    {
        void Delete(int id);
        int Save(IBR ibr);
        IBR Load(int segmentID);
        List<IBR> GetLatestIBRs(List<int> segmentIDs);
    }

    public interface IIBRPresetDAL
    {
        void Delete(int id);
        int Save(IBRPreset ibr);
    }
}
