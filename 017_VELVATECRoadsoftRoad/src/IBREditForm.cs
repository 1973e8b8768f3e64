/*
 * Runs a fixed-size dialog for adding, editing or deleting one inventory based rating on the
 * current road segment. The constructor keeps the rating and the data manager, sets the title and
 * shows Delete only for records that are not new. On load, each rating combo box gets its own
 * enumeration list, and all inputs are data-bound straight to the rating object. Save runs
 * ValidateData, then saves and closes with OK. Delete asks for confirmation, deletes and closes
 * with OK.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DALRINOR.Common.PCL.BindingLists;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
	public class IBREditForm : RSLDCBaseForm
	{
		/// <summary>
		/// The rating being edited; the bindings write user changes into this object directly, and
		/// the form keeps no separate copy.
		/// </summary>
		private IBR _IBR;
		/// <summary>
		/// Read only by ValidateData, which scans the current segment's rating list for a clashing
		/// date.
		/// </summary>
		private RoadDataManager _RDM;

		public IBREditForm(IBR ibr, RoadDataManager roadDataManager)
		{
			InitializeComponent();

			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			_SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
			_DeleteButton.Image = Resources.delete;
			_IBR = ibr;
			_RDM = roadDataManager;

			// Set the title.
			_DeleteButton.Visible = !_IBR.IsNew;
			// New records get the Add title; others keep the Edit title, which is also the
			// designer default.
			if (_IBR.IsNew)
				Text = "Add Inventory Based Rating";
			else
			{
				Text = "Edit Inventory Based Rating";
			}
		}

		private void _DeleteButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The item's ToString text follows the question so the user sees which rating will
				// go; answering No leaves the form open and unchanged.
				if (MessageBox.Show(this, "Delete this Inventory Based Rating item?" + Environment.NewLine + _IBR.ToString(), "Delete IBR item?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

				_IBR.Delete();
				// OK tells the caller the data changed, the same result Save returns.
				DialogResult = DialogResult.OK;
				Close();
			}

			catch (Exception except)
			{
				// Any failure in Delete is reported here and the dialog stays open, so
				// DialogResult is not set.
				CommonUtils.DisplayException(except, this);
			}
		}

		private void Form_Load(object sender, EventArgs e)
		{
			// Initialize the Width rating combo box, setting the type and action.
			var dataSource = BindingListHelper.GenerateEnumerationDescriptionBindingList<IBRRatings>();
			// Key supplies the visible description and Value the IBRRatings member, so
			// SelectedValue can bind to the enum-typed properties below.
			_WidthRatingComboBox.DisplayMember = "Key";
			_WidthRatingComboBox.ValueMember = "Value";
			_WidthRatingComboBox.DataSource = dataSource;

            //Initialize the Drainage rating combo box, setting the type and action. 
            // DataSource is the same as Width rating combo box.
            dataSource = BindingListHelper.GenerateEnumerationDescriptionBindingList<IBRRatings>();
            // A fresh list per combo box matters: combo boxes sharing one list in the same binding
            // context would move their selection together.
            _DrainageRatingComboBox.DisplayMember = "Key";
            _DrainageRatingComboBox.ValueMember = "Value";
            _DrainageRatingComboBox.DataSource = dataSource;

            //Initialize the Structure rating combo box, setting the type and action.
            // DataSource is the same as Width rating combo box.
            dataSource = BindingListHelper.GenerateEnumerationDescriptionBindingList<IBRRatings>();
	        _StructureRatingComboBox.DisplayMember = "Key";
	        _StructureRatingComboBox.ValueMember = "Value";
	        _StructureRatingComboBox.DataSource = dataSource;

            // Initialize the controls databinding.
            _TextBoxEditedBy.DataBindings.Add("Text", _IBR, "EditedBy", false, DataSourceUpdateMode.OnPropertyChanged);
			// Set after the binding exists, so every opening of the form stamps the current user
			// as editor, even if nothing else changes.
			_IBR.EditedBy = CoreUtils.GlobalUserInfo.UserName;

			_TextBoxMemo.DataBindings.Add("Text", _IBR, "Memo", false, DataSourceUpdateMode.OnPropertyChanged);
			// The date is pushed to the object only when the picker validates, unlike the other
			// fields, which update on each change.
			_RatingDateDTP.DataBindings.Add("Value", _IBR, "Date", false, DataSourceUpdateMode.OnValidation);
			// These bindings must come after the DataSource assignments above, so SelectedValue
			// resolves against the lists' Value members.
			_WidthRatingComboBox.DataBindings.Add("SelectedValue", _IBR, "WidthRating", false, DataSourceUpdateMode.OnPropertyChanged);
            _DrainageRatingComboBox.DataBindings.Add("SelectedValue", _IBR, "DrainageRating", false, DataSourceUpdateMode.OnPropertyChanged);
            _StructureRatingComboBox.DataBindings.Add("SelectedValue", _IBR, "StructureRating", false, DataSourceUpdateMode.OnPropertyChanged);
        }

		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Validate before saving the Item.
				if (!ValidateData())
					return;

				// Reached only when ValidateData returned true, so a rejected record is never
				// saved.
				_IBR.Save();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception except)
			{
				CommonUtils.DisplayException(except, this);
			}
		}

		/// <summary>
		/// Ensures the item data validates.  This function should warn the user as to
		/// any problems, and return false if there's a problem making the data unsavable.
		/// </summary>
		private bool ValidateData()
		{
			// If any of the three ratings is still Undefined, for example Width chosen but
			// Drainage left unset, the save stops with a warning.
			if (_IBR.WidthRating == IBRRatings.Undefined || _IBR.DrainageRating == IBRRatings.Undefined || _IBR.StructureRating == IBRRatings.Undefined) 
			{
				MessageBox.Show(this, "You must choose a rating for Width, Drainage, and Structure.", "Save Rating", MessageBoxButtons.OK, MessageBoxIcon.Warning);		
				return false;
			}
			// The first clash found ends the check with false; an empty list passes straight
			// through.
			foreach (IBR ibr in _RDM.CurrentSegment.IBRList)
			{
				// Matching on ID skips the item being edited, so re-saving an existing rating with
				// its own date passes. Only the calendar day is compared, so two values on the
				// same day with different times are treated as duplicates.
				if (ibr.Date.Date.CompareTo(_IBR.Date.Date) == 0 && ibr.ID != _IBR.ID)
				{
					MessageBox.Show(this, "You must select a unique date for a new rating.", "Save Rating", MessageBoxButtons.OK, MessageBoxIcon.Warning);		
					return false;
				}
			}

			return true;					
		}

		/// <summary>
		/// Disposes the designer container when one exists, then lets the base form release its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(IBREditForm));
			_TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			_DrainageRatingComboBox = new System.Windows.Forms.ComboBox();
			_LabelDate = new System.Windows.Forms.Label();
			_LabelWidth = new System.Windows.Forms.Label();
			_LabelDrainage = new System.Windows.Forms.Label();
			_RatingDateDTP = new System.Windows.Forms.DateTimePicker();
			_WidthRatingComboBox = new System.Windows.Forms.ComboBox();
			_LabelStructure = new System.Windows.Forms.Label();
			_StructureRatingComboBox = new System.Windows.Forms.ComboBox();
			_LabelEditedBy = new System.Windows.Forms.Label();
			_LabelMemo = new System.Windows.Forms.Label();
			_TextBoxEditedBy = new System.Windows.Forms.TextBox();
			_TextBoxMemo = new System.Windows.Forms.TextBox();
			_TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			_CancelButton = new System.Windows.Forms.Button();
			_SaveButton = new System.Windows.Forms.Button();
			_DeleteButton = new System.Windows.Forms.Button();
			_DividerPanel = new System.Windows.Forms.Panel();
			_TableLayoutPanel.SuspendLayout();
			_TableLayoutPanelButtons.SuspendLayout();
			SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			_TableLayoutPanel.AutoSize = true;
			_TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_TableLayoutPanel.ColumnCount = 2;
			_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_TableLayoutPanel.Controls.Add(_DrainageRatingComboBox, 1, 2);
			_TableLayoutPanel.Controls.Add(_LabelDate, 0, 0);
			_TableLayoutPanel.Controls.Add(_LabelWidth, 0, 1);
			_TableLayoutPanel.Controls.Add(_LabelDrainage, 0, 2);
			_TableLayoutPanel.Controls.Add(_RatingDateDTP, 1, 0);
			_TableLayoutPanel.Controls.Add(_WidthRatingComboBox, 1, 1);
			_TableLayoutPanel.Controls.Add(_LabelStructure, 0, 3);
			_TableLayoutPanel.Controls.Add(_StructureRatingComboBox, 1, 3);
			_TableLayoutPanel.Controls.Add(_LabelEditedBy, 0, 4);
			_TableLayoutPanel.Controls.Add(_LabelMemo, 0, 5);
			_TableLayoutPanel.Controls.Add(_TextBoxEditedBy, 1, 4);
			_TableLayoutPanel.Controls.Add(_TextBoxMemo, 1, 5);
			_TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			_TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			_TableLayoutPanel.Name = "_TableLayoutPanel";
			_TableLayoutPanel.RowCount = 7;
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			_TableLayoutPanel.Size = new System.Drawing.Size(252, 237);
			_TableLayoutPanel.TabIndex = 0;
			// 
			// _DrainageRatingComboBox
			// 
			_DrainageRatingComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			_DrainageRatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_DrainageRatingComboBox.FormattingEnabled = true;
			_DrainageRatingComboBox.Location = new System.Drawing.Point(64, 56);
			_DrainageRatingComboBox.Name = "_DrainageRatingComboBox";
			_DrainageRatingComboBox.Size = new System.Drawing.Size(185, 21);
			_DrainageRatingComboBox.TabIndex = 5;
			// 
			// _LabelDate
			// 
			_LabelDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
			_LabelDate.AutoSize = true;
			_LabelDate.Location = new System.Drawing.Point(25, 6);
			_LabelDate.Name = "_LabelDate";
			_LabelDate.Size = new System.Drawing.Size(33, 13);
			_LabelDate.TabIndex = 0;
			_LabelDate.Text = "Date:";
			// 
			// _LabelWidth
			// 
			_LabelWidth.Anchor = System.Windows.Forms.AnchorStyles.Right;
			_LabelWidth.AutoSize = true;
			_LabelWidth.Location = new System.Drawing.Point(20, 33);
			_LabelWidth.Name = "_LabelWidth";
			_LabelWidth.Size = new System.Drawing.Size(38, 13);
			_LabelWidth.TabIndex = 2;
			_LabelWidth.Text = "Width:";
			// 
			// _LabelDrainage
			// 
			_LabelDrainage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			_LabelDrainage.AutoSize = true;
			_LabelDrainage.Location = new System.Drawing.Point(5, 60);
			_LabelDrainage.Name = "_LabelDrainage";
			_LabelDrainage.Size = new System.Drawing.Size(53, 13);
			_LabelDrainage.TabIndex = 4;
			_LabelDrainage.Text = "Drainage:";
			// 
			// _RatingDateDTP
			// 
			_RatingDateDTP.Anchor = System.Windows.Forms.AnchorStyles.Left;
			_RatingDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			_RatingDateDTP.Location = new System.Drawing.Point(64, 3);
			_RatingDateDTP.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			_RatingDateDTP.Name = "_RatingDateDTP";
			_RatingDateDTP.Size = new System.Drawing.Size(185, 20);
			_RatingDateDTP.TabIndex = 1;
			// 
			// _WidthRatingComboBox
			// 
			_WidthRatingComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			_WidthRatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_WidthRatingComboBox.FormattingEnabled = true;
			_WidthRatingComboBox.Location = new System.Drawing.Point(64, 29);
			_WidthRatingComboBox.Name = "_WidthRatingComboBox";
			_WidthRatingComboBox.Size = new System.Drawing.Size(185, 21);
			_WidthRatingComboBox.TabIndex = 3;
			// 
			// _LabelStructure
			// 
			_LabelStructure.Anchor = System.Windows.Forms.AnchorStyles.Right;
			_LabelStructure.AutoSize = true;
			_LabelStructure.Location = new System.Drawing.Point(5, 87);
			_LabelStructure.Name = "_LabelStructure";
			_LabelStructure.Size = new System.Drawing.Size(53, 13);
			_LabelStructure.TabIndex = 6;
			_LabelStructure.Text = "Structure:";
			// 
			// _StructureRatingComboBox
			// 
			_StructureRatingComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			_StructureRatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_StructureRatingComboBox.FormattingEnabled = true;
			_StructureRatingComboBox.Location = new System.Drawing.Point(64, 83);
			_StructureRatingComboBox.Name = "_StructureRatingComboBox";
			_StructureRatingComboBox.Size = new System.Drawing.Size(185, 21);
			_StructureRatingComboBox.TabIndex = 7;
			// 
			// _LabelEditedBy
			// 
			_LabelEditedBy.Anchor = System.Windows.Forms.AnchorStyles.Right;
			_LabelEditedBy.AutoSize = true;
			_LabelEditedBy.Enabled = false;
			_LabelEditedBy.Location = new System.Drawing.Point(3, 113);
			_LabelEditedBy.Name = "_LabelEditedBy";
			_LabelEditedBy.Size = new System.Drawing.Size(55, 13);
			_LabelEditedBy.TabIndex = 8;
			_LabelEditedBy.Text = "Edited By:";
			_LabelEditedBy.Visible = false;
			// 
			// _LabelMemo
			// 
			_LabelMemo.Anchor = System.Windows.Forms.AnchorStyles.Right;
			_LabelMemo.AutoSize = true;
			_LabelMemo.Location = new System.Drawing.Point(19, 162);
			_LabelMemo.Name = "_LabelMemo";
			_LabelMemo.Size = new System.Drawing.Size(39, 13);
			_LabelMemo.TabIndex = 10;
			_LabelMemo.Text = "Memo:";
			// 
			// _TextBoxEditedBy
			// 
			_TextBoxEditedBy.Dock = System.Windows.Forms.DockStyle.Fill;
			_TextBoxEditedBy.Enabled = false;
			_TextBoxEditedBy.Location = new System.Drawing.Point(64, 110);
			_TextBoxEditedBy.Name = "_TextBoxEditedBy";
			_TextBoxEditedBy.Size = new System.Drawing.Size(185, 20);
			_TextBoxEditedBy.TabIndex = 9;
			_TextBoxEditedBy.Visible = false;
			// 
			// _TextBoxMemo
			// 
			_TextBoxMemo.Dock = System.Windows.Forms.DockStyle.Fill;
			_TextBoxMemo.Location = new System.Drawing.Point(64, 136);
			_TextBoxMemo.Multiline = true;
			_TextBoxMemo.Name = "_TextBoxMemo";
			_TextBoxMemo.Size = new System.Drawing.Size(185, 65);
			_TextBoxMemo.TabIndex = 11;
			// 
			// _TableLayoutPanelButtons
			// 
			_TableLayoutPanelButtons.AutoSize = true;
			_TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_TableLayoutPanelButtons.ColumnCount = 4;
			_TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_TableLayoutPanelButtons.Controls.Add(_CancelButton, 3, 1);
			_TableLayoutPanelButtons.Controls.Add(_SaveButton, 2, 1);
			_TableLayoutPanelButtons.Controls.Add(_DeleteButton, 0, 1);
			_TableLayoutPanelButtons.Controls.Add(_DividerPanel, 0, 0);
			_TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			_TableLayoutPanelButtons.Location = new System.Drawing.Point(0, 237);
			_TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
			_TableLayoutPanelButtons.RowCount = 2;
			_TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanelButtons.Size = new System.Drawing.Size(252, 45);
			_TableLayoutPanelButtons.TabIndex = 1;
			// 
			// _CancelButton
			// 
			_CancelButton.AutoSize = true;
			_CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_CancelButton.Location = new System.Drawing.Point(177, 13);
			_CancelButton.Name = "_CancelButton";
			_CancelButton.Padding = new System.Windows.Forms.Padding(3);
			_CancelButton.Size = new System.Drawing.Size(72, 29);
			_CancelButton.TabIndex = 3;
			_CancelButton.Text = "Cancel";
			_CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			_CancelButton.UseVisualStyleBackColor = true;
			// 
			// _SaveButton
			// 
			_SaveButton.AutoSize = true;
			_SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_SaveButton.Location = new System.Drawing.Point(107, 13);
			_SaveButton.Name = "_SaveButton";
			_SaveButton.Padding = new System.Windows.Forms.Padding(3);
			_SaveButton.Size = new System.Drawing.Size(64, 29);
			_SaveButton.TabIndex = 2;
			_SaveButton.Text = "Save";
			_SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			_SaveButton.UseVisualStyleBackColor = true;
			_SaveButton.Click += new System.EventHandler(_SaveButton_Click);
			// 
			// _DeleteButton
			// 
			_DeleteButton.AutoSize = true;
			_DeleteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_DeleteButton.Location = new System.Drawing.Point(3, 13);
			_DeleteButton.Name = "_DeleteButton";
			_DeleteButton.Padding = new System.Windows.Forms.Padding(3);
			_DeleteButton.Size = new System.Drawing.Size(70, 29);
			_DeleteButton.TabIndex = 1;
			_DeleteButton.Text = "Delete";
			_DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			_DeleteButton.UseVisualStyleBackColor = true;
			_DeleteButton.Click += new System.EventHandler(_DeleteButton_Click);
			// 
			// _DividerPanel
			// 
			_DividerPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			_TableLayoutPanelButtons.SetColumnSpan(_DividerPanel, 4);
			_DividerPanel.Location = new System.Drawing.Point(3, 3);
			_DividerPanel.Name = "_DividerPanel";
			_DividerPanel.Size = new System.Drawing.Size(246, 4);
			_DividerPanel.TabIndex = 0;
			// 
			// IBREditForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			CancelButton = _CancelButton;
			ClientSize = new System.Drawing.Size(252, 282);
			Controls.Add(_TableLayoutPanel);
			Controls.Add(_TableLayoutPanelButtons);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "IBREditForm";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Edit Inventory Based Rating";
			Load += new System.EventHandler(Form_Load);
			_TableLayoutPanel.ResumeLayout(false);
			_TableLayoutPanel.PerformLayout();
			_TableLayoutPanelButtons.ResumeLayout(false);
			_TableLayoutPanelButtons.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox _DrainageRatingComboBox;
		private System.Windows.Forms.Label _LabelDate;
		private System.Windows.Forms.Label _LabelWidth;
		private System.Windows.Forms.Label _LabelDrainage;
		private System.Windows.Forms.DateTimePicker _RatingDateDTP;
		private System.Windows.Forms.ComboBox _WidthRatingComboBox;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
		/// <summary>
		/// Its Cancel DialogResult, together with the form's CancelButton setting, closes the
		/// dialog on a click or Esc with no handler needed.
		/// </summary>
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Button _DeleteButton;
		private System.Windows.Forms.Panel _DividerPanel;
		private System.Windows.Forms.Label _LabelStructure;
		private System.Windows.Forms.ComboBox _StructureRatingComboBox;
		private System.Windows.Forms.Label _LabelEditedBy;
		private System.Windows.Forms.Label _LabelMemo;
		private System.Windows.Forms.TextBox _TextBoxEditedBy;
		private System.Windows.Forms.TextBox _TextBoxMemo;
	}
}
