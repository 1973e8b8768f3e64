/*
 * Runs a crash search dialog: the user picks a search kind, enters a value, and the form builds a
 * parameterized SQL query over crash records, which it hands to the embedded FindFeatureControl
 * together with a readable description. The kind chosen in the first combo box is kept in
 * _SearchBy and in the shared settings. That kind decides which inputs are shown and which query
 * helper the Search button or an intersection pick calls. Intersection kinds work in two steps:
 * Search fills the intersection list, and picking an entry runs the crash query for that
 * intersection's point ID. Every crash query uses the user feature table and adds a Filtered=1
 * test when the map layer has a filter, and adds Animal=0 when animal crashes are hidden; both
 * flags are read once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class FindCrashForm : RSLDCBaseForm
    {
        /// <summary>
        /// Maps each combo box caption to its search kind. The search-by handler looks up the combo
        /// box's current text here, so every caption added to that box must be a key of this map,
        /// spelled exactly the same.
        /// </summary>
        private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>
        {
            {"Road Name", SearchBy.RoadName},
            {"Road Name/Intersection", SearchBy.RoadInt},
            {"PRNo", SearchBy.PRNo},
            {"PRNo/Intersection", SearchBy.PRNoInt},
            {"PRNo/MPs", SearchBy.PRNoMP},
            {"Intersection", SearchBy.Intersection},
            {"Control Section", SearchBy.ControlSection},
            {"CS No/Intersection", SearchBy.CSNoInt},
            {"Crash ID/UD-10", SearchBy.UD10},
            {"RS ID", SearchBy.ID},
            {"Serial Number", SearchBy.SerialNumber},
            {"Image Number", SearchBy.ImageNumber},
        };

        /// <summary>
        /// Copied from the crash layer at construction; when false, each crash query adds
        /// shp.Animal=0.
        /// </summary>
        private bool _AnimalCrashesVisible;
        /// <summary>
        /// True when the layer's filter builder has a non-zero ID. Queries then read the user
        /// feature table and keep only rows with Filtered=1.
        /// </summary>
        private bool _LayerIsFiltered;
        private decimal _IntersectionRadius;
        /// <summary>
        /// Current search kind. It is set only by the search-by handler, and the Search button, the
        /// key filters and the intersection handler all branch on it.
        /// </summary>
        private SearchBy _SearchBy;
        private FindFeatureSettings _Settings;
        /// <summary>
        /// Table name that replaces RSUser.TTK_Crash_FEA in every crash query when the layer is
        /// filtered.
        /// </summary>
        private string _UserFeatureTableName;
        /// <summary>
        /// Hints are read by position from the option combo box's SelectedIndex. Their order must
        /// match the match cases in SearchByRoadName and SearchByRoadInt: 0 is contains, 1 is
        /// exact, 2 is starts with.
        /// </summary>
        private List<string> _SearchOptionHints = new List<string>{"Find all crashes whose road name (or alias) contains the entered search name",
                "Find all crashes whose road name (or alias) matches the entered search name exactly",
                "Find all crashes whose road name (or alias) starts with the entered search name"
            };

        #region Constructors

        /// <summary>
        /// Creates an instance of the FindCrashForm class 
        /// </summary>
        /// <param name="mapLayer">Builtin map layer</param>
        /// <param name="settings">FindFeatureSetting object</param>
        /// <param name="intersectionRadius">Maximum distance of a crash from an intersection</param>
        public FindCrashForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings, decimal intersectionRadius)
        {
            InitializeComponent();
            _SearchButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;

            // The cast assumes the layer is a CrashMapLayer. Any other layer makes crashMapLayer
            // null, and the next line throws.
            var crashMapLayer = mapLayer as CrashMapLayer;
            _LayerIsFiltered = crashMapLayer.FilterBuilder.ID != 0;
            _UserFeatureTableName = crashMapLayer.UserFeatureTableName;
            _AnimalCrashesVisible = crashMapLayer.AnimalCrashesVisible;
            _Settings = settings;
            _IntersectionRadius = intersectionRadius;
            // Runs before a search kind is selected below, because the search-by change handler
            // clears this control.
            _FindFeatureControl.InitializeControl(mapLayer, _Settings);

            // Items are added in the order the dictionary enumerates its keys, and "RS ID" is
            // skipped. The map entry stays, so SearchBy.ID can still be resolved if that caption
            // ever reaches the handler.
            foreach (var searchOption in _SearchByList.Keys)
            {
                // Can't search by RS ID any more
                if (searchOption != "RS ID")
                    _SearchByComboBox.Items.Add(searchOption);
            }

            // Fills the match-option box, whose index picks contains, exact or starts-with
            // matching. Setting the data source raises its change handler, which shows the
            // matching hint.
            _SearchOptionComboBox.DataSource = FindFeatureControl.ROADNAME_SEARCHOPTION_LIST;
            // Selecting an item raises the search-by change handler, which sets _SearchBy and the
            // visible inputs. A saved caption restores the last kind; otherwise the first item is
            // used.
            if (!_Settings.SearchBy.IsNullOrEmpty())
                _SearchByComboBox.SelectedItem = _Settings.SearchBy;
            else
                _SearchByComboBox.SelectedIndex = 0;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Hands the loaded form to the shared settings object.
        /// </summary>
        void Form_Load(object sender, EventArgs e)
        {
            _Settings.HookUpFormState(this);
        }

        /// <summary>
        /// Runs the crash query for the intersection just picked, for the four intersection-based
        /// kinds. The handler also fires while the list is being rebound or cleared, so the guards
        /// below keep it from searching then.
        /// </summary>
        void _IntersectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A cleared list, for example during UpdateIntersectionDataSource or a search-kind
                // change, must not start a query.
                if (_IntersectionComboBox.DataSource == null)
                    return;

                if (_IntersectionComboBox.SelectedItem == null)
                {
                    // Clearing the source raises this handler again, and the null-source check
                    // above then ends that second call.
                    _IntersectionComboBox.DataSource = null;
                    return;
                }

                // Each list row comes from an intersection query that returns PtID and IntName.
                // The point ID becomes @InterPtID, and the current search text is passed again so
                // the helper can parse the route or road name.
                string intersectionPtID = (_IntersectionComboBox.SelectedItem as DataRowView)["PtID"].ToSafeString();
                string searchStr = _SearchTextBox.Text.ToSafeString();

                // Only the kinds that fill the intersection list act here. All other kinds do
                // nothing.
                switch (_SearchBy)
                {
                    case SearchBy.RoadInt:
                        SearchByRoadInt(searchStr, intersectionPtID);
                        break;
                    case SearchBy.PRNoInt:
                        SearchByPrNoInt(searchStr, intersectionPtID);
                        break;
                    case SearchBy.CSNoInt:
                        SearchByCSNoInt(searchStr, intersectionPtID);
                        break;
                    case SearchBy.Intersection:
                        SearchByIntersection(intersectionPtID);
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Key filter for the two mile point boxes. It allows backspace (character 8), digits and
        /// one decimal point, and limits length before a digit is added.
        /// </summary>
        private void _MilepointTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Any other character, letters included, is swallowed by marking the key as
                // handled.
                if (e.KeyChar != 8 && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                {
                    e.Handled = true;
                    return;
                }

                TextBox text = sender as TextBox;
                if (text == null)
                    return;

                // With text selected the key replaces the selection, so the length limits are not
                // applied.
                if (text.SelectionLength > 0)
                    return;

                string savedText = text.Text;
                // Despite its name, this holds the index of the decimal point, or -1 when there is
                // none.
                int lenght = savedText.IndexOf('.');

                // A digit is refused once the text already has 6 characters without a point or 9
                // with one. For example, "123456" takes no seventh digit, but "123456.12" still
                // takes one more digit before reaching 9 characters.
                if (Char.IsDigit(e.KeyChar))
                {
                    if (lenght > -1)
                        e.Handled = savedText.Length >= 9;
                    else
                        e.Handled = savedText.Length >= 6;
                }

                // A second decimal point is always refused; a first one is accepted at any length.
                if (e.KeyChar == '.' && lenght > -1)
                    e.Handled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Parses the search text as each kind needs and either runs a crash search directly or
        /// fills the intersection list for the two-step kinds. Enter in any of the three text boxes
        /// comes here too.
        /// </summary>
        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                var searchText = _SearchTextBox.Text.ToSafeString();
                int iVal2 = 0;
                // Empty text never searches, whatever the kind.
                if (searchText.IsNullOrEmpty())
                    return;

                switch (_SearchBy)
                {
                    case SearchBy.RoadName:
                        SearchByRoadName(searchText);
                        break;

                    // Numeric kinds stop silently on text that does not parse as an Int32 or
                    // parses as zero.
                    case SearchBy.PRNo:
                        if (!Int32.TryParse(searchText, out iVal2))
                            return;

                        if (iVal2 == 0)
                            return;

                        SearchByPrNo(iVal2);
                        break;

                    // For these two kinds the text is a road name used only to list intersections.
                    // The crash search waits until an intersection is picked.
                    case SearchBy.RoadInt:
                    case SearchBy.Intersection:
                        UpdateIntersectionDataSource(searchText);
                        break;

                    case SearchBy.PRNoInt:
                        if (!Int32.TryParse(searchText, out iVal2))
                            return;

                        if (iVal2 == 0)
                            return;

                        // The "PR" tag makes the intersection list come from intersections on this
                        // route number.
                        UpdateIntersectionDataSource(iVal2, "PR");
                        break;

                    case SearchBy.UD10:
                        if (!Int32.TryParse(searchText, out iVal2))
                            return;

                        if (iVal2 == 0)
                            return;

                        SearchByUD10(iVal2);
                        break;

                    case SearchBy.SerialNumber:
                        if (!Int32.TryParse(searchText, out iVal2))
                            return;

                        if (iVal2 == 0)
                            return;

                        SearchBySerialNumber(iVal2);
                        break;

                    case SearchBy.ImageNumber:
                        SearchByImageNumber(searchText);
                        break;

                    case SearchBy.ID:
                        if (!Int32.TryParse(searchText, out iVal2))
                            return;

                        if (iVal2 == 0)
                            return;

                        SearchByID(iVal2);
                        break;

                    case SearchBy.ControlSection:
                        SearchByControlSection(searchText);
                        break;

                    case SearchBy.CSNoInt:
                        if (!Int32.TryParse(searchText, out iVal2))
                            return;

                        if (iVal2 == 0)
                            return;

                        // The "CS" tag lists the intersections at the ends of the control
                        // section's segments.
                        UpdateIntersectionDataSource(iVal2, "CS");
                        break;

                    case SearchBy.PRNoMP:
                        // EMP's initial value is always overwritten by TryParse, which sets it to
                        // zero when parsing fails.
                        decimal BMP, EMP = -1.0M;

                        if (!Int32.TryParse(searchText, out iVal2))
                            return;

                        // Mile points are parsed as decimals with the invariant culture. On
                        // failure BMP stays zero and the box is reset to 0.000, so the search
                        // starts from mile point zero.
                        if (!Decimal.TryParse(_BMPTextBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out BMP))
                            _BMPTextBox.Text = "0.000";

                        if (!Decimal.TryParse(_EMPTextBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out EMP))
                            _EMPTextBox.Text = "0.000";

                        // The zero-route check comes after the boxes are reset, so a zero route
                        // number still corrects bad mile point text but runs no search.
                        if (iVal2 == 0)
                            return;

                        SearchByPrNoMP(iVal2, BMP, EMP);
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Switches the search kind. It stores the caption in the shared settings, clears all
        /// inputs and results, then shows only the controls the new kind uses.
        /// </summary>
        private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Throws KeyNotFoundException if the combo text is not a key of _SearchByList; the
                // catch below then reports it.
                _SearchBy = _SearchByList[_SearchByComboBox.Text];
                _Settings.SearchBy = _SearchByComboBox.Text;

                // Old text and intersection rows would belong to the previous kind, so both are
                // dropped before the new kind is applied.
                _SearchTextBox.Text = String.Empty;
                _IntersectionComboBox.DataSource = null;

                // The mile point boxes start hidden and empty, and only ControlSection and PRNoMP
                // show them again below.
                _BMPLabel.Visible = false;
                _EMPLabel.Visible = false;
                _BMPTextBox.Visible = false;
                _EMPTextBox.Visible = false;
                _BMPTextBox.Text = String.Empty;
                _EMPTextBox.Text = String.Empty;

                // Hides earlier results and the match-option controls; only the road name kinds
                // show the options again.
                _FindFeatureControl.Clear();
                _SearchOptionHintLabel.Visible = false;
                _SearchOptionComboBox.Visible = false;

                // Intersection kinds show the intersection list. RoadInt and RoadName also show
                // the match options, which only their queries read.
                switch (_SearchBy)
                {
                    case SearchBy.RoadInt:
                        _LabelIntersection.Visible = true;
                        _IntersectionComboBox.Visible = true;
                        _SearchOptionHintLabel.Visible = true;
                        _SearchOptionComboBox.Visible = true;
                        break;
                    case SearchBy.PRNoInt:
                    case SearchBy.Intersection:
                    case SearchBy.CSNoInt:
                        _LabelIntersection.Visible = true;
                        _IntersectionComboBox.Visible = true;
                        break;

                    case SearchBy.RoadName:
                        _LabelIntersection.Visible = false;
                        _IntersectionComboBox.Visible = false;
                        _SearchOptionHintLabel.Visible = true;
                        _SearchOptionComboBox.Visible = true;
                        break;
                    case SearchBy.PRNo:
                    case SearchBy.UD10:
                    case SearchBy.ID:
                    case SearchBy.SerialNumber:
                    case SearchBy.ImageNumber:
                        _LabelIntersection.Visible = false;
                        _IntersectionComboBox.Visible = false;
                        break;
                    case SearchBy.ControlSection:
                    case SearchBy.PRNoMP:
                        _LabelIntersection.Visible = false;
                        _IntersectionComboBox.Visible = false;
                        _BMPLabel.Visible = true;
                        _EMPLabel.Visible = true;
                        _BMPTextBox.Visible = true;
                        _EMPTextBox.Visible = true;
                        break;
                }

                // For Intersection the text box shows a road name prompt. Entering the box selects
                // all its text, so typing replaces the prompt.
                if (_SearchBy == SearchBy.Intersection)
                    _SearchTextBox.Text = "<road name>";

                _SearchTextBox.Focus();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        
        /// <summary>
        /// Shows the hint for the chosen match option, looked up by index in _SearchOptionHints. An
        /// index outside 0 to 2 throws and is reported by the catch.
        /// </summary>
        private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _SearchOptionHintLabel.Text = _SearchOptionHints[_SearchOptionComboBox.SelectedIndex];
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Shared by the search, BMP and EMP boxes: all their text is selected on entry, so the
        /// next keystroke replaces it.
        /// </summary>
        private void _SearchTextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Return in any of the three text boxes runs the same search as clicking the
                // button, with the current search kind.
                if (e.KeyCode == Keys.Return)
                    _SearchButton_Click(sender, EventArgs.Empty);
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
                // Only these four kinds block non-digits while typing. Other numeric kinds, such
                // as CSNoInt and SerialNumber, rely on the parse checks in the Search handler
                // instead.
                if (_SearchBy == SearchBy.PRNo || _SearchBy == SearchBy.PRNoInt || _SearchBy == SearchBy.UD10 || _SearchBy == SearchBy.ID)
                {
                    // only allow add digits
                    if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
                        e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds crashes on a control section between two control-section mile points. Missing
        /// bounds become 0, an unset end point means no upper limit, and reversed bounds are
        /// swapped.
        /// </summary>
        private void SearchByControlSection(string searchStr)
        {
            int iVal = 0;
            if (!Int32.TryParse(searchStr, out iVal))
                return;

            // Negative section numbers are rejected, but zero is accepted here.
            if (iVal < 0)
                return;

            // These bounds are parsed as doubles with the current culture, unlike PRNoMP, which
            // uses decimals and the invariant culture. Unparseable text resets the box to 0.0.
            double BMP;
            if (!Double.TryParse(_BMPTextBox.Text, out BMP))
            {
                _BMPTextBox.Text = "0.0";
                BMP = 0.0;
            }

            double EMP;
            if (!Double.TryParse(_EMPTextBox.Text, out EMP))
            {
                _EMPTextBox.Text = "0.0";
                EMP = 0.0;
            }

            // Reversed bounds are swapped and written back to the boxes: BMP 5.2 with EMP 1.0
            // becomes 1.0 to 5.2. An EMP of zero is excluded because it means no upper bound.
            if (BMP > EMP && EMP != 0.0)
            {
                double tmp = EMP;
                EMP = BMP;
                BMP = tmp;

                _EMPTextBox.Text = EMP.ToSafeString();
                _BMPTextBox.Text = BMP.ToSafeString();
            }

            // Zero as the end point becomes 999.99, so BMP 2.0 with an empty EMP searches CtrlMP
            // from 2.0 to 999.99.
            if (EMP == 0.0)
                EMP = 999.99;

            var query = @"SELECT shp.UID, c.ID, c.CtrlSec as 'Control Section', c.CtrlMP as 'CSMP', c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
   CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity' 
FROM dbo.CRASH c 
   INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code 
   INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code 
   INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID 
   INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID 
WHERE  alias.fDefault=1 and c.CtrlSec = @ctrlsec AND (c.CtrlMP >= @BMP AND c.CtrlMP <= @EMP)";

            // The table name is swapped by plain text replacement, and the extra condition is
            // appended to the WHERE clause. Both must happen before ORDER BY is added below.
            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            // Appended after the filter test so it stays part of the same WHERE clause.
            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            query += " ORDER BY c.ctrlMP";

            // The description shows the bounds after swapping and defaulting, for example "Control
            // Section = 12 between 2 and 999.99".
            var display = String.Format("Control Section = {0} between {1} and {2}", iVal, BMP, EMP);
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@ctrlsec", iVal,
                "@BMP", BMP,
                "@EMP", EMP);
        }

        /// <summary>
        /// Finds crashes on a control section that lie within the intersection radius of the picked
        /// intersection. It is called from the intersection handler with the raw search text, and
        /// zero or negative section numbers are rejected.
        /// </summary>
        private void SearchByCSNoInt(string searchStr, string interPtID)
        {
            int iVal = 0;
            if (!Int32.TryParse(searchStr, out iVal))
                return;

            if (iVal <= 0)
                return;

            // The display name is read from the selected row's IntName column. The caller has
            // already checked that a row is selected.
            string intersectionName = (_IntersectionComboBox.SelectedItem as DataRowView)["IntName"].ToSafeString();

            string queryTemp = @"SELECT shp.UID, c.ID, c.CtrlSec as 'Control Section', c.CtrlMP as 'CSMP', c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
   CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity' 
FROM dbo.CRASH c 
   INNER JOIN dbo.CRASH_Intersections cint ON c.ID=cint.CrashID
   INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code 
   INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code 
   INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID 
   INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID 
WHERE  alias.fDefault=1 and c.CtrlSec = @ctrlsec AND cint.Distance<=@Radius and cint.PtID=@InterPtID";

            if (_LayerIsFiltered)
                queryTemp = queryTemp.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                queryTemp += " AND shp.Animal=0 ";

            queryTemp += " ORDER BY c.ctrlMP";

            var display = String.Format("Ctrlsec = {0}, Intersection = {1}", iVal, intersectionName);
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                queryTemp,
                display,
                "@ctrlsec", iVal,
                "@Radius", _IntersectionRadius,
                "@InterPtID", interPtID);
        }

        /// <summary>
        /// Finds the single crash with the given ID. This kind is no longer offered in the
        /// search-by list, but the Search handler still routes SearchBy.ID here.
        /// </summary>
        private void SearchByID(int id)
        {
            var query = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity' 
FROM dbo.CRASH c 
   INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code 
   INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code 
   INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID 
   INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID 
WHERE alias.fDefault=1 and c.ID=@ID";

            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            var display = "ID = " + id.ToString();
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@ID", id);
        }

        private void SearchByImageNumber(string searchStr)
        {
            var query = @"SELECT shp.UID, c.ID, c.ImageNumber, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c 
   INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.ImageNumber=@ImageNumber";

            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            query += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            var display = "Image Number = " + searchStr;
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@ImageNumber", searchStr);
        }

        /// <summary>
        /// Searches for crashes near the selected intersection
        /// </summary>
        /// <param name="interPtID">Point ID of the intersection</param>
        private void SearchByIntersection(string interPtID)
        {
            // Unlike the other intersection helpers, this one takes no road or route value. Every
            // crash within the radius of the point is returned, whatever road it is on.
            string intersectionName = (_IntersectionComboBox.SelectedItem as DataRowView)["IntName"].ToSafeString();

            string queryTemp = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
   CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
   INNER JOIN dbo.CRASH_Intersections cint ON c.ID = cint.CrashID
   INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType = ztyp.Code
   INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever = zSev.Code
   INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID = shp.ID
   INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID = fw.ID
   INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID = alias.FWSegID
WHERE alias.fDefault = 1 and cint.Distance<=@Radius and cint.PtID = @InterPtID";

            if (_LayerIsFiltered)
                queryTemp = queryTemp.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                queryTemp += " AND shp.Animal=0 ";

            queryTemp += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            var display = String.Format("Intersection = {0}", intersectionName);
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                queryTemp,
                display,
                "@Radius", _IntersectionRadius,
                "@InterPtID", interPtID);
        }

        /// <summary>
        /// Finds crashes on the given route number. The caller has already rejected zero and
        /// unparseable text.
        /// </summary>
        private void SearchByPrNo(int prNo)
        {
            var query = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
	INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.PRNo=@PRNo";

            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            query += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            var display = "PRNo = " + prNo.ToSafeString();
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@PRNo", prNo);
        }

        /// <summary>
        /// Finds crashes on a route within the intersection radius of the picked intersection. It
        /// parses the search text again because the intersection handler passes it unparsed.
        /// </summary>
        private void SearchByPrNoInt(string searchStr, string interPtID)
        {
            int iVal = 0;
            if (!Int32.TryParse(searchStr, out iVal))
                return;

            // A zero route number returns without searching, so picking an intersection then
            // changes nothing.
            if (iVal == 0)
                return;

            string intersectionName = (_IntersectionComboBox.SelectedItem as DataRowView)["IntName"].ToSafeString();

            string queryTemp = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
	INNER JOIN dbo.CRASH_Intersections cint ON c.ID=cint.CrashID
	INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.PRNo=@PRNo AND cint.Distance<=@Radius and cint.PtID=@InterPtID";

            if (_LayerIsFiltered)
                queryTemp = queryTemp.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                queryTemp += " AND shp.Animal=0 ";

            queryTemp += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            var display = String.Format("PRNo = {0}, Intersection = {1}", iVal, intersectionName);
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                queryTemp,
                display,
                "@PRNo", iVal,
                "@Radius", _IntersectionRadius,
                "@InterPtID", interPtID);
        }

        /// <summary>
        /// Finds crashes whose route mile point lies between BMP and EMP inclusive, since BETWEEN
        /// includes both ends. Unlike SearchByControlSection, reversed bounds are not swapped here.
        /// </summary>
        private void SearchByPrNoMP(int prNo, decimal BMP, decimal EMP)
        {
            // An end point of zero means open-ended: BMP 1.5 with EMP 0 searches 1.5 to 999.99.
            if (EMP == 0M)
                EMP = 999.99M;

            var query = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
	INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.PRNo=@PRNo
	AND (c.MP BETWEEN @BMP AND @EMP)";

            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            query += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            // Bounds are shown with three decimals, for example "PRNo = 12 between 1.500 and
            // 999.990".
            var display = String.Format("PRNo = {0} between {1} and {2}", prNo, BMP.ToString("0.000"), EMP.ToString("0.000"));
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@PRNo", prNo,
                "@BMP", BMP,
                "@EMP", EMP);
        }

        /// <summary>
        /// Combines a road name match with the picked intersection. The intersection list was built
        /// from a contains match on the road's full alias name, but the crash query matches
        /// SearchName using the chosen option.
        /// </summary>
        private void SearchByRoadInt(string searchStr, string interPtID)
        {
            // The match follows the option chosen in _SearchOptionComboBox, as in SearchByRoadName.
            string nameMatch = "SearchName LIKE '%' + @RoadName + '%'";
            string nameDesc = "contains";
            // Any index other than 1 or 2 keeps the contains match set above.
            if (_SearchOptionComboBox.SelectedIndex == 1)
            {
                nameMatch = "SearchName = @RoadName";
                nameDesc = "=";
            }
            else if (_SearchOptionComboBox.SelectedIndex == 2)
            {
                nameMatch = "SearchName LIKE @RoadName + '%'";
                nameDesc = "starts with";
            }
            string intersectionName = (_IntersectionComboBox.SelectedItem as DataRowView)["IntName"].ToSafeString();

            string queryTemp = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
	INNER JOIN dbo.CRASH_Intersections cint ON c.ID=cint.CrashID
	INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.FWSegID IN (SELECT DISTINCT FWSegID FROM dbo.FW_AliasFWSeg WHERE " + nameMatch + @")
	AND cint.Distance<=@Radius and cint.PtID=@InterPtID";

            if (_LayerIsFiltered)
                queryTemp = queryTemp.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                queryTemp += " AND shp.Animal=0 ";

            queryTemp += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            // Placeholder {2} comes first in the text, so the result reads, for example, "Road
            // Name starts with Main, Intersection = Oak".
            var display = String.Format("Road Name {2} {0}, Intersection = {1}", searchStr, intersectionName, nameDesc);
            // Hyphens and spaces are removed before matching SearchName, so "Main St" is sent as
            // "MainSt". The description still shows the text as typed.
            var roadName = searchStr.Replace("-", String.Empty).Replace(" ", String.Empty);
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                queryTemp,
                display,
                "@RoadName", roadName,
                "@Radius", _IntersectionRadius,
                "@InterPtID", interPtID);
        }

        /// <summary>
        /// Finds crashes on any segment that has an alias whose SearchName matches the entered name
        /// by contains, exact or starts-with. The option comes from the match-option box.
        /// </summary>
        private void SearchByRoadName(string searchStr)
        {
            var display = "Road Name ";
            var query = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
	INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.FWSegID IN (SELECT DISTINCT FWSegID FROM dbo.FW_AliasFWSeg ";

            // Each case closes the IN subquery with its own WHERE clause. The filter and animal
            // conditions appended below therefore land in the outer query.
            switch (_SearchOptionComboBox.SelectedIndex)
            {
                case 0:
                    display += String.Format("contains {0}", searchStr);
                    query += " WHERE SearchName LIKE '%' + @RoadName + '%')";
                    break;
                case 1:
                    display += String.Format(" = {0}", searchStr);
                    query += " WHERE SearchName = @RoadName)";
                    break;
                case 2:
                    display += String.Format("starts with {0}", searchStr);
                    query += " WHERE SearchName LIKE @RoadName + '%')";
                    break;
            }
            
            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            query += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            // The same stripping as SearchByRoadInt: "Main-St" and "Main St" both become "MainSt".
            var roadName = searchStr.Replace("-", String.Empty).Replace(" ", String.Empty);
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@RoadName", roadName);
        }

        /// <summary>
        /// Finds crashes by serial number, shown in the result grid as a "Serial Number" column.
        /// </summary>
        private void SearchBySerialNumber(int iVal)
        {
            var query = @"SELECT shp.UID, c.ID, c.SerNum AS 'Serial Number', c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
	INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.SerNum=@SerNum";

            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            query += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";
            var display = "Serial Number = " + iVal.ToSafeString();
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@SerNum", iVal);
        }

        /// <summary>
        /// Finds crashes by their UD-10 number. The caller has already rejected zero and
        /// unparseable text.
        /// </summary>
        private void SearchByUD10(int ud10No)
        {
            var query = @"SELECT shp.UID, c.ID, c.UD10, c.PRNo, c.MP, alias.FullName AS 'Road Name', fw.FromDesc + ' and '+ fw.ToDesc AS 'Between', 
	CONVERT(char(10), c.CrashDate, 101) AS 'Crash Date', ztyp.Description AS 'Crash Type', zSev.Description AS 'Crash Severity'
FROM dbo.CRASH c
	INNER JOIN dbo.zlkCRASH_CrashType zTyp ON c.CrashType=ztyp.Code
	INNER JOIN dbo.zlkCRASH_CrashSeverity zSev ON c.CrashSever=zSev.Code
	INNER JOIN RSUser.TTK_Crash_FEA shp ON c.ID=shp.ID
	INNER JOIN dbo.FW_FWSegMst fw ON c.FWSegID=fw.ID
	INNER JOIN dbo.FW_AliasFWSeg alias ON fw.ID=alias.FWSegID
WHERE alias.fDefault=1 and c.UD10=@UD10";

            if (_LayerIsFiltered)
                query = query.Replace("RSUser.TTK_Crash_FEA", _UserFeatureTableName) + " AND shp.Filtered=1";

            if (!_AnimalCrashesVisible)
                query += " AND shp.Animal=0 ";

            query += " ORDER BY alias.Name, c.PRNo, c.MP, zsev.Code";

            var display = "UD-10 = " + ud10No.ToSafeString();
            _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Search,
                query,
                display,
                "@UD10", ud10No);
        }

        /// <summary>
        /// Fills the intersection list with intersections on a route ("PR") or at the ends of a
        /// control section's segments ("CS"). The crash search then waits for the user to pick a
        /// row.
        /// </summary>
        private void UpdateIntersectionDataSource(int Number, string PRorCS)
        {
            // Clearing first makes the change handler see a null source and return while the list
            // is being rebound.
            _IntersectionComboBox.DataSource = null;
            string query = "";

            if (PRorCS == "PR")
            {
                query = "SELECT DISTINCT PRNo, MP, PtID, Name as IntName FROM dbo.FW_Intersection WHERE ptType=1 AND GS=0 AND PRNo=@Number ORDER BY PRNo, MP";
            }
            else if (PRorCS == "CS")
            {
                // An intersection counts for a control section when it is the begin or end point
                // (BPT or EPT) of a segment on the same route. DISTINCT collapses intersections
                // shared by two segments.
                query = "SELECT DISTINCT ControlSection, i.PRNo, i.MP, i.PtID, i.Name as IntName  FROM dbo.FW_Intersection i INNER JOIN FW_FWSegMst fw on fw.PRNo=i.PRNo and (fw.BPT=i.PtID or fw.EPT=i.PtID) WHERE ptType = 1 AND GS=0 AND ControlSection = @Number ORDER BY ControlSection, MP";
            }

            // IntName is shown, and PtID, read by the change handler, stays in each row's
            // DataRowView.
            _IntersectionComboBox.DisplayMember = "IntName";
            _IntersectionComboBox.DataSource = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@Number", Number);
        }

        /// <summary>
        /// Lists intersections on any route whose full alias name contains the typed text. Unlike
        /// the crash queries, the text is sent without removing hyphens or spaces.
        /// </summary>
        private void UpdateIntersectionDataSource(string roadName)
        {
            _IntersectionComboBox.DataSource = null;
            string query = "SELECT DISTINCT fwInt.PRNo, fwInt.MP, fwInt.PtID, fwInt.Name as IntName FROM dbo.FW_Intersection fwInt INNER JOIN dbo.ROAD_AliasPR alias ON fwInt.PRNo=alias.PRNo WHERE fwInt.ptType=1 AND GS=0 AND alias.FullName LIKE '%'+@RoadName+'%' ORDER BY PRNo, MP";

            _IntersectionComboBox.DisplayMember = "IntName";
            _IntersectionComboBox.DataSource = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@RoadName", roadName);
        }
        #endregion

        #region Private Enums

        /// <summary>
        /// Search kinds resolved from combo captions through _SearchByList. ID remains although its
        /// caption is no longer added to the list.
        /// </summary>
        private enum SearchBy
        {
            RoadName,
            RoadInt,
            PRNo,
            PRNoInt,
            Intersection,
            UD10,
            ID,
            ControlSection,
            SerialNumber,
            ImageNumber,
            PRNoMP,
            CSNoInt
        }

        #endregion
    }
}
