using System;
using System.ComponentModel;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    public partial class Project
    {
        /// <summary>The ID of a project not yet stored (chosen: no stored project has it).</summary>
        public const int DefaultID = -1;

        /// <summary>The project number, contractor and material as typed in the grid (made lookup values again by the Sync methods).</summary>
        public string ProjectNumberString { get; set; }
        public string ContractorString { get; set; }
        public string MaterialString { get; set; }

        /// <summary>A project not yet stored, entered today, with each lookup's default value.</summary>
        public static Project Default()
        {
            DateTime today = DateTime.Today;
            return new Project(0m, 0m, today, Lookups.ContractorLookup.Default(), today, today, 0m, 0m, DefaultID, Lookups.MaterialLookup.Default(),
                SegmentLengthUnit.Miles, SharedLookups.PriorityLookup.FirstOrDefault(), Lookups.ProjectNumberLookup.Default(), string.Empty, string.Empty,
                SharedLookups.StatusLookup.FirstOrDefault(), 0m, 0m, default(ProjectVolumeUnit));
        }

        /// <summary>Stores the project and gives it back with its new ID.</summary>
        public static Project Create(ref Project project)
        {
            Project p = project;
            project = DAL.OMDAL.Project.Create(p.ActualCost, p.ActualMaterial, p.CompletionDate, p.Contractor, p.EnteredDate, p.EstimatedCompletionDate,
                p.EstimatedCost, p.EstimatedMaterial, p.Material, p.LengthMaterialUnit, p.Priority, p.ProjectNumber, p.ProjectReason, p.ShortDesc, p.Status,
                p.EstimatedVolumeMaterial, p.ActualVolumeMaterial, p.VolumeUnit);
            return project;
        }

        public void Delete()
        {
            DAL.OMDAL.Project.Delete(this);
        }

        /// <summary>Links the project to the selected segments (of the map selection or of the filter) of this session.</summary>
        public void AddSelectedSegmentsToProject(bool useMap, RoadsoftLayerType layerType, Guid sessionID)
        {
            DAL.OMDAL.Project.AddSelectedSegmentsToProject(this, useMap, layerType, sessionID);
        }

        /// <summary>
        /// The names of the values a project still needs before it is stored: each lookup value that
        /// the project is stored by (its project number, contractor, status, priority and material),
        /// named by the property the project form edits it through.
        /// </summary>
        public BindingList<string> UnmetRequirements()
        {
            var unmet = new BindingList<string>();
            if (ProjectNumber == null) unmet.Add(nameof(ProjectNumberString));
            if (Contractor == null) unmet.Add(nameof(ContractorString));
            if (Status == null) unmet.Add(nameof(Status));
            if (Priority == null) unmet.Add(nameof(Priority));
            if (Material == null) unmet.Add(nameof(MaterialString));
            return unmet;
        }

        public void SyncProjectNumber()
        {
            ProjectNumber = Sync(Lookups.ProjectNumberLookup, ProjectNumberString, ProjectNumber);
        }

        public void SyncContractor()
        {
            Contractor = Sync(Lookups.ContractorLookup, ContractorString, Contractor);
        }

        public void SyncMaterial()
        {
            Material = Sync(Lookups.MaterialLookup, MaterialString, Material);
        }

        /// <summary>The lookup value named as typed; the current value when the text names none.</summary>
        private static T Sync<T>(EnhancedLookup<T> lookup, string text, T current) where T : EnhancedLookupValue
        {
            if (string.IsNullOrEmpty(text)) return current;
            return lookup.FirstOrDefault(v => string.Equals(v.Name, text, StringComparison.CurrentCultureIgnoreCase)) ?? current;
        }
    }

    public partial class Lookups : ILookupManager
    {
        private static Lookups _Instance;

        public static ILookupManager Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.LinearPavementMarking; } }

        public string Name { get { return ModuleType.ToString(); } }

        public object[] FindValuesByType(Type type)
        {
            if (type == typeof(ContractorLookupValue)) return ContractorLookup.ToArray();
            if (type == typeof(MaterialLookupValue)) return MaterialLookup.ToArray();
            if (type == typeof(ProjectNumberLookupValue)) return ProjectNumberLookup.ToArray();
            throw new NotSupportedException("Lookups.FindValuesByType: no linear marking lookup of " + type.Name + ".");
        }
    }
}

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    public partial class Lookups
    {
        private static EnhancedLookup<LinearMarkDefaultLookupValue> _LinearDefaultLookup;

        /// <summary>The linear marking default templates (LMARK_LinearDefaults), read through DAL.OMDAL on first access.</summary>
        public static EnhancedLookup<LinearMarkDefaultLookupValue> LinearDefaultLookup
        {
            get { return _LinearDefaultLookup ?? (_LinearDefaultLookup = new LinearDefaultLookup(DAL.OMDAL.LinearDefault.ConnectionProvider)); }
        }

        /// <summary>
        /// Reads the lookups already loaded anew, the code tables before the partials, mark types
        /// and defaults that refer to them.
        /// </summary>
        public static void RefreshLookups()
        {
            foreach (IEnhancedLookup lookup in new IEnhancedLookup[] { _ColorLookup, _LineStyleLookup, _OffsetSideLookup, _SafetyPriorityLookup, _ConditionLookup,
                _ContractorLookup, _MaterialLookup, _ProjectNumberLookup, _PartialLookup, _LinearMarkTypeLookup, _LinearDefaultLookup })
            {
                if (lookup != null)
                    lookup.Refresh();
            }
        }
    }

    public partial class Project
    {
        /// <summary>Whether the project is still open: its status is not the complete one of zlkWO_Status.</summary>
        public bool IsOpen
        {
            get { return Status == null || Status.ID != (int)StatusLookup.Status.Complete; }
        }

        /// <summary>Closes the project: stores it with the complete status of zlkWO_Status.</summary>
        public void Close()
        {
            Status = SharedLookups.StatusLookup.GetByID((int)StatusLookup.Status.Complete);
            DAL.OMDAL.Project.Update(this);
        }
    }
}
