/*
 * Lets the user pick crash-data years to import into the database. When the form is shown, it
 * reads the years already loaded and then lists the files in the directory of the given
 * distribution file, using that file's name as the search pattern. Each file gives a year from the
 * last four characters of its name. Rows are bound to CrashYearInfo objects: years not yet loaded
 * start checked, and loaded years show "loaded". Import Selected passes only checked, unloaded
 * files to ShapeCreator under a modal progress dialog, and the form closes with OK when the import
 * reports success.
 */
using C1.Win.C1SuperTooltip;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.Properties;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash
{
    public class ImportCrashForm : RSLDCBaseForm
    {
        #region private vars

        /// <summary>
        /// FullFileName supplies both the directory that PopulateCrashYearsGrid searches and the
        /// file-name pattern it searches for.
        /// </summary>
        private DistributionFileInfo _CrashFileInfo;
        /// <summary>
        /// Replaced by a new list on every population and null until Form_Shown first fills it; the
        /// menu and OK handlers enumerate it, and any exception there goes to DisplayException.
        /// </summary>
        private BindingList<CrashYearInfo> _CrashYearInfoList;
        /// <summary>
        /// Read only in Form_Shown, so a repopulation after Check for Updated Data uses the same
        /// set of loaded years.
        /// </summary>
        private List<int> _YearsLoadedList;

        #endregion

        #region Instances members

        #region designer generated code
        private System.ComponentModel.IContainer components;

        private TableLayoutPanel _TableLayoutPanel_;
        private DataGridView _CrashYearGrid;
        private Button _CheckUpdatesButton;
        private Button _OKButton;
        private Button _CancelButton;
        private StatusStrip _StatusStrip;
        private ToolStripStatusLabel _StatusStripLabel;
        private TextBox textBox1;
        private ToolStripStatusLabel _StatusStripSpacer;
        private DataGridViewTextBoxColumn _gColCrashYear;
        private DataGridViewCheckBoxColumn _gColImport;
        private DataGridViewTextBoxColumn _gcolPresent;
        private TextBox _InstructionsTextBox;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private C1SuperTooltip _SuperTooltip;
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripMenuItem _MenuItemSelectLast5;
        private ToolStripMenuItem _MenuItemSelectAll;
        private ToolStripMenuItem _MenuItemClearSelection;
        private ToolStripProgressBar _StatusStripProgressBar;
        #endregion designer generated code

        #region Constructor(s)

        /// <summary>
        /// Only the designer columns appear, because AutoGenerateColumns is off and they bind by
        /// DataPropertyName; the grid itself is filled later, in Form_Shown.
        /// </summary>
        public ImportCrashForm(DistributionFileInfo crashFileInfo)
        {
            this.InitializeComponent();
            this._CheckUpdatesButton.Image = Roadsoft.Crash.Properties.Resources.Web_Download;
            this._OKButton.Image = Roadsoft.Crash.Properties.Resources.ImportToDatabase_16x16;
            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            this._CrashYearGrid.AutoGenerateColumns = false;
            this._CrashYearGrid.SetDataGridViewDefaults();
            this._CrashFileInfo = crashFileInfo;
            this._StatusStrip.Visible = false;

        }

        #endregion Constructor(s)

        #region Event handlers


        private void _CheckUpdatesButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is rebuilt from disk only when GetData returns true.
                if (FrameworkLoadForm.GetData(this, FrameworkLoadType.Crash, CoreDBUtils.CurrentFWVersionInfo))
                {
                    this.PopulateCrashYearsGrid();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }

        private void _MenuItemSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (CrashYearInfo yearInfo in this._CrashYearInfoList)
                {
                    // The Import setter raises PropertyChanged, which lets the bound grid redraw
                    // the checkboxes without a rebind.
                    yearInfo.Import = true;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _MenuItemSelectLast5_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first unchecks rows outside the last five. Skip keeps the last five in
                // list order, which is GetFiles order: with 8 rows it skips 3, and with 3 rows it
                // skips Max(0, -2) = 0, so all rows are selected.
                this._MenuItemClearSelection_Click(null, EventArgs.Empty);
                foreach (CrashYearInfo yearInfo in this._CrashYearInfoList.Skip(Math.Max(0, this._CrashYearInfoList.Count - 5)))
                {
                    yearInfo.Import = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _MenuItemClearSelection_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (CrashYearInfo yearInfo in this._CrashYearInfoList)
                {
                    yearInfo.Import = false;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked rows whose year is already loaded are dropped, so checking a "loaded"
                // row has no effect.
                List<CrashYearInfo> yearsToImportList = this._CrashYearInfoList.Where(y => y.Import && !y.DataPresent).ToList();
                if (yearsToImportList.Count == 0)
                {
                    // With nothing to import, a tooltip shows for 3000 ms and the form stays open.
                    this._SuperTooltip.Show("No new crash data selected to import.", _OKButton, 3000);
                    return;
                }

                this.ImportSelectedCrashYears(yearsToImportList);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CrashYearGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "_gcolPresent")
            {
                // Turns the bound DataPresent bool into text; the cast assumes the column stays
                // bound to a bool.
                e.Value = (bool)e.Value ? "loaded" : String.Empty;
                e.FormattingApplied = true;
            }

        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Must run before PopulateCrashYearsGrid, which calls Contains on this list for
                // every file.
                this._YearsLoadedList = CoreDBUtils.GetCrashYearsLoaded();
                this.PopulateCrashYearsGrid();

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion Event handlers

        #region private methods

        private void ImportSelectedCrashYears(List<CrashYearInfo> yearsToImportList)
        {
            bool allGood = true;
            // A new ShapeCreator is made on each call, so the status handler below is attached
            // only once per import.
            ShapeCreator creator = new ShapeCreator();

            // The lambdas read statusForm when they run, and by then the assignment below has set
            // it.
            LongProcessStatusForm statusForm = null;

            ThreadStart ts = () =>
                {
                    creator.ShapeCreatorStatusUpdated +=
                        (object sender, ShapeCreatorEventArgs e) =>
                        {
                            if (!e.Status.IsNullOrEmpty())
                            {
                                // Sub-status text is set directly, while the progress value is
                                // routed through DoOnUIThread.
                                statusForm.SetSubStatus(e.Status);
                            }
                            this.DoOnUIThread(() =>
                                {
                                    statusForm.UpdateProgress(e.PctDone);
                                }, false);
                        };
                    List<String> yearsListAsString = yearsToImportList.Select(y => y.FileName).ToList();
                    // The captured allGood is written here and read only after ShowDialog returns.
                    allGood = creator.ImportCrashData(yearsListAsString, false);
                };

            statusForm = new LongProcessStatusForm(ts, "Importing Crash Data") { Text = "Importing Crash Data" };
            this.Cursor = Cursors.WaitCursor;
            // ShowDialog blocks until the status dialog closes, so the cursor reset and the
            // allGood check come after the work.
            statusForm.ShowDialog(this);
            this.Cursor = Cursors.Default;

            // On failure the form stays open with its list unchanged, so the user can try again.
            if (allGood)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void PopulateCrashYearsGrid()
        {
            // Detaches the old list before a new one is built and bound.
            this._CrashYearGrid.DataSource = null;

            this._CrashYearInfoList = new BindingList<CrashYearInfo>();

            foreach (String crashFilename in System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(this._CrashFileInfo.FullFileName),
                System.IO.Path.GetFileName(this._CrashFileInfo.FullFileName), System.IO.SearchOption.TopDirectoryOnly))
            {
                String justFile = System.IO.Path.GetFileNameWithoutExtension(crashFilename);
                int year = 0;
                // For a name such as "Crash2019", the last four characters "2019" parse to 2019; a
                // name ending in non-digits fails TryParse and is skipped. A name shorter than
                // four characters makes Substring throw, which the caller's handler displays.
                if (Int32.TryParse(justFile.Substring(justFile.Length - 4, 4), out year))
                {
                    // Import starts as the inverse of DataPresent, so only unloaded years are
                    // pre-checked.
                    this._CrashYearInfoList.Add(new CrashYearInfo(year, !this._YearsLoadedList.Contains(year), this._YearsLoadedList.Contains(year), crashFilename));
                }
            }
            this._CrashYearGrid.DataSource = this._CrashYearInfoList;
        }
        /// <summary>
        /// Enables or disables the grid and the three buttons together, routed through
        /// DoOnUIThread.
        /// </summary>
        private void ToggleControls(bool enabled)
        {
            this.DoOnUIThread(() =>
                {
                    this._CrashYearGrid.Enabled = enabled;
                    this._CheckUpdatesButton.Enabled = enabled;
                    this._OKButton.Enabled = enabled;
                    this._CancelButton.Enabled = enabled;
                }, false);
        }
        #endregion private methods

        /// <summary>
        /// Row model for the grid; implementing INotifyPropertyChanged lets the BindingList pass
        /// Import changes to the checkbox column.
        /// </summary>
        private class CrashYearInfo : INotifyPropertyChanged
        {
            bool _Import;

            public int CrashYear { get; private set; }

            public bool Import
            {
                get
                {
                    return this._Import;
                }
                set
                {
                    // The event is raised only on a real change, so setting the same value
                    // repeatedly causes no redraws.
                    if (this._Import != value)
                    {
                        this._Import = value;
                        this.OnPropertyChanged("Import");
                    }
                }
            }

            public bool DataPresent { get; private set; }
            /// <summary>
            /// Hidden from binding property lists; it only carries the path that ImportCrashData
            /// receives.
            /// </summary>
            [Browsable(false)]
            public String FileName { get; private set; }

            public CrashYearInfo(int crashYear, bool import, bool dataPresent, String fileName)
            {
                this.CrashYear = crashYear;
                // Sets the field rather than the property, so construction raises no
                // PropertyChanged.
                this._Import = import;
                this.DataPresent = dataPresent;
                this.FileName = fileName;
            }           
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the handler to a local keeps it from becoming null between the check and
                // the call if the last subscriber detaches.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }



        #region Windows forms designer generated code

        /// <summary>
        /// Disposes the container that holds the context menu and tooltip components before the
        /// base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a four-row table with instructions, the grid (the row sized at 100%), the buttons
        /// and the status strip; the CellFormatting and Shown handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel_ = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._CrashYearGrid = new System.Windows.Forms.DataGridView();
            this._gColCrashYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gColImport = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._gcolPresent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._MenuItemSelectLast5 = new System.Windows.Forms.ToolStripMenuItem();
            this._MenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this._MenuItemClearSelection = new System.Windows.Forms.ToolStripMenuItem();
            this._CheckUpdatesButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._StatusStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._StatusStripSpacer = new System.Windows.Forms.ToolStripStatusLabel();
            this._StatusStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this._InstructionsTextBox = new System.Windows.Forms.TextBox();
            this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._TableLayoutPanel_.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._CrashYearGrid)).BeginInit();
            this._ContextMenuStrip.SuspendLayout();
            this._StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel_
            // 
            this._TableLayoutPanel_.ColumnCount = 3;
            this._TableLayoutPanel_.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel_.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this._TableLayoutPanel_.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel_.Controls.Add(this.textBox1, 1, 0);
            this._TableLayoutPanel_.Controls.Add(this._CrashYearGrid, 0, 1);
            this._TableLayoutPanel_.Controls.Add(this._CheckUpdatesButton, 0, 2);
            this._TableLayoutPanel_.Controls.Add(this._OKButton, 1, 2);
            this._TableLayoutPanel_.Controls.Add(this._CancelButton, 2, 2);
            this._TableLayoutPanel_.Controls.Add(this._StatusStrip, 0, 3);
            this._TableLayoutPanel_.Controls.Add(this._InstructionsTextBox, 0, 0);
            this._TableLayoutPanel_.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel_.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel_.Name = "_TableLayoutPanel_";
            this._TableLayoutPanel_.RowCount = 4;
            this._TableLayoutPanel_.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel_.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel_.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel_.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel_.Size = new System.Drawing.Size(424, 335);
            this._TableLayoutPanel_.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel_.SetColumnSpan(this.textBox1, 2);
            this.textBox1.Location = new System.Drawing.Point(198, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(223, 13);
            this.textBox1.TabIndex = 6;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "(right-click grid for selection options)";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _CrashYearGrid
            // 
            this._CrashYearGrid.AllowUserToAddRows = false;
            this._CrashYearGrid.AllowUserToDeleteRows = false;
            this._CrashYearGrid.AllowUserToResizeColumns = false;
            this._CrashYearGrid.AllowUserToResizeRows = false;
            this._CrashYearGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._CrashYearGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._CrashYearGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._gColCrashYear,
            this._gColImport,
            this._gcolPresent});
            this._TableLayoutPanel_.SetColumnSpan(this._CrashYearGrid, 3);
            this._CrashYearGrid.ContextMenuStrip = this._ContextMenuStrip;
            this._CrashYearGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CrashYearGrid.Location = new System.Drawing.Point(3, 22);
            this._CrashYearGrid.Name = "_CrashYearGrid";
            this._CrashYearGrid.RowHeadersVisible = false;
            this._CrashYearGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._CrashYearGrid.Size = new System.Drawing.Size(418, 257);
            this._CrashYearGrid.TabIndex = 0;
            this._CrashYearGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._CrashYearGrid_CellFormatting);
            // 
            // _gColCrashYear
            // 
            this._gColCrashYear.DataPropertyName = "CrashYear";
            this._gColCrashYear.HeaderText = "Crash Year";
            this._gColCrashYear.Name = "_gColCrashYear";
            this._gColCrashYear.ReadOnly = true;
            this._gColCrashYear.Width = 84;
            // 
            // _gColImport
            // 
            this._gColImport.DataPropertyName = "Import";
            this._gColImport.HeaderText = "Import";
            this._gColImport.Name = "_gColImport";
            this._gColImport.Width = 42;
            // 
            // _gcolPresent
            // 
            this._gcolPresent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._gcolPresent.DataPropertyName = "DataPresent";
            this._gcolPresent.HeaderText = "";
            this._gcolPresent.Name = "_gcolPresent";
            this._gcolPresent.ReadOnly = true;
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MenuItemSelectLast5,
            this._MenuItemSelectAll,
            this._MenuItemClearSelection});
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            this._ContextMenuStrip.Size = new System.Drawing.Size(169, 70);
            // 
            // _MenuItemSelectLast5
            // 
            this._MenuItemSelectLast5.Name = "_MenuItemSelectLast5";
            this._MenuItemSelectLast5.Size = new System.Drawing.Size(168, 22);
            this._MenuItemSelectLast5.Text = "Select Last 5 Years";
            this._MenuItemSelectLast5.Click += new System.EventHandler(this._MenuItemSelectLast5_Click);
            // 
            // _MenuItemSelectAll
            // 
            this._MenuItemSelectAll.Name = "_MenuItemSelectAll";
            this._MenuItemSelectAll.Size = new System.Drawing.Size(168, 22);
            this._MenuItemSelectAll.Text = "Select All";
            this._MenuItemSelectAll.Click += new System.EventHandler(this._MenuItemSelectAll_Click);
            // 
            // _MenuItemClearSelection
            // 
            this._MenuItemClearSelection.Name = "_MenuItemClearSelection";
            this._MenuItemClearSelection.Size = new System.Drawing.Size(168, 22);
            this._MenuItemClearSelection.Text = "Clear Selection";
            this._MenuItemClearSelection.Click += new System.EventHandler(this._MenuItemClearSelection_Click);
            // 
            // _CheckUpdatesButton
            // 
            this._CheckUpdatesButton.AutoSize = true;
            this._CheckUpdatesButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CheckUpdatesButton.Location = new System.Drawing.Point(3, 285);
            this._CheckUpdatesButton.Name = "_CheckUpdatesButton";
            this._CheckUpdatesButton.Padding = new System.Windows.Forms.Padding(1);
            this._CheckUpdatesButton.Size = new System.Drawing.Size(151, 25);
            this._CheckUpdatesButton.TabIndex = 1;
            this._CheckUpdatesButton.Text = "Check for Updated Data";
            this._CheckUpdatesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SuperTooltip.SetToolTip(this._CheckUpdatesButton, "Checks to see if there is updated <br>\r\nor additional Crash data to download.");
            this._CheckUpdatesButton.UseVisualStyleBackColor = true;
            this._CheckUpdatesButton.Click += new System.EventHandler(this._CheckUpdatesButton_Click);
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._OKButton.AutoSize = true;
            this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OKButton.Location = new System.Drawing.Point(238, 285);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(1);
            this._OKButton.Size = new System.Drawing.Size(109, 25);
            this._OKButton.TabIndex = 2;
            this._OKButton.Text = "&Import Selected";
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(353, 285);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
            this._CancelButton.Size = new System.Drawing.Size(68, 25);
            this._CancelButton.TabIndex = 3;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _StatusStrip
            // 
            this._TableLayoutPanel_.SetColumnSpan(this._StatusStrip, 3);
            this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusStripLabel,
            this._StatusStripSpacer,this._StatusStripProgressBar});
            this._StatusStrip.Location = new System.Drawing.Point(0, 313);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Size = new System.Drawing.Size(424, 22);
            this._StatusStrip.TabIndex = 4;
            // 
            // _StatusStripLabel
            // 
            this._StatusStripLabel.Name = "_StatusStripLabel";
            this._StatusStripLabel.Size = new System.Drawing.Size(39, 17);
            this._StatusStripLabel.Text = "Status";
            // 
            // _StatusStripSpacer
            // 
            this._StatusStripSpacer.Name = "_StatusStripSpacer";
            this._StatusStripSpacer.Size = new System.Drawing.Size(268, 17);
            this._StatusStripSpacer.Spring = true;
            // 
            // _StatusStripProgressBar
            // 
            this._StatusStripProgressBar.Name = "_StatusStripProgressBar";
            this._StatusStripProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // _InstructionsTextBox
            // 
            this._InstructionsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._InstructionsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._InstructionsTextBox.Location = new System.Drawing.Point(3, 3);
            this._InstructionsTextBox.Name = "_InstructionsTextBox";
            this._InstructionsTextBox.ReadOnly = true;
            this._InstructionsTextBox.Size = new System.Drawing.Size(189, 13);
            this._InstructionsTextBox.TabIndex = 5;
            this._InstructionsTextBox.TabStop = false;
            this._InstructionsTextBox.Text = "Select the crash year(s) to import:";
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._SuperTooltip.RoundedCorners = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "CrashYear";
            this.dataGridViewTextBoxColumn1.HeaderText = "Year";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 84;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "DataPresent";
            this.dataGridViewTextBoxColumn2.HeaderText = "";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // ImportCrashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(424, 335);
            this.Controls.Add(this._TableLayoutPanel_);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Roadsoft.Crash.Properties.Resources.ImportToDatabase_32x32;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportCrashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Crash Data";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel_.ResumeLayout(false);
            this._TableLayoutPanel_.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._CrashYearGrid)).EndInit();
            this._ContextMenuStrip.ResumeLayout(false);
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion Windows forms designer generated code

        #endregion Instance members
    }
}
