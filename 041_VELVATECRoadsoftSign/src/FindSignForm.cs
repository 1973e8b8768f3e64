/*
 * A sign search dialog: the user picks a search kind, enters text or picks a value, and the
 * matching signs with their supports, roads and segments are loaded into an embedded find-feature
 * grid. Changing the search kind sets _SearchBy and stores the choice in the shared settings
 * object. It also switches between the free text box and the options combo box, loading and
 * caching each option list the first time it is needed. The search button, or Return in either
 * input, dispatches on _SearchBy to one SearchBy* method. That method checks its input, builds a
 * parameterized inline SQL query and passes it through DoSearch to the grid control. A
 * cell-formatting handler tints rows whose support or sign is archived, and it is detached again
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Camera;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Sign.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Sign
{
   public class FindSignForm : RSLDCBaseForm
   {
      /// <summary>
      /// The search kinds the form can run. Each value is chosen through a display label in
      /// _SearchByList and picks one branch in both _SearchByComboBox_SelectedIndexChanged and
      /// _SearchButton_Click.
      /// </summary>
      private enum SearchBy
      {
         RoadName,
         PRNumber,
         InvNo,
         TCONum,
         MUTCD,
         Archived,
         RoadsoftSupportID,
         WorkOrderID,
         SignMemo,
         RoadsoftSignID
      }

      /// <summary>
      /// The current search kind, kept in step with the Search By combo box by its
      /// SelectedIndexChanged handler. It is read by the search dispatch, the PR number key filter
      /// and the hint label handler.
      /// </summary>
      private SearchBy _SearchBy = SearchBy.RoadName;
      /// <summary>
      /// Maps each display label to its search kind. The labels fill the Search By combo box and
      /// are also the value saved in the settings' SearchBy, so renaming a label means a previously
      /// saved value no longer matches and the constructor falls back to the first item.
      /// </summary>
      private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>
                                                                           {
                                                                              {"Road Name", SearchBy.RoadName},
                                                                              {"PRNo", SearchBy.PRNumber},
                                                                              {"Inventory #", SearchBy.InvNo},
                                                                              {"Traffic Control Order #", SearchBy.TCONum},
                                                                              {"MUTCD", SearchBy.MUTCD},
                                                                              {"Archive Date", SearchBy.Archived},
                                                                              {"Work Order ID", SearchBy.WorkOrderID},
                                                                              {"Sign Memo", SearchBy.SignMemo},
                                                                              {"Roadsoft Support ID", SearchBy.RoadsoftSupportID},
                                                                              {"Roadsoft Sign ID", SearchBy.RoadsoftSignID}
                                                                           };
      private FindFeatureSettings             _Settings; // the FindFeatureSettings used to save the form state
      /// <summary>
      /// Option lists for the MUTCD, work order and archive date searches. Each stays null until
      /// its search kind is first chosen, then is loaded from the database once and reused for the
      /// life of the form.
      /// </summary>
      private List<string>                    _MutcdList;
      private List<string>                    _WorkOrderIDList;
      private List<string>                    _ArchivedDateList;

      #region Constructor

      public FindSignForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
      {
         InitializeComponent();

         _SearchButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;

         _Settings = settings;

         // initialize the mapLayer the FindFeatureControl will be querying against, and the settings to use to keep track of the sizing of certain columns and rows
         _FindFeatureControl.InitializeControl(mapLayer, _Settings);

         // initialize the search by combo box
         foreach (string item in _SearchByList.Keys)
         {
            // Items are added before any saved selection is restored below, because setting
            // SelectedItem only finds entries already in the list.
            _SearchByComboBox.Items.Add(item);
         }

         // The options combo box starts out bound to the road name options, so the hint lookup and
         // SearchByRoadName can index into it as soon as the default Road Name search is selected.
         _SearchOptionsComboBox.DataSource = VELVATEC.Roadsoft.Core.FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

         // remember the last search option that was used in the settings and initialize the search by to the setting
         if (!_Settings.SearchBy.IsNullOrEmpty())
         {
            // Assigning the selection raises _SearchByComboBox_SelectedIndexChanged, which sets
            // _SearchBy and arranges the input controls; the constructor relies on that handler
            // rather than setting them itself.
            _SearchByComboBox.SelectedItem = _Settings.SearchBy;
            // A saved label that is no longer among the items leaves the index at -1, so the first
            // item is used instead.
            if (_SearchByComboBox.SelectedIndex == -1)
            {
               _SearchByComboBox.SelectedIndex = 0;
            }
         }
         else
         {
            _SearchByComboBox.SelectedIndex = 0;
         }

         // initalize apperance of the FindFeatureControl's grid cells based on status criteria
         _FindFeatureControl.GridCellFormatting += _FindFeatureControl_GridCellFormatting;
      }
      #endregion Constructor

      #region find feature control events

      /// <summary>
      /// Runs for each grid cell being painted and reads the row's SupportArchived and SignArchived
      /// values by column name, so every search query must return columns with those names. A value
      /// that is missing or does not parse as a boolean leaves its flag false, and the row keeps
      /// its normal color.
      /// </summary>
      private void _FindFeatureControl_GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
      {
         // initalize apperance of the FindFeatureControl's grid cells based on status criteria
         try
         {
            bool supportArchived = false;
            Boolean.TryParse(_FindFeatureControl.GridCellValue(e.RowIndex, "SupportArchived").ToSafeString(), out supportArchived);
            bool signArchived = false;
            Boolean.TryParse(_FindFeatureControl.GridCellValue(e.RowIndex, "SignArchived").ToSafeString(), out signArchived);

            // Every cell of a row sees the same two values, so when either the support or the sign
            // is archived the whole row gets the Info system color.
            if (supportArchived || signArchived)
            {
               e.CellStyle.BackColor = System.Drawing.SystemColors.Info;
            }
         }
         catch (Exception exc)
         {
            CommonUtils.DisplayException(exc, this);
         }
      }
      #endregion find feature control events

      #region form events

      private void Form_Load(object sender, EventArgs e)
      {
         _Settings.HookUpFormState(this);
      }

      /// <summary>
      /// Reads the archive checkbox once and dispatches on _SearchBy. Each branch returns quietly
      /// on empty or invalid input, so pressing Search with nothing entered does nothing; an
      /// exception from a query is shown in a dialog instead of leaving the handler.
      /// </summary>
      private void _SearchButton_Click(object sender, EventArgs e)
      {
         try
         {
            var includeArchived = _IncludeArchivedCheckBox.Checked;

            switch(_SearchBy)
            {
               case SearchBy.RoadName:
                  SearchByRoadName(includeArchived);

                  break;
               case SearchBy.PRNumber:
                  SearchByPRNo(includeArchived);
                  break;
               case SearchBy.InvNo:
                  SearchByInvNo(includeArchived);
                  break;
               case SearchBy.TCONum:
                  SearchByTCONo(includeArchived);
                  break;
               case SearchBy.MUTCD:
                  SearchByMUTCD(includeArchived);
                  break;

               case SearchBy.Archived:
                  SearchByArchivedDate(includeArchived);
                  break;

               // The support ID and sign ID searches take no archive flag, so they find a record
               // whether or not it is archived.
               case SearchBy.RoadsoftSupportID:
                  SearchByID();
                  break;
               case SearchBy.RoadsoftSignID:
                  SearchBySignID();
                  break;

               case SearchBy.WorkOrderID:
                  SearchByWorkOrderID(includeArchived);
                  break;
               case SearchBy.SignMemo:
                  SearchByMemo(includeArchived);
                  break;
            }
         }
         catch (Exception exc)
         {
            CommonUtils.DisplayException(exc, this);
         }
      }

      /// <summary>
      /// Return in the options combo box runs the same search as the button, so MUTCD, work order
      /// and archive date searches can be started from the keyboard.
      /// </summary>
      private void _SearchComboBox_KeyDown(object sender, KeyEventArgs e)
      {
         try
         {
            if (e.KeyCode == Keys.Return)
            {
               _SearchButton_Click(sender, EventArgs.Empty);
            }
         }
         catch (Exception exc)
         {
            CommonUtils.DisplayException(exc, this);
         }
      }

      private void _SearchComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            // The hint only describes the road name match options. For other search kinds this
            // combo box holds MUTCD codes, dates or work order IDs, and its index has no hint.
            if (_SearchBy != SearchBy.RoadName)
            {
               return; // don't do anything, this change doesn't impact search by selection.
            }

            // The index goes straight into _SearchOptionHints, so the hints must stay in the road
            // name option list's order (0 contains, 1 exact, 2 starts with), the same order
            // SearchByRoadName switches on.
            _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionsComboBox.SelectedIndex];
         }
         catch (Exception exc)
         {
            CommonUtils.DisplayException(exc, this);
         }
      }

      /// <summary>
      /// Hint text for the three road name match options, indexed by the options combo box
      /// selection.
      /// </summary>
      private List<string> _SearchOptionHints = new List<string> {
         "Find all supports whose road name (or alias) contains the entered search name", 
         "Find all supports whose road name (or alias) matches the entered search name exactly", 
         "Find all supports whose road name (or alias) starts with the entered search name"};
      /// <summary>
      /// Runs whenever the search kind changes, including the selection made in the constructor. It
      /// looks up the kind by the combo text and stores the label in the settings for the next time
      /// the form opens. It first resets the archive checkbox and hint visibility, so each branch
      /// only changes what differs from that default.
      /// </summary>
      private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            _SearchBy = _SearchByList[_SearchByComboBox.Text];
            _Settings.SearchBy = _SearchByComboBox.Text;

            _IncludeArchivedCheckBox.Visible = true;
            _SearchOptionHintLabel.Visible = false;

            switch(_SearchBy)
            {
               case SearchBy.RoadName:   // show the dual format search text box control
                  _SearchTextBox.Visible = true;
                  _SearchOptionsComboBox.Visible = true;
                  // The road name options are a fixed list, so typing is disabled. The other
                  // option lists below use DropDown, so a value not in the list can still be typed
                  // and is read from Text.
                  _SearchOptionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                  // Rebinding the road name list also replaces any MUTCD, date or work order list
                  // that was bound earlier.
                  _SearchOptionsComboBox.DataSource = VELVATEC.Roadsoft.Core.FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;
                  _SearchOptionHintLabel.Visible = true;
                  _SearchTextBox.Focus();
                  break;

               case SearchBy.MUTCD: // hide the text box control and show the mutcd combo box
                  _SearchTextBox.Visible = false;
                  _SearchOptionsComboBox.Visible = true;
                  _SearchOptionsComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                  if (_MutcdList == null) // only need to get this list once
                  {
                     _MutcdList = new List<string>();
                     // Only the Code of each MUTCD record is kept, because SearchByMUTCD tests the
                     // combo text for equality against s.MMUTCD.
                     _MutcdList = MUTCD.GetAllMUTCDs().Select(num => num.Code).ToList();
                  }
                  _SearchOptionsComboBox.DataSource = _MutcdList;
                  _SearchOptionsComboBox.Focus();
                  break;

               case SearchBy.Archived: // hide the text box control and show the archived dates combo box
                  _SearchTextBox.Visible = false;
                  _SearchOptionsComboBox.Visible = true;
                  _SearchOptionsComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                  if (_ArchivedDateList == null)
                  {
                     _ArchivedDateList = new List<string>();
                     // Archive dates come from a stored procedure and are kept as the string form
                     // of its ArchiveDate column, so SearchByArchivedDate receives them in that
                     // text form.
                     using (var table = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(
                                                                                CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                                                "dbo.SIGN_GetListOfArchiveDates"))
                     {
                        _ArchivedDateList = new List<string>(table.AsEnumerable().Select(row => row["ArchiveDate"].ToString()).ToList());
                     }
                  }
                  _SearchOptionsComboBox.DataSource = _ArchivedDateList;
                  _SearchOptionsComboBox.Focus();

                  _IncludeArchivedCheckBox.Visible = false; // this doesn't have any affect if you're looking up archived signs

                  break;

               case SearchBy.WorkOrderID: // hide the text box control and show the work order id combo box
                  _SearchTextBox.Visible = false;
                  _SearchOptionsComboBox.Visible = true;
                  _SearchOptionsComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                  if (_WorkOrderIDList == null) // only need to get this list once
                  {
                     _WorkOrderIDList = GetWorkOrderIDList();
                  }
                  _SearchOptionsComboBox.DataSource = _WorkOrderIDList;
                  _SearchOptionsComboBox.Focus();
                  break;
               default: // all others, just use the text box control
                  // Only the plain text searches clear the text box on switching; the Road Name
                  // branch keeps whatever was typed.
                  _SearchTextBox.Text = string.Empty;
                  _SearchTextBox.Visible = true;
                  _SearchOptionsComboBox.Visible = false;
                  _SearchTextBox.Focus();
                  break;
            }
         }
         catch (Exception exc)
         {
            CommonUtils.DisplayException(exc, this);
         }
      }

      private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
      {
         try
         {
            if (e.KeyCode == Keys.Return)
            {
               _SearchButton_Click(sender, EventArgs.Empty);
            }
         }
         catch (Exception exc)
         {
            CommonUtils.DisplayException(exc, this);
         }
      }

      /// <summary>
      /// While searching by PR number, any key that is neither a digit nor a control character such
      /// as Backspace is swallowed. Pasted text does not pass through KeyPress, so SearchByPRNo
      /// still parses the text and returns when parsing fails.
      /// </summary>
      private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
      {
         try
         {
            if (_SearchBy == SearchBy.PRNumber && !Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
               e.Handled = true;
            }
         }
         catch (Exception exc)
         {
            CommonUtils.DisplayException(exc, this);
         }
      }
      #endregion form events

      #region private methods

      /// <summary>
      /// Finds signs or supports archived on the chosen date. The includeArchived argument plays no
      /// part, because the query only matches rows with ArchiveInd=1, and the checkbox is hidden
      /// for this search kind.
      /// </summary>
      private void SearchByArchivedDate(bool includeArchived)
      {
         var archiveDate = _SearchOptionsComboBox.Text.ToSafeString();
         if (archiveDate.IsNullOrEmpty())
         {
            return;
         }
         DateTime ardate;
         // TryParse only checks that the text is a date; the text itself, not the parsed value, is
         // what gets sent as @ArchiveDate.
         if (!DateTime.TryParse(archiveDate, out ardate))
         {
            MessageBox.Show(this, @"Archive Date must be a valid date.", @"Find by Archive Date",
               MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         // Style 126 turns each archive date into ISO 8601 text whose first 10 characters are
         // year-month-day, and that text is compared as a string to @ArchiveDate. A row matches
         // when either the sign or its support was archived that day, and text in another date
         // layout passes the check above but matches no rows.
         var inlineSQL = @"SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], 
            fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived, sup.ArchiveDate AS SupportArchiveDate, s.ArchiveDate AS SignArchiveDate
         FROM dbo.SIGN  s
            INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
            INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
            INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
            INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
            INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
         WHERE (s.ArchiveInd=1 AND CONVERT(char(10), s.ArchiveDate, 126)=@ArchiveDate) OR (sup.ArchiveInd=1 AND CONVERT(char(10), sup.ArchiveDate, 126)=@ArchiveDate)
         ORDER BY alias.FullName, sup.PRNo, sup.MP";
         DoSearch(inlineSQL, "Archive Date = " + archiveDate, "@ArchiveDate", archiveDate);
      }

      /// <summary>
      /// Looks up signs by their support's ID. Text that is not a whole number, or that parses to
      /// 0, returns without searching.
      /// </summary>
      private void SearchByID()
      {
         // make sure it's a numeric value, return if not
         int id = 0;
         if (!Int32.TryParse(_SearchTextBox.Text.ToSafeString(), out id))
         {
            return;
         }
         // make sure it's a valid id, return if not
         if (id == 0) { return; }

         // The support ID comes back as RSSupportID and PRNo is not selected, unlike most of the
         // other searches, so the grid shows a different column set for this search.
         var inlineSQL = @"SELECT shp.UID, sup.ID as RSSupportID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.MP, alias.FullName as [Road Name], 
            fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
         FROM dbo.SIGN  s 
            INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID 
            INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo 
            INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
            INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID 
            INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID 
         WHERE sup.ID=@ID
         ORDER BY sup.ID";
         DoSearch(inlineSQL, "Roadsoft Support ID = " + id, "@ID", id);
      }

      /// <summary>
      /// Finds signs whose user inventory number contains the entered text anywhere.
      /// </summary>
      private void SearchByInvNo(bool includeArchived)
      {
         var invNo = _SearchTextBox.Text.ToSafeString();
         if (invNo.IsNullOrEmpty())
         {
            return;
         }

         // @Archive carries the checkbox value. When it is false, each test becomes ArchiveInd = 0
         // OR ArchiveInd = 0, so only rows where both the support and the sign are unarchived are
         // kept; when it is true, ArchiveInd 0 and 1 both pass. The other filtered searches use
         // the same pattern.
         var inlineSQL = @"SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], 
            fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
         FROM dbo.SIGN  s
            INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
            INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
            INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
            INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
            INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
         WHERE s.UserInvNo LIKE '%' + @InvNum + '%'
            AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)
            AND (s.ArchiveInd=0 OR s.ArchiveInd=@Archive)
         ORDER BY alias.FullName, sup.PRNo, sup.MP";
         DoSearch(inlineSQL, "Inventory # contains " + invNo, "@InvNum", invNo, "@Archive", includeArchived);
      }

      /// <summary>
      /// Same shape as SearchByInvNo, but does a contains match on the sign's TCONumber.
      /// </summary>
      private void SearchByTCONo(bool includeArchived)
      {
         var tcoNo = _SearchTextBox.Text.ToSafeString();
         if (tcoNo.IsNullOrEmpty())
         {
            return;
         }

         var inlineSQL = @"SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, 
                               sup.MP, alias.FullName as [Road Name], fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
                               sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
                           FROM dbo.SIGN s
                              INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
                              INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
                              INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
                              INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
                              INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
                           WHERE s.TCONumber LIKE '%' + @TCONumber + '%'
                              AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)
                              AND (s.ArchiveInd=0 OR s.ArchiveInd=@Archive)
                           ORDER BY alias.FullName, sup.PRNo, sup.MP";
         DoSearch(inlineSQL, "Traffic Control Order # contains " + tcoNo, "@TCONumber", tcoNo, "@Archive", includeArchived);
      }

      /// <summary>
      /// Finds signs whose memo contains the entered text.
      /// </summary>
      private void SearchByMemo(bool includeArchived)
      {
         var memo = _SearchTextBox.Text.ToSafeString();
         if (memo.IsNullOrEmpty())
         {
            return;
         }

         // The Memo column is cut to its first 25 characters, with ... appended only when the memo
         // is longer. A 30 character memo shows as 25 characters plus ..., while a 25 character
         // memo is shown whole.
         var inlineSQL = @"SELECT shp.UID, sup.ID, SUBSTRING(s.Memo,1,25) + CASE WHEN LEN(s.Memo) > 25 THEN '...' ELSE '' END AS Memo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], 
            fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
         FROM dbo.SIGN  s
            INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
            INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
            INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
            INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
            INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
         WHERE s.Memo LIKE '%' + @Memo + '%'
            AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)
            AND (s.ArchiveInd=0 OR s.ArchiveInd=@Archive)
         ORDER BY alias.FullName, sup.PRNo, sup.MP";
         DoSearch(inlineSQL, "Sign Memo contains " + memo, "@Memo", memo, "@Archive", includeArchived);
      }

      /// <summary>
      /// The code is read from the options combo box text and must equal s.MMUTCD exactly, so typed
      /// text that is not a code returns no rows.
      /// </summary>
      private void SearchByMUTCD(bool includeArchived)
      {
         var mutcd = _SearchOptionsComboBox.Text.ToSafeString();
         if (mutcd.IsNullOrEmpty())
         {
            return;
         }

         var inlineSQL = @"SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], 
            fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
         FROM dbo.SIGN  s
            INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
            INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
            INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
            INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
            INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
         WHERE s.MMUTCD=@MUTCD
            AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)
            AND (s.ArchiveInd=0 OR s.ArchiveInd=@Archive)
         ORDER BY alias.FullName, sup.PRNo, sup.MP";
         DoSearch(inlineSQL, "MUTCD = " + mutcd, "@MUTCD", mutcd, "@Archive", includeArchived);
      }

      /// <summary>
      /// Searches by PR number. Text that does not parse as an integer, or that parses to 0, is
      /// ignored; for example 0042 parses to 42 and finds supports with PRNo 42.
      /// </summary>
      private void SearchByPRNo(bool includeArchived)
      {
         // make sure it's a numeric value, return if not
         int prNumber = 0;
         if (!Int32.TryParse(_SearchTextBox.Text.ToSafeString(), out prNumber))
         {
            return;
         }
         // make sure it's a valid user prnumber, return if not
         if (prNumber == 0) { return; }

         var inlineSQL = @"SELECT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.MP, alias.FullName as [Road Name], 
            fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
         FROM dbo.SIGN  s
            INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
            INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
            INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
            INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
            INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
         WHERE sup.PRNo=@PRNo
            AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)
            AND (s.ArchiveInd=0 OR s.ArchiveInd=@Archive)
         ORDER BY alias.FullName, sup.PRNo, sup.MP";
         DoSearch(inlineSQL, "PRNo = " + prNumber, "@PRNo", prNumber, "@Archive", includeArchived);
      }

      /// <summary>
      /// Runs the road name search as one SQL batch with two steps. First it collects into the
      /// temporary table #segs every road segment, with its begin and end mileposts, whose alias
      /// SearchName matches. Then it returns signs whose support is on one of those segments'
      /// FWSegIDs at a milepost inside that segment's range.
      /// </summary>
      private void SearchByRoadName(bool includeArchived)
      {
         var roadName = _SearchTextBox.Text.ToSafeString();
         // The temporary table is created, filled, queried and dropped within the same batch text,
         // so it exists only for this search. The SELECT DISTINCT in each fill step avoids
         // inserting the same segment twice, which the (FWSegID, Bmp) primary key would reject.
         string tempTableSQL = @"CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";
         if (roadName.IsNullOrEmpty())
         {
            return;
         }

         string searchOption = "Road Name ";
         // The option index picks the match rule (0 contains, 1 exact, 2 starts with) and also the
         // label shown for the search.
         switch (_SearchOptionsComboBox.SelectedIndex)
         {
            case 0:
               searchOption += string.Format("contains {0}", roadName);
               tempTableSQL += @"INSERT INTO #segs 
                  SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
                  FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
                  WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
               break;
            case 1:
               searchOption += string.Format(" = {0}", roadName);
               tempTableSQL += @"INSERT INTO #segs
                  SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
                  FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
                  WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
               break;
            case 2:
               searchOption += string.Format("starts with {0}", roadName);
               tempTableSQL += @"INSERT INTO #segs
                  SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
                  FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
                  WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
               break;
         }
         // A support matches when segs.Bmp <= sup.MP <= segs.Emp, with both ends inclusive; a
         // segment from 1.000 to 2.500 takes supports at mileposts 1.000 and 2.500. DISTINCT
         // removes the repeated rows that arise when one support falls inside several matching
         // segment ranges.
         var inlineSQL = tempTableSQL + @"SELECT DISTINCT shp.UID, sup.ID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, alias.FullName as [Road Name], 
                  fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
               FROM dbo.SIGN  s
                  INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
                  INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
                  INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
                  INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
                  INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
                  INNER JOIN #segs segs ON sup.FWSegID=segs.FWSegID
               WHERE (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive) AND (s.ArchiveInd=0 OR s.ArchiveInd=@Archive) AND (segs.Bmp<=sup.MP AND segs.Emp>=sup.MP)
               ORDER BY alias.FullName, sup.PRNo, sup.MP

               DROP TABLE #segs";

         // need to strip out " - " and spaces from search string. this is how the road names are stored in db
         var searchRoadName = roadName.Replace(" - ", string.Empty).Replace(" ", string.Empty);
         // The label shows the name as typed, but the parameter has " - " and then every space
         // removed, so Main St - North is searched as MainStNorth.
         DoSearch(inlineSQL, searchOption, "@RoadName", searchRoadName, "@Archive", includeArchived);
      }

      /// <summary>
      /// Looks up a single sign by its own ID. Like SearchByID, it ignores 0, non-numeric text and
      /// the archive checkbox, and it returns both RSSupportID and RSSignID.
      /// </summary>
      private void SearchBySignID()
      {
         // make sure it's a numeric value, return if not
         int id = 0;
         if (!Int32.TryParse(_SearchTextBox.Text.ToSafeString(), out id))
         {
            return;
         }
         // make sure it's a valid id, return if not
         if (id == 0) { return; }

         var inlineSQL = @"SELECT shp.UID, sup.ID as RSSupportID, s.ID as RSSignID, s.UserInvNo, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.MP, alias.FullName as [Road Name], 
            fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
         FROM dbo.SIGN  s 
            INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID 
            INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo 
            INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
            INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID 
            INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID 
         WHERE s.ID=@ID
         ORDER BY s.ID";
         DoSearch(inlineSQL, "Roadsoft Sign ID = " + id, "@ID", id);
      }

      /// <summary>
      /// Finds signs on supports linked to a work order whose user work order ID contains the combo
      /// text. A support tied to several matching work orders yields one row per link, each showing
      /// its WorkOrderID.
      /// </summary>
      private void SearchByWorkOrderID(bool includeArchived)
      {
         var workOrderID = _SearchOptionsComboBox.Text.ToSafeString();
         if (workOrderID.IsNullOrEmpty())
         {
            return;
         }

            var inlineSQL = @"SELECT shp.UID, sup.ID, s.UserInvNo, wo.UserWorkOrderID AS WorkOrderID, s.MMUTCD, mutcd.Description as MUTCDDesc, sup.PRNo, sup.MP, 
                                 alias.FullName as [Road Name], 
                  fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', sup.ArchiveInd as SupportArchived, s.ArchiveInd AS SignArchived
               FROM dbo.SIGN  s
                  INNER JOIN dbo.SIGN_Support sup ON sup.ID = s.SupportID
                  INNER JOIN dbo.SIGN_WOSuppSign wo1 ON sup.ID=wo1.SupportID
                  INNER JOIN dbo.SIGN_WorkOrder wo ON wo1.WOItemID=wo.ID
                  INNER JOIN dbo.ROAD_AliasPR alias ON sup.PRNo = alias.PRNo
                  INNER JOIN dbo.SIGN_MUTCD mutcd ON s.MMUTCD = mutcd.Code 
                  INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
                  INNER JOIN dbo.FW_FWSegMst fw ON sup.FWSegID=fw.ID
               WHERE wo.UserWorkOrderID LIKE '%' + @WorkOrderID + '%'
                  AND (sup.ArchiveInd = 0 OR sup.ArchiveInd = @Archive)
                  AND (s.ArchiveInd=0 OR s.ArchiveInd=@Archive)
               ORDER BY alias.FullName, sup.PRNo, sup.MP";
            DoSearch(inlineSQL, "Work Order ID contains " + workOrderID, "@WorkOrderID", workOrderID, "@Archive", includeArchived);
      }

      /// <summary>
      /// Makes the call to the SQL class to do the search
      /// </summary>
      /// <param name="parameters">param/val order</param>
      private void DoSearch(string inlineSQL, string searchLabel, params Object[] parameters)
      {
         // make the call to the SQL Class to process the inline SQL passed in.
         _FindFeatureControl.DoSearch(VELVATEC.Roadsoft.Core.FindFeatureControl.QueryType.Inline, inlineSQL, searchLabel, parameters);
      }

      /// <summary>
      /// Loads the distinct, sorted user work order IDs, skipping null and empty ones through
      /// ISNULL(UserWorkOrderID,'') != ''. The caller caches the result in _WorkOrderIDList.
      /// </summary>
      private List<string> GetWorkOrderIDList()
      {
         var inlineSQL = "SELECT DISTINCT UserWorkOrderID from dbo.SIGN_WorkOrder WHERE ISNULL(UserWorkOrderID,'')!='' ORDER BY UserWorkOrderID";

         List<string> workOrderList = new List<string>();
         using (var table = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, inlineSQL))
         {
            workOrderList = new List<string>(table.AsEnumerable().Select(row => row["UserWorkOrderID"].ToString()).ToList());
         }
         return workOrderList;
      }
      #endregion private methods

      #region dispose

      /// <summary>
      /// Detaches the grid formatting handler first, whether or not disposing is true, so the
      /// embedded control stops calling back into this form. The designer container is disposed
      /// only on an explicit dispose.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (_FindFeatureControl != null)
         {
            _FindFeatureControl.GridCellFormatting -= _FindFeatureControl_GridCellFormatting;
         }

         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion dispose

      #region designer

      /// <summary>
      /// Designer-created controls. The search panel sits in the auto-sized top row and the
      /// find-feature grid fills the remaining row.
      /// </summary>
      private IContainer components;
      private TableLayoutPanel _TableLayoutPanel;
      private TableLayoutPanel _TableLayoutPanelSearch;
      private Label _LabelSearchBy;
      private ComboBox _SearchByComboBox;
      private TextBox _SearchTextBox;
      private Button _SearchButton;
      private VELVATEC.Roadsoft.Core.FindFeatureControl _FindFeatureControl;
      private CheckBox _IncludeArchivedCheckBox;
      /// <summary>
      /// Shared by the road name options, MUTCD codes, archive dates and work order IDs. Its
      /// designer Name is _SearchComboBox, which matches its handler names.
      /// </summary>
      private ComboBox _SearchOptionsComboBox;
      private Label _SearchOptionHintLabel;

      /// <summary>
      /// Builds the layout. The outer table holds the search panel in row 0 and the grid in row 1.
      /// The search panel puts the Search By combo, text box, options combo and button across row
      /// 1, the archive checkbox in row 2 and the hint label in row 3. Handlers for selection
      /// changes, key presses, the button click and Load are wired here.
      /// </summary>
      private void InitializeComponent()
      {
         this._TableLayoutPanel = new TableLayoutPanel();
         this._TableLayoutPanelSearch = new TableLayoutPanel();
         this._SearchOptionHintLabel = new Label();
         this._LabelSearchBy = new Label();
         this._SearchByComboBox = new ComboBox();
         this._SearchTextBox = new TextBox();
         this._SearchButton = new Button();
         this._SearchOptionsComboBox = new ComboBox();
         this._IncludeArchivedCheckBox = new CheckBox();
         this._FindFeatureControl = new VELVATEC.Roadsoft.Core.FindFeatureControl();
         this._TableLayoutPanel.SuspendLayout();
         this._TableLayoutPanelSearch.SuspendLayout();
         this.SuspendLayout();
         // 
         // _TableLayoutPanel
         // 
         this._TableLayoutPanel.ColumnCount = 1;
         this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelSearch, 0, 0);
         this._TableLayoutPanel.Controls.Add(this._FindFeatureControl, 0, 1);
         this._TableLayoutPanel.Dock = DockStyle.Fill;
         this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
         this._TableLayoutPanel.Name = "_TableLayoutPanel";
         this._TableLayoutPanel.RowCount = 2;
         this._TableLayoutPanel.RowStyles.Add(new RowStyle());
         this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
         this._TableLayoutPanel.Size = new System.Drawing.Size(692, 360);
         this._TableLayoutPanel.TabIndex = 0;
         // 
         // _TableLayoutPanelSearch
         // 
         this._TableLayoutPanelSearch.AutoSize = true;
         this._TableLayoutPanelSearch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this._TableLayoutPanelSearch.ColumnCount = 5;
         this._TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle());
         this._TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle());
         this._TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle());
         this._TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle());
         this._TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
         this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionHintLabel, 0, 3);
         this._TableLayoutPanelSearch.Controls.Add(this._LabelSearchBy, 0, 0);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchByComboBox, 0, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchTextBox, 1, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchButton, 3, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionsComboBox, 2, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._IncludeArchivedCheckBox, 0, 2);
         this._TableLayoutPanelSearch.Dock = DockStyle.Fill;
         this._TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
         this._TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
         this._TableLayoutPanelSearch.RowCount = 4;
         this._TableLayoutPanelSearch.RowStyles.Add(new RowStyle());
         this._TableLayoutPanelSearch.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         this._TableLayoutPanelSearch.RowStyles.Add(new RowStyle());
         this._TableLayoutPanelSearch.RowStyles.Add(new RowStyle());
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
         this._SearchByComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
         this._SearchByComboBox.FormattingEnabled = true;
         this._SearchByComboBox.Location = new System.Drawing.Point(3, 16);
         this._SearchByComboBox.Name = "_SearchByComboBox";
         this._SearchByComboBox.Size = new System.Drawing.Size(182, 21);
         this._SearchByComboBox.TabIndex = 0;
         this._SearchByComboBox.TabStop = false;
         this._SearchByComboBox.SelectedIndexChanged += new EventHandler(this._SearchByComboBox_SelectedIndexChanged);
         // 
         // _SearchTextBox
         // 
         this._SearchTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         this._SearchTextBox.Location = new System.Drawing.Point(191, 17);
         this._SearchTextBox.MaxLength = 255;
         this._SearchTextBox.Name = "_SearchTextBox";
         this._SearchTextBox.Size = new System.Drawing.Size(214, 20);
         this._SearchTextBox.TabIndex = 1;
         this._SearchTextBox.KeyDown += new KeyEventHandler(this._SearchTextBox_KeyDown);
         this._SearchTextBox.KeyPress += new KeyPressEventHandler(this._SearchTextBox_KeyPress);
         // 
         // _SearchButton
         // 
         this._SearchButton.AutoSize = true;
         this._SearchButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this._SearchButton.Location = new System.Drawing.Point(610, 16);
         this._SearchButton.Name = "_SearchButton";
         this._SearchButton.Size = new System.Drawing.Size(51, 23);
         this._SearchButton.TabIndex = 3;
         this._SearchButton.TabStop = false;
         this._SearchButton.Text = "Search";
         this._SearchButton.TextImageRelation = TextImageRelation.ImageBeforeText;
         this._SearchButton.UseVisualStyleBackColor = true;
         this._SearchButton.Click += new EventHandler(this._SearchButton_Click);
         // 
         // _SearchOptionsComboBox
         // 
         this._SearchOptionsComboBox.FormattingEnabled = true;
         this._SearchOptionsComboBox.Location = new System.Drawing.Point(411, 16);
         this._SearchOptionsComboBox.Name = "_SearchComboBox";
         this._SearchOptionsComboBox.Size = new System.Drawing.Size(193, 21);
         this._SearchOptionsComboBox.TabIndex = 2;
         this._SearchOptionsComboBox.SelectedIndexChanged += new EventHandler(this._SearchComboBox_SelectedIndexChanged);
         this._SearchOptionsComboBox.KeyDown += new KeyEventHandler(this._SearchComboBox_KeyDown);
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
         this._FindFeatureControl.Dock = DockStyle.Fill;
         this._FindFeatureControl.Font = new System.Drawing.Font("Segoe UI", 10F);
         this._FindFeatureControl.Location = new System.Drawing.Point(3, 88);
         this._FindFeatureControl.Margin = new Padding(3, 4, 3, 4);
         this._FindFeatureControl.Name = "_FindFeatureControl";
         this._FindFeatureControl.Size = new System.Drawing.Size(686, 268);
         this._FindFeatureControl.TabIndex = 1;
         this._FindFeatureControl.TabStop = false;
         // 
         // FindSignForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(692, 360);
         this.Controls.Add(this._TableLayoutPanel);
         this.Icon = global::VELVATEC.Roadsoft.Sign.Properties.Resources.find_icon;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FindSignForm";
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "Sign Search";
         this.Load += new EventHandler(this.Form_Load);
         this._TableLayoutPanel.ResumeLayout(false);
         this._TableLayoutPanel.PerformLayout();
         this._TableLayoutPanelSearch.ResumeLayout(false);
         this._TableLayoutPanelSearch.PerformLayout();
         this.ResumeLayout(false);
      }
      #endregion designer
   }
}
