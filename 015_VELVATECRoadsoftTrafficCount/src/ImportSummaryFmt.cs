using System.Collections.Generic;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL.Winforms;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;

using Utils = VELVATEC.Roadsoft.TrafficCount.Utils;


namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// This import process takes an incoming CSV file and uses the Linear Segment 
    /// information to set the Station record to the correct event point id
    /// as well as import the ADT and AADT information that came from traffic group.
    /// </summary>
    public class ImportSummaryFmt
    {
        private ViewManager _ViewManager;
        private int _TotalBadRows = 0;
        private int _TotalADTAdded = 0;
        private int _TotalAADTAdded = 0;
        private int _TotalCmclUpdated = 0;
        private int _TotalStationsAdded = 0;
        private int _TotalSplits = 0;
        private const string CSV_HEADER_SUM = "Reason, ADT, ADT Date, AADT, AADT Year, Factor, Based on ADT, PR, PR Name, Station MP, Beg MP, End MP, Duration, % Cmcl, Jurisdiction, Framework Version, FIPS code";
        private const string KEY_FLDS_MISSING = "PR and MPs must be filled and Station MP within Begin/End range and Framework version must match Roadsoft framework.  ";
        private const string ADT_EXISTS = "ADT skipped because a different value already exists for that date.";
        private const string AADT_EXISTS = "AADT skipped because a different value already exists for that year.";
        private const string NO_INT = "Error: No matching intersection within framework to reference this PR and Milepoint.";
        private string csvString = CSV_HEADER_SUM;
        private StationSummaryCount _Count;

        public ImportSummaryFmt()
        {
        }

        public bool ProcessIncomingFile(string _IncomingFile, ViewManager viewManager, string _FWver,
            bool _headerChecked,
            out bool _ShowBadFmtMsg, out int _TotBadRows, out int _TotAADTAdded,
            out int _TotADTAdded, out int _TotCmclUpdated, out int _TotStnAdded, out int _TotSplits)
        {
            try
            {
                _ViewManager = viewManager;
                _ShowBadFmtMsg = false;
                _TotBadRows = 0;
                _TotAADTAdded = 0;
                _TotADTAdded = 0;
                _TotCmclUpdated = 0;
                _TotStnAdded = 0;
                _TotSplits = 0;

                DataTable dt;
                // Create the first "non-header" row to check that the first row fields are not blank
                // If the header exists, the first row is header, which generally won't be all empty.
                // If the header doesn't exist, the first row should be the same as other rows, so should
                // not be all empty.
                using (var parser = new TextFileParser(_IncomingFile))
                {
                    parser.ColumnDelimiter = ',';

                    // With no header, the parser must still supply the column names that
                    // ParsedData reads by name.
                    if (_headerChecked)
                        parser.FirstRowHasHeader = true;
                    else
                        parser.FirstRowHasHeader = false;

                    dt = parser.GetDataTable();
                }

                ParsedData d;

                try
                {
                    // Rows[0] is the first data row, so an empty file throws here and is
                    // reported as a bad format rather than an import failure.
                    d = new ParsedData(dt.Rows[0]);
                }
                catch (Exception)
                {
                    _ShowBadFmtMsg = true;
                    return false;
                }

                // This probe only screens the file's layout and does not compare FWVersion with
                // _FWver. Each row, including this one, is fully validated again in the loop
                // below.
                if (d.PRNo <= 0 ||
                    d.StationMP < 0 || d.BeginMP < 0 || d.FWVersion == "")
                {
                    _ShowBadFmtMsg = true;
                    return false;
                }

                int StationID = 0;
                foreach (DataRow row in dt.Rows)
                {
                    ParsedData d1 = new ParsedData(row);

                    // Validate values
                    if (d1.FWVersion != _FWver || d1.PRNo <= 0
                        || d1.StationMP < 0 || d1.BeginMP < 0 || d1.EndMP < 0
                        || d1.StationMP < d1.BeginMP
                        || d1.StationMP > d1.EndMP
                        || d1.EndMP < d1.BeginMP)
                    {
                        BadData(d1, KEY_FLDS_MISSING + " Incoming FW:  " + d1.FWVersion + "   Roadsoft FW:  " + _FWver);
                        continue;
                    }

                    // Segments are split at BeginMP and EndMP before the station lookup, so that
                    // TCOUNT_GetStationBySegmentRange can match a segment range that lines up
                    // exactly with the count's limits.
                    SplitSeg_IfNeeded(d1.PRNo, d1.BeginMP, d1.EndMP);

                    //Stationm Take care of the station record:  First linear reference the point
                    // to the segment, then create a new station record
                    using (DataTable dt2 = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetStationBySegmentRange",
                            "@PRNO", d1.PRNo, "@BegMP", d1.BeginMP, "@EndMP", d1.EndMP))
                    {
                        //get segments that match the pr and range and create stations where they don't exist,
                        //otherwise update commercials

                        if (dt2.Rows.Count == 0)
                        {
                            //no matching station id exists - add one
                            CreateStation(d1, out StationID);
                        }
                        else
                        {
                            StationID = (int)dt2.Rows[0]["ID"];
                            var commercial = (byte)dt2.Rows[0]["Commercial"];
                            // A Commercial value of 0 means none was supplied, so it never
                            // overwrites a stored value.
                            if (d1.Cmcl != commercial && d1.Cmcl > 0)
                            {
                                //A station exists, but the commercial doesn't match.  Update with new commercial
                                var t = new Station(StationID);
                                t.Commercial = d1.Cmcl;
                                t.Save();
                                _TotalCmclUpdated++;
                            }
                        }

                        // CreateStation sets StationID to 0 before its lookup. When no single
                        // point matches, the row is already reported and its counts are skipped
                        // here.
                        if (StationID > 0)
                        {
                            // An ADT date in the year 1900 means no ADT was included in the input, so skip it.
                            if (d1.ADTDate.Year != 1900)
                            {
                                using (DataTable dt3 = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetADT",
                                "@ID", StationID, "@Date", d1.ADTDate))
                                {
                                    // ADT values are compared as text. Only a differing value on
                                    // the same date is rejected. An equal value is skipped
                                    // silently and is not counted.
                                    if (dt3.Rows.Count == 1 && dt3.Rows[0]["ADT"].ToString() != d1.ADT.ToString())
                                    {
                                        BadData(d1, ADT_EXISTS);
                                    }
                                    else if (dt3.Rows.Count == 0)
                                    {
                                        // A new count record is created only when no ADT exists
                                        // for this station and date. The duration and the ADT are
                                        // attached to that count.
                                        this._Count = new StationSummaryCount(StationID, Utils.AddNewCount(StationID));

                                        //add duration
                                        if (d1.Duration != "")
                                        {
                                            // GetDurationCode returns 0 when the text matches no
                                            // row or more than one row, and that 0 is what gets
                                            // looked up.
                                            int code = GetDurationCode(d1.Duration);
                                            _Count.Duration = Lookups.CountDurationLookup.GetByID(code);
                                            _Count.Save();
                                        }

                                        new StationADT(StationID, d1.ADTDate, d1.ADT, true, _Count.ID).Add();
                                        _TotalADTAdded++;
                                    }
                                }
                            }

                            // AADTYear is 0 when the cell is empty or fails to parse, so no AADT
                            // is added.
                            if (d1.AADTYear > 0)
                            {
                                using (DataTable dt4 = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetAADT",
                                    "@ID", StationID, "@Year", d1.AADTYear))
                                {
                                    // As with ADT, an equal AADT already stored for the year is
                                    // neither added nor reported.
                                    if (dt4.Rows.Count == 1)
                                    {
                                        if ((int)dt4.Rows[0]["AADT"] != d1.AADT)
                                            BadData(d1, AADT_EXISTS);
                                    }
                                    else
                                    {
                                        new StationAADT(StationID, d1.AADTYear, d1.AADT, d1.Factor,
                                                        d1.BasedOnADT, "Summary Count Import").Add();
                                        _TotalAADTAdded++;
                                    }
                                }
                            }
                        }
                    }

                }

                //Write the import summary file for explanations for any bad records
                //This will be saved in the folder where the input file is.
                //It's name will be something like "TrafficCountsNotImported_10_7_2010_21_3.csv"
                if (!string.IsNullOrEmpty(csvString) && csvString != CSV_HEADER_SUM)
                {
                    string pathOfFile = String.Empty;
                    //dig out file name
                    for (int pos = _IncomingFile.Length; pos > 0; pos--)
                    {
                        if (_IncomingFile.Substring(pos - 1, 1) == "\\")
                        {
                            pathOfFile = _IncomingFile.Substring(0, pos - 1);
                            pos = 0; //to stop the loop
                        }
                    }

                    // For example, 3 Oct 2010 at 14:05 gives
                    // TrafficCountsNotImported_10_3_2010_14_5. Fields are not zero-padded, and two
                    // runs in the same minute write to the same file.
                    string importsummfilename = "TrafficCountsNotImported" + "_" +
                        DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" +
                        DateTime.Now.Year.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString();

                    System.IO.File.WriteAllText(pathOfFile + "\\" + importsummfilename + ".csv", csvString);
                }

                // Generate shapes
                var f = Form.ActiveForm;
                // Traffic count shapes are regenerated on every successful run, even when nothing
                // was imported.
                using (var lpr = new LongProcessRunnerForm(() =>
                {
                    var shapeCreator = new ShapeCreator();
                    shapeCreator.CreateTrafficCountShapes(true);
                }, "Creating Shapes..."))
                {
                    f.Cursor = Cursors.WaitCursor;
                    lpr.ShowDialog(f);
                    f.Cursor = Cursors.Default;
                }
            }
            catch (Exception e)
            {
                // Every failure, including those from the helpers, is rewrapped here. The out
                // totals are assigned only after the whole run succeeds, so on a throw the caller
                // gets no counts.
                throw new TrafficCountException(messge: e.ToString());
            }

            // Totals accumulate in fields that are never reset, so reusing one instance carries
            // counts into the next call.
            _TotBadRows = _TotalBadRows;
            _TotAADTAdded = _TotalAADTAdded;
            _TotADTAdded = _TotalADTAdded;
            _TotCmclUpdated = _TotalCmclUpdated;
            _TotStnAdded = _TotalStationsAdded;
            _TotSplits = _TotalSplits;

            return true;
        }

        private void SplitSeg_IfNeeded(int PRNo, decimal Bmp, decimal Emp)
        {
            //First check to make sure a segment begins and ends at the Bmp and Emp from the switrs data.

            //If it doesn't, then split there, refresh, remove old linear points, and re-add the station

            try
            {
                // This text is recorded with each split made by this import.
                string sSplitComment = "Traffic Count Summary Import";
                int SegID;
                int FWSegID;
                var SegIDs = new List<int>();

                // Start a local transaction.
                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();
                    using (SqlTransaction sqlTran = connection.BeginTransaction())
                    {
                        try
                        {
                            // Split at the end milepoint first. The query takes the one segment
                            // where Bmp < Emp <= segment Emp, so a point sitting on an existing
                            // segment start is never split. No split happens when zero or several
                            // segments match.
                            using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT Emp FROM [dbo].[ROAD_Segment] WHERE PRNo = " + PRNo.ToString() + " and Emp = " + Emp.ToString(), null))
                            {
                                if (dt.Rows.Count == 0)
                                {
                                    //Split the road and network event at this point

                                    using (DataTable dt2 =
                                        DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                            "SELECT ID, FWSegID FROM [dbo].[ROAD_Segment] WHERE PRNo = " + PRNo.ToString() + " and " + Emp.ToString() + " > Bmp and " + Emp.ToString() + " <= Emp ",
                                            null))
                                    {
                                        if (dt2.Rows.Count == 1)
                                        {
                                            int.TryParse(dt2.Rows[0]["ID"].ToString(), out SegID);
                                            int.TryParse(dt2.Rows[0]["FWSegID"].ToString(), out FWSegID);
                                            SharedUtils.SplitSegment(sqlTran, SegID, (double)Emp, sSplitComment);
                                            SegIDs.Add(FWSegID);
                                            _TotalSplits++;
                                        }
                                    }
                                }
                            }
                            using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT Bmp FROM [dbo].[ROAD_Segment] WHERE PRNo = " + PRNo.ToString() + " and Bmp = " + Bmp.ToString(), null))
                            {
                                if (dt.Rows.Count == 0)
                                {
                                    //Split the road and network event at this point
                                    using (DataTable dt2 =
                                        DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                            "SELECT ID, FWSegID FROM [dbo].[ROAD_Segment] WHERE PRNo = " + PRNo.ToString() + " and " + Bmp.ToString() + " >= Bmp and " + Bmp.ToString() + " < Emp ",
                                            null))
                                    {
                                        if (dt2.Rows.Count == 1)
                                        {
                                            int.TryParse(dt2.Rows[0]["ID"].ToString(), out SegID);
                                            int.TryParse(dt2.Rows[0]["FWSegID"].ToString(), out FWSegID);
                                            SharedUtils.SplitSegment(sqlTran, SegID, (double)Bmp, sSplitComment);
                                            SegIDs.Add(FWSegID);
                                            _TotalSplits++;
                                        }
                                    }
                                }
                            }
                            // Both splits are committed together, or neither is if either one
                            // throws.
                            sqlTran.Commit();
                        }
                        catch (Exception ex)
                        {
                            sqlTran.Rollback();
                            throw new TrafficCountException(messge: ex.ToString());
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }

                // Road shapes are rebuilt only after the commit, and only for the framework
                // segment ids that were split.
                if (SegIDs.Count > 0)
                {
                    using (var helper = new ProgressHelper("Creating Road Shapes"))
                    {
                        var roadShapeCreator = new RoadShapeCreator();
                        roadShapeCreator.ShapeCreatorStatusUpdated += (se, ea) =>
                        {
                            if (ea.PctDone > 0)
                                helper.SetMainStatus(ea.PctDone);
                            else if (ea.PctDone < 0)
                                helper.HideMainProgress();
                        };
                        roadShapeCreator.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, SegIDs);
                    }
                }
            }
            catch (Exception ee)
            {
                throw new TrafficCountException(messge: ee.ToString());
            }
        }

        private void CreateStation(ParsedData _ParsedRowData, out int StationID)
        {
            try
            {
                StationID = 0;
                // The stored procedure is expected to return exactly one segment and point for the
                // station milepoint. Any other row count is reported as NO_INT.
                using (DataTable dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetSegID_Ptid",
                        "@PRNO", _ParsedRowData.PRNo, "@MP", _ParsedRowData.StationMP))
                {
                    //No error checking since error was routed somewhere above if it is not one row (one pt,
                    // no multpls)

                    if (dt.Rows.Count == 1)
                    {

                        int SegID = (int)dt.Rows[0]["ID"];
                        string PtID = dt.Rows[0]["BPT"].ToString();
                        // This is the distance from the segment start to the station. For example,
                        // a station at MP 2.35 on a segment beginning at 2.00 gives refMiles 0.35.
                        decimal refMiles = _ParsedRowData.StationMP - (decimal)dt.Rows[0]["Bmp"];
                        decimal bmp = _ParsedRowData.BeginMP;
                        decimal emp = _ParsedRowData.EndMP;
                        // Since Linear Ref is split at Station MP, no need to be concerned
                        // with Station falling outside of linear ref Bmp or Emp.

                        int UID;
                        // UID is parsed but not passed on.
                        int.TryParse(dt.Rows[0]["UID"].ToString(), out UID);
                        // Keep the unique point id.  This will allow users to go back to the point 
                        // number in the shapefile to verify that the data is in the correct place.
                        CreateStation_Part2(_ParsedRowData, refMiles, PtID, SegID, bmp, emp, out StationID);
                    }
                    else
                    {
                        //No single point matched for this record, so it is bad
                        //instead of an error, add to ImportSummaryFile
                        BadData(_ParsedRowData, NO_INT);
                    }
                }
            }
            catch (Exception e)
            {
                throw new TrafficCountException(messge: e.ToString());
            }
        }

        private void CreateStation_Part2(ParsedData row, decimal refMiles, string PtID, int SegID, decimal bmp, decimal emp, out int StationID)
        {
            try
            {
                var parms = new System.Collections.Generic.List<IDbDataParameter>();
                var p1 = new SqlParameter("@ID", SqlDbType.Int);
                p1.Direction = ParameterDirection.Output;
                parms.Add(p1);

                var GPS = false;
                var memo = "";
                Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationInsert_byBmp",
                        parms,
                        "@PRNo", row.PRNo,
                        "@MP", row.StationMP,
                        "@RefMiles", refMiles,
                        "@PtID", PtID,
                        "@FWSegID", SegID,
                        "@Memo", memo,
                        "@GPSLocation", GPS,
                        "@Latitude", 0.0d,
                        "@Longitude", 0.0d,
                        "@UsrStnID", "",
                        "@Cmcl", row.Cmcl,
                        "@PRofSeg", row.PRNo,
                        "@Bmp", bmp,
                        "@Emp", emp
                        );
                // The new station id comes back through the output parameter @ID once the
                // procedure has run.
                StationID = (int)p1.Value;

                _TotalStationsAdded++;
            }
            catch (Exception e)
            {
                throw new TrafficCountException(messge: e.ToString());
            }
        }

        /// <summary>
        /// Look up the numeric duration code from the Duration description or abbreviation
        /// </summary>
        /// <param name="duration">String desciption or abbr</param>
        /// <returns>int code or 0 if not found</returns>
        private int GetDurationCode(string duration)
        {
            var code = 0;
            using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT D.code FROM zlkTCOUNT_Durations D WHERE D.[Description] = @Duration or D.Abbreviation = @Duration",
                "@Duration", duration))
            {
                // Only a single match yields a code. A description that matches one row and an
                // abbreviation that matches another gives 0.
                if (dt.Rows.Count == 1)
                    int.TryParse(dt.Rows[0]["code"].ToString(), out code);
            }
            return code;
        }

        private void BadData(ParsedData row, string reason)
        {
            //Keep track of bad data in memory while this process is running,
            //because at the end of the process, a file will be written to kep the user informed
            //about which records didn't import and why.
            string val = string.Empty;
            // Fields are joined with bare commas in the order of CSV_HEADER_SUM. Each value is the
            // parsed one, so a field that failed to parse is written as 0 or DateTime.MinValue
            // rather than as the original text.
            val = reason + "," +
                    row.ADT.ToString() + "," +
                    row.ADTDate.ToString() + "," +
                    row.AADT.ToString() + "," +
                    row.AADTYear.ToString() + "," +
                    row.Factor.ToString() + "," +
                    row.BasedOnADT.ToString() + "," +
                    row.PRNo.ToString() + "," +
                    row.PRName.ToString() + "," +
                    row.StationMP.ToString() + "," +
                    row.BeginMP.ToString() + "," +
                    row.EndMP.ToString() + "," +
                    row.Duration + "," +
                    row.Cmcl.ToString() + "," +
                    row.Jurisdiction + "," +
                    row.FWVersion + "," +
                    row.FIPScode.ToString();

            // Rejected rows are kept in memory and written once at the end, one line per
            // rejection. A row can appear twice if both its ADT and its AADT are rejected.
            csvString += Environment.NewLine + val;
            _TotalBadRows++;
        }

        //This reads the row and turns the string-based values into non-string values
        private struct ParsedData
        {
            public int ADT;
            public DateTime ADTDate;
            public int AADT;
            public short AADTYear;
            public decimal Factor;
            public DateTime BasedOnADT;
            public int PRNo;
            public string PRName;
            public decimal StationMP;
            public decimal BeginMP;
            public decimal EndMP;
            public string Duration;
            public byte Cmcl;
            public string Jurisdiction;
            public string FWVersion;
            public int FIPScode;

            /// <summary>
            /// Numeric and date fields use TryParse, so bad or empty cells become 0 or
            /// DateTime.MinValue instead of throwing. The string fields are cast directly and throw
            /// if a cell is DBNull.
            /// </summary>
            public ParsedData(DataRow R)
            {
                int.TryParse(R["ADT"].ToString(), out ADT);
                DateTime.TryParse(R["ADTDate"].ToString(), out ADTDate);
                int.TryParse(R["AADT"].ToString(), out AADT);
                //keep this number small to save space - just year number
                short.TryParse(R["AADTYear"].ToString(), out AADTYear);
                decimal.TryParse(R["Factor"].ToString(), out Factor);
                DateTime.TryParse(R["BasedOnADT"].ToString(), out BasedOnADT);
                int.TryParse(R["PRNo"].ToString(), out PRNo);
                PRName = (string)R["PRName"];
                decimal.TryParse(R["StationMP"].ToString(), out StationMP);
                decimal.TryParse(R["BeginMP"].ToString(), out BeginMP);
                decimal.TryParse(R["EndMP"].ToString(), out EndMP);
                Duration = (string)R["Duration"];
                // Commercial is a byte, so a value outside 0 to 255 or a decimal fraction becomes
                // 0.
                byte.TryParse(R["Commercial"].ToString(), out Cmcl);
                Jurisdiction = (string)R["Jurisdiction"];
                FWVersion = (string)R["FWVersion"];
                int.TryParse(R["FIPScode"].ToString(), out FIPScode);
            }
        }
    }
}
