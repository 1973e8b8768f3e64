using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using DALRINOR.Common.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// The import of a station-format file that the import counts form starts. The file is the one the
    /// older station import window (ImportStationsForm, which nothing opens) reads: comma separated, twelve
    /// columns by position (framework version, user station ID, station PR and milepoint, segment PR, bmp
    /// and emp, latitude, longitude, reported year, AADT year, AADT), rows of one station grouped together.
    /// It runs the same steps without a window: the counts form shows the messages and reloads the layer.
    /// </summary>
    public class ImportStationData
    {
        private const string CSV_HEADER = "Reason, Traffic ID, PR, Milepoint";
        private const string PR_MP_MISSING = "Error:  PR and Milepoint must be filled to add a station.  Blanks changed to -1.  Record skipped.";
        private const string EMP_LE_BMP = "Error:  Incoming emp must be greater than bmp.  Record skipped.";
        private const string NO_INT = "Error: No matching intersection within framework to reference this PR and Milepoint.";
        private const string WARNING_MP_FOR_PR_STNID_MATCH = "Warning:  Existing station was used but MP differs by >0.5 for match on PR and User Station ID.";
        private const string EXISTING_STN_USED = "Existing station was used.";
        private const string STN_ALREADY_CREATED = "Station already created/updated.";
        private const string TOTAL_STATIONS_ADDED = "Total Stations Added:  ";

        private string _CsvString = CSV_HEADER;
        private int _TotalBadRows;
        private int _TotalStationsAdded;

        /// <summary>One file row by position; a blank numeric cell is -1.</summary>
        private struct ParsedData
        {
            public string FWver;
            public string StatID;
            public int PRofStn;
            public decimal PR_MP;
            public int PRofSeg;
            public decimal bmp;
            public decimal emp;
            public decimal latitude;
            public decimal longitude;
            public short RptdYear;
            public short aadtYear;
            public int aadt;

            public ParsedData(DataRow r)
            {
                FWver = (string)r[0];
                StatID = (string)r[1];
                PRofStn = Blank(r[2]) ? -1 : int.Parse(r[2].ToString());
                PR_MP = Blank(r[3]) ? -1 : decimal.Parse(r[3].ToString());
                PRofSeg = Blank(r[4]) ? -1 : int.Parse(r[4].ToString());
                bmp = Blank(r[5]) ? -1 : decimal.Parse(r[5].ToString());
                emp = Blank(r[6]) ? -1 : decimal.Parse(r[6].ToString());
                latitude = Blank(r[7]) ? -1 : decimal.Parse(r[7].ToString());
                longitude = Blank(r[8]) ? -1 : decimal.Parse(r[8].ToString());
                RptdYear = Blank(r[9]) ? (short)-1 : short.Parse(r[9].ToString());
                aadtYear = Blank(r[10]) ? (short)-1 : short.Parse(r[10].ToString());
                aadt = Blank(r[11]) ? -1 : int.Parse(r[11].ToString());
            }

            private static bool Blank(object cell)
            {
                return string.IsNullOrEmpty((string)cell);
            }
        }

        /// <summary>
        /// Imports the stations of the file: a file whose second row does not read, or whose framework
        /// version is not the map's, is not in the expected format (nothing is imported). The rows not
        /// imported and the notes go to a report beside the incoming file.
        /// </summary>
        public bool ProcessIncomingFile(string incomingFile, ViewManager viewManager, string fwVersion, bool headerChecked,
            out bool showBadFmtMsg, out int totalBadRows, out int totalCountsAdded)
        {
            showBadFmtMsg = false;
            totalBadRows = 0;
            totalCountsAdded = 0;

            DataTable dataTable;
            using (TextFileParser parser = new TextFileParser(incomingFile))
            {
                parser.ColumnDelimiter = ',';
                parser.FirstRowHasHeader = headerChecked;
                dataTable = parser.GetDataTable();
            }

            ParsedData file;
            try
            {
                // As the station window: the framework version is read from the second data row.
                file = new ParsedData(dataTable.Rows[1]);
            }
            catch (Exception)
            {
                showBadFmtMsg = true;
                return false;
            }
            if (file.FWver != fwVersion)
            {
                showBadFmtMsg = true;
                return false;
            }

            string prevStatID = "";
            int saveStationID = 0;
            bool newStation = false;
            foreach (DataRow row in dataTable.Rows)
            {
                ParsedData data = new ParsedData(row);
                if (!CheckRequiredFields(data))
                    continue;

                // Consecutive rows of one user station ID are further road segments of that station.
                if (prevStatID == data.StatID)
                {
                    DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationROADSegs_AddFromFile",
                        "@StationID", saveStationID, "@PRNO", data.PRofSeg, "@bmp", data.bmp, "@emp", data.emp, "@New", newStation);
                    continue;
                }

                newStation = false;
                using (DataTable stations = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "SELECT * FROM [dbo].[TCOUNT_Station] WHERE PRNo = @PRNo AND UserStationID=@UsrStnID",
                    "@PRNo", data.PRofStn, "@UsrStnID", data.StatID))
                {
                    if (stations.Rows.Count > 0)
                    {
                        saveStationID = (int)stations.Rows[0]["ID"];
                        DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationROADSegs_AddFromFile",
                            "@StationID", saveStationID, "@PRNO", data.PRofSeg, "@bmp", data.bmp, "@emp", data.emp, "@New", newStation);
                        StationUpdate(data, saveStationID);
                        AddAADT(saveStationID, data.aadtYear, data.aadt);
                        BadData(data, EXISTING_STN_USED);
                        if (Math.Abs(data.PR_MP - Convert.ToDecimal(stations.Rows[0]["MP"])) > .5m)
                            BadData(data, WARNING_MP_FOR_PR_STNID_MATCH);
                    }
                    else
                    {
                        newStation = CreateStation(data, out saveStationID);
                    }
                }
                prevStatID = data.StatID;
            }

            _CsvString += Environment.NewLine + TOTAL_STATIONS_ADDED + _TotalStationsAdded + ", , , ";
            string time = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute;
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(incomingFile)), "TrafficStationImportReport_" + time + ".csv"), _CsvString);

            // The new stations get their shapes before the counts form reloads the layer.
            new ShapeCreator().CreateTrafficCountShapes(true);

            totalBadRows = _TotalBadRows;
            totalCountsAdded = _TotalStationsAdded;
            return true;
        }

        /// <summary>A row needs its station's PR and milepoint, and an emp past its bmp.</summary>
        private bool CheckRequiredFields(ParsedData row)
        {
            if (row.PRofStn < 0 || row.PR_MP < 0)
            {
                BadData(row, PR_MP_MISSING);
                return false;
            }
            if (row.emp <= row.bmp)
            {
                BadData(row, EMP_LE_BMP);
                return false;
            }
            return true;
        }

        /// <summary>Adds the station on the one framework segment at its PR and milepoint; false (reported) when not one segment is.</summary>
        private bool CreateStation(ParsedData row, out int stationID)
        {
            stationID = 0;
            using (DataTable segments = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "TCOUNT_GetSegID_Ptid", "@PRNO", row.PRofStn, "@MP", row.PR_MP))
            {
                if (segments.Rows.Count != 1)
                {
                    BadData(row, NO_INT);
                    return false;
                }

                DataRow segment = segments.Rows[0];
                var output = new SqlParameter("@ID", SqlDbType.Int) { Direction = ParameterDirection.Output };
                string memo = row.RptdYear + " HPMS reported AADT: " + row.aadt + "    taken: " + row.aadtYear;
                DALUtils.Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationInsert_byBmp", new List<IDbDataParameter> { output },
                    "@PRNo", row.PRofStn, "@MP", row.PR_MP, "@RefMiles", row.PR_MP - (decimal)segment["Bmp"], "@PtID", segment["BPT"].ToString(),
                    "@FWSegID", (int)segment["ID"], "@Memo", memo, "@GPSLocation", false, "@Latitude", row.latitude, "@Longitude", row.longitude,
                    "@UsrStnID", row.StatID, "@Cmcl", 0, "@PRofSeg", row.PRofSeg, "@Bmp", row.bmp, "@Emp", row.emp);
                stationID = (int)output.Value;
                _TotalStationsAdded++;
                AddAADT(stationID, row.aadtYear, row.aadt);
                return true;
            }
        }

        /// <summary>Adds the AADT of the year unless the station has one for it (a blank year adds none).</summary>
        private static void AddAADT(int stationID, short year, int aadt)
        {
            if (year <= 0)
                return;
            using (DataTable existing = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetAADT", "@ID", stationID, "@Year", year))
            {
                if (existing.Rows.Count == 0)
                {
                    DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_AADTInsert", "@ID", stationID,
                        "@Year", year, "@AADT", aadt, "@Factor", 0.0, "@ADTDate", new DateTime(1900, 1, 1));
                }
            }
        }

        /// <summary>Adds the row's memo and position to the stored station, unless it holds them already.</summary>
        private void StationUpdate(ParsedData data, int stationID)
        {
            using (DataTable stations = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetStation", "@ID", stationID))
            {
                string memo = data.RptdYear + " HPMS reported AADT: " + data.aadt + "    taken: " + data.aadtYear;
                foreach (DataRow row in stations.Rows)
                {
                    string memoExisting = row[8].ToString();
                    decimal lat = decimal.Parse(row[10].ToString());
                    decimal lon = decimal.Parse(row[11].ToString());
                    if (memoExisting.Contains(memo) && lat == data.latitude && lon == data.longitude)
                    {
                        BadData(data, STN_ALREADY_CREATED);
                    }
                    else
                    {
                        DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                            "Update TCOUNT_Station SET memo=@Memo, latitude=@Latitude, longitude=@Longitude Where ID=@ID",
                            "@Memo", memoExisting + Environment.NewLine + memo, "@Latitude", data.latitude, "@Longitude", data.longitude, "@ID", stationID);
                    }
                }
            }
        }

        /// <summary>Adds a line to the report; a reason that is an error counts the row as not processed.</summary>
        private void BadData(ParsedData row, string reason)
        {
            _CsvString += Environment.NewLine + reason + "," + row.StatID + "," + row.PRofStn + "," + row.PR_MP;
            if (reason.StartsWith("Error:"))
                _TotalBadRows++;
        }
    }
}
