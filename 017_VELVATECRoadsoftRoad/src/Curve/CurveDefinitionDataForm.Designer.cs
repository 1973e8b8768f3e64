using System.Windows.Forms;
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using DALRINOR.Common.WinForms;
using System.Linq;
using System.Timers;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Road.Properties;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public partial class CurveDefinitionDataForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
    {
        public bool _RW_Enabled;
        private List<decimal> _YearsAtCollection;
        private int _YearsAtColumnIndex;

        const string _TREATDATE = "TreatDate",
                     _USE = "USE",
                     _EXPORT = "Export",
                     _ALLTABS = "All Tabs",
                     _SEGMENT = "Segment",
                     _SEGMENTS = "Segments",
                     _HISTORY = "History",
                     _DETRATE = "DetRate",
                     _AVERAGES = "Averages",
                     _YEARSATRATING = "YearsAtRating",
                     _SEGMENTID = "SegmentID",
                     _SURFACESUBTYPE = "SurfaceSubType",
                     _PRNO = "PRNo",
                     _BMP = "Bmp",
                     _EMP = "Emp",
                     _LANES = "Lanes",
                     _FROMDESC = "FromDesc",
                     _TODESC = "ToDesc",
                     _DETERIORATIONRATE = "Deterioration Rate",
                     _RATINGYEARS = "Rating-Years";


        /// <summary>
        /// The designer method creates and manages the form. The deterioration curve is passed in to populate the output grids
        /// </summary>
        public static List<decimal> GenerateCurveFromHistory(VELVATEC.Roadsoft.Core.ViewManager viewmanager, StrategyDataManager spg, 
            DetCurveData dch)
        {
            using (var curveDefForm = new CurveDefinitionDataForm(spg, dch))
            {
                return curveDefForm.ShowDialog(viewmanager.HostingForm) == DialogResult.OK && curveDefForm._RW_Enabled ? curveDefForm._YearsAtCollection : null;
            }
        }

        private CurveDefinitionDataForm(StrategyDataManager spg = null, DetCurveData dch = null)
        {
            InitializeComponent();
            IncreaseDecreaseDefaultFont = -1;   //Design playpen forms are often too big to fit the default size...
            _RW_Enabled = GetWritePermissions(false);

            var workingHeight = Screen.GetWorkingArea(this).Height;
            if (Height > workingHeight) Height = Convert.ToInt32(workingHeight * 0.98);

            Load += (o, e) =>
            {
                try
                {
                    PopulateForm(spg, dch);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };
        }

        /// <summary>
        /// Display deterioration data based on the filter to show the user what's available and where possible issues lie.
        /// </summary>
        private void PopulateForm(StrategyDataManager spg = null, DetCurveData dch = null)
        {
            Text = "Deterioration Data from Historical Ratings";
            if (!_RW_Enabled) Text = Text + "  [READ-ONLY]";

            Cursor.Current = Cursors.WaitCursor;
            LoadOptionsGrid(spg);     //Display filter information

            ShowTableInfo(dch.DetCurveDataSet);

            Cursor.Current = Cursors.Default;
        }

        private void LoadOptionsGrid(StrategyDataManager spg = null)
        {
            _OptionsGrid.Clear();
            PropertyEnumerator FilterInformation = _OptionsGrid.AppendRootCategory(0, "Filter Information");

            PropertyEnumerator CurrentFilter = _OptionsGrid.AppendProperty(FilterInformation, 0, "Current Filter",
                                                                           spg.Strategy, "FilterName", "");
            CurrentFilter.Property.ForeColor = Color.RoyalBlue;

            PropertyEnumerator subtype = _OptionsGrid.AppendSubCategory(FilterInformation, 0, "(Surface types) and Subtypes in Filter");
            foreach (var surfacesubtype in spg.Strategy.SubTypes.OrderBy(st => st.Subtype))
            {
                CurrentFilter = _OptionsGrid.AppendManagedProperty(subtype, surfacesubtype.ID,"(" + surfacesubtype.Surface + ") " + surfacesubtype.Subtype,
                                                                   typeof(string), "Lane Miles: " + Convert.ToString(surfacesubtype.LaneMiles), "");
                _OptionsGrid.SetManuallyDisabled(CurrentFilter, true);
                _OptionsGrid.EnableProperty(CurrentFilter, surfacesubtype.Use);
                _OptionsGrid.DisableMode = VisualHint.SmartPropertyGrid.PropertyGrid.DisableModes.ValueColumn;
                _OptionsGrid.Enabled = false;
            }
            _GridTabs.TabPages[0].Text = "Options";
            _OptionsGrid.Visible = true;  //This is typically expanded - linked to main form
        }

        private void ShowTableInfo(DataSet detCurveDataSet)
        {
            foreach (DataTable table in detCurveDataSet.Tables)
            {
                switch (table.TableName)
                {
                    case _SEGMENT:
                        try
                        {
                            _GridTabs.TabPages[1].Text = _SEGMENTS;
                            _ExportCheckList.Items.Add(_SEGMENTS);

                            var sizemode = _SegmentInfoGrid.AutoSizeColumnsMode;//Need to save grid's original mode - ugly
                            _SegmentInfoGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                            _SegmentInfoGrid.Visible = true;

                            table.Columns.Add(_USE, typeof(bool), "1");  //Default = true
                            _SegmentInfoGrid.DataSource = table;
                            var USE = _SegmentInfoGrid.Columns[_USE];
                            USE.HeaderText = "Use    "; //To shorten columns, doing it at source

                            foreach (var col in _SegmentInfoGrid.Columns)
                            {
                                (col as DataGridViewColumn).Visible = false;
                            }

                            var keepcols = new[] { _USE, _SEGMENTID, _SURFACESUBTYPE, _PRNO, _BMP, _EMP,
                                                    _FROMDESC, _TODESC, _LANES };
                            for (int i = 0; i < keepcols.Length; i++)
                            {
                                var fillCol = _SegmentInfoGrid.Columns[keepcols[i]];
                                fillCol.Visible = true;
                                fillCol.DisplayIndex = i;
                            }

                            _SegmentInfoGrid.AutoSizeColumnsMode = sizemode;
                            USE.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;   //Turns on auto size exlusively
                            _SegmentInfoGrid.Dock = DockStyle.Fill;
                            _SegmentInfoGrid.ReadOnly = true;
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex, this);
                        }
                        break;
                    case _HISTORY:
                        _GridTabs.TabPages[2].Text = _HISTORY;
                        _ExportCheckList.Items.Add(_HISTORY);
                        _SegmentHistoryGrid.Visible = true;
                        _SegmentHistoryGrid.DataSource = table;
                        _SegmentHistoryGrid.Dock = DockStyle.Fill;
                        _SegmentHistoryGrid.ReadOnly = true;
                        break;
                    case _DETRATE:
                        _GridTabs.TabPages[3].Text = _DETERIORATIONRATE;//To show on a single line
                        _ExportCheckList.Items.Add(_DETERIORATIONRATE);
                        _DetRateGrid.Visible = true;
                        _DetRateGrid.DataSource = table;
                        _DetRateGrid.Dock = DockStyle.Fill;
                        _DetRateGrid.ReadOnly = true;
                        break;
                    case _AVERAGES:
                        _GridTabs.TabPages[4].Text = _AVERAGES;
                        _ExportCheckList.Items.Add(_AVERAGES);
                        _AveragesGrid.Visible = true;
                        _AveragesGrid.DataSource = table;
                        _AveragesGrid.Dock = DockStyle.Fill;
                        _AveragesGrid.ReadOnly = true;
                        break;
                    case _YEARSATRATING:
                        _GridTabs.TabPages[5].Text = _RATINGYEARS;//To show on a single line
                        _ExportCheckList.Items.Add(_RATINGYEARS);
                        _YearsAtRatingGrid.Visible = true;
                        _YearsAtRatingGrid.DataSource = table;
                        var columns = new DataGridViewColumn[_YearsAtRatingGrid.Columns.Count];
                        _YearsAtRatingGrid.Columns.CopyTo(columns, 0);
                        Array.ForEach(columns, col => col.SortMode = DataGridViewColumnSortMode.NotSortable);
                        _YearsAtRatingGrid.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                        _YearsAtRatingGrid.MultiSelect = false;
                        _YearsAtRatingGrid.Dock = DockStyle.Fill;
                        _YearsAtRatingGrid.ReadOnly = true;
                        break;
                }
            }
            _GridTabs.TabPages[6].Text = _EXPORT;
            _ExportCheckList.Items.Add(_ALLTABS);
        }

        /// <summary>
        /// Return a local copy of segment info dataTable with remaining time info removed for simplicity - including this data may confuse the user that it is used directly somewhere.
        /// </summary>
        DataTable MuteTime(DataTable SegmentInfo)
        {
            DataTable Copy = SegmentInfo.Copy();
            Copy.AsEnumerable().ToList().ForEach(row =>
                {
                    row.SetField(_TREATDATE, ((DateTime)(row[_TREATDATE])).ToShortDateString());
                });

            Copy.AcceptChanges();

            return Copy;
        }

        private bool GetWritePermissions(bool showMessage)
        {
            if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road] != DALRINOR.Roadsoft.Shared.PCL.ModulePermissions.Edit)
            {
                if (showMessage) MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This copies a column from the current table back to the rating-years
        /// </summary>
        void _Copy_YearsAtRating_Click(object sender, EventArgs e)
        {
            _YearsAtCollection = new List<decimal>();
            foreach (DataGridViewRow row in _YearsAtRatingGrid.Rows)
            {
                _YearsAtCollection.Add((row.Cells[_YearsAtColumnIndex].Value.ToString()).IsNullOrEmpty() ? 0 :
                                        (decimal)row.Cells[_YearsAtColumnIndex].Value);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        void _YearsAtRatingGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _YearsAtColumnIndex = _YearsAtRatingGrid.SelectedColumns.Count > 0 ? _YearsAtRatingGrid.SelectedColumns[0].Index : 0;
                if (_YearsAtColumnIndex > 0)
                {

                    _CopyYearsAtColumn.Enabled = true;
                    copyColumnReturnToolStripMenuItem.Enabled = true;
                }
                else
                {
                    _CopyYearsAtColumn.Enabled = false;
                    copyColumnReturnToolStripMenuItem.Enabled = false;
                }
            }
        }

        void _ExportBotton_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < _GridTabs.TabCount - 1; i++)
            {
                switch (_GridTabs.TabPages[i].Text)
                {
                    case _SEGMENTS:
                        if (_ExportCheckList.CheckedItems.Contains(_SEGMENTS))
                        {
                            using (var exportform = new ExportDataTableToTextForm(_SegmentInfoGrid.DataSource as DataTable, _SEGMENTS))
                                exportform.ShowDialog(this);
                        }
                        break;
                    case _HISTORY:
                        if (_ExportCheckList.CheckedItems.Contains(_HISTORY))
                        {
                            using (var exportform = new ExportDataTableToTextForm(_SegmentHistoryGrid.DataSource as DataTable, _HISTORY))
                                exportform.ShowDialog(this);
                        }
                        break;
                    case _DETERIORATIONRATE:
                        if (_ExportCheckList.CheckedItems.Contains(_DETERIORATIONRATE))
                        {
                            using (var exportform = new ExportDataTableToTextForm(_DetRateGrid.DataSource as DataTable, _DETERIORATIONRATE.Replace(" ", "-")))
                                exportform.ShowDialog(this);
                        }
                        break;
                    case _AVERAGES:
                        if (_ExportCheckList.CheckedItems.Contains(_AVERAGES))
                        {
                            using (var exportform = new ExportDataTableToTextForm(_AveragesGrid.DataSource as DataTable, _AVERAGES))
                                exportform.ShowDialog(this);
                        }
                        break;
                    case _RATINGYEARS:
                        if (_ExportCheckList.CheckedItems.Contains(_RATINGYEARS))
                        {
                            using (var exportform = new ExportDataTableToTextForm(_YearsAtRatingGrid.DataSource as DataTable, _RATINGYEARS))
                                exportform.ShowDialog(this);
                        }
                        break;
                }
            }
        }

        void _ExportCheckList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            _ExportCheckList.SuspendLayout();
            var Last = _ExportCheckList.Items.Count - 1;
            if (e.Index == Last && !_ExportCheckList.GetItemChecked(Last))
            {
                for (int i = 0; i < Last; i++)
                {
                    _ExportCheckList.SetItemChecked(i, true);
                }
            }
            else if (e.Index < Last && _ExportCheckList.GetItemChecked(e.Index))
            {
                _ExportCheckList.SetItemChecked(Last, false);
            }
            _ExportCheckList.ResumeLayout();
        }
    }
}
