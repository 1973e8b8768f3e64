/*
 * Road search dialog: the user picks a search field, types a value and may add a jurisdiction or
 * mile-point range, and the form builds a batch of inline SQL that fills a #foundSegs temp table.
 * That batch goes, with a label and named parameters, to the embedded FindFeatureControl for
 * running and display. The Search By combo box drives the form: its handler sets _SearchBy,
 * _SearchOption and which inputs are visible, and _SearchButton_Click dispatches on _SearchBy to
 * one SearchBy* builder. All builders but the Roadsoft ID one append the shared jurisdiction
 * filter and an ORDER BY before calling DoSearch. The chosen search field is written into the
 * shared FindFeatureSettings and read back at construction to restore it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;


namespace VELVATEC.Roadsoft.Road
{
  public partial class FindRoadForm : RSLDCBaseForm
  {
    /// <summary>
    /// Maps the display text shown in the Search By combo box to the enum used for dispatch. The
    /// combo box handler looks up its Text here, so every item added to the combo box must be a key
    /// of this dictionary.
    /// </summary>
    private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>()
    { { "Road Name", SearchBy.RoadName }, { "PRNo", SearchBy.PRNumber }, { "Control Section", SearchBy.ControlSection }
      , { "User Inventory ID", SearchBy.UserInvID }, { "Roadsoft ID", SearchBy.RoadsoftID } };

    private enum SearchBy { RoadName, PRNumber, ControlSection, UserInvID, RoadsoftID }

    /// <summary>
    /// True when the current install's jurisdiction type is city or township only; the jurisdiction
    /// limit controls are then hidden.
    /// </summary>
    private bool _IsCityOrTwpDistro = false;
    /// <summary>
    /// The active search field, kept in step with the Search By combo box by its
    /// SelectedIndexChanged handler and read by the Search button and key press handlers.
    /// </summary>
    private SearchBy _SearchBy;
    /// <summary>
    /// Holds 0 to 2 for road name searches and 3 to 5 for user inventory ID searches, so one value
    /// both indexes _SearchOptionHints and encodes which field it belongs to. SearchByUserInvID
    /// subtracts 3 to get back to a road name option value.
    /// </summary>
    private VELVATEC.Roadsoft.Core.RoadNameSearchOption _SearchOption;
    /// <summary>
    /// Shared settings object: passed to the result control, used to remember the last Search By
    /// choice, and hooked to form state on load.
    /// </summary>
    private FindFeatureSettings _Settings;

    /// <summary>
    /// Indexed by the same 0 to 5 value as _SearchOption: entries 0 to 2 describe road name options
    /// and 3 to 5 the matching user inventory ID options, in the same order as the option combo
    /// box.
    /// </summary>
    private List<string> _SearchOptionHints = new List<string>() { "Find all roads whose name (or alias) contains the entered search name",
                                                                    "Find all roads whose name (or alias) matches the entered search name exactly",
                                                                    "Find all roads whose name (or alias) starts with the entered search name",
                                                                    "Find all roads whose user inventory id contains the entered search value",
                                                                    "Find all roads whose user inventory id matches the entered search value exactly",
                                                                    "Find all roads whose user inventory id starts with the entered search value"
                                                                  };
                                                                  
    /// <summary>
    /// Builds the dialog for the given map layer and settings. The order of steps matters because
    /// selecting a Search By item fires its handler immediately.
    /// </summary>
    public FindRoadForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
    {
      InitializeComponent();

      // The search button image is assigned in code rather than in the designer, and comes from
      // the shared resources.
      _SearchButton.Image = Shared.Properties.Resources.find;

      // Must be assigned before any Search By item is selected, because the SelectedIndexChanged
      // handler wired in InitializeComponent writes _Settings.SearchBy and would otherwise hit a
      // null reference.
      _Settings = settings;
      _FindFeatureControl.InitializeControl(mapLayer, _Settings);
      
      //populate combobox with choices
      foreach (string key in _SearchByList.Keys)
        _SearchByComboBox.Items.Add(key);

      // Restores the previous Search By choice. If the saved text is not one of the items,
      // SelectedItem leaves SelectedIndex at -1 and the first item is chosen instead. Either way
      // the handler runs, while the option combo box still has no data source, so its
      // SelectedIndex is -1 and opt falls back to 0.
      if (!_Settings.SearchBy.IsNullOrEmpty())
      {
        _SearchByComboBox.SelectedItem = _Settings.SearchBy;
        if (_SearchByComboBox.SelectedIndex == -1)
          _SearchByComboBox.SelectedIndex = 0;
      }
      else
        _SearchByComboBox.SelectedIndex = 0;

      // The option list is bound only after the Search By selection, so the earlier handler call
      // saw an empty option combo box.
      _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

      // Only these three jurisdiction types count as a city or township install; any other type
      // keeps the jurisdiction limit visible.
      _IsCityOrTwpDistro = CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.CityOrTownship ||
                           CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.CityOnly ||
                           CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.TownshipOnly;
      // Set here because the handler call above ran while _IsCityOrTwpDistro was still false and
      // may have shown these controls.
      _LabelLimitJurisdictions.Visible = !_IsCityOrTwpDistro;
      _JurisdictionSearchTextBox.Visible = !_IsCityOrTwpDistro;

      // Runs the Search By handler again now that the option list is bound and _IsCityOrTwpDistro
      // is known, so _SearchOption, the visible inputs and the jurisdiction controls all reflect
      // the final state.
      _SearchByComboBox_SelectedIndexChanged(null, EventArgs.Empty);
    }

    /// <summary>
    /// Hands the form to the settings object once it has loaded, so the settings can track the
    /// form's state.
    /// </summary>
    private void Form_Load(object sender, EventArgs e)
    {
      _Settings.HookUpFormState(this);
    }

    /// <summary>
    /// Fires when the user confirms a jurisdiction name. The search only reruns when the main
    /// search box has text; otherwise the new jurisdiction limit waits for the next search.
    /// </summary>
    private void _JurisdictionSearchTextBox_Search(object sender, EventArgs e)
    {
      try
      {
        if (_SearchTextBox.Text.ToSafeString().IsNullOrEmpty())
        {
          return; //nothing to search for
        }
        else
        {
          // Reuses the Search button path, which reads the jurisdiction text through
          // LimitJurisdictionSQL.
          _SearchButton_Click(sender, e);
        }
      }
      catch (Exception ex)
      {
        // Any error is reported to the user instead of escaping the event handler.
        CommonUtils.DisplayException(ex, this);
      }
    }

    /// <summary>
    /// Runs the search for the current field. An empty search box does nothing, and each builder
    /// may also return without searching when the text doesn't parse.
    /// </summary>
    private void _SearchButton_Click(object sender, System.EventArgs e)
    {
      try
      {
        string searchStr = _SearchTextBox.Text.ToSafeString();
        if (searchStr.IsNullOrEmpty())
          return;

        // Dispatches on _SearchBy rather than on the combo box text, so the field in effect is the
        // one last set by the Search By handler.
        switch (_SearchBy)
        {
          case SearchBy.RoadName:
            SearchByRoadName(searchStr);
            break;

          case SearchBy.PRNumber:
            SearchByPRNumber(searchStr);
            break;

          case SearchBy.RoadsoftID:
            SearchByID(searchStr);
            break;

          case SearchBy.ControlSection:
            SearchByControlSection(searchStr);
            break;

          case SearchBy.UserInvID:
            SearchByUserInvID(searchStr);
            break;
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    /// <summary>
    /// Finds segments by user inventory ID. It fills #counties, then #foundSegs, fills in display
    /// names from aliases and selects the rows, ready for the jurisdiction filter and ORDER BY.
    /// </summary>
    private void SearchByUserInvID(string searchStr)
    {
      #region sql/filter to select roads in result grid with matching user inventory ids

      // Becomes the search label, for example "User Inventory ID starts with 12A".
      string labelStart = "User Inventory ID ";
      string inlineSQL = string.Empty;

      //build sql to get segment info into temp table
      inlineSQL = "CREATE TABLE #counties (code int NOT NULL PRIMARY KEY, County varchar(255));" +
        "\r\n\r\nINSERT INTO #counties\r\nSELECT o2.Code, " +
        "\r\n\tSUBSTRING(\r\n\t(\r\n\t\tSELECT ', ' + z.County + ' County' AS [text()]" +
        "\r\n\t\tFROM dbo.zlkROAD_Ownership o INNER JOIN dbo.zlkFW_FIPS z ON o.Code=z.FIPSCODE" +
        "\r\n\t\tWHERE o.Code=o2.Code" +
        "\r\n\t\tORDER BY o.Code" +
        "\r\n\t\tFOR XML PATH('')" +
        "\r\n\t), 2, 2000) AS County" +
        "\r\nFROM dbo.zlkROAD_Ownership o2;" +
        "\r\nCREATE TABLE #foundSegs (UID int, FWSegID int, ID int, FullName varchar(500), PRNo int, Bmp decimal(7,3), Emp decimal(7,3), FromDesc varchar(500), ToDesc varchar(500), CityTwp varchar(255), County varchar(255), UserInvID varchar(100));";

      // _SearchOption holds 3 to 5 for this field; subtracting 3 maps it onto the road name option
      // values 0 to 2. For example, option combo index 1 gives _SearchOption 4, and 4 - 3 = 1
      // selects the same case that road name index 1 would. A value outside the three cases adds
      // no INSERT, so the final SELECT returns nothing.
      switch ((RoadNameSearchOption)((int)_SearchOption - 3))
      {
        case RoadNameSearchOption.Contains:
          labelStart += string.Format("contains {0}", searchStr); //also used in search label
          inlineSQL += "INSERT INTO #foundSegs\r\n" +
            "SELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.PRNo, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County , seg.UserInvID \r\nFROM dbo.ROAD_Segment seg " +
          "\r\n\tINNER JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
          "\r\n\tINNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code" +
          "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
          "\r\n\tINNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID" +
          "\r\nWHERE seg.UserInvID LIKE '%' + @UserInvID + '%'--FILTER--;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1 AND f.UserInvID IS NOT NULL;" +
          "\r\nSELECT * FROM #foundSegs WHERE 1=1";
          // The two UPDATE statements first set FullName from each segment's default alias, then
          // fill names still blank from the alias whose ID is 1; rows with no such alias keep an
          // empty FullName.
          break;

        case RoadNameSearchOption.ExactMatch:
          labelStart += string.Format(" = {0}", searchStr) + "";
          inlineSQL += "INSERT INTO #foundSegs\r\n" +
            "SELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.PRNo, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County , seg.UserInvID \r\nFROM dbo.ROAD_Segment seg " +
          "\r\n\tINNER JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
          "\r\n\tINNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code " +
          "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
          "\r\n\tINNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID" +
          "\r\nWHERE seg.UserInvID LIKE '' + @UserInvID + ''--FILTER--;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1 AND f.UserInvID IS NOT NULL;" +
          "\r\nSELECT * FROM #foundSegs WHERE 1=1";
          break;

        case RoadNameSearchOption.StartsWith:
          labelStart += string.Format("starts with {0}", searchStr);
          inlineSQL += "INSERT INTO #foundSegs\r\n" +
            "SELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.PRNo, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County , seg.UserInvID \r\nFROM dbo.ROAD_Segment seg " +
          "\r\n\tLEFT JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
          "\r\n\tINNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code " +
          "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
          "\r\n\tINNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID" +
          "\r\nWHERE seg.UserInvID LIKE '' + @UserInvID + '%'--FILTER--;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1 AND f.UserInvID IS NOT NULL;" +
          "\r\nSELECT * FROM #foundSegs WHERE 1=1";
          break;
      }

      // Appended straight after "WHERE 1=1", so the filter can always begin with AND.
      inlineSQL += LimitJurisdictionSQL();

      // Sorted by ID first, then route number and mile points, so rows for the same inventory ID
      // stay together.
      string orderby = " ORDER BY UserInvID, PRNo, Bmp, Emp";
      // Hyphens and spaces are removed before the value is bound, for example "AB-12 3" becomes
      // "AB123", while the label keeps the text as typed.
      string strippedStr = searchStr.Replace("-", string.Empty).Replace(" ", string.Empty);
      DoSearch(inlineSQL, orderby, labelStart, new object[] { "@UserInvID", strippedStr });
      #endregion
    }

    /// <summary>
    /// Keeps the hint text and _SearchOption in step with the chosen option. For road name the
    /// combo index is used as is; for user inventory ID it is shifted by 3, so index 2 gives 5 and
    /// shows the last hint. For any other field opt stays 0.
    /// </summary>
    private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      int opt = 0;

      switch (_SearchBy)
      {
        case SearchBy.RoadName:
          opt = _SearchOptionComboBox.SelectedIndex;
          break;
        case SearchBy.UserInvID:
          opt = _SearchOptionComboBox.SelectedIndex + 3;
          break;
      }
      _SearchOptionHintLabel.Text = _SearchOptionHints[opt];
      _SearchOption = (RoadNameSearchOption)opt;
    }

    /// <summary>
    /// Applies a new Search By choice: records it in the settings, clears the search text and mile
    /// points, resets visibility to the defaults and then shows what the chosen field needs.
    /// </summary>
    private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The combo box is a drop-down list, so its Text is always one of the dictionary keys or
      // empty; an empty Text would not be found.
      _SearchBy = _SearchByList[_SearchByComboBox.Text];
      _Settings.SearchBy = _SearchByComboBox.Text;

      _SearchTextBox.Text = string.Empty;

      // Only road name and user inventory ID searches have match options, so the option combo box
      // and hint are shown only for those two.
      _SearchOptionComboBox.Visible = (_SearchBy == SearchBy.RoadName || _SearchBy == SearchBy.UserInvID);
      _SearchOptionHintLabel.Visible = (_SearchBy == SearchBy.RoadName || _SearchBy == SearchBy.UserInvID);

      _SearchTextBox.Focus();

      // Mile point inputs are hidden and cleared on every change; an empty text later fails to
      // parse in SearchByControlSection and is reset to "0.0".
      _BMPLabel.Visible = false;
      _EMPLabel.Visible = false;
      _BMPTextBox.Visible = false;
      _EMPTextBox.Visible = false;
      _BMPTextBox.Text = string.Empty;
      _EMPTextBox.Text = string.Empty;

      _LabelLimitJurisdictions.Visible = !_IsCityOrTwpDistro;
      _JurisdictionSearchTextBox.Visible = !_IsCityOrTwpDistro;

      // Keeps the option position when switching fields: the modulo brings any index into 0 to 2,
      // and -1, from an empty combo box, becomes 0. For example, index 2 gives 2 for road name and
      // 5 for user inventory ID.
      int opt = _SearchOptionComboBox.SelectedIndex >= 0 ? _SearchOptionComboBox.SelectedIndex % 3 : 0; 
      switch (_SearchBy)
      {
        case SearchBy.RoadName:
          _SearchOption = (RoadNameSearchOption)opt;
          break;

        // Control section searches take an optional mile point range.
        case SearchBy.ControlSection:
          _BMPLabel.Visible = true;
          _EMPLabel.Visible = true;
          _BMPTextBox.Visible = true;
          _EMPTextBox.Visible = true;
          break;

        // An ID search names a single segment, so the jurisdiction limit is hidden; SearchByID
        // never applies it anyway.
        case SearchBy.RoadsoftID:
          _LabelLimitJurisdictions.Visible = false;
          _JurisdictionSearchTextBox.Visible = false;
          break;

        case SearchBy.UserInvID:
          _SearchOption = (RoadNameSearchOption)(opt + 3);
          break;
      }
    }

    /// <summary>
    /// Enter in the search box runs the same search as the button.
    /// </summary>
    private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if ((e.KeyCode == Keys.Return))
          _SearchButton_Click(sender, EventArgs.Empty);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    /// <summary>
    /// For route number and Roadsoft ID searches, typed characters other than digits and control
    /// keys (such as Backspace) are swallowed by setting Handled.
    /// </summary>
    private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        if ((_SearchBy == SearchBy.PRNumber)||(_SearchBy== SearchBy.RoadsoftID))
        {
          if ((Char.IsControl(e.KeyChar) == false) && (Char.IsDigit(e.KeyChar) == false))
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
    /// Builds the optional jurisdiction clause appended after "WHERE 1=1". The name is placed
    /// inside a quoted LIKE literal with single quotes doubled so they don't end it. A name ending
    /// in "county", in any letter case, matches only the County column: "Ingham County" gives " AND
    /// County LIKE '%Ingham County%'". Any other name, such as "Lansing", is matched against both
    /// CityTwp and County. An empty box adds nothing.
    /// </summary>
    private string LimitJurisdictionSQL()
    {
      string ret= string.Empty;
      string juris = _JurisdictionSearchTextBox.Text;
      
      if (!juris.IsNullOrEmpty())
      {
        string safeJuris = juris.Replace("'", "''");
        if (juris.ToLower().EndsWith("county"))
        {
          ret = string.Format(" AND County LIKE '%{0}%'", safeJuris);
        }
        else
        {
          ret = string.Format("  AND (CityTwp LIKE '%{0}%' OR County LIKE '%{0}%')", safeJuris);
        }
      }

      return ret;
    }

    /// <summary>
    /// Finds segments on a control section, optionally limited to a mile point range. Text that
    /// isn't an integer, or a negative number, ends the search quietly.
    /// </summary>
    private void SearchByControlSection(string searchStr)
    {
      int controlSectionNumber = 0;
      if (!int.TryParse(searchStr, out controlSectionNumber))
        return;

      if (controlSectionNumber < 0)
        return;
                
      // Text that doesn't parse as a double is reset to "0.0" in the box and treated as 0.
      double BMP = 0;
      if(!double.TryParse(_BMPTextBox.Text, out BMP))
      {
        _BMPTextBox.Text = "0.0";
        BMP = 0;
      }
      double EMP=0;
      if(!double.TryParse(_EMPTextBox.Text, out EMP))
      {
        _EMPTextBox.Text = "0.0";
        EMP = 0;
      }
      // Swaps a reversed range and shows the swapped values: BMP 2.5 with EMP 1.0 becomes 1.0 to
      // 2.5. An EMP of 0 is skipped because it means no upper bound.
      if(EMP != 0 && BMP>EMP)
      {
        double temp = EMP;
        EMP = BMP;
        BMP = temp;
        _EMPTextBox.Text = EMP.ToSafeString();
        _BMPTextBox.Text = BMP.ToSafeString();
      }
      // An EMP of 0 becomes 999.99, so BMP 5 with EMP 0 searches 5 to 999.99.
      if (EMP == 0)
        EMP = 999.99;

      #region sql/filter to select roads with special flags crossing control section

      //build sql to get segment info into temp table
      string inlineSQL = "CREATE TABLE #counties (code int NOT NULL PRIMARY KEY, County varchar(255));" +
        "\r\nINSERT INTO #counties" +
        "\r\nSELECT o2.Code, " +
        "\r\n\tSUBSTRING(\r\n\t(\r\n\t\tSELECT ', ' + z.County + ' County' AS [text()]" +
        "\r\n\t\tFROM dbo.zlkROAD_Ownership o INNER JOIN dbo.zlkFW_FIPS z ON o.Code=z.FIPSCODE" +
        "\r\n\t\tWHERE o.Code=o2.Code" +
        "\r\n\t\tORDER BY o.Code" +
        "\r\n\t\tFOR XML PATH('')" +
        "\r\n\t), 2, 2000) AS County" +
        "\r\nFROM dbo.zlkROAD_Ownership o2;" +
        "\r\n" +
        "\r\nCREATE TABLE #foundSegs (UID int, FWSegID int, ID int, FullName varchar(500), CSPath varchar(500), CSBmp decimal(7,3), CSEmp decimal(7,3), Bmp decimal(7,3), Emp decimal(7,3), FromDesc varchar(500), ToDesc varchar(500), CityTwp varchar(255), County varchar(255), UserInvID varchar(100));"
         + "\r\n         INSERT INTO #foundSegs" +
        "\r\nSELECT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, zPath.Description AS CSPath, f.CSBmp, f.CSEmp, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County , seg.UserInvID " +
        "\r\nFROM dbo.ROAD_Segment seg " +
        "\r\n   INNER JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
        "\r\n   INNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code " +
        "\r\n   INNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID " +
        "\r\n   INNER JOIN dbo.FW_FWSegMst f ON seg.FWSegID=f.ID" +
        "\r\n   INNER JOIN dbo.zlkFW_CSPath zPath ON f.CSPath=zPath.Code" +
        "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
        "\r\nWHERE f.ControlSection=@ctrlsec" +
        "\r\n\t AND (f.CSBmp >= @BMP AND f.CSEmp <= @EMP)--FILTER--;\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
        "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1;" +
        "\r\nSELECT * FROM #foundSegs WHERE 1=1";

      // The #counties table packs each ownership code's matching counties into one string with FOR
      // XML PATH(''), each entry prefixed by ", ", and SUBSTRING from position 2 drops the first
      // comma; the filter's LIKE on County searches that string.
      inlineSQL += LimitJurisdictionSQL();

      // Results run in order along each path by control section starting mile point.
      string orderby = " ORDER BY CSPath, CSBmp";
      // Produces, for example, "CS=123", or "CS=123 Between 1 AND 2.5" when a range narrower than
      // 0 to 999.99 was given.
      string searchlabel = "CS=" + controlSectionNumber.ToString();
      if (BMP > 0 || EMP < 999.99)
        searchlabel+= string.Format(" Between {0} AND {1}", BMP, EMP);
      DoSearch(inlineSQL, orderby, searchlabel, new object[] { "@ctrlsec", controlSectionNumber, "@BMP", BMP, "@EMP", EMP });
      #endregion
    }

    /// <summary>
    /// Finds the single segment with the given ID. Unparsable text or 0 ends the search quietly.
    /// This batch builds no #counties table or County column, applies no jurisdiction filter and
    /// passes an empty ORDER BY.
    /// </summary>
    private void SearchByID(string searchStr)
    {
      int ID = 0;
      if (!int.TryParse(searchStr, out ID))
        return;

      if (ID == 0)
        return;

      #region sql/filter to select road with given ID

      //build sql to get segment info into temp table
      string inlineSQL = "CREATE TABLE #foundSegs (UID int, FWSegID int, ID int, FullName varchar(500), PRNo int, Bmp decimal(7,3), Emp decimal(7,3), FromDesc varchar(500), ToDesc varchar(500), CityTwp varchar(255), UserInvID varchar(100));" 
         + "\r\n         INSERT INTO #foundSegs" +
        "\r\nSELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.PRNo, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, seg.UserInvID " +
        "\r\nFROM dbo.ROAD_Segment seg " +
        "\r\n   INNER JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
        "\r\n   INNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code "+
        "\r\n   INNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID " +
        "\r\nWHERE seg.ID=@ID--FILTER--;\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
        "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1;" +
        "\r\nSELECT * FROM #foundSegs WHERE 1=1";
      
      DoSearch(inlineSQL, string.Empty, "ID = " + ID.ToString(), new object[] { "@ID", ID });

      #endregion
    }

    /// <summary>
    /// Finds all segments on one route number. Text that isn't an integer, or 0, ends the search
    /// quietly. The #foundSegs table here has no PRNo column, since all rows share the searched
    /// number.
    /// </summary>
    private void SearchByPRNumber(string searchStr)
    {
      int PRNumber = 0;
      if (!int.TryParse(searchStr, out PRNumber))
        return;

      if (PRNumber == 0)
        return;
      
      #region sql/filter to select road with given pr number
      
      //build sql to get segment info into temp table
      string inlineSQL = "CREATE TABLE #counties (code int NOT NULL PRIMARY KEY, County varchar(255));" +
        "\r\n\r\nINSERT INTO #counties" +
        "\r\nSELECT o2.Code, " +
        "\r\n\tSUBSTRING(\r\n\t(\r\n\t\tSELECT ', ' + z.County + ' County' AS [text()]" +
        "\r\n\t\tFROM dbo.zlkROAD_Ownership o INNER JOIN dbo.zlkFW_FIPS z ON o.Code=z.FIPSCODE" +
        "\r\n\t\tWHERE o.Code=o2.Code" +
        "\r\n\t\tORDER BY o.Code" +
        "\r\n\t\tFOR XML PATH('')" +
        "\r\n\t), 2, 2000) AS County" +
        "\r\nFROM dbo.zlkROAD_Ownership o2;" +
        "\r\nCREATE TABLE #foundSegs (UID int, FWSegID int, ID int, FullName varchar(500), Bmp decimal(7,3), Emp decimal(7,3), FromDesc varchar(500), ToDesc varchar(500), CityTwp varchar(255), County varchar(255), UserInvID varchar(100));" 
         + "\r\n         INSERT INTO #foundSegs" +
        "\r\nSELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County , seg.UserInvID " +
        "\r\nFROM dbo.ROAD_Segment seg " +
        "\r\n\tLEFT JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
        "\r\n\tINNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code " +
        "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
        "\r\n\tINNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID" +
        "\r\nWHERE seg.PRNo=@PRNo--FILTER--;" +
        "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
        "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1;" +
        "\r\nSELECT * FROM #foundSegs WHERE 1=1";

      // The jurisdiction filter can use County because this batch builds #counties and joins it
      // in.
      inlineSQL += LimitJurisdictionSQL();

      // With one route number, ordering by beginning and ending mile point lists its segments
      // along the route.
      string orderby = " ORDER BY Bmp, Emp";

      DoSearch(inlineSQL, orderby, "PRNo = " + PRNumber.ToString(), new object[] { "@PRNo", PRNumber });

      #endregion
    }

    /// <summary>
    /// Finds segments whose alias SearchName matches the text by the chosen option. Matching goes
    /// through an IN subquery on ROAD_Alias, so a segment is found through any of its aliases, and
    /// DISTINCT collapses the extra rows from joining a segment to several aliases.
    /// </summary>
    private void SearchByRoadName(string searchStr)
    {
      #region sql/filter to select roads in result grid with matching road names

      string labelStart = "Road Name ";
      string inlineSQL = string.Empty;

      //build sql to get segment info into temp table
      inlineSQL = "CREATE TABLE #counties (code int NOT NULL PRIMARY KEY, County varchar(255));" +
        "\r\n\r\nINSERT INTO #counties" +
        "\r\nSELECT o2.Code, " +
        "\r\n\tSUBSTRING(\r\n\t(\r\n\t\tSELECT ', ' + z.County + ' County' AS [text()]" +
        "\r\n\t\tFROM dbo.zlkROAD_Ownership o INNER JOIN dbo.zlkFW_FIPS z ON o.Code=z.FIPSCODE" +
        "\r\n\t\tWHERE o.Code=o2.Code" +
        "\r\n\t\tORDER BY o.Code" +
        "\r\n\t\tFOR XML PATH('')" +
        "\r\n\t), 2, 2000) AS County" +
        "\r\nFROM dbo.zlkROAD_Ownership o2;" +
        "\r\nCREATE TABLE #foundSegs (UID int, FWSegID int, ID int, FullName varchar(500), PRNo int, Bmp decimal(7,3), Emp decimal(7,3), FromDesc varchar(500), ToDesc varchar(500), CityTwp varchar(255), County varchar(255), UserInvID varchar(100));";

      // _SearchOption holds 0 to 2 here because the Search By handler sets it from the option
      // position without an offset for road name.
      switch (_SearchOption)
      {
        case RoadNameSearchOption.Contains:
          labelStart += string.Format("contains {0}", searchStr); //also used in search label
          inlineSQL += "INSERT INTO #foundSegs\r\n" +
            "SELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.PRNo, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County, seg.UserInvID \r\nFROM dbo.ROAD_Segment seg " +
          "\r\n\tINNER JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
          "\r\n\tINNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code" +
          "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
          "\r\n\tINNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID" +
          "\r\nWHERE alias.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @Name + '%')--FILTER--;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1;" +
          "\r\nSELECT * FROM #foundSegs WHERE 1=1";
          break;

        case RoadNameSearchOption.ExactMatch:
          labelStart += string.Format(" = {0}", searchStr) + "";
          inlineSQL += "INSERT INTO #foundSegs\r\n" +
            "SELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.PRNo, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County, seg.UserInvID \r\nFROM dbo.ROAD_Segment seg " +
          "\r\n\tINNER JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
          "\r\n\tINNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code " +
          "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
          "\r\n\tINNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID" +
          "\r\nWHERE alias.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName=@Name)--FILTER--;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1;" +
          "\r\nSELECT * FROM #foundSegs WHERE 1=1";
          break;

        case RoadNameSearchOption.StartsWith:
          labelStart += string.Format("starts with {0}", searchStr);
          inlineSQL += "INSERT INTO #foundSegs\r\n" +
            "SELECT DISTINCT shp.UID, seg.FWSegID, seg.ID, '' AS FullName, seg.PRNo, seg.Bmp, seg.Emp, seg.FromDesc, seg.ToDesc, zOwn.Description as CityTwp, c.County, seg.UserInvID \r\nFROM dbo.ROAD_Segment seg " +
          "\r\n\tLEFT JOIN dbo.ROAD_Alias alias ON seg.ID = alias.SegmentID " +
          "\r\n\tINNER JOIN dbo.zlkROAD_Ownership zOwn ON seg.CityTwp=zOwn.Code " +
          "\r\n   INNER JOIN #counties c ON zOwn.Code=c.Code " +
          "\r\n\tINNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID" +
          "\r\nWHERE alias.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '' + @Name + '%')--FILTER--;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE alias.IsDefault=1;" +
          "\r\nUPDATE f SET f.FullName=alias.FullName\r\nFROM #foundSegs f INNER JOIN dbo.Road_Alias alias ON f.ID=Alias.SegmentID\r\nWHERE f.FullName='' AND alias.ID=1;" +
          "\r\nSELECT * FROM #foundSegs WHERE 1=1";
          break;
      }

      // The jurisdiction clause follows "WHERE 1=1" in the final SELECT, so it filters the
      // collected rows by their CityTwp and County text.
      inlineSQL += LimitJurisdictionSQL();

      string orderby = " ORDER BY FullName, PRNo, Bmp, Emp";
      // Hyphens and spaces are removed before binding @Name, for example "I-96" becomes "I96"; the
      // label still shows "I-96".
      string strippedStr = searchStr.Replace("-",string.Empty).Replace(" ",string.Empty);
      DoSearch(inlineSQL, orderby, labelStart, new object[] { "@Name", strippedStr });
      #endregion
    }

    private void DoSearch(string inlineSQL, string orderBy, string searchLabel, params object[] parameters)
    {
      _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, inlineSQL + orderBy, searchLabel, parameters);
    }

  }

}
