/*
 * Lets the user set one surface subtype and MIRE surface type across all the selected road
 * segments at once. LoadBindingSource fills the shared binding source from a select procedure.
 * PreloadMultiEditValues reads those rows to choose what the grid shows first and to note whether
 * any segment has history. The grid's edit button leads to ChangeSurfaceType, which asks about
 * archiving or updating history before assigning the new values. Save sends only the changed
 * fields to the update procedure, and for a subtype change whose archive warning was not accepted
 * it also runs a history procedure; the editor class at the end supplies the subtype list.
 */
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    /// <summary>
    /// Holds the edit state between load and save; the change flags below decide which parameters
    /// and calls Save makes, so values must go through the property setters or ChangeSurfaceType.
    /// </summary>
    class SurfaceSubType : MultiEditBase
    {
        private readonly BindingSource _BindingSource = new BindingSource();
        /// <summary>
        /// Stays UndefinedValue when the selection mixes subtypes, so the grid shows no common
        /// value until the user picks one.
        /// </summary>
        SurfaceSubtype _SurfaceSubType = SurfaceSubtype.UndefinedValue;
        MIRESurfaceType _MireSurfType;

        /// <summary>
        /// Distinct subtype IDs of the loaded rows, filled by PreloadMultiEditValues and mapped to
        /// surface types by ChangeWillArchive.
        /// </summary>
        private List<int> _DistinctSurfSubTypeIDs;
        /// <summary>
        /// Built from the subtype IDs on the first ChangeWillArchive call and reused on later
        /// calls.
        /// </summary>
        private List<int> _DistinctSurfTypeIDs;
        /// <summary>
        /// True when any loaded row has HasHistory set; while false, ChangeSurfaceType shows
        /// neither prompt.
        /// </summary>
        private bool _HasHistory;

        //Use these to only update when there is an actual change
        private bool _SurfaceSubTypeChanged;
        /// <summary>
        /// Despite the name, set only when the user accepted the archive warning; while it is
        /// false, a subtype change also runs the history update procedure on Save.
        /// </summary>
        private bool _SurfaceTypeChanged;
        private bool _MireSurfTypeChanged;

        //This will only ever be set to true when changing suface sbutype withing the same surface type
        //i.e. PATCH - Sand Asphalt Patch to PATCH - Full Depth Patch
        public bool _OverwriteHistory;

        private enum PropertyIds
        {
            SurfaceSubType
        }

        public SurfaceSubType()
        { }

        #region Properties

        public MIRESurfaceType MIRESurfaceType
        {
            get { return _MireSurfType; }
            set
            {
                // Only a real change raises PropertyChanged and marks the field for Save, so
                // setting the same value again leaves @MIRESurfaceType out of the update.
                if (_MireSurfType != value)
                {
                    _MireSurfType = value;
                    OnPropertyChanged("MIRESurfaceType");
                    _MireSurfTypeChanged = true;
                }
            }
        }

        /// <summary>
        /// BindPropertyGridForEditing gives this property the button feel, and its button click is
        /// routed to ChangeSurfaceType.
        /// </summary>
        [Editor(typeof(SurfaceSubTypeLookupListBoxEditor), typeof(UITypeEditor))]
        public SurfaceSubtype SurfaceType
        {

            get { return _SurfaceSubType; }
            set
            {
                // As with MIRESurfaceType, the flag is set only on a real change; it makes Save
                // send @SurfaceSubType and may start the history procedure.
                if (_SurfaceSubType != value)
                {
                    System.Diagnostics.Trace.WriteLine(new System.Diagnostics.StackTrace(true).GetFrame(0).GetFileName() + ": " + new System.Diagnostics.StackTrace(true).GetFrame(0).GetFileName());
                    _SurfaceSubType = value;
                    OnPropertyChanged("SurfaceType");
                    _SurfaceSubTypeChanged = true;
                }
            }
        }

        #endregion

        #region Override

        #region Setup

        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();
            // Paired with the removal in UnBindPropertyGridEvents so the handler is attached once
            // per binding.
            PropertyGrid.PropertyButtonClicked += _PropertyGrid_PropertyButtonClicked;
        }

        protected override void BindPropertyGridForEditing()
        {
            var root = PropertyGrid.AppendRootCategory((int)PropertyIds.SurfaceSubType, "Surface Type");


            // Both rows use the same property ID, which is the ID the button click handler tests.
            PropertyGrid.AppendProperty(root, (int)PropertyIds.SurfaceSubType, "Surface Sub Type",
                this, "SurfaceType", "Click the Edit button to change the Surface Type for all segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");
            PropertyGrid.AppendProperty(root, (int)PropertyIds.SurfaceSubType, "MIRE Surface Type",
                this, "MIRESurfaceType", "Model Inventory of Roadway Elements (MIRE) Surface Type");
        }

        private void ChangeSurfaceType()
        {
            // Opens the selection form preset to the current subtype.
            var selectedSurfaceType = SurfaceSubTypeSelectForm.GetSubType(SurfaceType);
            // Cancelling, choosing undefined or picking the current subtype returns here with no
            // state or flag changed.
            if (selectedSurfaceType == null || selectedSurfaceType == SurfaceSubtype.UndefinedValue ||
                    selectedSurfaceType == SurfaceType)
                return;

            // A new subtype under a different surface type than some segment needs confirmation
            // that ratings reset and history is archived; OK sets _SurfaceTypeChanged, which makes
            // Save skip the history procedure.
            if (ChangeWillArchive(selectedSurfaceType))
            {
                var message = "Changing the Surface Type will reset the " + "\n" +
                              "current rating to 0 - Undefined and will archive Rating/Treatment History";
                var result =
                    MessageBox.Show(message, @"Change Surface Type", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Exclamation);
                if (result == DialogResult.Cancel)
                    return;
                _SurfaceTypeChanged = true;

            }
            else if (_HasHistory)
            {
                // Same surface type but existing history: Yes sets _OverwriteHistory, so Save
                // passes true for @updateHistory; No leaves it false.
                var message =
                    "Would you like to update the Rating/Treatment History to the new subtype? If not, the records will be archived.";
                var result = MessageBox.Show(message, @"Update History", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                    _OverwriteHistory = true;
            }

            // Assigned through the properties so the change flags and PropertyChanged fire; the
            // MIRE type is taken from the chosen subtype.
            SurfaceType = selectedSurfaceType;
            MIRESurfaceType = selectedSurfaceType.MireSurfaceType;
        }

        /// <summary>
        /// Returns true if any selected segment's surface type differs from the new subtype's; e.g.
        /// segments in surface types 3 and 5 with a new subtype in type 3 reach 5 and return true,
        /// while only type 3 returns false. Without history it returns false at once.
        /// </summary>
        public bool ChangeWillArchive(SurfaceSubtype newSurfSubType)
        {
            if (!_HasHistory)
                return false;

            if (_DistinctSurfTypeIDs == null)
            {
                _DistinctSurfTypeIDs = new List<int>();
                foreach (var surfTypeId in _DistinctSurfSubTypeIDs)
                {
                    var surfSubType = Lookups.SurfaceSubTypeLookup.GetByID(surfTypeId);
                    // Undefined surface types are left out, so they never count as a differing
                    // type.
                    if (surfSubType.SurfTypeID != SurfaceTypeLookupValue.UndefinedValue.ID)
                        _DistinctSurfTypeIDs.Add(surfSubType.SurfTypeID);
                }
            }

            foreach (var surfTypeId in _DistinctSurfTypeIDs)
            {
                if (surfTypeId != newSurfSubType.SurfTypeID)
                    return true;
            }

            return false;
        }
        protected override BindingSource LoadBindingSource()
        {
            // The data source is a DataView; PreloadMultiEditValues and Save cast it back to read
            // the rows.
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure(
                "dbo.ROAD_MultiEditSelect_SurfaceSubType");
            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);
            // Hides the ID, code and flag columns and gives the description columns readable
            // headers.
            dataGridView.Columns["SurfaceSubType"].Visible = false;
            dataGridView.Columns["MIRESurfaceTypeCode"].Visible = false;
            dataGridView.Columns["HasHistory"].Visible = false;
            dataGridView.Columns["SurfaceSubTypeDesc"].HeaderText = "Surface Type";
            dataGridView.Columns["MIRESurfaceType"].HeaderText = "MIRE Surface Type";
        }

        #endregion

        public override void PreloadMultiEditValues()
        {
            // Reset first so a mixed selection shows undefined rather than a value from an earlier
            // load.
            _SurfaceSubType = SurfaceSubtype.UndefinedValue;
            var dv = (DataView)_BindingSource.DataSource;
            _DistinctSurfSubTypeIDs = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString()))
                .Distinct().ToList();
            // Only a selection with one subtype preloads it.
            if (_DistinctSurfSubTypeIDs.Count == 1)
                _SurfaceSubType = Lookups.SurfaceSubTypeLookup.GetByID(_DistinctSurfSubTypeIDs[0]);

            // One segment with history is enough to enable the prompts in ChangeSurfaceType.
            _HasHistory = dv.ToTable().AsEnumerable().Any(r => (bool)r["HasHistory"]);

            var distinctMireTypeCodes = dv.ToTable().AsEnumerable()
                .Select(r => byte.Parse(r["MIRESurfaceTypeCode"].ToString()))
                .Distinct().ToList();

            // With mixed MIRE codes the field keeps whatever value it already held.
            if (distinctMireTypeCodes.Count == 1)
                _MireSurfType = (MIRESurfaceType) distinctMireTypeCodes[0];
        }

        public override bool Save()
        {
            // When nothing changed, nothing is written and false tells the caller no save
            // happened.
            if (!DataChanged) return false;


            var IDs = ((DataView) _BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int) r["ID"])
                .ToList();

            var param = new List<object>();
            param.Add("@IDs");
            // Segment IDs go to the procedures as one XML string built by CreateXmlIDString.
            param.Add(SharedUtils.CreateXmlIDString(IDs, "Segments", "SegmentID"));
            // Unchanged fields are omitted; e.g. editing only the MIRE type sends just @IDs and
            // @MIRESurfaceType.
            if (_SurfaceSubTypeChanged)
            {
                param.Add("@SurfaceSubType");
                param.Add(_SurfaceSubType.ID);
            }
            if (_MireSurfTypeChanged)
            {
                param.Add("@MIRESurfaceType");
                param.Add((byte) _MireSurfType);
            }

            Save("dbo.ROAD_MultiEditUpdate_SurfaceSubType", param.ToArray());

            // Runs for a subtype change when the archive warning was not accepted, as within one
            // surface type or with no history; @updateHistory carries the Yes/No answer.
            if (_SurfaceSubTypeChanged && !_SurfaceTypeChanged)
            {
                // The list is rebuilt because this procedure takes a different parameter set.
                param.Clear();
                param.Add("@IDs");
                param.Add(SharedUtils.CreateXmlIDString(IDs, "Segments", "SegmentID"));
                param.Add("@SurfaceSubType");
                param.Add(_SurfaceSubType.ID);
                param.Add("@EditedBy");
                param.Add(CoreUtils.GlobalUserInfo.UserName);
                Console.WriteLine(param.ToArray());
                param.Add("@updateHistory");
                param.Add(_OverwriteHistory);
                DALRINOR.Common.DB.PCL.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "dbo.ROAD_MultiEdit_UpdateHistoryAfterSubTypeChange", param.ToArray());
            }

            return true;
        }

        #endregion

        #region Event Handlers

        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();
            PropertyGrid.PropertyButtonClicked -= _PropertyGrid_PropertyButtonClicked;
        }

        private void _PropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            // Any exception from the prompts or lookups is shown through DisplayException instead
            // of leaving the grid event.
            try
            {
                // we assume only one button so no checking action
                if (e.PropertyEnum.Property.Id == (int) PropertyIds.SurfaceSubType)
                {
                    ChangeSurfaceType();
                }
                ((VisualHint.SmartPropertyGrid.PropertyGrid) sender).AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// Supplies the surface subtype lookup, shown by Description and keyed by ID, to the lookup
    /// list box editor on SurfaceType.
    /// </summary>
    public class SurfaceSubTypeLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember
        {
            get { return "Description"; }
        }

        protected override string ValueMember
        {
            get { return "ID"; }
        }

        protected override int Count
        {
            get { return Lookups.SurfaceSubTypeLookup.Count; }
        }

        protected override IEnumerable<DALRINOR.Common.DB.PCL.EnhancedLookupValue> LookupValues
        {
            get { return Lookups.SurfaceSubTypeLookup; }
        }

        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // A value that is not a SurfaceSubtype is stored as null.
            set { _SelectedItem = value as SurfaceSubtype; }
        }

        protected override void Refresh()
        {
            Lookups.SurfaceSubTypeLookup.Refresh();
        }
    }
}
