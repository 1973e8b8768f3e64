/*
 * Produces report data for the Interchange module, whose only report ID is PrintScreen.
 * GeneratePrintScreenData fills ReportDataSet from a stored procedure for one ICN.
 * GenerateReportDataSet only checks what that call left behind, so it must run first.
 * SubreportDataSourceIndexes tells the report which data-set tables feed its two subreports.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALRINOR.Common.DB;
using DALRINOR.Common.Reports;
using DALRINOR.Common.Utils;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;



namespace VELVATEC.Roadsoft.Interchange
{
  public class InterchangeReportEngine : ReportEngine
  {
    private enum InterchangeReportID : int
    {
      PrintScreen = 0,
    }

    public override string ReportFilenameWithoutExtension => "Interchange";

    public InterchangeReportEngine(ReportEngineSettings reportFormSettings)
      : base(RoadsoftLayerType.Road, reportFormSettings)
    { }

    public bool GeneratePrintScreenData(string ICN)
    {
      ReportDataSet = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.INTCHGRPT_PrintScreen", 3, "@ICN", ICN);
      // True only when there is at least one table and the first table has a row.
      return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
    }
    protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
    {
      InterchangeReportID ID;
      Enum.TryParse<InterchangeReportID>(reportID, true, out ID);

      return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
    }

    public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
    {
      InterchangeReportID ID;
      Enum.TryParse<InterchangeReportID>(reportInfo.ID, true, out ID);
      switch (ID)
      {
        case InterchangeReportID.PrintScreen:
          break;
        default: break;
      }
    }

    public override Dictionary<string, byte> SubreportDataSourceIndexes
    {
      get
      {
        var drillThroughIndexes = new Dictionary<string, byte>();

        InterchangeReportID ID;
        // If parsing fails, TryParse leaves ID at 0, which is PrintScreen, so unknown report IDs
        // also take the PrintScreen branch.
        Enum.TryParse<InterchangeReportID>(Options.ReportID, true, out ID);
        switch (ID)
        {
          case InterchangeReportID.PrintScreen:
            // The subreports read tables 1 and 2 of ReportDataSet, while the row checks above look
            // at table 0.
            drillThroughIndexes.Add("IntChgSegsSub", Convert.ToByte(1));
            drillThroughIndexes.Add("IntChgRampsSub", Convert.ToByte(2));
            break;
          default: break;
        }

        return drillThroughIndexes;
      }
    }
  }
}
