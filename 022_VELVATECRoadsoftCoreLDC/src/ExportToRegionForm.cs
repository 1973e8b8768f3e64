/*
 * Lets the user pick or type a folder, then exports every file stored as a row in a database table
 * into one zip archive in that folder. ExportToRegion creates the form and shows it modally over
 * the view manager's hosting form, and the constructor binds the saved recent export paths to the
 * path box. On Export, ValidateExportToPath trims and checks the path and stores it in _FinalPath,
 * offering to create the folder if needed. ExportData then reads that same _FinalPath: it writes
 * each row's bytes as a file in a temporary folder, zips that folder into _FinalPath and deletes
 * the temporary folder. On success the path is added to the recent paths and the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using ICSharpCode.SharpZipLib.Zip;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.LDC
{
    /// <summary>
    /// The constructor is private, so instances come only from ExportToRegion.
    /// </summary>
    public class ExportToRegionForm : RSLDCBaseForm
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;

        // Note: Local fields
        private ViewManager _ViewManager;

        private UserSettings _UserSettings;

        /// <summary>
        /// Written only by ValidateExportToPath and read by ExportData and the success handler, so
        /// validation must run before each export.
        /// </summary>
        private string _FinalPath;

        // These are the controls on the form
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;

        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelExportPath;
        private System.Windows.Forms.ComboBox _PathComboBox;
        private System.Windows.Forms.Label _LabelPath;
        private System.Windows.Forms.Button _BrowseFolderButton;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// The using block disposes the form after ShowDialog returns, because closing a modal
        /// WinForms dialog hides it rather than disposing it.
        /// </summary>
        public static void ExportToRegion(ViewManager viewManager)
        {
            using (ExportToRegionForm dialog = new ExportToRegionForm(viewManager))
            {
                dialog.ShowDialog(viewManager.HostingForm);
            }
        }

        #endregion Public Methods

        #region Private Constructors
        /// <summary>
        /// Constructs ExportToRegionForm object.
        /// </summary>
        /// <param name="viewManager"><see cref="ViewManager"/></param>
        private ExportToRegionForm(ViewManager viewManager)
        {
            // Note: VS Required
            InitializeComponent();

            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _BrowseFolderButton.Image = Shared.Properties.Resources.folder_find;
            _ExportButton.Image = Core.LDC.Properties.Resources.ExportFromDatabase_16x16;

            _ViewManager = viewManager;
            _UserSettings = UserSettings.Load();

            // The combo box keeps its default editable style, so the user can still type a path
            // that is not in the recent list.
            _PathComboBox.DataSource = _UserSettings.RecentExportPaths;
        }

        #endregion Private Constructors

        #region Private Methods

        private void _BrowseFolderButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                string selectedPath = string.Empty;

                // Prompt the user to browse folders for the selected folder
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    // Config the browser dialog
                    dialog.Description = "Select a folder to save the Export to:";

                    // The browser opens at whatever path is currently typed, or at the user's
                    // Personal (My Documents) folder when the box is empty.
                    string startPath = _PathComboBox.Text;
                    if (String.IsNullOrEmpty(startPath))
                    {
                        startPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    dialog.SelectedPath = startPath;
                    dialog.ShowNewFolderButton = true;

                    // Show the browser dialog and store result
                    if (dialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        // Cancelling the browser leaves the typed path unchanged.
                        return;
                    }

                    selectedPath = dialog.SelectedPath;
                }

                // Ensure a valid folder was seleted
                if (String.IsNullOrEmpty(selectedPath))
                {
                    return;
                }

                // Save the valid path selected to the path control
                _PathComboBox.Text = selectedPath;
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user instead of escaping the click handler.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // Close the form
            DialogResult = DialogResult.Cancel;
            // DialogResult is set before Close so the caller of ShowDialog sees Cancel.
            Close();
        }

        /// <summary>
        /// Validation runs first because it fills _FinalPath, which both ExportData and
        /// AddRecentExportPath use. If the export fails, the form stays open so the user can change
        /// the path and retry; ExportData has already shown its own message.
        /// </summary>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            // Validate the path
            if (ValidateExportToPath() == false)
            {
                return;
            }

            // Perform the Export
            if (ExportData() == true)
            {
                // Save the current path
                _UserSettings.AddRecentExportPath(_FinalPath);

                MessageBox.Show(this, "Export created in: " + _FinalPath, "Export Created", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                Close();
            }
        }

        #endregion Private Methods


        #region Export Methods

        /// <summary>
        /// Returns true only after the archive has been written, and false when the table has no
        /// rows or any step throws.
        /// </summary>
        private bool ExportData()
        {
            // The "0#" format pads month, day, hour and minute to two digits (month 3 becomes
            // "03"), while the year is not padded. The ".tamz" extension is appended with no
            // underscore before it.
            try
            {
                // Create the base name of the export file "RALLANEX_All_Jurs_2013_08_10_10_25.tamz
                string exportFileNameBase = String.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}{7}",
                                                          "RALLANEX",
                                                          _ViewManager.CurrentFrameworkJurisdictionName,
                                                          DateTime.Now.Year.ToString(),
                                                          DateTime.Now.Month.ToString("0#"),
                                                          DateTime.Now.Day.ToString("0#"),
                                                          DateTime.Now.Hour.ToString("0#"),
                                                          DateTime.Now.Minute.ToString("0#"),
                                                          ".tamz");
                // Create a temporary subfolder where the exported data will be stored
                string exportFileFolder = SharedUtils.CreateTempDirectoryForLDCImportsAndExports(SharedUtils.LDCImportExportStep.ExportRALLANEXExportFile);

                #region Export the Database to the temp Subfolder

                // These constants are concatenated directly into the SQL text below.
                string exportTableName = "RALLANEX_LDCfiles";
                // The brackets quote the column name File inside the query.
                string exportTableFileColumnName = "[File]"; // image data type

                //connect to the database
                using (SqlConnection sqlConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
                {
                    // There is no WHERE clause, so every row in the table is exported.
                    SqlCommand sqlcomm = new SqlCommand("SELECT Filename, " + exportTableFileColumnName + " FROM " + exportTableName, sqlConn);
                    sqlConn.Open();

                    // Output each file save to temp subfolder
                    SqlDataReader reader = sqlcomm.ExecuteReader(CommandBehavior.SequentialAccess);
                    // An empty table stops the export with a warning, before any archive is
                    // created.
                    if (reader.HasRows)
                    {
                        while (reader.Read()) // One row at a time
                        {
                            // SequentialAccess requires the columns to be read in order, so column
                            // 0 must be read before column 1.
                            string filename = reader.GetString(0);  // First column of returned row
                            // The whole column value is loaded into memory as one byte array
                            // before it is written out.
                            byte[] f = (byte[])reader[1];           // Second column of returned row
                            // FileMode.Create overwrites any existing file, so if two rows share a
                            // Filename, only the bytes of the later row remain.
                            using (FileStream fs = new FileStream(Path.Combine(exportFileFolder, filename), FileMode.Create))
                            {
                                fs.Write(f, 0, f.Length);
                            }
                        }
                        reader.Close();
                        // Closing here is explicit; the using block also disposes the connection
                        // when it exits.
                        sqlConn.Close();
                    }
                    else
                    {
                        MessageBox.Show("No LDC files found in database.\r\n\r\nData not exported.",
                                        "Data not found",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        // Close the connections
                        reader.Close();
                        sqlConn.Close();
                        // Returning false keeps the dialog open and skips saving the recent path.
                        return false;
                    }
                }

                #endregion Export the Database to the temp Subfolder

                #region Zip up the temp Subfolder results

                // Zip the subfolder
                FastZip fastZip = new FastZip();

                // The archive goes directly into the validated folder under the name built above.
                string zippedExportFilePath = Path.Combine(_FinalPath, exportFileNameBase);
                // Passing false for recursion includes only files at the top level of the
                // temporary folder. Passing a null filter includes every file there.
                fastZip.CreateZip(zippedExportFilePath, exportFileFolder, false, null);

                // Delete the temp subfolder
                if (Directory.Exists(exportFileFolder))
                {
                    // The temporary folder is deleted, with its contents, only after CreateZip
                    // returns. If CreateZip throws, control jumps to the catch block instead.
                    Directory.Delete(exportFileFolder, true);
                }

                #endregion Zip up the temp Subfolder results

            }
            catch (Exception ex)
            {
                // Errors are shown to the user and reported as false rather than rethrown.
                CommonUtils.DisplayException(ex, this);
                return false;
            }

            return true;
        }

        #endregion Export Methods

        /// <summary>
        /// Validation Rules for Input before Exporting
        /// </summary>
        /// <returns>Validation Result</returns>
        private bool ValidateExportToPath()
        {
            // Initialize the final ExportTo path
            _FinalPath = _PathComboBox.Text.Trim();

            // Ensure data was entered
            if (String.IsNullOrEmpty(_FinalPath))
            {
                // Because the text was trimmed first, a path made only of spaces is also rejected
                // here.
                MessageBox.Show(this, "You must enter/select a valid path to export to.", "Export to Roadsoft", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // Directory.Exists and CreateDirectory can throw for malformed or inaccessible paths;
            // the catch below shows the error and fails validation.
            try
            {
                // See if the path exists
                if (Directory.Exists(_FinalPath) == false)
                {
                    // Prompt user to create directory
                    if (MessageBox.Show(this, "Selected path does not exist.  Create it?", "Export to Roadsoft", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Return w/o exporting data
                        return false;
                    }

                    // User approved directory creation, so create it
                    Directory.CreateDirectory(_FinalPath);
                }
            }
            catch (Exception ex)
            {
                // Display the exception to the user
                CommonUtils.DisplayException(ex, this);
                return false;
            }

            // At this point _FinalPath is a non-empty path to a folder that exists, either found
            // or newly created.
            return true;
        }

        #region Form Methods

        /// <summary>
        /// VS required dispose of components (eg controls like toolbars)
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components stays null when the designer added no components that need disposing.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form disposes its child controls and window handle here.
            base.Dispose(disposing);
        }

        #endregion Form Methods

        #region VS Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToRegionForm));
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelExportPath = new System.Windows.Forms.TableLayoutPanel();
            this._PathComboBox = new System.Windows.Forms.ComboBox();
            this._LabelPath = new System.Windows.Forms.Label();
            this._BrowseFolderButton = new System.Windows.Forms.Button();
            this._ExportButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelMain.SuspendLayout();
            this._TableLayoutPanelExportPath.SuspendLayout();
            this.SuspendLayout();
            //
            // _TableLayoutPanelMain
            //
            this._TableLayoutPanelMain.AutoSize = true;
            this._TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelMain.ColumnCount = 3;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.Controls.Add(this._CancelButton, 2, 2);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelExportPath, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._ExportButton, 1, 2);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 2;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(443, 82);
            this._TableLayoutPanelMain.TabIndex = 1;
            //
            // _CancelButton
            //
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(374, 50);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(66, 29);
            this._CancelButton.TabIndex = 11;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            //
            // _TableLayoutPanelExportPath
            //
            this._TableLayoutPanelExportPath.AutoSize = true;
            this._TableLayoutPanelExportPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelExportPath.ColumnCount = 2;
            this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelExportPath, 3);
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExportPath.Controls.Add(this._PathComboBox, 0, 1);
            this._TableLayoutPanelExportPath.Controls.Add(this._LabelPath, 0, 0);
            this._TableLayoutPanelExportPath.Controls.Add(this._BrowseFolderButton, 1, 1);
            this._TableLayoutPanelExportPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelExportPath.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelExportPath.Name = "_TableLayoutPanelExportPath";
            this._TableLayoutPanelExportPath.RowCount = 2;
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.Size = new System.Drawing.Size(437, 41);
            this._TableLayoutPanelExportPath.TabIndex = 7;
            //
            // _PathComboBox
            //
            this._PathComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PathComboBox.FormattingEnabled = true;
            this._PathComboBox.Location = new System.Drawing.Point(3, 16);
            this._PathComboBox.Name = "_PathComboBox";
            this._PathComboBox.Size = new System.Drawing.Size(403, 21);
            this._PathComboBox.TabIndex = 6;
            //
            // _LabelPath
            //
            this._LabelPath.AutoSize = true;
            this._LabelPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelPath.Location = new System.Drawing.Point(3, 0);
            this._LabelPath.Name = "_LabelPath";
            this._LabelPath.Size = new System.Drawing.Size(77, 13);
            this._LabelPath.TabIndex = 5;
            this._LabelPath.Text = "Export Path:";
            //
            // _BrowseFolderButton
            //
            this._BrowseFolderButton.AutoSize = true;
            this._BrowseFolderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._BrowseFolderButton.Location = new System.Drawing.Point(412, 16);
            this._BrowseFolderButton.Name = "_BrowseFolderButton";
            this._BrowseFolderButton.Size = new System.Drawing.Size(22, 22);
            this._BrowseFolderButton.TabIndex = 7;
            this._BrowseFolderButton.UseVisualStyleBackColor = true;
            this._BrowseFolderButton.Click += new System.EventHandler(this._BrowseFolderButton_Click);
            //
            // _ExportButton
            //
            this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ExportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ExportButton.Location = new System.Drawing.Point(305, 50);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Size = new System.Drawing.Size(63, 29);
            this._ExportButton.TabIndex = 1;
            this._ExportButton.Text = "&Export";
            this._ExportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            //
            // ExportToRegionForm
            //
            this.AcceptButton = this._ExportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(443, 82);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.Icon = global::VELVATEC.Roadsoft.Core.LDC.Properties.Resources.ExportFromDatabase_32x32;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportToRegionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export RALLANEX Data To Region";
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._TableLayoutPanelExportPath.ResumeLayout(false);
            this._TableLayoutPanelExportPath.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion VS Code
    }
}
