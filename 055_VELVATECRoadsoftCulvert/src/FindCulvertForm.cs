/*
 * Lets the user search culverts by one of six fields and lists the matches through the embedded
 * find control. The constructor fills the search-by list from _SearchByList and selects the saved
 * or first entry, which raises the selection handler; that handler sets _SearchBy, stores the
 * choice in the shared settings and switches between the text box and the second combo box. A
 * search, started by the button or by Enter, reads the active input, branches on _SearchBy to a
 * method that builds an inline SQL batch, and passes it to DoSearch. Exceptions in the event
 * handlers are shown to the user rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;

using DALRINOR.Common.Utils;

using VELVATEC.Roadsoft.Core;

using VELVATEC.Roadsoft.Culvert.OM.PCL;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Culvert
{
   public partial class FindCulvertForm : RSLDCBaseForm
   {
      #region Class variables

      #region Shared Variables

      /// <summary>
      /// The values match positions in the search-by combo box, because
      /// _SearchComboBox_SelectedIndexChanged casts SelectedIndex to this enum; this only holds
      /// while the combo lists _SearchByList keys in the order they were added.
      /// </summary>
      private enum SearchBy 
      {
         RoadName = 0,
         PRNumber = 1,
         UserCulvertID = 2,
         Waterway = 3,
         RoadsoftID = 4,
         Memo = 5
      }

      /// <summary>
      /// Keys are both the combo box items and the text saved in the settings, and the search-by
      /// handler looks up the combo text here, so renaming a key means an older saved value no
      /// longer matches and the form falls back to the first entry.
      /// </summary>
      private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>
                                                                              {
                                                                                 { "Road Name", SearchBy.RoadName }, 
                                                                                 { "PRNo", SearchBy.PRNumber },
                                                                                 { "User Culvert ID", SearchBy.UserCulvertID },
                                                                                 { "Waterway", SearchBy.Waterway },
                                                                                 { "Roadsoft ID", SearchBy.RoadsoftID },
                                                                                 { "Memo", SearchBy.Memo }
                                                                              };

      #endregion

      #region Instance Variables

      // default search by is road name.
      private SearchBy _SearchBy = SearchBy.RoadName;

      /// <summary>
      /// Indexed by _SearchComboBox.SelectedIndex in road-name mode; the order contains, equals,
      /// starts with is the same as cases 0, 1 and 2 in SearchByRoadName.
      /// </summary>
      private List<string> _SearchOptionHints = new List<string>(){"Find all culverts whose road name (or alias) contains the entered search name",
                                                                   "Find all culverts whose road name (or alias) matches the entered search name exactly",
                                                                   "Find all culverts whose road name (or alias) starts with the entered search name"};

      /// <summary>
      /// Shared with the find control and written on each search-by change, so it carries the last
      /// chosen search field.
      /// </summary>
      private FindFeatureSettings _Settings;

      #endregion

      #endregion

      #region Constructors

      public FindCulvertForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
      {
         InitializeComponent();

         _SearchButton.Image = Shared.Properties.Resources.find;

         // Must be assigned before the search-by selection below, because the selection handler
         // writes _Settings.SearchBy.
         _Settings = settings;  

         _FindFeatureControl.InitializeControl(mapLayer, _Settings);

         foreach (var listItem in _SearchByList)
            _SearchByComboBox.Items.Add(listItem.Key);

         // Setting the selection raises _SearchByComboBox_SelectedIndexChanged, so this block
         // decides the initial input layout, not just the field default.
         if (!_Settings.SearchBy.IsNullOrEmpty())
         {
            _SearchByComboBox.SelectedItem = _Settings.SearchBy;

            // A saved value that is not one of the items, such as "Foo", leaves SelectedIndex at
            // -1; index 0 then selects Road Name.
            if (_SearchByComboBox.SelectedIndex == -1)
            {
               _SearchByComboBox.SelectedIndex = 0;
            }
         }
         else
            _SearchByComboBox.SelectedIndex = 0;
      }

      #endregion

      #region Form event handlers



      private void Form_Load(object sender, EventArgs e)
      {
         _Settings.HookUpFormState(this);
      }


      #endregion

      #region Control event handlers

      /// <summary>
      /// Runs from the button and from Enter in the text box; the query that runs depends on
      /// _SearchBy and, for road names, on the selected match mode.
      /// </summary>
      private void _SearchButton_Click(object sender, EventArgs e)
      {
         try
         {
            var searchStr = _SearchTextBox.Text.ToSafeString();

            // In waterway mode the text box is hidden, so the value comes from the editable combo
            // box, either typed or picked from the list.
            if (_SearchBy == SearchBy.Waterway)
            {
               // reset search string with combo box value.
               searchStr = _SearchComboBox.Text;
            }

            // Blank input runs no query.
            if (searchStr.IsNullOrEmpty()) return;

            switch (_SearchBy)
            {
               case SearchBy.RoadName:
                  SearchByRoadName(searchStr);
                  break;
               case SearchBy.PRNumber:
                  SearchByPRNo(searchStr);
                  break;
               case SearchBy.UserCulvertID:
                  SearchByCulvertID(searchStr);
                  break;
               case SearchBy.Waterway:
                  SearchByWaterway(searchStr);
                  break;
               case SearchBy.RoadsoftID:
                  SearchByID(searchStr);
                  break;
               case SearchBy.Memo:
                  SearchByMemo(searchStr);
                  break;
            }

            
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            // Text that is not a key throws KeyNotFoundException, which the catch below shows to
            // the user.
            _SearchBy = _SearchByList[_SearchByComboBox.Text];

            _Settings.SearchBy = _SearchByComboBox.Text;

            // The hint only applies to road-name match modes.
            _SearchOptionHintLabel.Visible = _SearchBy == SearchBy.RoadName;

            switch (_SearchBy)
            {
               // The combo box becomes a fixed list of match modes next to the text box;
               // SearchByRoadName reads its SelectedIndex to pick the SQL condition.
               case SearchBy.RoadName:
                  _SearchTextBox.Text = string.Empty;
                  _SearchTextBox.Visible = true;
                  _SearchComboBox.Visible = true;
                  _SearchComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                  _SearchComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

                  _SearchTextBox.Focus();
                  break;
               // The combo box is editable so a partial waterway name can be typed as well as
               // picked; the text box is hidden but keeps its text.
               case SearchBy.Waterway:
                  _SearchTextBox.Visible = false;
                  _SearchComboBox.Visible = true;
                  _SearchComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                  _SearchComboBox.DisplayMember = "Description";
                  _SearchComboBox.DataSource = Lookups.WaterwayLookup;

                  _SearchComboBox.Focus();
                  break;
               // All other fields use the text box alone.
               default:
                  _SearchTextBox.Text = string.Empty;
                  _SearchTextBox.Visible = true;
                  _SearchComboBox.Visible = false;

                  _SearchTextBox.Focus();
                  break;
            }
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      private void _SearchComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            // Derives the mode from the search-by position, relying on the enum values matching
            // the combo order.
            this._SearchBy = (SearchBy)this._SearchByComboBox.SelectedIndex;

            if (_SearchBy == SearchBy.RoadName)
            {
               // Shows the hint for the chosen match mode, e.g. index 2 gives the starts-with
               // text.
               this._SearchOptionHintLabel.Text = this._SearchOptionHints[this._SearchComboBox.SelectedIndex];
            }
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
      {
         try
         {
            // Enter runs the same path as clicking Search.
            if (e.KeyCode == Keys.Return)
            {
               _SearchButton_Click(sender, EventArgs.Empty);
            }
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
      {
         try
         {
            // numbers only if searching by id
            if (_SearchBy == SearchBy.PRNumber || _SearchBy == SearchBy.RoadsoftID)
            {
               // If the keypress is a character make sure it is numeric, if not Handled = true to ignore, otherwise let it through.
               if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
               {
                  e.Handled = true;
               }
            }
            
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      #endregion

      #region Class methods

      #region Instance methods

      /// <summary>
      /// Matches the memo anywhere in the text; the listed memo is cut to 25 characters with "..."
      /// added, so a 30-character memo shows its first 25 characters and then "...".
      /// </summary>
      private void SearchByMemo(string memo)
      {
         const string inlineSQL =
            @"SELECT shp.UID, c.ID, SUBSTRING(c.Memo,1,25) + CASE WHEN LEN(c.Memo) > 25 THEN '...' ELSE '' END AS Memo,
                     c.PRNo, c.MP, alias.FullName as 'Road Name',  fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', water.Name as 'Waterway'
                  FROM dbo.CULVERT c
                     INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo = alias.PRNo
                     INNER JOIN dbo.CULV_Water water ON c.Waterway = water.ID
                     INNER JOIN RSUser.TTK_CULVERT_FEA shp ON c.ID=shp.ID
                     INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
                  WHERE (c.Memo Like '%' + @Memo + '%')
                  ORDER BY alias.Name, c.MP";

         // The value goes in as the @Memo parameter, not spliced into the SQL text.
         this.DoSearch(inlineSQL, "Memo contains " + memo, "@Memo", memo);
      }

      /// <summary>
      /// Matches the user culvert number anywhere in the field.
      /// </summary>
      private void SearchByCulvertID(string searchStr)
      {
         const string inlineSQL =
@"SELECT shp.UID, c.ID, c.UserCvrtNo as 'Culvert ID', c.PRNo, c.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', water.Name as 'Waterway'
FROM dbo.CULVERT c
   INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo = alias.PRNo
   INNER JOIN dbo.CULV_Water water ON c.Waterway = water.ID
   INNER JOIN RSUser.TTK_CULVERT_FEA shp ON c.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
WHERE (c.UserCvrtNo Like '%'+@CulvertID+'%')
ORDER BY alias.Name, c.MP";

         this.DoSearch(inlineSQL, "Culvert ID contains " + searchStr, "@CulvertID", searchStr);
      }

      /// <summary>
      /// Exact match on the culvert ID; input such as "12a", a value beyond Int32 range, or 0
      /// returns without a query, while "0042" parses to 42 and is labelled "ID = 42".
      /// </summary>
      private void SearchByID(string searchStr)
      {
         int idNumber = 0;

         if (!Int32.TryParse(searchStr, out idNumber)) 
            return;

         if (idNumber == 0) 
            return;

         const string inlineSQL =
@"SELECT  shp.UID, c.ID, c.UserCvrtNo as 'Culvert ID', c.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', water.Name as 'Waterway' 
FROM dbo.CULVERT c 
   INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo = alias.PRNo 
   INNER JOIN dbo.CULV_Water water ON c.Waterway = water.ID 
   INNER JOIN RSUser.TTK_CULVERT_FEA shp ON c.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID 
   WHERE c.ID = @ID 
ORDER BY c.MP";

         this.DoSearch(inlineSQL, "ID = " + idNumber.ToString(), "@ID", idNumber);
      }

      /// <summary>
      /// Exact match on PRNo, with the same parse and zero checks as SearchByID.
      /// </summary>
      private void SearchByPRNo(string searchStr)
      {
         int prNo = 0;

         if (!Int32.TryParse(searchStr, out prNo)) 
            return;
         
         if (prNo == 0) 
            return;

         const string inlineSQL =
@"SELECT  shp.UID, c.ID, c.UserCvrtNo as 'Culvert ID', c.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', water.Name as 'Waterway'
FROM dbo.CULVERT c
   INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo = alias.PRNo
   INNER JOIN dbo.CULV_Water water ON c.Waterway = water.ID
   INNER JOIN RSUser.TTK_CULVERT_FEA shp ON c.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
WHERE c.PRNo = @PRNo
ORDER BY c.MP";

         this.DoSearch(inlineSQL, "PRNo = " + prNo.ToString(), "@PRNo", prNo);
      }

      

      /// <summary>
      /// Builds one batch: a temp table #segs takes the segment ID and begin and end milepoints of
      /// each road segment with a matching alias, then culverts on those segments whose MP lies
      /// inside a range are selected. For example a segment with Bmp 1.000 and Emp 2.500 keeps a
      /// culvert at MP 1.7 on the same FWSegID but not one at MP 2.6.
      /// </summary>
      private void SearchByRoadName(string searchStr)
      {
         var searchLabel = "Road Name ";

         var searchSubQuery = 
            @"CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

         // The case numbers are the match-mode positions, in the same order as _SearchOptionHints.
         switch (_SearchComboBox.SelectedIndex)
         {
            case 0: // contains
               searchLabel += string.Format("contains {0}", searchStr);

               searchSubQuery += @"INSERT INTO #segs 
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
               break;
            case 1: // equals
               searchLabel += string.Format(" = {0}", searchStr);

               searchSubQuery += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
               break;
            case 2: // starts with
               searchLabel += string.Format("starts with {0}", searchStr);

               searchSubQuery += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
               break;
         }

         // The batch ends with DROP TABLE so #segs is gone once the search finishes and a later
         // batch on the same connection can create it again.
         var inlineSQL = searchSubQuery + 
@"SELECT shp.UID, c.ID, c.UserCvrtNo as 'Culvert ID', c.PRNo, c.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', water.Name as 'Waterway'
FROM dbo.CULVERT c
   INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo = alias.PRNo
   INNER JOIN dbo.CULV_Water water ON c.Waterway = water.ID
   INNER JOIN RSUser.TTK_CULVERT_FEA shp ON c.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
   INNER JOIN #segs segs ON c.FWSegID=segs.FWSegID
WHERE segs.Bmp<=c.MP AND segs.Emp>=c.MP
ORDER BY alias.Name, c.MP

DROP TABLE #segs";

         // Strips " - " before single spaces, so "M - 28" becomes "M28"; removing spaces first
         // would leave "M-28".
         var scrubbedRdName = searchStr.Replace(" - ", string.Empty).Replace(" ", string.Empty);

         // The scrubbed value is compared against ROAD_Alias.SearchName, while the label shows the
         // text as typed.
         this.DoSearch(inlineSQL, searchLabel, "@RoadName", scrubbedRdName);
      }

      /// <summary>
      /// Matches the waterway name anywhere in CULV_Water.Name, using the combo box text.
      /// </summary>
      private void SearchByWaterway(string searchStr)
      {
         const string inlineSQL =
            @"SELECT shp.UID, c.ID, c.UserCvrtNo as 'Culvert ID', c.PRNo, c.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', water.Name as 'Waterway'
FROM dbo.CULVERT c
   INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo = alias.PRNo
   INNER JOIN dbo.CULV_Water water ON c.Waterway = water.ID
   INNER JOIN RSUser.TTK_CULVERT_FEA shp ON c.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
WHERE (water.Name Like '%'+@Waterway+'%')
ORDER BY alias.Name, c.MP";

         this.DoSearch(inlineSQL, "Waterway contains " + searchStr, "@Waterway", searchStr);
      }

      private void DoSearch(string inlineSQL, string searchLabel, params object[] parameters)
      {
         this._FindFeatureControl.DoSearch(FindFeatureControl.QueryType.FromInlineSQL, inlineSQL, searchLabel, parameters);
      }
      #endregion

      #endregion
   }
}
