namespace VELVATEC.Roadsoft.Sign
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.Utils;
    using DALRINOR.WinForms.Controls;

    using ICSharpCode.SharpZipLib.Zip;

    using VELVATEC.Roadsoft.Core;
    using VELVATEC.Roadsoft.Sign.Properties;
    using VELVATEC.Roadsoft.Shared;

    using C1.Win.C1FlexGrid;

    using Microsoft.SqlServer.MessageBox;

    using VELVATEC.Common.DB.DALUtils;

    using CoreUtils = VELVATEC.Roadsoft.Core.CoreUtils;

    /// <summary>
    /// Provides a user interface for importing sign images into the database.
    /// </summary>
    public partial class SignImageImporterForm : RSLDCBaseForm
    {
        #region Fields

        /// <summary>
        /// True when the form was opened to download and import without asking; the confirmation
        /// dialog is skipped in this mode.
        /// </summary>
        private bool _AutoImport;

        /// <summary>
        /// Set once the grids were bound from a downloaded package, so a successful import closes
        /// the form.
        /// </summary>
        private bool _Downloaded;

        /// <summary>
        /// The _ sign imagery temp folder.
        /// </summary>
        private string _SignImageryTempFolder = string.Empty;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SignImageImporterForm"/> class.
        /// </summary>
        public SignImageImporterForm()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignImageImporterForm"/> class.
        /// </summary>
        public SignImageImporterForm(bool autoImport)
        {
            // The designer assigns no image to the gradient panel, so the images must be set
            // before the label padding below reads the panel image's width.
            this.InitializeComponent();

            this._DoImportButton.Image = Resources.database_save;

            this._GradientPanel.Image = Resources.information;
            this._DownloadFromDB.Image = Resources.package_add;

            // Apply some styles
            Utilities.SetDataGridViewDefaults(this._ToImportDataGridView);
            Utilities.SetDataGridViewDefaults(this._NotImportableDataGridView);
            this._InfoLabel.BackColor = Color.Transparent;

            // Jump the label into position using the padding (yuck)
            this._InfoLabel.Padding = new Padding((this._GradientPanel.ImageLocation.X * 2) + this._GradientPanel.Image.Width,
                                                  this._InfoLabel.Padding.Top,
                                                  this._InfoLabel.Padding.Right,
                                                  this._InfoLabel.Padding.Bottom);

            // Only stored here; the automatic run starts in Shown, once the form is on screen.
            this._AutoImport = autoImport;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the sign zip file.
        /// </summary>
        private string SIGN_ZIP_FILE
        {
            get
            {
                // File name only, with no folder; callers combine it with the folder that should
                // hold the downloaded package.
                return DistributionInfo.DownloadDocs.SIGNS + ".zip";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the FormClosing event of the SignImageImporterForm control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="FormClosingEventArgs"/> instance containing the event data.
        /// </param>
        private void SignImageImporterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including when nothing was extracted. Then the folder is the
            // empty string, Directory.Exists is false and nothing is deleted.
            try
            {
                // Winding down and possibly empty the temp folder
                try
                {
                    // This must run before the delete below, because Directory.Delete without the
                    // recursive flag throws on a folder that still has content. That throw is
                    // caught by the outer handler.
                    SharedUtils.EmptyFolder(this._SignImageryTempFolder);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") emptying temp folder: " + ex.ToHumanReadableString(), typeof(SignImageImporterForm).Name);
                }

                if (Directory.Exists(this._SignImageryTempFolder))
                {
                    // Any failure here is only traced, so closing the form never fails because of
                    // the temp folder.
                    Directory.Delete(this._SignImageryTempFolder);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Emptying/Removing Temp Sign Imagery Folder: " + ex.ToHumanReadableString(), typeof(SignImageImporterForm).Name);
            }
        }

        /// <summary>
        /// Handles the Load event of the SignImageImporterForm control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void SignImageImporterForm_Load(object sender, EventArgs e)
        {
            // With the designer sizes, (932 - 256) / 2 = 338 pixels go to the left pane, which
            // holds the to-import grid.
            try
            {
                // Set up some room for the grids
                var width = this.ClientRectangle.Width - this._PreviewPictureBox.Width;

                // Tweak it a little
                width /= 2;

                // Set it
                this._SplitContainer1.SplitterDistance = width;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void SignImageImporterForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // Runs the download and then the import in order. In auto mode the download
                // handler leaves the import to this call, so the import runs once.
                if (this._AutoImport)
                {
                    this._DownloadFromDB_Click(null, EventArgs.Empty);
                    // Runs after the download has bound the grids; with no grid data source the
                    // import returns without doing anything.
                    this._DoImportButton_Click(null, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Handles the CellFormatting event of the a DataGridView control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellFormattingEventArgs"/> instance containing the event data.
        /// </param>
        private void _DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Display File
            try
            {
                // Every column holds the same ImportableImage object. Column 0 shows its MUTCD and
                // column 1 shows its state as the reason.
                if (e.ColumnIndex == 0)
                {
                    // Get the MUTCD (View of a DataRow of the underlying DataTable)
                    var mutcd = (ImportableImage)e.Value;

                    // Show it nicely, mmmm
                    if (mutcd.MUTCD != null)
                    {
                        e.Value = string.Format("{0} : '{1}'", mutcd.MUTCD.Code, mutcd.MUTCD.Description);
                    }
                    else
                    {
                        // Images that did not match a MUTCD have a null MUTCD and are shown with
                        // this text.
                        e.Value = "No MUTCD";
                    }

                    // Stops the grid from formatting the raw object on its own.
                    e.FormattingApplied = true;
                }
                else if (e.ColumnIndex == 1)
                {
                    // Get the MUTCD (View of a DataRow of the underlying DataTable)
                    var mutcd = (ImportableImage)e.Value;

                    // Show it nicely, mmmm
                    e.Value = mutcd.GetStateString(true);

                    e.FormattingApplied = true;
                }
            }   
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the a DataGridView control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Get the control
                var dgv = (DataGridView)sender;

                // Anything to do?
                if (dgv.DataSource == null)
                {
                    // Selection events also fire while BindGrids clears the data sources.
                    return;
                }

                // MultiSelect is off in both grids, so at most one row is selected.
                if (dgv.SelectedRows == null || dgv.SelectedRows.Count <= 0)
                {
                    return;
                }

                // Get the selected row (View of a DataRow of the underlying DataTable)
                var ii = (ImportableImage)((DataRowView)dgv.SelectedRows[0].DataBoundItem).Row["MUTCD"];

                // Show it
                this.BindPreviewImage(ii);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Handles the Click event of the _DoImportButton control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _DoImportButton_Click(object sender, EventArgs e)
        {
            // Progress
            var previousCursor = this.Cursor;

            try
            {
                // Both early returns below still restore the cursor through the finally block.
                this.Cursor = Cursors.WaitCursor;

                // Anything to do?
                if (_ToImportDataGridView.DataSource == null)
                {
                    return;
                }

                // Output (View of a DataRow of the underlying DataTable)
                var toImportDt = (DataTable)_ToImportDataGridView.DataSource;
                // Both tables are counted because of the checkbox. When "preserve" is checked,
                // rows that are already in the database but importable sit in the not-importable
                // table; when it is unchecked they sit in the to-import table. The sum gives the
                // same count in both modes.
                var notImportableDt = (DataTable)_NotImportableDataGridView.DataSource;

                // Get a result
                var numAlreadyInDBButImportable = toImportDt.AsEnumerable().Count(row => this.IsInDBAndImportable(row));

                // Get a result
                numAlreadyInDBButImportable += notImportableDt.AsEnumerable().Count(row => this.IsInDBAndImportable(row));

                // Auto mode imports with no confirmation.
                if (!this._AutoImport)
                {
                    // Ask the user
                    var caption = string.Format(
                                    "You are about to import {0} sign images into the database.{1}{1}The {2} MUTCDs that have images already in the database will {3}be overwritten.{1}{1}Perform import now?", 
                                    toImportDt.Rows.Count, Environment.NewLine, numAlreadyInDBButImportable, this._PreserveExistingCheckBox.Checked ? "not " : string.Empty);
                    // Custom buttons: Button1 is Cancel and Button2 is Perform Import.
                    var msgbox = new ExceptionMessageBox(caption, "Perform Import Now?", ExceptionMessageBoxButtons.Custom, ExceptionMessageBoxSymbol.Question);

                    msgbox.ShowCheckBox = false;
                    msgbox.ShowToolBar = false;
                    msgbox.SetButtonText("Cancel", "Perform Import");
                    // Perform Import is the default button, so pressing Enter confirms the import.
                    msgbox.DefaultButton = ExceptionMessageBoxDefaultButton.Button2;

                    msgbox.Show(this);

                    // Closing the dialog any other way counts as cancel.
                    if (msgbox.CustomDialogResult != ExceptionMessageBoxDialogResult.Button2)
                    {
                        return;
                    }
                }

                // Only rows in the to-import table are pushed. With "preserve" checked, images
                // already in the database were left out of that table by BindGrids.
                ImportableImage.PushImagesToDatabase(toImportDt.AsEnumerable().Select(row => (ImportableImage)row["MUTCD"]));

                // Done and done
                this.BindGrids(this.__FDChooser.Path);

                // Log
                var values = new object[]
                    {
                        "@ImportName", string.IsNullOrEmpty(this.__FDChooser.Path) ? "From Download" : this.__FDChooser.Path, 
                        "@DataType", "Sign Images", 
                        "@LDCData", false, 
                        "@RSUserName", CoreUtils.GlobalUserInfo.UserName 
                    };
                // Writes to the import history only after the push returned without throwing. An
                // empty chooser path means the images came from the download.
                Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.DBImportHistory_Insert", values);

                // Good news!
                MessageBox.Show(
                    this, 
                    "Sign Images have been successfully loaded.\r\n\r\nIf the Sign Module is open, you will need to close it and reopen to see the updated images.", 
                    "Sign Images Loaded", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Asterisk);

                // Close the form
                if (this._Downloaded)
                {
                    // A download-driven import ends the session. A folder import keeps the form
                    // open with the grids rebound.
                    this.Close();
                }
            }
            catch (Exception ex)
            {   
                ex.DisplayException(this);
            }
            finally
            {
                this.Cursor = previousCursor;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkbox.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _PreserveExistingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox decides which table each already-in-database image lands in, so the
            // grids must be rebuilt.
            var previousCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Rebind; after a download with no folder chosen, use the extracted images
                var rebindPath = this.__FDChooser.Path;
                if (string.IsNullOrEmpty(rebindPath) && this._Downloaded)
                {
                    rebindPath = this._SignImageryTempFolder;
                }

                this.BindGrids(rebindPath);
            }
            catch (Exception ex)
            {   
                ex.DisplayException(this);
            }
            finally
            {
                this.Cursor = previousCursor;
            }
        }

        /// <summary>
        /// Fires when the user picks a folder. The import panel stays hidden until either this or a
        /// download has run.
        /// </summary>
        private void __FDChooser_PathChanged(object sender, EventArgs e)
        {
            var previousCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Rebind
                this.BindGrids(this.__FDChooser.Path);

                // Hides the information panel so the import panel can take its place.
                this._GradientPanel.Visible = false;
                this._ImportTableLayoutPanel.Visible = true;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                this.Cursor = previousCursor;
            }
        }

        private void _DownloadFromDB_Click(object sender, EventArgs e)
        {
            var previousCursor = this.Cursor;

            // The package is downloaded to, and looked for in, the user's temp folder.
            var path = System.IO.Path.GetTempPath();

            try
            {
                var downloader = new DownloadFramework();

                this.Cursor = Cursors.WaitCursor;

                // An existing package in the temp folder is reused and not downloaded again.
                if (System.IO.File.Exists(System.IO.Path.Combine(path, this.SIGN_ZIP_FILE)) == false)
                {
                    downloader.Get(DownloadFramework.DocDownloadType.MANAGED, string.Empty, path, false);
                }

                // BindGrids finds the package in this folder and extracts it to the working
                // folder, so the package file is no longer needed after this call.
                this.BindGrids(path);

                // Deleting the package makes the next download fetch a fresh copy. This plain
                // concatenation works because GetTempPath returns a path ending in a separator.
                System.IO.File.Delete(path + SIGN_ZIP_FILE);

                this._GradientPanel.Visible = false;
                this._ImportTableLayoutPanel.Visible = true;

                this._Downloaded = true;

                // In auto mode the Shown handler runs the import itself.
                if (!this._AutoImport)
                {
                    this._DoImportButton_Click(null, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                this.Cursor = previousCursor;
            }

        }

        /// <summary>
        /// Clears and binds the data grids.
        /// </summary>
        /// <param name="imageryRootPath">
        /// The imagery Root Path.
        /// </param>
        private void BindGrids(string imageryRootPath)
        {
            // Clear it
            this._ToImportDataGridView.DataSource = null;
            // Clearing both sources first means a failure or early return below leaves empty
            // grids, never stale ones.
            this._NotImportableDataGridView.DataSource = null;
            // Also disposes the current preview image. Dispose relies on this when it calls
            // BindGrids(null).
            this.BindPreviewImage(null);

            // A null or empty path only clears the grids and the preview.
            if (string.IsNullOrEmpty(imageryRootPath))
            {
                return;
            }

            // Bail ...
            if (!System.IO.Directory.Exists(imageryRootPath))
            {
                return;
            }

            // let's see if the zip exists in the folder
            var zipFileFullName = Path.Combine(imageryRootPath, this.SIGN_ZIP_FILE);
            // A sign package in the folder takes precedence. The folder's loose images are then
            // ignored and the package contents are used.
            if (System.IO.File.Exists(zipFileFullName))
            {
                // Throwing it all into a temp folder from which to work ..
                this._SignImageryTempFolder = Path.Combine(Path.GetTempPath(), "SignImageryImport");

                // Make the dir if it's not there
                if (!Directory.Exists(this._SignImageryTempFolder))
                {
                    // Every extraction uses this one fixed folder under the temp path, and it is
                    // emptied first. A failure to empty it is only traced, and the extraction
                    // still goes ahead.
                    Directory.CreateDirectory(this._SignImageryTempFolder);
                }

                // Empty it if it's there
                try
                {
                    SharedUtils.EmptyFolder(this._SignImageryTempFolder);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") emptying temp folder: " + ex.ToHumanReadableString(), typeof(SignImageImporterForm).Name);
                }

                // Extract the file out there
                var fz = new FastZip();
                // Extraction errors are not caught here, so they reach the caller's handler.
                fz.ExtractZip(zipFileFullName, this._SignImageryTempFolder, null);  

                // Override the path to Rock the Temp!
                imageryRootPath = this._SignImageryTempFolder;
            }

            // Load it all up for display
            var bl = new ImportableImagesBindingList(imageryRootPath);

            // To import
            // Output
            var dt1 = new DataTable();

            // Columns
            dt1.Columns.Add("MUTCD", typeof(ImportableImage));

            // Data
            IEnumerable<ImportableImage> sl = null;
            // When "preserve" is checked, importable images that are already in the database are
            // kept out of the import.
            if (this._PreserveExistingCheckBox.Checked)
            {
                sl =
                    bl.Where(ii => ((ii.State & ImporatableImageState.Importable) == ImporatableImageState.Importable)
                                   && !((ii.State & ImporatableImageState.AlreadyInDB) == ImporatableImageState.AlreadyInDB));
            }
            else
            {
                // When unchecked, every importable image is imported, overwriting what the
                // database holds.
                sl = bl.Where(ii => ((ii.State & ImporatableImageState.Importable) == ImporatableImageState.Importable));
            }

            foreach (var ii in sl)
            {
                // Everyone deserves a label
                dt1.Rows.Add(ii);
            }

            // Not to import
            // Output
            var dt2 = new DataTable();

            // Columns
            dt2.Columns.Add("MUTCD", typeof(ImportableImage));
            // Both columns hold the same object; CellFormatting renders column 1 as the state
            // string.
            dt2.Columns.Add("Reason", typeof(ImportableImage));

            // Data
            IEnumerable<ImportableImage> sl2 = null;
            // This filter is the exact complement of the one above. Every image lands in exactly
            // one of the two tables.
            if (this._PreserveExistingCheckBox.Checked)
            {
                sl2 =
                    bl.Where(ii => ((ii.State & ImporatableImageState.Importable) != ImporatableImageState.Importable)
                                   || ((ii.State & ImporatableImageState.AlreadyInDB) == ImporatableImageState.AlreadyInDB));
            }
            else
            {
                sl2 = bl.Where(ii => !((ii.State & ImporatableImageState.Importable) == ImporatableImageState.Importable));
            }
            foreach (var ii in sl2)
            {
                ii.GetStateString();
                
                // Everyone deserves a label
                dt2.Rows.Add(new object[] { ii, ii });
            }

            // Bind it to the UI
            this._NotImportableDataGridView.DataSource = dt2;

            // The Reason column takes up the remaining width of the grid.
            this._NotImportableDataGridView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Set the label
            this._NotImportingLabel.Text = "Not Importing: (" + dt2.Rows.Count + " signs)";

            // Bind it to the UI
            this._ToImportDataGridView.DataSource = dt1;

            // The to-import grid has a single column, which takes up the full width.
            this._ToImportDataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Set the label
            this._ImportingLabel.Text = "To Import: (" + dt1.Rows.Count + " signs)";
        }

        /// <summary>
        /// Displays the given image and its details.
        /// </summary>
        /// <param name="ii">
        /// The ii.
        /// </param>
        private void BindPreviewImage(ImportableImage ii)
        {
            // Keep a ref to the old one ..
            var img = this._PreviewPictureBox.Image;

            // Reset
            this._PreviewPictureBox.Image = null;

            // Anything?
            if (img != null)
            {
                // The image is detached from the picture box before it is disposed, so the box
                // never paints a disposed image.
                img.Dispose();
            }

            // Nothing
            img = null;

            // Reset
            this._PreviewTextBox.Text = string.Empty;

            // A null argument only clears the preview.
            if (ii == null)
            {
                return;
            }

            // Load it
            img = ii.GetImageFromDisk();

            // Anything?
            if (img == null)
            {
                // Set it
                this._PreviewTextBox.Text = "No image found.";

                // Bail
                return;
            }

            // Raster or Vector
            var format = "Appears to be a raster image";
            // This only selects the wording; the image is displayed either way.
            if (ii.IsVectorImageFormat)
            {
                format = "Appears to be a vector image";
            }

            // Set it
            this._PreviewPictureBox.Image = img;

            // Set it
            if (ii.MUTCD != null)
            {
                // Format slot 6 is the file location and slot 2 is the line break.
                this._PreviewTextBox.Text =
                    string.Format(
                        "Preview of {0}{2}'{1}'{2}({6}){2}{2}{3}x{4} pixels{2}{5}.", 
                        ii.MUTCD.Code, 
                        ii.MUTCD.Description, 
                        Environment.NewLine, 
                        img.Size.Width, 
                        img.Size.Height, 
                        format, 
                        ii.LocationOnDisk);
            }
            else
            {
                // Same layout as above, but without the code and description, because there is no
                // MUTCD to show.
                this._PreviewTextBox.Text =
                    string.Format("Preview of unmatched MUTCD{0}({4}){0}{0}{1}x{2} pixels{0}{3}.",  
                                    Environment.NewLine, 
                                    img.Size.Width, 
                                    img.Size.Height, 
                                    format,
                                    ii.LocationOnDisk);
            }

            // More?
            if (ii.AdditionalLocationsOnDisk.Count > 0)
            {
                // Extra files found for the same image are listed, and only the main one is
                // previewed.
                this._PreviewTextBox.Text += Environment.NewLine + Environment.NewLine + " Additional Images:" + Environment.NewLine;

                // Print the locations!
                foreach (var imgLocation in ii.AdditionalLocationsOnDisk)
                {
                    this._PreviewTextBox.Text += imgLocation + Environment.NewLine;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not is in DB and importable.
        /// </summary>
        /// <param name="row">
        /// The row.
        /// </param>
        /// <returns>
        /// The is in DB and importable.
        /// </returns>
        private bool IsInDBAndImportable(DataRow row)
        {
            // Every row in both tables has its ImportableImage in the "MUTCD" column.
            var ii = (ImportableImage)row["MUTCD"];

            var isInDB = (ii.State & ImporatableImageState.AlreadyInDB) == ImporatableImageState.AlreadyInDB;

            var isImportable = (ii.State & ImporatableImageState.Importable) == ImporatableImageState.Importable;

            // Both flags must be set. An image that is in the database but not importable is never
            // counted.
            return isInDB && isImportable;
        }

        private void _NotImportingTableLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Grid unbinding and disposing the preview image only happen on an explicit dispose,
            // never from the finalizer.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // Tidying Up
                try
                {
                    // A null path clears both grids and disposes the preview image without
                    // touching the disk.
                    this.BindGrids(null);
                }
                catch (Exception ex)
                {
                    // The failure is only traced, so base.Dispose still runs.
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to unbind the grids: " + ex.ToHumanReadableString(), typeof(SignImageImporterForm).Name);
                }
            }

            // Runs on every path, including after the swallowed exception above.
            base.Dispose(disposing);
        }

        #endregion
    }
}
