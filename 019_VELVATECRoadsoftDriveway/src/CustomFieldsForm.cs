using System;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Driveway
{
    /// <summary>
    /// Docked form that shows the custom fields of the current driveway, built the way the other modules' custom fields forms are
    /// (written for the driveway module, whose own form is not in the tree; the filter and legend upkeep of the other modules'
    /// forms when the field definitions change is not part of it).
    /// </summary>
    public class CustomFieldsForm : RSLDCBaseDockableForm
    {
        const string CUSTOM_FIELDS = "Custom Fields";
        private DrivewayDataManager _DrivewayDataManager;
        private DynamicPropertyListBase _LocalModel;

        public CustomFieldsForm(DrivewayDataManager drivewayDataManager)
        {
            InitializeComponent();

            // The setter hooks the selection event, so the grid follows the driveway manager from
            // here on.
            DataManager = drivewayDataManager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _LocalModel = typeof(DrivewayCustomFieldsAddOn).BuildModelForView(true, categoryString: CUSTOM_FIELDS);

            // Any permission but ReadWrite, read-only included, disables the whole grid.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] != ModulePermissions.ReadWrite)
            {
                _SmartPropertyGrid.Enabled = false;
            }
        }

        private DrivewayDataManager DataManager
        {
            get => _DrivewayDataManager;
            set
            {
                // Reassigning the same manager is skipped, so the handler is never added twice.
                if (_DrivewayDataManager != value)
                {
                    if (_DrivewayDataManager != null)
                    {
                        _DrivewayDataManager.DrivewaySelectionChanged -= _DrivewayDataManager_DrivewaySelectionChanged;
                    }

                    _DrivewayDataManager = value;

                    if (_DrivewayDataManager != null)
                    {
                        _DrivewayDataManager.DrivewaySelectionChanged += _DrivewayDataManager_DrivewaySelectionChanged;
                    }
                }
            }
        }

        private void _DrivewayDataManager_DrivewaySelectionChanged(object sender, EventArgs e)
        {
            PopulateData();
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            PopulateData();
        }

        /// <summary>
        /// Edits in the grid go to the driveway's custom data, whose dirty state the driveway form follows.
        /// </summary>
        private void PopulateData()
        {
            // With no current driveway, the method returns before Clear and the grid keeps what it
            // showed before.
            if (DataManager.CurrentDriveway == null) return;
            try
            {
                _SmartPropertyGrid.Clear();

                // The one model is reused for every driveway, so its instance properties are
                // replaced before each build.
                _LocalModel.InstanceProperties = ((IInstanceDataEntity)DataManager.CurrentDriveway.CustomFields).CustomData.CustomFields;
                _SmartPropertyGrid.BuildFromModel(_LocalModel, DataManager.CurrentDriveway.CustomFields);

                // The columns are unlocked only for the label fit and locked again afterwards.
                _SmartPropertyGrid.ColumnsLock = false;
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.ColumnsLock = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (_DrivewayDataManager != null))
            {
                try
                {
                    // Setting null unhooks the selection handler, so the manager no longer holds
                    // this form or repopulates it after disposal.
                    DataManager = null;
                }
                catch (Exception ex)
                {
                    // A failure to unhook is only traced, so the base disposal still runs.
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _DrivewayDataManager.DrivewaySelectionChanged: " + ex.ToString(),
                        typeof(CustomFieldsForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.Size = new System.Drawing.Size(468, 609);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 609);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Name = "CustomFieldsForm";
            this.Text = CUSTOM_FIELDS;
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
    }
}
