using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {
    // Represents a selection for a route (PR #) and entity on that route (such as sign, or design contract).
    //   Consumed by listeners of the ModuleSelectionManager.SelectionChanged event (there should be a single instance of this class per module)
    public sealed class ModuleSelection
    {
        public ObservableCollection<object> EntitiesOnPR { get; set; }
        public IShape Entity { get; set; }
        /// <summary>
        /// Emptiness is reference identity with the shared EmptySelection instance; a fresh
        /// ModuleSelection with every property null still reports false.
        /// </summary>
        public bool IsEmpty { get { return this == EmptySelection; } }
        public Dictionary<IShapeGroup, ObservableCollection<object>> MapSelection { get; set; }
        public PR PRNo { get; set; }
        public ObservableCollection<IShapeGroup> SelectedGroups { get; set; }

        /// <summary>
        /// One shared instance for every manager, so code that sets properties on it changes what
        /// every holder of the empty selection sees.
        /// </summary>
        public static ModuleSelection EmptySelection { get; } = new ModuleSelection();
    }

    public sealed class NetworkSelection {
        public NetworkSelection() {

        }
    }

}
