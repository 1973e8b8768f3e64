/*
 * Shows a modal road search that returns one or several chosen roads as PR objects. The static
 * entry points create the form, show it over the active form, and read the selection only when it
 * closes with OK. A search by road name or PR number loads a DataTable from PRDAL into the
 * DataView held in _ResultsDataView. The jurisdiction text narrows that view through its
 * RowFilter, both when that text is searched and each time new results arrive. The selection
 * properties build PR objects from the PRNo and Name cells of the grid rows.
 */
namespace VELVATEC.Roadsoft.Core {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using C1.Win.C1SuperTooltip;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.Utils;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.Roadsoft.Shared.TSQL.PCL;
    using DALRINOR.WinForms.Controls;
    using VELVATEC.Roadsoft.Shared.Properties;
    using VELVATEC.Roadsoft.Shared;
    using VELVATEC.Roadsoft.Shared.OM;

    public partial class SelectPRForm : RSLDCBaseForm {

        #region instance variables

        /// <summary>
        /// Set once in the constructor; it decides whether row headers show, whether the grid
        /// allows multi-select, and which check the OK handler applies.
        /// </summary>
        private bool _AllowMultiplePRSelection;       
        /// <summary>
        /// True for City, Township and County data, which hides the jurisdiction filter controls.
        /// </summary>
        private bool _IsCityOrTwpDistro;
        /// <summary>
        /// Stays null until the first search, so the jurisdiction handler does nothing before then.
        /// </summary>
        private DataView _ResultsDataView;
        /// <summary>
        /// Taken straight from the combo's SelectedIndex, so the combo list order must match the
        /// SearchBy enum order.
        /// </summary>
        private SearchBy _SearchBy;
        private PRDAL _PRDal;

        #endregion

        #region static methods

        public static List<PR> GetPRList() {
            return GetPRList(true);
        }

