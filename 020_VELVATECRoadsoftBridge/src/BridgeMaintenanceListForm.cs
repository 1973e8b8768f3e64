/*
 * Shows the maintenance records of the bridge currently selected in a BridgeDataManager as
 * read-only categories in a property grid, one category per record. The grid is built on Load and
 * rebuilt whenever the manager raises BridgeSelectionChanged. Each build caches the selected
 * bridge in _Bridge, so Add, Edit and Delete act on the bridge that is on screen. Edit and Delete
 * are hyperlink rows whose Tag carries a verb and the record ID, parsed by the click handler.
 * After a dialog returns OK or a delete goes ahead, the bridge's maintenance list is reloaded and
 * then the grid is rebuilt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Bridge.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using Trace = System.Diagnostics.Trace;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Bridge {
    // ==================================================================================
    //
    // BridgeMaintenanceListForm
    //
    // ==================================================================================
    public class BridgeMaintenanceListForm : RSLDCBaseDockableForm {
        /// <summary>
        /// Backing field for DataManager; assign through the property so the BridgeSelectionChanged
        /// subscription follows the instance.
        /// </summary>
        private BridgeDataManager   _BridgeDataManager;
        /// <summary>
        /// Copy of CurrentBridgeData taken at the last PopulateDataGrid; null if no bridge was
        /// selected at that moment.
        /// </summary>
        private VELVATEC.Roadsoft.Bridge.OM.Bridge  _Bridge;

        private System.ComponentModel.IContainer components;

        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Button _AddButton;

        /// <summary>
        /// InitializeComponent must run first, because the button and grid it creates are used by
        /// the lines after it.
        /// </summary>
        public BridgeMaintenanceListForm(BridgeDataManager dataManager) {
            // Required for Windows Form Designer support
            this.InitializeComponent();

            //
            // Initialize form items
            //
            _AddButton.Image = Resources.add;

            // Going through the property rather than the field subscribes this form to the
            // manager's BridgeSelectionChanged.
            DataManager = dataManager;
            _PropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);

            // Load event
            this.Load += (o, e) => {
                // An exception during the first build is shown to the user instead of escaping the
                // Load event.
                try {
                    this.PopulateDataGrid();
                }
                catch (Exception ex) {
                    ex.DisplayException(this);
                }
            };

            // Hyperlink event handlers
            _PropertyGrid.HyperLinkPropertyClicked += _PropertyGrid_HyperLinkPropertyClicked;
        }

        // ----------------------------------------------------------------------------------
        #region Properties

        private BridgeDataManager DataManager {
            get { return _BridgeDataManager; }
            // Unhooks from the old manager before hooking the new one, so a replaced manager keeps
            // no handler on this form. Assigning the same instance does nothing, which avoids a
            // second subscription. Assigning null only unhooks.
            set {
                if (_BridgeDataManager != value) {
                    if (_BridgeDataManager != null) {
                        _BridgeDataManager.BridgeSelectionChanged -= _BridgeDataManager_BridgeSelectionChanged;
                    }
                    _BridgeDataManager = value;
                    if (_BridgeDataManager != null) {
                        _BridgeDataManager.BridgeSelectionChanged += _BridgeDataManager_BridgeSelectionChanged;
                    }
                }
            }
        }
        #endregion Properties

        // ----------------------------------------------------------------------------------
        #region Event handlers
        private void _AddButton_Click(object sender, EventArgs e) {
            try {
                // The new record is tied to the displayed bridge by its structure number. If no
                // bridge was selected at the last build, _Bridge is null, this line throws, and
                // the catch below displays the exception.
                BridgeMaintenance maintenance = new BridgeMaintenance(_Bridge.StructureNumber);
                using (AddEditBridgeMaintenanceForm form = new AddEditBridgeMaintenanceForm(maintenance, this.DataManager.ViewManager)) {
                    // The grid is rebuilt only on OK; a cancelled dialog leaves the current
                    // display as it is.
                    if (form.ShowDialog(this) == DialogResult.OK) {
                        this.RepopulateDataGrid();
                    }
                }
            }
            catch (Exception ex) {
                ex.DisplayException(this);
            }
        }

        private void _BridgeDataManager_BridgeSelectionChanged(object sender, EventArgs e) {
            try {
                this.PopulateDataGrid();
            }
            catch (Exception ex) {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Tags have the form "VERB:id". For example, "EDIT:42" splits into ["EDIT", "42"] and
        /// calls EditMaintenance(42). A tag with another verb matches no case and does nothing. A
        /// missing or non-numeric ID makes the index or int.Parse throw, which the catch displays.
        /// </summary>
        private void _PropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e) {
            try {
                var baseInfo = e.PropertyEnum.Property.Tag.ToString().Split(':');
                int id = int.Parse(baseInfo[1]);

                switch (baseInfo[0]) {
                    case "EDIT":
                        this.EditMaintenance(id);
                        break;

                    case "DELETE":
                        this.DeleteMaintenance(id);
                        break;
                }
            }
            catch (Exception ex) {
                ex.DisplayException(this);
            }
        }

        #endregion Event handlers

        // ----------------------------------------------------------------------------------
        #region Methods

        private void EditMaintenance(int id) {
            // The dialog gets the result of Clone rather than the list entry itself. First throws
            // if no entry in the cached list has this ID.
            BridgeMaintenance BrMaint = _Bridge.MaintenanceList.Where(m => m.ID == id).First().Clone();
            using (AddEditBridgeMaintenanceForm form = new AddEditBridgeMaintenanceForm(BrMaint, this.DataManager.ViewManager)) {
                if (form.ShowDialog(this) == DialogResult.OK) {
                    this.RepopulateDataGrid();
                }
            }
        }

        /// <summary>
        /// Cancel returns before anything is deleted. OK deletes by ID and then reloads, so the
        /// removed category disappears from the grid.
        /// </summary>
        private void DeleteMaintenance(int id) {
            if (MessageBox.Show(this, "Delete selected maintenance item?", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
                == DialogResult.Cancel) {
                return;
            }

            BridgeMaintenance.Delete(id);
            this.RepopulateDataGrid();
        }

        void PopulateDataGrid() {
            // Clears first, so every path, including the placeholder ones, starts from an empty
            // grid.
            _PropertyGrid.Clear();
            // Re-reads the manager's current bridge on every build, so a selection change replaces
            // the cached bridge.
            _Bridge = _BridgeDataManager.CurrentBridgeData;     // save off

            if (_Bridge == null) {
                _PropertyGrid.AppendRootCategory(0, "No Bridge Selected");
                return;
            }

            // The no-history case is decided by LastMaintenance, not by how many items
            // MaintenanceList holds.
            if (_Bridge.LastMaintenance == null) {
                _PropertyGrid.AppendRootCategory(0, "No Maintenance history for this bridge");
                return;
            }

            // Both placeholder paths return before BeginUpdate, so every BeginUpdate here reaches
            // the matching EndUpdate at the end.
            _PropertyGrid.BeginUpdate();
            foreach (BridgeMaintenance m in _Bridge.MaintenanceList) {
                // For example, a record dated 3 March shows as "Maintenance Date: " followed by
                // that date in the current culture's short date format.
                var catEnum = _PropertyGrid.AppendRootCategory(0, "Maintenance Date: " + m.MaintenanceDate.ToShortDateString());
                var enumtr = _PropertyGrid.AppendHyperLinkProperty(catEnum, 0, "Edit activity...", "Edit");
                // The click handler reads this verb and ID back to find the record.
                enumtr.Property.Tag = String.Format("EDIT:{0}", m.ID);

                const string projID = "ProjectID";
                // Each row binds to the named property of m, and its label and help text come from
                // that property's display and description attributes. The name strings must match
                // real property names on BridgeMaintenance.
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(projID), m, projID, m.GetDescriptionAttribute(projID));
                enumtr.SetPropertyReadOnly();

                // JobNetID is shown only when the current framework is Renteno. The other rows
                // are shown for every framework.
                if (DataManager.ViewManager.CurrentFrameworkIsRenteno) {
                    const string jobNetID = "JobNetID";
                    enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(jobNetID), m, jobNetID, m.GetDescriptionAttribute(jobNetID));
                    enumtr.SetPropertyReadOnly();
                }

                const string projClass = "RALLANEXProjClass";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(projClass), m, projClass, m.GetDescriptionAttribute(projClass));
                enumtr.SetPropertyReadOnly();

                const string treatType = "RALLANEXTreatType";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(treatType), m, treatType, m.GetDescriptionAttribute(treatType));
                enumtr.SetPropertyReadOnly();

                const string estCostString = "EstimatedCostString";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(estCostString), m, estCostString, m.GetDescriptionAttribute(estCostString));
                enumtr.SetPropertyReadOnly();

                const string costString = "CostString";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(costString), m, costString, m.GetDescriptionAttribute(costString));
                enumtr.SetPropertyReadOnly();

                const string lifeExpect = "LifeExpectancy";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(lifeExpect), m, lifeExpect, m.GetDescriptionAttribute(lifeExpect));
                enumtr.SetPropertyReadOnly();

                const string multiYr = "MultiYear";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(multiYr), m, multiYr, m.GetDescriptionAttribute(multiYr));
                // Sets Yes and No as the text the grid shows for this property's values, instead
                // of its default text.
                string[] stringArr = { "Yes", "No" };
                enumtr.Property.Value.ResetDisplayedValues(stringArr);
                enumtr.SetPropertyReadOnly();

                const string internalUse = "InternalUse";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(internalUse), m, internalUse, m.GetDescriptionAttribute(internalUse));
                string[] stringArr1 = { "Yes", "No" };
                enumtr.Property.Value.ResetDisplayedValues(stringArr1);
                enumtr.SetPropertyReadOnly();

                const string isReactionaryProj = "IsReactionaryProj";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(isReactionaryProj), m, isReactionaryProj, m.GetDescriptionAttribute(isReactionaryProj));
                string[] boolYesNoArr = { "Yes", "No" };
                enumtr.Property.Value.ResetDisplayedValues(boolYesNoArr);
                enumtr.SetPropertyReadOnly();

                const string isWarrantyProj = "IsWarrantyProj";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(isWarrantyProj), m, isWarrantyProj, m.GetDescriptionAttribute(isWarrantyProj));
                enumtr.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
                enumtr.SetPropertyReadOnly();

                const string comment = "Comment";
                enumtr = _PropertyGrid.AppendProperty(catEnum, 0, m.GetDisplayAttribute(comment), m, comment, m.GetDescriptionAttribute(comment));
                // The row is made four lines tall only when the comment has text; an empty comment
                // keeps the normal height.
                if (m.Comment.IsNullOrEmpty() == false) {
                    enumtr.Property.HeightMultiplier = 4;
                }
                enumtr.SetPropertyReadOnly();

                // Appended last, so the delete link sits below all of the record's fields.
                enumtr = _PropertyGrid.AppendHyperLinkProperty(catEnum, 0, "Delete activity...", "Delete");
                enumtr.Property.Tag = String.Format("DELETE:{0}", m.ID);
            }

            // Called after all rows are appended, so the label column width takes every label into
            // account.
            _PropertyGrid.AdjustLabelColumn();
            _PropertyGrid.EndUpdate();
        }

        void RepopulateDataGrid() {
            // PopulateDataGrid reads MaintenanceList as it currently is, so without this reload
            // records that were just saved or deleted would not show. The reload is applied to the
            // cached _Bridge, and PopulateDataGrid then re-reads CurrentBridgeData.
            _Bridge.ReloadMaintenanceList();
            this.PopulateDataGrid();
        }

        #endregion Methods

        // ----------------------------------------------------------------------------------
        #region auto-generated code
        protected override void Dispose(bool disposing) {
            // Managed cleanup runs only when disposing is true.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                try {
                    if (_BridgeDataManager != null) {
                        // Setting the property to null runs the setter's unhook path. Any failure
                        // there is only traced, so base.Dispose still runs.
                        this.DataManager = null;  // ensures event handlers are unhooked
                    }
                }
                catch (Exception ex) {
                    // Ignore
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking _BridgeDataManager events: " + ex.ToString(),
                        typeof(BridgeMaintenanceListForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the Add button sits in an auto-sized first row, and the grid fills the second
        /// row.
        /// </summary>
        private void InitializeComponent() {
            this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._AddButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PropertyGrid
            // 
            this._PropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid.Location = new System.Drawing.Point(3, 35);
            this._PropertyGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._PropertyGrid.Name = "_PropertyGrid";
            this._PropertyGrid.Size = new System.Drawing.Size(500, 307);
            this._PropertyGrid.TabIndex = 1;
            this._PropertyGrid.Text = "propertyGrid1";
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._AddButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._PropertyGrid, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(506, 344);
            this._TableLayoutPanel.TabIndex = 2;
            // 
            // _AddButton
            // 
            this._AddButton.AutoSize = true;
            this._AddButton.Location = new System.Drawing.Point(3, 3);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Padding = new System.Windows.Forms.Padding(2);
            this._AddButton.Size = new System.Drawing.Size(81, 27);
            this._AddButton.TabIndex = 0;
            this._AddButton.Text = "Add New";
            this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // BridgeMaintenanceListForm
            // 
            this.AutoHidePortion = 0.33;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 344);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Bridge.Properties.Resources.maintenance;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "BridgeMaintenanceListForm";
            this.Text = "Maintenance";
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion auto-generated code
    }
}
