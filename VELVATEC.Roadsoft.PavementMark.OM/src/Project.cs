using System;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>
    /// The unit a length (of a segment, of project material) is given in (LMARK_Project.MaterialUnits).
    /// No file shows the stored codes: the ones below are chosen (guessed) so that a stored 0 stays
    /// apart from Miles, as ProjectDAL reads it.
    /// </summary>
    public enum SegmentLengthUnit
    {
        Feet = 2, // = GlobalLengthUnit.Feet: the module manager stores GlobalLengthUnit codes in LMARK_LinearSegment's unit columns
        Miles = 4, // = GlobalLengthUnit.Miles (as Feet)
        Decimeters = 9 // code chosen (GlobalLengthUnit has no decimeters): apart from the shared codes
    }

    /// <summary>The unit of a project's volume of material (LMARK_Project.VolumeMaterialUnit, int code).</summary>
    public enum ProjectVolumeUnit
    {
    }

    /// <summary>A contractor code (LMARK_Project.Contractor).</summary>
    public class ContractorLookupValue : EnhancedLookupValue
    {
        public ContractorLookupValue() { }
        public ContractorLookupValue(int id, string desc) : base(id, desc, null) { }
    }

    /// <summary>A project number of LMARK_zlk_ProjectNumber (ID, Name).</summary>
    public class ProjectNumberLookupValue : EnhancedLookupValue
    {
        public ProjectNumberLookupValue() { }
        public ProjectNumberLookupValue(int id, string desc) : base(id, desc, null) { }
    }

    /// <summary>A marking project (LMARK_Project), linked to framework segments by LMARK_ProjectFWSegMst.</summary>
    public partial class Project
    {
        public Project(decimal actualCost, decimal actualMaterial, DateTime completionDate, ContractorLookupValue contractor, DateTime enteredDate,
            DateTime estimatedCompletionDate, decimal estimatedCost, decimal estimatedMaterial, int id, MaterialLookupValue material, SegmentLengthUnit materialUnits,
            PriorityLookupValue priority, ProjectNumberLookupValue projectNumber, string projectReason, string shortDesc, StatusLookupValue status,
            decimal estimatedVolumeMaterial, decimal actualVolumeMaterial, ProjectVolumeUnit volumeUnit)
        {
            ActualCost = actualCost;
            ActualMaterial = actualMaterial;
            CompletionDate = completionDate;
            Contractor = contractor;
            EnteredDate = enteredDate;
            EstimatedCompletionDate = estimatedCompletionDate;
            EstimatedCost = estimatedCost;
            EstimatedMaterial = estimatedMaterial;
            ID = id;
            Material = material;
            LengthMaterialUnit = materialUnits;
            Priority = priority;
            ProjectNumber = projectNumber;
            ProjectReason = projectReason;
            ShortDesc = shortDesc;
            Status = status;
            EstimatedVolumeMaterial = estimatedVolumeMaterial;
            ActualVolumeMaterial = actualVolumeMaterial;
            VolumeUnit = volumeUnit;
        }

        public int ID { get; set; }
        public DateTime EnteredDate { get; set; }
        public DateTime EstimatedCompletionDate { get; set; }
        public DateTime CompletionDate { get; set; }
        public ProjectNumberLookupValue ProjectNumber { get; set; }
        public ContractorLookupValue Contractor { get; set; }
        public StatusLookupValue Status { get; set; }
        public PriorityLookupValue Priority { get; set; }
        public MaterialLookupValue Material { get; set; }
        public SegmentLengthUnit LengthMaterialUnit { get; set; }
        public decimal EstimatedCost { get; set; }
        public decimal ActualCost { get; set; }
        public decimal EstimatedMaterial { get; set; }
        public decimal ActualMaterial { get; set; }
        public string ShortDesc { get; set; }
        public string ProjectReason { get; set; }
        public decimal EstimatedVolumeMaterial { get; set; }
        public decimal ActualVolumeMaterial { get; set; }
        public ProjectVolumeUnit VolumeUnit { get; set; }
    }

    public interface IProjectDAL : IDAL
    {
        Project Create(decimal actualCost, decimal actualMaterial, DateTime completionDate, ContractorLookupValue contractor, DateTime enteredDate,
            DateTime estimatedCompletionDate, decimal estimatedCost, decimal estimatedMaterial, MaterialLookupValue material, SegmentLengthUnit materialUnits,
            PriorityLookupValue priority, ProjectNumberLookupValue projectNumber, string projectReason, string shortDesc, StatusLookupValue status,
            decimal estimatedVolumeMaterial, decimal actualVolumeMaterial, ProjectVolumeUnit volumeUnits);
        SortableBindingList<Project> Retrieve();
        SortableBindingList<Project> Retrieve(int id);
        SortableBindingList<Project> Retrieve(FrameworkSegment fwseg);
        SortableBindingList<Project> Retrieve(Segment segment);
        SortableBindingList<Project> Retrieve(StatusLookupValue status);
        SortableBindingList<Project> Retrieve(PriorityLookupValue priority);
        List<int> RetrieveUIDs(Project project);
        void Update(Project project);
        void Delete(Project project);
        void AddSelectedSegmentsToProject(Project project, bool useMap, int layerID, Guid sessionID);
    }

    public partial class Lookups
    {
        private static EnhancedLookup<ContractorLookupValue> _ContractorLookup;
        private static EnhancedLookup<MaterialLookupValue> _MaterialLookup;
        private static EnhancedLookup<ProjectNumberLookupValue> _ProjectNumberLookup;

        /// <summary>The contractor codes, read through DAL.OMDAL on first access.</summary>
        public static EnhancedLookup<ContractorLookupValue> ContractorLookup
        {
            // name chosen: LMARK_zlk_Contractor, as LMARK_zlk_ProjectNumber
            get { return _ContractorLookup ?? (_ContractorLookup = new LinearMarkLookup<ContractorLookupValue>("LMARK_zlk_Contractor", DAL.OMDAL.Project.ConnectionProvider)); }
        }

        /// <summary>The marking materials, read through DAL.OMDAL on first access.</summary>
        public static EnhancedLookup<MaterialLookupValue> MaterialLookup
        {
            // name chosen: LMARK_zlk_Material, as LMARK_zlk_ProjectNumber
            get { return _MaterialLookup ?? (_MaterialLookup = new LinearMarkLookup<MaterialLookupValue>("LMARK_zlk_Material", DAL.OMDAL.Project.ConnectionProvider)); }
        }

        /// <summary>The project numbers of LMARK_zlk_ProjectNumber, read through DAL.OMDAL on first access.</summary>
        public static EnhancedLookup<ProjectNumberLookupValue> ProjectNumberLookup
        {
            get { return _ProjectNumberLookup ?? (_ProjectNumberLookup = new LinearMarkLookup<ProjectNumberLookupValue>("LMARK_zlk_ProjectNumber", DAL.OMDAL.Project.ConnectionProvider)); }
        }
    }
}
