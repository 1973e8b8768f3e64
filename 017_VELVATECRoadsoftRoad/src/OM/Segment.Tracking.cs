using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The change tracking of a segment: its values as last loaded are kept, so that the module can tell
    /// whether the segment was edited, undo the edits, or load it again from the database.
    /// </summary>
    public partial class Segment : INotifyPropertyChanged
    {
        private object[] _SavedValues;
        private bool _MarkedDirty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when the edits of the segment were undone.</summary>
        public event EventHandler ChangesUndone;

        /// <summary>Raised when the segment is selected or deselected.</summary>
        public event EventHandler SelectionChanged;

        /// <summary>Whether the segment's data was read (a segment built from the selection carries its identity only).</summary>
        public bool DataLoaded
        {
            get { return RawData != null; }
        }

        /// <summary>Whether a value of the segment differs from the one last loaded (or it was marked dirty).</summary>
        public bool DataChanged
        {
            get { return _MarkedDirty || (_SavedValues != null && !TrackedFields.Select(f => f.GetValue(this)).SequenceEqual(_SavedValues)); }
        }

        /// <summary>Whether the segment has edits to save; set by editors whose changes the segment can't see.</summary>
        public bool IsDirty
        {
            get { return DataChanged; }
            set
            {
                _MarkedDirty = value;
                OnPropertyChanged(nameof(IsDirty));
            }
        }

        /// <summary>Reads the segment again from the database; its values become the unedited ones.</summary>
        public void Load()
        {
            Segment loaded = DAL.OMDAL.Segment.GetSegment(ID);
            if (loaded == null)
                return;
            foreach (FieldInfo field in CopiedFields)
                field.SetValue(this, field.GetValue(loaded));
            AcceptChanges();
        }

        /// <summary>Takes the segment's current values as its unedited ones.</summary>
        public void AcceptChanges()
        {
            _SavedValues = TrackedFields.Select(f => f.GetValue(this)).ToArray();
            _MarkedDirty = false;
        }

        /// <summary>Puts back the values last loaded and raises <see cref="ChangesUndone"/>.</summary>
        public void UndoChanges()
        {
            if (_SavedValues != null)
            {
                FieldInfo[] fields = TrackedFields;
                for (int i = 0; i < fields.Length; i++)
                    fields[i].SetValue(this, _SavedValues[i]);
            }
            _MarkedDirty = false;
            ChangesUndone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Stores a new surface subtype for the segment.</summary>
        public void UpdateSurfaceType(SurfaceSubtype subtype)
        {
            DAL.OMDAL.Segment.SaveSurfaceType(ID, subtype);
            SurfaceSubtype = subtype;
            OnPropertyChanged(nameof(SurfaceSubtype));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            OnPropertyChanged(nameof(Selected));
        }

        private static FieldInfo[] _TrackedFields;
        private static FieldInfo[] _CopiedFields;

        /// <summary>The segment's values: the fields of its plain properties (not the raw data read).</summary>
        private static FieldInfo[] TrackedFields
        {
            get
            {
                return _TrackedFields ?? (_TrackedFields = InstanceFields
                    .Where(f => f.Name.EndsWith(">k__BackingField") && f.Name != "<RawData>k__BackingField").ToArray());
            }
        }

        /// <summary>Everything a load replaces: all fields but the listeners and the tracking itself.</summary>
        private static FieldInfo[] CopiedFields
        {
            get
            {
                return _CopiedFields ?? (_CopiedFields = InstanceFields
                    .Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType) && f.Name != nameof(_SavedValues) && f.Name != nameof(_MarkedDirty)).ToArray());
            }
        }

        private static FieldInfo[] InstanceFields
        {
            get { return typeof(Segment).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }
        }
    }
}
