using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.PavementMark.Properties;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.PavementMarking.Linear.Forms
{
  public partial class FindLinearMarkForm : RSLDCBaseForm
  {
    /// <summary>
    /// Enum containing the different choices of search options that the user will have at their disposal
    /// in this form.
    /// </summary>
    private enum SearchBy
    {
      /// <summary>
      /// The order here is significant: _SearchByComboBox_SelectedIndexChanged casts the combo
      /// index to this enum, so it must match the order of _SearchByList.
      /// </summary>
      RoadName, PRNumber, ProjectID, RoadsoftID
    };
    /// <summary>
    /// The keys are the combo display text. The selected text is saved to the settings and matched
    /// again on the next open, so renaming a key makes the saved choice fall back to the first
    /// entry.
    /// </summary>
    private static readonly Dictionary<string, SearchBy> _SearchByList =
      new Dictionary<string, SearchBy>() {
        { "Road Name", SearchBy.RoadName },
        { "PRNo", SearchBy.PRNumber },
        { "Project ID", SearchBy.ProjectID },
        { "Roadsoft ID", SearchBy.RoadsoftID }
      };
    private SearchBy _SearchBy;
    private readonly FindFeatureSettings _Settings;
    /// <summary>
    /// This list is indexed by _SearchOptionComboBox.SelectedIndex, so its order must follow
    /// ROADNAME_SEARCHOPTION_LIST and the cases in SearchByRoadName: 0 contains, 1 equals, 2 starts
    /// with.
    /// </summary>
    private List<string> _SearchOptionHints = new List<string>()
    {
      "Find all Linear PMarks whose road name (or alias) contains the entered search name",
      "Find all Linear PMarks whose road name (or alias) matches the entered search name exactly",
      "Find all Linear PMarks whose road name (or alias) starts with the entered search name"
    };

    /// <summary>
    /// Constructor that sets all of the necessary properties for the form to work, including the map layer to search.
    /// </summary>
    /// <param name="mapLayer"></param>
    /// <param name="settings"></param>
    public FindLinearMarkForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
    {
      InitializeComponent();

      _SearchButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;

      _Settings = settings;
      _FindFeatureControl.InitializeControl(mapLayer, _Settings);

      foreach (var kv in _SearchByList)
      {
        _SearchByComboBox.Items.Add(kv.Key);
      }

      // Set the data source for the search options hints
      _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

      // This restores the last search mode. If the saved text is no longer in the list,
      // SelectedItem leaves the index at -1, so the first entry is forced. Setting the index
      // raises SelectedIndexChanged, which sets _SearchBy and writes the settings back.
      if (!_Settings.SearchBy.IsNullOrEmpty())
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

    /// <summary>
    /// Event Handler to hook up the saved window state.
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void Form_Load( object sender, EventArgs e )
    {
      // Saved window state is applied on Load rather than in the constructor, after the designer
      // layout has run.
      _Settings.HookUpFormState(this);
    }

    /// <summary>
    /// Event Handler to execute the appropriate search, based upon mode.
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void _SearchButton_Click(object sender, EventArgs e)
    {
      try
      {
        // Empty input starts no search and leaves the previous results in the panel.
        string searchStr = _SearchTextBox.Text.ToSafeString();
        if (searchStr.IsNullOrEmpty())
        {
          return;
        }

        switch (_SearchBy)
        {
          case SearchBy.RoadName:
            SearchByRoadName(searchStr);
            break;
          case SearchBy.PRNumber:
            SearchByPRNo(searchStr);
            break;
          case SearchBy.ProjectID:
            SearchByProjectID(searchStr);
            break;
          case SearchBy.RoadsoftID:
            SearchByID(searchStr);
            break;
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    /// <summary>
    /// Event handler for changes to the combo item index 
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The enum is cast straight from the combo index, so SearchBy members must stay in the same
      // order as the entries in _SearchByList, which fill the combo in that order.
      _SearchBy = (SearchBy)_SearchByComboBox.SelectedIndex;
      _Settings.SearchBy = _SearchByComboBox.Text;

      // The contains, equals and starts with choices only apply to road names, so the option combo
      // and its hint show only in that mode.
      _SearchOptionHintLabel.Visible = _SearchBy == SearchBy.RoadName;
      _SearchOptionComboBox.Visible = _SearchBy == SearchBy.RoadName;

      //ensure that search textbox is cleared when changing the searchby option
      _SearchTextBox.Text = string.Empty;
      _SearchTextBox.Focus();
    }

    /// <summary>
    /// Event Handler to set the hint label based upon the type of search option selected
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // An index outside the hint list throws here, and the catch shows the error instead of
        // closing the form.
        _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    /// <summary>
    /// Event Handler to run the search when Enter is pressed in the search textbox control.
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if (e.KeyCode == Keys.Return)
        {
          // Enter runs the same path as the button, including its empty-input check.
          _SearchButton_Click(sender, EventArgs.Empty);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    /// <summary>
    /// Event Handler to check for valid input in the Roadsoft_Id and PRNo fields
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void _SearchTextBox_KeyPress( object sender, KeyPressEventArgs e )
    {
      try
      {
        // Only allow digits for id and prno search fields
        if (_SearchBy == SearchBy.PRNumber || _SearchBy == SearchBy.RoadsoftID)
        {
          // Control characters pass through so Backspace and clipboard shortcuts still work.
          // Pasted text is not filtered here, so the search methods parse it again.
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
    /// Searches the database using the input given, in this case an ID. The ID is the Roadsoft ID which is 
    /// also the primary key for the table.
    /// </summary>
    /// <param name="searchStr">The string containing search criteria.</param>
    private void SearchByID(string searchStr)
    {
      // Text that is not an integer or is too large for int, such as "99999999999", makes TryParse
      // fail. The method then returns without searching.
      int id = 0;
      if (!int.TryParse(searchStr, out id))
      {
        return;
      }
      // An ID of 0 is treated as "no search" and never sent to the database.
      if (id == 0)
      {
        return;
      }

      string sql = "SELECT shp.UID, p.ID, zpn.Name as 'Project Number', seg.PRNo, seg.BMP, seg.EMP, alias.FullName as 'Road Name', typ.Description as 'Mark Type' \r\n"
          + "FROM dbo.LMARK_Linear L INNER JOIN dbo.LMARK_LinearSegment seg ON L.Segment=seg.ID \r\n"
          + "   INNER JOIN dbo.ROAD_AliasPR alias ON seg.PRNo = alias.PRNo \r\n"
          + "   INNER JOIN RSUser.TTK_PMarkL_FEA shp ON L.ID=shp.ID \r\n"
          + "   INNER JOIN dbo.FW_FWSegMst fw ON seg.FWSegID=fw.ID \r\n"
          + "   INNER JOIN dbo.LMARK_LinearType typ ON L.MarkType = typ.ID \r\n"
          + "   LEFT OUTER JOIN LMARK_ProjectFWSegMst pFW on pFW.FWSegID=seg.FWSegID \r\n"
          + "   LEFT OUTER JOIN LMARK_Project P on P.ID=pFW.ProjectID \r\n"
          + "   LEFT OUTER JOIN LMARK_zlk_ProjectNumber zpn on zpn.ID=P.ProjectNumber \r\n"
          + "WHERE L.ID=@ID \r\n"
          + "ORDER BY alias.Name, seg.BMP, typ.Description";

      // The label text is what the results panel shows for this search. The pairs after it are the
      // SQL parameter name and value.
      DoSearch(sql, "ID = " + id.ToString(), "@ID", id);
    }

    /// <summary>
    /// Searches the database using the input given, in this case it will be a PRNo. The PRNo is similar to the
    /// FirstWork number, and is a unique ID but is not the primary key for the result table.
    /// </summary>
    /// <param name="searchStr">The string containing search criteria.</param>
    private void SearchByPRNo(string searchStr)
    {
      int prno = 0;
      if (!int.TryParse(searchStr, out prno))
      {
        return;
      }
      // A PRNo of 0 is treated as "no search", the same as input that will not parse.
      if (prno == 0)
      {
        return;
      }

      string sql = "SELECT shp.UID, seg.ID, seg.BMP, seg.EMP, alias.FullName as 'Road Name', (CASE WHEN L.ID IS NOT NULL THEN 'Yes' ELSE 'No' END) AS 'Has Marks'\r\n"
          + "FROM dbo.LMARK_LinearSegment seg\r\n"
          + "   INNER JOIN dbo.ROAD_AliasPR alias ON seg.PRNo = alias.PRNo\r\n"
          + "   INNER JOIN RSUser.TTK_PMarkL_FEA shp ON seg.ID=shp.ID\r\n"
          + "   INNER JOIN dbo.FW_FWSegMst fw ON seg.FWSegID=fw.ID\r\n"
          + "   LEFT OUTER JOIN LMARK_Linear L ON seg.ID=L.Segment\r\n"
          + "   LEFT OUTER JOIN LMARK_ProjectFWSegMst pFW on pFW.FWSegID=seg.FWSegID\r\n"
          + "   LEFT OUTER JOIN LMARK_Project P on P.ID=pFW.ProjectID\r\n"
          + "WHERE seg.PRNo=@PRNo\r\n"
          + "ORDER BY alias.Name, seg.BMP";

      DoSearch(sql, "PRNo = " + prno.ToString(), "@PRNo", prno);
    }

    /// <summary>
    /// Searches the database using the input given, in this case it will be a project number. The project number is the foreign key,
    /// shared by tons and tons of pavement markers in the pavement marking line layer.
    /// </summary>
    /// <param name="searchStr">The string containing search criteria.</param>
    private void SearchByProjectID(string searchStr)
    {
      string sql = "SELECT shp.UID, L.ID, zpn.Name as 'Project Number', seg.PRNo, seg.BMP, seg.EMP, alias.FullName as 'Road Name', typ.Description as 'Mark Type'\r\n"
         + "FROM dbo.LMARK_Linear L\r\n"
         + "   INNER JOIN dbo.LMARK_LinearSegment seg ON L.Segment=seg.ID\r\n"
         + "   INNER JOIN dbo.ROAD_AliasPR alias ON seg.PRNo = alias.PRNo\r\n"
         + "   INNER JOIN RSUser.TTK_PMarkL_FEA shp ON L.ID=shp.ID\r\n"
         + "   INNER JOIN dbo.FW_FWSegMst fw ON seg.FWSegID=fw.ID\r\n"
         + "   INNER JOIN dbo.LMARK_LinearType typ ON L.MarkType = typ.ID\r\n"
         + "   LEFT OUTER JOIN LMARK_ProjectFWSegMst pFW on pFW.FWSegID=seg.FWSegID\r\n"
         + "   LEFT OUTER JOIN LMARK_Project P on P.ID=pFW.ProjectID\r\n"
         + "   LEFT OUTER JOIN LMARK_zlk_ProjectNumber zpn on zpn.ID=P.ProjectNumber\r\n"
         + "WHERE zpn.Name LIKE '%'+@ProjID+'%'\r\n"
         + "ORDER BY alias.Name, seg.BMP, L.LtoROffset";

      // The project number is not checked as numeric and matches as a substring, so "12" finds
      // "A120" as well as "12".
      DoSearch(sql, "Project ID = " + searchStr, "@ProjID", searchStr);
    }

    private void SearchByRoadName(string searchStr)
    {
      string searchLabel = "Road Name ";
      
      // This temp table holds the mileposts of every road segment whose alias matched. It is keyed
      // on (FWSegID, Bmp) and is created in the same batch as the final SELECT so that the SELECT
      // can join it.
      string temptable = "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

      // Each case uses the same insert and changes only the SearchName comparison. @RoadName is
      // always a parameter and is never concatenated into the SQL.
      switch (_SearchOptionComboBox.SelectedIndex)
      {
        case 0: //contains option selected
          searchLabel += $"contains {searchStr}";
          temptable += "INSERT INTO #segs \r\n" +
                       "SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\n" +
                       "FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID\r\n" +
                       "WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
          break;
        case 1: //equals option selected
          searchLabel += $" = {searchStr}";
          temptable += "INSERT INTO #segs\r\n" +
                       "SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\n" +
                       "FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID\r\n" +
                       "WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
          break;
        case 2: //starts with option selected
          searchLabel += $"starts with {searchStr}";
          temptable += "INSERT INTO #segs\r\n" +
                       "SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\n" +
                       "FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID\r\n" +
                       "WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
          break;
      }
      
      // A marking segment is kept when its BMP falls within a matched road segment's range on the
      // same FWSegID, with both ends inclusive. For example, a range of 1.000–2.500 keeps BMP
      // 2.500 and drops 2.600. The LEFT JOINs keep segments that have no markings, shown with 'Has
      // Marks' = 'No'.
      string sql = temptable + "SELECT shp.UID, p.ID, zpn.Name as 'Project Number', seg.PRNo, seg.BMP, seg.EMP, alias.FullName as 'Road Name', \r\n" +
          "   typ.Description as 'Mark Type', (CASE WHEN L.ID IS NOT NULL THEN 'Yes' ELSE 'No' END) AS 'Has Marks'\r\n" +
          "FROM dbo.LMARK_LinearSegment seg\r\n" +
          "   INNER JOIN dbo.ROAD_AliasPR alias ON seg.PRNo = alias.PRNo\r\n" +
          "   INNER JOIN RSUser.TTK_PMarkL_FEA shp ON seg.ID=shp.ID\r\n" +
          "   INNER JOIN dbo.FW_FWSegMst fw ON seg.FWSegID=fw.ID\r\n" +
          "   LEFT OUTER JOIN LMARK_Linear L ON seg.ID=L.Segment\r\n" +
          "   LEFT JOIN dbo.LMARK_LinearType typ ON L.MarkType = typ.ID\r\n" +
          "   LEFT OUTER JOIN LMARK_ProjectFWSegMst pFW on pFW.FWSegID=seg.FWSegID\r\n" +
          "   LEFT OUTER JOIN LMARK_Project P on P.ID=pFW.ProjectID\r\n" +
          "   LEFT OUTER JOIN LMARK_zlk_ProjectNumber zpn on zpn.ID=P.ProjectNumber\r\n" +
          "   INNER JOIN #segs segs ON seg.FWSegID=segs.FWSegID\r\n" +
          "WHERE segs.Bmp<=seg.BMP AND segs.Emp>=seg.BMP\r\n" +
          "ORDER BY alias.Name, seg.BMP, L.LtoROffset";

      // " - " is removed first and the remaining spaces after it, so "M - 21" becomes "M21" and
      // "Main St" becomes "MainSt" before the value is compared with SearchName.
      string roadName = searchStr.Replace(" - ", string.Empty).Replace(" ", string.Empty);
      DoSearch(sql, $"{searchLabel}", "@RoadName", roadName);
    }

    private void DoSearch( string inlineSQL, string searchLabel, params object[] parameters )
    {
      // Every search on this form runs as inline SQL through the shared results control, which is
      // tied to the map layer passed to the constructor.
      _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Sql, inlineSQL, searchLabel, parameters);
    }
  }
}
