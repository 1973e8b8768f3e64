/*
 * A modal dialog that asks for an export folder and file name, starting from defaults the caller
 * passes in. Browsing replaces the folder text; Export runs validation, which may create the
 * folder after asking and prepares a temporary working directory, and only then closes with OK.
 * The chosen pair is returned through Tag as a KeyValuePair of folder and file name, which is set
 * only on the OK path. Cancel closes with DialogResult.Cancel and leaves Tag untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Get Export File Path where to save the export file to
    /// </summary>
    public class GetExportPathForm : RSLDCBaseForm
    {
        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="GetExportPathForm" /> class.
        /// </summary>
        public GetExportPathForm(ExportFormStyle ExportType, String path, String filename)
            : this(ExportType)
        {
            // The chained constructor runs first, so the designer controls exist before the
            // caller's defaults are written into them.
            _FileNameTextBox.Text = filename;
            _PathTextBox.Text = path;
        }

        #endregion Public Constructors

        #region Private Constructors

        private GetExportPathForm(ExportFormStyle ExportType)
        {
            InitializeComponent();

            _BrowseFolderButton.Image = Properties.Resources.Open;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _ExportButton.Image = Properties.Resources.database_save;

            // Only CRISExport is handled; any other style throws NotImplementedException, so
            // construction itself fails.
            SetExportStyle(ExportType);
        }

        #endregion Private Constructors

        #region Private Methods

        private void _BrowseFolderButton_Click(object sender, EventArgs e)
        {
            try
            {
                string Path = string.Empty;

                using (FolderBrowserDialog d = new FolderBrowserDialog())
                {
                    d.Description = "Select a folder to export the file to:";

                    //Get preselect path
                    string PreSelectPath = _PathTextBox.Text;
                    // With an empty path box the picker opens on the user's Personal (Documents)
                    // folder instead.
                    if (string.IsNullOrEmpty(PreSelectPath))
                    {
                        PreSelectPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    d.SelectedPath = PreSelectPath;

                    d.ShowNewFolderButton = true;

                    // Cancel leaves the current path text unchanged; any other result takes the
                    // selected folder.
                    if (d.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    Path = d.SelectedPath;
                }

                // An empty selection is ignored rather than clearing the existing path.
                if (string.IsNullOrEmpty(Path))
                {
                    return;
                }

                _PathTextBox.Text = Path;
            }
            catch (Exception exception)
            {
                // Errors are shown to the user here instead of escaping the click handler.
                CommonUtils.DisplayException(exception, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void _ExportButton_Click(object sender, EventArgs e)
        {
            // A failed validation keeps the dialog open so the user can correct the inputs.
            if (ValidatePath() == false)
            {
                return;
            }

            this.DialogResult = DialogResult.OK;

            //Send Path and File name back
             var result = new KeyValuePair<string, string>(_PathTextBox.Text, _FileNameTextBox.Text);
            // Key is the folder text and Value the file name text, both taken from the boxes as
            // typed rather than trimmed.
            this.Tag = result;

            this.Close();
        }

        private void SetExportStyle(ExportFormStyle ExportType)
        {
            switch (ExportType)
            {
                case ExportFormStyle.CRISExport:
                    this.Text = "Export Crash Data as CRIS File";
                    break;
                default:
                    throw new NotImplementedException("Unknown Export Type");
            }
        }

        private bool ValidatePath()
        {
            // Trimming means a path of only spaces counts as empty, and the trimmed form is what
            // gets checked and created.
            string path = _PathTextBox.Text.Trim();
            //Make sure selected path is valid
            if (string.IsNullOrEmpty(path) == true)
            {
                MessageBox.Show(this, "You must enter/select a valid path to export to.", "Invalid Path",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A whitespace-only file name is rejected the same way.
            if (string.IsNullOrEmpty(_FileNameTextBox.Text.Trim()))
            {
                MessageBox.Show(this, "You must enter a valid filename.", "Invalid Filename", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            try
            {
                // A missing folder prompts the user; answering No returns false, so the dialog
                // stays open.
                if (!Directory.Exists(path))
                {
                    if (MessageBox.Show(this, "Selected path does not exist.  Create it?", "Export Roadsoft Data",
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }

                    //Create the directory
                    Directory.CreateDirectory(path);
                }

                // This runs on every successful validation, even when the folder already existed;
                // any exception it throws is caught below.
                ImportExportUtils.CreateTempDirectoryForRoadsoftImportsAndExports("RSExternal", false); //Use RSExternal due to external (Crash OM could be on a diff machine)
            }
            catch (Exception exception)
            {
                // IO errors such as access denied or an invalid path are reported, and validation
                // fails instead of closing the form.
                CommonUtils.DisplayException(exception, this);
                return false;
            }

            return true;
        }

        #endregion Private Methods

        #region Designer Methods

        #region Protected Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container may be null, since InitializeComponent never assigns it;
            // the check avoids a null dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetExportPathForm));
            this._TableLayoutPanelExportPath = new System.Windows.Forms.TableLayoutPanel();
            this._LabelPath = new System.Windows.Forms.Label();
            this._BrowseFolderButton = new System.Windows.Forms.Button();
            this._FileNameLabel = new System.Windows.Forms.Label();
            this._FileNameTextBox = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ExportButton = new System.Windows.Forms.Button();
            this._PathTextBox = new System.Windows.Forms.TextBox();
            this._TableLayoutPanelExportPath.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanelExportPath
            // 
            this._TableLayoutPanelExportPath.AutoSize = true;
            this._TableLayoutPanelExportPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelExportPath.ColumnCount = 3;
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExportPath.Controls.Add(this._LabelPath, 0, 0);
            this._TableLayoutPanelExportPath.Controls.Add(this._BrowseFolderButton, 2, 0);
            this._TableLayoutPanelExportPath.Controls.Add(this._FileNameLabel, 0, 1);
            this._TableLayoutPanelExportPath.Controls.Add(this._FileNameTextBox, 1, 1);
            this._TableLayoutPanelExportPath.Controls.Add(this.flowLayoutPanel2, 1, 2);
            this._TableLayoutPanelExportPath.Controls.Add(this._PathTextBox, 1, 0);
            this._TableLayoutPanelExportPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelExportPath.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelExportPath.Name = "_TableLayoutPanelExportPath";
            this._TableLayoutPanelExportPath.RowCount = 3;
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.Size = new System.Drawing.Size(463, 92);
            this._TableLayoutPanelExportPath.TabIndex = 8;
            // 
            // _LabelPath
            // 
            this._LabelPath.AutoSize = true;
            this._LabelPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LabelPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelPath.Location = new System.Drawing.Point(3, 0);
            this._LabelPath.Name = "_LabelPath";
            this._LabelPath.Size = new System.Drawing.Size(77, 27);
            this._LabelPath.TabIndex = 5;
            this._LabelPath.Text = "Export Path:";
            this._LabelPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _BrowseFolderButton
            // 
            this._BrowseFolderButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._BrowseFolderButton.Location = new System.Drawing.Point(438, 1);
            this._BrowseFolderButton.Margin = new System.Windows.Forms.Padding(1);
            this._BrowseFolderButton.Name = "_BrowseFolderButton";
            this._BrowseFolderButton.Size = new System.Drawing.Size(26, 24);
            this._BrowseFolderButton.TabIndex = 7;
            this._BrowseFolderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._BrowseFolderButton.UseVisualStyleBackColor = true;
            this._BrowseFolderButton.Click += new System.EventHandler(this._BrowseFolderButton_Click);
            // 
            // _FileNameLabel
            // 
            this._FileNameLabel.AutoSize = true;
            this._FileNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FileNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._FileNameLabel.Location = new System.Drawing.Point(3, 27);
            this._FileNameLabel.Name = "_FileNameLabel";
            this._FileNameLabel.Size = new System.Drawing.Size(77, 26);
            this._FileNameLabel.TabIndex = 8;
            this._FileNameLabel.Text = "File Name:";
            this._FileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _FileNameTextBox
            // 
            this._FileNameTextBox.Location = new System.Drawing.Point(86, 30);
            this._FileNameTextBox.Name = "_FileNameTextBox";
            this._FileNameTextBox.Size = new System.Drawing.Size(174, 20);
            this._FileNameTextBox.TabIndex = 9;
            // 
            // flowLayoutPanel2
            // 
            this._TableLayoutPanelExportPath.SetColumnSpan(this.flowLayoutPanel2, 2);
            this.flowLayoutPanel2.Controls.Add(this._CancelButton);
            this.flowLayoutPanel2.Controls.Add(this._ExportButton);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(86, 56);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(374, 33);
            this.flowLayoutPanel2.TabIndex = 16;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Location = new System.Drawing.Point(305, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(66, 29);
            this._CancelButton.TabIndex = 14;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ExportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ExportButton.Location = new System.Drawing.Point(231, 3);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Size = new System.Drawing.Size(68, 29);
            this._ExportButton.TabIndex = 13;
            this._ExportButton.Text = "&Export";
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // _PathTextBox
            // 
            this._PathTextBox.Location = new System.Drawing.Point(86, 3);
            this._PathTextBox.Name = "_PathTextBox";
            this._PathTextBox.Size = new System.Drawing.Size(348, 20);
            this._PathTextBox.TabIndex = 17;
            // 
            // GetExportPathForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 92);
            this.Controls.Add(this._TableLayoutPanelExportPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetExportPathForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GetExportPath";
            this._TableLayoutPanelExportPath.ResumeLayout(false);
            this._TableLayoutPanelExportPath.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Private Methods

        #endregion Designer Methods

        #region Instance variables

        /// <summary>
        /// This container is never assigned here, so it stays null unless something else sets it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _TableLayoutPanelExportPath;
        private Label _LabelPath;
        private Button _BrowseFolderButton;
        private Label _FileNameLabel;
        private TextBox _FileNameTextBox;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button _ExportButton;
        private Button _CancelButton;
        private TextBox _PathTextBox;

        #endregion Instance variables
    }
}
