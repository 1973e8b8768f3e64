/*
 * Fills the report data set for the bridge reports and hands field texts, images and subreport
 * table indexes to the base report engine. Report IDs arrive as strings and are parsed
 * case-insensitively into BridgeReportID, and each member then switches on that value. Standard
 * reports run one stored procedure on the given connection, while print-screen and good/fair/poor
 * data are supplied by separate public calls before printing. The Owner property links the options
 * grid, the saved parameter text and the owner text field of the condition-by-design and
 * condition-by-material reports.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Bridge
{
  public class BridgeReportEngine : ReportEngine
  {
    public override string ReportFilenameWithoutExtension
    {
      get { return "Bridge"; }
    }

    /// <summary>
    /// The chart images and captions are set only by the two good/fair/poor setters and read back
    /// only through ReportFieldImageValues and ReportFieldTextValues.
    /// </summary>
    private Image _GFPDeckAreaChartImage;
    private Image _GFPCountChartImage;
    private string _GFPBridgeOwner;
    private string _GFPCondition;
    /// <summary>
    /// _Owner backs Owner and is filled lazily from the jurisdiction; _OwnerList caches the owner
    /// choices for the options grid for the life of this instance.
    /// </summary>
    private string _Owner;
    private List<string> _OwnerList;

    public BridgeReportEngine(ReportEngineSettings reportFormSettings)
      : base(RoadsoftLayerType.Bridge, reportFormSettings)
    {

    }

    /// <summary>
    /// Runs two statements in one batch, giving table 0 the bridge data with its latest inspection
    /// and table 1 the route number, milepoint and road name used by the print-screen subreports;
    /// it uses the global connection info, not a passed connection.
    /// </summary>
    public bool GeneratePrintScreenData(int structureNumber)
    {
      string sql =
        @"SELECT * FROM dbo.Bridge_DataAndLatestInsp_VIEW WHERE StructureNumber=@StructureNumber;
SELECT b.PRNo, b.MP, alias.FullName AS RoadName from dbo.Bridge b LEFT JOIN dbo.ROAD_AliasPR alias ON b.PRNo=alias.PRNo wHERE b.STRU=@StructureNumber;";
      ReportDataSet = DAL.Inline.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, CommandType.Text, "@StructureNumber", structureNumber);
      // True only when the first table has at least one row, so an unknown structure number yields
      // false.
      return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
    }

    protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
    {
      BridgeReportID id;
      // The return value is ignored: on failure id keeps default(BridgeReportID), which is
      // CondDetails. IDs that parse but have no case, such as PrintScreen or GoodFairPoorSummary,
      // leave ReportDataSet as the earlier public call set it.
      Enum.TryParse(reportID, true, out id);
      switch (id)
      {
        case BridgeReportID.CondDetails:
          GenerateReportDataSet_CondDetails(connection, isFiltered);
          break;

        case BridgeReportID.InvDetails:
          GenerateReportDataSet_InvDetails(connection, isFiltered);
          break;

        case BridgeReportID.DetailsByRoad:
          GenerateReportDataSet_DetailsByRoad(connection, isFiltered);
          break;

        case BridgeReportID.MaintDetails:
          GenerateReportDataSet_MaintDetails(connection, isFiltered);
          break;

        case BridgeReportID.ConditionByDesign:
          GenerateReportDataSet_ConditionByDesign(connection, isFiltered);
          break;

        case BridgeReportID.ConditionByMaterial:
          GenerateReportDataSet_ConditionByMaterial(connection, isFiltered);
          break;

      }

      // Success means the first table holds at least one row, whichever branch ran.
      return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
      
    }

    private void GenerateReportDataSet_ConditionByMaterial(SqlConnection connection, bool isFiltered)
    {
      // Arguments are flattened name/value pairs, so each parameter added later must push its name
      // and then its value.
      var args = new List<object>()
      {
        "@IsFiltered", isFiltered
      };
      
      // Owner never returns empty once its getter runs, so "ALL" is the only value that omits
      // @Owner; any other value, such as "County", is appended as a second pair.
      if (!Owner.IsNullOrEmpty() && Owner != "ALL")
      {
        args.Add("@Owner");
        args.Add(Owner);
      }
      ReportDataSet = DAL.Procs.GetDataSet(connection, "dbo.BRIDGERPT_CondMaterial", CommandType.StoredProcedure, args.ToArray());
    }

    private void GenerateReportDataSet_ConditionByDesign(SqlConnection connection, bool isFiltered)
    {
      var args = new List<object>()
      {
        "@IsFiltered", isFiltered
      };
      if (!Owner.IsNullOrEmpty() && Owner != "ALL")
      {
        args.Add("@Owner");
        args.Add(Owner);
      }
      ReportDataSet = DAL.Procs.GetDataSet(connection, "dbo.BRIDGERPT_CondDesign", CommandType.StoredProcedure, args.ToArray());
    }

    /// <summary>
    /// The detail and maintenance reports take only the filtered flag and never pass an owner.
    /// </summary>
    private void GenerateReportDataSet_CondDetails(SqlConnection connection, bool isFiltered)
    {
      ReportDataSet = DAL.Procs.GetDataSet(connection, "dbo.BRIDGERPT_CondDetails", CommandType.StoredProcedure,
        "@IsFiltered", isFiltered);
    }

    private void GenerateReportDataSet_DetailsByRoad(SqlConnection connection, bool isFiltered)
    {
      ReportDataSet = DAL.Procs.GetDataSet(connection, "dbo.BRIDGERPT_DetailsByRoad", CommandType.StoredProcedure,
        "@IsFiltered", isFiltered);
    }

    private void GenerateReportDataSet_InvDetails(SqlConnection connection, bool isFiltered)
    {
      ReportDataSet = DAL.Procs.GetDataSet(connection, "dbo.BRIDGERPT_InvDetails", CommandType.StoredProcedure,
        "@IsFiltered", isFiltered);
    }

    private void GenerateReportDataSet_MaintDetails(SqlConnection connection, bool isFiltered)
    {
      ReportDataSet = DAL.Procs.GetDataSet(connection, "dbo.BRIDGERPT_MaintDetails", CommandType.StoredProcedure,
        "@IsFiltered", isFiltered);
    }

    /// <summary>
    /// Builds the saved parameter text for the owner-based reports as a name, a tab and the value,
    /// e.g. "Owner\tCity"; other reports get an empty string. It reads _Owner as stored, without
    /// the jurisdiction default the Owner getter fills in.
    /// </summary>
    protected override string UserReportParameterValueList(string reportID)
    {
      BridgeReportID id;
      string list = string.Empty;

      Enum.TryParse(reportID, true, out id);
      switch (id)
      {
        case BridgeReportID.ConditionByDesign:
        case BridgeReportID.ConditionByMaterial:
          list = "Owner" + "\t" + _Owner;
          break;

      }
      return list;
    }

    public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
    {
      BridgeReportID id;
      // Unlike the other switches, an unparseable ID returns here without adding any options.
      if (!Enum.TryParse(reportInfo.ID, true, out id))
      {
        return;
      }

      switch (id)
      {
        case BridgeReportID.ConditionByDesign:
          SetupReportOptions_ConditionByDesign(propertyGrid, rootEnum, reportInfo as UserReportInfo);
          break;

        case BridgeReportID.ConditionByMaterial:
          SetupReportOptions_ConditionByMaterial(propertyGrid, rootEnum, reportInfo as UserReportInfo);
          break;

      }
    }

    /// <summary>
    /// A non-empty saved Owner parameter from a user report overrides the current value; it is
    /// written to the field, so no change notification is raised.
    /// </summary>
    private void SetupReportOptions_ConditionByDesign(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
    {
      if (reportInfo != null)
      {
        string owner = reportInfo.GetParameterValue("Owner");
        if (!owner.IsNullOrEmpty())
        {
          _Owner = owner;
        }
      }

      // Binds a "Bridge Owner" row to this object's Owner property, with OwnerList as the
      // displayed choices; reading OwnerList here triggers its one-time database query.
      var prop = propertyGrid.AppendProperty(rootEnum, 0, "Bridge Owner", this, "Owner", string.Empty, 
        new PropertyValueDisplayedAsAttribute(OwnerList));
      // Sets the row's editor to the grid's registered "list" feel, so the owner is picked from
      // those choices.
      prop.Property.Feel = propertyGrid.GetRegisteredFeel("list");
    }

    /// <summary>
    /// Same steps as the design variant; both reports share one Owner, so a choice made for one
    /// carries over to the other.
    /// </summary>
    private void SetupReportOptions_ConditionByMaterial(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
    {
      if (reportInfo != null)
      {
        string owner = reportInfo.GetParameterValue("Owner");
        if (!owner.IsNullOrEmpty())
        {
          _Owner = owner;
        }
      }

      var prop = propertyGrid.AppendProperty(rootEnum, 0, "Bridge Owner", this, "Owner", string.Empty, 
        new PropertyValueDisplayedAsAttribute(OwnerList));
      prop.Property.Feel = propertyGrid.GetRegisteredFeel("list");
    }

    /// <summary>
    /// When no owner is stored, the getter derives one from the current jurisdiction type and
    /// stores it without raising OnPropertyChanged. For example, a City jurisdiction gives "City"
    /// and an unlisted type gives "ALL"; an empty assigned value is replaced the same way on the
    /// next read.
    /// </summary>
    public string Owner
    {
      get
      {
        if (_Owner.IsNullOrEmpty())
        {
          switch (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType)
          {
            case FWJurisdictionType.WashingtonState: 
            case FWJurisdictionType.TribalNation:
            case FWJurisdictionType.NationalParks:
            case FWJurisdictionType.StateParks:
            {
              _Owner = "State";
              break;
            }
            case FWJurisdictionType.County:
            case FWJurisdictionType.RegionalTransportationPlanningOrganization:
            case FWJurisdictionType.FederalForestService:
            {
              _Owner = "County";
              break;
            }
            case FWJurisdictionType.City:
            {
              _Owner = "City";
              break;
            }
            default:
            {
              _Owner = "ALL";
              break;
            }
          }
        }
        return _Owner;
      }
      set
      {
        // OnPropertyChanged is raised only on an actual change, so setting the same owner twice
        // notifies once.
        if (_Owner != value)
        {
          _Owner = value;
          OnPropertyChanged("Owner");
        }
      }
    }

    private List<string> OwnerList
    {
      get
      {
        if (_OwnerList == null)
        {
          // Lists only custodians that own at least one Bridge_Data row, ordered by code; column 0
          // is the description, so Owner holds descriptions rather than codes.
          string sql = "SELECT DISTINCT z.Description, z.Code FROM dbo.zlkBRIDGE_Custodian z INNER JOIN dbo.Bridge_Data b ON z.Code=b.Owner ORDER BY z.Code";
          _OwnerList = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql).AsEnumerable().Select(r => r[0].ToString()).ToList();
          // "ALL" goes first, and it is the value that makes the condition reports omit @Owner.
          _OwnerList.Insert(0, "ALL");
        }

        return _OwnerList;
      }
    }

    /// <summary>
    /// Sets the report data set and chart images needed for the Good, Fair, Poor Summary report. Because the data arguments
    /// for gathering the report data are the same as the charts, it was decided to include
    /// a method that allows a caller fill the report engine with the needed data.
    /// </summary>
    /// <param name="dataSet">The dataset to use for the report.</param>
    /// <param name="deckAreaChartImage">The deck area chart image to use in the report.</param>
    /// <param name="countChartImage">The count chart image to use in the report.</param>
    /// <param name="bridgeOwner">The bridge owner text.</param>
    public void SetGoodFairPoorSummaryData(DataSet dataSet, Image deckAreaChartImage, Image countChartImage, string bridgeOwner)
    {
      ReportDataSet = dataSet;
      _GFPDeckAreaChartImage = deckAreaChartImage;
      _GFPCountChartImage = countChartImage;
      _GFPBridgeOwner = bridgeOwner;
    }

    /// <summary>
    /// Sets the report data set for the Good, Fair, Poor Details report.
    /// </summary>
    /// <param name="dataSet">the data set to use for the report.</param>
    /// <param name="bridgeOwner">The owner text.</param>
    /// <param name="bridgeCondition">The condition text.</param>
    public void SetGoodFairPoorDetailsData(DataSet dataSet, string bridgeOwner, string bridgeCondition)
    {
      ReportDataSet = dataSet;
      _GFPBridgeOwner = bridgeOwner;
      _GFPCondition = bridgeCondition;
    }

    /// <summary>
    /// Supplies the two chart images only for GoodFairPoorSummary, keyed by the report's image
    /// field names; the images are null if SetGoodFairPoorSummaryData was not called first.
    /// </summary>
    public override Dictionary<string, Image> ReportFieldImageValues
    {
      get
      {
        var ret = new Dictionary<string, Image>();
        BridgeReportID id;
        Enum.TryParse(Options.ReportID, true, out id);
        switch (id)
        {
          case BridgeReportID.GoodFairPoorSummary:
            ret.Add("imageDeckAreaChart", _GFPDeckAreaChartImage);
            ret.Add("imageCountChart", _GFPCountChartImage);
            break;
        }
        return ret;
      }
    }

    /// <summary>
    /// The good/fair/poor reports use the captions passed to their setters, while the owner-based
    /// reports read the Owner property, so its jurisdiction default applies there.
    /// </summary>
    public override Dictionary<string, string> ReportFieldTextValues
    {
      get
      {
        var ret = new Dictionary<string, string>();
        BridgeReportID id;
        Enum.TryParse(Options.ReportID, true, out id);
        switch (id)
        {
          case BridgeReportID.GoodFairPoorSummary:
            ret.Add("txtBridgeOwner", _GFPBridgeOwner);
            break;
          case BridgeReportID.GoodFairPoorDetails:
            ret.Add("txtBridgeOwner", _GFPBridgeOwner);
            ret.Add("txtCondition", _GFPCondition);
            break;
          case BridgeReportID.ConditionByMaterial:
          case BridgeReportID.ConditionByDesign:
            ret.Add("txtBridgeOwner", Owner);
            break;
        }
        return ret;
      }
    }

    public override Dictionary<string, byte> SubreportDataSourceIndexes
    {
      get
      {
        var ret = new Dictionary<string, byte>();
        BridgeReportID id;
        Enum.TryParse(Options.ReportID, true, out id);
        // Only PrintScreen maps subreports to tables: SubRoads reads table 1, the road query of
        // GeneratePrintScreenData, and every inspection subreport reads table 0, the bridge and
        // latest-inspection data.
        if (id == BridgeReportID.PrintScreen)
        {
          ret.Add("SubInsp", 0);
          ret.Add("SubRoads", 1);
          ret.Add("SubInspDeck", 0);
          ret.Add("SubInspCulv", 0);
          ret.Add("SubInspSub", 0);
          ret.Add("SubInspSuper", 0);
          ret.Add("SubInspApproach", 0);
          ret.Add("SubInspMisc", 0);
        }
        return ret;
      }
    }

    /// <summary>
    /// Identifiers for reports.
    /// </summary>
    public enum BridgeReportID
    {
      /// <summary>
      /// CondDetails is the zero value, so every TryParse in this class leaves it in id for an
      /// unrecognized report ID.
      /// </summary>
      CondDetails, 
      InvDetails, 
      DetailsByRoad, 
      MaintDetails,
      PrintScreen,
      GoodFairPoorSummary,
      GoodFairPoorDetails,
      ConditionByMaterial,
      ConditionByDesign
    }
  }
}
