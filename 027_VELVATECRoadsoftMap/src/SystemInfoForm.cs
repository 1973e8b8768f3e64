/*
 * Shows a read-only summary of the machine, the database connection, the loaded framework and
 * counts of the user's road data in a property grid, and builds a matching text block for the
 * clipboard. Form_Load restores saved window state from the application settings, or creates new
 * state on first use. Form_Shown then hooks state changes so they are written back to the
 * settings, and fills the grid. Every grid property appended there also appends a "label value"
 * line to _ClipboardText, so the copied text follows the grid's order. The copy button sends that
 * buffer to the clipboard.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Map
{
    public class SystemInfoForm : RSLDCBaseForm
    {
        #region Fields (8) 

        /// <summary>
        /// Holds one "label value" line per grid property, in grid order. It stays null until
        /// Form_Shown starts filling the grid, and if an exception stops that method it keeps only
        /// the lines added before the failure.
        /// </summary>
        private string _ClipboardText;
        private IContainer components;
        private Button _CopyToClipboardButton;
        /// <summary>
        /// The same instance is read from and written back to
        /// Properties.Settings.Default.SystemInfoFormState; it is set in Form_Load and subscribed
        /// to in Form_Shown.
        /// </summary>
        private FormState _FormState;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;
        private TableLayoutPanel _TableLayoutPanel;
        private ToolTip _ToolTip;
        /// <summary>
        /// Supplies the jurisdiction name and framework version shown in the "Framework
        /// Information" category.
        /// </summary>
        private ViewManager _ViewManager;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// InitializeComponent must run first because it creates the button and grid that the next
        /// lines configure.
        /// </summary>
        public SystemInfoForm(ViewManager viewManager)
        {
            InitializeComponent();
            _CopyToClipboardButton.Image = Properties.Resources.page_copy;
            // The designer also sets the grid to Enabled = false with DisabledForeColor black, so
            // values stay readable while the user cannot edit them.
            _PropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithoutComments);
            _ViewManager = viewManager;
        }

        #endregion Constructors 

        #region Methods (6) 

        // Private Methods (5) 

        private void _CopyToClipboardButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Clipboard.SetText rejects a null or empty string, so this depends on Form_Shown
                // having filled the buffer; any exception is shown to the user instead of closing
                // the form.
                Clipboard.SetText(_ClipboardText);
                // The confirmation tooltip is anchored to the grid and disappears after 2000 ms.
                _ToolTip.Show("Info copied to the clipboard", _PropertyGrid, 2000);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _FormState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Each change to the form state stores the instance in the settings again.
                Properties.Settings.Default.SystemInfoFormState = _FormState;             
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
                // A null value means no state has been stored yet, so a new FormState is built for
                // this form. A stored one is bound to this form first and then applied.
                _FormState = Properties.Settings.Default.SystemInfoFormState;
                if (_FormState == null)
                {
                    _FormState = new FormState(this);
                }
                else
                {
                    _FormState.BindTo(this);
                    _FormState.Apply();
                }
            }
            catch (Exception ex)
            {
                // Failures are only traced. The form then opens with its designer layout, and
                // _FormState may be left null.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Applying FormState: " + ex.ToHumanReadableString(), GetType().Name);
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Subscribing here, after Load has applied the saved state, keeps that restore
                // from being written straight back. If _FormState is null, the
                // NullReferenceException is traced and grid filling still goes ahead.
                _FormState.PropertyChanged += _FormState_PropertyChanged;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Hooking up FormState.PropertyChanged: " + ex.ToHumanReadableString(), GetType().Name);
            }

            // Restored by the finally block at the end, whether or not filling the grid succeeds.
            Cursor = Cursors.WaitCursor;

            try
            {
                // iter is the current root category and iter2 the property just added under it.
                // Each category is appended at index 0 with its properties at index 0 beneath it.
                var iter = _PropertyGrid.AppendRootCategory(0, "System Information");
                var iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "OS Version:", typeof(string), CommonUtils.WindowsInformation.FriendlyWindowsName);
                // Uses "=" rather than "+=", so this first line resets the buffer and every later
                // line is appended to it.
                _ClipboardText = iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "# of Processors:", typeof(string), CommonUtils.WindowsInformation.NumberOfProcessors);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Total RAM:", typeof(string), CommonUtils.WindowsInformation.TotalRAM);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Machine Name:", typeof(string), Environment.MachineName);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;

                iter = _PropertyGrid.AppendRootCategory(0, "Connection/DB Information");
                // If the version lookup throws, this default enum value stays in place and its
                // description is what the grid shows.
                var sqlServerVersion = default(SqlServerVersion);
                try
                {
                    // A failure here is only traced, so an unreachable server does not stop the
                    // rest of the grid from being filled.
                    sqlServerVersion = SMO.GetServerVersion(CoreUtils.GlobalUserInfo.ConnectionInfo);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Determining SQL Server version: " + ex.ToHumanReadableString(), GetType().Name);
                }
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "SQL Version:", typeof(string), PortableUtils.GetEnumDescription(sqlServerVersion));
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Server:", typeof(string), CoreUtils.GlobalUserInfo.ConnectionInfo.Server);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Database:", typeof(string), CoreUtils.GlobalUserInfo.ConnectionInfo.Database);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Logged In As:", typeof(string), CoreUtils.GlobalUserInfo.UserName);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;

                iter = _PropertyGrid.AppendRootCategory(0, "Framework Information");
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Jurisdiction:", typeof(string), _ViewManager.CurrentFrameworkJurisdictionName);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Framework Ver:", typeof(string), _ViewManager.CurrentFrameworkMapVersion);
                _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;

                // The stored procedure's table is read by label: the "Data" column names each
                // statistic and the "Count" column holds its value. The using block disposes the
                // table after every row has been read.
                using (var dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.RoadsoftDataStatistics"))
                {
                    iter = _PropertyGrid.AppendRootCategory(0, "User Data Information");
                    // Matched by prefix on the trimmed, lower-cased label, and the first matching
                    // row wins. decimal.TryParse sets surfRated to 0 when Count is not numeric,
                    // which skips the rating section below.
                    var row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().ToLower().StartsWith("surface rated")).FirstOrDefault();
                    var surfRated = 0M;
                    var roadsAvail = false;
                    var latestRatingYear = string.Empty;
                    if (row != null)
                    {
                        decimal.TryParse(row["Count"].ToSafeString(), out surfRated);
                    }
                    // Rating lines appear only when some surface has been rated. For example,
                    // surfRated 150 with 600 lane miles gives 0.25, which "p1" formats as 25.0
                    // percent in the current culture's percent format, followed by " rated".
                    if (surfRated > 0)
                    {
                        row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().ToLower().StartsWith("road - lane miles")).FirstOrDefault();
                        var roadLaneMiles = 0M;
                        if (row != null)
                        {
                            decimal.TryParse(row["Count"].ToSafeString(), out roadLaneMiles);
                        }
                        // With zero or unparsable lane miles the ratio is forced to 0, which shows
                        // 0.0 percent instead of dividing by zero.
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Road Ratings:", typeof(string), ((roadLaneMiles > 0 ? surfRated / roadLaneMiles : 0).ToString("p1") + " rated"));
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;

                        // The latest rating and treatment years are looked up only when lane miles
                        // are known to be positive.
                        if (roadLaneMiles > 0)
                        {
                            row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().ToLower().StartsWith("road - latest rating year")).FirstOrDefault();
                            if (row != null)
                            {
                                // The year is read from the Data label itself, not from Count.
                                // Split(':')[1] takes the text between the first and second colon,
                                // so "Road - Latest Rating Year: 2019" gives "2019". A label
                                // without a colon adds no line.
                                latestRatingYear = row["Data"].ToString();
                                if (latestRatingYear.Contains(":"))
                                {
                                    latestRatingYear = latestRatingYear.Split(':')[1].Trim();
                                    iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Latest Rating Year:", typeof(string), latestRatingYear);
                                    _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                                }
                            }
                            row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().ToLower().StartsWith("road - latest treatment year")).FirstOrDefault();
                            if (row != null)
                            {
                                // Reuses latestRatingYear to hold the treatment year; the parsing
                                // rule is the same as for the rating year.
                                latestRatingYear = row["Data"].ToString();
                                if (latestRatingYear.Contains(":"))
                                {
                                    latestRatingYear = latestRatingYear.Split(':')[1].Trim();
                                    iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Latest Treatment Year:", typeof(string), latestRatingYear);
                                    _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                                }
                            }
                        }
                    }
                    // From here on, rows are matched on the whole trimmed label rather than by
                    // prefix. A missing row adds nothing, while a present row adds its Count, as 0
                    // if that is not numeric, and marks user data as available.
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("culverts")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Culverts:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("drainage basins")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Drainage Basins:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("drainage pipes")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Drainage Pipes:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("drainage points")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Drainage Points:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("driveways")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Driveways:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("guardrails")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Guardrails:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("linear pmarks")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Linear PMarks:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("point pmarks")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Point PMarks:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("sidewalks")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Sidewalks:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("sign supports")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Sign Supports:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("signs")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Signs:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("traffic count stations")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Traffic Count Stations:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("traffic signals")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Traffic Signals:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("Doc Attachments")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Doc Attachments:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("bridges")).FirstOrDefault();
                    if (row != null)
                    {
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        // The grid label "Bridges Loaded:" differs from the "bridges" row name it
                        // is looked up by.
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Bridges Loaded:", typeof(string), num.ToString());
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    // The crashes line shows the number of loaded years, not the row's Count.
                    row = dt.AsEnumerable().Where(r => r["Data"].ToSafeString().Trim().EqualsIgnoreCase("crashes")).FirstOrDefault();
                    if (row != null)
                    {
                        var foundCrashesRow = false;
                        var multiYear = 0;

                        // Scans in table order. After the "crashes" row, each following row whose
                        // Data parses as an int counts as one year, and the first non-integer
                        // label ends the scan. For example, "crashes", "2018", "2019", "2020",
                        // "signs" gives 3 years, and no integer rows after it gives 0.
                        foreach (DataRow drow in dt.Rows)
                        {
                            if (drow["Data"].ToSafeString().Trim().EqualsIgnoreCase("crashes"))
                            {
                                foundCrashesRow = true;
                            }
                            else if (foundCrashesRow)
                            {
                                var year = 0;
                                if (!int.TryParse(drow["Data"].ToSafeString().Trim(), out year))
                                {
                                    break;
                                }
                                else
                                {
                                    multiYear += 1;
                                }
                            }
                        }
                        var num = 0M;
                        decimal.TryParse(row["Count"].ToSafeString(), out num);
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "Crashes Loaded:", typeof(string), multiYear + " years");
                        roadsAvail = true;
                        _ClipboardText += iter2.Property.DisplayName + " " + iter2.Property.Value.DisplayString + Environment.NewLine;
                    }
                    // Shown only when none of the statistics above produced a line. This
                    // placeholder is not added to _ClipboardText.
                    if (!roadsAvail)
                    {
                        iter2 = _PropertyGrid.AppendManagedProperty(iter, 0, "NO USER DATA", typeof(string), string.Empty);
                    }
                }

                // Runs once, after every property has been appended.
                _PropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                // Any failure while filling the grid is shown to the user; the properties and
                // clipboard lines already added stay in place.
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name = "disposing">
        ///   true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is the container the designer passes to the ToolTip, so disposing it also
            // disposes the tooltip.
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
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._CopyToClipboardButton = new System.Windows.Forms.Button();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._PropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._CopyToClipboardButton, 1, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(396, 395);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _PropertyGrid
            // 
            this._PropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._PropertyGrid, 2);
            this._PropertyGrid.DisabledForeColor = System.Drawing.Color.Black;
            this._PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid.Enabled = false;
            this._PropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._PropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._PropertyGrid.Name = "_PropertyGrid";
            this._PropertyGrid.PropertyLabelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(247)))), ((int)(((byte)(246)))));
            this._PropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._PropertyGrid.ReadOnlyForeColor = System.Drawing.Color.Black;
            this._PropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._PropertyGrid.Size = new System.Drawing.Size(390, 358);
            this._PropertyGrid.TabIndex = 0;
            this._PropertyGrid.Text = "propertyGrid1";
            // 
            // _CopyToClipboardButton
            // 
            this._CopyToClipboardButton.AutoSize = true;
            this._CopyToClipboardButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CopyToClipboardButton.Location = new System.Drawing.Point(275, 367);
            this._CopyToClipboardButton.Name = "_CopyToClipboardButton";
            this._CopyToClipboardButton.Padding = new System.Windows.Forms.Padding(1);
            this._CopyToClipboardButton.Size = new System.Drawing.Size(118, 25);
            this._CopyToClipboardButton.TabIndex = 1;
            this._CopyToClipboardButton.Text = "Copy to Clipboard";
            this._CopyToClipboardButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CopyToClipboardButton.UseVisualStyleBackColor = true;
            this._CopyToClipboardButton.Click += new System.EventHandler(this._CopyToClipboardButton_Click);
            // 
            // SystemInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 395);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "SystemInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System Info";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion Methods 
    }
}
