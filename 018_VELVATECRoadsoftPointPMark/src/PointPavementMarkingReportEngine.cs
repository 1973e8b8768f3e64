/*
 * Builds the data behind the point pavement marking reports. A report ID string is parsed,
 * ignoring case, into a private enum and dispatched to a method that fills the shared
 * ReportDataSet. Most paths call a stored procedure; the CSV export runs an inline query. Each
 * path is told whether to limit results to a filtered set. Printing a single marking goes through
 * a separate public method keyed by marking ID, and that report's SubPMarkMaint subreport is
 * mapped to data source index 1.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.PointPMark
{
	public class PointPavementMarkingReportEngine : ReportEngine
	{
		public override string	ReportFilenameWithoutExtension { get { return "PMarkP"; } }

		public PointPavementMarkingReportEngine(ReportEngineSettings reportFormSettings) : base(RoadsoftLayerType.PointPavementMarking, reportFormSettings)
		{ }

		/// <summary>
		/// Member names match report ID strings such as "MarkTypeSum". The match is
		/// case-insensitive, so "marktypesum" also resolves here.
		/// </summary>
		private enum PMarkReportID { Inv, MarkTypeSum, MigrPMark, CSV_PMARKPointInv_VIEW, PrintPMark, MarkTypeMaterialSum, MaintHist };
		/// <summary>
		/// Loads the print data for one marking and returns true only if the first returned table
		/// has at least one row. It uses the global user's connection rather than a passed-in one.
		/// </summary>
		public bool GeneratePrintPMarkData(int PMarkID)
		{
			ReportDataSet = Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.PMarkPointRPT_PrintPointMark", 2, new object[] { "@PMarkID", PMarkID });
			return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
		}

		/// <summary>
		/// PrintPMark has no case below, so its data must come from GeneratePrintPMarkData.
		/// </summary>
		protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
		{
			PMarkReportID PMarkReportType;
			// The TryParse result is ignored. An unrecognised ID leaves the enum at its default
			// value, Inv, so the inventory branch runs.
			Enum.TryParse(reportID, true, out PMarkReportType);
			switch (PMarkReportType)
			{
				case PMarkReportID.Inv:
					GenerateReportDataSet_Inv(connection, isFiltered);
					break;

				case PMarkReportID.MarkTypeSum:
					GenerateReportDataSet_Sum(connection, isFiltered);
					break;

				case PMarkReportID.MigrPMark:
					GenerateReportDataSet_MigrPMark(connection);
					break;

				case PMarkReportID.CSV_PMARKPointInv_VIEW:
					GenerateReportDataSet_CSV_PMARKPointInv(connection, isFiltered);
					break;

				case PMarkReportID.MarkTypeMaterialSum:
					GenerateReportDataSet_MarkTypeMaterialSum(connection, isFiltered);
					break;

				case PMarkReportID.MaintHist:
					GenerateReportDataSet_MaintHist(connection, isFiltered);
					break;
			}
			// This returns false for a null data set, no tables, or an empty first table, even if
			// later tables hold rows.
			return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
		}
		private void GenerateReportDataSet_Inv(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection, "dbo.PMarkPointRPT_Inventory", 1, new object[] { "@IsFiltered", isFiltered });
		}
		private void GenerateReportDataSet_Sum(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection, "dbo.PMarkPointRPT_TypeSummary", 1, new object[] { "@IsFiltered", isFiltered });
		}
		private void GenerateReportDataSet_MigrPMark(SqlConnection connection)
		{
			ReportDataSet = Procs.GetDataSet(connection, "dbo.PMarkPointRPT_Migration", 1);
		}
		private void GenerateReportDataSet_CSV_PMARKPointInv(SqlConnection connection, bool isFiltered)
		{
			string sql = "Select * from PMARKPointInv_VIEW";
			// For a filtered export, the inner join on #Filter keeps only view rows whose ID
			// appears in that temp table. The temp table must already exist on this same
			// connection, because temp tables are visible only to their own session.
			sql = isFiltered ? "Select * from PMARKPointInv_VIEW INNER JOIN #Filter ON PMARKPointInv_VIEW.ID=#Filter.ID " : sql;
			ReportDataSet = Inline.GetDataSet(connection, sql, 1);
		}
		private void GenerateReportDataSet_MarkTypeMaterialSum(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection, "dbo.PMARKPointRPT_MarkTypeMaterialSummary", 1, new object[] { "@IsFiltered", isFiltered });
		}
		private void GenerateReportDataSet_MaintHist(SqlConnection connection, bool isFiltered)
		{
			ReportDataSet = Procs.GetDataSet(connection, "dbo.PMARKPointRPT_MaintenanceHistory", 1, new object[] { "@IsFiltered", isFiltered });
		}

		public override void SetupReportOptions(ReportInfo reportInfo, VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum)
		{
			PMarkReportID PMarkReportType;
			Enum.TryParse(reportInfo.ID, true, out PMarkReportType);
			// The switch has only a default branch, so no extra options are added for any report.
			switch (PMarkReportType)
			{
				default:
					break;
			}
		}

		public override Dictionary<string, byte> SubreportDataSourceIndexes
		{
			get
			{
				Dictionary<string, byte> subReportIndexDictionary = new Dictionary<string, byte>();
				PMarkReportID PMarkReportType;
				Enum.TryParse(Options.ReportID, true, out PMarkReportType);
				// The subreport index is only added while the current Options.ReportID parses to
				// PrintPMark; for any other report, an empty dictionary is returned.
				if (PMarkReportType == PMarkReportID.PrintPMark)
				{
					subReportIndexDictionary.Add("SubPMarkMaint", 1);
				}
				return subReportIndexDictionary;
			}
		}
	}
}
