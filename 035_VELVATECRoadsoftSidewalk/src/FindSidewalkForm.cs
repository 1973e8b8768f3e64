/*
 * A search dialog finds sidewalks by road name, PR number or Roadsoft ID, builds the matching SQL
 * and hands it to the embedded FindFeatureControl, which runs it as a home search and fills the
 * results grid. The constructor fills the search-by list and selects the saved or first entry.
 * That raises the selection handler, which sets _SearchBy, writes the choice back to the settings
 * and shows the match-option controls only for road names. Search or Return dispatches on
 * _SearchBy to one of three query builders, each ending in DoSearch, and handler exceptions are
 * shown through CommonUtils.DisplayException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sidewalk.Properties;

namespace VELVATEC.Roadsoft.Sidewalk
{
	public partial class FindSidewalkForm : RSLDCBaseForm
	{
		/// <summary>
		/// Maps from the combo box display value to the class of search to perform
		/// </summary>
		private enum SearchBy
		{ RoadName, PRNumber, RoadsoftID };

		/// <summary>
		/// The keys are the exact combo box texts, because the selection handler looks up
		/// _SearchByComboBox.Text here; a saved SearchBy string that no longer matches a key falls
		/// back to the first entry in the constructor.
		/// </summary>
		private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>() {
			{ "Road Name", SearchBy.RoadName},
			{ "PRNo", SearchBy.PRNumber},
			{ "Roadsoft ID", SearchBy.RoadsoftID}
		};


		#region Fields

		private SearchBy _SearchBy;

		private FindFeatureSettings _Settings;

		/// <summary>
		/// Indexed by the option combo's SelectedIndex, so the order must stay in step with the
		/// cases in SearchByRoadName: 0 contains, 1 exact, 2 starts with.
		/// </summary>
		List<string> _SearchOptionHints = new List<string>()
		{
			"Find all sidewalks whose road name (or alias) contains the entered search name",
			"Find all sidewalks whose road name (or alias) matches the entered search name exactly",
			"Find all sidewalks whose road name (or alias) starts with the entered search name",
		};

		#endregion

		#region Constructors

		public FindSidewalkForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
		{
			InitializeComponent();
			_SearchButton.Image = Shared.Properties.Resources.find;

			_Settings = settings;

			_FindFeatureControl.InitializeControl(mapLayer, _Settings);

			foreach (string searchBy in _SearchByList.Keys) {
				_SearchByComboBox.Items.Add(searchBy);
			}

			// The option index chosen here drives both the hint text and which WHERE clause
			// SearchByRoadName builds.
			_SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;


			// Load up _Settings
			if (!_Settings.SearchBy.IsNullOrEmpty()) {
				// An unknown stored string leaves SelectedIndex at -1, hence the fallback to 0.
				// Making a selection also raises the selection handler, which is what first sets
				// _SearchBy.
				_SearchByComboBox.SelectedItem = _Settings.SearchBy;

				if (_SearchByComboBox.SelectedIndex == -1) {
					_SearchByComboBox.SelectedIndex = 0;
				}
			} else {
				_SearchByComboBox.SelectedIndex = 0;
			}
		}

		#endregion

		#region Event Handlers

		private void Form_Load(object sender, EventArgs e)
		{
			_Settings.HookUpFormState(this);
		}

		private void _SearchButton_Click(object sender, EventArgs e)
		{
			try {
				// Empty text ends the search silently, with no message.
				string searchText = _SearchTextBox.Text.ToSafeString();
				if (searchText.IsNullOrEmpty()) return;

				// There is no default case, so a value outside the three cases does nothing.
				switch (_SearchBy) {
					case SearchBy.RoadName:
						SearchByRoadName(searchText);
						break;
					case SearchBy.PRNumber:
						SearchByPRNo(searchText);
						break;
					case SearchBy.RoadsoftID:
						SearchByID(searchText);
						break;
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The DropDownList style keeps Text equal to one of the _SearchByList keys.
			_SearchBy = _SearchByList[_SearchByComboBox.Text];
			_Settings.SearchBy = _SearchByComboBox.Text;

			_SearchOptionHintLabel.Visible = _SearchBy == SearchBy.RoadName;
			_SearchOptionComboBox.Visible = _SearchBy == SearchBy.RoadName;

			// Clear out previous search text
			_SearchTextBox.Text = string.Empty;
			_SearchTextBox.Focus();
		}

		private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try {
				// An index outside 0–2 throws, and the catch reports it.
				_SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			try {
				// Return reuses the button handler, so both paths share the empty-text check and
				// the exception reporting.
				if (e.KeyCode == Keys.Return) {
					_SearchButton_Click(sender, EventArgs.Empty);
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			try {
				// This filters keystrokes only. SearchByID and SearchByPRNo still drop any text
				// that fails int.TryParse.
				if (_SearchBy == SearchBy.PRNumber || _SearchBy == SearchBy.RoadsoftID) {
					if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))) {
						e.Handled = true;
					}
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion

		#region Search Methods

		private void SearchByID(string searchStr)
		{
			int searchID = 0;

			// See if this was a number (potential ID)
			if (!int.TryParse(searchStr, out searchID)) return;

			// If the number was 0 then stop
			if (searchID == 0) return;

			// Inner joins return only sidewalks that have an alias, a shape row, a segment and a
			// side-of-street code.
			string inlineSQL = @"SELECT shp.UID, s.ID, s.BMP, s.EMP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', zSOS.Description as 'Side' 
FROM dbo.Sidewalk s 
   INNER JOIN dbo.ROAD_AliasPR alias ON s.PRNo = alias.PRNo 
   INNER JOIN RSUser.TTK_Sidewalk_FEA shp ON s.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON s.FWSegID=fw.ID 
   INNER JOIN dbo.zlkSidewalk_SideOfStreet zSOS ON s.SideOfStreetID=zSOS.Code 
WHERE s.ID=@ID
ORDER BY s.ID";

			// Execute the search
			DoSearch(inlineSQL, "ID = " + searchID, "@ID", searchID);
		}

		/// <summary>
		/// The same rules as SearchByID apply: non-numeric input and zero do nothing.
		/// </summary>
		private void SearchByPRNo(string searchStr)
		{
			int searchNo = 0;

			// See if this was a number (potential PRNo)
			if (!int.TryParse(searchStr, out searchNo)) return;

			// If the number was 0 then stop
			if (searchNo == 0) return;

			string inlineSQL = @"SELECT shp.UID, s.ID, s.BMP, s.EMP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', zSOS.Description as 'Side'
FROM dbo.Sidewalk s
   INNER JOIN dbo.ROAD_AliasPR alias ON s.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Sidewalk_FEA shp ON s.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON s.FWSegID=fw.ID
   INNER JOIN dbo.zlkSidewalk_SideOfStreet zSOS ON s.SideOfStreetID=zSOS.Code
WHERE s.PRNo=@PRNo
ORDER BY alias.Name, s.BMP, zSOS.Description";

			// Execute the search
			DoSearch(inlineSQL, "PRNo = " + searchNo, "@PRNo", searchNo);
		}

		private void SearchByRoadName(string searchStr)
		{
			string infoMsg = "Road Name ";
			string createTempSQL = "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";
			// The selected option picks the alias filter. Any other index appends no INSERT, so
			// #segs stays empty and the search returns no rows.
			switch (_SearchOptionComboBox.SelectedIndex)
			{
			case 0:
				infoMsg += $"contains {searchStr}";
				createTempSQL += @"INSERT INTO #segs 
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
				break;
			case 1:
				infoMsg += $" = {searchStr}";
				createTempSQL += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
				break;
			case 2:
				infoMsg += $"starts with {searchStr}";
				createTempSQL += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
				break;
			}

			// A sidewalk matches when its BMP lies inside a matched segment's Bmp–Emp range on the
			// same FWSegID. With a segment at 1.000–2.500, a BMP of 2.500 matches and 2.600 does
			// not; EMP is not tested.
			createTempSQL += @"SELECT shp.UID, s.ID,s.PRNo, s.BMP, s.EMP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', zSOS.Description as 'Side'
FROM dbo.Sidewalk s
   INNER JOIN dbo.ROAD_AliasPR alias ON s.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Sidewalk_FEA shp ON s.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON s.FWSegID=fw.ID
   INNER JOIN dbo.zlkSidewalk_SideOfStreet zSOS ON s.SideOfStreetID=zSOS.Code
   INNER JOIN #segs segs ON s.FWSegID=segs.FWSegID
WHERE segs.Bmp<=s.BMP AND segs.Emp>=s.BMP
ORDER BY alias.Name, s.BMP, zSOS.Description

DROP TABLE #segs";

			// Search string used to search the sidewalk view
			string viewSearchRoadName = searchStr.Replace(" - ", string.Empty).Replace(" ", string.Empty);

			// Before matching, " - " and every space are stripped from the search text, so "US -
			// 23" becomes "US23" and "N Main St" becomes "NMainSt".
			DoSearch(createTempSQL, infoMsg, "@RoadName", viewSearchRoadName);
		}

		/// <summary>
		/// Executes the specified inlineSQL and populates the results grid.
		/// </summary>
		/// <param name="inlineSQL">Inline SQL to execute for the home search</param>
		/// <param name="searchLabel">Friendly label from search results</param>
		/// <param name="parameters">Params to pass to the home search</param>
		private void DoSearch(string inlineSQL, string searchLabel, params object[] parameters)
		{
			// The parameters are passed flat as name/value pairs, for example "@ID", 123.
			_FindFeatureControl.DoSearch(FindFeatureControl.QueryType.HomeSearch, inlineSQL, searchLabel, parameters);
		}

#endregion
	}
}
