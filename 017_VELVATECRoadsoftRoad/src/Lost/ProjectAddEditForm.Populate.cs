using System.Linq;
using VELVATEC.Roadsoft.Road.OM;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    public partial class ProjectAddEditForm
    {
        /// <summary>
        /// Fills the grid with the project's rows (the method is lost; written from the form's own uses of the rows):
        /// the project's fields bound to the project, the costs bound to the form's cost strings, the surface subtype
        /// with its treatment and reset rating rows, and the links the hyperlink handler answers.
        /// </summary>
        private void PopulateProjectData()
        {
            // Every row below is appended, so clearing first lets this run again without
            // duplicating rows.
            _SmartPropertyGrid.Clear();

            PropertyEnumerator info = _SmartPropertyGrid.AppendRootCategory((int)Fields.Information, "Information");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.ProjectNumber, "Project Number", _Project, nameof(Project.ProjectNumber), "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.Location, "Location", _Project, nameof(Project.Location), "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.Description, "Description", _Project, nameof(Project.Description), "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.Status, "Status", _Project, nameof(Project.Status), "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.StartDate, "Start Date", _Project, nameof(Project.StartDate), "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.FinishDate, "Finish Date", _Project, nameof(Project.FinishDate), "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.SourceOfFunds, "Source Of Funds", _Project, nameof(Project.SourceOfFunds), "");
            // The cost rows bind to the form's own properties, not to the project, so edits go
            // through the form's cost strings.
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.EstimatedCosts, "Estimated Costs", this, nameof(EstimatedCost), "");
            // A hyperlink row has no bound value; its click goes to the grid's hyperlink handler.
            _SmartPropertyGrid.AppendHyperLinkProperty(info, (int)Fields.CalculatedCosts, "Calculated Costs", "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.TotalCosts, "Total Costs", this, nameof(TotalCost), "");
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.Memo, "Memo", _Project, nameof(Project.Memo), "");

            _SmartPropertyGrid.AppendProperty(info, (int)Fields.SurfaceSubtype, "Surface Subtype", _Project, nameof(Project.SurfaceSubtype), "",
                new PropertyValueDisplayedAsAttribute(false, new SurfaceSubTypeLookup().ToArray()));
            // The treatment row and its reset rating row go in before this row (PopulateTreatmentList).
            _SmartPropertyGrid.AppendProperty(info, (int)Fields.LifeExpectancy, "Life Expectancy", _Project, nameof(Project.LifeExpectancyString), "");

            PropertyEnumerator files = _SmartPropertyGrid.AppendProperty(info, (int)Fields.AttachedFiles, "Attached Files", _Project, nameof(Project.IncludedFiles), "");
            // The height counts files as they will be after pending changes. For example, 3
            // attached plus 2 being added minus 1 being removed gives 4.
            files.Property.HeightMultiplier = _Project.IncludedFiles.Count + _Project.AddingFilePaths.Count - _Project.RemovingFiles.Count;

            // A new project has nothing to delete, so only existing projects get the Delete link.
            if (!_NewProject)
                _SmartPropertyGrid.AppendHyperLinkProperty(info, (int)Fields.Delete, "Delete", "");

            // A new project that did not come from the planner has its subtype chosen by
            // SetSurfaceSubType. Any other project uses its stored subtype, if that subtype is
            // defined.
            if (_NewProject && !_NewProjectFromPlanner)
            {
                SetSurfaceSubType();
            }
            else if (_Project.SurfaceSubtype != null && _Project.SurfaceSubtype != SurfaceSubtype.UndefinedValue)
            {
                PopulateTreatmentList(_Project.SurfaceSubtype);
                // The rows are looked up by ID and checked, since PopulateTreatmentList may not
                // have added them.
                PropertyEnumerator treatment = _SmartPropertyGrid.FindProperty((int)Fields.Treatment);
                if (treatment.Property != null && _Project.Treatment != null)
                    treatment.Property.Value.SetValue(_Treatments.FirstOrDefault(t => t.ID == _Project.Treatment.ID) ?? _Project.Treatment);
                PropertyEnumerator rating = _SmartPropertyGrid.FindProperty((int)Fields.Rating);
                // Only pavement-rated subtypes get their rating filled in.
                if (rating.Property != null && _Project.SurfaceSubtype.RatingTypeValue == SurfaceSubtype.RatingType.Pavement)
                    rating.Property.Value.SetValue(_Project.Rating);
            }

            _SmartPropertyGrid.ExpandProperty(info, true);
        }
    }
}
