using System.Collections.Generic;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Change notification shared by the culvert models: a property raises PropertyChanged only
    /// when its value really changes.
    /// </summary>
    public abstract class CulvertModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True once a property changed since the model was read or saved.</summary>
        [Browsable(false)]
        public bool DataChanged { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            DataChanged = true;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
