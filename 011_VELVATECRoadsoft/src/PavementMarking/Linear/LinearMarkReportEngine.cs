/*
 * Builds report data for linear pavement markings by parsing a report ID string into
 * LinearMarkReportID and calling the matching stored procedure, whose data set is kept in the base
 * class's ReportDataSet. Only TypeSum has a user option: a grouping label picked in a property
 * grid and stored in PMarkLGroupBy. That label is translated through _ReportGrouping into a code
 * used for the procedure, the report's group label and the layout ID, and it is saved with user
 * reports as a tab-separated parameter. SetupReportOptions_TypeSum restores the saved label before
 * the grid row is shown. Printing one marking goes through GeneratePrintData, and the print-screen
 * report names three subreport data tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using VELVATEC.Roadsoft.Core.Reports;
using DALRINOR.Roadsoft.Shared.PCL;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.PavementMarking.Shared;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.PavementMarking.Linear
{
    internal class LinearMarkReportEngine : ReportEngine
    {
        #region Private Fields

        /// <summary>
        /// Keys are the grouping labels shown to the user; values are the codes sent to the TypeSum
        /// procedure and appended to its layout ID.
        /// </summary>
        private Dictionary<string, string> _ReportGrouping;
        /// <summary>
        /// Holds a label, a key of _ReportGrouping, not a code. Several methods write this field
        /// directly, which skips the change notification raised by PMarkLGroupBy.
        /// </summary>
        private String _PMarkLGroupBy;

        #endregion

        #region Private Properties

        /// <summary>
        /// Every grouping label except "Road Name".
        /// </summary>
        private List<string> ReportGroupingWithCityTwp =>
            _ReportGrouping.Keys.Where(val => val != "Road Name").ToList();

        /// <summary>
        /// Every grouping label except "City/Twp". Since no such key is added, this holds all six
        /// labels, and it is the list both offered in the grid and accepted from saved reports.
        /// </summary>
        private List<string> ReportGroupingWithRoadName =>
            _ReportGrouping.Keys.Where(val => val != "City/Twp").ToList();

        #endregion
        #region Public Properties

        public override string ReportFilenameWithoutExtension
        {
            get { return "PMarkL"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Entries are added in this order, so "No Grouping" is the first one added, and the grid's
        /// choice list follows the same order.
        /// </summary>
        public LinearMarkReportEngine(ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.LinearPavementMarking, reportFormSettings)
        {
            _ReportGrouping = new Dictionary<string, string>();
            _ReportGrouping.Add("No Grouping", "None");
            _ReportGrouping.Add("Act 51 Legal System", "Act51");
            _ReportGrouping.Add("National Function Class", "NFC");
            _ReportGrouping.Add("Road Name", "Road");
            _ReportGrouping.Add("Jurisdiction", "Jurisdiction");
            _ReportGrouping.Add("Falls Between", "FallsBtwn");
        }

        #endregion

        #region Report Handlers

        /// <summary>
        /// The report ID is matched ignoring case. The method returns true only when a data set
        /// exists and its first table has at least one row.
        /// </summary>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            LinearMarkReportID id;
            Enum.TryParse<LinearMarkReportID>(reportID, true, out id);

            switch (id)
            {
                case LinearMarkReportID.Inv:
                    GenerateReportDataSet_Inv(connection, isFiltered);
                    break;
                case LinearMarkReportID.LPMNotMigrated:
                    GenerateReportDataSet_Migration(connection);
                    break;
                case LinearMarkReportID.TypeSum:
                    GenerateReportDataSet_TypeSum(connection, isFiltered);
                    break;
                case LinearMarkReportID.ColorLengthSum:
                    GenerateReportDataSet_ColorLengthSum(connection, isFiltered);
                    break;
                case LinearMarkReportID.WorkPriority:
                    GenerateReportDataSet_WorkPriority(connection, isFiltered);
                    break;
                case LinearMarkReportID.Inspection:
                    GenerateReportDataSet_Inspection(connection, isFiltered);
                    break;
                case LinearMarkReportID.ProjectList:
                    GenerateReportDataSet_ProjectList(connection, isFiltered);
                    break;
                case LinearMarkReportID.ProjectMarkings:
                    GenerateReportDataSet_ProjectMarkings(connection, isFiltered);
                    break;
                default:
                    break;
            }

            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        private void GenerateReportDataSet_Inv(System.Data.Common.DbConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.LMARKRPT_Inv", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_Migration(System.Data.Common.DbConnection connection)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.PMarkLRPT_Migration", 1);
        }

        private void GenerateReportDataSet_TypeSum(System.Data.Common.DbConnection connection, bool isFiltered)
        {
            //if it's not set, set it to the default value which is the first item in the list
            if (PMarkLGroupBy.IsNullOrEmpty())
            {
                _PMarkLGroupBy = _ReportGrouping.First().Key;
            }

            // A label that is not a key throws KeyNotFoundException here. For example, "Act 51
            // Legal System" gives the code "Act51".
            string groupBy = _ReportGrouping[PMarkLGroupBy];
            
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.LMarkRPT_TypeSum", 1, "@IsFiltered", isFiltered, "@SortGroup", groupBy);

            //Change the ID for loading the subreport if this isn't the default group by
            ReportInfo info = ReportInfoList.Where(i => i.ID == "TypeSum").First();
            // Continuing the example, the layout ID becomes "TypeSumAct51". "No Grouping" gives
            // "None" and keeps plain "TypeSum", so each other grouping code needs a layout of its
            // own. First() throws if ReportInfoList has no TypeSum entry.
            if (!groupBy.Equals("None"))
            {
                info.OverrideID = "TypeSum" + groupBy;
            }
            else
            {
                info.OverrideID = "TypeSum";
            }
        }

        private void GenerateReportDataSet_ColorLengthSum(System.Data.Common.DbConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.LMARKRPT_ColorLengthSum", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_WorkPriority(System.Data.Common.DbConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.LMARKRPT_WorkPriority", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_Inspection(System.Data.Common.DbConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.LMARKRPT_Inspection", 1, "@IsFiltered", isFiltered);
        }
        
        private void GenerateReportDataSet_ProjectList(System.Data.Common.DbConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.LMARKRPT_ProjectList", 1, "@IsFiltered", isFiltered);
        }
        
        private void GenerateReportDataSet_ProjectMarkings(System.Data.Common.DbConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.LMARKRPT_ProjectMarkings", 1, "@IsFiltered", isFiltered);
        }

        public bool GeneratePrintData(int linearMarkID)
        {
            // Uses the global user connection instead of a passed-in connection and sends the
            // marking ID as @linearSegID. Success is judged the same way as in
            // GenerateReportDataSet.
            ReportDataSet = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.LMARK_Print", 7, "@linearSegID", linearMarkID);
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The "Group By" grid row added in SetupReportOptions_TypeSum is bound to this property by
        /// name. Setting a different label raises a change notification.
        /// </summary>
        public string PMarkLGroupBy
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {  return _PMarkLGroupBy; }
            set
            {
                if (_PMarkLGroupBy != value)
                {
                    _PMarkLGroupBy = value;
                    OnPropertyChanged("PMarkLGroupBy");
                }
            }
        }

        #endregion

        #region Setup Report Options

        /// <summary>
        /// Only TypeSum adds an option. An ID that does not parse, or any other report, leaves the
        /// grid unchanged.
        /// </summary>
        public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
        {
            LinearMarkReportID reportId;
            if(!Enum.TryParse<LinearMarkReportID>(reportInfo.ID,true, out reportId))
            {
                return;
            }

            if (reportId == LinearMarkReportID.TypeSum)
            {
                // The cast gives null for a report that is not a UserReportInfo, and then no saved
                // choice is restored.
                SetupReportOptions_TypeSum(propertyGrid, rootEnum, reportInfo as UserReportInfo);
            }
        }

        private void SetupReportOptions_TypeSum(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                // Reads the value stored under the name that UserReportParameterValueList writes.
                var groupBy = reportInfo.GetParameterValue("TypeSumGroupBy");

                // A saved label is used only while it is still one of the offered labels;
                // otherwise the current or default label stays.
                if (!groupBy.IsNullOrEmpty() &&
                    ReportGroupingWithRoadName.Contains(groupBy))
                {
                    _PMarkLGroupBy = groupBy;
                }
            }

            // Makes sure the grid row starts with a valid label, which
            // GenerateReportDataSet_TypeSum and ReportFieldTextValues then look up in
            // _ReportGrouping.
            if (PMarkLGroupBy.IsNullOrEmpty())
            {
                _PMarkLGroupBy = _ReportGrouping.First().Key;
            }

            // Adds a "Group By" row bound by name to PMarkLGroupBy and shows the labels from
            // ReportGroupingWithRoadName.
            var prop = propertyGrid.AppendProperty(rootEnum, 0, "Group By", this, "PMarkLGroupBy", string.Empty,
                new PropertyValueDisplayedAsAttribute(ReportGroupingWithRoadName)
            ).Property;

            // The registered "list" feel presents those labels as a list to choose from.
            prop.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        #endregion

        #region UserReportInfo Replacement

        /// <summary>
        /// For TypeSum, supplies the grouping code as the text of the report field lblGroup, for
        /// example "Act51". Other reports get an empty dictionary. The ID is read from
        /// Options.ReportID rather than passed in.
        /// </summary>
        public override Dictionary<string, string> ReportFieldTextValues
        {
            get
            {
                Dictionary<String, String> val = new Dictionary<String, String>();
                LinearMarkReportID id;
                Enum.TryParse<LinearMarkReportID>(Options.ReportID, true, out id);
                if (id == LinearMarkReportID.TypeSum)
                {
                    val.Add("lblGroup", _ReportGrouping[PMarkLGroupBy]);
                }
                return val;
            }
        }

        /// <summary>
        /// For TypeSum, saves the parameter name, a tab, then the current label, for example
        /// TypeSumGroupBy, tab, Road Name. Other reports save an empty string.
        /// </summary>
        protected override string UserReportParameterValueList(string reportID)
        {
            LinearMarkReportID id;
            Enum.TryParse<LinearMarkReportID>(reportID, true, out id);
            string retVal = string.Empty;
            if (id == LinearMarkReportID.TypeSum)
            {
                retVal = "TypeSumGroupBy" + "\t" + PMarkLGroupBy;
            }
            return retVal;
        }

        #endregion

        #region Subreport Settings

        /// <summary>
        /// Only the print-screen report has subreports here. Each subreport name maps to the index
        /// of the data set table that feeds it, 1 to 3; other reports get an empty dictionary.
        /// </summary>
        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                Dictionary<String, byte> val = new Dictionary<string, byte>();
                LinearMarkReportID id;
                Enum.TryParse<LinearMarkReportID>(Options.ReportID, true, out id);
                if (id == LinearMarkReportID.PrintScreen)
                {
                    val.Add("Marks_SubPrintScreen", 1);
                    val.Add("Inspections_SubPrintScreen", 2);
                    val.Add("Projects_SubPrintScreen", 3);
                }
                return val;
            }
        }

        #endregion

        #region Report Enumeration

        /// <summary>
        /// Every method in this class matches these names against report ID strings ignoring case.
        /// </summary>
        private enum LinearMarkReportID
        {
            Inv, LPMNotMigrated, TypeSum, ColorLengthSum, WorkPriority, Inspection, PrintScreen, ProjectList, ProjectMarkings,
        };

        #endregion
    }
}
