/*
 * A dialog that lists road reports for the current jurisdiction, builds an options grid for the
 * selected report, and previews the chosen report. Choosing a list item rebuilds the grid, whose
 * negative property ids tie its rows to the grid event handlers that set the road filter and
 * strategy in the shared settings object. Preview first syncs or clears the session's road filter
 * on the UI thread. It then runs the report's GetReportData method on a background delegate and
 * opens the preview form back on the UI thread. While that work runs, ToggleControls locks the
 * grid and button and sets the busy flag that stops the form from closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.ExtenderUtilities;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Extensions;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public partial class ReportForm : RSLDCBaseForm
    {
        /// <summary>
        /// Shared settings object; the grid writes user choices straight into it and the data
        /// methods read them back as stored-procedure parameters.
        /// </summary>
        private TalvaDorModuleSettings _settings;
        /// <summary>
        /// Reports offered for the current jurisdiction type; bound to the list box as its
        /// DataSource.
        /// </summary>
        private List<Report> _ReportList;
        /// <summary>
        /// Path of the report template file passed to the preview form; it stays empty when the
        /// jurisdiction type matches none of the three cases in LoadReportsList.
        /// </summary>
        private string _ReportFile;
        /// <summary>
        /// True from the moment a preview starts until ToggleControls(true) runs; Form_FormClosing
        /// reads it to refuse closing.
        /// </summary>
        private bool _isBizzy;
        private ViewManager _viewManager;

        /// <summary>
        /// Filter builder of the road layer in whatever view is current, looked up again on each
        /// access, so a view change between calls yields a different builder.
        /// </summary>
        private FilterBuilder RoadFilterBuilder { 
            get { return _viewManager.CurrentView.MapLayers[RoadsoftLayerType.Road].FilterBuilder; } 
        }
       

        /// <summary>
        /// Only settings is checked for null; the view manager is stored as given and is
        /// dereferenced later whenever RoadFilterBuilder is used.
        /// </summary>
        internal ReportForm(TalvaDorModuleSettings settings, ViewManager viewmanager)
        {
            if (settings == null)
                throw new ArgumentNullException("settings", "Parameter 'settings' can not be null.");
            _settings = settings;
            _viewManager = viewmanager;
            // The fields above must be set before InitializeComponent, because designer-wired
            // handlers such as Form_Load read them.
            InitializeComponent();
            // The button icon is assigned here rather than in the designer, and the button shows
            // it before its text.
            this._PreviewButton.Image = Properties.Resources.printPreview;

            // These three grid events are wired here by hand; the designer wires only
            // HyperLinkPropertyClicked.
            _OptionsGrid.InPlaceCtrlVisible += new PropertyGrid.InPlaceCtrlVisibleEventHandler(this._OptionsGrid_InPlaceCtrlVisible);
            _OptionsGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(this._OptionsGrid_PropertyButtonClicked);
            _OptionsGrid.PropertyUpDown += new PropertyGrid.PropertyUpDownEventHandler(this._OptionsGrid_UpDown);
        }

        #region event handlers

        /// <summary>
        /// Cancels closing while a background preview is running, so the async callback never
        /// marshals back to a form that is gone.
        /// </summary>
        void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_isBizzy)
            {
                e.Cancel = true;
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Building the list and binding it fills the report choices before the user sees the
            // form.
            LoadReportsList();
        }

        /// <summary>
        /// Runs when Preview is clicked; with nothing selected it returns without doing anything,
        /// and any error from starting the preview is shown in a dialog instead of propagating.
        /// </summary>
        private void _PreviewButton_Click(object sender, EventArgs e)
        {
            try
            {
                Report rpt = null;
                rpt = (this._ReportListBox.SelectedItem as Report);
                if (rpt == null)
                    return;
                // PreviewReport only starts background work and returns, so errors raised later on
                // the worker are handled inside PreviewReport's own delegates and not by this
                // catch.
                PreviewReport(rpt);
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
  
        /// <summary>
        /// Preview is enabled first, but LoadOptionsForReport turns it off again for the Unfunded
        /// Projects report until a strategy and filter are chosen.
        /// </summary>
        private void _ReportListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _PreviewButton.Enabled = true;
            Report rpt = (this._ReportListBox.SelectedItem as Report);
            if (rpt != null)
            {
                _ReportTextBox.Text = rpt.Description;
                LoadOptionsForReport(rpt);
            }
        }

        /// <summary>
        /// Adjusts the in-place control when the grid shows the editor for a row; the ids match
        /// those given in LoadOptionsForReport.
        /// </summary>
        private void _OptionsGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            switch (((PropertyEventArgs)e).PropertyEnum.Property.Id)
            {
                // With a saved filter set (FilterID not 0) the row's button reads Clear and resets
                // the filter through PropertyButtonClicked; with none set the button is hidden.
                case -4: //filter
                    if (e.InPlaceCtrl is PropInPlaceButton)
                    {
                        if (_settings.ReportFormSettings.FilterID != 0)
                        {
                            (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Clear";
                        }
                        else
                        {
                            //remove the button we do not want it anymore
                            e.InPlaceCtrl.Visible = false;
                        }
                    }
                    break;

                // Strategy button: labelled Clear only when the stored strategy has a positive ID.
                // With no strategy it is hidden, and a strategy with ID 0 or below leaves the
                // button as it is.
                case -7: //strategy
                    if (e.InPlaceCtrl is PropInPlaceButton)
                    {
                        if ((null != _settings.ReportFormSettings.Strategy))
                        {
                            if (_settings.ReportFormSettings.Strategy.ID > 0)
                            {
                                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Clear";
                            }
                        }
                        else
                        {
                            //remove the button we do not want it anymore
                            e.InPlaceCtrl.Visible = false;
                        }
                    }
                    break;

                // Strategy Begin Year spinner: with a strategy whose ID is positive,
                // RealtimeChange is switched on; with no strategy the spinner is hidden.
                case -9: //year to display
                    if (e.InPlaceCtrl is PropInPlaceUpDown)
                    {
                        if ((null != _settings.ReportFormSettings.Strategy))
                        {
                            if (_settings.ReportFormSettings.Strategy.ID > 0)
                            {
                                (e.InPlaceCtrl as PropInPlaceUpDown).RealtimeChange = true;
                            }
                        }
                        else
                        {
                            e.InPlaceCtrl.Visible = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Steps the year rows by one per up/down click, working on the displayed string: "2024"
        /// with Up becomes "2025", with Down "2023".
        /// </summary>
        void _OptionsGrid_UpDown(object sender, PropertyUpDownEventArgs e)
        {
            switch (((PropertyEventArgs)e).PropertyEnum.Property.Id)
            {
                // Strategy Begin Year row (id -9).
                case -9: //year
                    e.Value = (Convert.ToInt32(e.Value) + (e.ButtonPressed == PropertyUpDownEventArgs.UpDownButtons.Up ? 1 : -1)).ToString();
                    break;

                // Report Begin Year row (id -10).
                case -10: //year
                    e.Value = (Convert.ToInt32(e.Value) + (e.ButtonPressed == PropertyUpDownEventArgs.UpDownButtons.Up ? 1 : -1)).ToString();
                    break;

                // Report End Year row (id -11).
                case -11: //year
                    e.Value = (Convert.ToInt32(e.Value) + (e.ButtonPressed == PropertyUpDownEventArgs.UpDownButtons.Up ? 1 : -1)).ToString();
                    break;
                
               
            }
        }

        /// <summary>
        /// Handles the Clear button that InPlaceCtrlVisible labels; each case resets both the
        /// stored setting and the displayed value so the two stay in step.
        /// </summary>
        private void _OptionsGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            switch (((PropertyEventArgs)e).PropertyEnum.Property.Id)
            {
                case -4: //filter
                    // Resetting FilterID to 0 makes SetupFilter clear the session's legacy filter
                    // at the next preview rather than load one.
                    _settings.ReportFormSettings.FilterID = 0;
                    RoadFilterBuilder.Clear();
                    _OptionsGrid.FindProperty(-4).Property.Value.SetValue(String.Empty);
                    // Hiding the in-place control removes the Clear button now that there is
                    // nothing left to clear.
                    _OptionsGrid.InPlaceControl.Hide();
                    break;

                case -7: //strategy
                    // With Strategy null, InPlaceCtrlVisible hides the strategy button and the
                    // year spinner the next time they are shown.
                    _settings.ReportFormSettings.Strategy = null;
                    _OptionsGrid.FindProperty(-7).Property.Value.SetValue(_settings.ReportFormSettings.Strategy);
                    _OptionsGrid.InPlaceControl.Hide();
                    break;
            }
        }

        /// <summary>
        /// Handles the hyperlinks under the Road Network and Strategy rows. It starts from the
        /// current filter and strategy, lets the chosen link replace one of them, then applies both
        /// back to the grid, the road filter builder and the settings.
        /// </summary>
        private void _OptionsGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                Int16 currFilterID = _settings.ReportFormSettings.FilterID;
                // A missing strategy is mapped to Strategy.DEFAULT_STRATEGY_ID, which the code
                // below treats as "no strategy chosen".
                short currStrategyId = _settings.ReportFormSettings.Strategy == null ? Strategy.DEFAULT_STRATEGY_ID : _settings.ReportFormSettings.Strategy.ID;

                switch (((PropertyEventArgs)e).PropertyEnum.Property.Id)
                {
                    case -5: //select a saved function (FIND EXISTING FILTER)
                        // Picks a saved filter for the road layer; the returned ID replaces the
                        // current one only in this local copy until the code below applies it.
                        currFilterID = FilterListForm.GetFilterID(_viewManager.CurrentView.MapLayers[RoadsoftLayerType.Road].FilterBuilder, this);
                        break;
                    case -6: //open the function builder (CREATE NEW)
                        // Opens the filter builder for the road layer and takes back the ID of the
                        // filter it produces.
                        currFilterID = FilterBuilderForm.GetFilterID(_viewManager.CurrentView.MapLayers[RoadsoftLayerType.Road], this);
                        break;
                    case -8: //select a saved function (FIND EXISTING STRATEGY) //OPEN SAVED STRATEGY, ASSISTS IN LOADING THE FILTER TO REPORT
                        try
                        {
                            // The strategy dialog is disposed after use; its StrategyID is cast to
                            // short, and a non-positive value falls back to the default id so no
                            // strategy is applied.
                            using (var frm = new SavedStrategyForm(SavedStrategyForm.SavedStrategyFormMode.FindExisting))
                            {
                                frm.ShowDialog();
                                currStrategyId = (short)frm.StrategyID;
                                currStrategyId = currStrategyId > 0 ? currStrategyId : Strategy.DEFAULT_STRATEGY_ID;
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex, this);
                        }
                        break;
                }

                // This block runs whenever a strategy is set, not only after the strategy link, so
                // picking a filter reloads the strategy and may prompt again.
                if (currStrategyId != Strategy.DEFAULT_STRATEGY_ID)
                {
                    // Reloads the strategy from the database by id, so the grid and settings hold
                    // its current record rather than the earlier object.
                    _settings.ReportFormSettings.Strategy = Strategy.GetStrategy(currStrategyId, CoreUtils.GlobalUserInfo.ConnectionInfo);
                    _OptionsGrid.FindProperty(-7).Property.Value.SetValue(_settings.ReportFormSettings.Strategy);
                    PropertyEnumerator yearProp = _OptionsGrid.FindProperty(-9);
                    // A StratYear of -1 is replaced with the current calendar year before it is
                    // shown in the Strategy Begin Year row.
                    if (_settings.ReportFormSettings.Strategy.StratYear == -1)
                    {
                        _settings.ReportFormSettings.Strategy.StratYear = Convert.ToInt16(DateTime.Today.Year);
                    }
                    yearProp.Property.Value.SetValue(_settings.ReportFormSettings.Strategy.StratYear);
                    _OptionsGrid.EnableProperty(yearProp, true);
                    var stratNetworkId = _settings.ReportFormSettings.Strategy.NetworkID;
                    // A network id of 0 or below counts as "no filter required" by the strategy.
                    stratNetworkId = stratNetworkId > 0 ? stratNetworkId : (short)0;

                    //ensure filter isloaded with strategy filter
                    if ((stratNetworkId > 0) && (currFilterID != stratNetworkId))
                    {
                        // The strategy names a saved filter that differs from the current one.
                        // Answering Yes switches to that filter, for example from filter 5 to
                        // network 12. Answering No keeps the current filter but disables Preview.
                        if (MessageBox.Show(this, "Strategy " + _settings.ReportFormSettings.Strategy + " requires a saved filter." + Environment.NewLine +
                                                                "Load the filter now ?", "Load Filter", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            currFilterID = stratNetworkId;
                            _PreviewButton.Enabled = true;
                        }
                        else
                            _PreviewButton.Enabled = false;
                    }

                    //need to reset the report preview button back to enabled when we previously disabled
                    //because filter was empty but strategy was saved(sometimes on purpose)
                    else
                    {
                        // Strategy needs no other filter; Preview comes back on if a filter is
                        // set, since an earlier No answer may have turned it off.
                        if (currFilterID>0)
                            _PreviewButton.Enabled = true;
                    }
                }

                // A filter id of 0 means nothing was chosen, so the builder, settings and grid are
                // left unchanged.
                if (currFilterID != 0)
                {
                    // The builder is loaded before its Name is read for the grid, so the grid
                    // shows the newly loaded filter's name.
                    RoadFilterBuilder.Load(currFilterID);
                    _settings.ReportFormSettings.FilterID = currFilterID;
                    _OptionsGrid.FindProperty(-4).Property.Value.SetValue(RoadFilterBuilder.Name);
                    // With both a strategy and a filter present the Unfunded Projects report has
                    // all it needs, so Preview is enabled.
                    if (currStrategyId != Strategy.DEFAULT_STRATEGY_ID)
                        _PreviewButton.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region data retrieval functions
        /// <summary>
        /// Each GetReportData method replaces the data-source array with one name per table it
        /// adds, in the same order. Element 0 is the report name set by PreviewReport and is kept.
        /// The preview form relies on names and tables lining up by position.
        /// </summary>
        private DataSet GetReportData_SurfaceType(ref string[] datasources)
        {
            string dsJuris = datasources[0];
            datasources = new string[] { dsJuris, "Detail", };

            // Parameters are given as alternating name/value pairs; LaneMiles chooses lane miles
            // or centerline miles on the server side.
            var parameters = new object[] { "@LaneMiles", _settings.ReportFormSettings.LaneMiles, "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };

            DataSet reportDataSet = new DataSet();
            // Jurisdiction info is fetched without parameters and is always table 0, matching
            // element 0 of the data-source array.
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_JurisdictionInfo"));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_SurfaceTypeDetail", parameters));
            return reportDataSet;
        }

        private DataSet GetReportData_ConditionSummaryLocal(ref string[] datasources)
        {
            // The incoming array is copied before it is replaced, but only its first element is
            // used afterwards.
            string[] origDss = new string[datasources.Length];
            for (int i = 0; i < origDss.Length; i++)
                origDss[i] = datasources[i];
            datasources = new string[] { origDss[0] , "Totals", "Chart" };
                        
            // The same parameter array feeds both the totals and the chart procedures, so both
            // cover the same set of roads.
            var parameters = new object[] { "@LaneMiles", _settings.ReportFormSettings.LaneMiles, "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName, "@FedAidLocalORAll", "local" };

            DataSet reportDataSet = new DataSet();
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_JurisdictionInfo"));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_PASERTotals", parameters));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_BRATETORChart", parameters));
            return reportDataSet;
        }

        /// <summary>
        /// All-roads variant of the condition summary, selected by passing "all".
        /// </summary>
        private DataSet GetReportData_ConditionSummaryAllRoads(ref string[] datasources)
        {
            string[] origDss = new string[datasources.Length];
            for (int i = 0; i < origDss.Length; i++)
                origDss[i] = datasources[i];
            datasources = new string[] { origDss[0], "Totals", "Chart" };
            var parameters = new object[] { "@LaneMiles", _settings.ReportFormSettings.LaneMiles, "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName, "@FedAidLocalOrAll", "all" };

            DataSet reportDataSet = new DataSet();
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_JurisdictionInfo"));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_PASERTotals", parameters));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_BRATETORChart", parameters));
            return reportDataSet;
        }

        /// <summary>
        /// Tables come out in the order jurisdiction, strategy, detail, matching the three names
        /// set here.
        /// </summary>
        private DataSet GetReportData_UnfundedProjects(ref string[] datasources)
        {
            string dsJuris = datasources[0];
            datasources = new string[] { dsJuris, "Strategy", "Detail" };

            // @beginStrat is the strategy year as a 1-based offset from the report begin year,
            // e.g. StrategyBeginYear 2026 with ReportBeginYear 2024 gives 3. Strategy must be non-null
            // here; Preview stays disabled for this report until a strategy and filter are set.
            var parameters = new object[] { "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName, "@beginyear", _settings.ReportFormSettings.ReportBeginYear, "@endyear", _settings.ReportFormSettings.ReportEndYear , "@stratid", _settings.ReportFormSettings.Strategy.ID , "@beginStrat", _settings.ReportFormSettings.StrategyBeginYear - _settings.ReportFormSettings.ReportBeginYear + 1 };

            DataSet reportDataSet = new DataSet();
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_JurisdictionInfo"));
            // The strategy table is built in memory with a single row holding the strategy name
            // and its begin year, for use as the report header.
            var stratTab = new DataTable();
            stratTab.Columns.Add("Name", typeof(string));
            stratTab.Columns.Add("StratYear", typeof(int));
            stratTab.Rows.Add(new object[] { _settings.ReportFormSettings.Strategy.Name, _settings.ReportFormSettings.StrategyBeginYear });
            reportDataSet.Tables.Add(stratTab);
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_UnfundedProjects", parameters));
            return reportDataSet;
        }

        /// <summary>
        /// Federal-aid variant of the condition summary, selected by passing "fedaid".
        /// </summary>
        private DataSet GetReportData_ConditionSummaryFedAid(ref string[] datasources)
        {
            string[] origDss = new string[datasources.Length];
            for(int i=0; i< origDss.Length; i++)
                origDss[i] = datasources[i];
            datasources = new string[] { origDss[0], "Totals", "Chart" };
            
            var parameters = new object[] { "@LaneMiles", _settings.ReportFormSettings.LaneMiles, "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName, "@FedAidLocalOrAll", "fedaid" };

            DataSet reportDataSet = new DataSet();
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_JurisdictionInfo"));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_PASERTotals", parameters));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_BRATETORChart", parameters));
            return reportDataSet;
        }

        /// <summary>
        /// Federal-aid PASER detail; it takes the same parameters as the surface type report.
        /// </summary>
        private DataSet GetReportData_FederalAidPASER(ref string[] datasources)
        {
            string dsJuris = datasources[0];
            datasources = new string[] {dsJuris, "Detail" };

            var parameters = new object[] { "@LaneMiles", _settings.ReportFormSettings.LaneMiles, "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };

            DataSet reportDataSet = new DataSet();
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_JurisdictionInfo"));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_PASERFedAidDetail", parameters));
            return reportDataSet;
        }        

        /// <summary>
        /// Six tables, from jurisdiction info to the rural-versus-urban chart, match the six names
        /// set here one for one.
        /// </summary>
        private DataSet GetReportData_CertificationMileage(ref string[] datasources)
        {
            string dsJuris = datasources[0];
            datasources = new string[] { dsJuris, "Detail", "Totals", "ChartJuris", "ChartUrban", "RvsUChart" };

            // The jurisdiction type enum is passed to the procedures as its integer value.
            var parameters = new object[] { "@LaneMiles", _settings.ReportFormSettings.LaneMiles, "@jurisType", (int)_settings.JurisdictionType, "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };

            DataSet reportDataSet = new DataSet();
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_JurisdictionInfo"));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_RuralUrbanDetail", parameters));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_RuralUrbanTotals", parameters));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_RuralUrbanTotalsChart_Jurisdiction", parameters));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_RuralUrbanTotalsChart_Urban", parameters));
            reportDataSet.Tables.Add(DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.REPORT_RuralvsUrbanChart", parameters));
            return reportDataSet;
        }
        #endregion

        #region non-event functions
        
        /// <summary>
        /// One entry in the report list. Name is shown in the list box, Description in the
        /// read-only box, and ReportName picks the report template, with "Centerline" swapped for
        /// "Lane" when lane miles are wanted.
        /// </summary>
        private class Report
        {
            public ReportType Type { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// The constructor does not set Options, so it stays null unless assigned, and
            /// LoadOptionsForReport then adds no extra rows.
            /// </summary>
            public List<ReportOptions> Options { get; set; }
            public string ReportName { get; set; }
            public Report(ReportType type, string name, string description, string reportName)
            {
                this.Type = type;
                this.Name = name;
                this.Description = description;
                this.ReportName = reportName;
            }
        }

        /// <summary>
        /// An extra yes/no option row; SettingsName is the ReportFormSettings property that the
        /// grid row edits.
        /// </summary>
        private class ReportOptions
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public string SettingsName { get; set; }
           
            public ReportOptions(string name, string description, string settingsName)
            {
                this.Name = name;
                this.Description = description;
                this.SettingsName = settingsName;
            }
        }

        /// <summary>
        /// Rebuilds the whole options grid for one report. Negative ids mark rows that the grid
        /// handlers act on, and extra options all share id 1, which no handler checks.
        /// </summary>
        private void LoadOptionsForReport(Report rpt)
        {
            try
            {
                _OptionsGrid.Clear();
                
                _PreviewButton.Enabled = true;
                PropertyEnumerator grp = _OptionsGrid.AppendRootCategory(0, "Options:");
                // Jurisdiction is bound to the top-level settings object, while the other rows are
                // bound to ReportFormSettings.
                PropertyEnumerator prop = _OptionsGrid.AppendProperty(grp, -1, "Jurisdiction", _settings, "JurisdictionName", "Jurisdiction Name will appear at the top of the report.");

                // Unfunded Projects gets no Lane Miles row because PreviewReport always uses the
                // lane version of its template.
                if (rpt.Type != ReportType.UnfundedProjects)
                {
                    prop = _OptionsGrid.AppendProperty(grp, -3, "Lane Miles", _settings.ReportFormSettings, "LaneMiles", "Whether to show lane mile rather than centerline miles in the report.");
                    prop.Property.Feel = _OptionsGrid.GetRegisteredFeel("checkbox");
                    prop.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
                }

                //now for unfunded project specifics
                PropertyEnumerator hp;
                if (rpt.Type == ReportType.UnfundedProjects)
                {
                    // Preview stays off for this report until the hyperlink handler has both a
                    // strategy and a filter.
                    _PreviewButton.Enabled = false;
                    //STRATEGY BOX
                    prop = _OptionsGrid.AppendProperty(grp, -10, "Report Begin Year", _settings.ReportFormSettings, "ReportBeginYear", "Select first year of report.");
                    prop.Property.Feel = _OptionsGrid.GetRegisteredFeel("editupdown");
                    // Both report years start at the current year each time the grid is rebuilt,
                    // replacing any earlier choice.
                    prop.Property.Value.SetValue(DateTime.Today.Year);
                    _OptionsGrid.EnableProperty(prop, true);

                    prop = _OptionsGrid.AppendProperty(grp, -11, "Report End Year", _settings.ReportFormSettings, "ReportEndYear", "Select last year of report.");
                    prop.Property.Feel = _OptionsGrid.GetRegisteredFeel("editupdown");
                    prop.Property.Value.SetValue(DateTime.Today.Year);
                    _OptionsGrid.EnableProperty(prop, true);

                    prop = _OptionsGrid.AppendProperty(grp, -7, "Strategy", _settings.ReportFormSettings, "Strategy", "Choose a Strategy for the report.");
                    prop.Property.Feel = _OptionsGrid.GetRegisteredFeel("button");
                    _OptionsGrid.EnableProperty(prop, true);
                    hp = _OptionsGrid.AppendHyperLinkProperty(prop, -8, "Select a saved strategy...", "");
                    _OptionsGrid.EnableProperty(hp, true);
                    //hyperlink order is important.  HL-8 first since this is the base strategy selection we go with, the year selection is a "SECOND" option!

                    hp = _OptionsGrid.AppendProperty(prop, -9, "Strategy Begin Year", _settings.ReportFormSettings, "StrategyBeginYear", "Select first year of  strategy.");
                    hp.Property.Feel = _OptionsGrid.GetRegisteredFeel("editupdown");
                    hp.Property.Value.SetValue(DateTime.Today.Year);
                    _OptionsGrid.EnableProperty(hp, true);
                }

                //report road filters by default
                prop = _OptionsGrid.AppendManagedProperty(grp, -4, "Road Network", typeof(string), "", "Choose a Road network/filter for the report.");
                prop.Property.Feel = _OptionsGrid.GetRegisteredFeel("button");
                _OptionsGrid.EnableProperty(prop, true);
                hp = _OptionsGrid.AppendHyperLinkProperty(prop, -5, "Select a saved network...", "");
                _OptionsGrid.EnableProperty(hp, true);
                hp = _OptionsGrid.AppendHyperLinkProperty(prop, -6, "Open Road Network Builder...", "");
                _OptionsGrid.EnableProperty(hp, true);

                if (rpt.Options != null)
                {
                    foreach (var opt in rpt.Options)
                    {
                        prop = _OptionsGrid.AppendProperty(grp, 1, opt.Name, _settings.ReportFormSettings, opt.SettingsName, opt.Description);
                        prop.Property.Feel = _OptionsGrid.GetRegisteredFeel("checkbox");
                        prop.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
                    }
                }
                // The label column is sized only after every row is added, so it fits the longest
                // label.
                _OptionsGrid.AdjustLabelColumn();
                _OptionsGrid.Visible = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Builds the report list for the jurisdiction type in settings. The type picks the
        /// template file and the mileage report, which goes first. The six common reports follow in
        /// a fixed order.
        /// </summary>
        private void LoadReportsList()
        {
            _ReportList = new List<Report>();
            List<ReportOptions> opts = new List<ReportOptions>();
            Report rpt;

            _ReportFile = string.Empty;
            switch (_settings.JurisdictionType)
            {
                // County and County Road Commission share the county template and the same mileage
                // report.
                case FWJurisdictionType.County:
                    _ReportFile = Path.Combine(CoreUtils.ReportsPath, @"RALLANEX Template Reports for Counties.xml");
                    rpt = new Report(ReportType.CertificationMileage, "Mileage Report - County Wide and Urban", "Mileage: County Primary, County Local, County Primary and County Local Urban designates grouped by City/Township", "RU Centerline Miles");
                  
                    this._ReportList.Add(rpt);
                    break;

                case FWJurisdictionType.CountyRoadCommission:
                    _ReportFile = Path.Combine(CoreUtils.ReportsPath, @"RALLANEX Template Reports for Counties.xml");
                    rpt = new Report(ReportType.CertificationMileage, "Mileage Report - County Wide and Urban", "Mileage: County Primary, County Local, County Primary and County Local Urban designates grouped by City/Township", "RU Centerline Miles");

                    this._ReportList.Add(rpt);
                    break;

                case FWJurisdictionType.CityOrVillage:
                    // Cities and villages use the city template and a city-specific mileage
                    // description.
                    _ReportFile = Path.Combine(CoreUtils.ReportsPath, @"RALLANEX Template Reports for Cities.xml");
                    rpt = new Report(ReportType.CertificationMileage, "Mileage Report - City Wide and Urban", "Mileage: City Major, City Minor, City Major and City Minor Urban designates", "RU Centerline Miles");
                  
                    this._ReportList.Add(rpt);
                    break;
            }
                    
            // These six reports are added for every jurisdiction type, including one that matches
            // no case above.
            rpt = new Report(ReportType.SurfaceType, "Surface Type Report", "Mileage by Surface Type.", "ST Centerline Miles");
            this._ReportList.Add(rpt);

            rpt = new Report(ReportType.FederalAidPASER, "PASER Ratings Report", "PASER Ratings on Federal-aid Eligible Roads in miles and %", "PASER Fed-aid Centerline Miles");
            this._ReportList.Add(rpt);

            rpt = new Report(ReportType.ConditionSummaryFedAid, "Pavement Condition Summary Report - Federal-aid Roads", "Surface Condition & BRATETOR Summary on Federal-aid roads", "Summary Fed-aid Centerline Miles");
            this._ReportList.Add(rpt);
            
            rpt = new Report(ReportType.ConditionSummaryLocal, "Pavement Condition Summary Report - Local Roads", "Surface Condition & BRATETOR Summary on Local roads", "Summary Local Centerline Miles");
            this._ReportList.Add(rpt);
           
            rpt = new Report(ReportType.ConditionSummaryAll, "Pavement Condition Summary Report - All Roads", "Surface Condition & BRATETOR Summary on All roads", "Summary All Centerline Miles");
            this._ReportList.Add(rpt);

            rpt = new Report(ReportType.UnfundedProjects, "Unfunded Projects Report", "Compare completed and planned activities with a strategy", "Unfunded Projects Centerline Miles");
            this._ReportList.Add(rpt);

            // DisplayMember is set before DataSource so the list box shows each report by its
            // Name.
            this._ReportListBox.DisplayMember = "Name";
            this._ReportListBox.DataSource = this._ReportList;           
        }

        /// <summary>
        /// Runs on the UI thread before the background query. It loads the saved filter into the
        /// session's temporary filter for the report procedures and returns its criteria, or clears
        /// that temporary filter and returns null.
        /// </summary>
        private DataSet SetupFilter()
        {
            var filterBuilder = RoadFilterBuilder;
            if (_settings.ReportFormSettings.FilterID != 0)
            {
                // The sync step writes the filter for this session, which the report procedures
                // then read through @sessionID and @legacyLayerName.
                filterBuilder.PopulateFilter_LegacySync(_settings.ReportFormSettings.FilterID);  //need to add to tmp for reporting
                return filterBuilder.CriteriaDataForReports;
            }
            else //clear the temp filter and use default
            {
                var parameters = new object[] { "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };

                // Clearing by session and layer means the reports are not limited by any filter
                // left from an earlier preview.
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_ClearLegacyFilter", parameters);
            }
            return null;
        }


        /// <summary>
        /// Starts a preview. It syncs the filter, fetches data on a background delegate, then shows
        /// the preview dialog back on the UI thread. reportName, subReportDataSources and
        /// reportDataSet are shared by the two closures: the worker writes them and the callback
        /// reads them after EndInvoke.
        /// </summary>
        private void PreviewReport(Report rpt)
        {           
            //Get filter data if needed
            DataSet filterDataSet = SetupFilter();

            //now preview report
            string reportName = _settings.ReportFormSettings.LaneMiles ? rpt.ReportName.Replace("Centerline", "Lane") :  rpt.ReportName;
            // The array starts with the report name; the chosen GetReportData method keeps that as
            // element 0 and appends the table names.
            string[] subReportDataSources = new string[] { reportName };
            // Stays null if the report type matches no case or the fetch throws, and the callback
            // then only re-enables the controls.
            DataSet reportDataSet = null;

            // Runs off the UI thread through BeginInvoke, so any UI work inside it must go through
            // DoOnUIThread.
            MethodInvoker getData = () =>
            {
                try
                {
                    switch (rpt.Type)
                    {
                        case ReportType.CertificationMileage:
                            reportDataSet = GetReportData_CertificationMileage(ref subReportDataSources);
                            break;
                        
                        case ReportType.SurfaceType:
                            reportDataSet = GetReportData_SurfaceType(ref subReportDataSources);
                            break;

                        case ReportType.FederalAidPASER:
                            reportDataSet = GetReportData_FederalAidPASER(ref subReportDataSources);
                            break;

                        case ReportType.ConditionSummaryFedAid:
                            reportDataSet = GetReportData_ConditionSummaryFedAid(ref subReportDataSources);
                            break;

                        case ReportType.ConditionSummaryLocal:
                            reportDataSet = GetReportData_ConditionSummaryLocal(ref subReportDataSources);
                            break;

                        case ReportType.UnfundedProjects:
                            // Unfunded Projects always uses the Lane template, whatever LaneMiles
                            // is set to: "Unfunded Projects Centerline Miles" becomes "Unfunded
                            // Projects Lane Miles".
                            reportName = rpt.ReportName.Replace("Centerline", "Lane"); //always lane miles
                            reportDataSet = GetReportData_UnfundedProjects(ref subReportDataSources);
                            break;
                        case ReportType.ConditionSummaryAll:
                            reportDataSet = GetReportData_ConditionSummaryAllRoads(ref subReportDataSources);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are caught here so EndInvoke in the callback returns normally;
                    // reportDataSet stays null, so the callback only re-enables the controls
                    // again.
                    this.DoOnUIThread(() =>
                    {
                        CommonUtils.DisplayException(ex, this);
                        ToggleControls(true);
                    });
                }
                return;
            };

            // Runs on the worker when getData finishes; EndInvoke completes the async call before
            // the shared results are read.
            AsyncCallback finishPreview = ar =>
            {
                try
                {
                    getData.EndInvoke(ar);
                    this.DoOnUIThread(() =>
                    {
                        if (reportDataSet == null)
                        {
                            ToggleControls(true);
                            return; 
                        }
                        // The preview dialog is modal over this form and is disposed when closed;
                        // controls are re-enabled only after it closes, so the form stays busy
                        // while the preview is open.
                        using (ReportPreviewForm frm = new ReportPreviewForm(this._ReportFile, reportName, reportDataSet, filterDataSet, subReportDataSources))
                            frm.ShowDialog(this);
                        ToggleControls(true);
                    });
                }
                catch (Exception ex)
                {
                    // Reached if EndInvoke or marshalling throws; it reports the error and
                    // releases the busy state so the form can close.
                    CommonUtils.DisplayException(ex, this);
                    ToggleControls(true);
                }
                return;
            };

            // Lock the UI and set the busy flag before the worker starts, so a second click or a
            // close cannot happen during the fetch.
            ToggleControls(false);
            getData.BeginInvoke(finishPreview, null);

        }

        /// <summary>
        /// Report kinds that PreviewReport dispatches on, one GetReportData method each.
        /// </summary>
        private enum ReportType
        {
            CertificationMileage,
            SurfaceType,
            FederalAidPASER,
            ConditionSummaryFedAid,
            ConditionSummaryLocal,
            UnfundedProjects,
            ConditionSummaryAll,
        }


        /// <summary>
        /// The busy flag is set at once on the calling thread, while the control changes are
        /// marshalled to the UI thread. Turning controls back on always enables Preview, even for a
        /// report that had it disabled.
        /// </summary>
        private void ToggleControls(bool enabled)
        {
            _isBizzy = !enabled;
            this.DoOnUIThread(()=>
            {
                this.Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;
                this._OptionsGrid.Enabled = enabled;
                this._PreviewButton.Enabled = enabled;
                // The spinner sits beside the Preview button and is shown only while work is in
                // progress.
                this._ProgressSpinner.Visible = !enabled;
            });
        }
                
        #endregion

    }
}
