using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
using Trace = System.Diagnostics.Trace;

namespace VELVATEC.Roadsoft.Bridge {
    // ==================================================================================
    //
    // BridgeDataForm
    //
    // ==================================================================================
    /// <summary>
    /// The bridge module's main panel: the selected bridge's inventory, one category per
    /// <see cref="CategoryAttribute"/> of <see cref="OM.Bridge"/>, read-only, with the memo
    /// editable unless the panel is read-only, and a button that asks for the bridge's report.
    /// </summary>
    public class BridgeDataForm : RSLDCBaseDockableForm {
        private BridgeDataManager _BridgeDataManager;
        private VELVATEC.Roadsoft.Bridge.OM.Bridge _Bridge;
        private readonly bool _ReadOnly;

        private System.ComponentModel.IContainer components;

        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _ButtonPanel;
        private System.Windows.Forms.Button _PrintButton;
        private System.Windows.Forms.Button _SaveMemoButton;
        private System.Windows.Forms.TextBox _MemoTextBox;

        public BridgeDataForm(BridgeDataManager dataManager, bool readOnly) {
            this.InitializeComponent();

            _PrintButton.Image = Properties.Resources.bridge_report;
            _ReadOnly = readOnly;
            _PropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);

            DataManager = dataManager;

            // The grid is first filled on Load, once the controls exist, and later on each
            // selection change.
            this.Load += (o, e) => {
                try {
                    this.PopulateDataGrid();
                }
                catch (Exception ex) {
                    ex.DisplayException(this);
                }
            };
        }

        /// <summary>
        /// Raised by the print button with the structure number of the bridge shown.
        /// </summary>
        public event PrintBridgeRequestedEventHandler PrintBridgeRequested;

        // ----------------------------------------------------------------------------------
        #region Properties

        private BridgeDataManager DataManager {
            get { return _BridgeDataManager; }
            set {
                // Reassigning the same manager is skipped, so the handler is never added twice.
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

        private void _BridgeDataManager_BridgeSelectionChanged(object sender, EventArgs e) {
            try {
                this.PopulateDataGrid();
            }
            catch (Exception ex) {
                ex.DisplayException(this);
            }
        }

        private void _PrintButton_Click(object sender, EventArgs e) {
            try {
                if (_Bridge != null) {
                    // Handlers get only the structure number of the bridge held at the last
                    // populate, not the bridge object.
                    PrintBridgeRequested?.Invoke(_Bridge.StructureNumber);
                }
            }
            catch (Exception ex) {
                ex.DisplayException(this);
            }
        }

        private void _SaveMemoButton_Click(object sender, EventArgs e) {
            try {
                if (_Bridge != null) {
                    // SaveMemo stores its argument only, so the property is set to match.
                    _Bridge.SaveMemo(_MemoTextBox.Text);
                    // If SaveMemo throws, Memo keeps its old value because it is assigned
                    // afterwards.
                    _Bridge.Memo = _MemoTextBox.Text;
                }
            }
            catch (Exception ex) {
                ex.DisplayException(this);
            }
        }

        #endregion Event handlers

        // ----------------------------------------------------------------------------------
        #region Methods

        void PopulateDataGrid() {
            _PropertyGrid.Clear();
            // The print and save buttons act on this bridge until the next populate.
            _Bridge = _BridgeDataManager.CurrentBridgeData;

            _PrintButton.Enabled = _Bridge != null;
            // The memo can be edited only when a bridge is shown and the panel is not read-only.
            _MemoTextBox.Enabled = _SaveMemoButton.Enabled = _Bridge != null && !_ReadOnly;
            _MemoTextBox.Text = _Bridge == null ? string.Empty : _Bridge.Memo;

            if (_Bridge == null) {
                // Without a bridge, the grid shows a single category titled with the no-selection
                // text. It returns before BeginUpdate, so no EndUpdate is owed.
                _PropertyGrid.AppendRootCategory(0, BridgeDataManager.NO_BRIDGE_SELECTED);
                return;
            }

            // The memo has its own box, so it is left out of the grid.
            var properties = TypeDescriptor.GetProperties(_Bridge).Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable && p.Name != "Memo")
                .GroupBy(p => p.Category);

            _PropertyGrid.BeginUpdate();
            foreach (var category in properties) {
                var catEnum = _PropertyGrid.AppendRootCategory(0, category.Key);
                foreach (PropertyDescriptor p in category) {
                    var enumtr = _PropertyGrid.AppendProperty(catEnum, 0, _Bridge.GetDisplayAttribute(p.Name), _Bridge, p.Name, _Bridge.GetDescriptionAttribute(p.Name));
                    // Every property is read-only in the grid, whatever its own setter allows.
                    enumtr.SetPropertyReadOnly();
                }
            }
            // Run after all properties are appended, so the label column fits the longest label.
            _PropertyGrid.AdjustLabelColumn();
            _PropertyGrid.EndUpdate();
        }

        #endregion Methods

        // ----------------------------------------------------------------------------------
        #region auto-generated code
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                try {
                    if (_BridgeDataManager != null) {
                        this.DataManager = null;  // ensures event handlers are unhooked
                    }
                }
                catch (Exception ex) {
                    // Ignore
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking _BridgeDataManager events: " + ex.ToString(),
                        typeof(BridgeDataForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._PrintButton = new System.Windows.Forms.Button();
            this._SaveMemoButton = new System.Windows.Forms.Button();
            this._MemoTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this._ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PropertyGrid
            // 
            this._PropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid.Name = "_PropertyGrid";
            this._PropertyGrid.TabIndex = 1;
            // 
            // _PrintButton
            // 
            this._PrintButton.AutoSize = true;
            this._PrintButton.Name = "_PrintButton";
            this._PrintButton.Padding = new System.Windows.Forms.Padding(2);
            this._PrintButton.TabIndex = 0;
            this._PrintButton.Text = "Bridge Report";
            this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._PrintButton.UseVisualStyleBackColor = true;
            this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _SaveMemoButton
            // 
            this._SaveMemoButton.AutoSize = true;
            this._SaveMemoButton.Name = "_SaveMemoButton";
            this._SaveMemoButton.Padding = new System.Windows.Forms.Padding(2);
            this._SaveMemoButton.TabIndex = 1;
            this._SaveMemoButton.Text = "Save Memo";
            this._SaveMemoButton.UseVisualStyleBackColor = true;
            this._SaveMemoButton.Click += new System.EventHandler(this._SaveMemoButton_Click);
            // 
            // _ButtonPanel
            // 
            this._ButtonPanel.AutoSize = true;
            this._ButtonPanel.Controls.Add(this._PrintButton);
            this._ButtonPanel.Controls.Add(this._SaveMemoButton);
            this._ButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ButtonPanel.Name = "_ButtonPanel";
            // 
            // _MemoTextBox
            // 
            this._MemoTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MemoTextBox.Multiline = true;
            this._MemoTextBox.Name = "_MemoTextBox";
            this._MemoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._MemoTextBox.TabIndex = 2;
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._ButtonPanel, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._PropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._MemoTextBox, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._TableLayoutPanel.TabIndex = 2;
            // 
            // BridgeDataForm
            // 
            this.AutoHidePortion = 0.33;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 444);
            this.Controls.Add(this._TableLayoutPanel);
            this.Name = "BridgeDataForm";
            this.Text = "Bridge";
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).EndInit();
            this._ButtonPanel.ResumeLayout(false);
            this._ButtonPanel.PerformLayout();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion auto-generated code
    }
}
