/*
 * Shows the driver details of the currently selected crash in a read-only property grid, with one
 * category for each of up to three drivers. The constructor subscribes to the crash data manager's
 * selection-change event and builds the grid immediately, each later selection change rebuilds it,
 * and Dispose removes the subscription. Clicking a property's button, which is relabelled "Edit"
 * when it appears, does not edit in place but raises ShowEditFormRequested with the current crash.
 * Users without read-write permission for the crash module get a disabled grid once the form
 * loads.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Crash.OM;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Roadsoft.Shared.PCL;
namespace VELVATEC.Roadsoft.Crash
{
    internal partial class DriverDetailsForm : RSLDCBaseDockableForm
    {
        private CrashDataManager _CrashDataManager;
        private ViewManager _ViewManager;
        /// <summary>
        /// Decided once in the constructor and applied only on Load, so a permission change
        /// afterwards does not affect an open form.
        /// </summary>
        private bool _ReadOnly;

        internal event ShowEditFormRequestedEventHandler ShowEditFormRequested;
        private void OnShowEditFormRequested() {
            // Copying the delegate to a local first means a subscriber that unhooks between the
            // null check and the call cannot cause a null invocation.
            ShowEditFormRequestedEventHandler handler = ShowEditFormRequested;
            if (handler != null)
                handler( this, new ShowEditFormRequestedEventArgs( _CrashDataManager.CurrentCrashData ) );
        }

        public DriverDetailsForm(CrashDataManager crashDataManager, ViewManager viewManager)
        {
            InitializeComponent();
            _SmartPropertyGrid.SetStyle( SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments );
            // Hooked once here, so every in-place button the grid shows gets the "Edit" text,
            // including buttons created after a later repopulation.
            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
            
            _CrashDataManager = crashDataManager;
            _CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
            _ViewManager = viewManager;
            _ReadOnly = false;
            //set Read only if user permission validated to Read Only or none
            if ( CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != ModulePermissions.ReadWrite ) {
                _ReadOnly = true;
            }
            PopulateDriverDtlsGrid();            
        }
        private void DriverDtlsForm_Load( object sender, EventArgs e ) {
            if ( _ReadOnly ) {
                // Disabling the whole grid also stops its Edit buttons being clicked, so a
                // read-only user cannot raise ShowEditFormRequested from here.
                _SmartPropertyGrid.Enabled = false;
            }
        }
      
        private void _CrashDataManager_CrashSelectionChanged( object sender, EventArgs e ) {
            // Errors from rebuilding are shown against this form instead of being thrown back to
            // the code that raised the selection change.
            try {
                PopulateDriverDtlsGrid();
            }
            catch ( Exception ex ) {
                ex.DisplayException( this );
            }
        }

        private void _SmartPropertyGrid_InPlaceCtrlVisible( object sender, InPlaceCtrlVisibleEventArgs e ) {
            if ( e.InPlaceCtrl is PropInPlaceButton ) {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
        }

        private void _SmartPropertyGrid_MouseEnter( object sender, EventArgs e ) {
            _SmartPropertyGrid.AdjustLabelColumn(); 
        }

        private void _SmartPropertyGrid_PropertyButtonClicked( object sender, PropertyButtonClickedEventArgs e ) {
            try {
                OnShowEditFormRequested();
            }
            catch( Exception ex ) {
                ex.DisplayException( this );
            }
        }

        public void PopulateDriverDtlsGrid() {
            const Int32 readOnlyEditor = 0;
            // The grid is cleared first so that a repopulation replaces the previous crash's rows
            // instead of adding to them.
            _SmartPropertyGrid.Clear();
            if ( _CrashDataManager.CurrentCrashData == null ) {
                // With no crash selected, the grid holds only this placeholder category.
                _SmartPropertyGrid.AppendRootCategory( 0, "No Crash Selected" );
                return;
            }
            // rootCategory is reassigned for each driver, so this "Driver Details" header stays
            // empty and every row goes under a "Driver N" category.
            PropertyEnumerator rootCategory = _SmartPropertyGrid.AppendRootCategory( 0, "Driver Details" );
            for ( Int32 i = 1; i < 4; i++ ) { // Max of three drivers.
                // The number of drivers follows the total of motor and non-motor vehicles. For
                // example, NoOfVeh 1 plus NoOfNMVeh 1 gives 2, so drivers 1 and 2 are shown and
                // the loop breaks at i = 3. Driver 1 is always shown, even when the total is 0.
                if ( i == 2 && _CrashDataManager.CurrentCrashData.NoOfVeh + _CrashDataManager.CurrentCrashData.NoOfNMVeh < 2 ||
                     i == 3 && _CrashDataManager.CurrentCrashData.NoOfVeh + _CrashDataManager.CurrentCrashData.NoOfNMVeh < 3 ) {
                    break; // Don't enter, don't pass go.
                }
                rootCategory = _SmartPropertyGrid.AppendRootCategory( 0, String.Format( "Driver {0}", i ) );
                // Each row is bound by member name to the crash data object; the name is "D" plus
                // the driver number plus a field suffix, for example D2Age for driver 2.
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Age", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Age", i ), "The age of the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Gender", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Sex", i ), "The gender of the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Drinking", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Drinking", i ), "Whether alcohol was a suspected factor for the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Drugs", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Drug", i ), "Whether drugs was a suspected factor for the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Condition", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Conditn", i ), "The condition of the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Secondary Condition", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Conditn2", i ), "The secondary condition of the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Distraction", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Distracted", i ), "The distraction (if any) to the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Injury", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Injuries", i ), "The degree of injury to the driver (or pedestrian, bicyclist, etc.)" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Intent", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Intent", i ), "The driver's action prior to the crash" );
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Hazardous Action", _CrashDataManager.CurrentCrashData, String.Format( "D{0}HazActn", i ), "The driver's hazardous action that contributed to the crash" );
                // The Violator value is displayed as Yes or No instead of true or false.
                _SmartPropertyGrid.AppendProperty( rootCategory, readOnlyEditor, "Violator", _CrashDataManager.CurrentCrashData, String.Format( "D{0}Violator", i ), "Whether this driver (or pedestrian, bicyclist, etc.) was the violator" ).Property.Value.ResetDisplayedValues( true, true, "Yes", false, "No" );
            }
            // The label column is adjusted only after all rows exist, so it accounts for every
            // label that was appended.
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing ) {
                if ( components != null ) components.Dispose();
                // Unhooking removes the manager's reference to this form, so a disposed form is
                // not repopulated on later selection changes. Any failure is only traced, so
                // disposal still reaches base.Dispose.
                try {
                    if ( _CrashDataManager != null ) {
                        _CrashDataManager.CrashSelectionChanged -= _CrashDataManager_CrashSelectionChanged;
                    }
                } catch ( Exception ex ) {
                    Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") unhooking CrashDataManager.CrashSelectionChanged: " + ex.ToString(), GetType().Name );
                }
            }
            base.Dispose( disposing );
        }
    }
}
