using System;
using System.Windows.Forms;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Road {
	class ADTEditForm : Shared.RSLDCBaseForm {
		#region * * * Private Members * * *

        private VELVATEC.Roadsoft.Road.OM.ADT _ADT;
		private Boolean _ForMultiEdit;

		#endregion

		#region * * * Windows Form Designer generated code * * *

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label _LabelDate;
		private System.Windows.Forms.Label _LabelCount;
		private System.Windows.Forms.Label _LabelActual;
		private System.Windows.Forms.DateTimePicker _ADTDateDTP;
		private System.Windows.Forms.TextBox _CountTextBox;
		private System.Windows.Forms.CheckBox _ActualCheckBox;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Button _DeleteButton;
		private System.Windows.Forms.Panel _DividerPanel;

		#endregion

        public static bool ShowForMultiEdit( VELVATEC.Roadsoft.Road.OM.ADT adt, Form parentForm ) {

            using ( ADTEditForm frm = new ADTEditForm( adt ) ) {
				frm._ForMultiEdit = true;
                return ( frm.ShowDialog( parentForm ) == System.Windows.Forms.DialogResult.OK );
			}
		}

        /// <summary>
        /// Create a new instance of the ADTEditForm class.
        /// </summary>
        /// <param name="adt">The ADT to view or edit.</param>
        public ADTEditForm( OM.ADT adt ) {
            InitializeComponent();

            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.disk;
            _DeleteButton.Image = Road.Properties.Resources.delete;

            _ADT = adt;

            _DeleteButton.Visible = !_ADT.IsNew;

            if ( _ADT.IsNew ) {
				Text = "Add ADT";
			}
			else {
				Text = "Edit ADT";
			}
		}

		private void _DeleteButton_Click( object sender, EventArgs e ) {
			try {
				if ( MessageBox.Show( this, "Delete this ADT item?" + Environment.NewLine + _ADT.ToString(), "Delete ADT", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No ) {
					return;
				}

				_ADT.Delete();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch ( Exception ex ) {
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void EnsureKeyIsNumeric( object sender, System.Windows.Forms.KeyPressEventArgs e ) {
			try {
				if ( !Char.IsControl( e.KeyChar ) && !Char.IsDigit( e.KeyChar ) ) {
					e.Handled = true;
				}
			}
			catch ( Exception ex ) {
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void Form_Load( object sender, EventArgs e ) {
			_ADTDateDTP.DataBindings.Add( "Value", _ADT, "Date", false, DataSourceUpdateMode.OnValidation );
			_CountTextBox.DataBindings.Add( "Text", _ADT, "Count", false, DataSourceUpdateMode.OnValidation );
			_ActualCheckBox.DataBindings.Add( "Checked", _ADT, "Actual", false, DataSourceUpdateMode.OnPropertyChanged );
		}

		private void _SaveButton_Click( object sender, EventArgs e ) {
			try {
				if ( !ValidateData() ) {
					return;
				}

				if ( !_ForMultiEdit ) {
					_ADT.Save();
				}

				DialogResult = DialogResult.OK;
				Close();
			}
			catch ( Exception ex ) {
				CommonUtils.DisplayException( ex, this );
			}
		}

		private bool ValidateData() {
			Int32 count = 0;
			if ( !Int32.TryParse( _CountTextBox.Text, out count ) ) {
				_CountTextBox.Text = "0";
			}

			if ( count <= 0 ) {
				MessageBox.Show( this, "Count must be greater than 0.", "Invalid Count", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}

			if ( !_ForMultiEdit && ( VELVATEC.Roadsoft.Road.OM.DAL.OMDAL.ADT.IsDuplicate( _ADT ) ) ) {
				MessageBox.Show( this, "You cannot have two counts for the same date for a segment.", "Duplicate Count Date", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region * * * WinForm Designer Methods * * *

		/// <summary>
        /// Required method for Designer support  do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADTEditForm));
			this._LabelDate = new System.Windows.Forms.Label();
			this._ADTDateDTP = new System.Windows.Forms.DateTimePicker();
			this._LabelCount = new System.Windows.Forms.Label();
			this._CountTextBox = new System.Windows.Forms.TextBox();
			this._LabelActual = new System.Windows.Forms.Label();
			this._ActualCheckBox = new System.Windows.Forms.CheckBox();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this._DeleteButton = new System.Windows.Forms.Button();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._TableLayoutPanel.SuspendLayout();
			this._TableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _LabelDate
			// 
			this._LabelDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelDate.AutoSize = true;
			this._LabelDate.Location = new System.Drawing.Point(10, 6);
			this._LabelDate.Name = "_LabelDate";
			this._LabelDate.Size = new System.Drawing.Size(33, 13);
			this._LabelDate.TabIndex = 0;
			this._LabelDate.Text = "Date:";
			// 
			// _ADTDateDTP
			// 
			this._ADTDateDTP.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._ADTDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._ADTDateDTP.Location = new System.Drawing.Point(49, 3);
			this._ADTDateDTP.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this._ADTDateDTP.Name = "_ADTDateDTP";
			this._ADTDateDTP.Size = new System.Drawing.Size(202, 20);
			this._ADTDateDTP.TabIndex = 1;
			// 
			// _LabelCount
			// 
			this._LabelCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelCount.AutoSize = true;
			this._LabelCount.Location = new System.Drawing.Point(5, 32);
			this._LabelCount.Name = "_LabelCount";
			this._LabelCount.Size = new System.Drawing.Size(38, 13);
			this._LabelCount.TabIndex = 2;
			this._LabelCount.Text = "Count:";
			// 
			// _CountTextBox
			// 
			this._CountTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._CountTextBox.Location = new System.Drawing.Point(49, 29);
			this._CountTextBox.Name = "_CountTextBox";
			this._CountTextBox.Size = new System.Drawing.Size(73, 20);
			this._CountTextBox.TabIndex = 3;
			this._CountTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnsureKeyIsNumeric);
			// 
			// _LabelActual
			// 
			this._LabelActual.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelActual.AutoSize = true;
			this._LabelActual.Location = new System.Drawing.Point(3, 55);
			this._LabelActual.Name = "_LabelActual";
			this._LabelActual.Size = new System.Drawing.Size(40, 13);
			this._LabelActual.TabIndex = 4;
			this._LabelActual.Text = "Actual:";
			// 
			// _ActualCheckBox
			// 
			this._ActualCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._ActualCheckBox.AutoSize = true;
			this._ActualCheckBox.Location = new System.Drawing.Point(49, 55);
			this._ActualCheckBox.Name = "_ActualCheckBox";
			this._ActualCheckBox.Size = new System.Drawing.Size(15, 14);
			this._ActualCheckBox.TabIndex = 5;
			this._ActualCheckBox.UseVisualStyleBackColor = true;
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.Controls.Add(this._LabelDate, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._ActualCheckBox, 1, 2);
			this._TableLayoutPanel.Controls.Add(this._LabelActual, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._ADTDateDTP, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._LabelCount, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._CountTextBox, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelButtons, 0, 4);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 5;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(255, 220);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _TableLayoutPanelButtons
			// 
			this._TableLayoutPanelButtons.AutoSize = true;
			this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelButtons.ColumnCount = 4;
			this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanelButtons, 2);
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 3, 1);
			this._TableLayoutPanelButtons.Controls.Add(this._SaveButton, 2, 1);
			this._TableLayoutPanelButtons.Controls.Add(this._DeleteButton, 0, 1);
			this._TableLayoutPanelButtons.Controls.Add(this._DividerPanel, 0, 0);
			this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelButtons.Location = new System.Drawing.Point(3, 172);
			this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
			this._TableLayoutPanelButtons.RowCount = 2;
			this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelButtons.Size = new System.Drawing.Size(249, 45);
			this._TableLayoutPanelButtons.TabIndex = 6;
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(174, 13);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
			this._CancelButton.Size = new System.Drawing.Size(72, 29);
			this._CancelButton.TabIndex = 3;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _SaveButton
			// 
			this._SaveButton.AutoSize = true;
			this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveButton.Location = new System.Drawing.Point(104, 13);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Padding = new System.Windows.Forms.Padding(3);
			this._SaveButton.Size = new System.Drawing.Size(64, 29);
			this._SaveButton.TabIndex = 2;
			this._SaveButton.Text = "Save";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// _DeleteButton
			// 
			this._DeleteButton.AutoSize = true;
			this._DeleteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._DeleteButton.Location = new System.Drawing.Point(3, 13);
			this._DeleteButton.Name = "_DeleteButton";
			this._DeleteButton.Padding = new System.Windows.Forms.Padding(3);
			this._DeleteButton.Size = new System.Drawing.Size(70, 29);
			this._DeleteButton.TabIndex = 1;
			this._DeleteButton.Text = "Delete";
			this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DeleteButton.UseVisualStyleBackColor = true;
			this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanelButtons.SetColumnSpan(this._DividerPanel, 4);
			this._DividerPanel.Location = new System.Drawing.Point(3, 3);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(243, 4);
			this._DividerPanel.TabIndex = 1;
			// 
			// ADTEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(255, 220);
			this.Controls.Add(this._TableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.adt_icon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ADTEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit ADT";
			this.Load += new System.EventHandler(this.Form_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this._TableLayoutPanelButtons.ResumeLayout(false);
			this._TableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
