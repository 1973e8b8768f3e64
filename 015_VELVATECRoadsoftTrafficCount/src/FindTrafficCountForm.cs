/*
 * Provides a dialog that finds traffic count stations by road name, PRNo, station ID or record ID,
 * and hands the query to the embedded FindFeatureControl, which runs it and shows the results.
 * Choosing an entry in the search-by combo sets _SearchBy, stores the choice in the shared
 * settings and shows the road-name option controls only for road-name searches. The Search button
 * or Enter dispatches on _SearchBy to a method that checks the input and builds parameterized
 * inline SQL plus a display label. These methods then pass both to DoSearch. For the PRNo and ID
 * modes, keystrokes are limited to digits.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class FindTrafficCountForm : RSLDCBaseForm
    {
        private enum SearchBy
        {
            RoadName,
            PRNumber,
            StationID,
            RoadsoftID
        }

        /// <summary>
        /// Keys are the exact texts placed in _SearchByComboBox, and the selection handler looks
        /// the combo's Text up here, so a key and its item text must stay identical.
        /// </summary>
        private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>()
        {
            {"Road Name", SearchBy.RoadName},
            {"PRNo", SearchBy.PRNumber},
            {"Station ID", SearchBy.StationID},
            {"Roadsoft ID", SearchBy.RoadsoftID}
        };

        /// <summary>
        /// Set only by the search-by selection handler; the constructor always makes a selection,
        /// so this is in step with the combo before any search runs.
        /// </summary>
        private FindTrafficCountForm.SearchBy _SearchBy;
     
        /// <summary>
        /// Shared with the caller; SearchBy is read in the constructor to restore the last mode and
        /// written back on each mode change.
        /// </summary>
        private FindFeatureSettings _Settings;

        /// <summary>
        /// Indexed by _SearchOptionComboBox.SelectedIndex, so the order must match the option list
        /// and the case numbers in SearchByRoadName: 0 contains, 1 exact, 2 starts with.
        /// </summary>
        private List<string> _SearchOptionHints = new List<string> {
            "Find all traffic count stations whose road name (or alias) contains the entered search name",
            "Find all traffic count stations whose road name (or alias) matches the entered search name exactly",
            "Find all traffic count stations whose road name (or alias) starts with the entered search name",
        };

        public FindTrafficCountForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
        {
            InitializeComponent();

            _SearchButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;

            // Must be assigned before the combo selection below, because setting SelectedItem or
            // SelectedIndex fires the handler that writes _Settings.SearchBy.
            _Settings = settings; 

            _FindFeatureControl.InitializeControl(mapLayer, _Settings);

            //initialize _SearchByComboBox with a list of searching option
            foreach (string key in _SearchByList.Keys)
            {
                _SearchByComboBox.Items.Add(key);
            }

            //data bind the search option dropdown box
            _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

            // Restores the saved mode. For example, a saved "PRNo" selects that item and the
            // handler sets _SearchBy to PRNumber. A saved text that is not among the items leaves
            // SelectedIndex at -1, so the first item is selected instead.
            if (!string.IsNullOrEmpty(_Settings.SearchBy))
            {
                _SearchByComboBox.SelectedItem = _Settings.SearchBy;

                if (_SearchByComboBox.SelectedIndex == -1)
                {
                    _SearchByComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                _SearchByComboBox.SelectedIndex = 0;
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Runs at Load rather than in the constructor, and passes this form to the settings
            // object.
            _Settings.HookUpFormState(this);
        }

        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                string searchStr = _SearchTextBox.Text.ToSafeString();

                // Empty input ends the click without running a query or showing a message.
                if (string.IsNullOrEmpty(searchStr))
                    return;

                // Each search method may return without querying when its input does not parse or
                // is zero.
                switch (_SearchBy)
                {
                    case SearchBy.RoadName:
                        SearchByRoadName(searchStr);
                        break;
                    case SearchBy.PRNumber:
                        SearchByPRNo(searchStr);
                        break;
                    case SearchBy.StationID:
                        SearchByStationID(searchStr);
                        break;
                    case SearchBy.RoadsoftID:
                        SearchByID(searchStr);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In a DropDownList combo, Text is the selected item, so the lookup finds one of the
            // four dictionary keys.
            _SearchBy = _SearchByList[_SearchByComboBox.Text];
            _Settings.SearchBy = _SearchByComboBox.Text;
            // The option combo and its hint only affect SearchByRoadName, so they are hidden for
            // the other modes.
            _SearchOptionHintLabel.Visible = _SearchBy == SearchBy.RoadName;
            _SearchOptionComboBox.Visible = _SearchBy == SearchBy.RoadName;
            // Clears the box because text typed for one mode, such as a road name, would not fit
            // the digit-only modes.
            _SearchTextBox.Text = string.Empty;
            _SearchTextBox.Focus();
        }

        private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An index outside 0..2 throws here, and the exception is shown through
                // DisplayException.
                _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Enter reuses the button logic, so both paths run the same check and
                    // dispatch.
                    _SearchButton_Click(sender, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Control characters pass so that Backspace and similar keys keep working. Other
                // non-digits are dropped by marking the key handled.
                if (_SearchBy == SearchBy.PRNumber || _SearchBy == SearchBy.RoadsoftID)
                {
                    if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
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

        /// <summary>
        /// Searches by tc.ID. Input that does not fit an int, such as "99999999999" even though it
        /// is all digits, fails TryParse and ends silently, as does 0.
        /// </summary>
        private void SearchByID(string searchStr)
        {
            int id = 0;

            if (!int.TryParse(searchStr, out id))
            {
                return;
            }

            if (id == 0)
            {
                return;
            }

            string sql = @"SELECT shp.UID, tc.ID, tc.UserStationID, tc.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between' 
FROM dbo.TCount_Station tc 
   INNER JOIN dbo.ROAD_AliasPR alias ON tc.PRNo = alias.PRNo 
   INNER JOIN RSUser.TTK_TrafficCount_FEA shp ON tc.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON tc.FWSegID=fw.ID 
WHERE tc.ID=@ID
ORDER BY tc.ID"; 
           
            // Parameters are passed as a name followed by its value; for input 42 the label is "ID
            // = 42".
            DoSearch(sql, "ID = " + id.ToString(), "@ID", id);
        }

        /// <summary>
        /// Matches stations by exact PRNo and orders them by alias name, then milepoint.
        /// Non-numeric or zero input runs nothing.
        /// </summary>
        private void SearchByPRNo(string searchStr)
        {
            int prNo = 0;

            if (!int.TryParse(searchStr, out prNo))
            {
                return;
            }

            if (prNo == 0)
            {
                return;
            }

            string sql = @"SELECT shp.UID, tc.ID, tc.UserStationID, tc.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between'
FROM dbo.TCount_Station tc
   INNER JOIN dbo.ROAD_AliasPR alias ON tc.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficCount_FEA shp ON tc.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON tc.FWSegID=fw.ID
WHERE tc.PRNo=@PRNo
ORDER BY alias.Name, tc.MP";

            DoSearch(sql, "PRNo = " + prNo.ToString(), "@PRNo", prNo);
        }

        /// <summary>
        /// Builds one batch: create temp table #segs, fill it with the FW segment and milepoint
        /// ranges whose alias matches the name, join stations to those ranges, then drop the table.
        /// </summary>
        private void SearchByRoadName(string searchStr)
        {
            string searchLabel = "Road Name ";

            string sql = "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

            // With any index other than 0, 1 or 2, no INSERT is added, so #segs stays empty and
            // the final join returns no rows.
            switch (_SearchOptionComboBox.SelectedIndex)
            {
                case 0:
                    searchLabel += string.Format("contains {0}", searchStr);
                    // DISTINCT collapses the rows repeated when a segment has several aliases;
                    // duplicates would break the (FWSegID, Bmp) primary key of #segs.
                    sql += @"INSERT INTO #segs 
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
                    break;
                case 1:
                    searchLabel += string.Format(" = {0}", searchStr);
                    sql += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
                    break;
                case 2:
                    searchLabel += string.Format("starts with {0}", searchStr);
                    sql += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
                    break;
            }

            // A station matches when its FWSegID is in #segs and its MP lies in the range, both
            // ends inclusive. For example, MP 2.5 on segment 7 matches the row (7, 2.0, 3.0).
            sql += @"SELECT shp.UID, tc.ID, tc.UserStationID, tc.PRNo, tc.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between'
FROM dbo.TCount_Station tc
   INNER JOIN dbo.ROAD_AliasPR alias ON tc.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficCount_FEA shp ON tc.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON tc.FWSegID=fw.ID
   INNER JOIN #segs segs ON tc.FWSegID=segs.FWSegID
WHERE segs.Bmp<=tc.MP AND segs.Emp>=tc.MP
ORDER BY alias.Name, tc.MP

DROP TABLE #segs";

            //in database the highway name may have spaces such as "SR 509" "SR 22" etc. In order to find traffic count
            //stations with road name like "SR509" or "SR22", replace " - " and " " with empty string.
            string plainSearchStr = searchStr.Replace(" - ", string.Empty).Replace(" ", string.Empty);

            // The query gets the stripped text ("SR 22" becomes "SR22") while the label keeps the
            // text as typed.
            DoSearch(sql, searchLabel, "@RoadName", plainSearchStr);
        }

        /// <summary>
        /// Matches stations whose UserStationID contains the text. The text is passed as typed, so
        /// any % or _ it holds act as LIKE wildcards.
        /// </summary>
        private void SearchByStationID(string searchStr)
        {
            string sql = @"SELECT shp.UID, tc.ID, tc.UserStationID, tc.PRNo, tc.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between'
FROM dbo.TCount_Station tc
   INNER JOIN dbo.ROAD_AliasPR alias ON tc.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficCount_FEA shp ON tc.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON tc.FWSegID=fw.ID
WHERE tc.UserStationID LIKE '%' + @InvID + '%'
ORDER BY alias.Name, tc.MP";

            DoSearch(sql, "Station ID = " + searchStr, "@InvID", searchStr);
        }

        private void DoSearch(string inlineSQL, string searchLabel, params object[] parameters)
        {
            // Every search runs through here as an inline SQL statement; the control receives the
            // query together with the name/value parameter pairs.
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.InlineSQLStatement, inlineSQL, searchLabel, parameters);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called after the container is disposed, so the base form releases its own controls
            // last.
            base.Dispose(disposing);
        }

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
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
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
            this._SearchTextBox.Size = new System.Drawing.Size(191, 20);
            this._SearchTextBox.TabIndex = 2;
            this._SearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyDown);
            this._SearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._SearchTextBox_KeyPress);
            // 
            // _SearchButton
            // 
            this._SearchButton.AutoSize = true;
            this._SearchButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SearchButton.Location = new System.Drawing.Point(448, 16);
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
            this._SearchOptionComboBox.Location = new System.Drawing.Point(324, 16);
            this._SearchOptionComboBox.Name = "_SearchOptionComboBox";
            this._SearchOptionComboBox.Size = new System.Drawing.Size(118, 21);
            this._SearchOptionComboBox.TabIndex = 6;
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
            this._SearchOptionHintLabel.TabIndex = 7;
            this._SearchOptionHintLabel.Text = "label1";
            // 
            // FindTrafficCountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 360);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.find_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindTrafficCountForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traffic Count Station Search";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelSearch.ResumeLayout(false);
            this._TableLayoutPanelSearch.PerformLayout();
            this.ResumeLayout(false);

        }


        private TableLayoutPanel _TableLayoutPanel;
        private TableLayoutPanel _TableLayoutPanelSearch;
        private Label _LabelSearchBy;
        private ComboBox _SearchByComboBox;
        private TextBox _SearchTextBox;
        private Button _SearchButton;

        /// <summary>
        /// Receives the map layer and settings in the constructor and runs every query this form
        /// builds.
        /// </summary>
        private FindFeatureControl _FindFeatureControl;

        private ComboBox _SearchOptionComboBox;
        private Label _SearchOptionHintLabel;
        #endregion
    }
}
