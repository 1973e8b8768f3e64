/*
 * Reads one framework segment by id, joined with its road segment row, into a FrameworkSegmentData
 * object and keeps it in a static cache keyed by id. Retrive checks the cache first and queries
 * the database only on a miss, so a found segment is served from memory on every later call from
 * any instance. ResetSegment drops one entry so the next Retrive reads fresh data; callers need it
 * after the segment changes in the database. Database nulls become sentinels: -1 for numbers, an
 * empty string for text, and 0 for the parsed MDOTMIRE columns.
 */
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using System;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    public class FrameworkSegmentDAL : DALBase, IFrameworkSegmentSharedDAL
    {
        /// <summary>
        /// The inner join means a segment with no ROAD_Segment row returns no rows at all, and
        /// CityTwp is the one column taken from ROAD_Segment. Unprefixed columns must exist in only
        /// one of the two tables or SQL Server rejects the query as ambiguous.
        /// </summary>
        private const string RETRIEVE_BY_ID = @"SELECT
      f.[ID]
      ,f.[PRNo]
      ,[BPT]
      ,[EPT]
      ,f.[FromDesc]
      ,f.[ToDesc]
      ,f.[Bmp]
      ,f.[Emp]
      ,[PRSegID]
      ,[FW_Act51]
      ,[FW_NFC]
      ,[CountyL]
      ,[CountyR]
      ,[CityTwpL]
      ,[CityTwpR]
      ,[ICN]
      ,[RampID]
      ,[Dir]
      ,[FW_RU_L]
      ,[FW_RU_R]
      ,[ControlSection]
      ,[CSPath]
      ,[CSBranch]
      ,[CSAlign]
      ,[CSBmp]
      ,[CSEmp]
      ,[FW_NHS]
      ,[RoundaboutID]
      ,[StateParkID]
      ,Bmp7
      ,Emp7
      ,CSBmp7
      ,CSEmp7
      ,MDOTMIRESurfaceType
      ,MDOTMIRESurfTypeDataSource
      ,MDOTMIRESurfTypeSourceType
      ,MDOTMIREThroughLanes
      ,MDOTMIREThruLaneDataSource
      ,MDOTMIREThruLaneSourceType
      ,MDOTMIREMedianType
      ,MDOTMIREAADT
      ,MDOTMIREAADTDate
      ,MDOTMIREFacilityType
      ,MDOTMIREIsPaved
      ,MDOTMIREOwnership
      ,MDOTMIRETravelDirection
      ,MDOTMIREAccessControl
	   ,ROAD_Segment.CityTwp
  FROM [dbo].[FW_FWSegMst] f
  INNER JOIN [dbo].[ROAD_Segment] ON ROAD_Segment.FWSegID=f.ID
  WHERE f.[ID]=@ID";

        /// <summary>
        /// cache of retrieved segments in memory
        /// </summary>
        private static readonly Dictionary<int, FrameworkSegmentData> _SegmentCache = new Dictionary<int, FrameworkSegmentData>();


        public FrameworkSegmentDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }


        /// <summary>
        /// Returns the cached object itself, not a copy, so a change a caller makes to it is seen
        /// by every later caller until ResetSegment removes it.
        /// </summary>
        public FrameworkSegmentData Retrive(int id)
        {
            FrameworkSegmentData fs;

            // The cache is static, so this lookup covers segments loaded through any instance and
            // any connection provider.
            if (!_SegmentCache.TryGetValue(id, out fs))
            {
                using (DataTable table = DALUtils.Inline.GetDataTable(ConnectionProvider, RETRIEVE_BY_ID,
                    "@ID", id))
                {
                    // An unknown id gives an empty table, so null is returned and nothing is
                    // cached.
                    if (table.Rows.Count == 0)
                    {
                        return null;
                    }
                    // Only the first row is read; if the join yields several road segment rows for
                    // one id, CityTwp comes from whichever the server returns first.
                    DataRow row = table.Rows[0];

                    fs = new FrameworkSegmentData();

                    // Each cast here unboxes, so the column's SQL type must match exactly (int,
                    // decimal, string); unboxing does not convert between numeric types.
                    fs.PRNo = (row["PRNo"] == DBNull.Value) ? -1 : (int)row["PRNo"];
                    fs.ID = (row["ID"] == DBNull.Value) ? -1 : (int)row["ID"];
                    fs.BPT = (row["BPT"] == DBNull.Value) ? "" : (string)row["BPT"];
                    fs.EPT = (row["EPT"] == DBNull.Value) ? "" : (string)row["EPT"];
                    fs.FromDesc = (row["FromDesc"] == DBNull.Value) ? "" : (string)row["FromDesc"];
                    fs.ToDesc = (row["ToDesc"] == DBNull.Value) ? "" : (string)row["ToDesc"];
                    fs.Bmp = (row["Bmp"] == DBNull.Value) ? -1 : (decimal)row["Bmp"];
                    fs.Emp = (row["Emp"] == DBNull.Value) ? -1 : (decimal)row["Emp"];
                    fs.PRSegID = (row["PRSegID"] == DBNull.Value) ? -1 : (int)row["PRSegID"];
                    // The byte columns test the other way round but follow the same rule: the
                    // value when present, -1 when null. The conditional yields an int, which is
                    // how -1 can sit beside byte values 0 to 255.
                    fs.FWAct51 = (row["FW_Act51"] != DBNull.Value) ? (byte)row["FW_Act51"] : -1;
                    fs.FWNFC = (row["FW_NFC"] != DBNull.Value) ? (byte)row["FW_NFC"] : -1;
                    fs.CountyL = (row["CountyL"] != DBNull.Value) ? (byte)row["CountyL"] : -1;
                    fs.CountyR = (row["CountyR"] != DBNull.Value) ? (byte)row["CountyR"] : -1;
                    fs.CityTwpL = (row["CityTwpL"] == DBNull.Value) ? -1 : (int)row["CityTwpL"];
                    fs.CityTwpR = (row["CityTwpR"] == DBNull.Value) ? -1 : (int)row["CityTwpR"];
                    fs.CityTwp = (row["CityTwp"] == DBNull.Value) ? -1 : (int)row["CityTwp"];
                    // ICN goes through ToString rather than a cast, so it reads the same whatever
                    // the column's type is.
                    fs.ICN = (row["ICN"] == DBNull.Value) ? "" : row["ICN"].ToString();
                    fs.RampID = (row["RampID"] == DBNull.Value) ? "" : (string)row["RampID"];
                    fs.Dir = (row["Dir"] == DBNull.Value) ? "" : (string)row["Dir"];
                    fs.FWRuL = (row["FW_RU_L"] != DBNull.Value) ? (byte)row["FW_RU_L"] : -1;
                    fs.FWRuR = (row["FW_RU_R"] != DBNull.Value) ? (byte)row["FW_RU_R"] : -1;
                    fs.ControlSection = (row["ControlSection"] == DBNull.Value) ? -1 : (int)row["ControlSection"];
                    fs.CSPath = (row["CSPath"] == DBNull.Value) ? -1 : (int)row["CSPath"];
                    fs.CSBranch = (row["CSBranch"] == DBNull.Value) ? -1 : (int)row["CSBranch"];
                    fs.CSAlign = (row["CSAlign"] == DBNull.Value) ? "" : (string)row["CSAlign"];
                    fs.CSBmp = (row["CSBmp"] == DBNull.Value) ? -1 : (decimal)row["CSBmp"];
                    fs.CSEmp = (row["CSEmp"] == DBNull.Value) ? -1 : (decimal)row["CSEmp"];
                    fs.FWNhs = (row["FW_NHS"] == DBNull.Value) ? -1 : (int)row["FW_NHS"];
                    fs.RoundaboutID = (row["RoundaboutID"] == DBNull.Value) ? -1 : (int)row["RoundaboutID"];
                    fs.StateParkID = (row["StateParkID"] == DBNull.Value) ? "" : (string)row["StateParkID"];

                    // The MDOTMIRE columns are parsed from text instead of cast: a null or a value
                    // that does not parse leaves 0 instead of throwing, so a null and a stored 0
                    // read the same.
                    byte surfType = 0;
                    Byte.TryParse(row["MDOTMIRESurfaceType"].ToSafeString(), out surfType);
                    fs.MDOTMIRESurfaceType = surfType;
                    fs.MDOTMIRESurfTypeDataSource = row["MDOTMIRESurfTypeDataSource"].ToSafeString();
                    fs.MDOTMIRESurfTypeSourceType = row["MDOTMIRESurfTypeSourceType"].ToSafeString();
                    // throughLanes is reused as scratch for every Int16 column below and reset to
                    // 0 before each parse.
                    short throughLanes = 0;
                    Int16.TryParse(row["MDOTMIREThroughLanes"].ToSafeString(), out throughLanes);
                    fs.MDOTMIREThroughLanes = throughLanes;
                    fs.MDOTMIREThruLaneDataSource = row["MDOTMIREThruLaneDataSource"].ToSafeString();
                    fs.MDOTMIREThruLaneSourceType = row["MDOTMIREThruLaneSourceType"].ToSafeString();
                    throughLanes = 0;
                    Int16.TryParse(row["MDOTMIREMedianType"].ToSafeString(), out throughLanes);
                    fs.MDOTMIREMedianType = throughLanes;
                    int aadt = 0;
                    Int32.TryParse(row["MDOTMIREAADT"].ToSafeString(), out aadt);
                    fs.MDOTMIREAADT = aadt;
                    // DateTime.TryParse without a format provider reads the text using the current
                    // culture's date rules.
                    DateTime aadtDt = new DateTime(1900, 1, 1);
                    DateTime.TryParse(row["MDOTMIREAADTDate"].ToSafeString(), out aadtDt);
                    fs.MDOTMIREAADTDate = aadtDt;
                    throughLanes = 0;
                    Int16.TryParse(row["MDOTMIREFacilityType"].ToSafeString(), out throughLanes);
                    fs.MDOTMIREFacilityType = throughLanes;
                    surfType = 0;
                    Byte.TryParse(row["MDOTMIREIsPaved"].ToSafeString(), out surfType);
                    fs.MDOTMIREIsPaved = surfType;
                    throughLanes = 0;
                    Int16.TryParse(row["MDOTMIREOwnership"].ToSafeString(), out throughLanes);
                    fs.MDOTMIREOwnership = throughLanes;
                    throughLanes = 0;
                    Int16.TryParse(row["MDOTMIRETravelDirection"].ToSafeString(), out throughLanes);
                    fs.MDOTMIRETravelDirection = throughLanes;
                    throughLanes = 0;
                    Int16.TryParse(row["MDOTMIREAccessControl"].ToSafeString(), out throughLanes);
                    fs.MDOTMIREAccessControl = throughLanes;
                  
                    // Only a fully built segment is cached; an exception in the mapping above
                    // leaves the cache untouched.
                    _SegmentCache.Add(id, fs);
                }
            }
            return fs;
        }


        /// <summary>
        /// Removing an id that isn't cached does nothing; after removal the next Retrive for that
        /// id queries the database and caches the new result.
        /// </summary>
        public void ResetSegment(int id)
        {
            if (_SegmentCache.ContainsKey(id))
            {
                _SegmentCache.Remove(id);
            }
        }


    }


}
