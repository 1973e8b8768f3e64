/*
 * Holds one layer's export settings and keeps the status text in IsIncludedString in step with
 * IsIncluded, IsFiltered and FilterID. The constructor fixes the layer and subscribes the object
 * to its own PropertyChanged event, so a change to any of those three recomputes the text. Setting
 * FilterID also sets IsFiltered, so one FilterID change can recompute the text twice.
 */
namespace VELVATEC.Roadsoft.Core
{
    public class DataCollectModuleConfiguration : System.ComponentModel.INotifyPropertyChanged
    {
        public string FilterName
        {
            get { return _FilterName; }
            set
            {
                _FilterName = value;
                OnPropertyChanged("FilterName");
            }
        }

        /// <summary>
        /// This setter raises its event even when the value is unchanged. The constructor's handler
        /// ignores this property name, so updating the text does not recurse.
        /// </summary>
        public string IsIncludedString { get { return _IsIncludedString; } set { _IsIncludedString = value; OnPropertyChanged("IsIncludedString"); } }
        string _IsIncludedString = "";
        string _FilterName = "";
        public bool AllowsFilter { get; set; } = true;
        public bool IsMobileAvailable { get; set; } = true;

        public DataCollectModuleConfiguration(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType layerType)
        {
            LayerType = layerType;
            // Runs before the handler is attached. IsIncluded is still false here, so the text
            // starts empty.
            SetIsIncludedString();

            // This handler is attached in the constructor, ahead of any outside subscriber, so the
            // text is already updated when they see the change that caused it.
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == "IsIncluded")
                {
                    SetIsIncludedString();
                }
                if (args.PropertyName == "FilterID")
                {
                    SetIsIncludedString();
                }
                if (args.PropertyName == "IsFiltered")
                {
                    SetIsIncludedString();
                }
            };
        }

        /// <summary>
        /// When the layer is not included, the status text is cleared.
        /// </summary>
        void SetIsIncludedString()
        {
            if (IsIncluded && IsFiltered)
            {
                IsIncludedString = "Exporting Network";
            }
            else if (IsIncluded)
            {
                // For a layer named Sign this gives All Signs.
                IsIncludedString = "All " + LayerType.Name + "s";
            }
            else
            {
                IsIncludedString = "";
            }
        }
        short _FilterID;
        public short FilterID
        {
            get { return _FilterID; }
            set
            {
                if (_FilterID != value)
                {
                    _FilterID = value;
                    // Any nonzero id marks the layer as filtered: 5 gives true and 0 gives false.
                    // The IsFiltered event fires before the FilterID event.
                    IsFiltered = _FilterID != 0;
                    OnPropertyChanged("FilterID");
                }
            }
        }

        public bool MustSelectFilter { get; set; }

        public DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType LayerType { get; }

        bool _IsFiltered;
        public bool IsFiltered
        {
            get { return _IsFiltered; }
            set
            {
                if (_IsFiltered != value)
                {
                    _IsFiltered = value;
                    OnPropertyChanged("IsFiltered");
                }
            }
        }

        bool _IsIncluded;
        public bool IsIncluded
        {
            get { return _IsIncluded; }
            set
            {
                // Assigning the same value again raises no event and leaves the text as it is.
                if (_IsIncluded != value)
                {
                    _IsIncluded = value;
                    OnPropertyChanged("IsIncluded");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
