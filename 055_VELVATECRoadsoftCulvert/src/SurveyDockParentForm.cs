/*
 * Shows one stream crossing survey and its culvert as tabbed editor controls, all sharing the same
 * _Survey and _Culvert objects. The constructor fills each tab control from those objects. A tab
 * switch, an Apply click, or any close except a discard runs SaveSurvey. SaveSurvey recomputes
 * passability, saves the survey with its spans, erosions and culvert, then refills the data tabs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Culvert.Shared;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Class for Survey dock parent form
    /// </summary>
    public partial class SurveyDockParentForm : RSLDCBaseForm
    {
        #region Variable declarations
        /// <summary>
        /// Used only by the photo viewer tab, which gets it at construction.
        /// </summary>
        private CulvertModuleManager _ModuleManager;
        /// <summary>
        /// Every tab control is filled from this object, and SaveSurvey saves it along with its
        /// span and erosion lists.
        /// </summary>
        private StreamCrossingSurvey _Survey;
        /// <summary>
        /// On each save its NumberOfCulverts is overwritten with the survey's span count.
        /// </summary>
        private VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert _Culvert;
        #endregion

        #region initialization
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="survey">StreamCrossingSurvey being used</param>
        /// <param name="culvert">Culvert associated with the StreamCrossingSurvey</param>
        public SurveyDockParentForm(StreamCrossingSurvey survey, VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert, bool NewSurvey, CulvertModuleManager moduleManager)
        {
            // Must run first, because it creates the tab pages and controls that the lines below
            // use.
            InitializeComponent();

            // Set Images
            _GeneralTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.general_tab;
            _CrossingTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.crossing_tab;
            _SpansTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.spans_tab;
            _StreamTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.stream_tab;
            _RoadTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.road_tab;
            _ErosionTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.erosion_tab;
            _SummaryTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.summary_tab;
            _PassabilityTab.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.passability_tab;
            c1DockingTabPage1.Image = DALRINOR.Roadsoft.Culvert.Shared.Properties.Resources.photos_tab;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            // Set variables
            _Survey = survey;
            _Culvert = culvert;
            _ModuleManager = moduleManager;

            // Populate controls
            _SurveyGeneralControl.PopulateData(survey, culvert);
            _SurveyCrossingControl.PopulateData(survey, culvert);
            _SurveySpanControl.PopulateData(survey, culvert);
            _SurveyStreamControl.PopulateData(survey, culvert);
            _SurveyRoadControl.PopulateData(survey, culvert);
            _SurveyErosionControl.PopulateData(survey, culvert);
            _SurveySummaryControl.PopulateData(survey, culvert);
            _SurveyPassabilityControl.PopulateData(survey, culvert);
            // Only the photo viewer also takes the module manager, and SaveSurvey does not refill
            // it.
            _SurveyPhotoViewerControl.PopulateData(_ModuleManager, survey, culvert);

            // Only let the user cancel if it's a new survey being added
            _CancelButton.Visible = NewSurvey; 
        }
        #endregion

        #region Event handlers
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // Answering No returns at once, so the form stays open and DialogResult is left
            // unchanged.
            if (MessageBox.Show(this, "Close form and delete the new survey?", 
                "Close Without Saving?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) 
                == DialogResult.No)
            {
                return;
            }

            // Abort must be set before Close, because the FormClosing handler checks it to skip
            // SaveSurvey; the caller can also read it from DialogResult.
            DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Every tab change runs a full save and refills all data tabs.
        /// </summary>
        private void _DockingTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveSurvey();
        }

        /// <summary>
        /// This covers every way of closing, including the window's close box, so such closes save
        /// the survey.
        /// </summary>
        private void SurveyDockParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing saves unless the user chose to discard the new survey.
            if (DialogResult != DialogResult.Abort)
                SaveSurvey();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            SaveSurvey();
            // Once Apply has saved the survey, the discard option is hidden for the rest of the
            // session.
            _CancelButton.Visible = false;
        }

        /// <summary>
        /// Saves all data of the survey and its associated objects that have been operated on in their respective tabs
        /// </summary>
        private void SaveSurvey()
        {
            // Passability is recomputed before Save so that the stored value matches the current
            // survey data.
            _Survey.CalculatedPassability = _Survey.GeneratePassability();

            _Survey.Save();
            // Spans and erosions are saved one by one after the survey; an empty list saves none.
            foreach (StreamCrossingSpan span in _Survey.SpanList)
                span.Save();
            foreach (StreamCrossingErosion erosion in _Survey.ErosionList)
                erosion.Save();

            // The span count is cast to short; for example, three spans set NumberOfCulverts to 3.
            _Culvert.NumberOfCulverts = (short)_Survey.SpanList.Count();
            _Culvert.Save();

            // Populate controls
            _SurveyGeneralControl.PopulateData(_Survey, _Culvert);
            // Refilling after the save shows the saved values, such as the new passability, in
            // every data tab.
            _SurveyCrossingControl.PopulateData(_Survey, _Culvert);
            _SurveySpanControl.PopulateData(_Survey, _Culvert);
            _SurveyStreamControl.PopulateData(_Survey, _Culvert);
            _SurveyRoadControl.PopulateData(_Survey, _Culvert);
            _SurveyErosionControl.PopulateData(_Survey, _Culvert);
            _SurveySummaryControl.PopulateData(_Survey, _Culvert);
            _SurveyPassabilityControl.PopulateData(_Survey, _Culvert);
        }
        #endregion
    }
}
