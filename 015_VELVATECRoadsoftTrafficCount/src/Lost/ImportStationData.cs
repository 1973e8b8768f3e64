using System;
using System.Data;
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
    /// It runs that window's own steps on a form that is never shown: the counts form shows the messages
    /// and reloads the layer.
    /// </summary>
    public class ImportStationData
    {
        /// <summary>
        /// Imports the stations of the file: a file whose first row does not read, or whose framework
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

            ImportStationsForm.ParsedData file;
            try
            {
                // As the station window: the framework version is read from the first data row.
                file = new ImportStationsForm.ParsedData(dataTable.Rows[0]);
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

            // The window's steps keep the report, the counts and whether the current station is new.
            using (ImportStationsForm steps = new ImportStationsForm())
            {
                string prevStatID = "";
                int saveStationID = 0;
                foreach (DataRow row in dataTable.Rows)
                {
                    ImportStationsForm.ParsedData data = new ImportStationsForm.ParsedData(row);
                    if (!steps.CheckRequiredFields(data))
                        continue;

                    // Consecutive rows of one user station ID are further road segments of that station.
                    if (prevStatID == data.StatID)
                    {
                        if (saveStationID != 0)
                            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationROADSegs_AddFromFile",
                                "@StationID", saveStationID, "@PRNO", data.PRofSeg, "@bmp", data.bmp, "@emp", data.emp, "@New", steps._NewStn);
                        continue;
                    }

                    steps._NewStn = false;
                    using (DataTable stations = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        "SELECT * FROM [dbo].[TCOUNT_Station] WHERE PRNo = @PRNo AND UserStationID=@UsrStnID",
                        "@PRNo", data.PRofStn, "@UsrStnID", data.StatID))
                    {
                        if (stations.Rows.Count > 0)
                        {
                            saveStationID = (int)stations.Rows[0]["ID"];
                            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationROADSegs_AddFromFile",
                                "@StationID", saveStationID, "@PRNO", data.PRofSeg, "@bmp", data.bmp, "@emp", data.emp, "@New", steps._NewStn);
                            steps.StationUpdate(data, saveStationID);
                            steps.Add_AADT(saveStationID, data.aadtYear, data.aadt);
                            steps.BadData(data, ImportStationsForm.EXISTING_STN_USED);
                            if (Math.Abs(data.PR_MP - Convert.ToDecimal(stations.Rows[0]["MP"])) > .5m)
                                steps.BadData(data, ImportStationsForm.WARNING_MP_FOR_PR_STNID_MATCH);
                        }
                        else
                        {
                            steps.CreateStation(data, out saveStationID);
                        }
                    }
                    prevStatID = data.StatID;
                }

                steps.csvString += Environment.NewLine + ImportStationsForm.TOTAL_STATIONS_ADDED + steps._TotalStationsAdded + ", , , ";
                string time = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute;
                File.WriteAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(incomingFile)), "TrafficStationImportReport_" + time + ".csv"), steps.csvString);

                // The new stations get their shapes before the counts form reloads the layer.
                new ShapeCreator().CreateTrafficCountShapes(true);

                totalBadRows = steps._TotalBadRows;
                totalCountsAdded = steps._TotalStationsAdded;
            }
            return true;
        }
    }
}
