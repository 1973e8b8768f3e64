/*
 * Builds the property-grid option panels for several crash reports and writes the chosen options
 * back out as a parameter string so a report can be replayed. Each SetupReportOptions method first
 * copies saved values from the UserReportInfo parameters into the engine's private fields, then
 * appends grid rows bound by property name to public properties of this engine, so grid edits go
 * through those setters. UserReportParameterValueList does the reverse, emitting tab-separated
 * name/value pairs under the same names the setup methods read. The fields are shared state:
 * whatever a setup method or a grid edit leaves in them is what gets serialized.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared.DB;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.Reports;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Tatuk;
using UniqueObjIdType = System.Int32;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

using C1.Win.C1FlexViewer;
using C1.C1Report;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Contains all the routines for generating the crash reports.
    /// </summary>
    public partial class CrashReportEngine : ReportEngine
    {

        #region SegRank_PerMile

        #region Report Options

        /// <summary>
        /// Restores saved options for the per-mile segment ranking report, then adds rows for
        /// minimum segment length, the top-N limit with its unit, three typical crash costs and two
        /// sort columns with directions.
        /// </summary>
        private void SetupReportOptions_SegRank_PerMile(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            // Runs before the sort-column lookup near the end of this method, which reads
            // _SortColumnsByReportID by this report's ID.
            PopulateSortColumnsList();

            #region BWM-1149 Deteriorate - Required reading of the values from the XML parameter string.

            // With no saved report info the fields keep whatever values they already hold, so
            // options chosen earlier in the session carry over.
            if (reportInfo != null)
            {
                // A missing or empty parameter leaves the field alone, but a non-empty value that
                // fails to parse resets it to DateTime.MinValue, because TryParse always assigns
                // its out argument.
                string stringValue = reportInfo.GetParameterValue("MinUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MinUserCrashDate);

                stringValue = reportInfo.GetParameterValue("MaxUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MaxUserCrashDate);

                // The length is parsed with the current culture; a failed parse sets the field to
                // 0.
                stringValue = reportInfo.GetParameterValue("UserMinSegLength");
                if (!stringValue.IsNullOrEmpty())
                    decimal.TryParse(stringValue, out _UserMinSegLength);

                // The cost fields are integers, so a saved value such as "1500.50" fails
                // int.TryParse and leaves the field at 0 rather than 1500.
                stringValue = reportInfo.GetParameterValue("UserTCPDO");
                if (!stringValue.IsNullOrEmpty())
                    int.TryParse(stringValue, out _UserTCPDO);

                stringValue = reportInfo.GetParameterValue("UserTCIA");
                if (!stringValue.IsNullOrEmpty())
                    int.TryParse(stringValue, out _UserTCIA);

                stringValue = reportInfo.GetParameterValue("UserTCFA");
                if (!stringValue.IsNullOrEmpty())
                    int.TryParse(stringValue, out _UserTCFA);

                // The sort column name is taken verbatim and is not checked against the column
                // list built further down.
                stringValue = reportInfo.GetParameterValue("SegRank_PerMileSortCol1");
                if (!stringValue.IsNullOrEmpty())
                    _SegRank_PerMileSortCol1 = stringValue;
                // Enum.TryParse here is case-sensitive; an unrecognized name sets the direction to
                // the enum's default value.
                stringValue = reportInfo.GetParameterValue("SegRank_PerMileSortDir1");
                if (!stringValue.IsNullOrEmpty())
                    Enum.TryParse(stringValue, out _SegRank_PerMileSortDir1);
                stringValue = reportInfo.GetParameterValue("SegRank_PerMileSortCol2");
                if (!stringValue.IsNullOrEmpty())
                    _SegRank_PerMileSortCol2 = stringValue;
                stringValue = reportInfo.GetParameterValue("SegRank_PerMileSortDir2");
                if (!stringValue.IsNullOrEmpty())
                    Enum.TryParse(stringValue, out _SegRank_PerMileSortDir2);

                // Writing the field directly skips the property setter, so the 100-row cap applied
                // there is not enforced on restored values; a value outside the Int16 range fails
                // to parse and becomes 0.
                stringValue = reportInfo.GetParameterValue("SegRank_PerMileTopN");
                if (!stringValue.IsNullOrEmpty())
                    Int16.TryParse(stringValue, out _SegRank_PerMileTopN);
                stringValue = reportInfo.GetParameterValue("SegRank_PerMileTopWhat");
                if (!stringValue.IsNullOrEmpty())
                    Enum.TryParse(stringValue, out _SegRank_PerMileTopWhat);
            }

            #endregion

            // The grid binds to the UserMinSegLengthString property by name, and the validator
            // limits entries to 0 through 99.999 miles.
            PropertyEnumerator propMinSegLen = propertyGrid.AppendProperty(rootEnum, 0, "Min. Segment Len (miles)", this, "UserMinSegLengthString", String.Empty);
            propMinSegLen.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(0m, 99.999m);

            // The top-N row carries a second bound value named "unit", tied to
            // SegRank_PerMileTopWhat, so the count and its unit are edited together in one row.
            propertyGrid.AppendProperty(rootEnum, 0, "Limit to Top", this, "SegRank_PerMileTopN", String.Empty).Property.AddValue("unit", this, "SegRank_PerMileTopWhat");

            // The three cost rows are grouped under their own subcategory; the propMinSegLen
            // variable is reused to hold each new row while its validator and look are set.
            PropertyEnumerator typicalCostProps = propertyGrid.AppendSubCategory(rootEnum, 0, "Typical Accident Costs");
            propMinSegLen = propertyGrid.AppendProperty(typicalCostProps, 0, "TCPDO ($)", this, "UserTCPDO", String.Empty);
            // Each cost accepts 0 through 99,999,999; the three edit masks differ only in how many
            // digit groups they show.
            propMinSegLen.Property.Value.Validator = new PropertyValidatorMinMax(0m, 99999999m);
            propMinSegLen.Property.Look = new PropertyMaskedEditLook("#,###.##");
            propMinSegLen = propertyGrid.AppendProperty(typicalCostProps, 0, "TCIA ($)", this, "UserTCIA", String.Empty);
            propMinSegLen.Property.Value.Validator = new PropertyValidatorMinMax(0m, 99999999m);
            propMinSegLen.Property.Look = new PropertyMaskedEditLook("##,###.##");
            propMinSegLen = propertyGrid.AppendProperty(typicalCostProps, 0, "TCFA ($)", this, "UserTCFA", String.Empty);
            propMinSegLen.Property.Value.Validator = new PropertyValidatorMinMax(0m, 99999999m);
            propMinSegLen.Property.Look = new PropertyMaskedEditLook("#,###,###.##");

            #region Sort Criteria

            // A new list is made from the dictionary keys so that inserting "None" below changes
            // only this local list, not the shared column map.
            var sortCols = new List<String>(_SortColumnsByReportID[CrashReportID.SegRank_PerMile.ToString()].Keys);

            PropertyEnumerator sortCritEnum = propertyGrid.AppendSubCategory(rootEnum, 0, "Sorting");
            // Defaults the first sort column when nothing was saved or chosen, so the grid never
            // shows an empty primary sort.
            if (_SegRank_PerMileSortCol1.IsNullOrEmpty()) _SegRank_PerMileSortCol1 = "Total Crashes";
            // The first column's choices are taken before "None" is inserted, so the primary sort
            // cannot be switched off.
            propMinSegLen = propertyGrid.AppendProperty(sortCritEnum, 0, "1st Column", this, "SegRank_PerMileSortCol1", String.Empty, new PropertyValueDisplayedAsAttribute(false, sortCols.ToArray()));
            // Only the second column's list, built after this insert, offers "None" as its first
            // choice.
            sortCols.Insert(0, "None");
            // The direction row is appended under the first column row rather than under the
            // Sorting category, so it appears as that column's child.
            propMinSegLen = propertyGrid.AppendProperty(propMinSegLen, 0, "Direction", this, "SegRank_PerMileSortDir1", String.Empty);
            // An unset second sort column defaults to "None", matching the first entry of its
            // choice list.
            if (_SegRank_PerMileSortCol2.IsNullOrEmpty()) _SegRank_PerMileSortCol2 = "None";
            propMinSegLen = propertyGrid.AppendProperty(sortCritEnum, 0, "2nd Column", this, "SegRank_PerMileSortCol2", String.Empty, new PropertyValueDisplayedAsAttribute(false, sortCols.ToArray()));
            propMinSegLen = propertyGrid.AppendProperty(propMinSegLen, 0, "Direction", this, "SegRank_PerMileSortDir2", String.Empty);

            #endregion
        }
        /// <summary>
        /// Each sort property raises its change notification only when the value actually differs,
        /// so setting the same value twice notifies once.
        /// </summary>
        [PropertyFeelAttribute("list")]
        public string SegRank_PerMileSortCol1 { get { return _SegRank_PerMileSortCol1; } set { if (_SegRank_PerMileSortCol1 != value) { _SegRank_PerMileSortCol1 = value; OnPropertyChanged("SegRank_PerMileSortCol1"); } } }
        [PropertyFeelAttribute("list")]
        public SortOrder SegRank_PerMileSortDir1 { get { return _SegRank_PerMileSortDir1; } set { if (_SegRank_PerMileSortDir1 != value) { _SegRank_PerMileSortDir1 = value; OnPropertyChanged("SegRank_PerMileSortDir1"); } } }
        [PropertyFeelAttribute("list")]
        public string SegRank_PerMileSortCol2 { get { return _SegRank_PerMileSortCol2; } set { if (_SegRank_PerMileSortCol2 != value) { _SegRank_PerMileSortCol2 = value; OnPropertyChanged("SegRank_PerMileSortCol2"); } } }
        [PropertyFeelAttribute("list")]
        public SortOrder SegRank_PerMileSortDir2 { get { return _SegRank_PerMileSortDir2; } set { if (_SegRank_PerMileSortDir2 != value) { _SegRank_PerMileSortDir2 = value; OnPropertyChanged("SegRank_PerMileSortDir2"); } } }

        /// <summary>
        /// The grid validator allows 0 through 999, but the setter caps the value at 100 when the
        /// unit is rows. For example, 250 with unit Row is stored as 100, while 250 with another
        /// unit is stored unchanged.
        /// </summary>
        [PropertyLookAttribute(typeof(PropertyUnitLook))]
        [PropertyFeelAttribute("editunit")]
        [PropertyValidatorAttribute(typeof(PropertyValidatorMinMax), new object[] { (Int16)0, (Int16)999 })]
        public Int16 SegRank_PerMileTopN
        {
            get { return _SegRank_PerMileTopN; }
            set
            {
                if (_SegRank_PerMileTopN != value)
                {
                    // The cap is applied before the field is written, so the stored value and the
                    // change notification both carry the capped number.
                    if (value > 100 && _SegRank_PerMileTopWhat == SegRank_PerMileTopWhatUnit.Row) value = 100;
                    _SegRank_PerMileTopN = value;
                    OnPropertyChanged("SegRank_PerMileTopN");
                }
            }
        }
        /// <summary>
        /// Bound as the unit of SegRank_PerMileTopN; switching the unit to rows also trims an
        /// existing count above 100.
        /// </summary>
        [ValueAddedToPropertyAttribute("unit", "SegRank_PerMileTopN")]
        public SegRank_PerMileTopWhatUnit SegRank_PerMileTopWhat 
        {
            get { return _SegRank_PerMileTopWhat; }
            set
            {
                if (_SegRank_PerMileTopWhat != value)
                {
                    _SegRank_PerMileTopWhat = value;
                    // Goes through the public TopN setter rather than the field, so a TopN change
                    // notification is raised first, followed by the notification for the unit.
                    if (_SegRank_PerMileTopN > 100 && _SegRank_PerMileTopWhat == SegRank_PerMileTopWhatUnit.Row) SegRank_PerMileTopN = 100;
                    OnPropertyChanged("SegRank_PerMileTopWhat");
                }
            }
        }
        #endregion

        #endregion

        #region Common

        #region Report Options

        /// <summary>
        /// Restores the date range, road (PR) and beginning/ending milepoints, then adds rows for
        /// road and milepoint range plus two link rows for finding or clearing them.
        /// </summary>
        private void SetupReportOptions_DatesPRMPArea(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo) {
            // Ensures _UserPR is never null, so the grid binding and the serializer's
            // _UserPR.ToString() have an object to work with even when no road was saved.
            if (_UserPR == null) _UserPR = new PR();
            #region BWM-1149 Deteriorate - Required reading of the values from the XML parameter string.

            if (reportInfo != null)
            {
                string stringValue = reportInfo.GetParameterValue("MinUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MinUserCrashDate);

                stringValue = reportInfo.GetParameterValue("MaxUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MaxUserCrashDate);

                stringValue = reportInfo.GetParameterValue("UserPR");
                if (!stringValue.IsNullOrEmpty())
                {
                    // Expects "id : name" with the spaced colon as separator; for example "42 :
                    // Oak Road" yields a PR with ID 42 and name "Oak Road". A name that itself
                    // contains " : " produces more than two parts and the saved road is ignored.
                    String[] splitString = stringValue.Split(new string[1] { " : " }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitString.Length == 2)
                    {
                        int newID = 0;
                        // If the ID part is not an integer the previous road is kept.
                        if (int.TryParse(splitString[0], out newID))
                        {
                            _UserPR = new PR(newID, splitString[1]);
                        }
                    }
                }
                // Milepoints are decimals; a failed parse sets the field to 0.
                stringValue = reportInfo.GetParameterValue("UserBmp");
                if (!stringValue.IsNullOrEmpty())
                    Decimal.TryParse(stringValue, out _UserBmp);

                stringValue = reportInfo.GetParameterValue("UserEmp");
                if (!stringValue.IsNullOrEmpty())
                    Decimal.TryParse(stringValue, out _UserEmp);
            }

            #endregion

            // The milepoint range is shown through the UserMPRange property rather than as
            // separate begin and end rows.
            propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", String.Empty);
            propertyGrid.AppendProperty(rootEnum, 0, "Milepoint Range", this, "UserMPRange", String.Empty);
            // Link rows have no bound value; the tag constant assigned to each is what identifies
            // which action the link stands for.
            PropertyEnumerator propFindPR = propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road/Milepoint Range...", String.Empty);
            propFindPR.Property.Tag = FIND_PR_MP_RANGE;
            PropertyEnumerator propClearPR = propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Clear Road/Milepoint Range", String.Empty);
            propClearPR.Property.Tag = CLEAR_PR_MP_RANGE;
        }
        #endregion

        #endregion

        #region SumSt and Unloc

        #region Report Options

        /// <summary>
        /// Restores only the crash date range and adds no grid rows of its own.
        /// </summary>
        private void SetupReportOptions_SumSt(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo) {
            // Runs before the saved dates are applied, so a saved date takes precedence over
            // anything it puts in the same fields.
            PopulateMinMaxCrashDates();
            #region BWM-1149 Deteriorate - Required reading of the values from the XML parameter string.

            if (reportInfo != null)
            {
                string stringValue = reportInfo.GetParameterValue("MinUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MinUserCrashDate);

                stringValue = reportInfo.GetParameterValue("MaxUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MaxUserCrashDate);
            }

            #endregion
        }

        /// <summary>
        /// Restores the date range, road and intersection for the intersection summary, then adds
        /// rows for road by PR or control section, intersection, two find links and a radius
        /// picker.
        /// </summary>
        private void SetupReportOptions_SumStInt(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo) {
            PopulateIntersectionRadiusList();
            // Picks the first available radius only when none is set yet (0) and the list is not
            // empty, so an existing choice is kept.
            if (_IntersectionRadiusList.Count > 0 && _UserIntRadius == 0) _UserIntRadius = _IntersectionRadiusList[0];
            if (_UserPR == null) _UserPR = new PR();

            #region BWM-1149 Deteriorate - Required reading of the values from the XML parameter string.

            if (reportInfo != null)
            {
                string stringValue = reportInfo.GetParameterValue("MinUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MinUserCrashDate);

                stringValue = reportInfo.GetParameterValue("MaxUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MaxUserCrashDate);

                stringValue = reportInfo.GetParameterValue("UserPR");
                if (!stringValue.IsNullOrEmpty())
                {
                    String[] splitString = stringValue.Split(new string[1] { " : " }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitString.Length == 2)
                    {
                        int newID = 0;
                        if (int.TryParse(splitString[0], out newID))
                        {
                            _UserPR = new PR(newID, splitString[1]);
                        }
                    }
                }
                // Expects "milepoint~name~point ID"; for example "3.25~Oak Road~P17" sets
                // milepoint 3.25, name "Oak Road" and point ID "P17". Empty segments are dropped,
                // so an empty name leaves two parts and the whole value is ignored.
                stringValue = reportInfo.GetParameterValue("UserIntersectionInfo");
                if (!stringValue.IsNullOrEmpty())
                {
                    const Char SEPARATOR = '~';
                    String[] subData = stringValue.Split(new Char[1] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                    if (subData.Length == 3)
                    {
                        decimal newUserIntMp = 0;
                        // The milepoint and name go through their public properties, while the
                        // point ID is written to its field; if the milepoint fails to parse, the
                        // name and ID are still applied.
                        if (decimal.TryParse(subData[0], out newUserIntMp))
                        {
                            UserIntMp = newUserIntMp;
                        }
                        UserIntName = subData[1];
                        _UserIntPtID = subData[2];
                    }
                }
            }

            #endregion

            propertyGrid.AppendProperty(rootEnum, -1002, "Road Name (PR)", this, "UserPR", String.Empty);
            propertyGrid.AppendProperty(rootEnum, -1003, "Road Name (CS)", this, "UserControlSection", String.Empty);
            propertyGrid.AppendProperty(rootEnum, 0, "Intersection", this, "UserIntersectionInfo", String.Empty);
            PropertyEnumerator propFindPRInt = propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find PR/Intersection...", String.Empty);
            propFindPRInt.Property.Tag = FIND_PR_INT;
            PropertyEnumerator propFindCSInt = propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find CS/Intersection...", String.Empty);
            propFindCSInt.Property.Tag = FIND_CS_INT;
            // The radius list is boxed into objects because the display attribute takes an object
            // array; the row's feel is then set to the registered "list" so it shows as a
            // drop-down of those values.
            object[] propIntRadiusRange = _IntersectionRadiusList.Select(i => (object)i).ToArray();
            propertyGrid.AppendProperty(rootEnum, -1000, "Radius (feet)", this, "UserIntRadius", String.Empty, new PropertyValueDisplayedAsAttribute(false, propIntRadiusRange)).Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }
        /// <summary>
        /// Restores the date range and road, then adds the road row and a link to search for a
        /// road.
        /// </summary>
        private void SetupReportOptions_SumStPR(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo) {
            if (_UserPR == null) _UserPR = new PR();

            #region BWM-1149 Deteriorate - Required reading of the values from the XML parameter string.

            if (reportInfo != null)
            {
                string stringValue = reportInfo.GetParameterValue("MinUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MinUserCrashDate);

                stringValue = reportInfo.GetParameterValue("MaxUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MaxUserCrashDate);

                stringValue = reportInfo.GetParameterValue("UserPR");
                if (!stringValue.IsNullOrEmpty())
                {
                    String[] splitString = stringValue.Split(new string[1] { " : " }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitString.Length == 2)
                    {
                        int newID = 0;
                        if (int.TryParse(splitString[0], out newID))
                        {
                            _UserPR = new PR(newID, splitString[1]);
                        }
                    }
                }
            }

            #endregion

            propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", String.Empty);
            PropertyEnumerator propFindPR = propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road...", String.Empty);
            propFindPR.Property.Tag = FIND_PR;
        }
        /// <summary>
        /// Restores only the crash date range for the unlocated-crash report; no grid rows are
        /// added here.
        /// </summary>
        private void SetupReportOptions_Unloc(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo) {
            #region BWM-1149 Deteriorate - Required reading of the values from the XML parameter string.

            if (reportInfo != null)
            {
                string stringValue = reportInfo.GetParameterValue("MinUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MinUserCrashDate);

                stringValue = reportInfo.GetParameterValue("MaxUserCrashDate");
                if (!stringValue.IsNullOrEmpty())
                    DateTime.TryParse(stringValue, out _MaxUserCrashDate);
            }

            #endregion
        }
        #endregion

        #endregion

        /// <summary>
        /// Stores the indexed string value of all important values for the report and the report object for replay if needed.
        /// </summary>
        /// <param name="reportID">The report ID the necessary parameters are being retrieved for.</param>
        /// <returns></returns>
        protected override string UserReportParameterValueList(string reportID)
        {
            // Stays empty unless a recognized report ID selects one of the cases below.
            String reportParameterList = String.Empty;
            CrashReportID eReportID;
            // An ID string that does not name a CrashReportID yields an empty list instead of
            // throwing.
            if (!Enum.TryParse<CrashReportID>(reportID, out eReportID))
            {
                return String.Empty;
            }
            switch (eReportID)
            {
                case CrashReportID.Alch:
                case CrashReportID.AlchCtlSec:
                case CrashReportID.SCR_Network:
                case CrashReportID.SumSt:
                case CrashReportID.Unloc:
                    // Names and values alternate, each separated by a tab, e.g.
                    // "MinUserCrashDate", tab, date, tab, "MaxUserCrashDate", tab, date. Dates use
                    // the current culture's ToString, which DateTime.TryParse in the setup methods
                    // reads back under the same culture.
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        ;
                    break;
                case CrashReportID.CurveRank:
                    // The parameter names written here must stay identical to the names passed to
                    // GetParameterValue when restoring, or the saved value is silently skipped on
                    // replay.
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserMinSegLength" + "\t" + _UserMinSegLength.ToString()
                        + "\t" + "UserTCPDO" + "\t" + _UserTCPDO.ToString()
                        + "\t" + "UserTCIA" + "\t" + _UserTCIA.ToString()
                        + "\t" + "UserTCFA" + "\t" + _UserTCFA.ToString()
                        + "\t" + "CurveRankSortCol1" + "\t" + _CurveRankSortCol1
                        + "\t" + "CurveRankSortDir1" + "\t" + _CurveRankSortDir1.ToString()
                        + "\t" + "CurveRankSortCol2" + "\t" + _CurveRankSortCol2
                        + "\t" + "CurveRankSortDir2" + "\t" + _CurveRankSortDir2.ToString()
                        + "\t" + "CurveRankTopN" + "\t" + _CurveRankTopN.ToString()
                        + "\t" + "CurveRankTopWhat" + "\t" + _CurveRankTopWhat.ToString()
                        ;
                    break;
                case CrashReportID.IntRank:
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserTCPDO" + "\t" + _UserTCPDO.ToString()
                        + "\t" + "UserTCIA" + "\t" + _UserTCIA.ToString()
                        + "\t" + "UserTCFA" + "\t" + _UserTCFA.ToString()
                        + "\t" + "IntRankSortCol1" + "\t" + _IntRankSortCol1
                        + "\t" + "IntRankSortDir1" + "\t" + _IntRankSortDir1.ToString()
                        + "\t" + "IntRankSortCol2" + "\t" + _IntRankSortCol2
                        + "\t" + "IntRankSortDir2" + "\t" + _IntRankSortDir2.ToString()
                        + "\t" + "IntRankTopN" + "\t" + _IntRankTopN.ToString()
                        + "\t" + "IntRankTopWhat" + "\t" + _IntRankTopWhat.ToString()
                        ;
                    break;
                case CrashReportID.IntchgRank:
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserTCPDO" + "\t" + _UserTCPDO.ToString()
                        + "\t" + "UserTCIA" + "\t" + _UserTCIA.ToString()
                        + "\t" + "UserTCFA" + "\t" + _UserTCFA.ToString()
                        + "\t" + "IntchgRankSortCol1" + "\t" + _IntchgRankSortCol1
                        + "\t" + "IntchgRankSortDir1" + "\t" + _IntchgRankSortDir1.ToString()
                        + "\t" + "IntchgRankSortCol2" + "\t" + _IntchgRankSortCol2
                        + "\t" + "IntchgRankSortDir2" + "\t" + _IntchgRankSortDir2.ToString()
                        + "\t" + "IntchgRankTopN" + "\t" + _IntchgRankTopN.ToString()
                        + "\t" + "IntchgRankTopWhat" + "\t" + _IntchgRankTopWhat.ToString()
                        ;
                    break;
                case CrashReportID.SCR_Int:
                case CrashReportID.SCR_IntYr:
                case CrashReportID.SCR_OneLine:
                case CrashReportID.SumStInt:
                    // The intersection is re-joined with '~' in the same milepoint, name, point ID
                    // order that SetupReportOptions_SumStInt splits it in.
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserPR" + "\t" + _UserPR.ToString()
                        + "\t" + "UserIntersectionInfo" + "\t" + _UserIntMp.ToString() + "~" + _UserIntName + "~" + _UserIntPtID
                        ;
                    break;
                case CrashReportID.OneLineListing:
                case CrashReportID.SCR_Mp:
                case CrashReportID.SCR_Mp_Det:
                case CrashReportID.SevTab:
                case CrashReportID.SumChar:
                case CrashReportID.SumDirYr:
                    // Road and milepoint reports save the PR as its ToString form plus the
                    // beginning and ending milepoints.
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserPR" + "\t" + _UserPR.ToString()
                        + "\t" + "UserBmp" + "\t" + _UserBmp.ToString()
                        + "\t" + "UserEmp" + "\t" + _UserEmp.ToString()
                        ;
                    break;
                case CrashReportID.SCR_MpCtlSec:
                case CrashReportID.SCR_Mp_DetCtlSec:
                    // Control-section variants save _UserCtlSec in place of the road.
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserCtlSec" + "\t" + _UserCtlSec.ToString()
                        + "\t" + "UserBmp" + "\t" + _UserBmp.ToString()
                        + "\t" + "UserEmp" + "\t" + _UserEmp.ToString()
                        ;
                    break;
                case CrashReportID.SCR_PR:
                case CrashReportID.SumStPR:
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserPR" + "\t" + _UserPR.ToString()
                        ;
                    break;
                case CrashReportID.SCR_CtlSec:
                case CrashReportID.SumStCtlSec:
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserCtlSec" + "\t" + _UserCtlSec.ToString()
                        ;
                    break;
                case CrashReportID.SegRank:
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserMinSegLength" + "\t" + _UserMinSegLength.ToString()
                        + "\t" + "UserTCPDO" + "\t" + _UserTCPDO.ToString()
                        + "\t" + "UserTCIA" + "\t" + _UserTCIA.ToString()
                        + "\t" + "UserTCFA" + "\t" + _UserTCFA.ToString()
                        + "\t" + "SegRankSortCol1" + "\t" + _SegRankSortCol1
                        + "\t" + "SegRankSortDir1" + "\t" + _SegRankSortDir1.ToString()
                        + "\t" + "SegRankSortCol2" + "\t" + _SegRankSortCol2
                        + "\t" + "SegRankSortDir2" + "\t" + _SegRankSortDir2.ToString()
                        + "\t" + "SegRankTopN" + "\t" + _SegRankTopN.ToString()
                        + "\t" + "SegRankTopWhat" + "\t" + _SegRankTopWhat.ToString()
                        ;
                    break;
                case CrashReportID.SegRank_PerMile:
                    // These keys match the ones SetupReportOptions_SegRank_PerMile reads, so a
                    // saved per-mile ranking restores its costs, sort order and top-N limit.
                    reportParameterList = "MinUserCrashDate" + "\t" + _MinUserCrashDate.ToString()
                        + "\t" + "MaxUserCrashDate" + "\t" + _MaxUserCrashDate.ToString()
                        + "\t" + "UserMinSegLength" + "\t" + _UserMinSegLength.ToString()
                        + "\t" + "UserTCPDO" + "\t" + _UserTCPDO.ToString()
                        + "\t" + "UserTCIA" + "\t" + _UserTCIA.ToString()
                        + "\t" + "UserTCFA" + "\t" + _UserTCFA.ToString()
                        + "\t" + "SegRank_PerMileSortCol1" + "\t" + _SegRank_PerMileSortCol1
                        + "\t" + "SegRank_PerMileSortDir1" + "\t" + _SegRank_PerMileSortDir1.ToString()
                        + "\t" + "SegRank_PerMileSortCol2" + "\t" + _SegRank_PerMileSortCol2
                        + "\t" + "SegRank_PerMileSortDir2" + "\t" + _SegRank_PerMileSortDir2.ToString()
                        + "\t" + "SegRank_PerMileTopN" + "\t" + _SegRank_PerMileTopN.ToString()
                        + "\t" + "SegRank_PerMileTopWhat" + "\t" + _SegRank_PerMileTopWhat.ToString()
                        ;
                    break;
                // Report IDs without a case here save no parameters.
                default:
                    return String.Empty;
            }
            // The list has no trailing tab; the last value ends the string.
            return reportParameterList;
        }
    }
}
