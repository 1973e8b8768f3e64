/*
 * Runs a modal dialog that adds or edits one ScheduledMaintenance object. The date picker is
 * data-bound to the object, while the surface subtype and treatment are picked from combo boxes
 * and copied into the object only on save. Load binds the date and fills the subtype list. Shown
 * then hooks the subtype handler, builds the treatment list and preselects the object's stored
 * values. Save validates both picks, writes them back, saves the object and closes with OK, and
 * Delete confirms, deletes and also closes with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    public class ScheduledMaintenanceEditForm : RSLDCBaseForm
    {
        /// <summary>
        /// The caller's object, changed in place by the date binding, by Save and by Delete, and
        /// read by every handler.
        /// </summary>
        private ScheduledMaintenance _ScheduledMaintenance;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.ComboBox _TreatmentComboBox;
        private System.Windows.Forms.Label _LabelDate;
        private System.Windows.Forms.Label _LabelSurfaceSubtype;
        private System.Windows.Forms.Label _LabelTreatment;
        private System.Windows.Forms.DateTimePicker _ScheduledDateDTP;
        private System.Windows.Forms.ComboBox _SurfaceSubTypeComboBox;

        /// <summary>
        /// Returns true only when the dialog closes with OK, which happens after a save or a
        /// delete; Cancel or Escape returns false. The using block disposes the form once it
        /// closes.
        /// </summary>
        public static bool AddNew(ScheduledMaintenance scheduledMaintenance)
        {
            using (ScheduledMaintenanceEditForm _Form = new ScheduledMaintenanceEditForm(scheduledMaintenance))
            {
                return _Form.ShowDialog(Form.ActiveForm).Equals(DialogResult.OK);
            }
        }

        /// <summary>
        /// Behaves exactly like AddNew; the form's mode comes from the object's IsNew flag, not
        /// from which entry point was called.
        /// </summary>
        public static bool Edit(ScheduledMaintenance scheduledMaintenance)
        {
            using (ScheduledMaintenanceEditForm frm = new ScheduledMaintenanceEditForm(scheduledMaintenance))
            {
                return frm.ShowDialog(Form.ActiveForm).Equals(DialogResult.OK);
            }
        }

        /// <summary>
        /// For a new object the Delete button is hidden and the title reads Add; otherwise Delete
        /// is shown and the title reads Edit.
        /// </summary>
        private ScheduledMaintenanceEditForm(ScheduledMaintenance scheduledMaintenance)
        {
            InitializeComponent();
            _DeleteButton.Image = Properties.Resources.delete;
            _SaveButton.Image = Shared.Properties.Resources.disk;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            _ScheduledMaintenance = scheduledMaintenance;
            _DeleteButton.Visible = !_ScheduledMaintenance.IsNew;

            if (_ScheduledMaintenance.IsNew)
            {
                Text = "Add Scheduled Maintenance";
            }
            else
            {
                Text = "Edit Scheduled Maintenance";
            }
        }

        /// <summary>
        /// Answering No leaves the dialog open with nothing deleted; if Delete throws, the error is
        /// shown and the dialog stays open without a result.
        /// </summary>
        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(this, "Delete this Scheduled Maintenance item?" + Environment.NewLine + _ScheduledMaintenance.ToString(), "Delete Scheduled Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.No))
                {
                    return;
                }

                _ScheduledMaintenance.Delete();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // With OnValidation the picker's value is written to ScheduledDate when the picker
                // validates, not on every change.
                _ScheduledDateDTP.DataBindings.Add("Value", _ScheduledMaintenance, "ScheduledDate", false, DataSourceUpdateMode.OnValidation);

                // Value and display members are set before DataSource so the list renders with
                // them from the first binding.
                _SurfaceSubTypeComboBox.ValueMember = "ID";
                _SurfaceSubTypeComboBox.DisplayMember = "Description";
                _SurfaceSubTypeComboBox.DataSource = Lookups.SurfaceSubTypeLookup;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {

            // The handler is attached here rather than in Load, so binding the subtype list does
            // not trigger it; the explicit call then builds the treatment list for whatever
            // subtype is selected by default.
            this._SurfaceSubTypeComboBox.SelectedValueChanged += _SurfaceSubTypeComboBox_SelectedValueChanged;
            UpdateTreatmentComboSource();

            if (_ScheduledMaintenance.SurfaceSubType != SurfaceSubtype.UndefinedValue)
            {
                // Setting the subtype raises the handler and rebuilds the treatment list, so the
                // treatment can only be selected after this step.
                _SurfaceSubTypeComboBox.SelectedItem = _ScheduledMaintenance.SurfaceSubType;

                if (_ScheduledMaintenance.Treatment != null)
                {
                    _TreatmentComboBox.SelectedItem = _ScheduledMaintenance.Treatment;
                }
            }
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateData())
                {
                    return;
                }

                // Both casts are non-null here because ValidateData has just checked them.
                _ScheduledMaintenance.SurfaceSubType = _SurfaceSubTypeComboBox.SelectedItem as SurfaceSubtype;
                _ScheduledMaintenance.Treatment = _TreatmentComboBox.SelectedItem as Treatment;

                _ScheduledMaintenance.Save();

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SurfaceSubTypeComboBox_SelectedValueChanged(object sender,System.EventArgs e)
        {
            UpdateTreatmentComboSource();
        }

        private void UpdateTreatmentComboSource()
        {
            try
            {
                // Clearing first drops the previous subtype's treatments; with no subtype selected
                // the list stays empty and validation will refuse to save.
                this._TreatmentComboBox.DataSource = null;
                var _SurfaceSubType = this._SurfaceSubTypeComboBox.SelectedItem as SurfaceSubtype;

                if (_SurfaceSubType == null)
                {
                    return;
                }

                _TreatmentComboBox.ValueMember = "ID";
                _TreatmentComboBox.DisplayMember = "Name";

                // Keeps only unarchived treatments whose name is not "new construction" (case
                // ignored), sorted by name; ToList gives the combo box an indexable list.
                _TreatmentComboBox.DataSource =
                    _SurfaceSubType.Treatments
                    .Where(lk => !lk.Name.EqualsIgnoreCase("new construction")
                        && lk.Archived.Equals(false))
                    .OrderBy(o => o.Name)
                    .ToList();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Shows an error and returns false for a missing or undefined subtype, or for a missing or
        /// blank-named treatment; otherwise returns true.
        /// </summary>
        private bool ValidateData()
        {
            var surfaceSubType = _SurfaceSubTypeComboBox.SelectedItem as SurfaceSubtype;

            if (surfaceSubType == null || surfaceSubType == SurfaceSubtype.UndefinedValue)
            {
                MessageBox.Show(this, "You must select a Surface Sub-Type value.", "Save Scheduled Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            var treatment = _TreatmentComboBox.SelectedItem as Treatment;

            if (treatment == null || treatment.Name.Trim().Length == 0)
            {
                MessageBox.Show(this, "You must select a Treatment value.", "Save Scheduled Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button table docks at the bottom, with a divider in row 0 spanning all columns.
        /// Delete sits in column 0, and the 100% column 1 pushes Save and Cancel to the right.
        /// CancelButton lets Escape close the dialog with Cancel, and Load and Shown are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduledMaintenanceEditForm));
            this._DeleteButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TreatmentComboBox = new System.Windows.Forms.ComboBox();
            this._LabelDate = new System.Windows.Forms.Label();
            this._LabelSurfaceSubtype = new System.Windows.Forms.Label();
            this._LabelTreatment = new System.Windows.Forms.Label();
            this._ScheduledDateDTP = new System.Windows.Forms.DateTimePicker();
            this._SurfaceSubTypeComboBox = new System.Windows.Forms.ComboBox();
            this._TableLayoutPanelButtons.SuspendLayout();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DeleteButton
            // 
            this._DeleteButton.AutoSize = true;
            this._DeleteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DeleteButton.Location = new System.Drawing.Point(3, 13);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Padding = new System.Windows.Forms.Padding(3);
            this._DeleteButton.Size = new System.Drawing.Size(70, 29);
            this._DeleteButton.TabIndex = 2;
            this._DeleteButton.Text = "Delete";
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.Location = new System.Drawing.Point(199, 13);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(3);
            this._SaveButton.Size = new System.Drawing.Size(64, 29);
            this._SaveButton.TabIndex = 1;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(269, 13);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelButton.Size = new System.Drawing.Size(72, 29);
            this._CancelButton.TabIndex = 0;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _TableLayoutPanelButtons
            // 
            this._TableLayoutPanelButtons.AutoSize = true;
            this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelButtons.ColumnCount = 4;
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 3, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._SaveButton, 2, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._DeleteButton, 0, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._DividerPanel, 0, 0);
            this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._TableLayoutPanelButtons.Location = new System.Drawing.Point(0, 216);
            this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            this._TableLayoutPanelButtons.RowCount = 2;
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelButtons.Size = new System.Drawing.Size(344, 45);
            this._TableLayoutPanelButtons.TabIndex = 0;
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanelButtons.SetColumnSpan(this._DividerPanel, 4);
            this._DividerPanel.Location = new System.Drawing.Point(3, 3);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(338, 4);
            this._DividerPanel.TabIndex = 3;
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._TreatmentComboBox, 1, 2);
            this._TableLayoutPanel.Controls.Add(this._LabelDate, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._LabelSurfaceSubtype, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._LabelTreatment, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._ScheduledDateDTP, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._SurfaceSubTypeComboBox, 1, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(344, 216);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // _TreatmentComboBox
            // 
            this._TreatmentComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._TreatmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._TreatmentComboBox.FormattingEnabled = true;
            this._TreatmentComboBox.Location = new System.Drawing.Point(105, 56);
            this._TreatmentComboBox.Name = "_TreatmentComboBox";
            this._TreatmentComboBox.Size = new System.Drawing.Size(236, 21);
            this._TreatmentComboBox.TabIndex = 5;
            // 
            // _LabelDate
            // 
            this._LabelDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelDate.AutoSize = true;
            this._LabelDate.Location = new System.Drawing.Point(66, 6);
            this._LabelDate.Name = "_LabelDate";
            this._LabelDate.Size = new System.Drawing.Size(33, 13);
            this._LabelDate.TabIndex = 0;
            this._LabelDate.Text = "Date:";
            // 
            // _LabelSurfaceSubtype
            // 
            this._LabelSurfaceSubtype.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelSurfaceSubtype.AutoSize = true;
            this._LabelSurfaceSubtype.Location = new System.Drawing.Point(3, 33);
            this._LabelSurfaceSubtype.Name = "_LabelSurfaceSubtype";
            this._LabelSurfaceSubtype.Size = new System.Drawing.Size(96, 13);
            this._LabelSurfaceSubtype.TabIndex = 1;
            this._LabelSurfaceSubtype.Text = "Surface Sub-Type:";
            // 
            // _LabelTreatment
            // 
            this._LabelTreatment.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelTreatment.AutoSize = true;
            this._LabelTreatment.Location = new System.Drawing.Point(41, 60);
            this._LabelTreatment.Name = "_LabelTreatment";
            this._LabelTreatment.Size = new System.Drawing.Size(58, 13);
            this._LabelTreatment.TabIndex = 2;
            this._LabelTreatment.Text = "Treatment:";
            // 
            // _ScheduledDateDTP
            // 
            this._ScheduledDateDTP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ScheduledDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._ScheduledDateDTP.Location = new System.Drawing.Point(105, 3);
            this._ScheduledDateDTP.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this._ScheduledDateDTP.Name = "_ScheduledDateDTP";
            this._ScheduledDateDTP.Size = new System.Drawing.Size(236, 20);
            this._ScheduledDateDTP.TabIndex = 3;
            // 
            // _SurfaceSubTypeComboBox
            // 
            this._SurfaceSubTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SurfaceSubTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SurfaceSubTypeComboBox.FormattingEnabled = true;
            this._SurfaceSubTypeComboBox.Location = new System.Drawing.Point(105, 29);
            this._SurfaceSubTypeComboBox.Name = "_SurfaceSubTypeComboBox";
            this._SurfaceSubTypeComboBox.Size = new System.Drawing.Size(236, 21);
            this._SurfaceSubTypeComboBox.TabIndex = 4;
            // 
            // ScheduledMaintenanceEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(344, 261);
            this.Controls.Add(this._TableLayoutPanel);
            this.Controls.Add(this._TableLayoutPanelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduledMaintenanceEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Edit Scheduled Maintenance";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanelButtons.ResumeLayout(false);
            this._TableLayoutPanelButtons.PerformLayout();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
