using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// The support defaults pane of the support defaults window (its own file is lost; written in
    /// its plainest form, like the sign global defaults pane): the default values of new supports,
    /// read by SIGN_GetSupportDefaults, in a property grid, written by SIGN_UpdateSupportDefaults
    /// with the Save button. The row is read by the names of the save procedure's parameters.
    /// </summary>
    internal class SupportDefaultsForm : RSLDCBaseDockableForm
    {
        private SupportDefault _SupportDefault;

        private TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SupportDefaultSmartPropertyGrid;
        private FlowLayoutPanel _FlowLayoutPanel;
        private Button _SaveButton;

        public SupportDefaultsForm()
        {
            InitializeComponent();
            // Set after InitializeComponent, once the button exists.
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _SupportDefaultSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            // Read before the grid is filled, because the grid rows bind to this instance by
            // property name. Edits change it directly, and Save writes it.
            _SupportDefault = ReadSupportDefault();
            PopulateSupportGrid();
        }

        /// <summary>
        /// The support defaults of the database; with no row, blank ones.
        /// </summary>
        private static SupportDefault ReadSupportDefault()
        {
            var supportDefault = new SupportDefault();
            // The table is disposed once its values are copied into the object.
            using (DataTable table = PCL.OM.DAL.OMDAL.SupportDefault.GetSupportDefault())
            {
                // With no row, the new object keeps its own initial values.
                if (table.Rows.Count == 0)
                    return supportDefault;
                DataRow row = table.Rows[0];
                // Columns are named after the save procedure's parameters, not the properties:
                // "sDesc" fills Description and "NumLegs" fills NumberOfLegs.
                supportDefault.LatOffset = Read<double>(row, "LatOffset");
                // Null text becomes empty, so the text properties are never null.
                supportDefault.Description = Read<string>(row, "sDesc") ?? "";
                supportDefault.LocaleType = ReadLookup(row, "LocaleType", Lookups.LocaleTypeLookup);
                // Converted to the property's own width. A value out of range, such as 300 for a
                // byte, makes Convert.ChangeType throw OverflowException.
                supportDefault.SideOfStreet = Read<byte>(row, "SideOfSt");
                supportDefault.Type = ReadLookup(row, "Type", Lookups.SupportTypeLookup);
                supportDefault.Material = ReadLookup(row, "Material", Lookups.SupportMaterialLookup);
                supportDefault.BaseType = ReadLookup(row, "BaseType", Lookups.BaseTypeLookup);
                supportDefault.NumberOfLegs = Read<short>(row, "NumLegs");
                supportDefault.Length = Read<double>(row, "iLength");
                supportDefault.LengthUnit = Read<byte>(row, "LengthUnit");
                supportDefault.Size = Read<string>(row, "sSize") ?? "";
                supportDefault.Memo = Read<string>(row, "Memo") ?? "";
                supportDefault.UseDefaults = Read<bool>(row, "fUseDefaults");
                supportDefault.PayCode = Read<short>(row, "PayCode");
                supportDefault.Status = Read<byte>(row, "Status");
                supportDefault.LogJobNumber = Read<string>(row, "LogJobNum") ?? "";
            }
            return supportDefault;
        }

        private static T Read<T>(DataRow row, string column)
        {
            // A missing column or DBNull gives default(T) (0, false or null). A column renamed in
            // the procedure therefore reads silently as blank.
            if (!row.Table.Columns.Contains(column) || row.IsNull(column))
                return default(T);
            // InvariantCulture makes a text value such as "1.5" convert the same under any user
            // culture.
            return (T)Convert.ChangeType(row[column], typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The value of the list with the column's ID (one the list lacks without its description).</summary>
        private static T ReadLookup<T>(DataRow row, string column, DefaultLookup<T> lookup) where T : SignMaterialLookupValue, new()
        {
            int id = Read<int>(row, column);
            // An ID the list lacks, say 7, still gives an object with ID 7, so saving keeps the
            // stored ID. A null column gives ID 0 the same way.
            return lookup.GetByID(id) ?? new T { ID = id };
        }

        /// <summary>
        /// The rows of the support defaults, as the support multi-edit form shows them.
        /// </summary>
        private void PopulateSupportGrid()
        {
            // Cleared first so that filling again does not duplicate the rows.
            _SupportDefaultSmartPropertyGrid.Clear();

            PropertyEnumerator catEnum = _SupportDefaultSmartPropertyGrid.AppendRootCategory(0, "Support Location");
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Side Of Street", _SupportDefault, "SideOfStreet", "");
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Lateral Offset", _SupportDefault, "LatOffset", "");

            catEnum = _SupportDefaultSmartPropertyGrid.AppendRootCategory(0, "Support Information");
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Description", _SupportDefault, "Description", "");
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Support Type", _SupportDefault, "Type", "",
                new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Lookups.SupportTypeLookup.ToArray()) });
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Size", _SupportDefault, "Size", "");
            PropertyEnumerator childEnum = _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Length", _SupportDefault, "Length", "");
            // The unit is a second value of the Length row, bound to LengthUnit, so both are
            // edited in one row.
            childEnum.Property.AddValue("unit", _SupportDefault, "LengthUnit", null);
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Number of Legs", _SupportDefault, "NumberOfLegs", "");
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Material", _SupportDefault, "Material", "",
                new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Lookups.SupportMaterialLookup.ToArray()) });
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Base Type", _SupportDefault, "BaseType", "",
                new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Lookups.BaseTypeLookup.ToArray()) });
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Locale Type", _SupportDefault, "LocaleType", "",
                new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Lookups.LocaleTypeLookup.ToArray()) });
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Pay Item Code", _SupportDefault, "PayCode", "");
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Log Job Number", _SupportDefault, "LogJobNumber", "");
            _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Status", _SupportDefault, "Status", "");
            childEnum = _SupportDefaultSmartPropertyGrid.AppendProperty(catEnum, 0, "Memo", _SupportDefault, "Memo", "");
            childEnum.Property.Look = new PropertyMultilineEditLook();
            // The memo row is three lines high for its multiline editor.
            childEnum.Property.HeightMultiplier = 3;

            // Sized after all rows are added, so the label column fits the longest label.
            _SupportDefaultSmartPropertyGrid.AdjustLabelColumn();
            _SupportDefaultSmartPropertyGrid.Refresh();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the object the grid edited. On failure the error is shown and the edits
                // stay in the grid for another try.
                PCL.OM.DAL.OMDAL.SupportDefault.Save(_SupportDefault);
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        private void InitializeComponent()
        {
            _TableLayoutPanel = new TableLayoutPanel();
            _SupportDefaultSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _FlowLayoutPanel = new FlowLayoutPanel();
            _SaveButton = new Button();
            _TableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(_SupportDefaultSmartPropertyGrid)).BeginInit();
            _FlowLayoutPanel.SuspendLayout();
            SuspendLayout();

            _TableLayoutPanel.ColumnCount = 1;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.Controls.Add(_SupportDefaultSmartPropertyGrid, 0, 0);
            _TableLayoutPanel.Controls.Add(_FlowLayoutPanel, 0, 1);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 2;
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.RowStyles.Add(new RowStyle());

            _SupportDefaultSmartPropertyGrid.BorderStyle = BorderStyle.None;
            _SupportDefaultSmartPropertyGrid.Dock = DockStyle.Fill;
            _SupportDefaultSmartPropertyGrid.Name = "_SupportDefaultSmartPropertyGrid";

            _FlowLayoutPanel.AutoSize = true;
            _FlowLayoutPanel.Controls.Add(_SaveButton);
            _FlowLayoutPanel.Dock = DockStyle.Fill;
            _FlowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            _FlowLayoutPanel.Name = "_FlowLayoutPanel";
            _FlowLayoutPanel.WrapContents = false;

            _SaveButton.AutoSize = true;
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Text = "&Save";
            _SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _SaveButton.UseVisualStyleBackColor = true;
            _SaveButton.Click += _SaveButton_Click;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(292, 490);
            CloseButton = false;
            CloseButtonVisible = false;
            ControlBox = false;
            Controls.Add(_TableLayoutPanel);
            Name = "SupportDefaultsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            TabText = "Support Defaults";
            Text = "Support Defaults";
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(_SupportDefaultSmartPropertyGrid)).EndInit();
            _FlowLayoutPanel.ResumeLayout(false);
            _FlowLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
