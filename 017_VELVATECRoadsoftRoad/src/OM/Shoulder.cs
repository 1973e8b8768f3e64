using System.ComponentModel;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// One shoulder of a segment: its type (a code of zlkROAD_ShoulderType) and width. The type is taken
    /// from the shoulder type lookup when read; a code the lookup lacks reads as a value with that code
    /// and no description. Setting a value notifies the change.
    /// </summary>
    public class Shoulder : INotifyPropertyChanged, DALRINOR.Roadsoft.Shared.PCL.IShoulder
    {
        private byte _TypeID;
        private decimal _Width;

        public Shoulder(byte typeID, decimal width)
        {
            _TypeID = typeID;
            _Width = width;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ShoulderTypeLookupValue Type
        {
            get { return Lookups.ShoulderTypeLookup.GetByID(_TypeID) ?? new ShoulderTypeLookupValue(_TypeID, string.Empty); }
            set
            {
                byte typeID = (byte)(value == null ? 0 : value.ID);
                if (_TypeID == typeID)
                    return;
                _TypeID = typeID;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>The code of the shoulder's type.</summary>
        public byte TypeID
        {
            get { return _TypeID; }
            set
            {
                if (_TypeID == value)
                    return;
                _TypeID = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        public decimal Width
        {
            get { return _Width; }
            set
            {
                if (_Width == value)
                    return;
                _Width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        /// <summary>Gives the target shoulder the type and width of the source.</summary>
        public static void CopyValues(DALRINOR.Roadsoft.Shared.PCL.IShoulder source, DALRINOR.Roadsoft.Shared.PCL.IShoulder target)
        {
            target.TypeID = source.TypeID;
            target.Width = source.Width;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
