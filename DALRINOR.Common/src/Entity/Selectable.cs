using System.ComponentModel;

namespace DALRINOR.Entity.Core
{
    /// <summary>
    /// An entity that can be selected (on the map or in a list) and tells when a property changes; a
    /// change of Selected alone is no data edit.
    /// </summary>
    public class Selectable : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                if (_Selected != value)
                {
                    _Selected = value;
                    OnPropertyChanged(nameof(Selected));
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
