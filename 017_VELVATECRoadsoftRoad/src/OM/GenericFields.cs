using System.ComponentModel;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The four user-defined inventory values of a segment (codes of zlkROAD_InvGeneric1..4). Each value
    /// is taken from its lookup when first read; a code the lookup lacks reads as a value with that
    /// code and no description. Setting a value notifies the change.
    /// </summary>
    public class GenericFields : INotifyPropertyChanged
    {
        private short _Generic1ID;
        private short _Generic2ID;
        private short _Generic3ID;
        private short _Generic4ID;

        public GenericFields(short generic1ID, short generic2ID, short generic3ID, short generic4ID)
        {
            _Generic1ID = generic1ID;
            _Generic2ID = generic2ID;
            _Generic3ID = generic3ID;
            _Generic4ID = generic4ID;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Generic1LookupValue Generic1
        {
            get { return Lookups.Generic1Lookup.GetByID(_Generic1ID) ?? new Generic1LookupValue(_Generic1ID, string.Empty); }
            set { Set(ref _Generic1ID, value, nameof(Generic1)); }
        }

        public Generic2LookupValue Generic2
        {
            get { return Lookups.Generic2Lookup.GetByID(_Generic2ID) ?? new Generic2LookupValue(_Generic2ID, string.Empty); }
            set { Set(ref _Generic2ID, value, nameof(Generic2)); }
        }

        public Generic3LookupValue Generic3
        {
            get { return Lookups.Generic3Lookup.GetByID(_Generic3ID) ?? new Generic3LookupValue(_Generic3ID, string.Empty); }
            set { Set(ref _Generic3ID, value, nameof(Generic3)); }
        }

        public Generic4LookupValue Generic4
        {
            get { return Lookups.Generic4Lookup.GetByID(_Generic4ID) ?? new Generic4LookupValue(_Generic4ID, string.Empty); }
            set { Set(ref _Generic4ID, value, nameof(Generic4)); }
        }

        private void Set(ref short id, DALRINOR.Common.DB.PCL.LookupValue value, string propertyName)
        {
            short newID = (short)(value == null ? 0 : value.ID);
            if (id == newID)
                return;
            id = newID;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
