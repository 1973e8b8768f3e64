/*
 * Shows a modal dialog where the user picks a surface type and then one of its sub-types, and
 * returns the chosen sub-type to the caller. GetSubType builds the form around the caller's
 * current sub-type, shows it, and reads the sub-type combo before the form is disposed. Form_Load
 * binds the surface-type combo while a HushHelper is active, so that binding does not refill the
 * sub-type list. It then fills the sub-types once by hand and preselects the current values. After
 * that, each change of surface type refills the sub-type combo through UpdateSubTypeComboSource.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;


namespace VELVATEC.Roadsoft.Road
{
    public class SurfaceSubTypeSelectForm : RSLDCBaseForm
    {
        #region Instance Variables

        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private Label _LabelSurfaceType;
        private Label _LabelSubType;
        private ComboBox _SurfaceTypeComboBox;
        private ComboBox _SubTypeComboBox;
        private Panel _DividerPanel;
        private Button _OKButton;
        private Button _CancelButton;

        private int _OriginalSurfaceType;
        private SurfaceSubtype _CurrentSubType;

        #endregion Instance Variables



        #region Static Utility Functions
        /// <summary>
        /// Returns UndefinedValue when the dialog ends in Cancel; the Cancel button, the Esc key
        /// and the close box all give that result.
        /// </summary>
        public static SurfaceSubtype GetSubType(SurfaceSubtype currentSubType, Form hostingForm = null)
        {
            SurfaceSubtype retVal = SurfaceSubtype.UndefinedValue;


            // The selected item must be read inside the using block, because the form and its
            // combo are disposed when the block ends.
            using ( SurfaceSubTypeSelectForm form = new SurfaceSubTypeSelectForm(currentSubType) )
            {
                // if user hits cancel, we don't do nothin'
                if ( ((hostingForm != null) ? form.ShowDialog(hostingForm) : form.ShowDialog()) != DialogResult.Cancel )
                {
                    // The as-cast gives null, not UndefinedValue, if OK is pressed with no
                    // sub-type selected.
                    retVal = form._SubTypeComboBox.SelectedItem as SurfaceSubtype;
                }
            }

            return retVal;
        }
        #endregion Static Utility Functions


        #region Constructor and Destructor
        public SurfaceSubTypeSelectForm(SurfaceSubtype currentSubType)
          : base()
        {

            // Required to support the Windows.Forms Form Designer
            InitializeComponent();

            // Fix button images which get screwed up at runtime from the designer
            this._OKButton.Image     = VELVATEC.Roadsoft.Road.Properties.Resources.apply;
            // These images are assigned after InitializeComponent, so they replace whatever the
            // designer set on the buttons.
            this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

            // set instance variables to process phase 2
            this._CurrentSubType = currentSubType;
        }
        #endregion Constructor and Destructor


        #region Events
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // first, prepare the surface type combobox
                using ( DALRINOR.Common.PCL.HushHelper hush = new DALRINOR.Common.PCL.HushHelper(this._SurfaceTypeComboBox) )
                {
                    // The value and display members are set before DataSource, so the binding uses
                    // them from the start.
                    this._SurfaceTypeComboBox.ValueMember    = "ID";
                    this._SurfaceTypeComboBox.DisplayMember  = "Description";
                    this._SurfaceTypeComboBox.DataSource     = Lookups.SurfaceTypeLookup;
                }

                // have to manually refresh the list though
                this.UpdateSubTypeComboSource();

                // should we select an initial value?
                if ( this._CurrentSubType != SurfaceSubtype.UndefinedValue )
                {
                    // select surface type
                    this._SurfaceTypeComboBox.SelectedItem  = Lookups.SurfaceTypeLookup.GetByID((Int32)this._CurrentSubType.SurfTypeID);

                    // and select surface sub-type
                    this._SubTypeComboBox.SelectedItem      = Lookups.SurfaceSubTypeLookup.GetByID((Int32)this._CurrentSubType.ID);

                    // save original type ID
                    this._OriginalSurfaceType               = (Int32)this._CurrentSubType.SurfTypeID;
                }

            }
            catch ( Exception eX )
            {
                // Errors are shown with this form as owner, and the dialog stays open.
                CommonUtils.DisplayException(eX, this);
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Any result other than Cancel makes GetSubType read the sub-type combo.
                this.DialogResult  = DialogResult.OK;
                this.Close();
            }
            catch ( Exception eX )
            {
                CommonUtils.DisplayException(eX, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch ( Exception eX )
            {
                CommonUtils.DisplayException(eX, this);
            }
        }

        private void _SurfaceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // should we ignore this event? If it's secretly hushed..
                if ( DALRINOR.Common.PCL.HushHelper.IsKeyHushed(this._SurfaceTypeComboBox) )
                    return;

                this.UpdateSubTypeComboSource();
               }
            catch ( Exception eX )
            {
                CommonUtils.DisplayException(eX, this);
            }
        }
        #endregion Events


        #region Utility Functions

        private void UpdateSubTypeComboSource()
        {
            // Writes a trace line with the source file and line number of the current frame; both
            // are empty when no debug symbols are available.
            Trace.WriteLine("     UpdateSUbTypeComboSource " + new StackTrace(true).GetFrame(0).GetFileName() + ": " + new StackTrace(true).GetFrame(0).GetFileLineNumber() + " (SurfaceSubTypeLookp constructor)" );

            // as we're adding new source, we want to kill the old stuff
            this._SubTypeComboBox.DataSource    = null;

            // then set the settings on the new one
            this._SubTypeComboBox.ValueMember   = "ID";
            this._SubTypeComboBox.DisplayMember = "Description";

            // this'll give us just the subtypes for the selected surface type
            Int32 selectedType = (Int32)this._SurfaceTypeComboBox.SelectedValue;

            // Example: with surface type ID 3 selected, the combo shows only the non-archived
            // entries that the lookup returns for 3.
            this._SubTypeComboBox.DataSource    = Lookups.SurfaceTypeLookup.GetFilteredListExcludeArchived(selectedType);
        }
        #endregion Utility Functions    



        #region Designer-generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on an explicit Dispose, not during
            // finalization.
            if ( disposing && (components != null) )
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
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelSurfaceType = new System.Windows.Forms.Label();
            this._LabelSubType = new System.Windows.Forms.Label();
            this._SurfaceTypeComboBox = new System.Windows.Forms.ComboBox();
            this._SubTypeComboBox = new System.Windows.Forms.ComboBox();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 4;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._LabelSurfaceType, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._LabelSubType, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._SurfaceTypeComboBox, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._SubTypeComboBox, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 2, 3);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 3, 3);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(351, 168);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelSurfaceType
            // 
            this._LabelSurfaceType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelSurfaceType.AutoSize = true;
            this._LabelSurfaceType.Location = new System.Drawing.Point(3, 7);
            this._LabelSurfaceType.Name = "_LabelSurfaceType";
            this._LabelSurfaceType.Size = new System.Drawing.Size(74, 13);
            this._LabelSurfaceType.TabIndex = 0;
            this._LabelSurfaceType.Text = "Surface Type:";
            // 
            // _LabelSubType
            // 
            this._LabelSubType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelSubType.AutoSize = true;
            this._LabelSubType.Location = new System.Drawing.Point(25, 34);
            this._LabelSubType.Name = "_LabelSubType";
            this._LabelSubType.Size = new System.Drawing.Size(52, 13);
            this._LabelSubType.TabIndex = 1;
            this._LabelSubType.Text = "Sub-type:";
            // 
            // _SurfaceTypeComboBox
            // 
            this._SurfaceTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._SurfaceTypeComboBox, 3);
            this._SurfaceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SurfaceTypeComboBox.FormattingEnabled = true;
            this._SurfaceTypeComboBox.Location = new System.Drawing.Point(83, 3);
            this._SurfaceTypeComboBox.Name = "_SurfaceTypeComboBox";
            this._SurfaceTypeComboBox.Size = new System.Drawing.Size(265, 21);
            this._SurfaceTypeComboBox.TabIndex = 2;
            this._SurfaceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._SurfaceTypeComboBox_SelectedIndexChanged);
            // 
            // _SubTypeComboBox
            // 
            this._SubTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._SubTypeComboBox, 3);
            this._SubTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SubTypeComboBox.FormattingEnabled = true;
            this._SubTypeComboBox.Location = new System.Drawing.Point(83, 30);
            this._SubTypeComboBox.Name = "_SubTypeComboBox";
            this._SubTypeComboBox.Size = new System.Drawing.Size(265, 21);
            this._SubTypeComboBox.TabIndex = 3;
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 4);
            this._DividerPanel.Location = new System.Drawing.Point(3, 91);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(345, 4);
            this._DividerPanel.TabIndex = 4;
            // 
            // _OKButton
            // 
            this._OKButton.AutoSize = true;
            this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OKButton.Location = new System.Drawing.Point(216, 136);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(3);
            this._OKButton.Size = new System.Drawing.Size(54, 29);
            this._OKButton.TabIndex = 5;
            this._OKButton.Text = "OK";
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(276, 136);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelButton.Size = new System.Drawing.Size(72, 29);
            this._CancelButton.TabIndex = 6;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // SurfaceSubTypeSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(351, 168);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.road_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SurfaceSubTypeSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Surface Type:";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion Designer-generated code

    }
}
