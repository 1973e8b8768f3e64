/*
 * Provides a guardrail search dialog: the user picks a search field, types a value and runs one of
 * four parameterized SQL queries through the embedded FindFeatureControl. Choosing an entry in the
 * search-by combo box sets _SearchBy and writes the choice back into FindFeatureSettings, so the
 * constructor can restore it next time. The Search button or the Enter key dispatches on _SearchBy
 * to a SearchBy method, which builds the SQL text and a display label. DoSearch then hands the
 * SQL, label, parameter name and value to the control. Road name searches also read the option
 * combo box to choose contains, exact or starts-with matching.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
namespace VELVATEC.Roadsoft.Guardrail {

   /// <summary>
   /// This class searches for guardrails by road name, PRNo, user guardrail ID or Roadsoft ID.
   /// </summary>
   public class FindGuardrailForm : RSLDCBaseForm {
      /// <summary>
      /// Search modes are resolved from the combo box's display text through _SearchByList, not
      /// from the combo box index, so these numeric values are not used for lookup.
      /// </summary>
      private enum SearchBy {
         RoadName = 0,
         PRNumber = 1,
         UserID = 2,
         RSID = 3
      }
      /// <summary>
      /// A dictionary of Search By names and descriptions.
      /// </summary>
      private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy> {
         {"Road Name", SearchBy.RoadName},
         {"PRNo", SearchBy.PRNumber},
         {"User Guardrail ID", SearchBy.UserID},
         {"Roadsoft ID", SearchBy.RSID}
      };

      /// <summary>
      /// Set only by the search-by selection handler; the constructor always makes a selection, so
      /// it is current before any search runs.
      /// </summary>
      private SearchBy _SearchBy;

      private FindFeatureSettings _Settings;

      private IContainer components = null;

      private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
      private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelSearch;
      private System.Windows.Forms.Label _LabelSearchBy;
      private System.Windows.Forms.ComboBox _SearchByComboBox;
      private System.Windows.Forms.TextBox _SearchTextBox;
      private System.Windows.Forms.Button _SearchButton;
      private FindFeatureControl _FindFeatureControl;
      private System.Windows.Forms.ComboBox _SearchOptionComboBox;
      private System.Windows.Forms.Label _SearchOptionHintLabel;

      /// <summary>
      /// Indexed by the option combo box's SelectedIndex, so its order must match the option list
      /// and the 0/1/2 cases in SearchByRoadName.
      /// </summary>
      private List<string> _SearchOptionHints = new List<string>() { 
          "Find all guardrails whose road name (or alias) contains the entered search name",
          "Find all guardrails whose road name (or alias) matches the entered search name exactly",
          "Find all guardrails whose road name (or alias) starts with the entered search name" 
      };
      
      /// <summary>
      /// The controls must exist (InitializeComponent) before the button image, the result control
      /// and the combo items are set up.
      /// </summary>
      public FindGuardrailForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings) {
         InitializeComponent();
         _SearchButton.Image = Resources.find;
         _Settings = settings;
         _FindFeatureControl.InitializeControl(mapLayer, _Settings);

         foreach (String name in _SearchByList.Keys) {
            _SearchByComboBox.Items.Add(name);
         }
         _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;	

         // if search by is NOT NULL or empty
         if (!_Settings.SearchBy.IsNullOrEmpty()) {
            // If the stored text is not one of the four keys, SelectedIndex stays -1 and the
            // fallback picks the first key. Each change fires the selection handler, which updates
            // _SearchBy and writes the text back into the settings.
            _SearchByComboBox.SelectedItem = _Settings.SearchBy;
            if (_SearchByComboBox.SelectedIndex == -1) { _SearchByComboBox.SelectedIndex = 0; }
         }
         else {
            _SearchByComboBox.SelectedIndex = 0;
         }
      }

      void Form_Load(Object sender, EventArgs e) {
         // Passes the form to the settings object once it has loaded.
         _Settings.HookUpFormState(this);
      }

      #region Event Handlers

      // Search By button is clicked
      private void _SearchButton_Click(object sender, EventArgs e) {
         try {
            // gets the search string
            string searchStr = _SearchTextBox.Text.ToSafeString();
            // An empty search box runs no query and shows nothing.
            if (searchStr.IsNullOrEmpty()) { return; }

            // Any exception thrown by the query builders or the result control is caught below and
            // shown to the user instead of propagating.
            switch (_SearchBy) { // switch based on searchby
               case SearchBy.RoadName:   // search by road name
                  SearchByRoadName(searchStr); break;
               case SearchBy.PRNumber:  // search by PR #
                  SearchByPRNo(searchStr); break;
               case SearchBy.UserID:  // search by guardrail ID
                  SearchByUserID(searchStr); break;
               case SearchBy.RSID: // search by Roadsoft ID
                  SearchByRSID(searchStr); break;
            }
         }
         catch (Exception ex) {
            CommonUtils.DisplayException(ex, this);
         }
      }

      // Search by is changed
      private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e) {
         // The combo box is a DropDownList filled only from _SearchByList keys, so Text is always
         // a valid key here.
         _SearchBy = _SearchByList[_SearchByComboBox.Text];
         _Settings.SearchBy = _SearchByComboBox.Text;
         // only show search option dropdown and hints when searchby is roadname
         _SearchOptionHintLabel.Visible = _SearchBy == SearchBy.RoadName;
         _SearchOptionComboBox.Visible = _SearchBy == SearchBy.RoadName;

         // Clearing the box matters when switching to PRNo or Roadsoft ID. Otherwise text typed
         // under another mode, such as a road name, would remain even though the digit-only key
         // filter now applies.
         _SearchTextBox.Text = String.Empty;
         _SearchTextBox.Focus();
      }

      private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e) {
         try {
            // A SelectedIndex outside 0–2 throws here, and the catch displays the error.
            _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];

         } catch(Exception ex) {
            CommonUtils.DisplayException(ex, this);
         }
      }

      private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e) {
         try {
            // as the user hits ENTER key
            if (e.KeyCode == Keys.Enter) {
               // Enter runs exactly the same path as clicking Search.
               _SearchButton_Click(sender, EventArgs.Empty);
            }
         } catch(Exception ex) {
            CommonUtils.DisplayException(ex, this);
         }
      }

      // only allow numerics under certain search conditions
      private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e) {
         try {
            // Only PRNo and Roadsoft ID searches are restricted. Digits and control keys such as
            // Backspace pass, and any other keystroke is swallowed.
            if (_SearchBy == SearchBy.PRNumber || _SearchBy == SearchBy.RSID ) {
               if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar)) { e.Handled = true; }
            }
         } catch(Exception ex) {
            CommonUtils.DisplayException(ex, this);
         }
      }

      #endregion

      // Searches for a guardrail by Roadsoft ID
      private void SearchByRSID(string searchStr) {
         int id;
         // ensure searchStr is valid int
         if (!int.TryParse(searchStr, out id)) return;
         if (id == 0) return;

         // sql query
         string selectSql = @"SELECT shp.UID, g.ID, g.UserID, g.RefEndMP as 'MP', alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', zPurp.Description AS 'Purpose' 
FROM dbo.Grail g 
   INNER JOIN dbo.ROAD_AliasPR alias ON g.RefPRNo = alias.PRNo 
   INNER JOIN RSUser.TTK_Grail_FEA shp ON g.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON g.FWSegID=fw.ID 
   INNER JOIN dbo.zlkGRAIL_Purpose zPurp ON g.Purpose=zPurp.Code 
WHERE g.ID=@ID
ORDER BY g.ID";

         // perform search
         DoSearch(selectSql, "ID = " + searchStr, "@ID", searchStr);
      }

      // Searches for guardrails by pr no
      void SearchByPRNo(string searchStr) {
         // Unlike SearchByRSID, this passes the parsed int as the parameter and in the label, so
         // "007" is shown as "PRNo = 7".
         int id;
         // ensure searchStr is valid int
         if (!int.TryParse(searchStr, out id)) return;
         if (id == 0) return;

         // sql query for search by pr no
         string selectSql = @"SELECT shp.UID, g.ID, g.UserID, g.RefEndMP as 'MP', alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', zPurp.Description AS 'Purpose'
FROM dbo.Grail g
   INNER JOIN dbo.ROAD_AliasPR alias ON g.RefPRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Grail_FEA shp ON g.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON g.FWSegID=fw.ID
   INNER JOIN dbo.zlkGRAIL_Purpose zPurp ON g.Purpose=zPurp.Code
WHERE g.RefPRNo=@PRNo
ORDER BY alias.Name, g.RefEndMP";

         // perform search
         DoSearch(selectSql, "PRNo = " + id.ToString(), "@PRNo", id);
      }

      // Searches for guardrails on road segments whose
      // name (or alias) matches the search name.
      void SearchByRoadName(string searchStr) {
         
         // Each option appends its own wording, giving labels such as "Road Name contains Main"
         // for the contains option.
         string searchLabel = "Road Name ";
         // sql query for search by road name
         string selectSql = @"CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

         // The SQL is one batch. It creates #segs, fills it with the segments whose alias
         // SearchName matches in the chosen way, selects guardrails on those segments and drops
         // the table. With no option selected, no INSERT is added, #segs stays empty and the query
         // returns no rows.
         switch(_SearchOptionComboBox.SelectedIndex) {
            case 0:  // contains
               searchLabel += String.Format("contains {0}", searchStr);
               selectSql += @"INSERT INTO #segs 
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE '%' + @RoadName +'%')";
               break;
            case 1:  // exact match
               searchLabel += String.Format(" = {0}", searchStr);
               selectSql += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName = @RoadName)";
               break;
            case 2:
               searchLabel += String.Format("starts with {0}", searchStr);
               selectSql += @"INSERT INTO #segs
SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp
FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID
WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName LIKE @RoadName +'%')";
               break;
         }
         // A guardrail qualifies only when its RefEndMP lies inside a matched segment's Bmp–Emp
         // range, bounds included. For example, with a segment from 1.000 to 2.500, a guardrail at
         // 2.500 is kept and one at 2.501 is not.
         selectSql += @"SELECT shp.UID, g.ID, g.UserID, g.RefPRNo as 'PRNo', g.RefEndMP as 'MP', alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', zPurp.Description AS 'Purpose'
FROM dbo.Grail g
   INNER JOIN dbo.ROAD_AliasPR alias ON g.RefPRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Grail_FEA shp ON g.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON g.FWSegID=fw.ID
   INNER JOIN dbo.zlkGRAIL_Purpose zPurp ON g.Purpose=zPurp.Code
   INNER JOIN #segs segs ON g.FWSegID=segs.FWSegID
WHERE segs.Bmp<=g.RefEndMP AND segs.Emp>=g.RefEndMP
ORDER BY alias.Name, g.RefEndMP

DROP TABLE #segs";

         // The name is compacted before matching against SearchName: "Main - St" becomes "MainSt"
         // and "Old Mill Rd" becomes "OldMillRd".
         string compactedName = searchStr.Replace(" - ", string.Empty).Replace(" ", string.Empty);

         // perform search
         DoSearch ( selectSql, searchLabel, "@RoadName", compactedName );
      }

      // Search by User ID
      void SearchByUserID(string searchStr) {
         // The User ID is matched as text containing the entry anywhere, so any characters are
         // accepted and several guardrails may be returned.
         string selectSql = @"SELECT shp.UID, g.ID, g.UserID, g.RefEndMP as 'MP', alias.FullName as 'Road Name', 
   fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', zPurp.Description AS 'Purpose'
FROM dbo.Grail g
   INNER JOIN dbo.ROAD_AliasPR alias ON g.RefPRNo = alias.PRNo
   INNER JOIN RSUser.TTK_Grail_FEA shp ON g.ID=shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON g.FWSegID=fw.ID
   INNER JOIN dbo.zlkGRAIL_Purpose zPurp ON g.Purpose=zPurp.Code
WHERE g.UserID LIKE '%' + @ID + '%'
ORDER BY alias.Name, g.RefEndMP";
         // perform search
         DoSearch(selectSql, "User ID Contains " + searchStr, "@ID", searchStr);
      }

      // Perform search for Guardrail
      void DoSearch(string inlineSQL, string searchLabel, params object[] parameters) {
         // The parameters are a parameter name followed by its value; each SearchBy method
         // supplies exactly one such pair.
         _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, inlineSQL, searchLabel, parameters);
      }

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The outer table has two rows: the auto-sized search panel and, below it, the result
      /// control filling the rest. The search panel places the label in row 0, then the combo box,
      /// text box, option combo and button in row 1, and the hint label spanning all four columns
      /// in row 2.
      /// </summary>
      private void InitializeComponent() {
         _TableLayoutPanel = new TableLayoutPanel();
         _TableLayoutPanelSearch = new TableLayoutPanel();
         _LabelSearchBy = new Label();
         _SearchByComboBox = new ComboBox();
         _SearchTextBox = new TextBox();
         _SearchButton = new Button();
         _FindFeatureControl = new FindFeatureControl();
         _SearchOptionComboBox = new ComboBox();
         _SearchOptionHintLabel = new Label();
         _TableLayoutPanel.SuspendLayout();
         _TableLayoutPanelSearch.SuspendLayout();
         SuspendLayout();
         // 
         // _TableLayoutPanel
         // 
         _TableLayoutPanel.ColumnCount = 1;
         _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         _TableLayoutPanel.Controls.Add(_TableLayoutPanelSearch, 0, 0);
         _TableLayoutPanel.Controls.Add(_FindFeatureControl, 0, 1);
         _TableLayoutPanel.Dock = DockStyle.Fill;
         _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
         _TableLayoutPanel.Name = "_TableLayoutPanel";
         _TableLayoutPanel.RowCount = 2;
         _TableLayoutPanel.RowStyles.Add(new RowStyle());
         _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
         _TableLayoutPanel.Size = new System.Drawing.Size(692, 360);
         _TableLayoutPanel.TabIndex = 0;
         // 
         // _TableLayoutPanelSearch
         // 
         _TableLayoutPanelSearch.AutoSize = true;
         _TableLayoutPanelSearch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         _TableLayoutPanelSearch.ColumnCount = 4;
         _TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle());
         _TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
         _TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle());
         _TableLayoutPanelSearch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
         _TableLayoutPanelSearch.Controls.Add(_SearchOptionHintLabel, 0, 2);
         _TableLayoutPanelSearch.Controls.Add(_LabelSearchBy, 0, 0);
         _TableLayoutPanelSearch.Controls.Add(_SearchByComboBox, 0, 1);
         _TableLayoutPanelSearch.Controls.Add(_SearchTextBox, 1, 1);
         _TableLayoutPanelSearch.Controls.Add(_SearchButton, 3, 1);
         _TableLayoutPanelSearch.Controls.Add(_SearchOptionComboBox, 2, 1);
         _TableLayoutPanelSearch.Dock = DockStyle.Fill;
         _TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
         _TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
         _TableLayoutPanelSearch.RowCount = 3;
         _TableLayoutPanelSearch.RowStyles.Add(new RowStyle());
         _TableLayoutPanelSearch.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         _TableLayoutPanelSearch.RowStyles.Add(new RowStyle());
         _TableLayoutPanelSearch.Size = new System.Drawing.Size(686, 55);
         _TableLayoutPanelSearch.TabIndex = 0;
         // 
         // _LabelSearchBy
         // 
         _LabelSearchBy.AutoSize = true;
         _LabelSearchBy.Location = new System.Drawing.Point(3, 0);
         _LabelSearchBy.Name = "_LabelSearchBy";
         _LabelSearchBy.Size = new System.Drawing.Size(59, 13);
         _LabelSearchBy.TabIndex = 0;
         _LabelSearchBy.Text = "Search By:";
         // 
         // _SearchByComboBox
         // 
         _SearchByComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
         _SearchByComboBox.FormattingEnabled = true;
         _SearchByComboBox.Location = new System.Drawing.Point(3, 16);
         _SearchByComboBox.Name = "_SearchByComboBox";
         _SearchByComboBox.Size = new System.Drawing.Size(118, 21);
         _SearchByComboBox.TabIndex = 1;
         _SearchByComboBox.TabStop = false;
         _SearchByComboBox.SelectedIndexChanged += new EventHandler(_SearchByComboBox_SelectedIndexChanged);
         // 
         // _SearchTextBox
         // 
         _SearchTextBox.Anchor = AnchorStyles.Right | AnchorStyles.Left;
         _SearchTextBox.Location = new System.Drawing.Point(127, 17);
         _SearchTextBox.MaxLength = 255;
         _SearchTextBox.Name = "_SearchTextBox";
         _SearchTextBox.Size = new System.Drawing.Size(191, 20);
         _SearchTextBox.TabIndex = 2;
         _SearchTextBox.KeyDown += new KeyEventHandler(_SearchTextBox_KeyDown);
         _SearchTextBox.KeyPress += new KeyPressEventHandler(_SearchTextBox_KeyPress);
         // 
         // _SearchButton
         // 
         _SearchButton.AutoSize = true;
         _SearchButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         _SearchButton.Location = new System.Drawing.Point(448, 16);
         _SearchButton.Name = "_SearchButton";
         _SearchButton.Size = new System.Drawing.Size(67, 23);
         _SearchButton.TabIndex = 3;
         _SearchButton.TabStop = false;
         _SearchButton.Text = "Search";
         _SearchButton.TextImageRelation = TextImageRelation.ImageBeforeText;
         _SearchButton.UseVisualStyleBackColor = true;
         _SearchButton.Click += new EventHandler(_SearchButton_Click);
         // 
         // _FindFeatureControl
         // 
         _FindFeatureControl.Dock = DockStyle.Fill;
         _FindFeatureControl.Location = new System.Drawing.Point(3, 64);
         _FindFeatureControl.Name = "_FindFeatureControl";
         _FindFeatureControl.Size = new System.Drawing.Size(686, 293);
         _FindFeatureControl.TabIndex = 1;
         _FindFeatureControl.TabStop = false;
         // 
         // _SearchOptionComboBox
         // 
         _SearchOptionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
         _SearchOptionComboBox.FormattingEnabled = true;
         _SearchOptionComboBox.Location = new System.Drawing.Point(324, 16);
         _SearchOptionComboBox.Name = "_SearchOptionComboBox";
         _SearchOptionComboBox.Size = new System.Drawing.Size(118, 21);
         _SearchOptionComboBox.TabStop = false;
         _SearchOptionComboBox.TabIndex = 6;
         _SearchOptionComboBox.SelectedIndexChanged += new EventHandler(_SearchOptionComboBox_SelectedIndexChanged);
         // 
         // _SearchOptionHintLabel
         // 
         _SearchOptionHintLabel.AutoSize = true;
         _TableLayoutPanelSearch.SetColumnSpan(_SearchOptionHintLabel, 4);
         _SearchOptionHintLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
         _SearchOptionHintLabel.Location = new System.Drawing.Point(3, 42);
         _SearchOptionHintLabel.Name = "_SearchOptionHintLabel";
         _SearchOptionHintLabel.Size = new System.Drawing.Size(35, 13);
         _SearchOptionHintLabel.TabIndex = 7;
         _SearchOptionHintLabel.Text = "label1";
         // 
         // FindGuardrailForm
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         ClientSize = new System.Drawing.Size(692, 360);
         Controls.Add(_TableLayoutPanel);
         Icon = Properties.Resources.find_icon;
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "FindGuardrailForm";
         StartPosition = FormStartPosition.CenterParent;
         Text = "Guardrail Search";
         Load += new EventHandler(Form_Load);
         _TableLayoutPanel.ResumeLayout(false);
         _TableLayoutPanel.PerformLayout();
         _TableLayoutPanelSearch.ResumeLayout(false);
         _TableLayoutPanelSearch.PerformLayout();
         ResumeLayout(false);

      }
   }
}
