/*
 * A dialog that lets the user pick a mileage type and a rating method for unpaved roads, then
 * exports a fixed series of asset management plan reports as CSV files into a folder the user
 * chooses. The Export click clears a temp folder and calls CreateOutputFile, which runs a delegate
 * under a status dialog. For each report, that delegate loads a named filter from the database
 * into the shared filter builder, has the report engine build its data table, and writes the table
 * to CSV in the temp folder. The collected file names are then copied to the chosen folder. The
 * property grid edits MileType and UnpavedType, whose backing fields the export reads.
 */
using DALRINOR.Common.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.SmartPropertyGrid;
using System.Diagnostics;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.TalvaDor.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public class RALLANEXAssetManagementPlanAutomatedForm : RSLDCBaseForm
    {
        #region private variables and members
        /// <summary>
        /// Shared by every report: its ReportDataTable holds only the result of the latest
        /// GenerateReportData call, which SaveToFile reads, so each generate must be followed by
        /// its save before the next generate.
        /// </summary>
        AMPlanTemplateReportEngine _ReportEngine;
        /// <summary>
        /// Reloaded by LoadFilter before every report and passed to the engine, so each report sees
        /// only the filter loaded just before it.
        /// </summary>
        private FilterBuilder _FilterBuilder;
        /// <summary>
        /// Read only to learn the jurisdiction type, which picks the "County" or "City" variant of
        /// the filter names.
        /// </summary>
        private ViewManager _ViewManager;
        private string _SavedFolder;
        private string _TempFolder;
        private List<string> MileageTypes { get; } = new List<string>() { "Centerline", "Lane" };
        private const string _USEIBR = "Use IBR for unpaved";
        private const string _USEPASER = "Use PASER for unpaved";
        /// <summary>
        /// Built from the same constants that CreateOutputFile compares against, so the text chosen
        /// in the grid matches the test exactly.
        /// </summary>
        private List<string> UnpavedTypes { get; } = new List<string>() { _USEIBR, _USEPASER };
        /// <summary>
        /// Accumulates the CSV names SaveToFile writes; the copy step moves exactly these names
        /// from the temp folder to the output folder.
        /// </summary>
        private List<string> _Files = new List<string>();
        private string _MileType;
        private string _UnpavedType;
        
        #endregion

        #region constructor and public methods and properties 
        /// <summary>
        /// Wires the button images, makes Enter and Escape act as Export and Cancel, and builds the
        /// options grid, which also sets the default option values.
        /// </summary>
        public RALLANEXAssetManagementPlanAutomatedForm(AMPlanTemplateReportEngine reportEngine, FilterBuilder filterBuilder, ViewManager viewManager)
        {
            InitializeComponent();

            _ReportEngine = reportEngine;
            _FilterBuilder = filterBuilder;
            _ViewManager = viewManager;

            _ExportButton.Image = Resources.Export;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            CancelButton = _CancelButton;
            AcceptButton = _ExportButton;

            IncreaseDecreaseDefaultFont = 2;
            _OptionsPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            SetupReportOptions();
        }

        /// <summary>
        /// Bound by name to a grid row; the grid offers the values in MileageTypes, and the
        /// equality check only skips assigning an unchanged value.
        /// </summary>
        public string MileType
        {
            [DebuggerStepThrough]
            get => _MileType;
            set
            {
                if (_MileType != value)
                {
                    _MileType = value;
                }
            }
        }

        /// <summary>
        /// Bound by name to the "Unpaved Ratings" grid row; CreateOutputFile compares the backing
        /// field with _USEPASER to decide whether PASER data replaces IBR data.
        /// </summary>
        public string UnpavedType
        {
            [DebuggerStepThrough]
            get => _UnpavedType;
            set
            {
                if (_UnpavedType != value)
                {
                    _UnpavedType = value;
                }
            }
        }
        #endregion
        #region Control Event Handlers

        /// <summary>
        /// Asks for an output folder, empties the temp folder, runs the export, and closes the form
        /// only when every report was written and copied.
        /// </summary>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                string outputFolder = string.Empty;

                // Have the user pick a directory to place the output file
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    fbd.Description = "Select a folder to save the Roadsoft Export to:";

                    // Set the Select button to Documents so the user can make a new folder easily
                    string ppath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Opens the browser at the user's Documents folder.
                    fbd.SelectedPath = ppath;
                    fbd.ShowNewFolderButton = true;

                    // Cancelling returns before the temp folder or any state is touched.
                    if (fbd.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        outputFolder = fbd.SelectedPath;
                    }
                }

                // A fixed folder name under the user's temp path; CreateDirectory succeeds when
                // the folder already exists, and the loop removes its top-level files left by an
                // earlier run (subfolders stay).
                _TempFolder = Path.Combine(Path.GetTempPath(), "AMPExport");
                Directory.CreateDirectory(_TempFolder);

                var tdi = new DirectoryInfo(_TempFolder);
                foreach (var file in tdi.GetFiles())
                {
                    file.Delete();
                }

                // Must be set before CreateOutputFile, because the export delegate copies into
                // _SavedFolder.
                _SavedFolder = outputFolder;

                // On failure the delegate has already shown the error, so the form simply stays
                // open for another try.
                if (CreateOutputFile())
                {
                    MessageBox.Show(this, "Your files can be found in: " + _SavedFolder + ".", "AMP Data Export",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                    try
                    {
                        // A failed temp cleanup is only traced, so it cannot turn a finished
                        // export into an error.
                        Directory.Delete(_TempFolder, true);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) removing temp files: {ex}", nameof(RALLANEXAssetManagementPlanAutomatedForm));
                    }

                    Close();
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the folder dialog and the temp-folder setup.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Runs individual reports through the Report Engine and exports the files
        /// </summary>
        /// <returns>A boolean that indicates if the export was successful</returns>
        private bool CreateOutputFile()
        {
            // Captured by the delegate and set to true only after the last copy, so any exception
            // leaves it false.
            bool allGood = false;
            _ReportEngine.MileType = _MileType;
            // Still null when the delegate is created; the delegate reads the variable only when
            // it runs, after the assignment below.
            LongProcessStatusForm statusForm = null;

            // Each block follows the same order: set the status text, load the filter, set any
            // group-by, generate, then save under a distinct file name.
            ThreadStart newThreadDelegate = delegate ()
            {
                try
                {
                    statusForm.SetSubStatus("Loading data...");

                    // Filter names in the database carry this label, e.g. "AM Plan Base (City) +
                    // Paved" for a local agency.
                    string twpLabel = "County";
                    if(_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == DALRINOR.Roadsoft.Shared.PCL.FWJurisdictionType.LocalAgency)
                    {
                        twpLabel = "City";
                    }

                    statusForm.SetSubStatus("Exporting Surface Type Mileage by Jurisdiction...");
                    // Surftwp templates
                    LoadFilter($"AM Plan Base ({twpLabel})");
                    _ReportEngine.GenerateReportData("SurfTwp_AMP", _FilterBuilder);
                    SaveToFile("SurfTwp");


                    statusForm.SetSubStatus("Exporting Legal System Mileage by Jurisdiction...");
                    // Act51twp templates
                    LoadFilter($"AM Plan Base ({twpLabel})");
                    _ReportEngine.GenerateReportData("Act51Twp_AMP", _FilterBuilder);
                    SaveToFile("Act51Twp");

                    statusForm.SetSubStatus("Exporting Legal System Mileage by Jurisdiction (NHS)...");
                    // Act51twp templates on NHS
                    LoadFilter($"AM Plan Base ({twpLabel}) + On NHS");
                    _ReportEngine.GenerateReportData("Act51Twp_AMP", _FilterBuilder);
                    SaveToFile("Act51TwpNHS");

                    statusForm.SetSubStatus("Exporting Latest PASER Rating Mileage Summary (Legal System)...");
                    //LatestSurfSum templates
                    LoadFilter($"AM Plan Base ({twpLabel}) + Paved");
                    // Group-by settings persist on the engine between reports, so each block sets
                    // the one its template uses.
                    _ReportEngine.LatestSurfSumGroupBy = "Legal System";
                    _ReportEngine.GenerateReportData("LatestSurfSum_AMP", _FilterBuilder);
                    SaveToFile("LatestSurfSum");

                    statusForm.SetSubStatus("Exporting Latest PASER Rating Mileage Summary (City/Twp)...");
                    LoadFilter($"AM Plan Base ({twpLabel}) + Paved");
                    _ReportEngine.LatestSurfSumGroupBy = "City/Twp";
                    _ReportEngine.GenerateReportData("LatestSurfSum_AMP", _FilterBuilder);
                    SaveToFile("LatestSurfSumTwp");

                    statusForm.SetSubStatus("Exporting Latest PASER Rating Mileage Summary (Legal System on NHS)...");
                    LoadFilter($"AM Plan Base ({twpLabel}) + On NHS");
                    _ReportEngine.LatestSurfSumGroupBy = "Legal System";
                    _ReportEngine.GenerateReportData("LatestSurfSum_AMP", _FilterBuilder);
                    SaveToFile("LatestSurfSumNHS");

                    statusForm.SetSubStatus("Exporting Surface Rating Mileage Summary for a Range of Years...");
                    // Rtgsumrange templates
                    LoadFilter($"AM Plan Base ({twpLabel}) + Paved");
                    _ReportEngine.RtgSumGroupBy = "Legal System";
                    _ReportEngine.GenerateReportData("RtgSumRange_AMP", _FilterBuilder);
                    SaveToFile("RtgSumRange");

                    statusForm.SetSubStatus("Exporting Latest Inventory Based Rating (IBR) Mileage Summary...");
                    //latestibrsum templates
                    LoadFilter($"AM Plan Base ({twpLabel}) + Unpaved");
                    _ReportEngine.LatestIBRSumGroupBy = "City/Twp";
                    // This IBR table is saved only if the PASER branch below is skipped; otherwise
                    // the LatestSurfSum result replaces it, and LatestIBRSum.csv then holds PASER
                    // data grouped by City/Twp under the unpaved filter.
                    _ReportEngine.GenerateReportData("LatestIBRSum_AMP", _FilterBuilder);

                    if (_UnpavedType == _USEPASER)
                    {
                        statusForm.SetSubStatus("...Using PASER for Unpaved...");
                        _ReportEngine.LatestSurfSumGroupBy = "City/Twp";
                        _ReportEngine.GenerateReportData("LatestSurfSum_AMP", _FilterBuilder);
                    }

                    SaveToFile("LatestIBRSum");

                    statusForm.SetSubStatus("Moving files...");
                    // Copies overwrite files of the same name in the output folder.
                    foreach (var fName in _Files)
                    {
                        File.Copy(Path.Combine(_TempFolder, fName), Path.Combine(_SavedFolder, fName), true);
                    }

                    allGood = true;
                }
                catch (Exception e)
                {
                    // Shows the error from inside the delegate; allGood stays false, so the caller
                    // keeps the form open.
                    CommonUtils.DisplayException(e, this);
                }
            };
            statusForm = new LongProcessStatusForm(newThreadDelegate, "Exporting Asset Management Plan Data...");
            Cursor = Cursors.WaitCursor;
            // ShowDialog blocks this method until the status dialog closes, and allGood is then
            // returned as the delegate left it.
            statusForm.ShowDialog(this);
            Cursor = Cursors.Default;
            return allGood;
        }

        /// <summary>
        /// Loads a filter from the database via filter name
        /// </summary>
        /// <param name="filterName"></param>
        private void LoadFilter(string filterName)
        {
            // Looks up the filter's ID by its exact name; short.Parse throws when the returned
            // text is not a number in short range, and that ends the whole export through the
            // delegate's catch.
            var sql = @"SELECT ID FROM dbo.Filter WHERE Name = @FilterName";
            short filterId = short.Parse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, new object[] { "@FilterName", filterName } ).ToSafeString());
            _FilterBuilder.Load(filterId);
        }

        /// <summary>
        /// Makes a field CSV-safe by removing every double quote and line break, then quoting only
        /// when a comma remains. Because embedded quotes are gone, no quote doubling is needed.
        /// Example: He said "a,b" CRLF ok becomes He said a,b ok after the replacements, then "He
        /// said a,b ok" because of the comma.
        /// </summary>
        private string FixStringForCSVExport(string val)
        {
            string unicodeNewline1;
            string unicodeNewline2;

            unicodeNewline1 = ((char)0x2028).ToString();
            unicodeNewline2 = ((char)0x2029).ToString();

            // Environment.NewLine is replaced with a space before lone CR and LF are removed, so a
            // CRLF pair keeps the words apart, while stray CR or LF characters join them.
            string Result = val.Replace("\"", string.Empty).Replace(Environment.NewLine, " ").Replace("\n", string.Empty).Replace("\r", string.Empty).
                Replace(unicodeNewline1, string.Empty).Replace(unicodeNewline2, string.Empty);

            if (Result.Contains(","))
            {
                Result = "\"" + Result + "\"";
            }

            return Result;
        }

        /// <summary>
        /// Saves report data to a temp file
        /// </summary>
        /// <param name="exportFile"></param>
        private void SaveToFile(string exportFile)
        {
            var dataDelimiter = ",";
            // Writes into the temp folder; the copy to the output folder happens later, in
            // CreateOutputFile.
            var finalFilePath = Path.Combine(_TempFolder, exportFile + ".csv");

            List<string> columns = new List<string>();
            foreach (DataColumn item in _ReportEngine.ReportDataTable.Columns)
            {
                columns.Add(item.ColumnName);
            }

            var fileBuilder = new System.Text.StringBuilder();
            string hdrLine = string.Empty;
            // Header names are joined as they are, without passing through FixStringForCSVExport.
            for (int count = 0; count < columns.Count; count++)
            {
                if (!hdrLine.IsNullOrEmpty())
                {
                    hdrLine += dataDelimiter;
                }
                hdrLine += columns[count];
            }
            fileBuilder.AppendLine(hdrLine);

            foreach (DataRow row in _ReportEngine.ReportDataTable.Rows)
            {
                string dataLine = string.Empty;

                for (int count = 0; count < columns.Count; count++)
                {
                    string val = string.Empty;
                    // DateTime columns keep only the date as yyyy-MM-dd after a round trip through
                    // text; a value whose text does not parse gives an empty field.
                    if (_ReportEngine.ReportDataTable.Columns[count].DataType == typeof(DateTime))
                    {
                        DateTime dateValue;
                        if (DateTime.TryParse(row[columns[count]].ToSafeString(), out dateValue))
                        {
                            val = dateValue.Date.ToString("yyyy-MM-dd");
                        }
                    }
                    else
                    {
                        val = row[columns[count]].ToSafeString();
                    }
                    val = FixStringForCSVExport(val);

                    dataLine += val;
                    // The delimiter goes between fields, never after the last one.
                    if (count < columns.Count - 1)
                    {
                        dataLine += dataDelimiter;
                    }
                }
                fileBuilder.AppendLine(dataLine);
            }
            // Overwrites any earlier file with this name; WriteAllText writes UTF-8 without a byte
            // order mark.
            File.WriteAllText(finalFilePath, fileBuilder.ToString());
            // Recorded only after a successful write, so the copy step never looks for a file that
            // was not created.
            _Files.Add(exportFile + ".csv");
        }

        #endregion

        #region private methods
        /// <summary>
        /// Sets the defaults before building the grid, so the two list rows open showing Centerline
        /// and IBR.
        /// </summary>
        private void SetupReportOptions()
        {
            try
            {
                MileType = "Centerline";
                UnpavedType = _USEIBR;
                _OptionsPropertyGrid.Clear();

                PropertyEnumerator cat = _OptionsPropertyGrid.AppendRootCategory(0, "Report Options");

                // The string list supplies the choices shown by the "list" feel, and the row reads
                // and writes the property named MileType on this form.
                _OptionsPropertyGrid.AppendProperty(cat, 0, "Mileage Type", this, "MileType", String.Empty,
                        new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(MileageTypes)).Property.Feel = _OptionsPropertyGrid.GetRegisteredFeel("list");

                _OptionsPropertyGrid.AppendProperty(cat, 0, "Unpaved Ratings", this, "UnpavedType", String.Empty,
                        new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(UnpavedTypes)).Property.Feel = _OptionsPropertyGrid.GetRegisteredFeel("list");

                _OptionsPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Designer code
        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private TextBox _TextBox1;
        private Button _ExportButton;
        private Button _CancelButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _OptionsPropertyGrid;

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three rows: a read-only info text from resources spanning all columns, the
        /// options grid, and the Export and Cancel buttons in the last two columns.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RALLANEXAssetManagementPlanAutomatedForm));
            this._TableLayoutPanel = new TableLayoutPanel();
            this._OptionsPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._ExportButton = new Button();
            this._CancelButton = new Button();
            this._TextBox1 = new TextBox();
            this._TableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this._OptionsPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 18.18182F));
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 81.81818F));
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._TextBox1, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._OptionsPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._ExportButton, 1, 2);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 2);
            this._TableLayoutPanel.Dock = DockStyle.Fill;
            this._TableLayoutPanel.Location = new Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize, 50F));
            this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.Size = new Size(813, 221);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _OptionsPropertyGrid
            // 
            this._OptionsPropertyGrid.BorderStyle = BorderStyle.None;
            this._OptionsPropertyGrid.CommentsHeight = 60;
            this._OptionsPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            this._OptionsPropertyGrid.Dock = DockStyle.Fill;
            this._OptionsPropertyGrid.GridColor = Color.LightSteelBlue;
            this._OptionsPropertyGrid.Location = new Point(346, 3);
            this._OptionsPropertyGrid.Name = "_OptionsPropertyGrid";
            this._OptionsPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._OptionsPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            this._OptionsPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            this._OptionsPropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            this._TableLayoutPanel.SetColumnSpan(this._OptionsPropertyGrid, 3);
            this._OptionsPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            this._OptionsPropertyGrid.Size = new Size(409, 216);
            this._OptionsPropertyGrid.TabIndex = 2;
            this._OptionsPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Cycle;
            this._OptionsPropertyGrid.Text = "propertyGrid1";
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = AnchorStyles.Right;
            this._ExportButton.Location = new Point(653, 195);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Size = new Size(75, 23);
            this._ExportButton.TabIndex = 5;
            this._ExportButton.Text = "Export";
            this._ExportButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new EventHandler(this._ExportButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = AnchorStyles.Left;
            this._CancelButton.Location = new Point(734, 195);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new Size(75, 23);
            this._CancelButton.TabIndex = 6;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new EventHandler(this._CancelButton_Click);
            // 
            // _TextBox1
            // 
            this._TableLayoutPanel.SetColumnSpan(this._TextBox1, 3);
            this._TextBox1.BackColor = SystemColors.Info;
            this._TextBox1.Dock = DockStyle.Fill;
            this._TextBox1.Location = new Point(3, 16);
            this._TextBox1.Multiline = true;
            this._TextBox1.Name = "_TextBox1";
            this._TextBox1.ReadOnly = true;
            this._TextBox1.Size = new Size(507, 73);
            this._TextBox1.TabIndex = 1;
            this._TextBox1.TabStop = false;
            this._TextBox1.Text = resources.GetString("_TextBox1.Text");
            // 
            // RALLANEXAssetManagementPlanAutomatedForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(513, 221);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = Resources.report_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RALLANEXAssetManagementPlanAutomatedForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Asset Management Plan Reporting (automated export)";
            ((ISupportInitialize)(this._OptionsPropertyGrid)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
