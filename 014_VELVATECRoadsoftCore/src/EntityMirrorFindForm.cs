/*
 * Builds a search window for one kind of mirrored shape entity and shows the results in a
 * FindFeatureControl grid. The constructor loads the search options from the DB set and binds them
 * to the Search By list. Choosing an option sets _SearchBy, saves the choice in the settings and
 * shows or hides the match-mode list and the hint label. Pressing Search or Enter checks the input
 * and asks the DB-set extensions for a SearchConfig for the current mode. It then hands that
 * query, label and parameters to DoSearch, and the grid's cell formatting highlights archived
 * rows. Further private methods build sign queries as inline SQL and pass them through the same
 * DoSearch.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using static VELVATEC.Roadsoft.Core.FindFormShapeDBSetExtensions;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Generic find form for type T. The constraint lets the DB set create and describe T, and the
    /// form's title comes from that entity type's display name.
    /// </summary>
    public sealed class EntityMirrorFindForm<T> : RSLDCBaseForm where T : class, IMirrorableShapeEntity, new()
    {
        /// <summary>
        /// Source of the search options, the entity type name and the SearchConfig objects that
        /// each search mode produces.
        /// </summary>
        private readonly RoadsoftShapeDBSet<T> _DBSet;

        /// <summary>
        /// Current search mode, copied from the selected Search By item.
        /// _SearchByComboBox_SelectedIndexChanged is the only method that assigns it, and the
        /// search, key filter and hint logic all branch on it.
        /// </summary>
        private FindFormShapeDBSetExtensions.SearchBy _SearchBy;
        /// <summary>
        /// Persisted per-user settings: the last Search By text plus the form state hooked up in
        /// Form_Load.
        /// </summary>
        private readonly FindFeatureSettings _Settings;
        /// <summary>
        /// Table name taken from the map layer and passed to every SearchConfig builder.
        /// </summary>
        private readonly string _UserFeatureTableName;

        public EntityMirrorFindForm(RoadsoftShapeDBSet<T> dbSet, BuiltinMapLayer mapLayer, FindFeatureSettings settings)
        {
            // Must run first, because every line after it uses controls that InitializeComponent
            // creates.
            InitializeComponent();

            _SearchButton.Image = Shared.Properties.Resources.find;

            _DBSet = dbSet;

            // Loaded before binding so that the list below has items to select from.
            var searchOptions = dbSet.LoadSearchOptions();

            _IncludeArchivedCheckBox.Visible = false;

            _UserFeatureTableName = mapLayer.UserFeatureTableName;
            _Settings = settings;
            _FindFeatureControl.InitializeControl(mapLayer, _Settings);

            // DisplayMember must name a property of the search option items so each entry shows
            // its Description.
            _SearchByComboBox.DataSource = searchOptions;
            _SearchByComboBox.DisplayMember = "Description";

            Text = _DBSet.EntityInitializer.Type.DisplayName();
            Name = Text; //For saving window position

            //Remember the previous setting
            if (!_Settings.SearchBy.IsNullOrEmpty())
            {
                // Restores the last choice by its saved text. The selection change is what runs
                // _SearchByComboBox_SelectedIndexChanged, which sets _SearchBy and lays out the
                // inputs.
                _SearchByComboBox.SelectedItem = _Settings.SearchBy;
            }
            else
            {
                // With nothing saved, the first option becomes the default search mode.
                _SearchByComboBox.SelectedIndex = 0;
            }

            // Removed again in Dispose, so the control holds no handler into a disposed form.
            _FindFeatureControl.GridCellFormatting += _FindFeatureControl_GridCellFormatting;
        }

        #region Event Handlers

        //Highlight the cell if the feature is archived (Option#3950)
        //The Archived property is always defined in all the search queries
        private void _FindFeatureControl_GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                bool isArchived = false;
                // TryParse leaves isArchived false when the value is missing or not
                // "True"/"False", so such rows keep their normal colour.
                bool.TryParse(_FindFeatureControl.GridCellValue(e.RowIndex, "Archived").ToSafeString(), out isArchived);
                if (isArchived)
                {
                    // Only the background of the cell being formatted changes. Because every cell
                    // in an archived row takes this path, the whole row ends up highlighted.
                    e.CellStyle.BackColor = System.Drawing.SystemColors.Info;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Runs at Load rather than in the constructor, so saved window state is applied once
            // the form is about to be shown.
            _Settings.HookUpFormState(this);
        }

        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                //Verify non-empty search text
                if (_SearchTextBox.Text.Trim().IsNullOrEmpty())
                {
                    // Whitespace-only input counts as empty because of the Trim above, so "   "
                    // stops here before any query is built.
                    MessageBox.Show(this, "Search criteria cannot be empty.", "Missing Search Criteria", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The check box is hidden by the constructor and by every Search By change, and
                // the designer never checks it, so this is false unless Checked is set in code.
                var bIncludeArchived = _IncludeArchivedCheckBox.Checked;
                SearchConfig config;
                switch (_SearchBy)
                {
                    case SearchBy.RoadName:
                        // SelectedIndex is cast straight to the match-mode enum, so list order in
                        // ROADNAME_SEARCHOPTION_LIST must match that enum's order.
                        config = _DBSet.SearchByRoadName(bIncludeArchived, _SearchTextBox.Text, _UserFeatureTableName, (FindFeatureControl.SearchOption)_SearchComboBox.SelectedIndex);
                        break;
                    case SearchBy.PRNumber:
                        var prNo = 0;
                        // A failed parse leaves 0, so "12a" and "0" both reach the warning below.
                        // Only a non-zero integer such as "42" produces a query.
                        int.TryParse(_SearchTextBox.Text, out prNo);
                        if (prNo == 0)
                        {
                            MessageBox.Show(this, "PRNo search criteria must be a non-zero value", "Invalid Search Criteria", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        config = _DBSet.SearchByPRNo(bIncludeArchived, prNo, _UserFeatureTableName);
                        break;
                    case SearchBy.RoadsoftID:
                        var id = 0;
                        // Same zero rule as PRNo. The key filter does not restrict typing for this
                        // mode, so letters are caught only here.
                        int.TryParse(_SearchTextBox.Text, out id);
                        if (id == 0)
                        {
                            MessageBox.Show(this, "Roadsoft ID search criteria must be a non-zero value", "Invalid Search Criteria", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        config = _DBSet.SearchByRoadsoftID(bIncludeArchived, id, _UserFeatureTableName);
                        break;
                    case SearchBy.Property:
                        // This is the Search By item, which carries the property to search. It is
                        // a different SearchOption type from the match-mode enum cast on the next
                        // line.
                        var selectedItem = (SearchOption)_SearchByComboBox.SelectedItem;
                        config = _DBSet.SearchByEntityProperty(bIncludeArchived, selectedItem, _SearchTextBox.Text, _UserFeatureTableName, (FindFeatureControl.SearchOption)_SearchComboBox.SelectedIndex);
                        break;
                    default:
                        // Thrown for any mode without a case, then caught below and shown to the
                        // user like any other error.
                        throw new InvalidEnumArgumentException();
                }

                // Parameters become a flat array that matches DoSearch's params signature.
                DoSearch(config.Query, config.SearchLabel, config.Parameters.ToArray());
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Enter in either input runs the same path as clicking Search, including
                    // validation.
                    _SearchButton_Click(sender, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _SearchComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                
                // Reads the Search By item, not this list, because the hints live on the search
                // option.
                var selectedItem = (SearchOption)_SearchByComboBox.SelectedItem;
                if (_SearchBy != SearchBy.RoadName)
                {
                    // Hints are updated only in road-name mode, even though string-property mode
                    // also shows the hint label.
                    return;
                }

                // The count check keeps the index within range. For example, a SearchHint with 2
                // entries and match index 2 leaves the label unchanged.
                if (selectedItem.SearchHint != null && selectedItem.SearchHint.Count > _SearchComboBox.SelectedIndex)
                {
                    _SearchOptionHintLabel.Text = selectedItem.SearchHint[_SearchComboBox.SelectedIndex];
                }                
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var item = (SearchOption)_SearchByComboBox.SelectedItem;
                _SearchBy = item.SearchBy;

                // Saves the display text rather than the item, and the constructor later selects
                // by this same text.
                _Settings.SearchBy = _SearchByComboBox.Text;

                // Both optional controls are reset first, so each branch below only switches on
                // what its mode needs.
                _IncludeArchivedCheckBox.Visible = false;

                _SearchOptionHintLabel.Visible = false;

                if (_SearchBy == SearchBy.RoadName)
                {
                    _SearchTextBox.Visible = true;
                    _SearchComboBox.Visible = true;
                    _SearchComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    // Gives the match-mode list its choices. This causes a selection change, which
                    // refreshes the hint through _SearchComboBox_SelectedIndexChanged.
                    _SearchComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;
                    _SearchOptionHintLabel.Visible = true;
                    _SearchTextBox.Focus();
                }
                else if (_SearchBy == SearchBy.Property && item.PropertyInfo.PropertyType == typeof(string))
                {
                    _SearchTextBox.Visible = true;
                    _SearchComboBox.Visible = true;
                    _SearchComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    _SearchComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;
                    _SearchOptionHintLabel.Visible = true;
                    _SearchTextBox.Focus();
                }
                else
                {
                    // Only this branch clears the text, so text typed for a road name stays when
                    // switching to a string property.
                    _SearchTextBox.Text = string.Empty;
                    _SearchTextBox.Visible = true;
                    _SearchComboBox.Visible = false;
                    _SearchTextBox.Focus();
                }
                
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
                // In PRNo mode, only digits and control keys such as Backspace reach the text box.
                // Pasted text is not filtered here.
                if ((_SearchBy == SearchBy.PRNumber) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion        

        #region Search Methods

        

        private void SearchByArchivedDate(bool includeArchived)
        {
            // The date is read from the match-mode list's text, not from the search text box.
            var searchText = _SearchComboBox.Text.ToSafeString();

            if (searchText.IsNullOrEmpty())
            {
                return;
            }

            DateTime result;
            // TryParse only checks that the text is a date. The original text is sent unchanged
            // and compared to CONVERT style 126 (yyyy-mm-dd), so it matches only when typed in
            // that form.
            if (!DateTime.TryParse(searchText, out result))
            {
                MessageBox.Show(this, "Archive Date must be a valid date.", "Find by Archive Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            
            // Returns only signs whose own ArchiveInd is 1 and which were archived on that day,
            // with ArchiveDate as an extra column.
            var searchTable = "SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], \r\n   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as Archived, sup.ArchiveDate\r\nFROM dbo.SIGN  s\r\n   INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID\r\n   INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo\r\n   INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code \r\n   INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID\r\n   INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID\r\nWHERE s.ArchiveInd=1 AND CONVERT(char(10), s.ArchiveDate, 126)=@ArchiveDate\r\nORDER BY alias.FullName, sup.PRNo, sup.MP";
            DoSearch(searchTable, "Archive Date = " + searchText, "@ArchiveDate", searchText);

        }

        private void SearchByID()
        {
            var id = 0;
            // A non-numeric or zero ID returns silently, with no message and no query.
            if (!int.TryParse(_SearchTextBox.Text.ToSafeString(), out id))
            {
                return;
            }

            if (id == 0)
            {
                return;
            }

            // Unlike the other sign queries, this one has no archive filter, so archived supports
            // are returned too.
            var searchTable = "SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.MP, alias.FullName as [Road Name], \r\n   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as Archived \r\nFROM dbo.SIGN  s \r\n   INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID \r\n   INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo \r\n   INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code \r\n   INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID \r\n   INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID \r\nWHERE sup.ID=@ID\r\nORDER BY sup.ID";
            DoSearch(searchTable, "ID = " + id.ToString(), "@ID", id);

        }

        private void SearchByInvNo(bool includeArchived)
        {
            var searchText = _SearchTextBox.Text.ToSafeString();
            if (searchText.IsNullOrEmpty())
            {
                return;
            }

           
            // The LIKE wraps the value in % on both sides, so it is a "contains" match. With
            // @Archive false only ArchiveInd 0 rows pass; with true both 0 and 1 pass.
            var searchTable = "SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], \r\n   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as Archived\r\nFROM dbo.SIGN  s\r\n   INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID\r\n   INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo\r\n   INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code \r\n   INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID\r\n   INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID\r\nWHERE s.UserInvNo LIKE '%' + @InvNum + '%'\r\n   AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)\r\nORDER BY alias.FullName, sup.PRNo, sup.MP";
            DoSearch(searchTable, "Inventory # contains " + searchText, "@InvNum", searchText, "@Archive", includeArchived);
        }

        private void SearchByMUTCD(bool includeArchived)
        {
            // The MUTCD code comes from the match-mode list's text and must equal s.MMUTCD
            // exactly.
            var searchText = _SearchComboBox.Text.ToSafeString();
            if (searchText.IsNullOrEmpty())
            {
                return;
            }

            var searchTable = "SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], \r\n   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as Archived\r\nFROM dbo.SIGN  s\r\n   INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID\r\n   INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo\r\n   INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code \r\n   INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID\r\n   INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID\r\nWHERE s.MMUTCD=@MUTCD\r\n   AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)\r\nORDER BY alias.FullName, sup.PRNo, sup.MP";
            DoSearch(searchTable, "MUTCD = " + searchText, "@MUTCD", searchText, "@Archive", includeArchived);
        }

        private void SearchByPRNo(bool includeArchived)
        {
            var prNo = 0;
            if (!int.TryParse(_SearchTextBox.Text.ToSafeString(), out prNo))
            {
                return;
            }

            if (prNo == 0)
            {
                return;
            }

            // Matches supports on one PRNo, with the same ArchiveInd rule as the inventory number
            // search.
            var searchTable = "SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.MP, alias.FullName as [Road Name], \r\n   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as Archived\r\nFROM dbo.SIGN  s\r\n   INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID\r\n   INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo\r\n   INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code \r\n   INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID\r\n   INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID\r\nWHERE sup.PRNo=@PRNo\r\n   AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)\r\nORDER BY alias.FullName, sup.PRNo, sup.MP";
            DoSearch(searchTable, "PRNo = " + prNo.ToString(), "@PRNo", prNo, "@Archive", includeArchived);
        }

        private void SearchByRoadName(bool includeArchived)
        {
            var searchText = _SearchTextBox.Text.ToSafeString();

            //Utilize temp table to capture all segments of the selected road that matches our criteria
            var searchTable = "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

            if (searchText.IsNullOrEmpty())
            {
                // Returns before any SQL is run, so the temp table is never created for empty
                // input.
                return;
            }
            var labelText = "Road Name ";
            // Index 0 is contains, 1 is equals, 2 is starts with. Any other index adds no INSERT,
            // so #segs stays empty and no rows come back.
            switch (_SearchComboBox.SelectedIndex)
            {
                case 0:
                    labelText += string.Format("contains {0}", searchText);
                    searchTable += "INSERT INTO #segs \r\nSELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\nFROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID\r\nWHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
                    break;
                case 1:
                    labelText += string.Format(" = {0}", searchText);
                    searchTable += "INSERT INTO #segs\r\nSELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\nFROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID\r\nWHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
                    break;


                case 2:
                    labelText += string.Format("starts with {0}", searchText);
                    searchTable += "INSERT INTO #segs\r\nSELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\nFROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID\r\nWHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
                    break;
            }

            //Remove all spaces and hyphens from the road name
            searchTable += "SELECT DISTINCT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], \r\n   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as Archived\r\nFROM dbo.SIGN  s\r\n   INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID\r\n   INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo\r\n   INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code \r\n   INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID\r\n   INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID\r\n   INNER JOIN #segs segs ON sup.FWSegID=segs.FWSegID\r\nWHERE (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive) AND (segs.Bmp<=sup.MP AND segs.Emp>=sup.MP)\r\nORDER BY alias.FullName, sup.PRNo, sup.MP\r\n\r\nDROP TABLE #segs";
            // Removes " - " first and then every remaining space. For example, "M - 21" becomes
            // "M21" and "Main St" becomes "MainSt", while "I-94" keeps its hyphen because it has
            // no surrounding spaces.
            var roadName = searchText.Replace(" - ", string.Empty).Replace(" ", string.Empty);
            // The final SELECT uses DISTINCT because a support can fall in several segments. With
            // segments 0.000–1.500 and 1.500–3.000, MP 1.500 meets both Bmp<=MP and Emp>=MP. The
            // batch ends by dropping #segs.
            DoSearch(searchTable, labelText, "@RoadName", roadName, "@Archive", includeArchived);
        }

        private void SearchByWorkOrderID(bool includeArchived)
        {
            var searchText = _SearchComboBox.Text.ToSafeString();
            if (searchText.IsNullOrEmpty())
            {
                return;
            }

            // Joins through the support/work-order link table, so a support tied to several
            // matching work orders gives one row per work order.
            var searchTable = "SELECT shp.UID, sup.ID, s.UserInvNo, wo.UserWorkOrderID AS WorkOrderID, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], \r\n   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as Archived\r\nFROM dbo.SIGN  s\r\n   INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID\r\n   INNER JOIN dbo.SIGN_WOSuppSign wo1 ON sup.ID=wo1.SupportID\r\n   INNER JOIN dbo.SIGN_WorkOrder wo ON wo1.WOItemID=wo.ID\r\n   INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo\r\n   INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code \r\n   INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID\r\n   INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID\r\nWHERE wo.UserWorkOrderID LIKE '%' + @WorkOrderID + '%'\r\n   AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)\r\nORDER BY alias.FullName, sup.PRNo, sup.MP";
            DoSearch(searchTable, "Work Order ID contains " + searchText, "@WorkOrderID", searchText, "@Archive", includeArchived);

        }

        void DoSearch(string inlineSQL, string searchLabel, params object[] parameters)
        {
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, inlineSQL, searchLabel, parameters);
        }

        #endregion



        #region Utility Functions

        private List<string> GetWorkOrderIDList()
        {
            // Skips both null and empty IDs through ISNULL, and lists each remaining ID once,
            // sorted.
            var sql = "SELECT DISTINCT UserWorkOrderID from dbo.SIGN_WorkOrder WHERE ISNULL(UserWorkOrderID,'')!='' ORDER BY UserWorkOrderID";
            var list = new List<string>();
            // The using block disposes the DataTable once the IDs are copied into the list. A
            // query with no rows returns an empty list.
            using (var dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
            {
                list = new List<string>(dt.AsEnumerable().Select(row => row["UserWorkOrderID"].ToString()).ToList());
            }
            return list;
    }

    #endregion

    #region Dispose and Designer Generated Code
    #region Dispose
    protected override void Dispose(bool disposing)
    {
        // Null-checked because Dispose can run before or without a completed InitializeComponent.
        if (_FindFeatureControl != null)
        {
            _FindFeatureControl.GridCellFormatting -= _FindFeatureControl_GridCellFormatting;
        }

        // The base Dispose still runs when disposing is false. Only the component container
        // depends on disposing.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion
    #region Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelSearch = new System.Windows.Forms.TableLayoutPanel();
            this._SearchOptionHintLabel = new System.Windows.Forms.Label();
            this._LabelSearchBy = new System.Windows.Forms.Label();
            this._SearchByComboBox = new System.Windows.Forms.ComboBox();
            this._SearchTextBox = new System.Windows.Forms.TextBox();
            this._SearchButton = new System.Windows.Forms.Button();
            this._SearchComboBox = new System.Windows.Forms.ComboBox();
            this._IncludeArchivedCheckBox = new System.Windows.Forms.CheckBox();
            this._FindFeatureControl = new VELVATEC.Roadsoft.Core.FindFeatureControl();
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
            this._TableLayoutPanelSearch.ColumnCount = 5;
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionHintLabel, 0, 3);
            this._TableLayoutPanelSearch.Controls.Add(this._LabelSearchBy, 0, 0);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchByComboBox, 0, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchTextBox, 1, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchButton, 3, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchComboBox, 2, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._IncludeArchivedCheckBox, 0, 2);
            this._TableLayoutPanelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
            this._TableLayoutPanelSearch.RowCount = 4;
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.Size = new System.Drawing.Size(686, 78);
            this._TableLayoutPanelSearch.TabIndex = 0;
            // 
            // _SearchOptionHintLabel
            // 
            this._SearchOptionHintLabel.AutoSize = true;
            this._TableLayoutPanelSearch.SetColumnSpan(this._SearchOptionHintLabel, 4);
            this._SearchOptionHintLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this._SearchOptionHintLabel.Location = new System.Drawing.Point(3, 65);
            this._SearchOptionHintLabel.Name = "_SearchOptionHintLabel";
            this._SearchOptionHintLabel.Size = new System.Drawing.Size(35, 13);
            this._SearchOptionHintLabel.TabIndex = 6;
            this._SearchOptionHintLabel.Text = "label1";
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
            this._SearchByComboBox.TabIndex = 0;
            this._SearchByComboBox.TabStop = false;
            this._SearchByComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchByComboBox_SelectedIndexChanged);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this._SearchTextBox.Location = new System.Drawing.Point(127, 17);
            this._SearchTextBox.MaxLength = 255;
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.Size = new System.Drawing.Size(214, 20);
            this._SearchTextBox.TabIndex = 1;
            this._SearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyDown);
            this._SearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._SearchTextBox_KeyPress);
            // 
            // _SearchButton
            // 
            this._SearchButton.AutoSize = true;
            this._SearchButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SearchButton.Location = new System.Drawing.Point(546, 16);
            this._SearchButton.Name = "_SearchButton";
            this._SearchButton.Size = new System.Drawing.Size(67, 23);
            this._SearchButton.TabIndex = 3;
            this._SearchButton.TabStop = false;
            this._SearchButton.Text = "Search";
            this._SearchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SearchButton.UseVisualStyleBackColor = true;
            this._SearchButton.Click += new System.EventHandler(this._SearchButton_Click);
            // 
            // _SearchComboBox
            // 
            this._SearchComboBox.FormattingEnabled = true;
            this._SearchComboBox.Location = new System.Drawing.Point(347, 16);
            this._SearchComboBox.Name = "_SearchComboBox";
            this._SearchComboBox.Size = new System.Drawing.Size(193, 21);
            this._SearchComboBox.TabIndex = 2;
            this._SearchComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchComboBox_SelectedIndexChanged);
            this._SearchComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchComboBox_KeyDown);
            // 
            // _IncludeArchivedCheckBox
            // 
            this._IncludeArchivedCheckBox.AutoSize = true;
            this._TableLayoutPanelSearch.SetColumnSpan(this._IncludeArchivedCheckBox, 3);
            this._IncludeArchivedCheckBox.Location = new System.Drawing.Point(3, 45);
            this._IncludeArchivedCheckBox.Name = "_IncludeArchivedCheckBox";
            this._IncludeArchivedCheckBox.Size = new System.Drawing.Size(182, 17);
            this._IncludeArchivedCheckBox.TabIndex = 4;
            this._IncludeArchivedCheckBox.Text = "Include Archived Signs/Supports";
            this._IncludeArchivedCheckBox.UseVisualStyleBackColor = true;
            // 
            // _FindFeatureControl
            // 
            this._FindFeatureControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FindFeatureControl.Location = new System.Drawing.Point(3, 87);
            this._FindFeatureControl.Name = "_FindFeatureControl";
            this._FindFeatureControl.Size = new System.Drawing.Size(686, 270);
            this._FindFeatureControl.TabIndex = 1;
            this._FindFeatureControl.TabStop = false;
            // 
            // EntityMirrorFindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 360);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.find_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindSignForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sign Search";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelSearch.ResumeLayout(false);
            this._TableLayoutPanelSearch.PerformLayout();
            this.ResumeLayout(false);

    }
    #endregion
    #endregion

    /// <summary>
    /// InitializeComponent does not assign this container, so the null check in Dispose guards its
    /// use.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelSearch;
    private System.Windows.Forms.Label _LabelSearchBy;
    private System.Windows.Forms.ComboBox _SearchByComboBox;
    private System.Windows.Forms.TextBox _SearchTextBox;
    private System.Windows.Forms.Button _SearchButton;
    /// <summary>
    /// Hosts the result grid. It raises GridCellFormatting and runs every query through DoSearch.
    /// </summary>
    private FindFeatureControl _FindFeatureControl;
    private System.Windows.Forms.CheckBox _IncludeArchivedCheckBox;
    /// <summary>
    /// Serves as the match-mode list in road-name and string-property searches. The date, MUTCD and
    /// work order searches read their text from it.
    /// </summary>
    private System.Windows.Forms.ComboBox _SearchComboBox;
    private System.Windows.Forms.Label _SearchOptionHintLabel;
}
}
