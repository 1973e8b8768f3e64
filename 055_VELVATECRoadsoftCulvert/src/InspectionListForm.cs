/*
 * Shows the inspections of the culvert currently selected in a culvert data manager as a dockable
 * property-grid panel. Each inspection becomes one root category holding a Delete link and its
 * inspector, barrel, vicinity and memo rows. Every change ends in PopulateData, which rebuilds the
 * grid from the culvert's InspectionList: a selection change from the manager, or an add, edit or
 * delete done through the shared add/edit dialog. Each grid row carries its inspection's ID, which
 * the button and link handlers use to find the inspection again in the cached list. Add and delete
 * also raise LayerDataUpdated with the culvert UID, and add, edit and delete all raise
 * InspectionListUpdated.
 */
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Core;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Culvert
{
    internal class InspectionListForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Raised after a successful add, edit or delete, just before the grid is rebuilt.
        /// </summary>
        public event EventHandler InspectionListUpdated;
        private void OnInspectionListUpdated()
        {
            InspectionListUpdated?.Invoke(this, EventArgs.Empty);
        }
        public delegate void LayerDataUpdatedDelegate(LayerDataUpdatedEventArgs e);

        public InspectionListForm(CulvertDataManager culvertDataManager)
			: base() 
		{
			// The data manager must be set before PopulateData, because PopulateData reads its
			// CurrentCulvertData; a null manager would throw there.
			InitializeComponent();

			_AddInspectionButton.Image = Shared.Properties.Resources.add;

            // Set the look and feel of the PropertyGrid.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            
            // Hooked before the first PopulateData so the rows it creates already get the "Edit"
            // button text and the edit handler.
            _SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            _SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);
			
			DataManager = culvertDataManager;
			PopulateData();

            // Nothing else re-enables the grid, so for a user without ReadWrite it stays disabled
            // for the life of the form.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] != ModulePermissions.ReadWrite)     // Set the state of the buttons based on the permissions.
            {
                _AddInspectionButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
            }
        }


		private CulvertDataManager DataManager
		{
			get { return _CulvertDataManager; }
			// Unhooks the old manager before swapping, so a replaced or disposed form stops
			// reacting to its selection changes. Assigning the same instance does nothing, so the
			// handler is never attached twice.
			set
			{
				if (_CulvertDataManager != value)
				{
                    // If we were already set then unhook the event handlers.
                    if (_CulvertDataManager != null)
                        _CulvertDataManager.CulvertSelectionChanged -= new EventHandler(_CulvertDataManager_CulvertSelectionChanged);
                    _CulvertDataManager = value;

					// If we have a new value then hook up the new events.
                    if (_CulvertDataManager != null)
                        _CulvertDataManager.CulvertSelectionChanged += new EventHandler(_CulvertDataManager_CulvertSelectionChanged);
				}
			}
		}

		/// <summary>
		/// Raised only after add and delete, with the culvert's UID so the culvert layer can
		/// refresh; an edit does not raise it.
		/// </summary>
		public event LayerDataUpdatedDelegate LayerDataUpdated;
		private void OnLayerDataUpdated(LayerDataUpdatedEventArgs e)
		{
			if (LayerDataUpdated != null)
				LayerDataUpdated(e);
		}

        #region Private fields

        private CulvertDataManager _CulvertDataManager;
        /// <summary>
        /// The list last shown in the grid, used to map a clicked row's Id back to its inspection.
        /// It is null until a culvert with data has been populated.
        /// </summary>
        private IEnumerable<Inspection> _Inspections;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _AddInspectionButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        #endregion

        private void _AddInspectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_CulvertDataManager.CurrentCulvertData != null)
                {
                    // Inspections cannot be added while the culvert's material is NoneOrOther or
                    // UnknownToBeSet.
                    if ((_CulvertDataManager.CurrentCulvertData.MaterialType == MaterialType.NoneOrOther) || (_CulvertDataManager.CurrentCulvertData.MaterialType == MaterialType.UnknownToBeSet))
                    {
                        MessageBox.Show(this, "Cannot add an inspection for a culvert with undefined Material.",
                        "Add Inspection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The user name is the default. When a last name exists, "first last" is used
                    // instead; the first name is trimmed and the joined result is trimmed again,
                    // so an empty first name leaves just the last name.
                    string inspectorName = CoreUtils.GlobalUserInfo.UserName;
                    if (!CoreUtils.GlobalUserInfo.LastName.IsNullOrEmpty())
                        inspectorName = string.Format("{0} {1}", CoreUtils.GlobalUserInfo.FirstName.Trim(), CoreUtils.GlobalUserInfo.LastName).Trim();

                    // The grid and listeners are refreshed only when the dialog reports that an
                    // inspection was saved.
                    if (DALRINOR.Roadsoft.Culvert.Shared.InspectionAddEditForm.AddInspection(_CulvertDataManager.CurrentCulvertData, inspectorName, true))
                    {
                        // The culvert layer needs to be updated, so the culvert's UID is used.
                        OnLayerDataUpdated(new LayerDataUpdatedEventArgs(LayerDataUpdatedEventArgs.UpdateType.Any, _CulvertDataManager.CurrentCulvertData.UID));
                        OnInspectionListUpdated();
                        PopulateData();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// With no culvert selected, PopulateData is skipped, so the grid shows "No Inspections
        /// Found" rather than "No Culvert Selected".
        /// </summary>
        private void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                ClearSmartPropertyGrid();

                // If the user has read-only permissions to Culvert, do not allow Inspection Add through button.
                if (_CulvertDataManager.CurrentCulvertData == null || CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] != ModulePermissions.ReadWrite)
                    _AddInspectionButton.Enabled = false;
                
                // If we have a culvert then populate it otherwise move on.
                if (_CulvertDataManager.CurrentCulvertData != null)
                    PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Every button-feel row shows its in-place button with the label "Edit".
                if (e.InPlaceCtrl is PropInPlaceButton)
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";            
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// All four rows of an inspection share its ID, so pressing any of their buttons opens that
        /// inspection. First throws if the ID is not in the cached list, and CurrentCulvertData is
        /// not checked for null here; both failures end in the catch and are shown to the user.
        /// </summary>
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {   
                if ((_CulvertDataManager.CurrentCulvertData.MaterialType == MaterialType.NoneOrOther) || (_CulvertDataManager.CurrentCulvertData.MaterialType == MaterialType.UnknownToBeSet))
                {
                    MessageBox.Show(this, "Cannot edit an inspection for a culvert with undefined/other Material.",
                    "Edit Inspection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Get the Inspection object for the list and populate it into the Add/Edit form.
                int inspectionID = e.PropertyEnum.Property.Id;
                Inspection selectedInspection = _Inspections.First(i => (i.ID == inspectionID));
                
                if (DALRINOR.Roadsoft.Culvert.Shared.InspectionAddEditForm.EditInspection(_CulvertDataManager.CurrentCulvertData, selectedInspection,true))
                {
                    // Send the OnData updated event to the form so the data is refreshed.                    
                    OnInspectionListUpdated();
                    PopulateData();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // The deletion goes ahead only on an explicit Yes; closing the box counts as No.
                if (MessageBox.Show("Delete Inspection?", "Delete",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes) return;

                // The Delete link was appended with the inspection's ID, so the same lookup as the
                // edit handler applies.
                int inspectionID = e.PropertyEnum.Property.Id;
                Inspection selectedInspection = _Inspections.First(i => (i.ID == inspectionID));
                selectedInspection.Delete();

                // The culvert layer needs to be updated, so the culvert's UID is used.
                OnLayerDataUpdated(new LayerDataUpdatedEventArgs(LayerDataUpdatedEventArgs.UpdateType.Any, _CulvertDataManager.CurrentCulvertData.UID));
                OnInspectionListUpdated();
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        /// <summary>
        /// Rebuilds the whole grid from scratch. The Add button is disabled first, so it is
        /// re-enabled only when a culvert is selected and the user has ReadWrite.
        /// </summary>
        public void PopulateData()
        {
            // Clear all the data and then start adding it in later.
            _AddInspectionButton.Enabled = false;
            _SmartPropertyGrid.Clear();

            // If no culvert selected, tell user
            if (_CulvertDataManager.CurrentCulvertData == null)
            {
                // Placeholder categories use Id 0.
                _SmartPropertyGrid.AppendRootCategory(0, "No Culvert Selected");
                return;
            }

            _AddInspectionButton.Enabled = (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] == ModulePermissions.ReadWrite);

            // The list is re-read on every call, so edits made through the dialog show up here.
            _Inspections = _CulvertDataManager.CurrentCulvertData.InspectionList;

            if (!_Inspections.Any())
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No inspections entered");
                return;
            }
            foreach (Inspection i in _Inspections)
            {
                string s = "";
                // All category names are the inspection date.
                s = nameof(Inspection.InspectionDate);
                // The category's Id is the inspection ID and its label is the short date. Two
                // inspections on the same day therefore get identical labels, distinguished only
                // by their order.
                PropertyEnumerator catPropEnum = _SmartPropertyGrid.AppendRootCategory(i.ID, i.InspectionDate.ToShortDateString());
                // s is set to the InspectionDate property name, so the category comment is that
                // property's description attribute.
                catPropEnum.Property.Comment = i.GetDescriptionAttribute(s);

                // Add delete button
                _SmartPropertyGrid.AppendHyperLinkProperty(catPropEnum, i.ID, "Delete Inspection...", "");

                // Populate the view with all of the data associated with an Inspection and information about
                // what each data element means.
                //---Inspector--- //
                s = nameof(Inspection.Inspector);
                // Binds the row to the property named s on the inspection. The label and comment
                // come from that property's display and description attributes, and the row is
                // given the button feel so it can be edited through the dialog.
                PropertyEnumerator pe = _SmartPropertyGrid.AppendProperty(catPropEnum, i.ID,
                    i.GetDisplayAttribute(s),
                   i, s, i.GetDescriptionAttribute(s));
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                //---Culvert Barrel ---//
                s = nameof(Inspection.CulvertBarrelIR);
                pe = _SmartPropertyGrid.AppendProperty(catPropEnum, i.ID,
                    i.GetDisplayAttribute(s),
                   i, s, i.GetDescriptionAttribute(s));
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                //---Vicinity and Appurtenant Structures---//
                s = nameof(Inspection.VicinityAndAppurtenantStructuresIR);
                pe = _SmartPropertyGrid.AppendProperty(catPropEnum, i.ID,
                    i.GetDisplayAttribute(s),
                   i, s, i.GetDescriptionAttribute(s));
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                //---Memo---// 
                s = nameof(Inspection.Memo);
                pe = _SmartPropertyGrid.AppendProperty(catPropEnum, i.ID,
                    i.GetDisplayAttribute(s),
                   i, s, i.GetDescriptionAttribute(s));
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                // A non-empty memo gets a multiline look three rows tall; an empty memo keeps the
                // single-line default.
                if (!i.Memo.IsNullOrEmpty())
                {
                    pe.Property.Look = new PropertyMultilineEditLook();
                    pe.Property.HeightMultiplier = 3;
                }
            }

            // Sizes the label column to the labels just added.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Leaves one placeholder category with Id 0 so the grid is never shown blank.
        /// </summary>
        private void ClearSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.AppendRootCategory(0, "No Inspections Found");
        }

        /// <summary>
        /// Setting DataManager to null unhooks the selection handler. Any exception from that is
        /// traced and swallowed, so base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
            if (disposing)
			{
				if (components != null) components.Dispose();
                try
                {
                    if (_CulvertDataManager != null)
                        DataManager = null;
                }
                catch (Exception ex) { Trace.WriteLine(string.Format("Swallowed exception ({0}) Unhooking _CulvertDataManager events: {1}", ex.GetType().Name, ex.ToString()), typeof(InspectionListForm).Name); }
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// A one-column, two-row table: the auto-sized Add button sits on top and the grid fills
        /// the remaining space. The Delete-link click handler is wired here, not in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._AddInspectionButton = new Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._AddInspectionButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(234, 462);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _AddInspectionButton
            // 
            this._AddInspectionButton.AutoSize = true;
            this._AddInspectionButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._AddInspectionButton.Location = new Point(0, 0);
            this._AddInspectionButton.Margin = new Padding(0);
            this._AddInspectionButton.Name = "_AddInspectionButton";
            this._AddInspectionButton.Size = new Size(104, 23);
            this._AddInspectionButton.TabIndex = 0;
            this._AddInspectionButton.Text = "Add Inspection";
            this._AddInspectionButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._AddInspectionButton.UseVisualStyleBackColor = true;
            this._AddInspectionButton.Click += new EventHandler(this._AddInspectionButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new Point(3, 26);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new Size(228, 433);
            this._SmartPropertyGrid.TabIndex = 1;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // InspectionListForm
            // 
            this.AutoHidePortion = 0.999999999D;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(234, 462);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Icon = Properties.Resources.inspection_icon;
            this.Name = "InspectionListForm";
            this.TabText = "Inspections";
            this.Text = "Inspections";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
