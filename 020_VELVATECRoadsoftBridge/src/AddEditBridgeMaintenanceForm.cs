/*
 * A modal dialog for adding or editing one BridgeMaintenance record through a property grid. The
 * constructor sets the title and a default Cancel result, and the grid's rows are built on Load,
 * each bound by name to a property of the passed-in record. The in-place buttons on the grid open
 * the RALLANEX class/treatment picker and write the chosen pair back onto the same record. Save
 * runs ValidateData, which gathers every problem into one message and checks the project ID's
 * uniqueness against the database. Only a passing record is saved, and only then does the dialog
 * close with OK.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using DALRINOR.WinForms.Controls.GridView;
using VELVATEC.Roadsoft.Bridge.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Bridge
{
    public partial class AddEditBridgeMaintenanceForm : RSLDCBaseForm
    {

        #region Constructor

        /// <summary>
        /// Takes the record to edit and the view manager whose framework flag decides which rows
        /// appear and which RALLANEX checks run. The grid is filled in the Load handler rather than
        /// here, so an exception while building rows is shown in a message instead of escaping the
        /// constructor.
        /// </summary>
        public AddEditBridgeMaintenanceForm(BridgeMaintenance bridgeMaintenance, ViewManager viewManager)
        {
            //Setup UI
            InitializeComponent();
            _SaveButton.Image = Shared.Properties.Resources.accept;

            //Setup Data
            _ViewManager = viewManager;
            _Maintenance = bridgeMaintenance;
            // A record that still carries DEFAULT_NEW_ID has not been stored yet, so the title
            // reads Add. Any other ID means an existing row is being edited.
            if (_Maintenance.ID == BridgeMaintenance.DEFAULT_NEW_ID)
            {
                Text = "Add Bridge Maintenance";
            }
            else
            {
                Text = "Edit Bridge Maintenance";
            }

            _PropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            // Because the default is Cancel, closing the window in any way other than a successful
            // save reports Cancel to the caller. Only _SaveButton_Click sets OK.
            DialogResult = DialogResult.Cancel;
            Load += (o, e) =>
            {
                try
                {
                    PopulateDataGrid();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };
            // Relabels the grid's in-place buttons, such as those on the RALLANEX class and treatment
            // rows, as "Select".
            _PropertyGrid.InPlaceCtrlVisible += (o, e) =>
            {
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    ((PropInPlaceButton)e.InPlaceCtrl).ButtonText = "Select";
                }
            };
            // The handler ignores which row raised the click, so every in-place button opens the
            // same class/treatment picker.
            _PropertyGrid.PropertyButtonClicked += _PropertyGrid_PropertyButtonClicked;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Seeds the picker with the record's current class and treatment. On OK, both values are
        /// replaced together. Cancelling the picker leaves the record unchanged.
        /// </summary>
        private void _PropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                using (var frm = new SelectBridgeRALLANEXClassTreatmentForm(_Maintenance.RALLANEXProjClass, _Maintenance.RALLANEXTreatType))
                {
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        _Maintenance.RALLANEXProjClass = frm.SelectedClassValue;
                        _Maintenance.RALLANEXTreatType = frm.SelectedTreatmentValue;

                        // Moves the grid's selection to its first displayed row once the record
                        // holds the new values.
                        _PropertyGrid.SelectAndFocusProperty(_PropertyGrid.FirstDisplayedProperty, false);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// When validation fails, its message box has already been shown, so the handler returns
        /// and the dialog stays open for correction. If Save throws, the exception is displayed,
        /// the dialog stays open and DialogResult stays Cancel.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateData())
                    return;

                _Maintenance.Save();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a single Maintenance category. Each row takes its label and help text from the
        /// display and description attributes of the bound property on _Maintenance.
        /// </summary>
        private void PopulateDataGrid()
        {
            var category_maintenance = _PropertyGrid.AppendRootCategory(0, "Maintenance");
            var i = 0;
            var prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.MaintenanceDateString);
            var propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop));
            // The date row gets a date-only validator, so a time part is not accepted.
            propEnumerator.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.ProjectID);
            _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop));

            // Job Net ID is listed only under the Renteno framework.
            if (_ViewManager.CurrentFrameworkIsRenteno)
            {
                prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.JobNetID);
                _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop));
            }

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.RALLANEXProjClass);
            // The class row shows its value through the RALLANEX class lookup and gets the button
            // feel. That button is what raises PropertyButtonClicked.
            _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop),
                    new PropertyValueDisplayedAsAttribute(false, Lookups.RALLANEXProjClassLookup.ToArray())).Property.Feel = _PropertyGrid.GetRegisteredFeel("button");

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.RALLANEXTreatType);
            // The treatment row shows its value through the treatment lookup and also ends up with
            // the button feel.
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop),
                    new PropertyValueDisplayedAsAttribute(false, Lookups.RALLANEXTreatTypeLookup.ToArray()));
            propEnumerator.Property.Feel = _PropertyGrid.GetRegisteredFeel("datetime");
            propEnumerator.Property.Feel = _PropertyGrid.GetRegisteredFeel("button");

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.EstimatedCostString);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop));
            // Estimated cost accepts 0 through 99999999. For example, 125000 passes and a negative
            // amount is rejected.
            propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 99999999);

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.CostString);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop));
            propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 99999999);

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.LifeExpectancyString);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop));
            // The grid allows 0 through 999, but ValidateData separately rejects a LifeExpectancy
            // of 0 at save time.
            propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 999);

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.MultiYear);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop)); ;
            // The flag rows show Yes and No as their displayed choices.
            propEnumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.InternalUse);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop)); ;
            propEnumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.IsReactionaryProj);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop)); ;
            propEnumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.IsWarrantyProj);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop)); ;
            propEnumerator.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            prop = Utilities.GetPropertyName<BridgeMaintenance>(b => b.Comment);
            propEnumerator = _PropertyGrid.AppendProperty(category_maintenance, i, Utilities.GetDisplayAttribute(_Maintenance, prop), _Maintenance, prop, Utilities.GetDescriptionAttribute(_Maintenance, prop));
            // Comment gets a multiline editor four rows tall, and its validator caps it at 4000
            // characters.
            propEnumerator.Property.Look = new PropertyMultilineEditLook();
            propEnumerator.Property.HeightMultiplier = 4;
            propEnumerator.Property.Value.Validator = new PropertyValidatorStringLength(4000);
        }

        /// <summary>
        /// Collects every failure before showing anything, so the user sees all problems in one
        /// message box. Returns true only when no line was added.
        /// </summary>
        private bool ValidateData()
        {
            var sbError = new StringBuilder();

            //Validate proj ID
            if (_Maintenance.ProjectID.ToSafeString().Trim().IsNullOrEmpty())
            {
                sbError.AppendLine("  - Project ID is required");
            }
            // The database uniqueness check is skipped for a null or empty ID, so a blank ID
            // produces only the required message.
            if (!_Maintenance.ProjectID.IsNullOrEmpty())
            {
                if (!ValidateData_ProjectID())
                {
                    sbError.AppendLine("  - Project ID already in use. It must be unique within your jurisdiction");
                }
            }

            //Validate RALLANEX if in MI
            if (_ViewManager.CurrentFrameworkIsRenteno)
            {
                // An ID of 0 means no class has been picked. The treatment check below runs only
                // once a class is set, so at most one RALLANEX message is added.
                if (_Maintenance.RALLANEXProjClass.ID == 0)
                {
                    sbError.AppendLine("  - RALLANEX Class/Treatment is required");
                }
                if ((_Maintenance.RALLANEXProjClass.ID > 0) && (_Maintenance.RALLANEXTreatType.ID == 0))
                {
                    sbError.AppendLine("  - RALLANEX Treatment is required");
                }
            }

            //Validate Life Expectancy
            if (_Maintenance.LifeExpectancy == 0)
            {
                sbError.AppendLine("  - Life Expectancy must be > 0");
            }

            //Show an error
            if (sbError.Length > 0)
            {
                // The repeated {0} puts a blank line between the heading and the indented list of
                // errors.
                MessageBox.Show(this, string.Format("Maintenance data invalid: {0}{0}{1}", Environment.NewLine, sbError), "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return sbError.Length == 0;
        }

        /// <summary>
        /// Counts other Bridge_Maintenance rows that share the trimmed project ID. Excluding this
        /// record's own ID means re-saving an unchanged record does not clash with itself. A count
        /// of 0 returns true, meaning the ID is free.
        /// </summary>
        private bool ValidateData_ProjectID()
        {
            const string query = "SELECT COUNT(*) FROM dbo.Bridge_Maintenance WHERE ID!=@ID AND ProjectID=@ProjectID";

            // Parameters are passed as name/value pairs after the query, with the same trimmed ID
            // that the required check examined.
            return (DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, query, 
                            "@ID", _Maintenance.ID, 
                            "@ProjectID", _Maintenance.ProjectID.ToSafeString().Trim()).ToValueOrDefault<int>() == 0);
        }

        #endregion

        #region Windows Form Designer Implementation
        #region Member Variables

        private TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;
        /// <summary>
        /// The record being edited. Grid rows and the picker handler read it and write to it
        /// directly.
        /// </summary>
        private BridgeMaintenance _Maintenance;
        /// <summary>
        /// Supplies CurrentFrameworkIsRenteno, which controls both the Job Net ID row and the
        /// RALLANEX checks in ValidateData.
        /// </summary>
        private ViewManager _ViewManager;
        private Button _SaveButton;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Methods

        /// <summary>
        /// Disposes the designer's component container only when called from code; the base call
        /// then disposes the form's own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a single-column table: the grid fills a stretching top row, and the Save
        /// button sits in an auto-sized bottom row anchored to the top right.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SaveButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._PropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SaveButton, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(513, 501);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _PropertyGrid
            // 
            this._PropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid.Location = new System.Drawing.Point(3, 2);
            this._PropertyGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._PropertyGrid.Name = "_PropertyGrid";
            this._PropertyGrid.Size = new System.Drawing.Size(507, 466);
            this._PropertyGrid.TabIndex = 2;
            this._PropertyGrid.Text = "propertyGrid1";
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Location = new System.Drawing.Point(446, 472);
            this._SaveButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this._SaveButton.Size = new System.Drawing.Size(64, 27);
            this._SaveButton.TabIndex = 3;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // AddEditBridgeMaintenanceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 501);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = VELVATEC.Roadsoft.Bridge.Properties.Resources.maintenance;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditBridgeMaintenanceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddEditBridgeMaintenanceForm";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }

}