        /// <summary>
        /// Returns an empty list, not null, when the dialog is cancelled.
        /// </summary>
        public static List<PR> GetPRList(bool AllowMultiSelect) {
            List<PR> _List = new List<PR>();
            using (SelectPRForm _Form = new SelectPRForm(AllowMultiSelect)) {
                if (_Form.ShowDialog(Form.ActiveForm) == DialogResult.OK) {
                    _List = _Form.SelectedPRList;
                }
            }
            return  _List;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled or closed without OK.
        /// </summary>
        public static PR GetPR() {
            PR _PR = null;
            using (SelectPRForm _Form = new SelectPRForm(false)) {
                if (_Form.ShowDialog(Form.ActiveForm) == DialogResult.OK) {
                    _PR = _Form.SelectedPR;
                }
            }
            return _PR;
        }

        #endregion

        #region properties

        /// <summary>
        /// Reads the grid's current row rather than its selection, so it still yields a road when
        /// no row is explicitly selected.
        /// </summary>
        private PR SelectedPR {
            get {
                PR _PR = null;
                DataGridViewRow _Row = _Grid.CurrentRow;
                if (_Row != null) {
                    _PR = new PR(int.Parse(_Row.Cells[_PRNo.Name].Value.ToString()), _Row.Cells[_PRName.Name].Value.ToString());
                }
                return _PR;
            }
        }

        /// <summary>
        /// Equal PR values, as judged by PR's Equals, are added only once; when nothing is selected
        /// it falls back to SelectedPR.
        /// </summary>
        private List<PR> SelectedPRList {
            get {
                List<PR> _List = new List<PR>();
                foreach(DataGridViewRow _Row in _Grid.SelectedRows) {
                    PR _PR = new PR(int.Parse(_Row.Cells[_PRNo.Name].Value.ToString()), _Row.Cells[_PRName.Name].Value.ToString());
                    if (!_List.Contains(_PR)) {
                        _List.Add(_PR);
                    }
                }
                // If not multiselection, if user does not select row before pressing OK, then simply use the "current" row as the one row to send on.
                // For older dialog this is not an issue since you must explicitly select the row.
                if (_List.Count == 0) {
                    PR _PR = SelectedPR;
                    if (_PR != null) {
                        _List.Add(_PR);
                    }
                }
                return _List;
            }
        }
        
        #endregion

        #region constructors

        /// <summary>
        /// Private, so instances come only from the static Get methods, which also dispose them.
        /// </summary>
        private SelectPRForm(bool allowMultiplePRSelection) {
            this.InitializeComponent();

            _SearchButton.Image = Resources.find;
            _OKButton.Image = Resources.accept;
            _CancelButton.Image = Resources.cancel;

            _AllowMultiplePRSelection = allowMultiplePRSelection;
            _Grid.RowHeadersVisible = allowMultiplePRSelection;

            _Grid.AutoGenerateColumns = false;
            _Grid.SetDataGridViewDefaults();

            // For City, Township or County data, the user is already limited to one area, so the
            // jurisdiction filter is hidden; other types such as Region keep it visible.
            _IsCityOrTwpDistro = CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.City || CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.Township || CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.County;
            _LabelLimitJurisdictions.Visible = !_IsCityOrTwpDistro;
            _JurisdictionSearchTextBox.Visible = !_IsCityOrTwpDistro;

            _PRDal = new PRDAL(CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        #endregion

        #region event handler

        private void Form_Load(object sender, EventArgs e) {
            // Binding the list selects its first item, which runs
            // _SearchByComboBox_SelectedIndexChanged and sets _SearchBy and MaxLength; index 0 is
            // RoadName and index 1 is PRNumber.
            _SearchByComboBox.DataSource = new List<string> { "Road Name", "PR Number" };
            _Grid.MultiSelect = _AllowMultiplePRSelection;
        }

        private void _JurisdictionSearchTextBox_Search(object sender, EventArgs e) {
            try {

                // With no results loaded there is nothing to filter.
                if (_ResultsDataView == null) {
                    return;
                }

                string _SearchText = _JurisdictionSearchTextBox.Text;
                if (_SearchText.IsNullOrEmpty()) {
                    // Reset rowfilter to not filter, i.e. show all rows.
                    _ResultsDataView.RowFilter = string.Empty;
                } else {
                    // Set the Select Expression for filtering based on the "Jurisdiction Search" 
                    // Filter on Jurisdiction(City,Township & County), in addition to County if a regions datasource.
                    string _EscapedText = EscapeLikeValue(_SearchText);
                    // For example, the text O'Brien escapes to O''Brien, giving Jurisdiction LIKE
                    // '%O''Brien%'.
                    string _Expression = string.Format("Jurisdiction LIKE '%{0}%'", _EscapedText);
                    // For region data, text ending in "county" (any case), such as "Ingham
                    // County", filters on County alone; other text matches on either Jurisdiction
                    // or County.
                    if (CoreDBUtils.CurrentFWVersionInfo.IsRegion || (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.Region)) {
                        if (_SearchText.ToLower().EndsWith("county")) {
                            _Expression = string.Format("County LIKE '%{0}%'", _EscapedText);
                        } else {
                            _Expression += string.Format(" OR County LIKE '%{0}%'", _EscapedText);
                        }
                    }
                    _ResultsDataView.RowFilter = _Expression;
                }

            } catch(Exception _Ex) {
                _Ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Also wired to the grid's DoubleClick; returning early keeps the dialog open when no road
        /// is chosen.
        /// </summary>
        private void _OKButton_Click(object sender, EventArgs e) {
            try {
                if (_AllowMultiplePRSelection) {
                    if (SelectedPRList.Count == 0) {
                        return;
                    }
                } else {
                    if (SelectedPR == null) {
                        return;
                    }
                }
                DialogResult = DialogResult.OK;
                Close();
            } catch (Exception _Ex) {
                _Ex.DisplayException(this);
            }
        }

        /// <summary>
        /// The text is trimmed first, so input of only spaces starts no search.
        /// </summary>
        private void _SearchButton_Click(object sender, EventArgs e) {
            try {
                string _SearchText = _SearchTextBox.Text.Trim();
                if (_SearchText.IsNullOrEmpty()) {
                    return;
                }
                if (_SearchBy == SearchBy.PRNumber) {
                    Search_PRNumber(_SearchText);
                } else {
                    Search_Name(_SearchText);
                }
            } catch (Exception _Ex) {
                _Ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Switching mode clears the grid and the text, so results from the other mode are not
        /// shown; PR numbers are limited to 10 characters.
        /// </summary>
        private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                _Grid.DataSource = null;
                _SearchTextBox.Text = string.Empty;
                _SearchBy = (SearchBy)_SearchByComboBox.SelectedIndex;
                _SearchTextBox.MaxLength = (_SearchBy == SearchBy.PRNumber) ? 10 : 255;
                _SearchTextBox.Focus();
            } catch(Exception _Ex) {
                _Ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Return in the search box runs the same path as the Search button.
        /// </summary>
        private void _SearchTextBox_KeyUp(object sender, KeyEventArgs e) {
            try {
                if (e.KeyCode == Keys.Return) {               
                    _SearchButton_Click(sender, EventArgs.Empty);
                }
            } catch(Exception _Ex) {
                _Ex.DisplayException(this);
            }
        }

        /// <summary>
        /// In PR number mode, printable non-digits are swallowed; control characters such as
        /// Backspace still pass.
        /// </summary>
        private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e) {
            try {
                if (_SearchBy == SearchBy.PRNumber && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) {
                    e.Handled = true;
                }            
            } catch(Exception _Ex) {
                 _Ex.DisplayException(this);
            }
        }

        #endregion

        #region privates

        /// <summary>
        /// Values match the combo items by index: RoadName is 0 and PRNumber is 1.
        /// </summary>
        private enum SearchBy {
            RoadName,
            PRNumber
        }

        /// <summary>
        /// Makes text literal inside a DataView LIKE pattern: quotes are doubled and wildcard or
        /// bracket characters are wrapped in brackets. For example, 50%[x] becomes 50[%][[]x[]].
        /// </summary>
        private static string EscapeLikeValue(string value) {
            StringBuilder _Builder = new StringBuilder(value.Length);
            foreach (char _Char in value) {
                if (_Char == '\'') {
                    _Builder.Append("''");
                } else if (_Char == '[' || _Char == ']' || _Char == '*' || _Char == '%') {
                    _Builder.Append('[').Append(_Char).Append(']');
                } else {
                    _Builder.Append(_Char);
                }
            }
            return _Builder.ToString();
        }

        /// <summary>
        /// The new view is filtered before it is bound, so the grid shows only rows that match the
        /// current jurisdiction text.
        /// </summary>
        private void PopulateResultsGrid(DataTable table) {
            // unhook datasource then populate
            _Grid.DataSource = null;
            _ResultsDataView = new DataView(table);
            // Passing a null sender reapplies whatever jurisdiction text is already entered to the
            // fresh view.
            _JurisdictionSearchTextBox_Search(null, EventArgs.Empty);
            _Grid.DataSource = _ResultsDataView;
        }

        private void Search_Name(string searchText) {
            /* The "out" % wilecards added by developer, for the function to operate correctly, are added in the PR DAL function. */
            /* Dash "-" and Space characters are removed from searchText so results are the same regardless of the dash or space. */
            string _Name = searchText.Replace("-", string.Empty).Replace(" ", string.Empty);
            // For example, "M-21 Hwy" is sent as "M21Hwy".
            DataTable _Results = _PRDal.SearchByRoadName(_Name);
            PopulateResultsGrid(_Results);
        }

        private void Search_PRNumber(string searchText) {
            int _PRNo = 0;
            // Catches text that the KeyPress check does not block, and values beyond the int
            // range; for example, ten digits such as 9999999999 pass MaxLength but fail TryParse
            // and show the message.
            if (!int.TryParse(searchText, out _PRNo)) {
                MessageBox.Show(this, "PR Number must be numeric.", "Search by PR Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DataTable _Results = _PRDal.SearchByPRNo(_PRNo);
            PopulateResultsGrid(_Results);
        }

        #endregion
    }
}
