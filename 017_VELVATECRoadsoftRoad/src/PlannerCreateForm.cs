/*
 * Lists saved strategies in a grid bound to the strategy data manager's StrategyList, lets the
 * user hide rows by matching search text against a chosen column, and offers two actions on the
 * selected row. OK loads the chosen strategy with its sections, stores it in the data manager and
 * closes with DialogResult.OK, leaving it in DataManager.Strategy for whoever showed the form.
 * View Strategy loads the strategy on a long-process runner, falls back to StrategyCreateForm when
 * it lacks a filter or subtypes, and shows the design dialog. Afterwards it refreshes lookups,
 * rebinds the grid and reapplies the search filter and the gray shading of "[No Filter]" rows.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.OM;

using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Extensions;
using Strategy = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy;

namespace VELVATEC.Roadsoft.Road {
    public partial class PlannerCreateForm : RSLDCBaseForm {
        #region Private Members

        /// <summary>
        /// Passed to StrategyCreateForm.SetExistingSettings whenever a strategy must be completed
        /// before it can be designed.
        /// </summary>
        RSMapLayer                  _RoadMapLayer;
        /// <summary>
        /// Owns both the list bound to the grid and the currently chosen Strategy, which the OK and
        /// View Strategy handlers overwrite.
        /// </summary>
        StrategyDataManager         _StrategyDataManager;

        ViewManager                 _ViewManager;

        /// <summary>
        /// Window title applied in Load, replacing the designer's placeholder text.
        /// </summary>
        const string STRATEGY = "Create Project Plan Group Using a Strategy";

        #endregion

        #region Construction

        /// <summary>
        /// Builds its own StrategyDataManager from the view manager and settings; the button images
        /// are set after InitializeComponent because the buttons exist only once it has run.
        /// </summary>
        internal PlannerCreateForm( RSMapLayer maplayer,
                                    ViewManager viewManager, StrategyModuleSettings settings ) {
            InitializeComponent();

            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _OkButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _ViewStrategyButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.strategy_btn;

            Utilities.SetDataGridViewDefaults( _DataGridView );

            _RoadMapLayer = maplayer;
            _ViewManager = viewManager;
            _StrategyDataManager = new StrategyDataManager( viewManager, settings );
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Swaps the manager, but the grid was bound in Load, so a manager set after Load is not
        /// shown until View Strategy rebinds the grid.
        /// </summary>
        public StrategyDataManager DataManager {
            get {
                return _StrategyDataManager;
            }
            set {
                if (_StrategyDataManager != value) {
                    _StrategyDataManager = value;
                }
            }
        }

        #endregion

        #region Event Handling

        private void PlannerCreateForm_Load( object sender, EventArgs e ) {
            try {
                Cursor.Current = Cursors.WaitCursor;

                // Only the five designer columns appear, bound by DataPropertyName; their Names
                // are what FilterTheStrategyList and UpdateBackgroundColor look up.
                _DataGridView.AutoGenerateColumns = false;
                _DataGridView.DataSource = _StrategyDataManager.StrategyList;

                // Fills the search-by choices once, here, so repeated Load calls would duplicate
                // them.
                LoadSearchCombo();

                this.Text = STRATEGY;
                _StrategyFlowLayoutPanel.Visible = true;

                // Runs after DataSource is set so the bound rows exist to be shaded.
                UpdateBackgroundColor();
            }
            catch ( Exception exc ) {
                CommonUtils.DisplayException( exc, this );
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        private void _CancelButton_Click( object sender, EventArgs e ) {
            try {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch ( Exception exc ) {
                CommonUtils.DisplayException( exc, this );
            }
        }

        /// <summary>
        /// Also wired to the grid's DoubleClick; MultiSelect is off, so at most one row is
        /// selected.
        /// </summary>
        private void _OkButton_Click( object sender, EventArgs e ) {
            try {
                if ( _DataGridView.SelectedRows.Count == 0 ) {
                    MessageBox.Show( this, "Make a selection to continue.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    return;
                }

                // Assumes every item in StrategyList is a Strategy; any other type makes the cast
                // throw, and the catch below reports it.
                Strategy strategy = (Strategy)_DataGridView.SelectedRows[0].DataBoundItem;

                // is there a filter - if so, we can proceed
                if ( strategy.FilterID == -1 ) {
                    MessageBox.Show( "To use this strategy in a project plan group, use the Open a Strategy " +
                                     "design tool to add a filter and review/modify strategy content.", 
                                     "Strategy Never Opened", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    return;
                }

                // The finally block restores the cursor even if Load throws.
                Cursor.Current = Cursors.WaitCursor;
                // Sections are loaded before the strategy is handed to the data manager, so the
                // caller receives it populated.
                strategy.Load( Strategy.LoadType.WithSections );
                _StrategyDataManager.Strategy = strategy;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch ( Exception exc ) {
                CommonUtils.DisplayException( exc, this );
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        private void _SearchTextBox_Search( object sender, EventArgs e ) {
            try {
                FilterTheStrategyList();
            }
            catch ( Exception exc ) {
                CommonUtils.DisplayException( exc, this );
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected; otherwise the click does nothing.
        /// </summary>
        private void _ViewStrategyButton_Click( object sender, EventArgs e ) {
            try {
                DataGridViewSelectedRowCollection rows = _DataGridView.SelectedRows;

                if ( rows.Count == 1 ) {
                    _StrategyDataManager.Strategy = (Strategy)rows[0].DataBoundItem;

                    // The ID is captured first so the strategy can be reloaded by ID after the
                    // manager's Strategy has been replaced inside the delegates.
                    int strategyID = _StrategyDataManager.Strategy.StrategyID;
                    // Starts true and is set false inside the UI-thread delegates when
                    // SetExistingSettings returns null; the check after the runner closes then
                    // ends the handler.
                    bool strategyLoaded = true;

                    // if the user selects the [No Filter] option, then STRATEGY will be unsuccessfully loaded
                    // and subsequently display the design tool with only the [No Filter] filter selected as an item
                    // in the filter drop-down.  Set a message instructing user on how to proceed.  The result should be 
                    // empty subtypes list to add or associated filter event handling to retrieve.
                    using ( LongProcessRunnerForm frm = new LongProcessRunnerForm( new ThreadStart( delegate {
                        // Any FilterID of zero or below takes this path, which skips PreLoad and
                        // the complete load.
                        if ( _StrategyDataManager.Strategy.FilterID <= 0 ) {
                            this.DoOnUIThread( delegate {
                                if ( StrategyCreateForm.SetExistingSettings( _RoadMapLayer, _StrategyDataManager, false ) == null ) {
                                    // A fresh instance is assigned and then replaced by the copy
                                    // reloaded from storage by its ID.
                                    _StrategyDataManager.Strategy = new Strategy();
                                    _StrategyDataManager.Strategy = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy.Load( strategyID );
                                    strategyLoaded = false;
                                }
                            }, false );
                            return;
                        }

                        Cursor.Current = Cursors.WaitCursor;
                        // PreLoad fills SubTypes, which the following check reads.
                        _StrategyDataManager.Strategy.PreLoad();

                        // Make sure a pavement subtype is chosen, so wms layers data can be loaded.
                        if ( _StrategyDataManager.Strategy.SubTypes.Count == 0 ) {
                            Cursor.Current = Cursors.Default;

                            this.DoOnUIThread( delegate {
                                MessageBox.Show( this, "You must choose a filter that contains paved roads.", "Pavement Types Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                                if ( StrategyCreateForm.SetExistingSettings( _RoadMapLayer, _StrategyDataManager, false ) == null ) {
                                    _StrategyDataManager.Strategy = new Strategy();
                                    _StrategyDataManager.Strategy = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy.Load( strategyID );
                                    strategyLoaded = false;
                                }
                            }, false );
                            return;
                        }
                        // A complete load happens only when a filter exists and at least one
                        // subtype was found.
                        _StrategyDataManager.Strategy.Load( Road.OM.Strategy.Strategy.LoadType.Complete );
                    } ), "Loading strategy..." ) ) {
                        // The form's own Cursor is set rather than Cursor.Current so the wait
                        // cursor persists while the modal runner pumps messages.
                        this.Cursor = Cursors.WaitCursor;
                        frm.ShowDialog( this );
                        this.Cursor = Cursors.Default;
                    }

                    if ( !strategyLoaded ) {
                        return;
                    }

                    // Make sure at least one subtype is chosen.
                    if ( _StrategyDataManager.Strategy.SubTypes.FirstOrDefault( subtype => subtype.Use ) == null ) {
                        Cursor.Current = Cursors.Default;

                        MessageBox.Show( this, "Select at least one subtype for this strategy.", "Pavement Type Missing", MessageBoxButtons.OK, MessageBoxIcon.Error );
                        // Jump to 'CreateStrategy' form, as it contains subtype selection, and get it over with.
                        if ( StrategyCreateForm.SetExistingSettings( _RoadMapLayer, _StrategyDataManager, false ) == null ) {
                            // A null result abandons the action; a non-null result continues to
                            // the design tool without checking subtypes again.
                            return;
                        }
                    }

                    // The design dialog is modal; once it closes, the manager raises its events
                    // and its Strategy is cleared before the grid is rebuilt.
                    using ( StrategyDesignDockParent f = new StrategyDesignDockParent( _StrategyDataManager ) ) {
                        Cursor.Current = Cursors.Default;

                        f.ShowDialog( this );

                        _StrategyDataManager.DetonateEvents();
                        _StrategyDataManager.Strategy = null;
                        GC.Collect();
                    }

                    // Unbinds the grid after refreshing lookups; rebinding to StrategyList then
                    // makes the grid rebuild its rows from the list.
                    FlushSystem();
                    _DataGridView.DataSource = _StrategyDataManager.StrategyList;
                    _DataGridView.Refresh();

                    // Rebinding creates new, all-visible, unshaded rows, so the search filter and
                    // shading are applied again.
                    FilterTheStrategyList();
                    UpdateBackgroundColor();
                }
            }
            catch ( Exception exc ) {
                CommonUtils.DisplayException( exc, this );
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Removes the spaces from the chosen item to get the column Name, e.g. "Date Run" becomes
        /// "DateRun". It keeps rows whose lowercased cell text contains the lowercased search text,
        /// so empty search text shows every row.
        /// </summary>
        private void FilterTheStrategyList() {
            try {
                string colName = _SearchCombo.SelectedItem.ToSafeString();

                _DataGridView.CurrentCell = null; //...to prevent row clearing.

                colName = colName.Replace( " ", "" );
                string searchTxt = ((Control)_SearchTextBox).Text.ToSafeString().ToLower();
                // DataGridView refuses to hide the row holding the current cell, which is why
                // CurrentCell is cleared before this loop.
                foreach ( DataGridViewRow row in _DataGridView.Rows ) {
                    if ( row.Cells[colName].Value.ToSafeString().ToLower().Contains( searchTxt ) ) {
                        row.Visible = true;
                    }
                    else {
                        row.Visible = false;
                    }
                }
            }
            catch ( Exception exc ) {
                CommonUtils.DisplayException( exc, this );
            }
        }

        /// <summary>
        /// Each item must equal a grid column Name once its spaces are removed; index 0 makes
        /// Strategy Name the default search column.
        /// </summary>
        private void LoadSearchCombo() {
            try {
                _SearchCombo.Items.Add( "Strategy Name" );
                _SearchCombo.Items.Add( "Date Run" );
                _SearchCombo.Items.Add( "Filter Name" );
                _SearchCombo.SelectedIndex = 0;
            }
            catch ( Exception exc ) {
                CommonUtils.DisplayException( exc, this );
            }
        }

        /// <summary>
        /// Matches the exact text "[No Filter]"; every other row is reset to the grid's default
        /// background, so earlier shading does not linger when a filter name changes.
        /// </summary>
        private void UpdateBackgroundColor() {
            foreach ( DataGridViewRow row in _DataGridView.Rows ) {
                if ( (string)row.Cells["FilterName"].Value == "[No Filter]" ) {
                    row.DefaultCellStyle.BackColor = Color.LightGray;
                }
                else {
                    row.DefaultCellStyle.BackColor = _DataGridView.DefaultCellStyle.BackColor;
                }
            }
        }

        /// <summary>
        /// Flush the classes with a Refresh lookup method.
        /// </summary>
        private void FlushSystem() {
            // Shared lookups are refreshed before road lookups; the grid is then left unbound, and
            // the caller must set DataSource again.
            SharedLookups.RefreshLookups();
            Lookups.RefreshLookups();

            _DataGridView.DataSource = null;
            _DataGridView.PerformLayout();
        }
        #endregion

    }
}
