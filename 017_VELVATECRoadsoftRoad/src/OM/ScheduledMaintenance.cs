using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A treatment scheduled on a segment for a date (the segment's "ScheduledMaintenance" rows): the surface
    /// subtype the segment will have and the treatment applied. Stored through <see cref="DAL.OMDAL"/>.
    /// </summary>
    public class ScheduledMaintenance : INotifyPropertyChanged
    {
        /// <summary>The ID a deleted item gets (chosen: no file shows it; saved items have positive IDs).</summary>
        public const int DELETED_MAINT = -1;

        private int _ID;
        private DateTime _ScheduledDate = DateTime.Now.Date;
        private SurfaceSubtype _SurfaceSubType = SurfaceSubtype.UndefinedValue;
        private Treatment _Treatment;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>A new item of the segment; it has no ID until saved.</summary>
        public ScheduledMaintenance(int segmentID)
        {
            SegmentID = segmentID;
        }

        public int ID { get { return _ID; } set { Set(ref _ID, value); } }
        public int SegmentID { get; set; }
        /// <summary>The project builder's project the item belongs to (0 when none).</summary>
        public int ProjectID { get; set; }
        public DateTime ScheduledDate { get { return _ScheduledDate; } set { Set(ref _ScheduledDate, value); } }
        public SurfaceSubtype SurfaceSubType { get { return _SurfaceSubType; } set { Set(ref _SurfaceSubType, value); } }
        public Treatment Treatment { get { return _Treatment; } set { Set(ref _Treatment, value); } }

        /// <summary>Whether the item was never saved.</summary>
        public bool IsNew { get { return ID <= 0; } }

        public ScheduledMaintenance Clone()
        {
            return (ScheduledMaintenance)MemberwiseClone();
        }

        public void Save()
        {
            DAL.OMDAL.ScheduledMaintenance.Save(this);
        }

        /// <summary>Deletes the item and marks it deleted (<see cref="DELETED_MAINT"/>).</summary>
        public void Delete()
        {
            if (!IsNew)
                DAL.OMDAL.ScheduledMaintenance.Delete(this);
            ID = DELETED_MAINT;
        }

        public override string ToString()
        {
            return ScheduledDate.ToShortDateString() + " " + SurfaceSubType?.Description + " " + Treatment?.Name;
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public interface IScheduledMaintenanceDAL
    {
        void Save(ScheduledMaintenance maintenance);
        void Delete(ScheduledMaintenance maintenance);
    }

    public partial interface IRoadOMDataAccessLayer
    {
        IScheduledMaintenanceDAL ScheduledMaintenance { get; }
    }
}
