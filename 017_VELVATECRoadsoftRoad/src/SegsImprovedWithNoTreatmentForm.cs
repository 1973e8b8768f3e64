/*
 * Shows road segments from a supplied table in a read-only grid backed by one DataView, lets the
 * user narrow them with three drop-down quick filters, and sends chosen rows to the map layer as a
 * shape selection. The constructor fills the filter lists from the table's distinct values and
 * wires the handlers, but the view is bound to the grid only when the form is shown, which raises
 * DataBindingComplete and the row-group colouring. FilterChanged rewrites the view's RowFilter, so
 * the grid, the count label, the CSV export and the printed report all work from the same filtered
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Road
{
    public partial class SegsImprovedWithNoTreatmentForm : RSLDCBaseForm
    {
        #region Members

        private BuiltinMapLayer _RoadMapLayer;
        private RoadReportEngine _ReportEngine;
        /// <summary>
        /// The single view shared by grid, filters, export and print; filtering only changes its
        /// RowFilter and never removes rows from the table.
        /// </summary>
        private DataView _DataView;
        /// <summary>
        /// Picks the column used for jurisdiction: County when true, CityTwp otherwise, both when
        /// filling the list and when building the filter.
        /// </summary>
        private bool _IsRegionMap;

        #endregion

        #region Constructor

        public SegsImprovedWithNoTreatmentForm(BuiltinMapLayer roadMapLayer, RoadReportEngine reportEngine, DataTable table, bool isRegionMap)
        {
            this.InitializeComponent();

            this._SelectionTypeComboBox.Items.Add("Replace Selection");
            this._SelectionTypeComboBox.Items.Add("Append to Selection");
            // Index 0 means replace; _ApplySelectionButton_Click tests SelectedIndex == 0, so the
            // order of these two Items.Add calls matters.
            this._SelectionTypeComboBox.SelectedIndex = 0;

            // Only the designer columns, matched through DataPropertyName, are shown; the hidden
            // UID column is still there for building selections.
            this._Grid.AutoGenerateColumns = false;
            this._Grid.SetDataGridViewDefaults();

            this._RoadMapLayer = roadMapLayer;
            this._ReportEngine = reportEngine;
            this._DataView = new DataView(table);
            this._IsRegionMap = isRegionMap;

            this.Shown += this.Form_Shown;
            this._Grid.DataBindingComplete += this._Grid_DataBindingComplete;
            this._Grid.CellFormatting += this._Grid_CellFormatting;
            this._ApplySelectionButton.Click += this._ApplySelectionButton_Click;

            // Distinct values come through ToString, so a DBNull cell becomes an empty-string
            // entry in the list.
            List<string> jurList;
            if (isRegionMap)
            {
                jurList = table.AsEnumerable().Select(r => r["County"].ToString()).Distinct().OrderBy(j => j).ToList();
            }
            else
            {
                jurList = table.AsEnumerable().Select(r => r["CityTwp"].ToString()).Distinct().OrderBy(j => j).ToList();
            }
            // "ALL" sits at index 0 and FilterChanged compares against that exact text to mean no
            // restriction.
            jurList.Insert(0, "ALL");

            List<string> otList = table.AsEnumerable().Select(r => r["OwnerType"].ToString()).Distinct().OrderBy(j => j).ToList();
            otList.Insert(0, "ALL");

            // The entries after "ALL" are appended verbatim to the filter expression, so "> 2"
            // yields (Rating-PrevRating)> 2.
            List<string> ratingList = new List<string>() { "ALL", "> 1", "> 2", "> 3" };

            this._OwnerTypeComboBox.DataSource = otList;
            this._OwnerTypeComboBox.SelectedIndex = 0;

            this._JurisdictionComboBox.DataSource = jurList;
            this._JurisdictionComboBox.SelectedIndex = 0;

            this._RatingIncreaseComboBox.DataSource = ratingList;
            this._RatingIncreaseComboBox.SelectedIndex = 0;

            // Subscribing only after the data sources and starting indexes are set keeps those
            // assignments from running FilterChanged during construction.
            this._OwnerTypeComboBox.SelectedIndexChanged += this.FilterChanged;
            this._JurisdictionComboBox.SelectedIndexChanged += this.FilterChanged;
            this._RatingIncreaseComboBox.SelectedIndexChanged += this.FilterChanged;
            this._ExportButton.Click += this._ExportButton_Click;
        }

        void _ApplySelectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                var uidList = new List<int>();
                var selectedRows = this._Grid.SelectedRows;
                // With full-row selection this branch normally applies, and the UID cell is cast
                // straight to int.
                if (selectedRows.Count > 0) // If a row is selected, prefer that
                {
                    foreach (DataGridViewRow row in selectedRows)
                    {
                        uidList.Add((int)row.Cells["_gcolUID"].Value);
                    }
                }
                else // Otherwise, look for a selected cell and just grab the row it's in
                {
                    // Several selected cells can share a row, so each UID is added once; rows
                    // whose UID does not parse are skipped.
                    foreach (DataGridViewCell cell in this._Grid.SelectedCells)
                    {
                        int uid = 0;
                        if (int.TryParse(this._Grid.Rows[cell.RowIndex].Cells["_gcolUID"].Value.ToSafeString(), out uid))
                        {
                            if (!uidList.Contains(uid))
                            {
                                uidList.Add(uid);
                            }
                        }
                    }
                }

                // Nothing usable was selected, so the map selection is left untouched.
                if (uidList.Count == 0) { return; }

                bool replaceSelection = this._SelectionTypeComboBox.SelectedIndex == 0;
                this._RoadMapLayer.SelectShapes(uidList.Distinct(), replaceSelection);
                this._RoadMapLayer.ZoomToSelection(20);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region Event Handlers

        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // ToTable copies only rows passing the current filter, in view order, with every
                // table column rather than just the visible grid columns.
                using (var form = new DALRINOR.Common.WinForms.ExportDataTableToTextForm(this._DataView.ToTable(), "ImprovedSegs"))
                {
                    form.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The filter texts go to the report alongside the data, unchanged, including
                // "ALL".
                string ownerType = this._OwnerTypeComboBox.SelectedItem.ToString();
                string jurisdiction = this._JurisdictionComboBox.SelectedItem.ToString();
                string ratingIncrease = this._RatingIncreaseComboBox.SelectedItem.ToString();

                DataSet dataSet = new DataSet();
                // The report gets a copy of the filtered rows, so later filter changes on this
                // form do not alter it.
                dataSet.Tables.Add(this._DataView.ToTable());

                this._ReportEngine.SetImprovedNoTreatmentData(dataSet, ownerType, jurisdiction, ratingIncrease);

                this._ReportEngine.Options = new ReportEngineOptions() { ReportID = "ImprovedNoTreatmentFromForm", OverrideReportID = "ImprovedNoTreatment", Header = "Improved Roads with no Treatment" };

                using (var form = new ReportEngineReportViewerForm(this._ReportEngine))
                {
                    form.ShowDialog(this);
                }

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void FilterChanged(object sender, EventArgs e)
        {
            try
            {
                // Clauses are joined with AND. For example, owner "County", jurisdiction "X's" and
                // rating "> 1" give OwnerType='County' AND CityTwp='X''s' AND (Rating-PrevRating)>
                // 1; quotes are doubled as DataColumn expression syntax requires.
                string filter = string.Empty;
                string ownerType = this._OwnerTypeComboBox.SelectedItem.ToString();
                string jurisdiction = this._JurisdictionComboBox.SelectedItem.ToString();
                string ratingIncrease = this._RatingIncreaseComboBox.SelectedItem.ToString();

                if (ownerType != "ALL")
                {
                    filter = "OwnerType='" + ownerType.Replace("'", "''") + "'";
                }
                if (jurisdiction != "ALL")
                {
                    if (!filter.IsNullOrEmpty()) { filter += " AND "; }
                    if (this._IsRegionMap)
                    {
                        filter += "County='" + jurisdiction.Replace("'", "''") + "'";
                    }
                    else
                    {
                        filter += "CityTwp='" + jurisdiction.Replace("'", "''") + "'";
                    }
                }
                if (ratingIncrease != "ALL")
                {
                    if (!filter.IsNullOrEmpty()) { filter += " AND "; }
                    filter += "(Rating-PrevRating)" + ratingIncrease;
                }

                // The grid refreshes from the view, and its DataBindingComplete handler recolours
                // the groups for the new set of rows.
                this._DataView.RowFilter = filter;
                this.UpdateRowCountLabel();

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Binding is done here and not in the constructor, so the first
                // DataBindingComplete and the row colouring happen once the form is on screen.
                this._Grid.DataSource = this._DataView;

                this.UpdateRowCountLabel();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        void _Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Both rating cells of a row turn bold when current minus previous is at least 2,
                // e.g. 7 and 5 gives 2 and bold, 6 and 5 gives 1 and normal. The byte operands are
                // promoted to int, so a drop gives a negative difference rather than wrapping.
                if (this._Grid.Columns[e.ColumnIndex].Name == "_gcolRating" || this._Grid.Columns[e.ColumnIndex].Name == "_gcolPrevRating")
                {
                    byte cRating = byte.Parse(this._Grid.Rows[e.RowIndex].Cells["_gcolRating"].Value.ToString());
                    byte oRating = byte.Parse(this._Grid.Rows[e.RowIndex].Cells["_gcolPrevRating"].Value.ToString());

                    if (cRating - oRating >= 2)
                    {
                        e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
                    }
                }
            }
            catch (Exception ex)
            {
                // A cell that fails to parse keeps its default style and the error only goes to
                // the trace output.
                Trace.WriteLine(string.Format("Swallowed exception ({0}) formatting cell colors for >2 change: {1}", ex.GetType().Name, ex), "SegsImprovedWithNoTreatmentForm");
            }
        }

        void _Grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            this.ApplyGroupColoringToGrid();
        }

        private void ApplyGroupColoringToGrid()
        {
            try
            {
                // Returning here keeps an empty view from reaching the Rows[0] read below.
                if (this._DataView.Count == 0)
                {
                    return;
                }

                // colorChanges counts PRNo transitions and its parity picks the colour: PRNos
                // 5,5,8,8,5 give counts 0,0,1,1,2 and colours gray, gray, yellow, yellow, gray.
                // Only adjacent rows form a group, so the result depends on row order.
                int colorChanges = 0;
                int lastPRNo = int.Parse(this._Grid.Rows[0].Cells["_gcolPRNo"].Value.ToString());
                foreach (DataGridViewRow row in this._Grid.Rows)
                {
                    int PRNo = int.Parse(row.Cells["_gcolPRNo"].Value.ToString());

                    if (PRNo != lastPRNo)
                    {
                        colorChanges++;
                        lastPRNo = PRNo;
                    }

                    if (colorChanges % 2 == 0)
                    {
                        row.DefaultCellStyle.BackColor = Color.LightGray;
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = Color.LightGoldenrodYellow;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Swallowed exception ({0}) formatting cell colors for PR Grouping: {1}", ex.GetType().Name, ex), "SegsImprovedWithNoTreatmentForm");
            }
        }

        private void UpdateRowCountLabel()
        {
            // The view's Count reflects the current RowFilter, not the size of the whole table.
            this._StatusLabel.Text = string.Format("{0} segments found", this._DataView.Count);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container before the base form disposes its
            // controls.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
