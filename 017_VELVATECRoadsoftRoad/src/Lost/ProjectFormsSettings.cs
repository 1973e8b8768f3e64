using System;
using DALRINOR.DockPanelSuite;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The project search form's saved state, kept in the road module settings: its layout, search texts,
    /// filters (each with its on/off switch), grouping and the report last chosen.
    /// </summary>
    [Serializable]
    public class ProjectFormsSettings
    {
        /// <summary>
        /// The class is marked Serializable, so renaming or retyping a property can break reading
        /// settings saved earlier.
        /// </summary>
        public FormState ProjectSearchForm_DesignFormState { get; set; }
        public string ProjectSearchForm_DockPanelStateXML { get; set; }
        public int ProjectSearchForm_SplitterDistance { get; set; }
        public bool ProjectSearchForm_PRGrouping { get; set; }

        public string ProjectSearchForm_SearchTextProject { get; set; }
        public string ProjectSearchForm_SearchTextRMaint { get; set; }

        /// <summary>
        /// Each filter value sits next to its _OnOff flag and is stored independently of it.
        /// </summary>
        public ProjectStatus ProjectSearchForm_Status { get; set; }
        public bool ProjectSearchForm_Status_OnOff { get; set; }
        /// <summary>
        /// The subtype, treatment and activity type filters are stored as ints, not as objects.
        /// </summary>
        public int ProjectSearchForm_SurfaceSubtype { get; set; }
        public bool ProjectSearchForm_SurfaceSubtype_OnOff { get; set; }
        public int ProjectSearchForm_Treatment { get; set; }
        public bool ProjectSearchForm_Treatment_OnOff { get; set; }
        public int ProjectSearchForm_RMaintActivityType { get; set; }
        public bool ProjectSearchForm_RMaintActivityType_OnOff { get; set; }

        /// <summary>
        /// Each date range shares one switch, while each year bound below has its own, so a year
        /// range can be open on one side.
        /// </summary>
        public DateTime ProjectSearchForm_StartDateFrom { get; set; }
        public DateTime ProjectSearchForm_StartDateTo { get; set; }
        public bool ProjectSearchForm_StartDate_OnOff { get; set; }
        public DateTime ProjectSearchForm_FinishDateFrom { get; set; }
        public DateTime ProjectSearchForm_FinishDateTo { get; set; }
        public bool ProjectSearchForm_FinishDate_OnOff { get; set; }

        public int ProjectSearchForm_StartYearFrom { get; set; }
        public bool ProjectSearchForm_StartYearFrom_OnOff { get; set; }
        public int ProjectSearchForm_StartYearTo { get; set; }
        public bool ProjectSearchForm_StartYearTo_OnOff { get; set; }
        public int ProjectSearchForm_FinishYearFrom { get; set; }
        public bool ProjectSearchForm_FinishYearFrom_OnOff { get; set; }
        public int ProjectSearchForm_FinishYearTo { get; set; }
        public bool ProjectSearchForm_FinishYearTo_OnOff { get; set; }

        /// <summary>
        /// These are list positions; if the report or measure type lists change, a stored index may
        /// point at another entry or past the end.
        /// </summary>
        public int LastSelectedReportIndex { get; set; }
        public int LastSelectedMeasureTypeIndex { get; set; }
    }
}
