/*
 * Lets the user choose which signal locations belong to the communication-cabinet network anchored
 * at one signal's PR and milepoint. The constructor records that location, Load fills the two
 * combos and seeds the PR list with the location's own PR, and Shown runs the first grid query.
 * Refresh List adds or removes extra PRs and re-queries. Save rewrites the cabinet's network in
 * the database and re-queries. Every grid load and header click is followed by AddShading, which
 * checks, locks and colours rows by the cabinet they already belong to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficSignal.OM;

namespace VELVATEC.Roadsoft.TrafficSignal
{

    partial class NetworkForm : RSLDCBaseForm
    {
        /// <summary>
        /// PR and milepoint of the signal being edited; they also serve as the cabinet key when
        /// saving and shading.
        /// </summary>
        int _LocPR;
        decimal _LocMP;
        int _LocID;
        bool _IsAdd;
        bool _DirSelected;

        /// <summary>
        /// PRs whose locations appear in the grid; Load adds _LocPR first, and Refresh never adds
        /// or removes that PR.
        /// </summary>
        List<int> _PRs = new List<int>();

        /// <summary>
        /// These two colours match the backgrounds of the legend labels lblOtherNetwork and
        /// lblCabinetLoc under the grid.
        /// </summary>
        Color _OtherNetwork = Color.LightGray;
        Color _MainNetworkLoc = Color.LightGoldenrodYellow;

        /// <summary>
        /// The refresh combo's items are these strings, and the Refresh handler compares the
        /// selected item against ADDPRTOLIST to choose between adding and removing.
        /// </summary>
        internal const string ADDPRTOLIST = "Add PR to List";
        internal const string RMVPRFROMLIST = "Remove PR from List";

        public NetworkForm()
        {
            InitializeComponent();
            _SaveButton.Image = Shared.Properties.Resources.accept;
            _CloseButton.Image = Shared.Properties.Resources.cancel;
            _RefreshButton.Image = Shared.Properties.Resources.arrow_refresh;

            // With auto-generation off, only the designer's columns appear, bound by
            // DataPropertyName; the handlers then rely on their order: 0 Include, 7 LocationID, 8
            // CommCabPRNo, 9 CommCabMP.
            _NetworkGrid.AutoGenerateColumns = false;
            _NetworkGrid.RowHeadersVisible = false;

            Utilities.SetDataGridViewDefaults(_NetworkGrid);

            _DirSelected = false;
        }

        public NetworkForm(Signal signal, bool isAdd)
            : this()
        {
            _LocPR = signal.PRNo;
            _LocMP = signal.Milepoint;
            _LocID = signal.LocationID;
            _IsAdd = isAdd;
        }

        // Implement Highlight and Include All
        private void _CheckHighlightedMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (System.Windows.Forms.DataGridViewRow row in _NetworkGrid.SelectedRows)
                    row.Cells["Include"].Value = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }
        private void _UncheckHighlightedMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (System.Windows.Forms.DataGridViewRow row in _NetworkGrid.SelectedRows)
                    row.Cells["Include"].Value = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CheckAllMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_NetworkGrid.RowCount == 0)
                    return;
                // Moving the current cell to the read-only name column ends any edit on an Include
                // checkbox before every row's value is set.
                _NetworkGrid.CurrentCell = _NetworkGrid.Rows[_NetworkGrid.CurrentRow.Index].Cells[1];
                foreach (System.Windows.Forms.DataGridViewRow row in _NetworkGrid.Rows)
                    row.Cells["Include"].Value = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _UncheckAllMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_NetworkGrid.RowCount == 0)
                    return;
                _NetworkGrid.CurrentCell = _NetworkGrid.Rows[_NetworkGrid.CurrentRow.Index].Cells[1];
                foreach (System.Windows.Forms.DataGridViewRow row in _NetworkGrid.Rows)
                    row.Cells["Include"].Value = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CloseButton_Click(object sender, EventArgs e)
        {
            // Reports Cancel even after a Save; Save has already committed its work by then.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The delete and the updates run in one transaction, so a failure partway keeps
                // the cabinet's old network.
                using (DbConnection conn = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection())
                {
                    conn.Open();
                    using (DbTransaction transaction = conn.BeginTransaction())
                    {
                        // delete all the _NetworkGrid entries before updating/inserting
                        DAL.Procs.ExecuteNonQuery(transaction, "SIGNAL_NetworkDeleteAll",
                            "@CommCabPR", this._LocPR, "@CommCabMP", this._LocMP);

                        // foreach row
                        foreach (System.Windows.Forms.DataGridViewRow row in _NetworkGrid.Rows)
                        {
                            // Only rows whose Include cell is true are written; the cabinet's
                            // other rows were removed by the delete above.
                            if (row.Cells["Include"].Value != null && (bool)(row.Cells["Include"].Value))
                            {
                                // Column 7 is the hidden LocationID column.
                                int LocationID = (int)_NetworkGrid.Rows[row.Index].Cells[7].Value;
                                int CommCabPR = this._LocPR;
                                decimal CommCabMP = this._LocMP;
                                // The same direction, taken from the selected lookup item's ID, is
                                // stored for every included location.
                                byte CommCabDir = (byte)((DirFacesLookupValue)(_DirectionCombo).SelectedValue).ID;

                                DAL.Procs.ExecuteNonQuery(transaction, "SIGNAL_NetworkUpdate",
                                    "@LocationID", LocationID, "@PRNo", CommCabPR, "@MP", CommCabMP, "@Dir", CommCabDir);
                            }
                        }
                        transaction.Commit();
                    }
                }

                // Re-queries so that shading reflects the saved network.
                PopulateGrid(_PRs);

                // A new signal whose direction combo was never clicked gets a notice that the
                // default first direction was stored.
                if (!_DirSelected && _IsAdd)
                {
                    System.Windows.Forms.MessageBox.Show("Communication Cabinet Direction was never selected, so default was used.", "Cabinet Direction Correct?",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DirectionCombo_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a mouse click sets this flag; a choice made with the keyboard leaves it
                // false.
                _DirSelected = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void NetworkForm_Load(object sender, EventArgs e)
        {
            LoadCombos();
            // Runs after LoadCombos, so the first query in Shown covers only the signal's own PR.
            _PRs.Add(_LocPR);
        }

        private void NetworkForm_Shown(object sender, EventArgs e)
        {
            try
            {
                PopulateGrid(_PRs);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _NetworkGrid_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // Header clicks can re-sort the rows, so checks and colours are applied again.
            AddShading();
        }

        private void _RefreshButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (textBoxPR.Text.Length == 0)
                    return;

                int numTst;
                // TryParse leaves 0 for text that is not a whole number, so "12a", "0" and "-5"
                // all return without a change; "45" goes on.
                Int32.TryParse(textBoxPR.Text.ToString(), out numTst);

                if (numTst <= 0)
                {
                    return;
                }
                else
                {
                    int newPR = Convert.ToInt32(textBoxPR.Text);

                    // The signal's own PR is neither added nor removed, so it stays in the list.
                    if (newPR == _LocPR)
                        return;

                    if (_RefreshListCombo.SelectedItem.ToString() == ADDPRTOLIST)
                    {
                        // The Exists check prevents duplicate PRs; removing a PR not in the list
                        // changes nothing.
                        if (!_PRs.Exists(p => p.Equals(newPR)))
                            _PRs.Add(newPR);
                    }
                    else
                    {
                        if (_PRs.Exists(p => p.Equals(newPR)))
                            _PRs.Remove(newPR);
                    }

                    PopulateGrid(_PRs);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void LoadCombos()
        {
            try
            {
                _RefreshListCombo.Items.Add(ADDPRTOLIST);
                _RefreshListCombo.Items.Add(RMVPRFROMLIST);
                _RefreshListCombo.SelectedIndex = 0;

                // Lookup entries with ID 0 are left out, and the rest are sorted by ID, so index 0
                // is the lowest non-zero direction and is the default.
                var domains =
                    (from lv in Lookups.DirFacesLookup.ToArray()
                     where lv.ID != 0
                     orderby lv.ID
                     select lv).ToArray();

                _DirectionCombo.DataSource = domains;
                _DirectionCombo.SelectedIndex = 0;

                // if it's an update, then select the current Location's approach
                if (!_IsAdd)
                {
                    // For an existing signal, reads the description of the stored cabinet
                    // direction and selects the matching item by its displayed text; if nothing
                    // matches, the default stays.
                    DataRow drow = DAL.Inline.GetDataRow(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "Select Description from SIGNAL_Location inner join zlkSIGNAL_DirFaces on Code=CommCabDir Where ID=@Locid", "@Locid", _LocID);

                    if (drow != null)
                    {
                        int selectIndex = _DirectionCombo.FindStringExact(drow["Description"].ToString());
                        if (selectIndex != -1) _DirectionCombo.SelectedIndex = selectIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void PopulateGrid(List<int> prs)
        {
            // clear the binding source so that scrolling is reset to top
            _NetworkGrid.DataSource = null;

            string prList = "";

            foreach (int pr in prs)
            {
                // Builds a comma-separated list, e.g. PRs 10 and 45 give "10, 45".
                if (prList.Length == 0)
                {
                    prList = pr.ToString();
                }
                else
                {
                    prList = prList + ", " + pr.ToString();
                }
            }

            DataTable dtbl = null;
            // The procedure receives the PR list, plus the main PR and milepoint as strings.
            dtbl = DAL.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_NetworkList", "@PRNoList", prList, "@MainPRNo", _LocPR.ToString(), "@MainMP", _LocMP.ToString());

            _NetworkGrid.DataSource = dtbl;

            AddShading();
        }

        private void AddShading()
        {
            try
            {
                for (int i = 0; i < _NetworkGrid.Rows.Count; i++)
                {
                    // With no location ID, the grid is left unchecked, unlocked and uncoloured.
                    if (_LocID > 0)
                    {
                        // A row already linked to this cabinet (same cabinet PR and milepoint) is
                        // checked but stays editable, so it can be excluded.
                        if (((int)_NetworkGrid.Rows[i].Cells[8].Value == _LocPR) && (((decimal)_NetworkGrid.Rows[i].Cells[9].Value == _LocMP)))
                        {
                            _NetworkGrid.Rows[i].Cells[0].Value = true;
                        }

                        // A row whose cabinet PR is positive but whose cabinet differs belongs to
                        // another network: it is locked and greyed. A cabinet PR of 0 marks a free
                        // location, which stays editable.
                        if (((int)_NetworkGrid.Rows[i].Cells[8].Value != _LocPR) || ((decimal)_NetworkGrid.Rows[i].Cells[9].Value != _LocMP))
                        {
                            if ((int)_NetworkGrid.Rows[i].Cells[8].Value > 0)
                            {
                                _NetworkGrid.Rows[i].ReadOnly = true;

                                // Columns 0 to 6 are the visible ones; the three hidden key
                                // columns are not coloured.
                                for (int k = 0; k < 7; k++)
                                {
                                    _NetworkGrid.Rows[i].Cells[k].Style.BackColor = _OtherNetwork;
                                }
                            }
                        }

                        // This check comes last, so the signal's own row ends up checked, locked
                        // and yellow, even when the earlier test greyed it.
                        if ((int)_NetworkGrid.Rows[i].Cells[7].Value == _LocID)
                        {
                            _NetworkGrid.CurrentCell = _NetworkGrid.Rows[i].Cells[0];
                            _NetworkGrid.Rows[i].Cells[0].Value = true;
                            _NetworkGrid.Rows[i].ReadOnly = true;

                            for (int k = 0; k < 7; k++)
                            {
                                _NetworkGrid.Rows[i].Cells[k].Style.BackColor = _MainNetworkLoc;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
