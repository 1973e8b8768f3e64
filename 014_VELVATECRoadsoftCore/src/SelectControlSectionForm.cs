/*
 * Runs a modal dialog that lets the user look up control sections by road name or by the start of
 * a CS number, lists each match with its route, name and jurisdictions, and returns the chosen
 * section numbers. The static helpers build the form through its private constructor, show it, and
 * read the selection after OK. The Search button or the Enter key sends the text to Search_Name or
 * Search_CSNumber, depending on the combo choice stored in _SearchBy. Each of those supplies a
 * SELECT of section numbers that Search wraps in one SQL batch. The result is kept in
 * _ResultsDataView, which the jurisdiction box narrows through RowFilter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using VELVATEC.Common.DB.DALUtils;

using DALRINOR.Common.DB.PCL;

using C1.Win.C1SuperTooltip;

using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Core
{
    public partial class SelectControlSectionForm : RSLDCBaseForm
    {
        #region Private Properties

        /// <summary>
        /// Set once by the constructor; it decides whether grid row headers show, what Form_Load
        /// gives Grid.MultiSelect, and which selection check the OK handler applies.
        /// </summary>
        private bool _AllowMultipleSelection;
        /// <summary>
        /// True for city-only, township-only and city-or-township jurisdiction types; the
        /// constructor then hides the jurisdiction limit controls.
        /// </summary>
        private bool _IsCityOrTwpDistro;
        /// <summary>
        /// View over the latest search result; it stays null until the first search, and the
        /// jurisdiction handler does nothing while it is null.
        /// </summary>
        private DataView _ResultsDataView;
        /// <summary>
        /// Set from the combo's SelectedIndex, so its values must keep the order of the items added
        /// in Form_Load.
        /// </summary>
        private SearchBy _SearchBy;

        #endregion Private Properties

        #region Public Static Methods
        /// <summary>
        /// Shows a multi-select dialog owned by the active form; it returns the distinct section
        /// numbers chosen on OK, or an empty list when the dialog is cancelled.
        /// </summary>
        public static List<int> GetControlSectionList(SqlDBConnectionInfo connectionInfo)
        {
            List<int> returnValue = new List<int>();

            using (SelectControlSectionForm form = new SelectControlSectionForm(true))
            {
                if (form.ShowDialog(ActiveForm) == DialogResult.OK)
                {
                    returnValue = form.SelectedCSList;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Single-select version; it returns 0 when the dialog is cancelled.
        /// </summary>
        public static int GetControlSection()
        {
            int returnValue = 0;

            using (SelectControlSectionForm form = new SelectControlSectionForm(false))
            {
                if (form.ShowDialog(ActiveForm) == DialogResult.OK)
                {
                    returnValue = form.SelectedControlSection;
                }
            }
            return returnValue;
        }
        #endregion Public Static Methods

        #region Public Properties
        /// <summary>
        /// Parses the text of the CS column in the current row; with no current row the result is
        /// 0.
        /// </summary>
        private int SelectedControlSection
        {
            get
            {
                int returnValue = 0;

                DataGridViewRow row = _Grid.CurrentRow;
                if (row != null)
                {
                    returnValue = int.Parse(row.Cells[_colCS.Name].Value.ToString());
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Gathers section numbers from the selected rows without repeats, so two rows for section
        /// 1234 with different PRNo values give [1234] once.
        /// </summary>
        private List<int> SelectedCSList
        {
            get
            {
                List<int> returnValue = new List<int>();

                foreach (DataGridViewRow row in _Grid.SelectedRows)
                {
                    int cs = int.Parse(row.Cells[_colCS.Name].Value.ToString());
                    if (!returnValue.Contains(cs))
                    {
                        returnValue.Add(cs);
                    }
                }

                // With no selected rows, for example when only a cell has focus, this falls back
                // to the current row and adds its number only if it is above 0.
                if (returnValue.Count == 0)
                {
                    int cs = SelectedControlSection;
                    if (cs > 0)
                    {
                        returnValue.Add(cs);
                    }
                }

                return returnValue;
            }
        }
        #endregion Public Properties

        #region Private Constructor

        /// <summary>
        /// Private, so the dialog is only created through the two static helpers, which fix the
        /// selection mode for the form's lifetime.
        /// </summary>
        private SelectControlSectionForm(bool allowMultipleSelection)
        {
            InitializeComponent();

            _SearchButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;
            _OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

            _AllowMultipleSelection = allowMultipleSelection;

            // Row headers give the user a handle for picking several rows, so they appear only in
            // multi-select mode.
            _Grid.RowHeadersVisible = allowMultipleSelection;

            // Turning off auto-generation means only the four designer columns bind, matched by
            // their DataPropertyName to the batch's result columns.
            _Grid.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_Grid);

            // Reads the current FW version's jurisdiction type once; later type changes are not
            // picked up by this form.
            _IsCityOrTwpDistro = CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.CityOnly || CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.TownshipOnly || CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.CityOrTownship;

            // Don't query for a switch in jurisdictions for these types

            _LabelLimitJurisdictions.Visible = !_IsCityOrTwpDistro;
            _JurisdictionSearchTextBox.Visible = !_IsCityOrTwpDistro;


        }
        #endregion Private Constructor

        #region Private Event Handlers

        /// <summary>
        /// The item order must match the SearchBy enum, because the index-changed handler casts
        /// SelectedIndex directly. Binding the list selects its first item, which sets _SearchBy
        /// and MaxLength through that handler.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            List<string> comboBoxItems = new List<string> { "Road Name", "CS Number" };

            _SearchByComboBox.DataSource = comboBoxItems;
            // Applied here, after the designer has set MultiSelect to false.
            _Grid.MultiSelect = _AllowMultipleSelection;
        }

        /// <summary>
        /// Runs from the search box's Search event and again from Search after each query, so a new
        /// result set is filtered by whatever text is already entered. Empty text clears the
        /// filter.
        /// </summary>
        private void _JurisdictionSearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                if (_ResultsDataView == null)
                    return;

                string searchText = _JurisdictionSearchTextBox.Text;

                if (searchText.IsNullOrEmpty())
                {
                    _ResultsDataView.RowFilter = string.Empty;
                }
                else
                {
                    // Doubling single quotes keeps the text inside the filter's string literal:
                    // O'Neil becomes O''Neil.
                    string filterText = searchText.Replace("'", "''");
                    string filter = $"{_Jurisdiction.DataPropertyName} LIKE '%{filterText}%'";
                    // For region distributions the County column, a comma list of county names
                    // from the batch, is matched too. Text ending in "county" in any case matches
                    // County alone, so "X County" becomes County LIKE '%X County%'.
                    if (CoreDBUtils.CurrentFWVersionInfo.IsRegion || CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.Region5CityOrCounty)
                    {
                        if (searchText.ToLower().EndsWith("county"))
                        {
                            filter = $"County LIKE '%{filterText}%'";
                        }
                        else
                        {
                            filter += $" OR County LIKE '%{filterText}%'";
                        }
                    }

                    _ResultsDataView.RowFilter = filter;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Also wired to the grid's DoubleClick. When nothing usable is selected it returns and the
        /// dialog stays open. Otherwise it sets DialogResult to OK, which the static helpers check
        /// before reading the selection.
        /// </summary>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_AllowMultipleSelection)
                {
                    if (SelectedCSList.Count == 0)
                        return;
                }
                else
                {
                    if (SelectedControlSection == 0)
                        return;
                    else if (_Grid.CurrentRow == null)
                        return;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The text is trimmed first; blank input returns and leaves the current grid contents as
        /// they are.
        /// </summary>
        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                string searchText = _SearchTextBox.Text.Trim();

                if (searchText.IsNullOrEmpty())
                    return;

                if (_SearchBy == SearchBy.ControlSection)
                {
                    Search_CSNumber(searchText);
                }
                else
                {
                    Search_Name(searchText);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }

        /// <summary>
        /// Changing the search mode clears the grid and the text. A CS number is limited to 10
        /// characters and a road name to 255.
        /// </summary>
        private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _Grid.DataSource = null;
                _SearchTextBox.Text = string.Empty;

                _SearchBy = (SearchBy)_SearchByComboBox.SelectedIndex;
                _SearchTextBox.MaxLength = _SearchBy == SearchBy.ControlSection ? 10 : 255;

                _SearchTextBox.Focus();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Pressing Enter runs the same path as the Search button.
        /// </summary>
        private void _SearchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    _SearchButton_Click(sender, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// In CS-number mode this drops any typed character that is neither a digit nor a control
        /// key, so Backspace still works while letters never appear.
        /// </summary>
        private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (_SearchBy == SearchBy.ControlSection)
                {
                    if ( !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                    {
                        e.Handled = true;
                    }
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion Private Event Handlers

        #region Private Enums
        /// <summary>
        /// RoadName is 0 and ControlSection is 1, matching the combo item indexes.
        /// </summary>
        private enum SearchBy
        {
            RoadName,     
            ControlSection,
        }
        #endregion Private Enums

        #region Search Methods

        private void Search(string sql, object[] parms)
        {
            _Grid.DataSource = null;

            // @c has a primary key on ControlSection, so the caller's query must return distinct
            // values; both callers use SELECT DISTINCT for this.
            string preSQL = "DECLARE @c TABLE (ControlSection INT NOT NULL PRIMARY KEY); \r\n"
                            + "INSERT INTO @c ";
            // The batch fills #tmp once per side of each segment (CityTwpL, then CityTwpR), so a
            // section crossing a boundary yields one row per jurisdiction; UNION drops rows where
            // both sides name the same one. It then builds a comma list of county names per
            // ownership code, copies that into #tmp.County, and finally folds every jurisdiction
            // of a ControlSection/PRNo/Name row into one comma-separated Jurisdiction string. Example:
            // jurisdictions "A Twp" and "B City" become ", A Twp, B City", and SUBSTRING from
            // position 2 leaves " A Twp, B City".
            string postSQL = ";CREATE TABLE #tmp (ControlSection int NOT NULL, PRNo int NOT NULL, Name varchar(255) NOT NULL, Jurisdiction varchar(500) NOT NULL, fipscode int, County varchar(255), PRIMARY KEY (ControlSection, PRNo, Name, Jurisdiction));\r\n" +
                        "\r\n" +
                        "INSERT INTO #tmp\r\n" +
                        "SELECT DISTINCT f.ControlSection, f.PRNo, ISNULL(alias.FullName,'') AS Name, own.Description + CASE WHEN ISNULL(own.County,'')='' THEN '' ELSE ' (' + own.County + ')' END AS Jurisdiction, own.Code, own.County \r\n" +
                        "FROM dbo.FW_FWSegMst f INNER JOIN dbo.ROAD_AliasPR alias ON f.PRNo=alias.PRNo \r\n" +
                        "   INNER JOIN dbo.zlkROAD_Ownership own ON f.CityTwpL=own.Code \r\n" +
                    "   INNER JOIN @c p ON f.ControlSection=p.ControlSection \r\n" +
                        "UNION SELECT DISTINCT f.ControlSection, f.PRNo, ISNULL(alias.FullName,'') AS Name, own.Description + CASE WHEN ISNULL(own.County,'')='' THEN '' ELSE ' (' + own.County + ')' END AS Jurisdiction, own.Code, own.County\r\n" +
                        "FROM dbo.FW_FWSegMst f INNER JOIN dbo.ROAD_AliasPR alias ON f.PRNo=alias.PRNo \r\n" +
                        "   INNER JOIN dbo.zlkROAD_Ownership own ON f.CityTwpR=own.Code \r\n" +
                    "   INNER JOIN @c p ON f.ControlSection=p.ControlSection " +
                        "\r\n" +
                        "\r\n" +
                        "CREATE TABLE #counties (FIPSCODE int NOT NULL PRIMARY KEY, County varchar(255));\r\n" +
                        "\r\n" +
                        "INSERT INTO #counties\r\n" +
                        "SELECT o2.Code, \r\n" +
                        "\tSUBSTRING(\r\n" +
                        "\t(\r\n" +
                        "\t\tSELECT ', ' + z.County + ' County' AS [text()]\r\n" +
                        "\t\tFROM dbo.zlkROAD_Ownership o INNER JOIN dbo.zlkFW_FIPS z ON o.Code=z.FIPSCODE\r\n" +
                        "\t\tWHERE o.Code=o2.Code\r\n" +
                        "\t\tORDER BY o.Code\r\n" +
                        "\t\tFOR XML PATH('')\r\n" +
                        "\t), 2, 2000) AS County\r\n" +
                        "FROM dbo.zlkROAD_Ownership o2\r\n" +
                        "\r\n" +
                        "UPDATE #tmp SET #tmp.County=#counties.County\r\n" +
                        "FROM #tmp INNER JOIN #counties ON #tmp.fipscode=#counties.FIPSCODE\r\n" +
                        "\r\n" +
                        "SELECT DISTINCT t2.ControlSection, t2.PRNo, t2.Name, \r\n" +
                        "\tSUBSTRING(\r\n" +
                        "\t(\r\n" +
                        "\t\tSELECT ', ' + t1.Jurisdiction AS [text()]\r\n" +
                        "\t\tFROM #tmp t1\r\n" +
                        "\t\tWHERE t1.PRNo=t2.PRNo AND t1.ControlSection=t2.ControlSection AND t1.Name=t2.Name\r\n" +
                        "\t\tORDER BY t1.PRNo, t1.Jurisdiction\r\n" +
                        "\t\tFOR XML PATH('')\r\n" +
                        "\t), 2, 2000) AS Jurisdiction, t2.County\r\n" +
                        "FROM #tmp t2\r\n" +
                        "ORDER BY t2.Name, t2.ControlSection, t2.PRNo\r\n" +
                        "\r\n" +
                        "DROP TABLE #tmp\r\n" +
                        "DROP TABLE #counties";
            // Parameters are passed as alternating name and value entries, as the two callers
            // build them.
            using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                preSQL + sql + postSQL, parms))
            {
                _ResultsDataView = new DataView(dt);
                // The current jurisdiction filter is applied before binding, so the grid shows
                // filtered rows from the start.
                _JurisdictionSearchTextBox_Search(null, EventArgs.Empty);
                _Grid.DataSource = _ResultsDataView;
            }
        }

        /// <summary>
        /// Hyphens and spaces are removed from both the input and FullName before the LIKE, so
        /// "M-21", "M 21" and "M21" all match the same alias. Sections numbered 0 or below are left
        /// out.
        /// </summary>
        private void Search_Name(string searchText)
        {
            string sql = "SELECT DISTINCT f.ControlSection FROM dbo.ROAD_AliasPR a INNER JOIN dbo.FW_FWSegMst f ON a.PRNo=f.PRNo " +
                    "WHERE REPLACE(REPLACE(FullName,'-',''),' ', '') LIKE '%' + @name + '%' AND f.ControlSection>0";

            string name = searchText.Replace("-", string.Empty).Replace(" ", string.Empty);

            object[] parms = new object[] { "@name", name };

            Search(sql, parms);
        }

        /// <summary>
        /// TryParse only checks that the text is numeric. The original text is sent and matched as
        /// a prefix of the section number's text, so "12" finds 12, 120 and 1234.
        /// </summary>
        private void Search_CSNumber(string searchText)
        {
            int cs = 0;
            if (!int.TryParse(searchText, out cs))
            {
                MessageBox.Show(this, "Control Section Number must be numeric.", "Search by CS Number",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string sql = "SELECT DISTINCT ControlSection FROM dbo.FW_FWSegMst WHERE CAST(ControlSection AS VARCHAR(15)) LIKE @cs + '%'";

            object[] parms = new object[] { "@cs", searchText };

            Search(sql, parms);
        }
        #endregion Search Methods
    }
}
