/*
 * Exports CRA investment reporting data as one zip file that holds six csv files. The export
 * button builds a file name prefix from the jurisdiction name, asks for a destination folder, then
 * calls CreateOutputFile. That method runs the load-and-export work through a
 * LongProcessStatusForm and writes the zip into a fixed temp folder. Only when it returns true is
 * the zip moved to the chosen folder, the temp folder removed and the form closed; on failure the
 * form stays open for another try.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using ICSharpCode.SharpZipLib.Zip;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>
    /// Implements form to export CRA Data to csv
    /// </summary>
    public partial class CRAInvestmentReportingDataForm : RSLDCBaseForm
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public CRAInvestmentReportingDataForm()
        {
            InitializeComponent();

            _ExportButton.Image = Properties.Resources.Export;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            // Makes Escape trigger Cancel and Enter trigger Export.
            this.CancelButton = _CancelButton;
            this.AcceptButton = _ExportButton;
            IncreaseDecreaseDefaultFont = 2;

        }

        #endregion
        #region Events

        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Strips spaces and closing parentheses, turns opening parentheses into hyphens,
                // then appends a hyphen. For example, a jurisdiction named "Alpha County (North)"
                // gives the prefix "AlphaCounty-North-", which starts the zip name and every csv
                // name.
                var targetBaseFileName = CoreDBUtils.CurrentFWVersionInfo.JurisdictionName
                    .Replace(" ", string.Empty).Replace("(", "-").Replace(")", string.Empty) + "-";

                //Ask user for select folder, defaulting to MyDocuments
                var targetFolder = string.Empty;

                using (var folderDialog = new FolderBrowserDialog())
                {
                    folderDialog.Description = @"Select a folder to save the Roadsoft Export to:";
                    var myDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    folderDialog.SelectedPath = myDocs;
                    folderDialog.ShowNewFolderButton = true;
                    // Cancelling returns before any file is created or deleted.
                    if (folderDialog.ShowDialog(this) == DialogResult.Cancel) return;

                    targetFolder = folderDialog.SelectedPath;
                }

                // The same temp folder is reused on every run, so CreateOutputFile empties it
                // first.
                var tempFolder = Path.Combine(System.IO.Path.GetTempPath(), "RSCRAExport");

                Directory.CreateDirectory(tempFolder); //Creates if it doesn't exist, ignores if it does

                var zippedFile = Path.Combine(tempFolder, targetBaseFileName + "CRAData.zip");
                // The target keeps the zip's file name, e.g. "AlphaCounty-North-CRAData.zip"
                // inside the chosen folder.
                var targetFileName = Path.Combine(targetFolder, Path.GetFileName(zippedFile));

                // File.Move fails if the destination already exists, so an older export with the
                // same name is removed first; File.Delete does nothing when the file is missing.
                File.Delete(targetFileName);

                // Errors inside the export are shown by CreateOutputFile itself, so a false result
                // just leaves the dialog open.
                if (CreateOutputFile(targetBaseFileName, tempFolder, zippedFile))
                {
                    File.Move(zippedFile, targetFileName);

                    MessageBox.Show(this, @"Your file can be found in " + targetFileName + @".", @"CRA Data Export",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    //Silently attempts to delete the temp folder used for creating ZIP, if an exception
                    //is thrown, writes to trace log
                    try { Directory.Delete(tempFolder, true); } catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") removing temp files: " +
                                        ex, "CRAInvestmentReportingDataForm");
                    }

                    this.Close();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion
        #region Private Methods

        private bool CreateOutputFile(string baseFileName,string tempFolder, string zippedFile)
        {
            bool allGood = false;                

            var di = new DirectoryInfo(tempFolder);

            // Deletes top-level files left by earlier runs; without this, csv files from an
            // earlier export (for example for another jurisdiction) would match the zip filter and
            // end up in the new zip.
            foreach (FileInfo fi in di.GetFiles()) //Clears temp folder (from prev executions)
            {
                fi.Delete(); 
            }

            // Declared before the lambda and assigned after it; the lambda captures the variable,
            // so when it runs it reads the status form created below.
            LongProcessStatusForm statusForm = null;

            //We use ThreadStart (vs ParameterizedThreadStart) because no params to pass in
            ThreadStart workerThreadStart = new ThreadStart(() =>
            {
                try
                {
                    statusForm.SetSubStatus(@"Loading data...");

                    // The stored procedure is filtered by the jurisdiction code and must return at
                    // least six result tables in the order of the CRATables members, because each
                    // is read by index below; a missing table throws and is reported by the catch.
                    var ds = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        @"dbo.RALLANEX_CRAInvestmentReportingData",
                        120, @"@OwnerCo", CoreDBUtils.CurrentFWVersionInfo.JurisdictionCode);

                    //Export tables to files in temp folder:
                    var filename = baseFileName + CRATables.SurfTypeFedAid + ".csv";

                    statusForm.SetSubStatus(@"Exporting " + filename + @"...");

                    // Each table is written to its own csv in the temp folder, named by the prefix
                    // plus the enum member name, e.g. "AlphaCounty-North-SurfTypeFedAid.csv".
                    CoreUtils.ExportDataTableToTxtCsvColumn
                        (ds.Tables[0], Path.Combine(tempFolder, filename), @",", @"csv", true);

                    filename = baseFileName + CRATables.SurfTypeNonFedAid + ".csv";

                    statusForm.SetSubStatus(@"Exporting " + filename + @"...");

                    CoreUtils.ExportDataTableToTxtCsvColumn
                        (ds.Tables[1], Path.Combine(tempFolder, filename), @",", @"csv", true);

                    filename = baseFileName + CRATables.PASERRatingBySurfFedAid + ".csv";

                    statusForm.SetSubStatus(@"Exporting " + filename + @"...");

                    CoreUtils.ExportDataTableToTxtCsvColumn
                        (ds.Tables[2], Path.Combine(tempFolder, filename), @",", @"csv", true);

                    filename = baseFileName + CRATables.PASERRatingBySurfNonFedAid + ".csv";

                    statusForm.SetSubStatus(@"Exporting " + filename + @"...");

                    CoreUtils.ExportDataTableToTxtCsvColumn
                        (ds.Tables[3], Path.Combine(tempFolder, filename), @",", @"csv", true);

                    filename = baseFileName + CRATables.IBRRatingBySurfFedAid + ".csv";

                    statusForm.SetSubStatus(@"Exporting " + filename + @"...");

                    CoreUtils.ExportDataTableToTxtCsvColumn
                        (ds.Tables[4], Path.Combine(tempFolder, filename), @",", @"csv", true);

                    filename = baseFileName + CRATables.IBRRatingBySurfNonFedAid + ".csv";

                    statusForm.SetSubStatus(@"Exporting " + filename + @"...");

                    CoreUtils.ExportDataTableToTxtCsvColumn
                        (ds.Tables[5], Path.Combine(tempFolder, filename), @",", @"csv", true);

                    statusForm.SetSubStatus(@"Compressing data...");
                    #region Create ZIP

                    FastZip fz = new FastZip();

                    // Builds the zip inside the same folder it compresses; the +\.csv$ filter with
                    // recursion keeps only csv files, so the zip being written is not added to
                    // itself.
                    fz.CreateZip(zippedFile, tempFolder, true, @"+\.csv$");

                    #endregion

                    // Set only after every csv file and the zip are written; any exception leaves
                    // it false.
                    allGood = true;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            });

            statusForm = new LongProcessStatusForm(workerThreadStart, @"Exporting CRA Investment Reporting Data...");
            
            Cursor = Cursors.WaitCursor;

            // Blocks until the status form closes, and the wait cursor shows for that whole time;
            // allGood is read only after this returns.
            statusForm.ShowDialog(this);

            Cursor = Cursors.Default;

            return allGood;
        }
  
        #endregion
    }
}
