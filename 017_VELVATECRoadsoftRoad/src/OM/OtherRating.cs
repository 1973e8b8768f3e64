using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A base, drain or ride rating of a segment, stored as a tinyint. 0 is no rating; the codes of the
    /// ratings themselves stand in no file (they are cast from the stored byte).
    /// </summary>
    public enum BaseDrainRideRatings : byte
    {
        NONE = 0
    }

    /// <summary>
    /// A base, drain and ride rating of a segment on a date (table ROAD_OtherRatings). Stored through
    /// <see cref="DAL.OMDAL"/>; each setter notifies a change; ratings sort by date.
    /// </summary>
    public class OtherRating : INotifyPropertyChanged, IComparable<OtherRating>
    {
        /// <summary>ID of a rating that is not in the database yet.</summary>
        public const int NEW_ID = 0;

        /// <summary>ID a rating takes once it is deleted from the database.</summary>
        public const int DELETED_RATING = -1;

        private int _ID = NEW_ID;
        private int _SegmentID;
        private DateTime _Date = DateTime.Today;
        private BaseDrainRideRatings _BaseRating;
        private BaseDrainRideRatings _DrainRating;
        private BaseDrainRideRatings _RideRating;

        public OtherRating(int segmentID)
        {
            _SegmentID = segmentID;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public int SegmentID { get { return _SegmentID; } set { Set(ref _SegmentID, value, nameof(SegmentID)); } }
        public DateTime Date { get { return _Date; } set { Set(ref _Date, value, nameof(Date)); } }
        public BaseDrainRideRatings BaseRating { get { return _BaseRating; } set { Set(ref _BaseRating, value, nameof(BaseRating)); } }
        public BaseDrainRideRatings DrainRating { get { return _DrainRating; } set { Set(ref _DrainRating, value, nameof(DrainRating)); } }
        public BaseDrainRideRatings RideRating { get { return _RideRating; } set { Set(ref _RideRating, value, nameof(RideRating)); } }

        /// <summary>Whether the rating is not in the database yet.</summary>
        public bool IsNew => ID == NEW_ID;

        /// <summary>A copy to edit, so that the original stays as it was until the edit is taken.</summary>
        public OtherRating Clone()
        {
            var copy = (OtherRating)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>Stores the rating and keeps the ID the database gives it.</summary>
        public void Save()
        {
            ID = DAL.OMDAL.OtherRating.Save(this);
        }

        /// <summary>Deletes the stored rating; its ID becomes <see cref="DELETED_RATING"/>.</summary>
        public void Delete()
        {
            if (!IsNew)
            {
                DAL.OMDAL.OtherRating.Delete(ID);
            }
            ID = DELETED_RATING;
        }

        public int CompareTo(OtherRating other)
        {
            return other == null ? 1 : Date.CompareTo(other.Date);
        }

        public override string ToString()
        {
            return string.Format("{0:d} B:{1} D:{2} R:{3}", Date, BaseRating, DrainRating, RideRating);
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public interface IOtherRatingDAL
    {
        void Delete(int id);
        int Save(OtherRating otherRating);
    }

    public partial interface IRoadOMDataAccessLayer
    {
        IOtherRatingDAL OtherRating { get; }
    }
}
