/*
 * Searches traffic signals by a user-chosen field and hands the matching rows to the embedded
 * FindFeatureControl. The search-by combo box sets _SearchBy, and the Search button or the Enter
 * key routes the typed text to one SearchBy method. Each of those methods builds a SQL query with
 * one named parameter and passes it through DoSearch. The chosen field's display text is also
 * written to the shared settings, so the constructor can select it again the next time the form
 * opens. Only the road-name search uses the option combo box, whose index picks contains, exact or
 * starts-with matching and the hint shown below it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.TrafficSignal {
  public partial class FindTrafficSignalForm : RSLDCBaseForm {
    /// <summary>
    /// The keys are both the combo box items and the text saved in settings. If a key is renamed,
    /// an earlier saved choice no longer matches and the constructor falls back to the first item.
    /// </summary>
    private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>() {
      { "Road Name", SearchBy.RoadName }, { "PRNo", SearchBy.PRNumber }, { "Agency ID", SearchBy.AgencyID },
      { "Int. Meter No.", SearchBy.MeterNo }, { "Billable KWH", SearchBy.KWH }, { "Billable Rate", SearchBy.Rate },
      { "Roadsoft ID", SearchBy.RoadsoftID } };

    private enum SearchBy { RoadName, PRNumber, AgencyID, MeterNo, KWH, Rate, RoadsoftID };

    /// <summary>
    /// Set only by the search-by selection handler; the click handler switches on it to pick the
    /// query.
    /// </summary>
    private FindTrafficSignalForm.SearchBy _SearchBy;
    private FindFeatureSettings _Settings;
    /// <summary>
    /// Indexed by the option combo box's SelectedIndex, so the order must stay contains, exact,
    /// starts with, which is the same order as cases 0, 1 and 2 in SearchByRoadName.
    /// </summary>
    private List<string> _SearchOptionHints = new List<string>() { 
      "Find all traffic signals whose road name (or alias) contains the entered search name",
      "Find all traffic signals whose road name (or alias) matches the entered search name exactly",
      "Find all traffic signals whose road name (or alias) starts with the entered search name" };

    public FindTrafficSignalForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings) {
      InitializeComponent();
      _SearchButton.Image = Resources.find;

      _Settings = settings;

      this._FindFeatureControl.InitializeControl(mapLayer, _Settings);

      // Items must exist before the saved text is selected, or SelectedItem cannot find it.
      foreach (var item in _SearchByList.Keys) { _SearchByComboBox.Items.Add(item); }

      _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;
      if (!_Settings.SearchBy.IsNullOrEmpty()) {
        // A saved text that is not among the items leaves the index at -1, so the first item is
        // chosen instead. Either way the index changes, which raises SelectedIndexChanged and sets
        // _SearchBy.
        _SearchByComboBox.SelectedItem = _Settings.SearchBy;
        if (this._SearchByComboBox.SelectedIndex == -1) this._SearchByComboBox.SelectedIndex = 0;
      } else {
        _SearchByComboBox.SelectedIndex = 0;
      }
    }

    private void Form_Load(object sender, EventArgs e) {
      this._Settings.HookUpFormState(this);
    }

    private void _SearchButton_Click(object sender, EventArgs e) {
      try {
        string searchStr = this._SearchTextBox.Text.ToSafeString();

        // Empty input runs no query and shows no message.
        if (searchStr.IsNullOrEmpty()) return;

        // No default branch is needed because every SearchBy member has a case.
        switch (this._SearchBy) {
          case SearchBy.RoadName:
            this.SearchByRoadName(searchStr);
            break;
          case SearchBy.PRNumber:
            this.SearchByPRNo(searchStr);
            break;
          case SearchBy.AgencyID:
            this.SearchByAgencyID(searchStr);
            break;
          case SearchBy.MeterNo:
            this.SearchByIntMtrNo(searchStr);
            break;
          case SearchBy.KWH:
            this.SearchByKWH(searchStr);
            break;
          case SearchBy.Rate:
            this.SearchByRate(searchStr);
            break;
          case SearchBy.RoadsoftID:
            this.SearchByID(searchStr);
            break;
        }
      }
      catch (Exception ex) {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e) {
      // DropDownList only allows the dictionary keys, so this lookup finds the current Text.
      this._SearchBy = _SearchByList[this._SearchByComboBox.Text];
      this._Settings.SearchBy = _SearchByComboBox.Text;
      this._SearchOptionHintLabel.Visible = this._SearchBy == SearchBy.RoadName;
      this._SearchOptionComboBox.Visible = this._SearchBy == SearchBy.RoadName;
      // Clears text typed for another field. For example, a road name left in the box would be
      // wrong for PRNo, which the KeyPress filter only lets users type digits into.
      this._SearchTextBox.Text = string.Empty;
      this._SearchTextBox.Focus();
    }

    private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e) {
      try {
        // An index of -1 would throw here; the catch shows the error instead of crashing the form.
        this._SearchOptionHintLabel.Text = this._SearchOptionHints[this._SearchOptionComboBox.SelectedIndex];
      }
      catch (Exception ex) {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e) {
      try {
        // Enter follows the same path as clicking Search.
        if (e.KeyCode == Keys.Return) {
          this._SearchButton_Click(sender, EventArgs.Empty);
        }
      }
      catch (Exception ex) {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e) {
      try {
        // Only the two integer searches filter keys: anything that is neither a digit nor a
        // control key is dropped. Pasted text is not filtered, so SearchByID and SearchByPRNo
        // still parse with TryParse.
        if (this._SearchBy == SearchBy.PRNumber || this._SearchBy == SearchBy.RoadsoftID) {
            /* 
             * The ASCII code for the Backspace key is 8.
             * the code for Enter key is 13. 
             */
            if (!System.Char.IsControl(e.KeyChar)
                && !System.Char.IsDigit(e.KeyChar)) {
                e.Handled = true;
            }
        }
      }
      catch (Exception ex) {
        CommonUtils.DisplayException(ex, this);
      }
    }

    /// <summary>
    /// Matches the typed text anywhere in the agency ID, passed as a parameter rather than spliced
    /// into the SQL. DISTINCT collapses duplicate rows that the joins can produce.
    /// </summary>
    private void SearchByAgencyID(string searchStr) {
      string inlineSQL = @"SELECT distinct shp.UID, L.ID AS ID, L.AgencyID AS 'Agency ID', L.PRNo AS PRNo, L.MP AS MP, alias.FullName as 'Road Name',
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', alias.Name as AliasName
FROM dbo.SIGNAL_Location L
   INNER JOIN dbo.ROAD_AliasPR alias ON L.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON L.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON L.FWSegID=fw.ID
WHERE L.AgencyID LIKE '%' + @ID + '%'
ORDER BY alias.Name, L.MP
";
      this.DoSearch(inlineSQL, "Agency ID = " + searchStr, "@ID", searchStr);
    }

    private void SearchByIntMtrNo(string searchStr) {
      string inlineSQL = @"SELECT distinct shp.UID, L.ID AS ID, L.IntMeterNo AS 'Meter No.', L.PRNo AS PRNo, L.MP AS MP, alias.FullName as 'Road Name',
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', alias.Name as AliasName
FROM dbo.SIGNAL_Location L
   INNER JOIN dbo.ROAD_AliasPR alias ON L.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON L.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON L.FWSegID=fw.ID
WHERE L.IntMeterNo LIKE '%' + @ID + '%'
ORDER BY alias.Name, L.MP
";
      // Same substring match on the meter number; the label shown with the results names the
      // field.
      this.DoSearch(inlineSQL, "Intersection Meter No. = " + searchStr, "@ID", searchStr);
    }

    private void SearchByKWH(string searchStr) {
      string inlineSQL = @"SELECT distinct shp.UID, L.ID AS ID, L.BillableKWH AS 'Billable KWH', L.PRNo AS PRNo, L.MP AS MP, alias.FullName as 'Road Name',
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', alias.Name as AliasName
FROM dbo.SIGNAL_Location L
   INNER JOIN dbo.ROAD_AliasPR alias ON L.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON L.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON L.FWSegID=fw.ID
WHERE L.BillableKWH LIKE '%' + @ID + '%'
ORDER BY alias.Name, L.MP
";
      // The text is matched as a substring, so entering 5 also finds 15 or 250 KWH.
      this.DoSearch(inlineSQL, "Billable KWH = " + searchStr, "@ID", searchStr);
    }

    private void SearchByRate(string searchStr) {
      string inlineSQL = @"SELECT distinct shp.UID, L.ID AS ID, L.BillableRate AS 'Billable Rate', L.PRNo AS PRNo, L.MP AS MP, alias.FullName as 'Road Name',
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', alias.Name as AliasName
FROM dbo.SIGNAL_Location L
   INNER JOIN dbo.ROAD_AliasPR alias ON L.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON L.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON L.FWSegID=fw.ID
WHERE L.BillableRate LIKE '%' + @ID + '%'
ORDER BY alias.Name, L.MP
";
      // Same substring matching as KWH, applied to the rate.
      this.DoSearch(inlineSQL, "Billable Rate = " + searchStr, "@ID", searchStr);
    }

    private void SearchByID(string searchStr) {
      int ID = 0;
      // Text that is not an int, or is 0, returns silently without a search. The parsed int is
      // passed instead of the text, so the WHERE clause compares exact IDs.
      if (int.TryParse(searchStr, out ID) == false) return;
      if (ID == 0) { return; }

      string inlineSQL = @"SELECT distinct shp.UID, L.ID AS ID, L.AgencyID AS 'Agency ID', L.PRNo AS PRNo, L.MP AS MP, alias.FullName as 'Road Name',
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between' , alias.Name as AliasName
FROM dbo.SIGNAL_Location L
   INNER JOIN dbo.ROAD_AliasPR alias ON L.PRNo = alias.PRNo 
   INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON L.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON L.FWSegID=fw.ID 
   LEFT OUTER JOIN dbo.SIGNAL s ON s.LocationID=L.ID 
WHERE L.ID=@ID
ORDER BY L.ID";
      this.DoSearch(inlineSQL, "ID = " + ID.ToString(), "@ID", ID);
    }

    private void SearchByPRNo(string searchStr) {
      int PRNo = 0;
      // Same parse-and-reject steps as SearchByID, for an exact PRNo match.
      if (int.TryParse(searchStr, out PRNo) == false) return;
      if (PRNo == 0) { return; }

      string inlineSQL = @"SELECT distinct shp.UID, L.ID AS ID, L.AgencyID AS 'Agency ID', L.PRNo AS PRNo, L.MP AS MP, alias.FullName as 'Road Name',
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', alias.Name as AliasName
FROM dbo.SIGNAL_Location L
   INNER JOIN dbo.ROAD_AliasPR alias ON L.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON L.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON L.FWSegID=fw.ID
   LEFT OUTER JOIN dbo.SIGNAL s ON s.LocationID=L.ID 
WHERE L.PRNo=@PRNo
ORDER BY alias.Name, L.MP";
      this.DoSearch(inlineSQL, "PRNo = " + PRNo.ToString(), "@PRNo", PRNo);
    }

    private void SearchByRoadName(string searchStr) {
      string searchLabel = "Road Name ";
      // Collects the milepoint ranges of every segment whose alias matches. The primary key is on
      // (FWSegID, Bmp), so the inserts use DISTINCT to avoid duplicate-key failures.
      string tempTableSql = @"CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

      // An index outside 0 to 2 adds no INSERT. #segs then stays empty and the search returns no
      // rows.
      switch (this._SearchOptionComboBox.SelectedIndex) {
        case 0:
          searchLabel += string.Format("contains {0}", searchStr);
          tempTableSql += @"INSERT INTO #segs 
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
          break;
        case 1:
          searchLabel += string.Format(" = {0}", searchStr);
          tempTableSql += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
          break;
        case 2:
          searchLabel += string.Format("starts with {0}", searchStr);
          tempTableSql += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
          break;
      }

      // Keeps signals whose MP lies inside a matching range, with both ends inclusive: a segment
      // from 0.000 to 1.250 includes a signal at MP 1.250. The temp table is dropped in the same
      // batch.
      var inlineSQL = tempTableSql + @"SELECT distinct shp.UID, L.ID AS ID, L.AgencyID AS 'Agency ID', L.PRNo AS PRNo, L.MP AS MP, alias.FullName as 'Road Name',
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', alias.Name as AliasName
FROM dbo.SIGNAL_Location L
   INNER JOIN dbo.ROAD_AliasPR alias ON L.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON L.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON L.FWSegID=fw.ID
   LEFT OUTER JOIN dbo.SIGNAL s ON s.LocationID=L.ID 
   INNER JOIN #segs segs ON segs.FWSegID=L.FWSegID
WHERE segs.Bmp<=L.MP AND segs.Emp>=L.MP
ORDER BY alias.Name, L.MP

DROP TABLE #segs"; 

      // The order of the two Replace calls matters. " M - 21" → "M21", whereas removing spaces
      // first would give "M-21" and leave the dash.
      string roadName = searchStr.Replace(" - ", string.Empty).Replace(" ", string.Empty);
      this.DoSearch(inlineSQL, searchLabel, "@RoadName", roadName);
    }

    private void DoSearch(string inlineSQL, string searchLabel, params object[] parameters) {
      // Every search goes through here as a Selection query; parameters are name and value pairs,
      // such as "@ID" followed by its value.
      this._FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Selection, inlineSQL, searchLabel, parameters);
    }
  }
}
