/*
 * Lets the user pick a search mode and type a value, then builds a matching intersection query and
 * hands it to the embedded FindFeatureControl, which runs it and shows the results. The
 * constructor fills the combo from _SearchByList and restores the last mode from settings.
 * Changing the mode sets _SearchBy, clears the inputs and results, and shows the cross-road field
 * only for road name. The Search button, or Enter in either text box, checks the input and sends
 * it to one of four query builders, each of which swaps in the user feature table and requires
 * Filtered=1 when the layer is filtered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Intersection
{
	public partial class FindIntersectionForm : RSLDCBaseForm
	{
		private enum SearchBy { RoadName, PRNo, PtID, ControlSection };
		/// <summary>
		/// The keys are both the combo items and the text saved in _Settings.SearchBy, and the
		/// SelectedIndexChanged handler looks modes up by combo text, so a key must match the
		/// displayed item exactly.
		/// </summary>
		private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>
													{
														{"Road Name", SearchBy.RoadName},
														{"PRNo", SearchBy.PRNo},
														{"Point ID", SearchBy.PtID},
														{"Control Section", SearchBy.ControlSection}
													};

		private bool _LayerIsFiltered;
		private SearchBy _SearchBy;
		private FindFeatureSettings _Settings;
		private List<string> _SearchOptionHints = new List<string>
													{
														"Find all intersections whose road name (or alias) contains the entered search name",
														"Find all intersections whose road name (or alias) matches the entered search name exactly",
														"Find all intersections whose road name (or alias) starts with the entered search name"
													};
		private string _UserFeatureTableName;

		public FindIntersectionForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
		{
			InitializeComponent();
			//Initialize
			_SearchButton.Image = Resources.find;

			// A filter ID of 0 means no filter; any other value makes every query read
			// _UserFeatureTableName and keep only rows with Filtered=1.
			_LayerIsFiltered = mapLayer.FilterBuilder.ID != 0;
			_UserFeatureTableName = mapLayer.UserFeatureTableName;
			_Settings = settings;
			// Must run before a combo item is selected, because selecting one fires
			// SelectedIndexChanged, which calls _FindFeatureControl.Clear().
			_FindFeatureControl.InitializeControl(mapLayer, _Settings);
			//Initialize combo box.
			foreach (string comboString in _SearchByList.Keys)
			{
				_SearchByComboBox.Items.Add(comboString);
			}
			// Either assignment fires SelectedIndexChanged, which sets _SearchBy and the
			// visibility of the cross-road field, so the form starts in the restored or first
			// mode.
			if (!_Settings.SearchBy.IsNullOrEmpty())
			{
				_SearchByComboBox.SelectedItem = _Settings.SearchBy;
			}
			else
			{
				_SearchByComboBox.SelectedIndex = 0;
			}
		}

		private void Form_Load(object sender, EventArgs e)
		{
			_Settings.HookUpFormState(this);
		}

		private void _SearchButton_Click(object sender, EventArgs e)
		{
			try
			{
				string searchFor = _SearchTextBox.Text.ToSafeString();
				int searchInt = 0;
				// Empty input does nothing and shows no message.
				if (searchFor.IsNullOrEmpty()) return;

				switch (_SearchBy)
				{
					case SearchBy.RoadName:
						SearchByRoadName(searchFor);
						break;
					case SearchBy.PRNo:
						// PRNo and control section must parse to a nonzero int; "abc" or "0"
						// returns silently. Point ID is passed on as text without parsing.
						if (!int.TryParse(searchFor, out searchInt)) return;
						if (searchInt == 0) return;
						SearchByPrNo(searchInt);
						break;
					case SearchBy.ControlSection:
						if (!int.TryParse(searchFor, out searchInt)) return;
						if (searchInt == 0) return;
						SearchByControlSection(searchInt);
						break;
					case SearchBy.PtID:
						SearchByPtID(searchFor);
						break;
					default:
						break;
				}

			}
			catch (Exception err)
			{
				err.DisplayException(this);
			}
		}

		private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
			// The indexer throws if the text is not a key; the catch below shows that to the user.
			_SearchBy = _SearchByList[_SearchByComboBox.Text];
			//settings class
			_Settings.SearchBy = _SearchByComboBox.Text;

			//clear the search text box
			_SearchTextBox.Text = string.Empty;
			_IntersectionTextBox.Text = string.Empty;
			//clear current results
			_FindFeatureControl.Clear();
			//Set the label and example text based on the search by selection
			switch (_SearchBy)
			{
				case SearchBy.RoadName:
					_LabelIntersection.Visible = true;
					_IntersectionTextBox.Visible = true;
					break;
				case SearchBy.PRNo:
					_LabelIntersection.Visible = false;
					_IntersectionTextBox.Visible = false;
					break;
				case SearchBy.ControlSection:
					_LabelIntersection.Visible = false;
					_IntersectionTextBox.Visible = false;
					break;
				case SearchBy.PtID:
					_LabelIntersection.Visible = false;
					_IntersectionTextBox.Visible = false;
					break;
					}
			//set focus to the text box
			_SearchTextBox.Focus();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Selecting all on focus lets new typing replace the previous search.
		/// </summary>
		private void _SearchTextBox_Enter(object sender, EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}

		private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				//check for enter key
				if (e.KeyCode == Keys.Return)
				{
					// Both text boxes share this handler, but the click handler ignores sender and
					// always reads _SearchTextBox, so Enter in the cross-road box searches the
					// main text.
					_SearchButton_Click(sender, EventArgs.Empty);
				}
			}
			catch (Exception err)
			{
				err.DisplayException(this);
			}
		}

		private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Only PRNo and Point ID filter keystrokes; control characters pass so Backspace
				// and Ctrl+V still work, which means pasted text is not filtered.
				if (_SearchBy == SearchBy.PRNo || _SearchBy == SearchBy.PtID)
				{
					//allow only digits and control characters
					if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
					{
						e.Handled = true;
					}
				}
			}
			catch (Exception err)
			{
				err.DisplayException(this);
			}
		}

		private void SearchByControlSection(int ctrlsec)
		{
			// Links each intersection to the segments whose beginning point (BPT) is its PtID,
			// then to their default alias, so a row pairs the intersection with a named segment;
			// DISTINCT drops duplicate rows.
			string sql = "SELECT DISTINCT shp.UID, i.ID AS PointID, a.FullName AS SegmentName, i.Name as IntName" + "\r\n" +
							"FROM dbo.Intersection i" + "\r\n" +
							"	INNER JOIN RSUser.TTK_Intersection_FEA shp ON i.ID=shp.ID" + "\r\n" +
							"	INNER JOIN dbo.FW_Intersection fwI on i.PtID=fwI.PtID" + "\r\n" +
							"	INNER JOIN dbo.FW_FWSegMst fSeg on i.PtID=fSeg.BPT" + "\r\n" +
							"	INNER JOIN dbo.ROAD_Segment s on fSeg.ID=s.FWSegID" + "\r\n" +
							"	INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID" + "\r\n" +
							"WHERE a.IsDefault=1 AND fSeg.ControlSection=@ctrlsec";

			if (_LayerIsFiltered)
			{
				// The filter swap happens before ORDER BY is appended, so the added condition
				// stays inside the WHERE clause.
				sql = sql.Replace("RSUser.TTK_Intersection_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";
			}

			sql += " ORDER BY a.FullName";

			string extraInfo = string.Format("Control Section = {0}", ctrlsec);
			// The trailing arguments are a parameter name followed by its value.
			_FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, sql, extraInfo, "@ctrlsec", ctrlsec);
		}

		private void SearchByPtID(string ptID)
		{
			string sql = "SELECT shp.UID, i.ID AS PointID, i.Name" + "\r\n" +
							"FROM dbo.Intersection i" + "\r\n" +
							"	INNER JOIN RSUser.TTK_Intersection_FEA shp ON i.ID=shp.ID" + "\r\n" +
							"WHERE i.PtID=@ID";

			if (_LayerIsFiltered)
			{
				sql = sql.Replace("RSUser.TTK_Intersection_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";
			}

			string extrainfo = "Point ID = " + ptID;
			_FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, sql, extrainfo, "@ID", ptID);
		}

		private void SearchByPrNo(int prNo)
		{
			string sql = "SELECT shp.UID, i.ID AS PointID, i.Name, fwI.MP" + "\r\n" +
							"FROM dbo.Intersection i" + "\r\n" +
							"	INNER JOIN RSUser.TTK_Intersection_FEA shp ON i.ID=shp.ID" + "\r\n" +
							"	INNER JOIN dbo.FW_Intersection fwI on i.PtID=fwI.PtID" + "\r\n" +
							"WHERE fwI.PRNo=@PRNo";

			if (_LayerIsFiltered)
			{
				sql = sql.Replace("RSUser.TTK_Intersection_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";
			}

			// Results are listed in mile-point order along the route.
			sql += " ORDER BY fwI.MP";

			string extraInfo = "PRNo = " + prNo;
			_FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, sql, extraInfo, "@PRNo", prNo);
		}

		private void SearchByRoadName(string roadSearchStr)
		{
			string intNameSearchStr = _IntersectionTextBox.Text.ToSafeString();
			string extraInfo = "Road Name ";
			string sql = "SELECT DISTINCT shp.UID, i.ID AS PointID, a.FullName AS SegmentName, i.Name as IntName" + "\r\n";
			sql += "FROM dbo.Intersection i" + "\r\n";
			sql += "	INNER JOIN RSUser.TTK_Intersection_FEA shp ON i.ID=shp.ID" + "\r\n";
			sql += "	INNER JOIN dbo.FW_Intersection fwI on i.PtID=fwI.PtID" + "\r\n";
			sql += "	INNER JOIN dbo.FW_FWSegMst fSeg on i.PtID=fSeg.BPT" + "\r\n";
			sql += "	INNER JOIN dbo.ROAD_Segment s on fSeg.ID=s.FWSegID" + "\r\n";
			sql += "	INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID" + "\r\n" ;
			sql += "WHERE a.IsDefault=1 AND REPLACE(REPLACE(i.Name, '-', ''), ' ', '') LIKE '%' + @RoadName + '%' ";
			//Below applies intersection name search. Intersection name field must contain what the user has typed.
			if (!intNameSearchStr.IsNullOrEmpty())
			{
				// The cross-road text is matched against the unstripped i.Name, so here hyphens
				// and spaces must agree.
				sql += "AND i.Name LIKE '%' + @IntName + '%'";
			}
			// Comes after the optional IntName clause and before ORDER BY so that " AND
			// shp.Filtered=1" joins the WHERE clause.
			if (_LayerIsFiltered)
			{
				sql = sql.Replace("RSUser.TTK_Intersection_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";
			}

			sql += " ORDER BY a.FullName";

			string filteredSearchStr = roadSearchStr.Replace("-", string.Empty).Replace(" ", string.Empty);
			// Parameters alternate name, value; @IntName is added only when its clause was added,
			// so the SQL and the list always agree.
			List<object> parms = new List<object>{"@RoadName", filteredSearchStr};
			if (!intNameSearchStr.IsNullOrEmpty())
			{
				parms.Add("@IntName");
				parms.Add(intNameSearchStr);
			}
			_FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, sql, extraInfo, parms.ToArray());
		}
	}
}
