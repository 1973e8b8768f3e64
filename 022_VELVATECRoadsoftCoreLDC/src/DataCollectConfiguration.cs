/*
 * Holds the settings for a data-collection export: one entry per map layer with its inclusion and
 * filter state, plus export flags, paths and a county. Each entry raises PropertyChanged and also
 * listens to its own event, so a change to IsIncluded, FilterID or IsFiltered recomputes its
 * status text. The container builds fourteen entries in property initializers and gathers them
 * into a list in its constructor. AddModule appends further entries to that list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DALRINOR.Roadsoft.Shared.PCL;
using static VELVATEC.Roadsoft.Shared.LDCUtils;

namespace VELVATEC.Roadsoft.Core.LDC
{
    public class DataCollectModuleConfiguration : INotifyPropertyChanged
    {
        private string _IsIncludedString = "";
        private string _FilterName = "";
        public string FilterName
        {
            get => _FilterName;
            set
            {
                _FilterName = value;
                OnPropertyChanged();
            }
        }
        public bool AllowsFilter { get; set; } = true;
        public bool IsMobileAvailable { get; set; } = true;
        /// <summary>
        /// Setting this raises "IsIncludedString". The constructor's handler ignores that name, so
        /// recomputing the text does not recurse.
        /// </summary>
        public string IsIncludedString
        {
            get => _IsIncludedString;
            set
            {
                _IsIncludedString = value;
                OnPropertyChanged();
            }
        }

        public DataCollectModuleConfiguration(RoadsoftLayerType layerType)
        {
            LayerType = layerType;

            // This runs before the handler is attached and before any object initializer values
            // such as MustSelectFilter are set. With both flags false the last branch applies, so
            // the text starts as "".
            SetIsIncludedString();
            // The handler matches names supplied by CallerMemberName, so renaming any of the three
            // watched properties would stop the text from updating.
            PropertyChanged += delegate(object sender, PropertyChangedEventArgs args)
            {
                if (args.PropertyName == "IsIncluded")
                    SetIsIncludedString();
                if (args.PropertyName == "FilterID")
                    SetIsIncludedString();
                if (args.PropertyName == "IsFiltered")
                    SetIsIncludedString();
            };
        }

        /// <summary>
        /// If the layer is both included and filtered, the text is "Exporting Network". For
        /// example, a Sign entry with IsIncluded true, IsFiltered false and MustSelectFilter false
        /// gives "All " + "Sign" + "s" = "All Signs". An entry that is not included, or that is
        /// included and unfiltered but must select a filter, gets an empty string.
        /// </summary>
        private void SetIsIncludedString()
        {
            if (IsIncluded && IsFiltered)
            {
                IsIncludedString = "Exporting Network";
            }
            else if (IsIncluded && !MustSelectFilter)
            {
                IsIncludedString = "All " + LayerType.Description + "s";
            }
            else
            {
                IsIncludedString = string.Empty;
            }
        }
        private bool _IsIncluded;
        private bool _IsFiltered;
        private short _FilterID = 0;
        /// <summary>
        /// A nonzero value turns IsFiltered on and zero turns it off. Setting 5 on an unfiltered
        /// entry therefore raises "IsFiltered" and then "FilterID", and the text is recomputed
        /// twice. Assigning the current value raises nothing.
        /// </summary>
        public short FilterID
        {
            get { return _FilterID; }
            set
            {
                if (_FilterID != value)
                {
                    _FilterID = value;
                    IsFiltered = _FilterID != 0;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// This raises no change event, so changing it alone leaves the status text stale until a
        /// watched property changes.
        /// </summary>
        public bool MustSelectFilter { get; set; }

        public RoadsoftLayerType LayerType { get; }
        /// <summary>
        /// This can be set directly without touching FilterID, so a nonzero FilterID with
        /// IsFiltered false is possible. The equality guard stops repeated notifications.
        /// </summary>
        public bool IsFiltered
        {
            get { return _IsFiltered; }
            set
            {
                if (_IsFiltered == value)
                    return;
                _IsFiltered = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Notifies only on an actual change, and each change recomputes the status text.
        /// </summary>
        public bool IsIncluded
        {
            get { return _IsIncluded; }
            set 
            {
                if (_IsIncluded == value)
                    return;
                _IsIncluded = value;
                OnPropertyChanged();
            }
        }

        #region Property Changed Handling
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, and the constructor's handler
        /// compares against that name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion //Property Changed Handling
    }
    public class DataCollectConfiguration
    {
        public bool ExportToCloud { get; set; }
        public bool ExportToLDCDirectly { get; set; }

        public string DBName { get; set; }
        public string DBNameMinusExtension { get; set; }

        public string DBStagingPath { get; set; }
        public string DBFinalPath { get; set; }

        public string RALLANEXStagingPath { get; set; }

        public MobileCollectionMode CollectionMode { get; set; }
        /// <summary>
        /// Defaults to true, while every other flag on this class defaults to false.
        /// </summary>
        public bool EntireRegion { get; set; } = true;

        /// <summary>
        /// MustSelectFilter is set here, so an included Road entry with no filter shows an empty
        /// status instead of "All ...s".
        /// </summary>
        public DataCollectModuleConfiguration Road { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.Road) { IsMobileAvailable = true, MustSelectFilter = true};
        public DataCollectModuleConfiguration Sign { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.Sign);
        public DataCollectModuleConfiguration Culvert { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.Culvert);
        public DataCollectModuleConfiguration Guardrail { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.Guardrail);
        public DataCollectModuleConfiguration DrainageStructure { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.DrainageStructure) { IsMobileAvailable = true };
        public DataCollectModuleConfiguration DrainagePipe { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.DrainagePipe) { IsMobileAvailable = true };

        public DataCollectModuleConfiguration Driveway { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.Driveway) { IsMobileAvailable = false };
        public DataCollectModuleConfiguration URCI { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.URCISample) {IsMobileAvailable = false };
        /// <summary>
        /// This is the only entry created with AllowsFilter set to false.
        /// </summary>
        public DataCollectModuleConfiguration LinearPavementMark { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.LinearPavementMarking) { AllowsFilter = false, IsMobileAvailable = false };
        public DataCollectModuleConfiguration PointPavementMark { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.PointPavementMarking);
        public DataCollectModuleConfiguration Sidewalk { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.Sidewalk) { IsMobileAvailable = true };
        public DataCollectModuleConfiguration TrafficCount { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.TrafficCount) { IsMobileAvailable = true };
        public DataCollectModuleConfiguration CustomPoint { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.CustomPoint) { IsMobileAvailable = false };
        public DataCollectModuleConfiguration CustomLine { get; set; } = new DataCollectModuleConfiguration(RoadsoftLayerType.CustomLine) { IsMobileAvailable = false };

        /// <summary>
        /// This list holds the instances that exist when the constructor runs. Assigning a new
        /// object to a module property later leaves the old instance in this list.
        /// </summary>
        private readonly List<DataCollectModuleConfiguration> _Modules = new List<DataCollectModuleConfiguration>();

        /// <summary>
        /// Property initializers run before this body, so every reference added here is non-null.
        /// The add order differs from the property order, and it is the order in which Modules
        /// yields the entries.
        /// </summary>
        public DataCollectConfiguration()
        {
            _Modules.Add(Road);
            _Modules.Add(Sign);
            _Modules.Add(Culvert);
            _Modules.Add(Driveway);
            _Modules.Add(Guardrail);
            _Modules.Add(URCI);
            _Modules.Add(LinearPavementMark);
            _Modules.Add(PointPavementMark);
            _Modules.Add(Sidewalk);
            _Modules.Add(CustomPoint);
            _Modules.Add(CustomLine);
            _Modules.Add(DrainageStructure);
            _Modules.Add(DrainagePipe);
            _Modules.Add(TrafficCount);
        }

        /// <summary>
        /// Returns the live list typed as IEnumerable, so entries added later through AddModule
        /// appear in it.
        /// </summary>
        public IEnumerable<DataCollectModuleConfiguration> Modules
        {
            get { return _Modules; }
        }

        /// <summary>
        /// No duplicate or null check is made, so the same instance can be listed twice.
        /// </summary>
        public void AddModule(DataCollectModuleConfiguration mod)
        {
            _Modules.Add(mod);
        }

        public CountyLookupValue County { get; set; }
    }
}
