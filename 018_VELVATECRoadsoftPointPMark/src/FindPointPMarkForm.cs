/*
 * Runs a search dialog for Point PMarks and shows the results in the embedded FindFeatureControl.
 * The constructor fills the search-by list from _SearchByList and restores the last choice saved
 * in the shared settings. Changing that choice sets _SearchBy from the list index and writes the
 * chosen text back to the settings. The Search button or the Enter key sends the typed text to one
 * of four builders. Each builder composes inline SQL and passes it to DoSearch with one parameter
 * name and value.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.PointPMark
{
    public class FindPointPMarkForm : RSLDCBaseForm
    {
        /// <summary>
        /// The members are cast straight from _SearchByComboBox.SelectedIndex, so their order must
        /// match the order in which the _SearchByList keys are added to that combo box.
        /// </summary>
        private enum SearchBy { RoadName, PRNumber, ProjectID, RoadsoftID };

        /// <summary>
        /// Set only in _SearchByComboBox_SelectedIndexChanged. It picks both the query builder and
        /// whether keystrokes are limited to digits.
        /// </summary>
        private FindPointPMarkForm.SearchBy _SearchBy;
        /// <summary>
        /// The keys are the texts shown in the combo box and saved in _Settings.SearchBy. The mode
        /// itself comes from the item's index, not from this lookup.
        /// </summary>
        private static readonly Dictionary<string, FindPointPMarkForm.SearchBy> _SearchByList = new Dictionary<string, FindPointPMarkForm.SearchBy>() {
            { "Road Name", FindPointPMarkForm.SearchBy.RoadName},
            { "PRNo", FindPointPMarkForm.SearchBy.PRNumber},
            { "Project ID", FindPointPMarkForm.SearchBy.ProjectID},
            { "Roadsoft ID", FindPointPMarkForm.SearchBy.RoadsoftID}
        };

        /// <summary>
        /// Shared with _FindFeatureControl. It also carries the search-by text and the form state
        /// between uses of the dialog.
        /// </summary>
        private FindFeatureSettings _Settings;

        #region Components
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelSearch;
        private System.Windows.Forms.Label _LabelSearchBy;
        private System.Windows.Forms.ComboBox _SearchByComboBox;
        private System.Windows.Forms.TextBox _SearchTextBox;
        private System.Windows.Forms.Button _SearchButton;
        private FindFeatureControl _FindFeatureControl;
        private System.Windows.Forms.ComboBox _SearchOptionComboBox;
        private System.Windows.Forms.Label _SearchOptionHintLabel;

        /// <summary>
        /// Indexed by _SearchOptionComboBox.SelectedIndex. The order must match
        /// ROADNAME_SEARCHOPTION_LIST and the cases in SearchByRoadName: 0 contains, 1 exact, 2
        /// starts with.
        /// </summary>
        private List<string> _SearchOptionHints = new List<string> {
            "Find all Point PMarks whose road name (or alias) contains the entered search name",
            "Find all Point PMarks whose road name (or alias) matches the entered search name exactly",
            "Find all Point PMarks whose road name (or alias) starts with the entered search name"
        };
        #endregion

        #region Constructors
        public FindPointPMarkForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
        {
            InitializeComponent();

            _Settings = settings;
            // The results control gets the same settings object, so both parts read and write one
            // store.
            _FindFeatureControl.InitializeControl(mapLayer, _Settings);

            foreach (string name in _SearchByList.Keys) {
                _SearchByComboBox.Items.Add(name);
            }

            // search by road name options
            _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

            // Setting SelectedItem fires SelectedIndexChanged, which sets _SearchBy. If the saved
            // text is not one of the items the index stays -1, and the first mode is used.
            if (!_Settings.SearchBy.IsNullOrEmpty()) {
                _SearchByComboBox.SelectedItem = _Settings.SearchBy;
                if (_SearchByComboBox.SelectedIndex == -1) {
                    _SearchByComboBox.SelectedIndex = 0;
                }
            }
            else {
                _SearchByComboBox.SelectedIndex = 0;
            }
        }
        #endregion

        #region Form Event Handlers
        private void Form_Load(object sender, EventArgs e)
        {
            // Runs at Load rather than in the constructor, so the saved form state is applied once
            // the form is being shown.
            _Settings.HookUpFormState(this);
        }

        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try {
                string searchString = _SearchTextBox.Text.ToSafeString();
                // Empty input does nothing. No query runs and nothing is shown.
                if (searchString.IsNullOrEmpty()) {
                    return;
                }
                // No default case. A mode outside the four members would return without searching.
                switch (_SearchBy) {
                    case FindPointPMarkForm.SearchBy.RoadName: {
                        SearchByRoadName(searchString);
                        break;
                    }
                    case FindPointPMarkForm.SearchBy.PRNumber: {
                        SearchByPRNo(searchString);
                        break;
                    }
                    case FindPointPMarkForm.SearchBy.ProjectID: {
                        SearchByProjectID(searchString);
                        break;
                    }
                    case FindPointPMarkForm.SearchBy.RoadsoftID: {
                        SearchByID(searchString);
                        break;
                    }
                }
            }
            catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For example, the third item "Project ID" has index 2 and becomes SearchBy.ProjectID.
            _SearchBy = (FindPointPMarkForm.SearchBy)_SearchByComboBox.SelectedIndex;
            _Settings.SearchBy = _SearchByComboBox.Text;

            // The match-style options and their hint apply only to road-name searches, so they are
            // hidden for the other three modes.
            _SearchOptionHintLabel.Visible = _SearchBy == SearchBy.RoadName;
            _SearchOptionComboBox.Visible = _SearchBy == SearchBy.RoadName;

            // Clearing the box stops text typed in one mode, such as letters, being carried into a
            // digits-only mode.
            _SearchTextBox.Text = string.Empty;
            _SearchTextBox.Focus();
        }

        private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try {
                // This also fires when DataSource is assigned in the constructor, so the hint is
                // filled before the user chooses anything.
                _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];
            }
            catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try {
                if (e.KeyCode == Keys.Enter) {
                    // Enter runs exactly the same path as a click, including its empty-input
                    // check.
                    this._SearchButton_Click(sender, EventArgs.Empty);
                }
            }
            catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try {
                // In numeric modes, setting Handled drops any key that is not a digit. Control
                // characters such as Backspace still pass.
                if (   _SearchBy == SearchBy.PRNumber
                    || _SearchBy == SearchBy.RoadsoftID) {
                    if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar)) {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Search
        private void SearchByID(string searchStr)
        {
            int value = 0;
            // Text that does not parse, such as "99999999999", which is beyond the int range, ends
            // the search silently.
            if (!int.TryParse(searchStr, out value)) {
                return;
            }

            // Zero is treated as "no value", and no query runs.
            if (value == 0) {
                return;
            }

            string inlineSQL = @"SELECT shp.UID, p.ID, p.ProjectID, p.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', typ.Description as 'Mark Type' 
FROM dbo.PMark_Point p 
   INNER JOIN dbo.ROAD_AliasPR alias ON p.PRNo = alias.PRNo 
   INNER JOIN RSUser.TTK_PMarkP_FEA shp ON p.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON p.FWSegID=fw.ID 
   INNER JOIN dbo.PMark_PointType typ ON p.MarkType = typ.Code 
WHERE p.ID=@ID
ORDER BY p.ID";
            // The trailing arguments form one name and value pair, "@ID" and the parsed int, which
            // DoSearch passes on unchanged.
            DoSearch(inlineSQL, "ID = " + value, "@ID", value);
        }

        /// <summary>
        /// Matches on PRNo exactly. Rows are ordered by road alias name, then by MP, so marks
        /// appear in order along each road.
        /// </summary>
        private void SearchByPRNo(string searchStr)
        {
            int value = 0;
            if (!int.TryParse(searchStr, out value)) {
                return;
            }

            if (value == 0) {
                return;
            }

            string inlineSQL = @"SELECT shp.UID, p.ID, p.ProjectID, p.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', typ.Description as 'Mark Type'
FROM dbo.PMark_Point p
   INNER JOIN dbo.ROAD_AliasPR alias ON p.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_PMarkP_FEA shp ON p.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON p.FWSegID=fw.ID
   INNER JOIN dbo.PMark_PointType typ ON p.MarkType = typ.Code
WHERE p.PRNo=@PRNo
ORDER BY alias.Name, p.MP";
            DoSearch(inlineSQL, "PRNo = " + value, "@PRNo", value);
        }

        private void SearchByProjectID(string searchStr)
        {
            // Unlike the numeric searches, the text is passed as-is and matched anywhere in
            // ProjectID. For example, "17" finds "A17B". This query also returns PRNo.
            string inlineSQL = @"SELECT shp.UID, p.ID, p.ProjectID, p.PRNo, p.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', typ.Description as 'Mark Type'
FROM dbo.PMark_Point p
   INNER JOIN dbo.ROAD_AliasPR alias ON p.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_PMarkP_FEA shp ON p.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON p.FWSegID=fw.ID
   INNER JOIN dbo.PMark_PointType typ ON p.MarkType = typ.Code
WHERE p.ProjectID LIKE '%' + @ProjID + '%'
ORDER BY alias.Name, p.MP";

            DoSearch(inlineSQL, "Project ID = " + searchStr, "@ProjID", searchStr);
        }

        /// <summary>
        /// Sends one batch to the database. It fills the temp table #segs with the begin and end MP
        /// ranges of every segment whose alias matches, selects the marks that lie within those
        /// ranges, and then drops the table.
        /// </summary>
        private void SearchByRoadName(string searchStr)
        {
            string searchLabel = "Road Name ";
            // The key (FWSegID, Bmp) allows each range only once. DISTINCT in the inserts removes
            // the repeats that the alias join produces.
            string inlineSQL = "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

            // If no option is selected (index -1), no INSERT is added. #segs stays empty and the
            // search returns no rows.
            switch (_SearchOptionComboBox.SelectedIndex) {
                case 0: {
                    searchLabel += string.Format("contains {0}", searchStr);
                    inlineSQL +=
@"INSERT INTO #segs 
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
                    break;
                }
                case 1: {
                    searchLabel += string.Format(" = {0}", searchStr);
                    inlineSQL +=
@"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
                    break;
                }
                case 2: {
                    searchLabel += string.Format("starts with {0}", searchStr);
                    inlineSQL +=
@"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
                    break;
                }
            }

            // Both range ends are inclusive. A range on FWSegID 12 with Bmp 0.000 and Emp 1.500
            // keeps a mark at MP 1.500 but not one at MP 1.600.
            inlineSQL +=
@"SELECT shp.UID, p.ID, p.ProjectID, p.PRNo, p.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', typ.Description as 'Mark Type'
FROM dbo.PMark_Point p
   INNER JOIN dbo.ROAD_AliasPR alias ON p.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_PMarkP_FEA shp ON p.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON p.FWSegID=fw.ID
   INNER JOIN dbo.PMark_PointType typ ON p.MarkType = typ.Code
   INNER JOIN #segs segs ON p.FWSegID=segs.FWSegID
WHERE segs.Bmp<=p.MP AND segs.Emp>=p.MP
ORDER BY alias.Name, p.MP

DROP TABLE #segs";

            // " - " is removed before single spaces. "Main St - East" becomes "MainStEast", which
            // is then compared with SearchName.
            string searchParam = searchStr.Replace(" - ", string.Empty).Replace(" ", string.Empty);
            DoSearch(inlineSQL, searchLabel, "@RoadName", searchParam);
        }

        private void DoSearch(string inlineSQL, string searchLabel, params object[] parameters)
        {
            // Every builder sends its query through here with QueryType.INLINE, along with the
            // label shown for the search.
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.INLINE, inlineSQL, searchLabel, parameters);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelSearch = new System.Windows.Forms.TableLayoutPanel();
            this._LabelSearchBy = new System.Windows.Forms.Label();
            this._SearchByComboBox = new System.Windows.Forms.ComboBox();
            this._SearchTextBox = new System.Windows.Forms.TextBox();
            this._SearchButton = new System.Windows.Forms.Button();
            this._FindFeatureControl = new VELVATEC.Roadsoft.Core.FindFeatureControl();
            this._SearchOptionComboBox = new System.Windows.Forms.ComboBox();
            this._SearchOptionHintLabel = new System.Windows.Forms.Label();
            this._TableLayoutPanel.SuspendLayout();
            this._TableLayoutPanelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelSearch, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._FindFeatureControl, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(692, 360);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _TableLayoutPanelSearch
            // 
            this._TableLayoutPanelSearch.AutoSize = true;
            this._TableLayoutPanelSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelSearch.ColumnCount = 4;
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionHintLabel, 0, 2);
            this._TableLayoutPanelSearch.Controls.Add(this._LabelSearchBy, 0, 0);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchByComboBox, 0, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchTextBox, 1, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchButton, 3, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionComboBox, 2, 1);
            this._TableLayoutPanelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
            this._TableLayoutPanelSearch.RowCount = 3;
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.Size = new System.Drawing.Size(686, 55);
            this._TableLayoutPanelSearch.TabIndex = 0;
            // 
            // _LabelSearchBy
            // 
            this._LabelSearchBy.AutoSize = true;
            this._LabelSearchBy.Location = new System.Drawing.Point(3, 0);
            this._LabelSearchBy.Name = "_LabelSearchBy";
            this._LabelSearchBy.Size = new System.Drawing.Size(59, 13);
            this._LabelSearchBy.TabIndex = 0;
            this._LabelSearchBy.Text = "Search By:";
            // 
            // _SearchByComboBox
            // 
            this._SearchByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchByComboBox.FormattingEnabled = true;
            this._SearchByComboBox.Location = new System.Drawing.Point(3, 16);
            this._SearchByComboBox.Name = "_SearchByComboBox";
            this._SearchByComboBox.Size = new System.Drawing.Size(118, 21);
            this._SearchByComboBox.TabIndex = 1;
            this._SearchByComboBox.TabStop = false;
            this._SearchByComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchByComboBox_SelectedIndexChanged);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._SearchTextBox.Location = new System.Drawing.Point(127, 17);
            this._SearchTextBox.MaxLength = 255;
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.Size = new System.Drawing.Size(214, 20);
            this._SearchTextBox.TabIndex = 2;
            this._SearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyDown);
            this._SearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._SearchTextBox_KeyPress);
            // 
            // _SearchButton
            // 
            this._SearchButton.AutoSize = true;
            this._SearchButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SearchButton.Image = global::VELVATEC.Roadsoft.PointPMark.Properties.Resources.find;
            this._SearchButton.Location = new System.Drawing.Point(471, 16);
            this._SearchButton.Name = "_SearchButton";
            this._SearchButton.Size = new System.Drawing.Size(67, 23);
            this._SearchButton.TabIndex = 3;
            this._SearchButton.TabStop = false;
            this._SearchButton.Text = "Search";
            this._SearchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SearchButton.UseVisualStyleBackColor = true;
            this._SearchButton.Click += new System.EventHandler(this._SearchButton_Click);
            // 
            // _FindFeatureControl
            // 
            this._FindFeatureControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FindFeatureControl.Location = new System.Drawing.Point(3, 64);
            this._FindFeatureControl.Name = "_FindFeatureControl";
            this._FindFeatureControl.Size = new System.Drawing.Size(686, 293);
            this._FindFeatureControl.TabIndex = 1;
            this._FindFeatureControl.TabStop = false;
            // 
            // _SearchOptionComboBox
            // 
            this._SearchOptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchOptionComboBox.FormattingEnabled = true;
            this._SearchOptionComboBox.Location = new System.Drawing.Point(347, 16);
            this._SearchOptionComboBox.Name = "_SearchOptionComboBox";
            this._SearchOptionComboBox.Size = new System.Drawing.Size(118, 21);
            this._SearchOptionComboBox.TabIndex = 8;
            this._SearchOptionComboBox.TabStop = false;
            this._SearchOptionComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchOptionComboBox_SelectedIndexChanged);
            // 
            // _SearchOptionHintLabel
            // 
            this._SearchOptionHintLabel.AutoSize = true;
            this._TableLayoutPanelSearch.SetColumnSpan(this._SearchOptionHintLabel, 4);
            this._SearchOptionHintLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this._SearchOptionHintLabel.Location = new System.Drawing.Point(3, 42);
            this._SearchOptionHintLabel.Name = "_SearchOptionHintLabel";
            this._SearchOptionHintLabel.Size = new System.Drawing.Size(35, 13);
            this._SearchOptionHintLabel.TabIndex = 9;
            this._SearchOptionHintLabel.Text = "label1";
            // 
            // FindPointPMarkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 360);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.PointPMark.Properties.Resources.find_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindPointPMarkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Point PMark Search";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelSearch.ResumeLayout(false);
            this._TableLayoutPanelSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
