/*
 * Lets the user find bridges by one of six fields and hands each search to the embedded
 * FindFeatureControl as inline SQL with named parameters. The Search By combo picks the field
 * through _SearchByList, saves that choice in the shared FindFeatureSettings and clears the text
 * box. For the four text fields, the option combo picks contains, equals or starts-with matching
 * and also drives the hint label. Clicking Search or pressing Enter sends non-empty text to the
 * matching SearchBy method, which builds the query, a caption and one parameter name/value pair,
 * then calls DoSearch. Exceptions in the handlers go to CommonUtils.DisplayException instead of
 * escaping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Bridge
{
    public partial class FindBridgeForm : RSLDCBaseForm
    {
        // Dictionary list for search by entries
        private static readonly Dictionary<String, SearchBy> _SearchByList = new Dictionary<String, SearchBy>()
                                                                           {
                                                                               { "Road Name",   SearchBy.RoadName },
                                                                               { "PRNo",        SearchBy.PRNumber },
                                                                               { "Structure #", SearchBy.StructureNum },
                                                                               { "Project ID",  SearchBy.MaintProjID },
                                                                               { "Memo",        SearchBy.Memo },
                                                                               { "Structure ID",SearchBy.StructureID }
                                                                           };
        // Hints for the search options, three per search by option
        List<String> _SearchOptionHints = new List<String>()
                                    {
                                        "Find all bridges whose road name (or alias) contains the entered search name",
                                        "Find all bridges whose road name (or alias) matches the entered search name exactly",
                                        "Find all bridges whose road name (or alias) starts with the entered search name",
                                        "Find all bridges whose maintenance project ID contains the entered search name",
                                        "Find all bridges whose maintenance project ID matches the entered search name exactly",
                                        "Find all bridges whose maintenance project ID starts with the entered search name",
                                        "Find all bridges whose memo contains the entered search text",
                                        "Find all bridges whose memo matches the entered search text exactly",
                                        "Find all bridges whose memo starts with the entered search text",
                                        "Find all bridges whose structure id contains the entered search text",
                                        "Find all bridges whose structure id matches the entered search text exactly",
                                        "Find all bridges whose structure id starts with the entered search text"
                                    };
        // Enumeration indicating the user's selected search by option
        private enum SearchBy
        {
            /// <summary>
            /// Values are reached only through _SearchByList, keyed by the combo text. A new value
            /// needs an entry there and a case in _SearchButton_Click. If it uses the match
            /// options, it also needs a block of three hints and an offset in both hint handlers.
            /// </summary>
            RoadName,
            PRNumber,
            StructureNum,
            MaintProjID,
            Memo,
            StructureID
        }
        // Current search by option
        private SearchBy _SearchBy;
        // Form settings object
        private FindFeatureSettings _Settings;

        // Constructor
        public FindBridgeForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
        {
            // Creates the child controls, which every later step in the constructor touches.
            InitializeComponent();

            _SearchButton.Image = Shared.Properties.Resources.find;
            
            // Set the settings wrapper
            _Settings = settings;

            // Initialize the control. This will recreate the required shapefile, if needed.
            _FindFeatureControl.InitializeControl(mapLayer, _Settings);

            // Populate the search by list
            foreach (var keyVal in _SearchByList)
            {
                // The items are the dictionary keys, so the selected text can be looked up
                // directly in _SearchByList by the SelectedIndexChanged handler.
                _SearchByComboBox.Items.Add(keyVal.Key);
            }

            // Populate the road name search options
            _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

            // Initialize the combo box
            if (!_Settings.SearchBy.IsNullOrEmpty())
            {
                // The option combo already has its data source, so the SelectedIndexChanged
                // handler fired by this assignment can read its SelectedIndex to choose a hint. If
                // the saved text is not among the items, SelectedIndex stays at -1, which the next
                // check catches.
                _SearchByComboBox.SelectedItem = _Settings.SearchBy;
                // If can't find item.
                if (_SearchByComboBox.SelectedIndex == -1)
                {
                    // An unknown saved choice falls back to the first listed field.
                    _SearchByComboBox.SelectedIndex = 0;
                    return;
                }
            }
            else
            {
                // With no saved choice, selects the first item, which also fires the handler that
                // sets up the option combo and hint.
                _SearchByComboBox.SelectedIndex = 0;
            }
        }

        // Form.Load Event
        private void Form_Load(object sender, EventArgs e)
        {
            // Hook up the form back up to the settings wrapper
            _Settings.HookUpFormState(this);
        }

        // SearchButton.Click Event
        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty box returns without calling the search control, so any earlier results
                // are not touched.
                String searchStr = _SearchTextBox.Text.ToSafeString();
                // Don't search if search box is empty.
                if (searchStr.IsNullOrEmpty())
                {
                    return;
                }

                // _SearchBy is set only by the Search By combo handler. Each branch builds its own
                // SQL and binds the user text or number as a parameter.
                switch (_SearchBy)
                {
                    case SearchBy.RoadName:
                        SearchByRoadName(searchStr);
                        break;
                    case SearchBy.PRNumber:
                        SearchByPRNumber(searchStr);
                        break;
                    case SearchBy.StructureNum:
                        SearchByStructureNum(searchStr);
                        break;
                    case SearchBy.MaintProjID:
                        SearchByProjectID(searchStr);
                        break;
                    case SearchBy.Memo:
                        SearchByMemo(searchStr);
                        break;
                    case SearchBy.StructureID:
                        SearchByStructureID(searchStr);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from query building or from the search itself are passed to
                // CommonUtils.DisplayException with this form.
                CommonUtils.DisplayException(ex, this);
            }
        }

        // SearchByComboBox.SelectedIndexChanged Event
        private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo text must be one of the _SearchByList keys for this lookup to succeed.
            _SearchBy = _SearchByList[_SearchByComboBox.Text];
            // Stores the display text rather than the enum, because the constructor restores the
            // choice by setting SelectedItem to this string.
            _Settings.SearchBy = _SearchByComboBox.Text;

            // Reset search interface
            _SearchTextBox.Text = String.Empty;
            // Clearing the text means text typed for one field is not searched under another. The
            // digit filter in KeyPress only checks new keystrokes, not text already in the box.
            _SearchTextBox.Focus();
           
               // Only the four text fields have contains, equals and starts-with variants. PRNo
               // and Structure # match one integer exactly, so both the option combo and its hint
               // are hidden for them.
               _SearchOptionComboBox.Visible = _SearchBy == SearchBy.RoadName
                                            || _SearchBy == SearchBy.MaintProjID
                                            || _SearchBy == SearchBy.Memo
                                            || _SearchBy == SearchBy.StructureID;
               
               _SearchOptionHintLabel.Visible = _SearchBy == SearchBy.RoadName
                                            || _SearchBy == SearchBy.MaintProjID
                                            || _SearchBy == SearchBy.Memo
                                            || _SearchBy == SearchBy.StructureID;
               
            // Hints sit in blocks of three in the order road name, project ID, memo, structure ID.
            // The road name block at offset 0 is the default, and the branches below shift by 3, 6
            // or 9. Example: Memo with option index 2 reads hint 8, the memo starts-with text. The
            // option index is not reset here, so the chosen match mode carries over to the new
            // field.
            _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];

            if (_SearchByComboBox.Text == "Project ID")
            {
                _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex + 3];
            }
            else if (_SearchByComboBox.Text == "Memo")
            {
                _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex + 6];
            }
            else if (_SearchByComboBox.Text == "Structure ID")
            {
                _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex + 9];
            }
        }

        // _SearchOptionComboBox.SelectedIndexChanged Event
        private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Uses the same offset scheme as the Search By handler, so the two must change
                // together. For PRNo and Structure # the road name hint is set, but the label is
                // hidden.
                _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];

                if (_SearchByComboBox.Text == "Project ID")
                {
                    _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex + 3];
                }
                else if (_SearchByComboBox.Text == "Memo")
                {
                    _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex + 6];
                }
                else if (_SearchByComboBox.Text == "Structure ID")
                {
                    _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex + 9];
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        // SearchTextBox.KeyDown Event
        private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter runs the same path as the button, including the empty-text check.
                if (e.KeyCode == Keys.Enter)
                {
                    // The text box is passed as sender, which _SearchButton_Click does not read.
                    _SearchButton_Click(sender, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        // SearchTextBox.KeyPress Event
        private void _SearchTextBox_KeyPress(Object sender, KeyPressEventArgs e)
        {
            try
            {
                // Only the two integer fields restrict typing.
                if (_SearchBy == SearchBy.PRNumber || _SearchBy == SearchBy.StructureNum)
                {
                    // Control characters such as Backspace still pass so the field stays editable.
                    // Any other non-digit is dropped by marking the key handled. Pasted text does
                    // not go through this check, and the integer searches check the text again
                    // with TryParse.
                    if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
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

        // Search by memo
        private void SearchByMemo(string searchStr)
        {
            // head becomes the caption sent with the query, built from the text as typed.
            string head = "Memo "; 
            string option = string.Empty;
            string joinSubQuery = string.Empty;

            // Option index 0, 1 and 2 select contains, equals and starts-with. Only these fixed
            // fragments are joined into the SQL, while the user text stays in @Memo. Example:
            // "deck" with index 0 gives the caption "Memo contains deck" and WHERE bd.Memo LIKE
            // '%' + @Memo + '%'.
            switch (_SearchOptionComboBox.SelectedIndex)
            {
                case 0: 
                    head += "contains " + searchStr;
                    option = "LIKE '%' + @Memo + '%'"; 
                    break;
                case 1: 
                    head += " = " + searchStr;
                    option = "= @Memo"; 
                    break;
                case 2: 
                    head += "starts with " + searchStr;
                    option = "LIKE @Memo + '%'"; 
                    break;
            }            
           
            // query
            joinSubQuery =
@"SELECT shp.UID, b.ID, b.stru as 'Structure #', r.CityTwp as 'City Twp', r.SegmentName as 'Road Name', b.MP, 
	r.FromDesc + ' and '+ r.ToDesc AS 'Between', bd.Memo
FROM dbo.Bridge b INNER JOIN dbo.Bridge_ROAD_Join_VIEW r ON b.ID=r.BridgeID
	INNER JOIN RSUser.TTK_Bridge_FEA shp ON b.ID=shp.ID
   INNER JOIN dbo.Bridge_Data_VIEW bd ON b.STRU=bd.StructureNumber
WHERE bd.Memo " + option + " \r\n" + "ORDER BY r.SegmentName, b.PRNo, b.MP";

            // The memo is matched through Bridge_Data_VIEW joined on structure number, and the
            // result adds a Memo column. Parameters follow the SQL as a name and then its value.
            DoSearch(joinSubQuery, head, "@Memo", searchStr);
        }
        // Searchs by PRNumber
        private void SearchByPRNumber(String searchStr)
        {
            // Text that does not parse, including values outside the Int32 range, and zero both
            // end the search without any message.
            Int32 prno = 0;
            // Input validation
            if (!Int32.TryParse(searchStr, out prno))
            {
                return;
            }
            if (prno == 0)
            {
                return;
            }

            String joinSubQuery =
@"SELECT shp.UID, b.ID, b.stru as 'Structure #', r.CityTwp as 'City Twp', r.SegmentName as 'Road Name', b.MP, 
	r.FromDesc + ' and '+ r.ToDesc AS 'Between'
FROM dbo.Bridge b INNER JOIN dbo.Bridge_ROAD_Join_VIEW r ON b.ID=r.BridgeID
	INNER JOIN RSUser.TTK_Bridge_FEA shp ON b.ID=shp.ID
WHERE b.PRNo=@PRNo
ORDER BY r.SegmentName, b.PRNo, b.MP";
            // The parsed integer is bound, not the text, so input such as 007 searches PRNo 7 and
            // shows as "PRNo=7" in the caption.
            DoSearch(joinSubQuery, "PRNo=" + prno, "@PRNo", prno);
        }

        // Searches by RoadName
        private void SearchByRoadName(String searchStr)
        {
            // The query first pairs each bridge with the road segments whose BMP to EMP range
            // contains its MP. It then matches the input against SearchName for any alias of the
            // bridge's FW segment, but shows only the default alias (fDefault=1). DISTINCT
            // collapses rows repeated by the joins.
            string head = "Road Name ";
            string option = string.Empty;
            string joinSubQuery = string.Empty;

            switch (_SearchOptionComboBox.SelectedIndex)
            {
                case 0: 
                    head += "contains " + searchStr;
                    option = "LIKE '%' + @RoadName + '%'"; 
                    break;
                case 1:
                    head += " = " + searchStr;
                    option = "= @RoadName"; 
                    break;
                case 2:
                    head += "starts with " + searchStr;
                    option = "LIKE @RoadName + '%'"; 
                    break;
            }

            // query
            joinSubQuery = 
@";WITH cte AS
			(SELECT c.ID AS BridgeID, seg.ID AS SegmentID, c.FWSegID, ROW_NUMBER() OVER(PARTITION BY c.ID ORDER BY c.ID, seg.ID) AS rowNum
			FROM dbo.Bridge c INNER JOIN dbo.ROAD_Segment seg ON c.FWSegID=seg.FWSegID
			WHERE  c.MP >= seg.BMP AND c.MP <= seg.EMP)
SELECT DISTINCT shp.UID, b.ID, b.stru as 'Structure #', ISNULL(fips.Description,'Other') as 'City Twp', b.PRNo, 
	alias.FullName as 'Road Name', b.MP, fwSeg.FromDesc + ' and '+ fwSeg.ToDesc AS 'Between'
FROM cte INNER JOIN dbo.ROAD_Segment s ON cte.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst fwSeg ON cte.FWSegID=fwSeg.ID
	INNER JOIN dbo.Bridge b ON cte.BridgeID=b.ID
	INNER JOIN RSUser.TTK_Bridge_FEA shp ON b.ID=shp.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fwSeg.ID=alias.FWSegID
	LEFT JOIN dbo.zlkFW_FIPS fips oN s.CityTwp=fips.FIPSCODE
WHERE alias.fDefault=1 and b.FWSegID IN (SELECT DISTINCT FWSegID FROM dbo.FW_AliasFWSeg WHERE SearchName " + option +") \r\n" + 
@"ORDER BY alias.FullName, b.PRNo, b.MP";

            // The input has " - " removed first and then every space, so "M - 21 Hwy" becomes
            // "M21Hwy" before it is bound. The caption keeps the text as typed.
            string searchName = searchStr.Replace(" - ", String.Empty).Replace(" ", String.Empty);
            DoSearch(joinSubQuery, head, "@RoadName", searchName);
        }

        // Searches by structure id
        private void SearchByStructureID(string searchStr)
        {
            // Follows the same pattern as SearchByMemo but matches bd.StructureID and adds a
            // Structure ID column. The text is bound unchanged.
            string head = "Structure ID ";
            string option = string.Empty;
            string joinSubQuery = string.Empty;

            switch (_SearchOptionComboBox.SelectedIndex)
            {
                case 0: 
                    head += "contains " + searchStr;
                    option = "LIKE '%' + @StructureID + '%'"; 
                    break;
                case 1: 
                    head += " = " + searchStr;
                    option = "= @StructureID"; 
                    break;
                case 2: 
                    head += "starts with " + searchStr;
                    option = "LIKE @StructureID + '%'"; 
                    break;
            }

            // query
            joinSubQuery =
@"SELECT shp.UID, b.ID, bd.StructureID AS 'Structure ID', b.stru as 'Structure #', r.CityTwp as 'City Twp', r.SegmentName as 'Road Name', b.MP, 
	r.FromDesc + ' and '+ r.ToDesc AS 'Between'
FROM dbo.Bridge b INNER JOIN dbo.Bridge_ROAD_Join_VIEW r ON b.ID=r.BridgeID
	INNER JOIN RSUser.TTK_Bridge_FEA shp ON b.ID=shp.ID
   INNER JOIN dbo.Bridge_Data_VIEW bd ON b.STRU=bd.StructureNumber
WHERE bd.StructureID " + option + "\r\n" + "ORDER BY r.SegmentName, b.PRNo, b.MP";

            DoSearch(joinSubQuery, head, "@StructureID", searchStr);
        }
        // Search by structure number.
        private void SearchByStructureNum(String searchStr)
        {
            // Uses the same validation as PRNo: zero, non-numeric or out-of-range input returns
            // without searching.
            Int32 sn = 0; // structure #
            // Input validation
            if (!Int32.TryParse(searchStr, out sn))
            {
                return;
            }
            if (sn == 0)
            {
                return;
            }

            String joinSubQuery =
@"SELECT shp.UID, b.ID, b.stru as 'Structure #', r.CityTwp as 'City Twp', r.SegmentName as 'Road Name', b.MP, 
	r.FromDesc + ' and '+ r.ToDesc AS 'Between'
FROM dbo.Bridge b INNER JOIN dbo.Bridge_ROAD_Join_VIEW r ON b.ID=r.BridgeID
	INNER JOIN RSUser.TTK_Bridge_FEA shp ON b.ID=shp.ID
WHERE b.STRU=@SN
ORDER BY r.SegmentName, b.PRNo, b.MP";
            // Matches b.STRU exactly against the parsed integer.
            DoSearch(joinSubQuery, "Structure # = " + sn, "@SN", sn);
        }

        // Searches by MaintProjID
        private void SearchByProjectID(string searchStr)
        {
            // Rows come from Bridge_Maintenance joined on structure number, so a bridge appears
            // once for each matching maintenance record. Within the road, PRNo and MP order, those
            // records are listed newest date first.
            string head = "Project ID ";
            string option = string.Empty;

            switch (_SearchOptionComboBox.SelectedIndex)
            {
                case 0: 
                    head += string.Format("contains {0}", searchStr);
                    option = "LIKE '%' + @ProjID + '%'"; 
                    break;
                case 1:
                    head += string.Format(" = {0}", searchStr);
                    option = "=@ProjID"; 
                    break;
                case 2:
                    head += string.Format("starts with {0}", searchStr);
                    option = "LIKE @ProjID + '%'"; 
                    break;
            }

            string joinSubQuery = 
@"SELECT shp.UID, b.ID, maint.ProjectID as 'Project ID', maint.MaintenanceDate as 'Maint Date', r.CityTwp as 'City Twp', r.SegmentName as 'Road Name', b.MP, 
	r.FromDesc + ' and '+ r.ToDesc AS 'Between'
FROM dbo.Bridge b INNER JOIN dbo.Bridge_ROAD_Join_VIEW r ON b.ID=r.BridgeID
	INNER JOIN RSUser.TTK_Bridge_FEA shp ON b.ID=shp.ID
	INNER JOIN dbo.Bridge_Maintenance maint on b.STRU=maint.StructureNumber
WHERE maint.ProjectID " + option + "\r\n" + @"ORDER BY r.SegmentName, b.PRNo, b.MP, maint.MaintenanceDate DESC";
            
            // Strips " - " and spaces as for road names, so "AB - 12 3" becomes "AB123". The
            // caption uses the unstripped text.
            string projid = searchStr.Replace(" - ", String.Empty).Replace(" ", String.Empty);
            DoSearch(joinSubQuery, head, "@ProjID", projid);
        }

        // Helper method used to search over the features
        void DoSearch(String inlineSQL, String searchLabel, params object[] parameters)
        {
            // Every search runs as QueryType.InlineSQL. The SQL, caption and name/value array are
            // forwarded to FindFeatureControl.DoSearch as received.
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.InlineSQL, inlineSQL, searchLabel, parameters);
        }
    }
}
