/*
 * Builds the option panels for three ranking reports (curve, intersection and interchange) in a
 * SmartPropertyGrid, and holds the option properties those panels bind to. Each
 * SetupReportOptions_ method first copies saved parameter strings from a UserReportInfo into
 * backing fields. It then appends grid rows that name properties of this engine by string, so the
 * grid reads and writes those properties by name. The cost fields and crash date fields are shared
 * by all three reports, while sort and top-N fields are kept per report. The top-N properties pair
 * a count with a unit and keep the count at 100 or less whenever the unit is AllCrashes.
 */
namespace VELVATEC.Roadsoft.Crash
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Roadsoft.Shared.PCL;
    using VELVATEC.Roadsoft.Core;
    using VELVATEC.Roadsoft.Core.Reports;
    using VELVATEC.Roadsoft.Crash.OM;
    using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
    using DALRINOR.SmartPropertyGrid;

    /// <summary>The crash report engine.</summary>
    public partial class CrashReportEngine : ReportEngine
    {
      #region CurveRank Report Options
      #region Report Options Grid Display
      /// <summary>
      /// Saved values are restored before any row is appended, so the rows are built over the
      /// restored fields. When reportInfo is null the fields keep whatever they already held, and
      /// only the sort-column defaults further down are applied.
      /// </summary>
      private void SetupReportOptions_CurveRank(PropertyGrid propertyGrid,PropertyEnumerator rootEnum, UserReportInfo reportInfo)
      {
        // Runs first because the sort rows below take their column names from
        // _SortColumnsByReportID.
        PopulateSortColumnsList();

        // Add saved parameters to report class
        if (reportInfo != null)
        {
            // Each saved value is applied only when present, so an empty or missing string leaves
            // the field untouched. A present but unparsable string behaves differently: TryParse
            // sets its out argument to the type's default on failure, so the field becomes
            // DateTime.MinValue, 0 or the enum's zero value instead of keeping its old value.
            string val = reportInfo.GetParameterValue("MinUserCrashDate");
            if (!val.IsNullOrEmpty())
            {
                DateTime.TryParse(val, out _MinUserCrashDate);
            }

            val = reportInfo.GetParameterValue("MaxUserCrashDate");
            if (!val.IsNullOrEmpty())
            {
                DateTime.TryParse(val, out _MaxUserCrashDate);
            }

            val = reportInfo.GetParameterValue("UserMinSegLength");
            if (!val.IsNullOrEmpty())
            {
                // Parsed straight into the decimal field, so the 0 to 99.999 range that the grid
                // validator checks below does not apply to saved values.
                Decimal.TryParse(val, out _UserMinSegLength);
            }

            val = reportInfo.GetParameterValue("UserTCPDO");
            if (!val.IsNullOrEmpty())
            {
                // UserTCPDO, UserTCIA and UserTCFA are also restored by the IntRank and IntchRank
                // setups, so whichever report was set up last decides their values.
                int.TryParse(val, out _UserTCPDO);
            }

            val = reportInfo.GetParameterValue("UserTCIA");
            if (!val.IsNullOrEmpty())
            {
                int.TryParse(val, out _UserTCIA);
            }

            val = reportInfo.GetParameterValue("UserTCFA");
            if (!val.IsNullOrEmpty())
            {
                int.TryParse(val, out _UserTCFA);
            }

            val = reportInfo.GetParameterValue("CurveRankSortCol1");
            if (!val.IsNullOrEmpty())
            {
                // Column names are kept as plain text and are not checked against the sort-column
                // list built below.
                _CurveRankSortCol1 = val;
            }
            val = reportInfo.GetParameterValue("CurveRankSortDir1");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _CurveRankSortDir1);
            }
            val = reportInfo.GetParameterValue("CurveRankSortCol2");
            if (!val.IsNullOrEmpty())
            {
                _CurveRankSortCol2 = val;
            }
            val = reportInfo.GetParameterValue("CurveRankSortDir2");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _CurveRankSortDir2);
            }

            val = reportInfo.GetParameterValue("CurveRankTopN");
            if (!val.IsNullOrEmpty())
            {
                // Written to the field rather than through CurveRankTopN, so neither the 100 cap
                // for AllCrashes nor the change notification runs here. For example, a saved 250
                // with unit AllCrashes stays 250 until a top-N setter is called.
                Int16.TryParse(val, out _CurveRankTopN);
            }
            val = reportInfo.GetParameterValue("CurveRankTopWhat");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _CurveRankTopWhat);
            }
    }

        // Bound to the string property UserMinSegLengthString rather than to the decimal field,
        // and PropertyValidatorMinMaxEx limits grid input to 0 through 99.999 miles.
        PropertyEnumerator propEnumerator = propertyGrid.AppendProperty(rootEnum, 0, "Min. Segment Len (miles)",
                                                                        this, "UserMinSegLengthString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 99.999m);
        // top option
        propEnumerator = propertyGrid.AppendProperty(rootEnum, 0, "Limit to Top", this, "CurveRankTopN", string.Empty);

        // Attaches CurveRankTopWhat as the "unit" value of the count row, which matches the
        // ValueAddedToProperty attribute on that property.
        propEnumerator.Property.AddValue("unit", this, "CurveRankTopWhat");
        // property values
        PropertyEnumerator categoryEnum = propertyGrid.AppendSubCategory(rootEnum, 0, "Typical Accident Costs");
        // Each cost row binds a string property over a shared cost field and accepts 1 to
        // 2147000000, which is just below int.MaxValue (2147483647).
        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCPDO ($)", this, "UserTCPDOString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCIA ($)", this, "UserTCIAString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCFA ($)", this, "UserTCFAString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        // Column + direction
        PropertyEnumerator sortCategoryEnum = propertyGrid.AppendSubCategory(rootEnum, 0, "Sorting");
        // Copies the CurveRank key set into a new list, so inserting "None" below does not alter
        // the collection held in _SortColumnsByReportID.
        List<string> sortColumns = new List<string>(_SortColumnsByReportID[CrashReportID.CurveRank.ToString()].Keys);
        // Default first sort column when no value was saved or restored.
        if (_CurveRankSortCol1.IsNullOrEmpty())
            _CurveRankSortCol1 = "Total Crashes";
        // The choices for this row come from an array taken before "None" is inserted, so "None"
        // is not offered for the first sort column.
        propEnumerator = propertyGrid.AppendProperty(sortCategoryEnum, 0, "1st Column", this, "CurveRankSortCol1", string.Empty, new PropertyValueDisplayedAsAttribute(false, sortColumns.ToArray()));
        // Index 0 puts "None" at the top of the second column's list. The insert has to follow the
        // ToArray above, or the first column would offer it too.
        sortColumns.Insert(0, "None");
        // Appended under the column row's enumerator rather than under the Sorting category, so
        // each direction appears as a child of its column.
        propEnumerator = propertyGrid.AppendProperty(propEnumerator, 0, "Direction", this, "CurveRankSortDir1", string.Empty);
        // An empty second sort column defaults to "None", a value the first-column list does not
        // contain.
        if (_CurveRankSortCol2.IsNullOrEmpty()) _CurveRankSortCol2 = "None";
        propEnumerator = propertyGrid.AppendProperty(sortCategoryEnum, 0, "2nd Column", this, "CurveRankSortCol2", string.Empty, new PropertyValueDisplayedAsAttribute(false, sortColumns.ToArray()));
        propEnumerator = propertyGrid.AppendProperty(propEnumerator, 0, "Direction", this, "CurveRankSortDir2", string.Empty);
      }
      #endregion

      #region Options
      /// <summary>
      /// The list feel shows a drop-down. Its choices come from the
      /// PropertyValueDisplayedAsAttribute passed when the row is appended in setup.
      /// </summary>
      [PropertyFeel("list")]
      public string CurveRankSortCol1
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _CurveRankSortCol1; }
        // The inequality test keeps OnPropertyChanged from firing when the grid writes back an
        // unchanged value. Every option setter in this file follows the same pattern.
        set { if (_CurveRankSortCol1 != value) { _CurveRankSortCol1 = value; OnPropertyChanged("CurveRankSortCol1"); } }
      }
      /// <summary>
      /// SortOrder here is the Windows Forms enum, so saved directions are parsed by Enum.TryParse
      /// from its member names.
      /// </summary>
      [PropertyFeel("list")]
      public SortOrder CurveRankSortDir1
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _CurveRankSortDir1; }
        set { if (_CurveRankSortDir1 != value) { _CurveRankSortDir1 = value; OnPropertyChanged("CurveRankSortDir1"); } }
      }
      [PropertyFeel("list")]
      public string CurveRankSortCol2
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _CurveRankSortCol2; }
        set { if (_CurveRankSortCol2 != value) { _CurveRankSortCol2 = value; OnPropertyChanged("CurveRankSortCol2"); } }
      }
      [PropertyFeel("list")]
      public SortOrder CurveRankSortDir2
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _CurveRankSortDir2; }
        set { if (_CurveRankSortDir2 != value) { _CurveRankSortDir2 = value; OnPropertyChanged("CurveRankSortDir2"); } }
      }
      #endregion

      #region Top Options
      /// <summary>
      /// The attribute validator bounds the count to 0 through 999 in the grid. The editunit feel
      /// with PropertyUnitLook shows the count together with the unit value attached during setup.
      /// </summary>
      [PropertyLook(typeof(PropertyUnitLook)), PropertyValidator(typeof(PropertyValidatorMinMax), (short)0, (short)999), PropertyFeel("editunit")]
      public short CurveRankTopN
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _CurveRankTopN; }
        set
        {
          if (_CurveRankTopN != value)
          {
            // With AllCrashes as the unit the count is capped at 100, so entering 250 stores 100,
            // while 250 with any other unit is stored unchanged. The cap is applied only after the
            // inequality test.
            if (value > 100 && _CurveRankTopWhat == CurveRankTopWhatUnit.AllCrashes) { value = 100; }
            _CurveRankTopN = value; OnPropertyChanged("CurveRankTopN");
          }
        }
      }
      [ValueAddedToProperty("unit", "CurveRankTopN")]
      public CurveRankTopWhatUnit CurveRankTopWhat
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _CurveRankTopWhat; }
        set
        {
          if (_CurveRankTopWhat != value)
          {
            // The unit is stored before the check so that the CurveRankTopN setter, which reads
            // _CurveRankTopWhat, sees the new unit when it is called.
            _CurveRankTopWhat = value;
            // Goes through the property instead of the field, so the count's own change
            // notification fires. For example, switching to AllCrashes with a count of 300 leaves
            // a count of 100.
            if (_CurveRankTopN > 100 && _CurveRankTopWhat == CurveRankTopWhatUnit.AllCrashes) { CurveRankTopN = 100; }
            // Raised after the count is capped, so listeners of CurveRankTopWhat already see the
            // capped count.
            OnPropertyChanged("CurveRankTopWhat");
          }
        }
      }
      #endregion
      #endregion



      #region IntRank Report Options
      #region Report Options Grid Display
      /// <summary>
      /// Follows the same flow as the curve setup, but it has no minimum segment length and adds an
      /// intersection radius drop-down.
      /// </summary>
      private void SetupReportOptions_IntRank(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
      {
          // Fills _IntersectionRadiusList, which both the radius default and the radius drop-down
          // below read.
          PopulateIntersectionRadiusList();
          PopulateSortColumnsList();

          // A radius of 0 counts as unset and takes the first list entry, while an empty list
          // leaves it at 0. None of the saved keys read below is a radius, so the radius is not
          // restored from reportInfo here.
          if (_IntersectionRadiusList.Count > 0 && _UserIntRadius == 0) { _UserIntRadius = _IntersectionRadiusList[0]; }

        // Add saved parameters to report class
        if (reportInfo != null)
        {
            string val = reportInfo.GetParameterValue("MinUserCrashDate");
            if (!val.IsNullOrEmpty())
            {
                // Same rule as the other setups: a present but unparsable string resets the field
                // to its type's default.
                DateTime.TryParse(val, out _MinUserCrashDate);
            }

            val = reportInfo.GetParameterValue("MaxUserCrashDate");
            if (!val.IsNullOrEmpty())
            {
                DateTime.TryParse(val, out _MaxUserCrashDate);
            }

            val = reportInfo.GetParameterValue("UserTCPDO");
            if (!val.IsNullOrEmpty())
            {
                // These three cost fields are the same shared fields the curve and interchange
                // setups write.
                int.TryParse(val, out _UserTCPDO);
            }

            val = reportInfo.GetParameterValue("UserTCIA");
            if (!val.IsNullOrEmpty())
            {
                int.TryParse(val, out _UserTCIA);
            }

            val = reportInfo.GetParameterValue("UserTCFA");
            if (!val.IsNullOrEmpty())
            {
                int.TryParse(val, out _UserTCFA);
            }

            val = reportInfo.GetParameterValue("IntRankSortCol1");
            if (!val.IsNullOrEmpty())
            {
                // Stored as plain text, the same as the curve sort columns.
                _IntRankSortCol1 = val;
            }
            val = reportInfo.GetParameterValue("IntRankSortDir1");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _IntRankSortDir1);
            }
            val = reportInfo.GetParameterValue("IntRankSortCol2");
            if (!val.IsNullOrEmpty())
            {
                _IntRankSortCol2 = val;
            }
            val = reportInfo.GetParameterValue("IntRankSortDir2");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _IntRankSortDir2);
            }

            val = reportInfo.GetParameterValue("IntRankTopN");
            if (!val.IsNullOrEmpty())
            {
                // Written to the field directly, so a saved count over 100 with AllCrashes is not
                // capped until one of the IntRank top-N setters runs.
                Int16.TryParse(val, out _IntRankTopN);
            }
            val = reportInfo.GetParameterValue("IntRankTopWhat");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _IntRankTopWhat);
            }
        }
        // Append Radius (drop down list).
        object[] values = _IntersectionRadiusList.Select(i => (object)i).ToArray(); // Converting to an object array.
        // The radius values are boxed into an object array and passed as this row's choices. The
        // list feel set next turns the row into a drop-down over those values.
        PropertyEnumerator propEnumerator = propertyGrid.AppendProperty(rootEnum, -1000, "Radius (feet)", this, "UserIntRadius", string.Empty, new PropertyValueDisplayedAsAttribute(false, values));
        propEnumerator.Property.Feel = propertyGrid.GetRegisteredFeel("list");

        // The count and its unit share one row, the same as in the curve setup.
        propEnumerator = propertyGrid.AppendProperty(rootEnum, 0, "Limit to Top", this, "IntRankTopN", string.Empty);
        propEnumerator.Property.AddValue("unit", this, "IntRankTopWhat");
        // property values
        PropertyEnumerator categoryEnum = propertyGrid.AppendSubCategory(rootEnum, 0, "Typical Accident Costs");
        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCPDO ($)", this, "UserTCPDOString", string.Empty);
        // The range is the same as in the curve setup, applied to the shared cost fields.
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCIA ($)", this, "UserTCIAString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCFA ($)", this, "UserTCFAString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        // Column + direction
        PropertyEnumerator sortCategoryEnum = propertyGrid.AppendSubCategory(rootEnum, 0, "Sorting");
        // The key set for IntRank is copied so that "None" can be inserted for the second column
        // only.
        List<string> sortColumns = new List<string>(_SortColumnsByReportID[CrashReportID.IntRank.ToString()].Keys);
        if (_IntRankSortCol1.IsNullOrEmpty())
            _IntRankSortCol1 = "Total Crashes";
        propEnumerator = propertyGrid.AppendProperty(sortCategoryEnum, 0, "1st Column", this, "IntRankSortCol1", string.Empty, new PropertyValueDisplayedAsAttribute(false, sortColumns.ToArray()));
        // Inserted after the first column's array is taken, so only the second column offers
        // "None".
        sortColumns.Insert(0, "None");
        // The direction row hangs under the first-column row.
        propEnumerator = propertyGrid.AppendProperty(propEnumerator, 0, "Direction", this, "IntRankSortDir1", string.Empty);
        if (_IntRankSortCol2.IsNullOrEmpty()) _IntRankSortCol2 = "None";
        propEnumerator = propertyGrid.AppendProperty(sortCategoryEnum, 0, "2nd Column", this, "IntRankSortCol2", string.Empty, new PropertyValueDisplayedAsAttribute(false, sortColumns.ToArray()));
        propEnumerator = propertyGrid.AppendProperty(propEnumerator, 0, "Direction", this, "IntRankSortDir2", string.Empty);
      }
      #endregion

      #region Options
      [PropertyFeel("list")]
      public string IntRankSortCol1
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntRankSortCol1; }
        // Writes and notifies only on a real change.
        set { if (_IntRankSortCol1 != value) { _IntRankSortCol1 = value; OnPropertyChanged("IntRankSortCol1"); } }
      }
      [PropertyFeel("list")]
      public SortOrder IntRankSortDir1
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntRankSortDir1; }
        set { if (_IntRankSortDir1 != value) { _IntRankSortDir1 = value; OnPropertyChanged("IntRankSortDir1"); } }
      }
      [PropertyFeel("list")]
      public string IntRankSortCol2
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntRankSortCol2; }
        set { if (_IntRankSortCol2 != value) { _IntRankSortCol2 = value; OnPropertyChanged("IntRankSortCol2"); } }
      }
      [PropertyFeel("list")]
      public SortOrder IntRankSortDir2
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntRankSortDir2; }
        set { if (_IntRankSortDir2 != value) { _IntRankSortDir2 = value; OnPropertyChanged("IntRankSortDir2"); } }
      }
      #endregion

      #region Top Options
      [PropertyLook(typeof(PropertyUnitLook)), PropertyValidator(typeof(PropertyValidatorMinMax), (short)0, (short)999), PropertyFeel("editunit")]
      public short IntRankTopN
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntRankTopN; }
        set
        {
          // The inequality test runs before the cap, the same as in CurveRankTopN.
          if (_IntRankTopN != value)
          {
            // Same AllCrashes cap as CurveRankTopN, applied with the intersection unit enum: a
            // count of 500 is stored as 100.
            if (value > 100 && _IntRankTopWhat == IntRankTopWhatUnit.AllCrashes) { value = 100; }
            _IntRankTopN = value; OnPropertyChanged("IntRankTopN");
          }
        }
      }
      [ValueAddedToProperty("unit", "IntRankTopN")]
      public IntRankTopWhatUnit IntRankTopWhat
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntRankTopWhat; }
        set
        {
          if (_IntRankTopWhat != value)
          {
            // The unit is stored first so that the IntRankTopN setter called next sees AllCrashes.
            _IntRankTopWhat = value;
            // Set through the property so that the count's change notification fires before the
            // unit's.
            if (_IntRankTopN > 100 && _IntRankTopWhat == IntRankTopWhatUnit.AllCrashes) { IntRankTopN = 100; }
            OnPropertyChanged("IntRankTopWhat");
          }
        }
      }
      #endregion

      
      #endregion



      #region IntchRank Report Options
      #region Report Options Grid Display
      /// <summary>
      /// The interchange setup reads and binds the IntchgRank fields and parameter keys, and adds
      /// an optional influence area checkbox.
      /// </summary>
      private void SetupReportOptions_IntchRank(PropertyGrid propertyGrid,PropertyEnumerator rootEnum, UserReportInfo reportInfo)
      {
        PopulateSortColumnsList();

        // Add saved parameters to report class
        if (reportInfo != null)
        {
            string val = reportInfo.GetParameterValue("MinUserCrashDate");
            if (!val.IsNullOrEmpty())
            {
                DateTime.TryParse(val, out _MinUserCrashDate);
            }

            val = reportInfo.GetParameterValue("MaxUserCrashDate");
            if (!val.IsNullOrEmpty())
            {
                DateTime.TryParse(val, out _MaxUserCrashDate);
            }

            val = reportInfo.GetParameterValue("UserTCPDO");
            if (!val.IsNullOrEmpty())
            {
                int.TryParse(val, out _UserTCPDO);
            }

            val = reportInfo.GetParameterValue("UserTCIA");
            if (!val.IsNullOrEmpty())
            {
                int.TryParse(val, out _UserTCIA);
            }

            val = reportInfo.GetParameterValue("UserTCFA");
            if (!val.IsNullOrEmpty())
            {
                int.TryParse(val, out _UserTCFA);
            }

            // The saved keys use the IntchgRank prefix, and they must match the property names
            // bound below.
            val = reportInfo.GetParameterValue("IntchgRankSortCol1");
            if (!val.IsNullOrEmpty())
            {
                _IntchgRankSortCol1 = val;
            }
            val = reportInfo.GetParameterValue("IntchgRankSortDir1");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _IntchgRankSortDir1);
            }
            val = reportInfo.GetParameterValue("IntchgRankSortCol2");
            if (!val.IsNullOrEmpty())
            {
                _IntchgRankSortCol2 = val;
            }
            val = reportInfo.GetParameterValue("IntchgRankSortDir2");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _IntchgRankSortDir2);
            }

            val = reportInfo.GetParameterValue("IntchgRankTopN");
            if (!val.IsNullOrEmpty())
            {
                Int16.TryParse(val, out _IntchgRankTopN);
            }
            val = reportInfo.GetParameterValue("IntchgRankTopWhat");
            if (!val.IsNullOrEmpty())
            {
                Enum.TryParse(val, out _IntchgRankTopWhat);
            }

            // A missing or empty saved value turns influence areas on, while a present but
            // unparsable value sets false, the bool default from TryParse. When reportInfo is null
            // neither branch runs and the field keeps its current value.
            val = reportInfo.GetParameterValue("UserIncludeInterchangeInfluenceAreas");
            if (!val.IsNullOrEmpty())
            {
                bool.TryParse(val, out _UserIncludeInterchangeInfluenceAreas);
            }
            else
            {
                _UserIncludeInterchangeInfluenceAreas = true;
            }
        }
        PropertyEnumerator propEnumerator = propertyGrid.AppendProperty(rootEnum, 0, "Limit to Top", this, "IntchgRankTopN", string.Empty);
        propEnumerator.Property.AddValue("unit", this, "IntchgRankTopWhat");
        // The checkbox row is added only for StateDOT jurisdictions when
        // CoreDBUtils.IsJALLETECCrashDB is true. Otherwise the field still holds the value
        // restored above, but there is no row to edit it.
        if(CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.StateDOT && CoreDBUtils.IsJALLETECCrashDB)
        {
            propEnumerator = propertyGrid.AppendProperty(rootEnum, 0, "Include Influence Area", this, "UserIncludeInterchangeInfluenceAreas", string.Empty);
            // The checkbox feel and look make the bool edit as a tick box instead of as text.
            propEnumerator.Property.Feel = propertyGrid.GetRegisteredFeel("checkbox");
            propEnumerator.Property.Look = new PropertyCheckboxLook();
        }
        // property values
        PropertyEnumerator categoryEnum = propertyGrid.AppendSubCategory(rootEnum, 0, "Typical Accident Costs");
        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCPDO ($)", this, "UserTCPDOString", string.Empty);
        // These are the same cost rows and range as in the other two setups.
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCIA ($)", this, "UserTCIAString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        propEnumerator = propertyGrid.AppendProperty(categoryEnum, 0, "TCFA ($)", this, "UserTCFAString", string.Empty);
        propEnumerator.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

        // Column + direction
        PropertyEnumerator sortCategoryEnum = propertyGrid.AppendSubCategory(rootEnum, 0, "Sorting");
        // Sort columns for IntchgRank. The same "None" ordering applies as in the curve and
        // intersection setups.
        List<string> sortColumns = new List<string>(_SortColumnsByReportID[CrashReportID.IntchgRank.ToString()].Keys);
        if (_IntchgRankSortCol1.IsNullOrEmpty())
            _IntchgRankSortCol1 = "Total Crashes";
        propEnumerator = propertyGrid.AppendProperty(sortCategoryEnum, 0, "1st Column", this, "IntchgRankSortCol1", string.Empty, new PropertyValueDisplayedAsAttribute(false, sortColumns.ToArray()));
        // Must follow the ToArray in the first-column row so that "None" stays out of that list.
        sortColumns.Insert(0, "None");
        propEnumerator = propertyGrid.AppendProperty(propEnumerator, 0, "Direction", this, "IntchgRankSortDir1", string.Empty);
        // An empty second column defaults to "None".
        if (_IntchgRankSortCol2.IsNullOrEmpty()) _IntchgRankSortCol2 = "None";
        propEnumerator = propertyGrid.AppendProperty(sortCategoryEnum, 0, "2nd Column", this, "IntchgRankSortCol2", string.Empty, new PropertyValueDisplayedAsAttribute(false, sortColumns.ToArray()));
        propEnumerator = propertyGrid.AppendProperty(propEnumerator, 0, "Direction", this, "IntchgRankSortDir2", string.Empty);
      }
      #endregion

      #region Options
      [PropertyFeel("list")]
      public string IntchgRankSortCol1
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntchgRankSortCol1; }
        // Like the other reports' sort setters, it writes only on a change and then notifies.
        set { if (_IntchgRankSortCol1 != value) { _IntchgRankSortCol1 = value; OnPropertyChanged("IntchgRankSortCol1"); } }
      }
      [PropertyFeel("list")]
      public SortOrder IntchgRankSortDir1
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntchgRankSortDir1; }
        set { if (_IntchgRankSortDir1 != value) { _IntchgRankSortDir1 = value; OnPropertyChanged("IntchgRankSortDir1"); } }
      }
      [PropertyFeel("list")]
      public string IntchgRankSortCol2
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntchgRankSortCol2; }
        set { if (_IntchgRankSortCol2 != value) { _IntchgRankSortCol2 = value; OnPropertyChanged("IntchgRankSortCol2"); } }
      }
      [PropertyFeel("list")]
      public SortOrder IntchgRankSortDir2
      {
        [System.Diagnostics.DebuggerStepThrough]
        get { return _IntchgRankSortDir2; }
        set { if (_IntchgRankSortDir2 != value) { _IntchgRankSortDir2 = value; OnPropertyChanged("IntchgRankSortDir2"); } }
      }
      #endregion
      #endregion      
    }
}
