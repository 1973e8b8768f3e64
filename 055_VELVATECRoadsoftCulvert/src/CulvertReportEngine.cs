/*
 * Builds the data behind the culvert reports. GenerateReportDataSet turns a report ID string into
 * a CulvertReportID and runs the matching stored procedure (or, for Blank, an inline query). It
 * stores the result in the shared ReportDataSet and reports whether the first table has any rows.
 * The print-screen and work-order reports load their data through their own public methods
 * instead. The condition and inspection improvement reports first need SetupReportOptions to load
 * the year ranges, read any saved year and add a bounded "Rating Year" editor to the property
 * grid. The properties at the end read Options.ReportID and ReportDataSet to supply label text,
 * section visibility and subreport table indexes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using DALRINOR.Common.Extensions.PCL;

using DALRINOR.Entity.Storage.TSQL;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;

using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Culvert
{
    public class CulvertReportEngine : ReportEngine
    {
        /// <summary>
        /// Report IDs are parsed from strings case-insensitively. In the methods that ignore
        /// TryParse's result, an unknown ID falls back to the default value 0, which is Blank.
        /// </summary>
        public enum CulvertReportID : int
        {
            Blank,                  //0
			CondTwp,                //1
            CondType,               //2
            CondWater,              //3
            Inv,                    //4
            MaintHist,              //5
            Rtg,                    //6
            RtgHist,                //7
			SchedMaint,             //8
			MigrCulvert,            //9
            SC_DataSheet,           //10
            SC_DataSheetLast,       //11
            PrintScreen,            //12
            CulvertWorkOrder,       //13
            SimpleRating,           //14
            InspHist,               //15
            InspTwp,                //16
            InspMaterial,           //17
            InspWater,              //18
            InspLast,               //19
            CondImprovementTwp,     //20
            CondImprovementMaterial,//21
            CondImprovementWater,   //22
            InspImprovementTwp,     //23
            InspImprovementMaterial,//24
            InspImprovementWater    //25
        }

        public override string ReportFilenameWithoutExtension
        {
            get { return "Culvert"; }
        }

        /// <summary>
        /// Passes the culvert layer type so the base engine handles this engine's reports as
        /// culvert reports.
        /// </summary>
        public CulvertReportEngine(ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.Culvert, reportFormSettings)
        {
        }

        #region User Edit Report Info Configurations

        /// <summary>
        /// Uses the global connection info instead of a caller's connection. Success means the
        /// first returned table has at least one row. SubreportDataSourceIndexes maps this report's
        /// extra tables 1 and 2 to its subreports.
        /// </summary>
        public bool GeneratePrintScreenData(int culvertID)
		{
			ReportDataSet = Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "dbo.CULVERTRPT_PrintScreen", 3, new object[]
			{
				"@CulvertID", culvertID,
			});

			return ((ReportDataSet != null) && (ReportDataSet.Tables.Count > 0) && (ReportDataSet.Tables[0].Rows.Count > 0));
		}

		public bool GenerateWorkOrderData(int workOrderID)
		{
			// One connection is opened and held for the whole method. A local temp table is
			// visible only to the session that created it, so the procedure must run on this same
			// connection.
			using(SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				connection.Open();
                //This temp table holds a snapshot of the work orders to be used in selecting data during the lifetime of the connection
				Inline.ExecuteNonQuery(connection, "if (SELECT OBJECT_ID('tempdb..#SelectedWorkOrders') ) is not null drop table #SelectedWorkOrders", null);
				string sql = "CREATE TABLE #SelectedWorkOrders (WorkOrderID int, AssetID int, SubAssID int) ";
				Inline.ExecuteNonQuery(connection, sql, null);

                // Copies one row per CULV_WOCulv entry whose WOItemID matches, with the CulvertID
                // as AssetID and SubAssID fixed at 0. An unknown ID leaves the table empty, and
                // the method then most likely returns false.
                sql = "INSERT INTO #SelectedWorkOrders (WorkOrderID, AssetID, SubAssID) " +
                    "SELECT WOItemID, CulvertID, 0 " +
                    "FROM CULV_WOCulv " +
                    "WHERE WOItemID=@WorkOrderID ";
				Inline.ExecuteNonQuery(connection, sql, "@WorkOrderID", workOrderID);
				
				ReportDataSet = Procs.GetDataSet(connection,
                    "WorkOrderControl_PrintFull", 1, new object[]
				{
                    RoadsoftLayerType.Culvert.ToString(), RoadsoftLayerType.Culvert.ToString(), //Add these two parameters to identify it as a culvert work order
				});

                return ((ReportDataSet != null) && (ReportDataSet.Tables.Count > 0) && (ReportDataSet.Tables[0].Rows.Count > 0));
			}
		}
		#endregion
		/// <summary>
		/// Central dispatcher. Each branch overwrites ReportDataSet, and the final check reads
		/// whichever result the branch left. PrintScreen and CulvertWorkOrder have no branch here.
		/// </summary>
		protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
		{
			CulvertReportID culvertReportId;
			// The result is ignored on purpose by the switch below. For example, "condtwp" matches
			// CondTwp, while an unparseable string leaves culvertReportId at 0 and so produces the
			// Blank report.
			Enum.TryParse(reportID, true, out culvertReportId);

            switch (culvertReportId)
            {
                case CulvertReportID.Blank:
					GenerateReportDataSet_Blank(connection, isFiltered);
					break;
				case CulvertReportID.CondTwp:
					GenerateReportDataSet_CondTwp(connection, isFiltered);
					break;
				case CulvertReportID.CondType:
					GenerateReportDataSet_CondType(connection, isFiltered);
					break;
				case CulvertReportID.CondWater:
                    GenerateReportDataSet_CondWtr(connection, isFiltered);
					break;
				case CulvertReportID.Inv:
					GenerateReportDataSet_Inv(connection, isFiltered);
					break;
				case CulvertReportID.MaintHist:
					GenerateReportDataSet_MaintHist(connection, isFiltered);
					break;
				case CulvertReportID.Rtg:
					GenerateReportDataSet_Rtg(connection, isFiltered);
					break;
				case CulvertReportID.RtgHist:
					GenerateReportDataSet_RtgHist(connection, isFiltered);
					break;
				case CulvertReportID.SchedMaint:
					GenerateReportDataSet_SchedMaint(connection, isFiltered);
					break;
				case CulvertReportID.MigrCulvert:
					// This is the one branch that sends no filter. Its procedure gets a null
					// parameter list.
					GenerateReportDataSet_MigrCulvert(connection);
					break;
				case CulvertReportID.SC_DataSheet:
					GenerateReportDataSet_SC_DataSheet(connection, isFiltered);
					break;
				case CulvertReportID.SC_DataSheetLast:
					GenerateReportDataSet_SC_DataSheetLast(connection, isFiltered);
					break;
				case CulvertReportID.SimpleRating:
					GenerateReportDataSet_SimpleRating(connection, isFiltered);
					break;
                case CulvertReportID.InspLast:
					GenerateReportDataSet_InspLast(connection, isFiltered);
					break;
                case CulvertReportID.InspMaterial:
					GenerateReportDataSet_InspMaterial(connection, isFiltered);
					break;
                case CulvertReportID.InspHist:
					GenerateReportDataSet_InspHist(connection, isFiltered);
					break;
                case CulvertReportID.InspTwp:
					GenerateReportDataSet_InspTwp(connection, isFiltered);
					break;
                case CulvertReportID.InspWater:
					GenerateReportDataSet_InspWater(connection, isFiltered);
					break;
                case CulvertReportID.CondImprovementMaterial:
					GenerateReportDataSet_CondImprovementMaterial(connection, isFiltered);
					break;
				case CulvertReportID.CondImprovementTwp:
					GenerateReportDataSet_CondImprovementTwp(connection, isFiltered);
					break;
				case CulvertReportID.CondImprovementWater:
					GenerateReportDataSet_CondImprovementWater(connection, isFiltered);
					break;
                case CulvertReportID.InspImprovementMaterial:
					GenerateReportDataSet_InspImprovementMaterial(connection, isFiltered);
					break;
				case CulvertReportID.InspImprovementTwp:
					GenerateReportDataSet_InspImprovementTwp(connection, isFiltered);
					break;
				case CulvertReportID.InspImprovementWater:
					GenerateReportDataSet_InspImprovementWater(connection, isFiltered);
					break;
				// PrintScreen, CulvertWorkOrder and any undefined numeric value reach this branch.
				// The first two get their data from GeneratePrintScreenData and
				// GenerateWorkOrderData instead.
				default:
                    throw new NotImplementedException($"{culvertReportId} not yet implemented");
			}

            // The result is true only when a dataset came back, it has at least one table, and
            // table 0 has at least one row.
            return ((ReportDataSet != null) && (ReportDataSet.Tables.Count > 0) && (ReportDataSet.Tables[0].Rows.Count > 0));
		}

		private void GenerateReportDataSet_Blank(SqlConnection connection, bool isFiltered)
		{
			// A single literal row always comes back, so the Blank report passes the row check in
			// GenerateReportDataSet.
			ReportDataSet = Inline.GetDataSet(connection,
                "Select 'Blank'"
                );
		}

		private void GenerateReportDataSet_CondImprovementMaterial(SqlConnection connection, bool isFiltered)
		{
			// CondRatingYear is used as it stands at call time. That is 0 unless
			// SetupReportOptions or the property grid has set it, so the option setup must run
			// first for a meaningful year.
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_CondImprovementMaterial", 1, new object[]
			{
				"@IsFiltered", isFiltered,
				"@RatingYear", CondRatingYear,
			});
		}

		private void GenerateReportDataSet_CondImprovementTwp(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_CondImprovementTwp", 1, new object[]
			{
				"@IsFiltered", isFiltered,
				"@RatingYear", CondRatingYear,
			});
		}

		private void GenerateReportDataSet_CondImprovementWater(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_CondImprovementWater", 1, new object[]
			{
				"@IsFiltered", isFiltered,
				"@RatingYear", CondRatingYear,
			});
		}

		private void GenerateReportDataSet_CondTwp(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_CondTwp", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_CondType(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_CondType", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_CondWtr(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_CondWater", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_InspHist(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspHist", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_InspImprovementMaterial(SqlConnection connection, bool isFiltered)
		{
			// Like the condition improvement reports, but this one reads InspRatingYear, which is
			// filled from the inspection dates rather than from the ratings.
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspImprovementMaterial", 1, new object[]
			{
				"@IsFiltered", isFiltered,
				"@RatingYear", InspRatingYear,
			});
		}

		private void GenerateReportDataSet_InspImprovementTwp(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspImprovementTwp", 1, new object[]
			{
				"@IsFiltered", isFiltered,
				"@RatingYear", InspRatingYear,
			});
		}

		private void GenerateReportDataSet_InspImprovementWater(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspImprovementWater", 1, new object[]
			{
				"@IsFiltered", isFiltered,
				"@RatingYear", InspRatingYear,
			});
		}

		private void GenerateReportDataSet_InspLast(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspLast", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_InspMaterial(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspMaterial", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_InspTwp(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspTwp", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_InspWater(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_InspWater", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_Inv(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_Inv", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_MaintHist(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_MaintHist", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_Rtg(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_Rtg", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_RtgHist(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_RtgHist", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_SchedMaint(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_SchedMaint", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		private void GenerateReportDataSet_MigrCulvert(SqlConnection connection)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_MigrCulvert", 1, null);
		}

		private void GenerateReportDataSet_SC_DataSheet(SqlConnection connection, bool isFiltered)
		{
			// Both data sheet variants call this same procedure. They differ only in the
			// @LatestSurveysOnly flag, and ReportFieldVisibility and SubreportDataSourceIndexes
			// read its tables 1 and 2.
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_SC_DataSheet", 3, new object[]
			{
				"@IsFiltered", isFiltered,
				"@LatestSurveysOnly", false,
			});
		}

		private void GenerateReportDataSet_SC_DataSheetLast(SqlConnection connection, bool isFiltered)
		{
			// Redirects the report options to the SC_DataSheet ID. SetupReportOptions makes the
			// same redirection on the SC_DataSheetLast entry in ReportInfoList.
			Options.OverrideReportID = CulvertReportID.SC_DataSheet.ToString();
			
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_SC_DataSheet", 3, new object[]
			{
				"@IsFiltered", isFiltered,
				"@LatestSurveysOnly", true,
			});
		}

		private void GenerateReportDataSet_SimpleRating(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection,
				"dbo.CULVERTRPT_SimpleRating", 1, new object[]
			{
				"@IsFiltered", isFiltered,
			});
		}

		/// <summary>
		/// Called with the selected report. Only the six improvement reports add an editor to the
		/// grid, and every other parsed ID just passes through the override step.
		/// </summary>
		public override void SetupReportOptions(ReportInfo reportInfo, VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum)
		{
			CulvertReportID reportID;
			// IDs that are not culvert reports return here, before the ReportInfoList change
			// below.
			if (!Enum.TryParse(reportInfo.ID, true, out reportID))
			{
				return;
			}

			// This runs for every parsed ID. First() throws InvalidOperationException if
			// ReportInfoList has no SC_DataSheetLast entry.
			ReportInfoList.Where(i => i.ID == CulvertReportID.SC_DataSheetLast.ToString()).First().OverrideID = CulvertReportID.SC_DataSheet.ToString();

			switch (reportID)
			{
				case CulvertReportID.CondImprovementMaterial:
				case CulvertReportID.CondImprovementTwp:
				case CulvertReportID.CondImprovementWater:
					// If reportInfo is not a UserReportInfo, the cast gives null and the
					// saved-parameter lookup is skipped.
					SetupReportOptions_CondImprovementReports(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;

				case CulvertReportID.InspImprovementMaterial:
				case CulvertReportID.InspImprovementTwp:
				case CulvertReportID.InspImprovementWater:
					SetupReportOptions_InspImprovementReports(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;

				default:
					break;
			}
		}

		#region Report Configuration For CondImprove
        /// <summary>
        /// These hold the chosen condition rating year and its editor bounds, and all three start
        /// at 0. PopulateCondRatingYearMinMax writes them directly, so those writes raise no
        /// property change notifications.
        /// </summary>
        private short _CondRatingYear;
		private short _CondRatingYearMin;
		private short _CondRatingYearMax;

		/// <summary>
		/// Load and insert "Rating Year" configuration for Culvert Condition Improvement Reports.
		/// </summary>
		private void SetupReportOptions_CondImprovementReports(VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			// Must run before the saved value is read. It resets _CondRatingYear to the latest
			// rating year, and any saved parameter then overrides that default.
			PopulateCondRatingYearMinMax();

			if (reportInfo != null)
			{
				//Fetch the value from the report, if set
				string valStr = reportInfo.GetParameterValue("CondRatingYear");
				if (!valStr.IsNullOrEmpty())
				{
					// If the saved text cannot be parsed, TryParse sets _CondRatingYear to 0
					// rather than keeping the default from the database.
					short.TryParse(valStr, out _CondRatingYear);
				}
			}

			// The grid is bound by the property name string, so "CondRatingYear" must match the
			// public property of that name below.
			var enu = propertyGrid.AppendProperty(rootEnum, 0, "Rating Year", this, "CondRatingYear", string.Empty);
			enu.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
			// The bounds are captured now, so later changes to the min or max properties do not
			// update this validator.
			enu.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_CondRatingYearMin, _CondRatingYearMax);
		}
		
		/// <summary>
		/// Gets or sets the condition rating year to use for the Condition Improvement reports.
		/// </summary>
		public short CondRatingYear
		{
			get { return _CondRatingYear; }
			// Change notification fires only when the value actually changes. Setting the same
			// year again raises nothing.
			set
			{
				if (_CondRatingYear != value)
				{
					_CondRatingYear = value;
					OnPropertyChanged("CondRatingYear");
				}
			}
		}
		public short CondRatingYearMin
		{
			get { return _CondRatingYearMin; }
			set
			{
				if (_CondRatingYearMin != value)
				{
					_CondRatingYearMin = value;
					OnPropertyChanged("CondRatingYearMin");
				}
			}
		}
		public short CondRatingYearMax
		{
			get { return _CondRatingYearMax; }
			set
			{
				if (_CondRatingYearMax != value)
				{
					_CondRatingYearMax = value;
					OnPropertyChanged("CondRatingYearMax");
				}
			}
		}

        /// <summary>
        /// Fetch the current min and max years for condition ratings, and 
        /// adjust the min and max as needed.
		/// </summary>
		private void PopulateCondRatingYearMinMax()
		{
			// Only ratings dated after 1900 with a Rating above 0 count toward the range. An empty
			// result gives NULL aggregates in the one row.
			var inlineResult = Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT MIN(YEAR(RateDate)), MAX(YEAR(RateDate)) " +
                "FROM dbo.CULV_Ratings " +
                "WHERE YEAR(RateDate)>1900 AND Rating>0", null);
            if (inlineResult != null)
			{
				short yearMin, yearMax;
                
                // A NULL or unparseable minimum parses to 0 and never beats the current bound. The
                // bounds only ever rise: with ratings from 1998 to 2021 and fields at 0, min
                // becomes 1998 and max 2021, and a later query giving 1995 leaves min at 1998.
                short.TryParse(inlineResult[0].ToSafeString(), out yearMin);
				if (yearMin > _CondRatingYearMin)
				{
					_CondRatingYearMin = yearMin;
				}

                short.TryParse(inlineResult[1].ToSafeString(), out yearMax);
				if (yearMax > _CondRatingYearMax)
				{
					_CondRatingYearMax = yearMax;
				}

				// The default selection is the latest year with a rating, such as 2021 in the
				// example above. This runs even when the maximum did not change.
				_CondRatingYear = _CondRatingYearMax;
			}
		}
		#endregion

		#region Report Configuration For InspImprove
        /// <summary>
        /// These work like the condition year fields but cover inspections. They are set by
        /// PopulateInspRatingYearMinMax, overridden by the saved "InspRatingYear" parameter and
        /// read by the inspection improvement procedures.
        /// </summary>
        private short _InspRatingYear;
		private short _InspRatingYearMin;
		private short _InspRatingYearMax;
		/// <summary>
		/// Load and insert "Rating Year" configuration for Culvert Inspection Improvement Reports.
		/// </summary>
		private void SetupReportOptions_InspImprovementReports(VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			// This has the same order rule as the condition version: the database default is set
			// first, then any saved parameter overrides it. A saved text that cannot be parsed
			// sets the year to 0.
			PopulateInspRatingYearMinMax();

			if (reportInfo != null)
			{
				//Fetch the value from the report, if set
				string valStr = reportInfo.GetParameterValue("InspRatingYear");
				if (!valStr.IsNullOrEmpty())
				{
					short.TryParse(valStr, out _InspRatingYear);
				}
			}

			// The grid binds by the name "InspRatingYear", and the bounds are fixed into the
			// validator at this point.
			var enu = propertyGrid.AppendProperty(rootEnum, 0, "Rating Year", this, "InspRatingYear", string.Empty);
			enu.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
			enu.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(_InspRatingYearMin, _InspRatingYearMax);
		}

		
		/// <summary>
		/// Gets or sets the Inspection year to use for the Improvement reports.
		/// </summary>
		public short InspRatingYear
		{
			get { return _InspRatingYear; }
			set
			{
				if (_InspRatingYear != value)
				{
					_InspRatingYear = value;
					OnPropertyChanged("InspRatingYear");
				}
			}
		}
		public short InspRatingYearMin
		{
			get { return _InspRatingYearMin; }
			set
			{
				if (_InspRatingYearMin != value)
				{
					_InspRatingYearMin = value;
					OnPropertyChanged("InspRatingYearMin");
				}
			}
		}
		public short InspRatingYearMax
		{
			get { return _InspRatingYearMax; }
			set
			{
				if (_InspRatingYearMax != value)
				{
					_InspRatingYearMax = value;
					OnPropertyChanged("InspRatingYearMax");
				}
			}
		}

		/// <summary>
		/// Uses the range of inspection years from CULV_Inspection, counting only dates after 1900
		/// with CulvertBarrel above 0. Like the condition version, it only raises the bounds and
		/// then selects the latest year.
		/// </summary>
		private void PopulateInspRatingYearMinMax()
		{
			var inlineResult = Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT MIN(YEAR(InspectionDate)), MAX(YEAR(InspectionDate)) " +
                "FROM dbo.CULV_Inspection " +
                "WHERE YEAR(InspectionDate)>1900 AND CulvertBarrel>0", null);
            if (inlineResult != null)
			{
				short yearMin, yearMax;
                
                short.TryParse(inlineResult[0].ToSafeString(), out yearMin);
				if (yearMin > _InspRatingYearMin)
				{
					_InspRatingYearMin = yearMin;
				}

                short.TryParse(inlineResult[1].ToSafeString(), out yearMax);
				if (yearMax > _InspRatingYearMax)
				{
					_InspRatingYearMax = yearMax;
				}

				_InspRatingYear = _InspRatingYearMax;
			}
		}
		#endregion
		
        /// <summary>
        /// Set static text fields within the report.
        /// </summary>
        public override Dictionary<string, string> ReportFieldTextValues
        {
            get
            {
                var values = new Dictionary<string, string>();
                
                CulvertReportID reportId;
                // Options.ReportID is parsed case-insensitively. An ID that fails to parse becomes
                // Blank and gets an empty dictionary.
                Enum.TryParse(Options.ReportID, true, out reportId);

                switch (reportId)
                {
                    case CulvertReportID.CondImprovementMaterial:
                    case CulvertReportID.CondImprovementTwp:
                    case CulvertReportID.CondImprovementWater:
                    {
                        // For example, a CondRatingYear of 2019 gives "Improvement Year: 2019".
                        // Both improvement groups fill the same label key, each from its own year
                        // property.
                        values.Add("ImprovementYearLabel", string.Format("Improvement Year: {0}", this.CondRatingYear));
                        break;
                    }
                    case CulvertReportID.InspImprovementMaterial:
                    case CulvertReportID.InspImprovementTwp:
                    case CulvertReportID.InspImprovementWater:
                    {
                        values.Add("ImprovementYearLabel", string.Format("Improvement Year: {0}", this.InspRatingYear));
                        break;
                    }
                }
                
                return values;
            }
        }

		//Show/hide entire sections based on data presence
		public override Dictionary<string, bool> ReportFieldVisibility
		{
			get
			{
				Dictionary<string, bool> values = new Dictionary<string, bool>();

				CulvertReportID reportId;
				Enum.TryParse(Options.ReportID, true, out reportId);

				switch (reportId)
				{
					case CulvertReportID.SC_DataSheet:
					case CulvertReportID.SC_DataSheetLast:
						// Tables 1 and 2 are read by index, so this may only be called once a data
						// sheet dataset is in ReportDataSet. A subsection shows only when its
						// table has rows.
						values.Add("SubReport_SCErosion", (ReportDataSet.Tables[1].Rows.Count > 0));
						values.Add("SubReport_SCSpans", (ReportDataSet.Tables[2].Rows.Count > 0));
						break;
				}

				return values;
			}
		}

		/// <summary>
		/// Tells each subreport which ReportDataSet table feeds it. Reports not listed here get an
		/// empty dictionary.
		/// </summary>
		public override Dictionary<string, byte> SubreportDataSourceIndexes
		{
			get
			{
				Dictionary<string, byte> values = new Dictionary<string, byte>();

				CulvertReportID reportId;
				Enum.TryParse(Options.ReportID, true, out reportId);

				switch (reportId)
				{
					case CulvertReportID.SC_DataSheet:
					case CulvertReportID.SC_DataSheetLast:
						// The index is added only when the table has rows, which matches the
						// visibility flags above. A hidden subreport therefore gets no data source
						// entry.
						if (ReportDataSet.Tables[1].Rows.Count > 0)
						{
							values.Add("SubReport_SCErosion", 1);
						}
						if (ReportDataSet.Tables[2].Rows.Count > 0)
						{
							values.Add("SubReport_SCSpans", 2);
						}
						break;

					case CulvertReportID.PrintScreen:
						values.Add("SubCulvRatings", 0x01);   //One-based index to access DataSet Table
						values.Add("SubCulvInspections", 0x02);   //One-based index to access DataSet Table
						break;
				}

				return values;
			}
		}
    }
}
