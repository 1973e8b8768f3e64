using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Holds several selection options and tracks the option in which a shape was most recently
    /// selected.
    /// </summary>
    public class ShapeGroupSelectionViewModel: INotifyPropertyChanged
    {
        private ShapeGroupSelectionOption _CurrentSelectionOption;

        public IEnumerable<ShapeGroupSelectionOption> ShapeGroupSelectionOptions { get; }
        public ShapeGroupSelectionViewModel(List<ShapeGroupSelectionOption> options)
        {
            ShapeGroupSelectionOptions = options;
            // With an empty list, CurrentSelectionOption stays null until something sets it.
            if (options.Any())
            {
                _CurrentSelectionOption = options[0];
            }

            foreach (var option in options)
            {
                // Any selected-shape change in an option, including a clear to null, makes that
                // option current. The handlers are never removed, so each option keeps this view
                // model reachable.
                option.SelectedShapeChanged += (sender, args) =>
                {
                    CurrentSelectionOption = option;
                };
            }
        }

        public ShapeGroupSelectionOption CurrentSelectionOption
        {
            get { return _CurrentSelectionOption; }
            set
            {
                // There is no equality check, so PropertyChanged is raised even when the same
                // option is assigned again.
                _CurrentSelectionOption = value;
                OnPropertyChanged();
            }
        }
        #region INotifyPropertyChanged Implementation

        // The PropertyChanged event is required by INotifyPropertyChanged.
        public event PropertyChangedEventHandler PropertyChanged;

        // This method will be called by derived classes when a field changes.
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {   // This method checks for any subscribed
            // data-bindings to prevent null-reference errors.
            // It also uses automatic inferring of the name
            // of the calling field by using the CallerMemberName attribute.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
    
}
