/*
 * Runs a driveway search dialog: the user picks a search mode, enters a value (plus optional
 * milepoints for the two milepoint modes) and presses Search or Enter, and the form builds a
 * parameterized SQL query for that mode and hands it to the embedded FindFeatureControl, which
 * runs it and shows the results. The chosen mode's display text is stored in the
 * FindFeatureSettings passed in and restored on the next construction. Changing the mode clears
 * the inputs and results and shows only the controls that mode uses. Key filters on the text boxes
 * keep numeric modes and milepoint boxes to digits.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;

using DALRINOR.Roadsoft.Shared;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;


using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Driveway {
   public class FindDrivewayForm : RSLDCBaseForm {

      /// <summary>
      /// Search modes; the chosen one is kept in _SearchBy and decides both which inputs are
      /// visible and which query _SearchButton_Click builds.
      /// </summary>
      enum SearchBy { RoadName, PRNumber, Name, Parcel, RoadsoftID, PRNoMP, ControlSection, CSMP }
      /// <summary>
      /// Maps combo box display text to a mode; _SearchByComboBox_SelectedIndexChanged looks up by
      /// the combo's Text, so the items added from these keys must match them exactly.
      /// </summary>
      static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>() {
         { "Road Name", SearchBy.RoadName },{ "PRNo", SearchBy.PRNumber },{ "PRNo/MPs", SearchBy.PRNoMP },
         { "Name", SearchBy.Name },{ "Parcel", SearchBy.Parcel },{ "Roadsoft ID", SearchBy.RoadsoftID },
         { "Control Section", SearchBy.ControlSection },{ "Control Section/MPs", SearchBy.CSMP},
      };

      /// <summary>
      /// Indexed by the road name option combo's SelectedIndex, so its order must match
      /// ROADNAME_SEARCHOPTION_LIST and the case 0/1/2 branches of SearchByRoadName (contains,
      /// exact, starts with).
      /// </summary>
      List<string> _SearchOptionHints = new List<string>() { "Find all driveways whose road name (or alias) contains the entered search name", 
         "Find all driveways whose road name (or alias) matches the entered search name exactly",
         "Find all driveways whose road name (or alias) starts with the entered search name" };
      /// <summary>
      /// Until the first mode selection fires, this holds the enum's first value, RoadName.
      /// </summary>
      SearchBy _SearchBy;

      FindFeatureSettings _Settings;

      #region Constructors

      /// <summary>
      /// Order matters: controls must exist before use, _Settings must be set before any selection
      /// because the mode handler writes to it, and the feature control must be initialized before
      /// a selection calls its Clear().
      /// </summary>
      public FindDrivewayForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings) {
         InitializeComponent();

         _SearchButton.Image = Shared.Properties.Resources.find;

         _Settings = settings;
         _FindFeatureControl.InitializeControl(mapLayer, _Settings);

         foreach (string key in _SearchByList.Keys)
            _SearchByComboBox.Items.Add(key);

         // Binding the list selects its first entry, which fires the option handler and fills the
         // hint label.
         _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;

         if (!_Settings.SearchBy.IsNullOrEmpty()) {
            // If the stored text is no longer one of the items, SelectedIndex stays -1 and the
            // next line falls back to the first mode.
            _SearchByComboBox.SelectedItem = _Settings.SearchBy;
            if (_SearchByComboBox.SelectedIndex == -1) _SearchByComboBox.SelectedIndex = 0;
         } else
            _SearchByComboBox.SelectedIndex = 0;
      }


      #endregion

      private void Form_Load(object sender, EventArgs e) {
         _Settings.HookUpFormState(this);
      }

      /// <summary>
      /// Filters milepoint text boxes: only backspace, digits and one decimal point get through;
      /// other keys are swallowed.
      /// </summary>
      private void _MilepointTextBox_KeyPress(object sender, KeyPressEventArgs e) {
         try {
            if (e.KeyChar != 0x8 && !char.IsDigit(e.KeyChar) && e.KeyChar != '.') {
               e.Handled = true;
               return;
            }

            TextBox textbox = sender as TextBox;
            if (textbox == null)
               return;

            // With text selected the key replaces the selection, so the length limits below are
            // skipped.
            if (textbox.SelectionLength > 0)
               return;

            string text = textbox.Text;

            int indexOfDecimal = text.IndexOf('.');

            // Length limits count the whole text, not the caret position: "123456" blocks a
            // seventh digit, while "12.345" (6 chars) still accepts digits until the text is 9
            // long.
            if (char.IsDigit(e.KeyChar)) {
               if (indexOfDecimal > -1)
                  e.Handled = text.Length >= 9;   // XXXX.XXX points.
               else
                  e.Handled = text.Length >= 6;   // XXXX. points.
            }

            if (e.KeyChar == '.' && indexOfDecimal > -1)
               e.Handled = true;

         } catch (Exception ex) {
            ex.DisplayException(this);
         }
      }

      /// <summary>
      /// Dispatches the search text to the query builder for the current mode; empty input does
      /// nothing.
      /// </summary>
      private void _SearchButton_Click(object sender, EventArgs e) {
         try {
            int controlsec = 0;
            // bmp and emp are always assigned by TryParse in the milepoint branches, which leave 0
            // on failure; a 0 ending milepoint is later widened to 999.999.
            decimal bmp, emp = -1.0m;
            string SearchString = _SearchTextBox.Text.ToSafeString();
            if (SearchString.IsNullOrEmpty())
               return;

            switch (_SearchBy) {
               case SearchBy.RoadName:
                  SearchByRoadName(SearchString);
                  break;
               case SearchBy.PRNumber:
                  SearchByPRNumber(SearchString);
                  break;
               case SearchBy.Name:
                  SearchByDrivewayName(SearchString);
                  break;
               case SearchBy.Parcel:
                  SearchByParcel(SearchString);
                  break;
               case SearchBy.RoadsoftID:
                  SearchByID(SearchString);
                  break;
               case SearchBy.ControlSection:
                  SearchByControlSection(SearchString);
                  break;
               case SearchBy.CSMP:
                  if (!int.TryParse(SearchString, out controlsec))
                     return;
                  // An unparsable milepoint is reset to "0.000" in the box and searched as 0, e.g.
                  // "abc" in the BMP box searches from milepoint 0.
                  if (!decimal.TryParse(_BMPTextBox.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out bmp)) {
                     _BMPTextBox.Text = "0.000";
                  }
                  if (!decimal.TryParse(_EMPTextBox.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out emp)) {
                     _EMPTextBox.Text = "0.000";
                  }
                  // Checked after the milepoint boxes are normalized, so a zero number still
                  // rewrites invalid milepoint text before the search is abandoned.
                  if (controlsec == 0)
                     return;
                  SearchByControlSectionMilepoints(controlsec, bmp, emp);
                  break;
               case SearchBy.PRNoMP:
                  // In this branch controlsec holds the PR number, not a control section.
                  if (!int.TryParse(SearchString, out controlsec))
                     return;
                  if (!decimal.TryParse(_BMPTextBox.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out bmp)) {
                     _BMPTextBox.Text = "0.000";
                  }
                  if (!decimal.TryParse(_EMPTextBox.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out emp)) {
                     _EMPTextBox.Text = "0.000";
                  }
                  if (controlsec == 0)
                     return;
                  SearchByPrNoMP(controlsec, bmp, emp);
                  break;
            }
         } catch (Exception ex) {
            ex.DisplayException(this);
         }
      }

      /// <summary>
      /// Switching modes resets search text, milepoints, labels and previous results, hides the
      /// optional controls, then shows only those the new mode needs; the text is stored in
      /// _Settings so the constructor can restore it.
      /// </summary>
      private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e) {
         try {
            // Throws KeyNotFoundException if the combo text is not a key; the catch below displays
            // it.
            _SearchBy = _SearchByList[_SearchByComboBox.Text];
            _Settings.SearchBy = _SearchByComboBox.Text;

            _SearchTextBox.Text = string.Empty;
            _BMPLabel.Visible = false; _BMPLabel.Text = "Beginning Mile Point:";
            _EMPLabel.Visible = false; _EMPLabel.Text = "Ending Mile Point:";
            _BMPTextBox.Visible = false; _EMPTextBox.Visible = false;
            _BMPTextBox.Text = string.Empty; _EMPTextBox.Text = string.Empty;
            _FindFeatureControl.Clear();
            _SearchOptionHintLabel.Visible = false;
            _SearchOptionComboBox.Visible = false;

            switch (_SearchBy) {
               case SearchBy.RoadName:
                  _SearchOptionHintLabel.Visible = true;
                  _SearchOptionComboBox.Visible = true;
                  break;
               case SearchBy.CSMP:
                  _BMPLabel.Visible = true; _EMPLabel.Visible = true;
                  _BMPTextBox.Visible = true; _EMPTextBox.Visible = true;
                  // The control section mode relabels the milepoint boxes because they bound the
                  // segment's CSBmp and CSEmp, not the driveway milepoint.
                  _BMPLabel.Text = "CS Bmp >= :"; _EMPLabel.Text = "CS Emp <= :";
                  break;
               case SearchBy.PRNoMP:
                  _BMPLabel.Visible = true; _EMPLabel.Visible = true;
                  _BMPTextBox.Visible = true; _EMPTextBox.Visible = true;
                  break;
               default:
                  break;
            }

            _SearchTextBox.Focus();
         } catch (Exception ex) {
            ex.DisplayException(this);
         }
      }

      private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e) {
         try {
            // SelectedIndex of -1 would throw an out-of-range exception, which the catch displays.
            _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];
         } catch (Exception ex) {
            ex.DisplayException(this);
         }
      }

      /// <summary>
      /// Also wired to the BMP and EMP boxes in InitializeComponent, so Enter in any of the three
      /// runs the search.
      /// </summary>
      private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e) {
         try {
            if (e.KeyCode == Keys.Return) {
               _SearchButton_Click(sender, EventArgs.Empty);
            }
         } catch (Exception ex) {
            ex.DisplayException(this);
         }
      }

      /// <summary>
      /// For numeric modes only digits and control characters such as backspace are let through;
      /// the search methods still parse the text and stop if it is not an integer.
      /// </summary>
      private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e) {
         try {
            if ((_SearchBy == SearchBy.PRNumber) || (_SearchBy == SearchBy.PRNoMP) || 
               (_SearchBy == SearchBy.ControlSection) || (_SearchBy == SearchBy.RoadsoftID)) {
               if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                  e.Handled = true;
            }
         } catch (Exception ex) {
            ex.DisplayException(this);
         }
      }

      /// <summary>
      /// Lists every driveway on freeway segments of one control section, ordered by segment start
      /// then driveway milepoint.
      /// </summary>
      private void SearchByControlSection(string searchStr) {
         int ctrlsec = 0;
         if (!int.TryParse(searchStr, out ctrlsec))
            return;
         // Only negatives are rejected here, so a control section of 0 is still searched.
         if (ctrlsec < 0) return;

         string sql = @"SELECT shp.UID, d.ID, fw.ControlSection, fw.CSBmp, fw.CSEmp, d.PRNo, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name'
FROM dbo.Driveway d
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID
WHERE fw.ControlSection=@CS
ORDER BY fw.CSBmp, d.MP";
         string desc = string.Format("Control Section = {0}", ctrlsec);

         DoSearch(sql, desc, "@CS", ctrlsec);
      }
      /// <summary>
      /// Finds driveways whose whole freeway segment lies inside the given control section
      /// milepoint range.
      /// </summary>
      private void SearchByControlSectionMilepoints(int ctrlsec, decimal BMP, decimal EMP) {
         // A zero ending milepoint means no upper bound: BMP 1.5 with EMP 0 searches CSBmp >= 1.5
         // and CSEmp <= 999.999.
         if (EMP == 0.000m) EMP = 999.999m;

         string sql = @"SELECT shp.UID, d.ID, fw.ControlSection, fw.CSBmp, fw.CSEmp, d.PRNo, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name'
FROM dbo.Driveway d
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID
WHERE fw.ControlSection=@CS AND 
   (fw.CSBmp>=@BMP AND fw.CSEmp<=@EMP)
ORDER BY fw.CSBmp, d.MP";
         string desc = string.Format("Control Section = {0} CSBMP>={1} and CSEMP<={2}", ctrlsec, BMP.ToString("0.000"), EMP.ToString("0.000"));

         DoSearch(sql, desc, "@CS", ctrlsec, "@BMP", BMP, "@EMP", EMP);
      }
      /// <summary>
      /// Matches driveway descriptions containing the text; the value stays a parameter and the
      /// wildcards are added in SQL.
      /// </summary>
      private void SearchByDrivewayName(string searchStr) {
         string sql = @"SELECT shp.UID, d.ID, d.PRNo, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name'
FROM dbo.Driveway d
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID
WHERE d.sDesc LIKE '%' + @DName + '%'
ORDER BY alias.Name, d.MP";
         DoSearch(sql, "Driveway Name contains " + searchStr, "@DName", searchStr);
      }

      private void SearchByID(string searchStr) {
         int searchInt = 0;
         if (!int.TryParse(searchStr, out searchInt))
            return;

         // An ID of 0 is treated as no search.
         if (searchInt == 0) return;

         string sql = @"SELECT shp.UID, d.ID, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name' 
FROM dbo.Driveway d 
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo 
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID 
WHERE d.ID=@ID
ORDER BY d.ID";
         DoSearch(sql, "ID = " + searchInt.ToString(), "@ID", searchInt);
      }

      /// <summary>
      /// Same contains match as the name search, but on the parcel number column.
      /// </summary>
      private void SearchByParcel(string searchStr) {
         string sql = @"SELECT shp.UID, d.ID, d.PRNo, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name'
FROM dbo.Driveway d
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID
WHERE d.ParcelNum LIKE '%' + @Parcel + '%'
ORDER BY alias.Name, d.MP";
         DoSearch(sql, "Parcel # contains " + searchStr, "@Parcel", searchStr);
      }

      /// <summary>
      /// Unlike the control section variant, this filters on the driveway's own milepoint; BETWEEN
      /// is inclusive, so PR 12 with 2.000 and 0 returns MPs from 2.000 through 999.999.
      /// </summary>
      private void SearchByPrNoMP(int prNo, decimal BMP, decimal EMP) {
         if (EMP == 0.000m) EMP = 999.999m;
         string sql = @"SELECT shp.UID, d.ID, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name'
FROM dbo.Driveway d
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID
WHERE d.PRNo=@PRNo AND (d.MP BETWEEN @BMP AND @EMP)
ORDER BY alias.Name, d.PRNo, d.MP";
         string description = "PRNo = " + prNo + " between " + BMP.ToString("0.000") + " and " + EMP.ToString("0.000");
         DoSearch(sql, description, "@PRNo", prNo, "@BMP", BMP, "@EMP", EMP);
      }

      /// <summary>
      /// Lists all driveways on one PR number; 0 or unparsable text does nothing.
      /// </summary>
      private void SearchByPRNumber(string searchStr) {
         int searchInt = 0;
         if (!int.TryParse(searchStr, out searchInt))
            return;

         if (searchInt == 0) return;

         string sql = @"SELECT shp.UID, d.ID, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name'
FROM dbo.Driveway d
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID
WHERE d.PRNo=@PRNo
ORDER BY alias.Name, d.PRNo, d.MP";
         DoSearch(sql, "PRNo = " + searchInt.ToString(), "@PRNo", searchInt);
      }

      /// <summary>
      /// Sends one batch: creates temp table #segs, fills it with road segments (and their
      /// milepoint span) that have any alias matching the text by the chosen option, selects
      /// driveways on those freeway segments whose MP lies within a matching span, then drops the
      /// table.
      /// </summary>
      private void SearchByRoadName(string searchStr) {
         string description = "Road Name ";

         string sql = @"CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

         // An index outside 0 to 2 adds no INSERT, so #segs stays empty and the search returns no
         // rows.
         switch (_SearchOptionComboBox.SelectedIndex) {
            case 0:
               description += "contains " + searchStr;
               sql += 
@"INSERT INTO #segs 
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
               break;
            case 1:
               description += " = " + searchStr;
               sql += 
@"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
               break;
            case 2:
               description += "starts with " + searchStr;
               sql += 
@"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
               break;
         }
         sql +=
@"SELECT shp.UID, d.ID, d.PRNo, d.MP, alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', d.ParcelNum, d.sDesc as 'Driveway Name'
FROM dbo.Driveway d
   INNER JOIN dbo.ROAD_AliasPR alias ON d.PRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Driveway_FEA shp ON d.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON d.FWSegID=fw.ID
   INNER JOIN #segs segs ON d.FWSegID=segs.FWSegID
WHERE segs.Bmp<=d.MP AND segs.Emp>=d.MP
ORDER BY alias.Name, d.MP

DROP TABLE #segs";
         // Strips " - " and then all spaces before binding, e.g. "Main - St North" becomes
         // "MainStNorth"; the description keeps the text as typed.
         string searchName = searchStr.Replace(" - ", "").Replace(" ", "");

         DoSearch(sql, description, "@RoadName", searchName);
      }

      #region Private member methods

      private void DoSearch(string inlineSQL, string searchLabel, params object[] parameters) {
         _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Location, inlineSQL, searchLabel, parameters);
      }

      #endregion

      #region Designer Stuff

      /// <summary>
      /// Disposes designer-managed components before the base form cleanup.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the layout: a search table on top (mode label, then mode combo, search text, road
      /// name option and Search button in row 1, BMP and EMP rows, hint label spanning the last
      /// row) over the results control, and wires all event handlers.
      /// </summary>
      private void InitializeComponent() {
         this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this._TableLayoutPanelSearch = new System.Windows.Forms.TableLayoutPanel();
         this._BMPLabel = new System.Windows.Forms.Label();
         this._BMPTextBox = new System.Windows.Forms.TextBox();
         this._SearchOptionHintLabel = new System.Windows.Forms.Label();
         this._LabelSearchBy = new System.Windows.Forms.Label();
         this._SearchByComboBox = new System.Windows.Forms.ComboBox();
         this._SearchTextBox = new System.Windows.Forms.TextBox();
         this._SearchButton = new System.Windows.Forms.Button();
         this._SearchOptionComboBox = new System.Windows.Forms.ComboBox();
         this._EMPLabel = new System.Windows.Forms.Label();
         this._EMPTextBox = new System.Windows.Forms.TextBox();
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
         this._TableLayoutPanelSearch.ColumnCount = 4;
         this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
         this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
         this._TableLayoutPanelSearch.Controls.Add(this._BMPLabel, 0, 2);
         this._TableLayoutPanelSearch.Controls.Add(this._BMPTextBox, 1, 2);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionHintLabel, 0, 4);
         this._TableLayoutPanelSearch.Controls.Add(this._LabelSearchBy, 0, 0);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchByComboBox, 0, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchTextBox, 1, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchButton, 3, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionComboBox, 2, 1);
         this._TableLayoutPanelSearch.Controls.Add(this._EMPLabel, 0, 3);
         this._TableLayoutPanelSearch.Controls.Add(this._EMPTextBox, 1, 3);
         this._TableLayoutPanelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
         this._TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
         this._TableLayoutPanelSearch.RowCount = 5;
         this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this._TableLayoutPanelSearch.Size = new System.Drawing.Size(686, 107);
         this._TableLayoutPanelSearch.TabIndex = 0;
         // 
         // _BMPLabel
         // 
         this._BMPLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._BMPLabel.AutoSize = true;
         this._BMPLabel.Location = new System.Drawing.Point(33, 48);
         this._BMPLabel.Name = "_BMPLabel";
         this._BMPLabel.Size = new System.Drawing.Size(106, 13);
         this._BMPLabel.TabIndex = 7;
         this._BMPLabel.Text = "Beginning Mile Point:";
         // 
         // _BMPTextBox
         // 
         this._BMPTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this._BMPTextBox.Location = new System.Drawing.Point(145, 45);
         this._BMPTextBox.MaxLength = 255;
         this._BMPTextBox.Name = "_BMPTextBox";
         this._BMPTextBox.Size = new System.Drawing.Size(60, 20);
         this._BMPTextBox.TabIndex = 8;
         this._BMPTextBox.Text = "0.0";
         this._BMPTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyDown);
         this._BMPTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._MilepointTextBox_KeyPress);
         // 
         // _SearchOptionHintLabel
         // 
         this._SearchOptionHintLabel.AutoSize = true;
         this._TableLayoutPanelSearch.SetColumnSpan(this._SearchOptionHintLabel, 4);
         this._SearchOptionHintLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
         this._SearchOptionHintLabel.Location = new System.Drawing.Point(3, 94);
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
         this._SearchByComboBox.Size = new System.Drawing.Size(136, 21);
         this._SearchByComboBox.TabIndex = 1;
         this._SearchByComboBox.TabStop = false;
         this._SearchByComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchByComboBox_SelectedIndexChanged);
         // 
         // _SearchTextBox
         // 
         this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this._SearchTextBox.Location = new System.Drawing.Point(145, 17);
         this._SearchTextBox.MaxLength = 255;
         this._SearchTextBox.Name = "_SearchTextBox";
         this._SearchTextBox.Size = new System.Drawing.Size(183, 20);
         this._SearchTextBox.TabIndex = 2;
         this._SearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyDown);
         this._SearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._SearchTextBox_KeyPress);
         // 
         // _SearchButton
         // 
         this._SearchButton.AutoSize = true;
         this._SearchButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._SearchButton.Location = new System.Drawing.Point(458, 16);
         this._SearchButton.Name = "_SearchButton";
         this._SearchButton.Size = new System.Drawing.Size(67, 23);
         this._SearchButton.TabIndex = 3;
         this._SearchButton.TabStop = false;
         this._SearchButton.Text = "Search";
         this._SearchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._SearchButton.UseVisualStyleBackColor = true;
         this._SearchButton.Click += new System.EventHandler(this._SearchButton_Click);
         // 
         // _SearchOptionComboBox
         // 
         this._SearchOptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._SearchOptionComboBox.FormattingEnabled = true;
         this._SearchOptionComboBox.Location = new System.Drawing.Point(334, 16);
         this._SearchOptionComboBox.Name = "_SearchOptionComboBox";
         this._SearchOptionComboBox.Size = new System.Drawing.Size(118, 21);
         this._SearchOptionComboBox.TabIndex = 5;
         this._SearchOptionComboBox.TabStop = false;
         this._SearchOptionComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchOptionComboBox_SelectedIndexChanged);
         // 
         // _EMPLabel
         // 
         this._EMPLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._EMPLabel.AutoSize = true;
         this._EMPLabel.Location = new System.Drawing.Point(47, 74);
         this._EMPLabel.Name = "_EMPLabel";
         this._EMPLabel.Size = new System.Drawing.Size(92, 13);
         this._EMPLabel.TabIndex = 9;
         this._EMPLabel.Text = "Ending Mile Point:";
         // 
         // _EMPTextBox
         // 
         this._EMPTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this._EMPTextBox.Location = new System.Drawing.Point(145, 71);
         this._EMPTextBox.MaxLength = 255;
         this._EMPTextBox.Name = "_EMPTextBox";
         this._EMPTextBox.Size = new System.Drawing.Size(60, 20);
         this._EMPTextBox.TabIndex = 10;
         this._EMPTextBox.Text = "0.0";
         this._EMPTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyDown);
         this._EMPTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._MilepointTextBox_KeyPress);
         // 
         // _FindFeatureControl
         // 
         this._FindFeatureControl.Dock = System.Windows.Forms.DockStyle.Fill;
         this._FindFeatureControl.Location = new System.Drawing.Point(3, 116);
         this._FindFeatureControl.Name = "_FindFeatureControl";
         this._FindFeatureControl.Size = new System.Drawing.Size(686, 241);
         this._FindFeatureControl.TabIndex = 1;
         this._FindFeatureControl.TabStop = false;
         // 
         // FindDrivewayForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(692, 360);
         this.Controls.Add(this._TableLayoutPanel);
         this.Icon = global::VELVATEC.Roadsoft.Driveway.Properties.Resources.find_icon;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FindDrivewayForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Driveway Search";
         this.Load += new System.EventHandler(this.Form_Load);
         this._TableLayoutPanel.ResumeLayout(false);
         this._TableLayoutPanel.PerformLayout();
         this._TableLayoutPanelSearch.ResumeLayout(false);
         this._TableLayoutPanelSearch.PerformLayout();
         this.ResumeLayout(false);

      }

      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
      private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelSearch;
      private System.Windows.Forms.Label _LabelSearchBy;
      private System.Windows.Forms.ComboBox _SearchByComboBox;
      private System.Windows.Forms.TextBox _SearchTextBox;
      private System.Windows.Forms.Button _SearchButton;
      /// <summary>
      /// Runs the queries built here and displays their results; initialized in the constructor
      /// with the map layer and settings.
      /// </summary>
      private FindFeatureControl _FindFeatureControl;
      private System.Windows.Forms.ComboBox _SearchOptionComboBox;
      private System.Windows.Forms.Label _SearchOptionHintLabel;
      private System.Windows.Forms.Label _BMPLabel;
      private System.Windows.Forms.TextBox _BMPTextBox;
      private System.Windows.Forms.Label _EMPLabel;
      private System.Windows.Forms.TextBox _EMPTextBox;
      #endregion
   }
}
