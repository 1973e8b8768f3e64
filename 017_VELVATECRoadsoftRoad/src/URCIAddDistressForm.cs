/*
 * Collects a distress type, severity and quantity for one URCI sample through a property grid,
 * then validates them. It derives density and deduct value from the sample's area and inserts one
 * row through the URCI_SampleDataInsert stored procedure. The constructor builds the grid entries,
 * keyed by the Fields ids. The Save handler reads the entries back by the same ids. It closes the
 * dialog with DialogResult.OK only after the insert has run. Any exception from saving is shown by
 * CommonUtils.DisplayException, and the form stays open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The form of adding new distress to an existing URCI sample.
    /// </summary>
    public class URCIAddDistressForm : RSLDCBaseForm
    {
        /// <summary>
        /// Set once by the constructor. Its Area feeds both density and deduct value, and its ID
        /// keys the inserted row.
        /// </summary>
        private URCISample _Sample;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _RooTableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SaveButton;

        #region Constructors

        /// <summary>
        /// These ids are used both to create grid entries and to find them again in
        /// SaveNewDistress, so each value must stay unique. Information is the category id; the
        /// other three are editable properties.
        /// </summary>
        private enum Fields
        {
            Information = -1,
            DistressType = -2,
            Severity = -3,
            Quantity = -4
        }

        /// <summary>
        /// InitializeComponent must run first, because it creates _SmartPropertyGrid, which
        /// PopulateRatingDataNew then fills.
        /// </summary>
        public URCIAddDistressForm(URCISample sample)
        {
            InitializeComponent();
            _CancelButton.Image = Resources.cancel;
            _SaveButton.Image = Resources.accept;

            _Sample = sample;

            PopulateRatingDataNew();

        }

        #endregion

        #region Control Events

        private void _CancelButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                SaveNewDistress();
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                System.Int32 _fieldID = e.PropertyEnum.Property.Id;
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        #endregion

        #region Form Methods

        /// <summary>
        /// Every property starts at Undefined or 0m, so a field the user never touches fails the
        /// checks in SaveNewDistress. Setting Text here replaces the designer's "ActivityForm"
        /// title, because this runs after InitializeComponent.
        /// </summary>
        private void PopulateRatingDataNew()
        {
            Text = "Add Distress";
            var _distressEnum = _SmartPropertyGrid.AppendRootCategory((int) Fields.Information, "Distress Information");
            _SmartPropertyGrid.AppendManagedProperty(_distressEnum, (int) Fields.DistressType, "Distress Type", typeof(URCI_DistressType), URCI_DistressType.Undefined, string.Empty);
            _SmartPropertyGrid.AppendManagedProperty(_distressEnum, (int) Fields.Severity, "Severity", typeof(URCI_Severity), URCI_Severity.Undefined, string.Empty);
            _SmartPropertyGrid.AppendManagedProperty(_distressEnum, (int)Fields.Quantity, "Quantity", typeof(decimal), 0m, string.Empty);

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void SaveNewDistress()
        {
            // The casts assume each grid value still has the type it was appended with (enum,
            // enum, decimal).
            var distressType = (URCI_DistressType)_SmartPropertyGrid.FindProperty((int) Fields.DistressType).Property.Value.GetValue();
            if (distressType == URCI_DistressType.Undefined)
            {
                MessageBox.Show(this, "Please choose a Distress Type.", "Choose Distress Type", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var severity = (URCI_Severity)_SmartPropertyGrid.FindProperty((int) Fields.Severity).Property.Value.GetValue();
            if (severity == URCI_Severity.Undefined)
            {
                MessageBox.Show(this, "Please choose a Severity.", "Choose Severity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var quantity = (decimal)_SmartPropertyGrid.FindProperty((int) Fields.Quantity).Property.Value.GetValue();
            // For MeanProfileDepth any entered quantity is replaced by 1. An entry of 0 therefore
            // still passes the check below.
            if (distressType == URCI_DistressType.MeanProfileDepth)
            {
                quantity = 1;
            }
            // Zero or negative quantities stop the save. The form stays open and DialogResult is
            // not set.
            if (quantity <= 0)
            {
                MessageBox.Show(this, "Please enter in a Quantity.", "Enter Quantity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // calculate density
            var density = URCIUtils.GetDensity(_Sample.Area, (double)quantity);
            // GetDensity returns a double that is converted here. For MeanProfileDepth the stored
            // density is forced to 0, while the deduct value below still uses the quantity of 1.
            decimal decimalDensity = new decimal(density);
            if (distressType == URCI_DistressType.MeanProfileDepth)
            {
                decimalDensity = 0;
            }

            // get deduct value
            short deductValue = URCIUtils.GetDeductValue(distressType, severity, _Sample.Area, (double)quantity);

            // The cast requires the global connection info to be SqlServerConnectionInfo;
            // otherwise an InvalidCastException reaches the Save handler. The using block disposes
            // the connection even if ExecuteNonQuery throws.
            using (var newSampleRatingDataConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                newSampleRatingDataConnection.Open();
                using (var newUrciSampleRatingDataCommand = newSampleRatingDataConnection.CreateCommand())
                {
                    newUrciSampleRatingDataCommand.CommandType = (CommandType.StoredProcedure);
                    newUrciSampleRatingDataCommand.CommandText = "URCI_SampleDataInsert";

                    newUrciSampleRatingDataCommand.Parameters.Add("@SampleID", (object)System.Data.DbType.Int32).Value = _Sample.ID;
                    newUrciSampleRatingDataCommand.Parameters.Add("@DistressType", (object)System.Data.DbType.Int16).Value = distressType;
                    // Severity is sent as its enum name text, while the distress type is sent as
                    // the enum itself.
                    newUrciSampleRatingDataCommand.Parameters.Add("@Severity", (object)System.Data.DbType.String).Value = severity.ToString();
                    newUrciSampleRatingDataCommand.Parameters.Add("@Quantity", System.Data.SqlDbType.Decimal).Value = quantity;
                    newUrciSampleRatingDataCommand.Parameters.Add("@Density", System.Data.SqlDbType.Decimal).Value = decimalDensity;
                    newUrciSampleRatingDataCommand.Parameters.Add("@DeductValue", (object)System.Data.DbType.Int16).Value = deductValue;

                    newUrciSampleRatingDataCommand.ExecuteNonQuery();
                }
                newSampleRatingDataConnection.Close();
            }

            // This is reached only after ExecuteNonQuery returns without throwing. A caller can
            // test for OK to know a row was inserted.
            DialogResult = DialogResult.OK;
            Close();
        }


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton maps Enter to Save, and CancelButton plus the button's DialogResult.Cancel
        /// map Esc and Cancel to closing without saving.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(URCIAddDistressForm));
            _RooTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _CancelButton = new System.Windows.Forms.Button();
            _SaveButton = new System.Windows.Forms.Button();
            _RooTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)_SmartPropertyGrid).BeginInit();
            SuspendLayout();
            // 
            // _RooTableLayoutPanel
            // 
            _RooTableLayoutPanel.ColumnCount = 2;
            _RooTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _RooTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _RooTableLayoutPanel.Controls.Add(_SmartPropertyGrid, 0, 0);
            _RooTableLayoutPanel.Controls.Add(_CancelButton, 0, 1);
            _RooTableLayoutPanel.Controls.Add(_SaveButton, 1, 1);
            _RooTableLayoutPanel.Dock = DockStyle.Fill;
            _RooTableLayoutPanel.Location = new Point(0, 0);
            _RooTableLayoutPanel.Name = "_RooTableLayoutPanel";
            _RooTableLayoutPanel.RowCount = 2;
            _RooTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _RooTableLayoutPanel.RowStyles.Add(new RowStyle());
            _RooTableLayoutPanel.Size = new Size(319, 328);
            _RooTableLayoutPanel.TabIndex = 9;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _RooTableLayoutPanel.SetColumnSpan(_SmartPropertyGrid, 2);
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = Color.LightSteelBlue;
            _SmartPropertyGrid.Location = new Point(3, 3);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            _SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new Size(313, 289);
            _SmartPropertyGrid.TabIndex = 4;
            _SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.LeftToRightWithSubProperties;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            _SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(_SmartPropertyGrid_PropertyChanged);
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = AnchorStyles.Right;
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(160, 298);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(75, 27);
            _CancelButton.TabIndex = 7;
            _CancelButton.Text = "Cancel";
            _CancelButton.TextAlign = ContentAlignment.MiddleRight;
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            _CancelButton.Click += new EventHandler(_CancelButton_Click);
            // 
            // _SaveButton
            // 
            _SaveButton.Anchor = AnchorStyles.Left;
            _SaveButton.Location = new Point(241, 298);
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Size = new Size(75, 27);
            _SaveButton.TabIndex = 8;
            _SaveButton.Text = "Save";
            _SaveButton.TextAlign = ContentAlignment.MiddleRight;
            _SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _SaveButton.UseVisualStyleBackColor = true;
            _SaveButton.Click += new EventHandler(_SaveButton_Click);
            // 
            // URCIAddDistressForm
            // 
            AcceptButton = _SaveButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = _CancelButton;
            ClientSize = new Size(319, 328);
            Controls.Add(_RooTableLayoutPanel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "URCIAddDistressForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "ActivityForm";
            _RooTableLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)_SmartPropertyGrid).EndInit();
            ResumeLayout(false);
        }

        #endregion

    }
}
