using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// An average daily traffic (ADT) count of a segment on a date, actual or estimated. Stored through
    /// <see cref="DAL.OMDAL"/>; each setter notifies a change.
    /// </summary>
    public class ADT : INotifyPropertyChanged
    {
        /// <summary>ID of a count that is not in the database yet.</summary>
        public const int NEW_ID = 0;

        /// <summary>ID a count takes once it is deleted from the database.</summary>
        public const int DELETED_ADT = -1;

        private int _ID = NEW_ID;
        private int _SegmentID;
        private DateTime _Date = DateTime.Today;
        private int _Count;
        private bool _Actual;

        public ADT(int segmentID)
        {
            _SegmentID = segmentID;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public int SegmentID { get { return _SegmentID; } set { Set(ref _SegmentID, value, nameof(SegmentID)); } }
        public DateTime Date { get { return _Date; } set { Set(ref _Date, value, nameof(Date)); } }
        public int Count { get { return _Count; } set { Set(ref _Count, value, nameof(Count)); } }
        /// <summary>Whether the count was measured rather than estimated.</summary>
        public bool Actual { get { return _Actual; } set { Set(ref _Actual, value, nameof(Actual)); } }

        /// <summary>Whether any value was set to something else since the count was made.</summary>
        public bool DataChanged { get; private set; }

        /// <summary>Whether the count is not in the database yet.</summary>
        public bool IsNew => ID == NEW_ID;

        /// <summary>A copy to edit, so that the original stays as it was until the edit is taken.</summary>
        public ADT Clone()
        {
            var copy = (ADT)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>Stores the count and keeps the ID the database gives it.</summary>
        public void Save()
        {
            ID = DAL.OMDAL.ADT.Save(this);
        }

        /// <summary>Deletes the stored count; its ID becomes <see cref="DELETED_ADT"/>.</summary>
        public void Delete()
        {
            if (!IsNew)
            {
                DAL.OMDAL.ADT.Delete(ID);
            }
            ID = DELETED_ADT;
        }

        public override string ToString()
        {
            return string.Format("{0:d} ADT: {1}{2}", Date, Count, Actual ? " (actual)" : "");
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

    public interface IADTDAL
    {
        void Delete(int id);
        /// <summary>Whether another count of the segment stands on the same day.</summary>
        bool IsDuplicate(ADT adt);
        int Save(ADT adt);
    }
}
