/*
 * Runs a modal dialog that creates or edits a routine-maintenance activity kind, with its Name and
 * Description shown in a property grid bound directly to the KindInformation object. Because the
 * grid writes into that object, the name and description are copied when the form is built and
 * written back on Cancel when editing. Each grid change is checked while still pending, and Save
 * stays enabled only while both fields are non-blank and the name is not in the disallowed list.
 * The constructor is private, so the two static methods are the only way to open the dialog.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using static VELVATEC.Roadsoft.Road.OM.RoutineMaintenance;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road.Forms
{
    public class RoutineMaintenanceKindEditForm : RSLDCBaseForm
    {
        /// <summary>
        /// Names the new or edited kind may not take.
        /// </summary>
        IEnumerable<string> Disallowed;
        bool isNew;
        KindInformation Current;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel;
        private Button _CancelButton;
        private Button _SaveButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;

        /// <summary>
        /// Returns the filled-in new kind for any dialog result other than Cancel, or null when
        /// cancelled.
        /// </summary>
        public static KindInformation AddNewActivityType(
            IEnumerable<string> DisallowedNames)
        {
            KindInformation NewKind = null;
            using (var actualForm = new RoutineMaintenanceKindEditForm(DisallowedNames, new KindInformation(), true))
            {
                var result = actualForm.ShowDialog(ActiveForm);
                if (result != DialogResult.Cancel)
                {
                    NewKind = actualForm.NewKind;
                }
            }

            return NewKind;
        }

        /// <summary>
        /// Returns true for any result other than Cancel. On Cancel, including closing the window
        /// without the Cancel button, the snapshot of name and description is written back into
        /// KindToEdit so grid edits are undone, and false is returned.
        /// </summary>
        public static bool EditActivityType(
            IEnumerable<string> DisallowedNames,
            KindInformation KindToEdit)
        {
            using (var actualForm = new RoutineMaintenanceKindEditForm(DisallowedNames, KindToEdit, false))
            {
                var result = actualForm.ShowDialog(ActiveForm);
                if (result != DialogResult.Cancel)
                {
                    return true;
                }
                KindToEdit.Name = actualForm.KindName;
                KindToEdit.Description = actualForm.KindDesc;
                return false;
            }
        }

        /// <summary>
        /// Snapshot of the kind's values taken in the constructor, before the grid can change them.
        /// </summary>
        string KindName = "";
        string KindDesc = "";

        private RoutineMaintenanceKindEditForm(IEnumerable<string> DisallowedNames, 
            KindInformation KindToEdit,
            bool IsNew)
        {
            InitializeComponent();

            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            this._SaveButton.Image = Shared.Properties.Resources.disk;

            Disallowed = DisallowedNames;
            Current = KindToEdit;
            isNew = IsNew;

            KindName = Current.Name;
            KindDesc = Current.Description;
        }

        public KindInformation NewKind
        {
            get
            {
                return Current;
            }
        }

        private void _CancelButton_Click(object sender, System.EventArgs e)
        {
            // A new kind is discarded by the caller on cancel, so only an edited kind needs its
            // values restored.
            if (!isNew)
            {
                Current.Name = KindName;
                Current.Description = KindDesc;
            }

            this.Close();
        }

        private void Populate()
        {
            this._PropertyGrid.BeginInit();

            PropertyEnumerator category = null;
            string NameTip = "";
            string DescriptionTip = "";
            if (isNew)
            {
                category = this._PropertyGrid.AppendRootCategory(-1, "New Activity Type");


                NameTip = "This is the name of the new Activity Type";
                DescriptionTip = "This is the description of the new Activity Type";

                // Save stays off until a change passes Validate; in edit mode the existing values
                // are taken as valid, so Save starts enabled.
                _SaveButton.Enabled = false;
            }
            else
            {
                category = this._PropertyGrid.AppendRootCategory(-1, "Edit Activity Type: " + Current.Name);

                NameTip = "This will be the new name of the current Activity Type";
                DescriptionTip = "This will be the new description of the current Activity Type";
            }

            // Ids 0 and 1 must match the Target enum values, because Validate finds the other
            // field with FindProperty by those numbers.
            int lastId = 0;
            this._PropertyGrid.AppendProperty(category, lastId++,
                "Name", Current, "Name",
                NameTip);
            this._PropertyGrid.AppendProperty(category, lastId++,
                "Description", Current,
                "Description", DescriptionTip);

            this._PropertyGrid.EndInit();
            this._PropertyGrid.ExpandAllProperties(true);
            this._PropertyGrid.AdjustLabelColumn();
            this._PropertyGrid.Refresh();
        }

        private void RoutineMaintenanceKindEditForm_Load(object sender, System.EventArgs e)
        {
            Populate();
        }

        /// <summary>
        /// Values are the property ids assigned in Populate.
        /// </summary>
        enum Target
        {
            Name = 0,
            Description = 1,
        }

        /// <summary>
        /// Joins the proposed value with the other field's current grid value, then rejects blank
        /// or whitespace-only text in either field, or a name listed in Disallowed. Example:
        /// editing Name to "Patching" while Description is "" returns false even if the name is
        /// allowed.
        /// </summary>
        private bool Validate(string val, Target type)
        {
            string name="";
            string desc="";
            switch (type)
            {
                case Target.Name:
                    name = val;
                    desc = _PropertyGrid.FindProperty((int)Target.Description).Property.Value.ToSafeString();
                    break;
                case Target.Description:
                    name = _PropertyGrid.FindProperty((int)Target.Name).Property.Value.ToSafeString();
                    desc = val;
                    break;

            }

            if (name.Trim().IsNullOrEmpty())
                return false;

            if (desc.Trim().IsNullOrEmpty())
                return false;

            if (Disallowed.Contains(name))
                return false;

            return true;
        }

        private void _PropertyGrid_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // Runs before the change is applied, so the new value comes from e.NewValue rather
            // than the grid, and the property id picks which field it replaces.
            _SaveButton.Enabled = Validate(e.NewValue.ToSafeString(), (Target)e.PropertyEnum.Property.Id);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutineMaintenanceKindEditForm));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.flowLayoutPanel = new FlowLayoutPanel();
            this._CancelButton = new Button();
            this._SaveButton = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._PropertyGrid, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(356, 270);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _PropertyGrid
            // 
            this._PropertyGrid.BorderStyle = BorderStyle.None;
            this._PropertyGrid.ColumnsLock = true;
            this._PropertyGrid.CommentsHeight = 75;
            this._PropertyGrid.CommentsVisibility = true;
            this._PropertyGrid.DisableMode = (VisualHint.SmartPropertyGrid.PropertyGrid.DisableModes)0;
            this._PropertyGrid.DisableModeGrayedOut = false;
            this._PropertyGrid.Dock = DockStyle.Fill;
            this._PropertyGrid.LabelColumnWidthRatio = 0.15;
            this._PropertyGrid.Location = new Point(3, 3);
            this._PropertyGrid.Name = "_PropertyGrid";
            this._PropertyGrid.NavigationKeyMode = (VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes)1;
            this._PropertyGrid.SelectedBackColor = Color.DodgerBlue;
            this._PropertyGrid.Size = new Size(350, 223);
            this._PropertyGrid.TabIndex = 1;
            this._PropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)1;
            this._PropertyGrid.Text = "PropertyGrid";
            this._PropertyGrid.ToolTipMode = (VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)3;
            this._PropertyGrid.PropertyChanging += this._PropertyGrid_PropertyChanging;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel.Controls.Add(this._CancelButton);
            this.flowLayoutPanel.Controls.Add(this._SaveButton);
            this.flowLayoutPanel.Dock = DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel.Location = new Point(3, 232);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new Size(350, 35);
            this.flowLayoutPanel.TabIndex = 0;
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Location = new Point(283, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new Size(64, 29);
            this._CancelButton.TabIndex = 0;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._SaveButton.DialogResult = DialogResult.OK;
            this._SaveButton.Location = new Point(213, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Size = new Size(64, 29);
            this._SaveButton.TabIndex = 1;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            // 
            // RoutineMaintenanceKindEditForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(356, 270);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RoutineMaintenanceKindEditForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Activity Form";
            this.Load += new System.EventHandler(this.RoutineMaintenanceKindEditForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
