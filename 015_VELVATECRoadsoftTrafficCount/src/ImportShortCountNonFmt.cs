/*
 * Imports a short traffic count text file into the station count tables. ProcessIncomingFile lets
 * the user map file columns through TextFileParserForm. CreateFromImportedTextFile then turns each
 * row into a ParsedData, finds or creates the station for its PR and milepoint, and, unless a
 * matching count exists, inserts a summary count and its detail rows through InsertCounts and the
 * two interval walkers. FinalizeCountSet then fills in the count's lanes, total, source and
 * duration, saves it and may add an ADT record through AddADT. The fields _Count, _TotalStnCntHrs,
 * the totals and _CsvString carry state between these methods, so a count must be finalized before
 * the next one replaces _Count. Rows that cannot be imported become lines from BadData, which are
 * written to a CSV file beside the input file.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Data;

using System.Linq;

using System.Text;



using DALRINOR.Common.WinForms;



using VELVATEC.Common.DB;

using VELVATEC.Common.Forms;



using VELVATEC.Roadsoft.Core;

using VELVATEC.Roadsoft.TrafficCount.OM;



namespace VELVATEC.Roadsoft.TrafficCount

{

    /// <summary>
    /// One instance holds the running totals, the current count and the bad-row text for its
    /// imports. Nothing in this class resets them, so a second ProcessIncomingFile call on the same
    /// instance adds to the totals and CSV text of the first.
    /// </summary>
    public class ImportShortCountNonFmt

    {

        #region Data Fileds



        private ViewManager _ViewManager;

        private int _DuplDtlCount = 0;

        /// <summary>
        /// Copy of the adtChecked argument, set before the rows are processed and passed to every
        /// FinalizeCountSet call, so AddADT runs once for each finalized count.
        /// </summary>
        private bool _AdtChecked = false;

        /// <summary>
        /// Running sum of the detail values written for the current count. Interval_FullHour and
        /// Interval_Minutes add to it, and FinalizeCountSet stores it as the count's TrafficCount
        /// and then sets it back to zero.
        /// </summary>
        private int _TotalStnCntHrs = 0;

        /// <summary>

        /// bad rows written to csv file

        /// </summary>

        private int _TotalBadRows = 0;

        /// <summary>

        /// Total number of good rows written to stationdetailcount

        /// </summary>

        private int _TotalCountsAdded = 0;



        /// <summary>
        /// The count currently being built. CreateFromImportedTextFile replaces it for each
        /// inserted row, InsertCounts sets its interval and end time, and FinalizeCountSet fills it
        /// and saves it. It stays null until the first count is created.
        /// </summary>
        private StationSummaryCount _Count;



        private string _FWver;



        #endregion



        #region Public Constructors



        /// <summary>
        /// Owner window handed to TextFileParserForm.ParseTextFile for the column mapping dialog.
        /// </summary>
        private System.Windows.Forms.IWin32Window hostingWindow;

        /// <summary>
        /// Field labels listed in the mapping dialog and matched by name in
        /// CreateFromImportedTextFile. CSV_SRC is also used by the ParsedData constructor as a
        /// column name, so its text must equal the Source column's name in the parsed table.
        /// </summary>
        const string CSV_CO = "County Number";

        const string CSV_CS = "Rest of Control Section";

        const string CSV_MP = "Milepoint";

        const string CSV_STAT = "Station Number";

        const string CSV_PRNO = "PR Number";

        const string CSV_PRMP = "PR Milepoint";

        const string CSV_YR = "Year";

        const string CSV_MO = "Month";

        const string CSV_DA = "Day";

        const string CSV_DW = "Day of Week";

        const string CSV_DIR = "Direction";

        const string CSV_LN = "Lane Code";

        const string CSV_CNTTYP = "Type of Count";

        const string CSV_STHR = "Start Hour";

        const string CSV_CONSTCODE = "Construction Code";

        const string CSV_MAC = "Machine number that did the counting";

        const string CSV_HR_15 = "Hourly counts";

        const string CSV_HR_BLK = "Total hours in block";

        const string CSV_MO0 = "Start Month BlockID";

        const string CSV_DA0 = "Start Date BlockID";

        const string CSV_SRC = "Source";

        const string CSV_FWVER = "Framework Version";



        /// <summary>
        /// Collects one line per rejected row from BadData. ProcessIncomingFile writes it out after
        /// all rows are done, with no header line.
        /// </summary>
        StringBuilder _CsvString = new StringBuilder();

        /// <summary>
        /// Reasons written as the first field of a bad-row line. BadData joins fields with commas
        /// and does not quote them, so a comma inside a reason adds a column to that line.
        /// </summary>
        const string PR_MP_MISSING = "PR and Milepoint must be filled to add a count.  Blanks changed to -1.";

        const string NO_STATION = "No station at this PR and Milepoint.  Possibly change milepoint on station or incoming counts.";

        const string PR_MP_NOT_EXISTS = "PR and Milepoint does not exist in the current jurisidiction.";

        const string MULTIPLE_STATIONS = "Multiple stations with this PR and Milepoint.  Do not know which the counts belong to.";

        const string MULTIPLE_VOLHIST = "Multiple volume history with same start time, count type, counter type.  Do not know which the counts belong to.";



        public ImportShortCountNonFmt()

        {



        }



        #endregion



        #region ProcessIncomingFile



        /// <summary>

        /// 

        /// Reads from 1 data file producing multiple data records based on user mapping

        /// set by "TextColumnMapping" then stores to the RS DB for volume counts.

        /// 

        /// </summary>

        /// <param name="incomingFile"></param>

        /// <param name="viewManager"></param>

        /// <returns>

        /// returns true if success

        /// 

        /// </returns>

        /// 

        public bool ProcessIncomingFile(string incomingFile, ViewManager viewManager, string fwversion,

            bool headerChecked, bool adtChecked, out bool showBadFmtMsg,

            out int totBadRows, out int totCntsAdded)

        {

            // Any failure while mapping, parsing or importing is rethrown as a
            // TrafficCountException carrying the full text of the original exception. The bad-row
            // file below is then not written.
            try

            {

                // Twenty-two field labels are offered to the user. Only PR Number and PR Milepoint
                // are marked required, so every other field may be left unmapped in the dialog.
                var tfMappingList = new BindingList<TextFileParserColumnMapping>();



                // These add the field label to the TextFileColumnParser list that is used to show the file mapping form.

                // First term is the field label and the second is if its required.

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_CO, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_CS, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_MP, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_STAT, false, typeof(string)));

                // PR number and milepoint are the only required fields because every row is
                // matched to a station by them. The milepoint is typed decimal so that fractional
                // values are kept.
                tfMappingList.Add(new TextFileParserColumnMapping(CSV_PRNO, true, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_PRMP, true, typeof(decimal)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_YR, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_MO, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_DA, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_DW, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_DIR, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_LN, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_CNTTYP, false, typeof(string)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_STHR, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_CONSTCODE, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_MAC, false, typeof(string)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_HR_15, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_HR_BLK, false, typeof(int)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_MO0, false, typeof(string)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_DA0, false, typeof(string)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_SRC, false, typeof(string)));

                tfMappingList.Add(new TextFileParserColumnMapping(CSV_FWVER, false, typeof(string)));





                // This off-loads the parsing of the incoming file based on the listed columns and fields to the generic TextFileParserForm



                // imported dataset has these columns from the original text file along with the corresponding data from that file



                var dt = TextFileParserForm.ParseTextFile(incomingFile, tfMappingList, this.hostingWindow, "Import Traffic Count Fields");

                // A null table or one without rows ends the import here. It returns false with
                // both totals at zero and writes no bad-row file.
                if (dt == null || dt.Rows.Count == 0)

                {

                    showBadFmtMsg = false;

                    totBadRows = 0;

                    totCntsAdded = 0;

                    return false;

                }



                // The flag is stored before the import because FinalizeCountSet reads it through
                // this field on every call.
                _AdtChecked = adtChecked;

                // The returned count is the last one built. The totals and bad rows gathered
                // during the call are read from the fields further down.
                _Count = CreateFromImportedTextFile(dt, tfMappingList.ToList(), viewManager);





            }



            catch (Exception e)

            {

                throw new TrafficCountException(e.ToString());

            }



            //write the rows that were not imported to a csv file beside the incoming file

            var incomingpath = string.Empty;

            // Scans backwards for the last backslash, so incomingpath becomes the folder of the
            // input file; setting i to 0 ends the loop at the first match. For C:\data\counts.txt
            // it gives C:\data. If the path has no backslash, incomingpath stays empty.
            for (int i = incomingFile.Length; i > 0; i--)

            {

                if (incomingFile.Substring(i - 1, 1) == "\\")

                {

                    incomingpath = incomingFile.Substring(0, i - 1);

                    i = 0;

                }

            }

            // The timestamp parts are not zero-padded, so month 3, day 7, hour 9 and minute 5 give
            // 3_7_<year>_9_5.
            var strDateTime = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Year.ToString()

                + "_" + System.DateTime.Now.Hour.ToString() + "_" + System.DateTime.Now.Minute.ToString();

            // The file is written even when no row was rejected, giving an empty file.
            // WriteAllText replaces a file of the same name made earlier in the same minute.
            System.IO.File.WriteAllText(incomingpath + "\\TrafficCountsNotImported_" + strDateTime + ".csv", _CsvString.ToString());



            // showBadFmtMsg is false on every return path. The totals come from fields that cover
            // every call made on this instance.
            totBadRows = _TotalBadRows;

            totCntsAdded = _TotalCountsAdded;

            showBadFmtMsg = false;

            return true;



        }

        #endregion



        #region Format Date & time



        /// <summary>

        /// 

        /// Takes Date & Time containing "hhmm" and returns as datetime

        /// 

        /// </summary>

        /// <param name="StartDateIN"></param>

        /// <param name="Time"></param>

        /// <returns></returns>



        private DateTime FormatDate(DateTime StartDateIN, string Time)

        {

            // Midnight is the default time of day. Convert.ToDateTime puts "00:00" on today's
            // date, and TimeOfDay keeps only the time part.
            TimeSpan Start = Convert.ToDateTime("00:00").TimeOfDay;



            // The string's length decides how it is read: four digits are hhmm, three are hmm, two
            // are a whole hour, and anything else uses its first character as an hour. So "1345"
            // gives 13:45, "930" gives 09:30, "15" gives 15:00 and "7" gives 07:00. An empty
            // string makes Substring throw.
            if (Time.ToString().Length == 4)

            {

                // "2400" becomes midnight of the next day, so an end label of 24:00 on the 7th
                // becomes 00:00 on the 8th.
                if (Time.ToString() == "2400")

                {

                    Time = "0000";

                    StartDateIN = StartDateIN.AddDays(1);

                }





                Start = Convert.ToDateTime(Convert.ToString(Time.ToString().Substring(0, 2) + ":" + (Time.ToString().Substring(2, 2)))).TimeOfDay;



            }

            else if (Time.ToString().Length == 3)

            {

                Start = Convert.ToDateTime("0" + (Time.ToString().Substring(0, 1) + ":" + (Time.ToString().Substring(1, 2)))).TimeOfDay;

            }

            else if (Time.ToString().Length == 2)

            {

                Start = Convert.ToDateTime(Convert.ToString(Time.ToString().Substring(0, 2) + ":00")).TimeOfDay;

            }

            else

            {

                Start = Convert.ToDateTime("0" + (Time.ToString().Substring(0, 1) + ":00")).TimeOfDay;

            }



            // The time of day is added to StartDateIN, which keeps its date, or the next date in
            // the "2400" case. Any time StartDateIN already carries is added to as well.
            return (StartDateIN + Start);



        }



        #endregion



        #region Create From Imported Text File



        /// <summary>

        /// 

        /// This is where the data from the data table is parsed and loaded to the Roadway DB's volume counts record(s)

        /// 

        /// </summary>

        /// <param name="importedData"

        /// ></param>

        /// <param name="mapping"

        /// ></param>

        public StationSummaryCount CreateFromImportedTextFile(DataTable importedData,

                                                      List<TextFileParserColumnMapping> mapping,

                                                           ViewManager viewManager)

        {

            // Both arguments are checked before any work is done. viewManager is not checked; it
            // is only used when a new station must be created.
            if (importedData == null)

            {

                throw new ArgumentNullException("importedData", "Parameter 'importedData' can not be null.");

            }



            if (mapping == null)

            {

                throw new ArgumentNullException("mapping", "Parameter 'mapping' can not be null.");

            }



            var vm = viewManager;



            // Each mapping entry is looked up by its field label. FirstOrDefault gives null when
            // the label is absent, and the block is then skipped. ParsedData reads columns by
            // fixed position, so the column order of the table decides which value lands in each
            // field.
            var countyMapping = mapping.Where(mc => mc.ColumnName == CSV_CO).FirstOrDefault();

            if (countyMapping != null)

            {

                var countyColumnNr = countyMapping.TextFileColumnIndex;

            }

            var roMapping = mapping.Where(mc => mc.ColumnName == CSV_CS).FirstOrDefault();

            if (roMapping != null)

            {

                var roColumnNr = roMapping.TextFileColumnIndex;

            }

            var prMapping = mapping.Where(mc => mc.ColumnName == CSV_MP).FirstOrDefault();

            if (prMapping != null)

            {

                var prColumnNr = prMapping.TextFileColumnIndex;

            }

            var stationMapping = mapping.Where(mc => mc.ColumnName == CSV_STAT).FirstOrDefault();

            if (stationMapping != null)

            {

                var stationColumnNr = stationMapping.TextFileColumnIndex;

            }

            var prNoMapping = mapping.Where(mc => mc.ColumnName == CSV_PRNO).FirstOrDefault();

            if (prNoMapping != null)

            {

                var prNoColumnNr = prNoMapping.TextFileColumnIndex;

            }

            var pr_MPMapping = mapping.Where(mc => mc.ColumnName == CSV_PRMP).FirstOrDefault();

            if (pr_MPMapping != null)

            {

                var pr_MPColumnNr = pr_MPMapping.TextFileColumnIndex;

            }

            var yearMapping = mapping.Where(mc => mc.ColumnName == CSV_YR).FirstOrDefault();

            if (yearMapping != null)

            {

                var yearColumnNr = yearMapping.TextFileColumnIndex;

            }

            var monthMapping = mapping.Where(mc => mc.ColumnName == CSV_MO).FirstOrDefault();

            if (monthMapping != null)

            {

                var monthColumnNr = monthMapping.TextFileColumnIndex;

            }

            var dayMapping = mapping.Where(mc => mc.ColumnName == CSV_DA).FirstOrDefault();

            if (dayMapping != null)

            {

                var dayColumnNr = dayMapping.TextFileColumnIndex;

            }

            var dayOfWkMapping = mapping.Where(mc => mc.ColumnName == CSV_DW).FirstOrDefault();

            if (dayOfWkMapping != null)

            {

                var dayOfWkColumnNr = dayOfWkMapping.TextFileColumnIndex;

            }

            var dirMapping = mapping.Where(mc => mc.ColumnName == CSV_DIR).FirstOrDefault();

            if (dirMapping != null)

            {

                var dirColumnNr = dirMapping.TextFileColumnIndex;

            }

            var laneMapping = mapping.Where(mc => mc.ColumnName == CSV_LN).FirstOrDefault();

            if (laneMapping != null)

            {

                var laneColumnNr = laneMapping.TextFileColumnIndex;

            }

            var cntTypeMapping = mapping.Where(mc => mc.ColumnName == CSV_CNTTYP).FirstOrDefault();

            if (cntTypeMapping != null)

            {

                var cntTypeColumnNr = cntTypeMapping.TextFileColumnIndex;

            }

            var sHrMapping = mapping.Where(mc => mc.ColumnName == CSV_STHR).FirstOrDefault();

            if (sHrMapping != null)

            {

                var sHrColumnNr = sHrMapping.TextFileColumnIndex;

            }

            var constMapping = mapping.Where(mc => mc.ColumnName == CSV_CONSTCODE).FirstOrDefault();

            if (constMapping != null)

            {

                var constColumnNr = constMapping.TextFileColumnIndex;

            }

            var machMapping = mapping.Where(mc => mc.ColumnName == CSV_MAC).FirstOrDefault();

            if (machMapping != null)

            {

                var machColumnNr = machMapping.TextFileColumnIndex;

            }

            var hr15Mapping = mapping.Where(mc => mc.ColumnName == CSV_HR_15).FirstOrDefault();

            if (hr15Mapping != null)

            {

                var hr15ColumnNr = hr15Mapping.TextFileColumnIndex;

            }

            var hrBlkMapping = mapping.Where(mc => mc.ColumnName == CSV_HR_BLK).FirstOrDefault();

            if (hrBlkMapping != null)

            {

                var hrBlkColumnNr = hrBlkMapping.TextFileColumnIndex;

            }

            var mo0Mapping = mapping.Where(mc => mc.ColumnName == CSV_MO0).FirstOrDefault();

            if (mo0Mapping != null)

            {

                var mo0ColumnNr = mo0Mapping.TextFileColumnIndex;

            }

            var da0Mapping = mapping.Where(mc => mc.ColumnName == CSV_DA0).FirstOrDefault();

            if (da0Mapping != null)

            {

                var da0ColumnNr = da0Mapping.TextFileColumnIndex;

            }

            var srcMapping = mapping.Where(mc => mc.ColumnName == CSV_SRC).FirstOrDefault();

            if (srcMapping != null)

            {

                var srcColumnNr = srcMapping.TextFileColumnIndex;

            }

            var FWvMapping = mapping.Where(mc => mc.ColumnName == CSV_FWVER).FirstOrDefault();

            if (FWvMapping != null)

            {

                var FWvColumnNr = FWvMapping.TextFileColumnIndex;

            }



            // The station id carries over between rows, so a row with the same PR and milepoint as
            // the row before it reuses the id without a query.
            int intStationID = 0;

            // -7 is a starting value that no accepted row can have, because rows with a negative
            // PR or milepoint are rejected first. It forces a station lookup on the first accepted
            // row and again after a failed match.
            int intPRnostart = -7;

            decimal intPR_MPstart = -7;

            // NeedSummaryInsert marks that _Count has detail rows but has not been finalized yet.
            // UpdHrsOnly is passed by reference to FinalizeCountSet, which clears both flags.
            bool NeedSummaryInsert = false;

            bool UpdHrsOnly = false;

            DateTime dtest = DateTime.Parse("1950/01/01");



            // lastData starts as the first row, so FinalizeCountSet has a value even before any
            // row is accepted. This parse runs outside the per-row try, so a first row that cannot
            // be parsed ends the whole import with an exception.
            ParsedData lastData = new ParsedData(importedData.Rows[0]);// just to create this struct.



            // Init Progress Bar



            using (var PBar = new ProgressHelper("Importing Traffic Counts..."))

            {

                int ctr = 0;

                // rows is the divisor for the progress percentage. It cannot be 0 here, because an
                // empty table has already failed at Rows[0] above.
                int rows = importedData.Rows.Count;

                int pctComplete = 0, prevPct = 0;

                // newStationYN records whether the station was just created. It keeps its value
                // while later rows share the same PR and milepoint, so those rows skip the
                // duplicate check too.
                bool newStationYN = false;



                foreach (DataRow row in importedData.Rows)

                {

                    try //we don't want one bad row to cancel entire insert

                    {

                        var currentData = new ParsedData(row);

                        // PRNo and PR_MP are -1 when left blank in the file, so this test catches
                        // both blank and negative values. The row is reported, and any count still
                        // open from an earlier row is finalized using that earlier row's data.
                        if (currentData.PRNo < 0 || currentData.PR_MP < 0)

                        {

                            newStationYN = false;

                            // log this as a bad record.

                            BadData(currentData, PR_MP_MISSING);

                            if (NeedSummaryInsert)

                            {

                                FinalizeCountSet(lastData, ref NeedSummaryInsert, ref UpdHrsOnly, _AdtChecked);

                            }

                        }

                        else

                        {

                            //PR and Milepoint are existing with station ID

                            if (NeedSummaryInsert)

                            {

                                // Every accepted row first finalizes the count left open by the
                                // row before it. As a result, each summary count holds the detail
                                // rows of exactly one file row.
                                FinalizeCountSet(lastData, ref NeedSummaryInsert, ref UpdHrsOnly, _AdtChecked);

                            }



                            // If PR and MP are different than the last insert, get station ID.  

                            // Station with null PR and null MP have no PR and MP specified.

                            if ((intPRnostart != currentData.PRNo) || (intPR_MPstart != currentData.PR_MP))

                            {

                                // The milepoint is rounded to three decimals before it is compared
                                // with the stored MP. When several stations share the same PR and
                                // milepoint, the ID of the first returned row is used.
                                using (DataTable dt_station = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT ID FROM [TCOUNT_Station] WHERE PRNo=@PRNO AND MP=@MP ",

                                        "@PRNO", currentData.PRNo, "@MP", Math.Round(currentData.PR_MP, 3)))

                                {

                                    if (dt_station.Rows.Count == 0)

                                    {

                                        // No station exists at this PR and milepoint, so a new one
                                        // is created and its id is returned. newStationYN makes
                                        // this row skip the duplicate query.
                                        Utils.CreateStation(vm, currentData.PRNo, (double)currentData.PR_MP, out intStationID);

                                        newStationYN = true;

                                    }

                                    else

                                    {

                                        intStationID = (int)dt_station.Rows[0]["ID"];

                                        newStationYN = false;

                                    }

                                }

                            }





                            // The pair is remembered so that the next row with the same PR and
                            // milepoint skips the lookup.
                            intPRnostart = currentData.PRNo;

                            intPR_MPstart = currentData.PR_MP;





                            // Reached when the lookup or creation gave no id. The starting values
                            // are reset to -7 so the next row repeats the lookup instead of
                            // reusing the failed match.
                            if (intStationID == 0) //station not found

                            {

                                BadData(currentData, PR_MP_NOT_EXISTS);

                                intPRnostart = -7;

                                intPR_MPstart = -7;

                                intStationID = 0;

                            }

                            else

                            {

                                // Month, day and year are joined as "M/D/Y" and parsed using the
                                // current culture's date order, giving a date with no time part.
                                // FormatDate then adds the start hour, so StartHour 9 gives 09:00
                                // and 1345 gives 13:45.
                                DateTime curStationDate = DateTime.Parse(currentData.Month.ToString() + "/" + currentData.Day.ToString() + "/" + currentData.Year.ToString());

                                //Need a new date format

                                var dtStart = FormatDate(curStationDate, currentData.StartHour.ToString());

                                DataTable dt;

                                dt = new DataTable();



                                if (!newStationYN)

                                {

                                    // Looks for an existing count with this station, start time,
                                    // interval, lane and source, using the count and counter type
                                    // ids 1 and 2 that FinalizeCountSet assigns. If any row comes
                                    // back, the file row is skipped with no bad-row line and no
                                    // addition to either total.
                                    dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetStationCountByImportInterval",

                                        "@StationID", intStationID,

                                        "@StartTime", dtStart,

                                        "@Interval_in", currentData.hr15,

                                        "@CountLane_in", currentData.Direction,

                                        "@CountType", 1,

                                        "@CounterType", 2,

                                        "@Source", currentData.CntSource

                                        );

                                }



                                // A new station has no earlier counts to match, so the query above
                                // is not run for it and the empty table leads straight here.
                                if (newStationYN || dt.Rows.Count == 0)

                                {



                                    // AddNewCount inserts a new TCOUNT_StationCount table row.

                                    _Count = new StationSummaryCount(intStationID, Utils.AddNewCount(intStationID));



                                    // The count starts at the date plus hour. Its detail rows use
                                    // the bare date, which the interval walkers may move forward
                                    // one day through the ref parameter.
                                    _Count.StartTime = dtStart;



                                    //inserts records into stationDetailCount table

                                    InsertCounts(intStationID, _Count.ID, curStationDate, currentData);



                                    // The new count is left open here. The next accepted or
                                    // rejected row, or the code after the loop, finalizes it.
                                    NeedSummaryInsert = true;

                                    var thisDate = curStationDate.Date;

                                    var cntid = _Count.ID;



                                }



                                // lastData follows the last row that reached a station, including
                                // a duplicate that was skipped. FinalizeCountSet reads its
                                // direction, lane of travel and source.
                                lastData = currentData;

                            }

                        }

                        ctr++;

                        // The percentage uses integer division. With 250 rows, ctr 2 gives 0 and
                        // ctr 3 gives 1, so the bar is updated about once per whole percent. ctr
                        // only grows for rows that finish without an exception.
                        pctComplete = ((ctr * 100) / rows); //to avoid bogging down the status bar only update on 1%

                        if (pctComplete != prevPct)

                        {

                            prevPct = pctComplete;

                            PBar.SetMainStatus(prevPct);

                        }

                    }

                    catch (Exception)

                    {

                        // The row is parsed again for the report. If that parse fails too, the row
                        // is counted as bad without a report line.
                        try
                        {
                            ParsedData badLine = new ParsedData(row);

                            BadData(badLine, "Trouble inserting for Station ID:" + intStationID.ToString());
                        }
                        catch (Exception)
                        {
                            _TotalBadRows++;
                        }

                    }



                } //end records foreach



                // this final segment is to handle the last items in the data file.

                if (NeedSummaryInsert)

                {

                    // The count from the last accepted row is still open after the loop, so it is
                    // finalized here.
                    FinalizeCountSet(lastData, ref NeedSummaryInsert, ref UpdHrsOnly, _AdtChecked);

                }



                // The station shapefile is rebuilt after each import, which brings in any stations
                // created above.
                Utils.CreateTrafficCountStationShapefile(CoreUtils.GlobalUserInfo.ConnectionInfo, false);

            }



            // Returns the last count built by this instance, which may come from an earlier call,
            // or null if none was ever built.
            return _Count;



        }







        #endregion



        #region Get One Hour Code



        /// <summary>

        /// 

        /// Maps a full hour given as "hhmm" to its one-hour code

        /// 

        /// </summary>

        /// <param name="hourlyString"></param>

        /// <returns></returns>



        private short GetOneHourCode(string hourlyString)

        {

            // Returns the hour plus one for an "hhmm" label on the hour, so "1300" gives 14. Any
            // other string, including "2400" or one with minutes, gives 0.
            short code = 0;



            switch (hourlyString)

            {

                case "0000": code = 1; break; //1AM

                case "0100": code = 2; break;

                case "0200": code = 3; break;

                case "0300": code = 4; break;

                case "0400": code = 5; break;

                case "0500": code = 6; break;

                case "0600": code = 7; break;

                case "0700": code = 8; break;

                case "0800": code = 9; break;

                case "0900": code = 10; break;

                case "1000": code = 11; break;

                case "1100": code = 12; break;

                case "1200": code = 13; break; //1PM

                case "1300": code = 14; break;

                case "1400": code = 15; break;

                case "1500": code = 16; break;

                case "1600": code = 17; break;

                case "1700": code = 18; break;

                case "1800": code = 19; break;

                case "1900": code = 20; break;

                case "2000": code = 21; break;

                case "2100": code = 22; break;

                case "2200": code = 23; break;

                case "2300": code = 24; break; //midnight

            }



            return code;

        }



        #endregion



        #region Finalize Count Set



        /// <summary>
        /// Writes the summary fields of _Count from the last row and the running total, then resets
        /// the per-count state. AddADT runs when adtChecked is set.
        /// </summary>
        private void FinalizeCountSet(ParsedData data, ref bool SumNeedsUpd, ref bool UpdHrsOnly, bool adtChecked)

        {

            try

            {

                // With UpdHrsOnly set, only the new detail total is added to the stored
                // TrafficCount. A zero total saves nothing, but the state below is still reset and
                // ADT still runs.
                if (UpdHrsOnly && _TotalStnCntHrs > 0)

                {

                    _Count.TrafficCount = _Count.TrafficCount + _TotalStnCntHrs;

                    _Count.Save();

                }

                else if (!UpdHrsOnly)

                {



                    // Counter type id 2 and count type id 1 are the same ids used by the duplicate
                    // query in CreateFromImportedTextFile.
                    _Count.CounterType = Lookups.CounterTypeLookup.GetByID(2);

                    _Count.CountType = Lookups.CountTypeLookup.GetByID(1);



                    // Map the direction read from the file to the count lane code.



                    short laneCodeVal;

                    // Direction codes are matched as text, with or without a leading zero: 9 gives
                    // 1, 1 gives 2, 5 gives 3, 3 gives 4 and 7 gives 5. Anything else, including a
                    // blank, gives lane 0. BadData uses the same table.
                    switch (data.Direction)

                    {

                        case "09":

                        case "9":

                            laneCodeVal = 1;

                            break;

                        case "01":

                        case "1":

                            laneCodeVal = 2;

                            break;

                        case "05":

                        case "5":

                            laneCodeVal = 3;

                            break;

                        case "03":

                        case "3":

                            laneCodeVal = 4;

                            break;

                        case "07":

                        case "7":

                            laneCodeVal = 5;

                            break;

                        default:

                            laneCodeVal = 0;

                            break;

                    }

                    _Count.LaneCounted = Lookups.CountLaneLookup.GetByID(laneCodeVal);



                    // In VCBatch CSV 'lane of travel' is shifted from the count lane counted by 1. Also, the additional

                    // value '8' for lane of travel is undocumented.



                    short laneOfTravCodeVal;

                    // Only the single characters 0 to 8 match, becoming codes 1 to 9. "00", blanks
                    // and any other text fall through to code 0.
                    switch (data.LaneOfTravel)

                    {

                        case "0":

                            laneOfTravCodeVal = 1;

                            break;

                        case "1":

                            laneOfTravCodeVal = 2;

                            break;

                        case "2":

                            laneOfTravCodeVal = 3;

                            break;

                        case "3":

                            laneOfTravCodeVal = 4;

                            break;

                        case "4":

                            laneOfTravCodeVal = 5;

                            break;

                        case "5":

                            laneOfTravCodeVal = 6;

                            break;

                        case "6":

                            laneOfTravCodeVal = 7;

                            break;

                        case "7":

                            laneOfTravCodeVal = 8;

                            break;

                        case "8":

                            laneOfTravCodeVal = 9;

                            break;

                        default:

                            laneOfTravCodeVal = 0;

                            break;

                    }



                    _Count.LaneOfTravel = Lookups.CountLaneOfTravelLookup.GetByID(laneOfTravCodeVal);



                    // The total replaces any earlier TrafficCount. It is the sum of every nonzero
                    // detail written since the last finalize.
                    _Count.TrafficCount = _TotalStnCntHrs;

                    _Count.Source = data.CntSource;



                    // from the newly inserted countdata & time let's find out the duration and update data object...

                    // subtract startime from endtime and save the diff to _Count.Duration as an id using lookup



                    TimeSpan CountSpan = (_Count.EndTime - _Count.StartTime);



                    //correct issue with end time across days

                    if (CountSpan.Days > 0 && CountSpan.Hours == 23)

                    {

                        // A span one hour short of whole days, such as 1.23:00, is moved up to
                        // 2.00:00 so it falls in the next day bucket. Spans under a day are not
                        // adjusted.
                        CountSpan = CountSpan.Add(TimeSpan.FromHours(1));

                    }



                    // TimeSpan.ToString gives "hh:mm:ss", eight characters, for a span under a day
                    // and "d.hh:mm:ss" for longer spans, so the length separates the two cases.
                    // Under a day, 0 or 1 hour gives duration id 1 and longer spans give id 2; for
                    // example, 07:00 to 19:00 is "12:00:00" and gives id 2. A negative span starts
                    // with "-" and goes to the else branch.
                    if (CountSpan.ToString().Length < 9)

                    {

                        if (CountSpan.Hours == 0 || CountSpan.Hours == 1) _Count.Duration = Lookups.CountDurationLookup.GetByID(1);

                        else _Count.Duration = Lookups.CountDurationLookup.GetByID(2);

                    }

                    else //more than 24 hours

                    {

                        // The first character is the day count: 1 to 7 days give ids 2 to 8, the
                        // same day counts AddADT divides by. So 2.00:00:00 gives id 3. Spans of 8
                        // or 9 days, and a leading "-", give id 0.
                        switch (CountSpan.ToString().Substring(0, 1))

                        {

                            case "1":

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(2);

                                break;

                            case "2":

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(3);

                                break;

                            case "3":

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(4);

                                break;

                            case "4":

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(5);

                                break;

                            case "5":

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(6);

                                break;

                            case "6":

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(7);

                                break;

                            case "7":

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(8);

                                break;

                            default:

                                _Count.Duration = Lookups.CountDurationLookup.GetByID(0);

                                break;



                        }



                    }

                    _Count.Save();



                }



                // The reset runs in both branches so the next count starts from zero. Without it,
                // a later count would include these details in its total.
                _TotalStnCntHrs = 0;



                SumNeedsUpd = false;

                UpdHrsOnly = false;

                if (adtChecked)

                {

                    // AddADT reads the duration just saved. In the UpdHrsOnly branch it reads
                    // whatever duration the count already had.
                    AddADT(_Count);

                }



            } //end of exceptions



            catch (Exception e)

            {

                // The wrapper keeps the full text of the original exception. Inside
                // CreateFromImportedTextFile's loop it is caught as a failed row; after the loop
                // it ends the import.
                throw new TrafficCountException(e.ToString());

            }





        }



        #endregion



        #region Insert Counts



        /// <summary>
        /// Picks the slot walker for the row's interval and passes StartDate by reference so the
        /// walker can move it into the next day. It then builds _Count.EndTime from the returned
        /// last label and that date.
        /// </summary>
        private void InsertCounts(int StationID, int StationCountID, DateTime StartDate, ParsedData ParsedDataRow)

        {

            try

            {

                // Stays "0000" when hr15 is not 1 to 4. In that case no details are written and
                // the end time is midnight of StartDate.
                string FullHour = "0000";

                switch (ParsedDataRow.hr15)

                {



                    // 15-minute and midnight-to-midnight rows both use the hour walker, which
                    // reads one slot per hour. 30- and 60-minute rows use the minute walker. The
                    // interval codes 5, 3, 4 and 6 are both passed on and stored on the count, the
                    // same numbers BadData uses.
                    case 1: //Print "15 minute"

                        FullHour = Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 5);

                        if (_Count != null)

                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(5);

                        break;

                    case 2: //Print "30 minute"

                        FullHour = Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 3);

                        if (_Count != null)

                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(3);

                        break;

                    case 3: //Print "60 minute"

                        FullHour = Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 4);

                        if (_Count != null)

                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(4);

                        break;

                    case 4: //Print "Midnight to Midnight"

                        FullHour = Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 6);

                        if (_Count != null)

                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(6);

                        break;

                }

                //end inserts for this station



                if (_Count != null)

                    _Count.EndTime = FormatDate(StartDate, FullHour);



            } //end of exceptions



            catch (Exception e)

            {

                throw new TrafficCountException(e.ToString());

            }



        } 



        #endregion





        #region Interval_Full_hour



        /// <summary>
        /// Treats StartHour as a whole hour from 0 to 23. It reads the fourth 15-minute slot of
        /// each hour from the start hour to the end of the day, then wraps round to the hours
        /// before the start. Each nonzero slot becomes a detail row labelled with the hour's end,
        /// and the last label written is returned.
        /// </summary>
        private string Interval_FullHour(int StationID, int StationCountID, ref DateTime StartDate, ParsedData row, int RS_IntervalCode)

        {

            string fullHour = "";

            try

            {

                short hourCode = 0;

                int Segments, ColEnd;



                // src_hr is the end of the current hour in hhmm form, so StartHour 6 gives 700.
                int src_hr = (row.StartHour + 1) * 100;



                // Segments ends as StartHour*4+3, the last slot of the start hour, so StartHour 6
                // gives 27. It also bounds the wrap-around pass below.
                Segments = row.StartHour * 4; //4=for 15 minutes in an hour

                Segments = Segments - 1 + 4; //to get ending point (reduce 1 from hour to add 1 later)

                ColEnd = 96;



                // extra if statement to not insert zero values. No need to have hourly details if countdetail=0



                for (int Value = Segments; Value < ColEnd; Value += 4)

                {

                    // Only indexes 3, 7, 11 and so on up to 95 are read. A zero slot makes no
                    // detail row and leaves the label unchanged.
                    var ctCol = row.cnt[Value];



                    if (ctCol != 0)

                    {



                        fullHour = src_hr.ToString();



                        // Labels are padded to four digits: 700 becomes "0700", and the hour
                        // ending at midnight becomes "0000".
                        if (src_hr == 0)

                            fullHour = "0000";

                        else if (src_hr.ToString().Length == 3)

                            fullHour = "0" + src_hr.ToString();



                        if (RS_IntervalCode == 5)

                        {

                            // For interval code 5 the code is the 1-based hour of the day: index
                            // 27 gives 27/4+1 = 7, and index 95 gives 24. For other codes, the
                            // label's code is looked up in TCOUNT_GetzlkHoursCode.
                            hourCode = (short)(Value / 4 + 1);

                        }



                        else

                        {

                            using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode",

                                "@RS_IntervalCode", RS_IntervalCode,

                                "@StartHour", fullHour

                                ))



                            {

                                if (dt.Rows.Count > 0)

                                {

                                    hourCode = (short)dt.Rows[0]["Code"];

                                }



                                else

                                {

                                    // A missing code writes a bad-row line for the whole row and
                                    // counts it as bad, while the walk continues.
                                    BadData(row, "Bad Hours Code.");

                                }

                            }

                        }



                        // The detail row carries the count id, the date, the hour code and the
                        // slot value. The value is also added to the count total, and the
                        // added-rows total grows by one.
                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, hourCode, ctCol);

                        _TotalStnCntHrs += ctCol;



                        _TotalCountsAdded++;



                    }

                    // Moves the label on by one hour. 2400 wraps to 0, so the slot ending at
                    // midnight gets "0000".
                    src_hr = src_hr + 100; //temp used to calc 1 - 2330

                    if (src_hr == 2400) //reset for a new day

                        src_hr = 0;





                }



                // The second pass starts with the 01:00 label at index 3 and covers the hours
                // before the start hour.
                src_hr = 100; //reset temp

                // A last hour on the first day keeps the first date, except the 23:00 hour whose
                // "0000" label ends on the next date.
                bool endsOnFirstDay = fullHour != "" && fullHour != "0000";

                var firstDate = StartDate;

                // Detail rows in the wrap-around pass are dated the next day. Because StartDate is
                // a ref parameter, this date also reaches InsertCounts.
                StartDate = StartDate.AddDays(1);

                // With StartHour 22, the first pass reads indexes 91 and 95 (labels 2300 and 0000)
                // and this pass reads 3 to 87 (0100 to 2200), 24 hours in all. With StartHour 0
                // this pass reads nothing.
                for (int Value = 3; Value < Segments; Value += 4)

                {

                    var ctCol = row.cnt[Value];

                    if (ctCol != 0)

                    {

                        endsOnFirstDay = false;

                        fullHour = src_hr.ToString();

                        if (src_hr == 0)

                            fullHour = "0000";

                        else if (src_hr.ToString().Length == 3)

                            fullHour = "0" + src_hr.ToString();



                        if (RS_IntervalCode == 5)

                        {

                            hourCode = (short)(Value / 4 + 1);

                        }



                        else

                        {

                            using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode",

                                "@RS_IntervalCode", RS_IntervalCode,

                                "@StartHour", fullHour

                                ))



                            {

                                if (dt.Rows.Count > 0)

                                {

                                    hourCode = (short)dt.Rows[0]["Code"];

                                }



                                else BadData(row, "Bad Hours Code.");

                            }

                        }



                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, hourCode, ctCol);

                        _TotalStnCntHrs += ctCol;



                        _TotalCountsAdded++;

                    }

                    src_hr = src_hr + 100; //temp used to calc 1 - 2330

                    if (src_hr == 2400) //reset for a new day

                        src_hr = 0;



                }



                // Restores the first date when the last detail lies on the first day, so the end
                // time is not pushed a day ahead. If no slot was nonzero, fullHour stays empty and
                // StartDate keeps the next day's date.
                if (endsOnFirstDay)

                    StartDate = firstDate;

                return fullHour;

            }



            catch (Exception e)

            {

                fullHour = "0000";

                throw new TrafficCountException(e.ToString());

            }

        }



        #endregion



        #region Interval_Minutes



        // Similar logic to the Interval_FullHour code above, used for 30 and 60 minute counts.



        private string Interval_Minutes(int StationID, int StationCountID, ref DateTime StartDate, ParsedData row, int RS_IntervalCode)

        {

            // Treats StartHour as hhmm, such as 930 for 09:30. It reads every 15-minute slot from
            // the slot starting there to the end of the day, then the slots before it. startHour
            // holds the label of the last nonzero slot and is returned to set the end time.
            string startHour = "";

            try

            {



                short hourCode;

                int src_hr;



                // The first label is the end of the start slot: 930 gives 945. A :45 start moves
                // to the next hour, so 945 gives 1000 rather than 960. A start of 0 gives 15.
                if ((row.StartHour.ToString().Length == 4 && row.StartHour.ToString().Substring(2, 2) == "45") || (row.StartHour.ToString().Length == 3 && row.StartHour.ToString().Substring(1, 2) == "45") || (row.StartHour.ToString().Length == 2 && row.StartHour.ToString().Substring(0, 2) == "45"))

                    src_hr = row.StartHour + 55;

                else

                    src_hr = row.StartHour + 15;



                startHour = src_hr.ToString();



                // Labels are padded to four digits, and 2400 becomes "0000". So 945 gives "0945"
                // and 15 gives "0015".
                if (src_hr.ToString() == "2400")

                    startHour = "0000";

                else if (src_hr.ToString().Length == 3)

                    startHour = "0" + src_hr.ToString();

                else if (src_hr.ToString().Length == 2)

                    startHour = "00" + src_hr.ToString();

                else if (src_hr.ToString().Length == 1)

                    startHour = "000" + src_hr.ToString();



                int StartingHour = 0, StartingMinutes = 0;



                // TryParse leaves 0 when a part is not numeric.
                Int32.TryParse(startHour.ToString().Substring(0, 2), out StartingHour);

                Int32.TryParse(startHour.ToString().Substring(2, 2), out StartingMinutes);



                // The start index is the slot that ends at the first label: the label's hour times
                // 4, minus 1, plus one slot for each 15 minutes past the hour. "0945" gives
                // 9*4-1+3 = 38, the 09:30 to 09:45 slot, and "0015" gives 0. Minutes other than 0,
                // 15, 30 and 45 add nothing.
                int startingCtIndex = (StartingHour * 4) - 1;  // -1 since arrays start at 0.



                switch (StartingMinutes)

                {

                    case 15:

                        startingCtIndex += 1;

                        break;

                    case 30:

                        startingCtIndex += 2;

                        break;

                    case 45:

                        startingCtIndex += 3;

                        break;

                    case 0:

                        break;

                }



                // Every slot is read, even for 30- and 60-minute counts; TCOUNT_GetzlkHoursCode
                // decides for each label. A label with no code row is skipped without a bad-row
                // line.
                for (int Value = startingCtIndex; Value < 96; Value++)

                {

                    var ctCol = row.cnt[Value];



                    if (ctCol != 0)

                    {



                        // Code from above to add "leading zero's" on times (converted to strings)

                        startHour = src_hr.ToString();



                        if (src_hr.ToString() == "2400")

                            startHour = "0000";

                        else if (src_hr.ToString().Length == 3)

                            startHour = "0" + src_hr.ToString();

                        else if (src_hr.ToString().Length == 2)

                            startHour = "00" + src_hr.ToString();

                        else if (src_hr.ToString().Length == 1)

                            startHour = "000" + src_hr.ToString();





                        using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode",

                            "@RS_IntervalCode", RS_IntervalCode,

                            "@StartHour", startHour

                            ))

                        {

                            if (dt.Rows.Count > 0)

                            {

                                hourCode = (short)dt.Rows[0]["Code"];

                                StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, hourCode, ctCol);



                                _TotalStnCntHrs += ctCol;

                                _TotalCountsAdded++;

                            }

                        }

                    }



                    // Adds 15 minutes. When the minutes reach 60 the code adds 40 to carry to the
                    // next hour, so 945+15 = 960 becomes 1000. 2345 steps to 2400, which is
                    // labelled "0000", and 2415 wraps to 15.
                    src_hr = src_hr + 15;

                    if ((src_hr.ToString().Length == 4 && src_hr.ToString().Substring(2, 2) == "60") || (src_hr.ToString().Length == 3 && src_hr.ToString().Substring(1, 2) == "60") || (src_hr.ToString().Length == 2 && src_hr.ToString().Substring(0, 2) == "60"))

                        src_hr = src_hr + 40;



                    if (src_hr == 2415)

                        src_hr = 15;

                }



                // The wrap-around pass starts again with label 0015 at index 0.
                src_hr = 15;



                // The wrapped part writes no slots, so the end stays on the first date except for a
                // last "0000" label, which ends at midnight of the next date.
                if (startHour == "0000")

                    StartDate = StartDate.AddDays(1);



                // Reads the slots before the start index. With start index 38 it reads indexes 0
                // to 37, labels 0015 to 0930.
                for (int Value = 0; Value < startingCtIndex; Value++)

                {

                    var ctCol = row.cnt[Value];



                    if (ctCol != 0)

                    {



                        // Code from above to add "leading zero's" on times (converted to strings)

                        startHour = src_hr.ToString();



                        if (src_hr.ToString() == "2400")

                            startHour = "0000";

                        else if (src_hr.ToString().Length == 3)

                            startHour = "0" + src_hr.ToString();

                        else if (src_hr.ToString().Length == 2)

                            startHour = "00" + src_hr.ToString();

                        else if (src_hr.ToString().Length == 1)

                            startHour = "000" + src_hr.ToString();



                        using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode",

                            "@RS_IntervalCode", RS_IntervalCode,

                            "@StartHour", startHour

                            ))

                        {

                            if (dt.Rows.Count > 0)

                            {

                                hourCode = (short)dt.Rows[0]["Code"];

                                StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, hourCode, ctCol);



                                _TotalStnCntHrs += ctCol;

                                _TotalCountsAdded++;

                            }

                        }

                    }



                    src_hr = src_hr + 15;

                    if ((src_hr.ToString().Length == 4 && src_hr.ToString().Substring(2, 2) == "60") || (src_hr.ToString().Length == 3 && src_hr.ToString().Substring(1, 2) == "60") || (src_hr.ToString().Length == 2 && src_hr.ToString().Substring(0, 2) == "60"))

                        src_hr = src_hr + 40;



                    if (src_hr == 2415)

                        src_hr = 15;

                }



                // Returns the last label written, or the first label when no slot was nonzero.
                // InsertCounts turns it into the end time.
                return startHour;



            }



            catch (Exception e)

            {

                startHour = "0000";

                throw new TrafficCountException(e.ToString());

            }

        }



        #endregion



        #region BadData



        /// <summary>

        /// 

        /// Writes a human readable line for a row that was not imported to the results csv.

        /// 

        /// </summary>

        private void BadData(ParsedData row, string reason)

        {



            // The interval, lane of travel and direction are translated to human readable descriptions below.



            int interval = 0;

            // The interval code is mapped the same way as in InsertCounts: 1 gives 5, 2 gives 3, 3
            // gives 4, 4 gives 6, and any other value gives 0.
            var intervalDesc = "";



            switch (row.hr15)

            {

                case 1:

                    interval = 5;//"15 minute";

                    break;

                case 2:

                    interval = 3;//"30 minute";

                    break;

                case 3:

                    interval = 4;//"60 minute";

                    break;

                case 4:

                    interval = 6;//"Midnight to midnight";

                    break;

            }



            // A blank or non-numeric lane of travel is treated as out of range and gives code 0.
            int travel;

            if (!int.TryParse(row.LaneOfTravel, out travel))

                travel = -1;



            var travelDesc = "";

            // These are the same codes FinalizeCountSet uses: 0 to 8 become 1 to 9, and anything
            // outside that range becomes 0.
            if (travel >= 0 && travel <= 8) //valid

                travel = travel + 1; //code is 1 more than actual val

            else

                travel = 0;



            var laneDesc = "";

            var lane = 0;



            var Direction = row.Direction;

            // Same direction-to-lane table as in FinalizeCountSet.
            switch (Direction)

            {

                case "09":

                case "9":

                    lane = 1;

                    break;

                case "01":

                case "1":

                    lane = 2;

                    break;

                case "05":

                case "5":

                    lane = 3;

                    break;

                case "03":

                case "3":

                    lane = 4;

                    break;

                case "07":

                case "7":

                    lane = 5;

                    break;

                default:

                    lane = 0;

                    break;

            }





            // query to build string to show human readable descriptive field names from lkup tables

            using (DataTable data = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,

                    "SELECT " +

                    "zlkTCOUNT_Intervals.description interval, " +

                    "zlkTCOUNT_LaneOfTravel.description travel, " +

                    "zlkTCOUNT_Lanes.description lane " +

                    "FROM " +

                    "zlkTCOUNT_Intervals CROSS JOIN zlkTCOUNT_LaneOfTravel CROSS JOIN zlkTCOUNT_Lanes " +

                    "WHERE zlkTCOUNT_Intervals.code = @Interval " +

                    "and zlkTCOUNT_LaneOfTravel.code = @Travel " +

                    "and zlkTCOUNT_Lanes.code = @Lane",

                    "@Interval", interval, "@Travel", travel, "@Lane", lane

                ))

            {

                // The cross join returns exactly one row only when each of the three codes matches
                // one entry in its table. With any other result, all three descriptions stay
                // empty.
                if (data.Rows.Count == 1)

                {

                    intervalDesc = (string)data.Rows[0]["interval"];

                    travelDesc = (string)data.Rows[0]["travel"];

                    laneDesc = (string)data.Rows[0]["lane"];

                }

            }



            // The line has 13 comma-separated fields: reason, station number, PR, milepoint, year,
            // month, day, day of week, lane, lane of travel, start hour, machine number and
            // interval. Values are not quoted, so a comma inside one shifts every later field.
            var rowBad = string.Empty;





            //create "human readable bad row"...



            rowBad = reason + "," +

                row.StationNumber.ToString() + "," +

                row.PRNo.ToString() + "," +

                row.PR_MP.ToString() + "," +

                row.Year.ToString() + "," +

                row.Month.ToString() + "," +

                row.Day.ToString() + "," +

                row.DayOfWk.ToString() + "," +

                laneDesc + "," +

                travelDesc + "," +

                row.StartHour.ToString() + "," +

                row.MachineNumber + "," +

                intervalDesc;



            // Each call adds one line to the CSV text and raises the bad-row total by one.
            _CsvString.Append(rowBad).AppendLine();

            _TotalBadRows++;



        } 



        #endregion



        #region AddADT



        /// <summary>
        /// Turns a finalized count into an average daily figure and adds or updates the station's
        /// ADT record.
        /// </summary>
        private void AddADT(StationSummaryCount count)

        {

            try

            {

                int avgCount = 0;

                // The average is the total divided by the day count for the duration id, using
                // integer division: 1001 over 2 days (id 3) gives 500. Id 1 and any id not listed
                // give -1, and no ADT is written.
                switch (count.Duration.ID)

                {

                    //all of these should only occur if CountLane is e or w, and lane of travel is all which I don't think will happen

                    case 2: //1 day

                        avgCount = count.TrafficCount;

                        break;

                    case 3: //2 days

                        avgCount = count.TrafficCount / 2;

                        break;

                    case 4: //3 days

                        avgCount = count.TrafficCount / 3;

                        break;

                    case 5: //4 days

                        avgCount = count.TrafficCount / 4;

                        break;

                    case 6: //5 days

                        avgCount = count.TrafficCount / 5;

                        break;

                    case 7: //6 days

                        avgCount = count.TrafficCount / 6;

                        break;

                    case 8: //7 days

                        avgCount = count.TrafficCount / 7;

                        break;

                    default:

                        avgCount = -1;

                        break;



                }



                // A zero average, from a zero total or a total smaller than the day count, writes
                // nothing.
                if (avgCount > 0)

                {

                    // The record is built from the count's station, start time and id.
                    // TCOUNT_GetADT is asked about the station on count.Date; the record is added
                    // when no row comes back and saved otherwise.
                    StationADT adt = new StationADT(count.StationID, count.StartTime, avgCount, true, count.ID);

                    using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,

                            "TCOUNT_GetADT", "@ID", count.StationID, "@Date", count.Date))

                    {

                        if (dt.Rows.Count == 0)

                            adt.Add(); 

                        else

                            adt.Save(); 

                    }

                }

            }

            catch (Exception e)

            {

                throw new TrafficCountException(e.ToString());

            }

        }



        #endregion



        /// <summary>

        /// 

        /// Structure that is used to operate on the count detail data from incoming file.

        /// 

        /// </summary>

        private struct ParsedData

        {

            public int County;



            public string RestOfCtlSection;



            public decimal CtlSectionMP;



            public string StationNumber;



            public int PRNo;



            public decimal PR_MP;



            public int Year;



            public int Month;



            public int Day;



            public int DayOfWk;



            public string Direction;



            public string LaneOfTravel;



            public string CountType;



            /// <summary>
            /// FormatDate and Interval_FullHour read this as a whole hour, while Interval_Minutes
            /// reads it as hhmm, so its meaning depends on hr15.
            /// </summary>
            public int StartHour;



            public string ConstrCode;



            public string MachineNumber;



            /// <summary>
            /// The interval selector, normally 1 to 4, read by InsertCounts and BadData.
            /// </summary>
            public int hr15;



            /// <summary>
            /// Holds 96 slots, one per 15 minutes of a day. Index i covers minutes i*15 to
            /// (i+1)*15, so index 38 is 09:30 to 09:45.
            /// </summary>
            public int[] cnt;



            public string startMonthBlkID;



            public string startDateBlkID;



            public int totHrsInBlk;



            public string filler;



            public string CntSource;



            public string FWver;



            #region Struct Constructor



            /// <summary>

            /// 

            /// Constructor to read row from data table into this parsed structure.

            /// 



            /// </summary>

            /// <param name="row"

            /// ></param>



            public ParsedData(DataRow row)

            {

                // Columns are read by position, 0 to 16 and 113 to 115, so the table must have at
                // least 116 columns or the row indexer throws. int.Parse throws on a blank or
                // non-numeric county, year, month, day, day of week, start hour or interval;
                // inside the import loop such a row is reported as bad.
                this.County = int.Parse(row[0].ToString());



                // The (string) casts need the cell to hold a string. A DBNull or a value of
                // another type throws InvalidCastException.
                this.RestOfCtlSection = (string)row[1];



                // A blank control section milepoint becomes 0.
                if (string.IsNullOrEmpty((string)row[2]))

                {

                    this.CtlSectionMP = 0;

                }



                else

                {

                    this.CtlSectionMP = decimal.Parse(row[2].ToString());

                }



                this.StationNumber = (string)row[3];



                // A blank PR number becomes -1, which CreateFromImportedTextFile rejects with
                // PR_MP_MISSING. A blank milepoint below is handled the same way.
                if (string.IsNullOrEmpty((string)row[4]))

                {

                    this.PRNo = -1;

                }



                else

                {

                    this.PRNo = int.Parse(row[4].ToString());

                }



                if (string.IsNullOrEmpty((string)row[5]))

                {

                    this.PR_MP = -1;

                }



                else

                {

                    this.PR_MP = decimal.Parse(row[5].ToString());

                }



                this.Year = int.Parse(row[6].ToString());



                this.Month = int.Parse(row[7].ToString());



                this.Day = int.Parse(row[8].ToString());



                this.DayOfWk = int.Parse(row[9].ToString());



                this.Direction = (string)row[10];



                this.LaneOfTravel = (string)row[11];



                this.CountType = (string)row[12];



                this.StartHour = int.Parse(row[13].ToString());



                this.ConstrCode = (string)row[14];



                this.MachineNumber = (string)row[15];



                this.hr15 = int.Parse(row[16].ToString());



                this.cnt = new int[96];



                this.startMonthBlkID = (string)row[113];



                this.startDateBlkID = (string)row[114];



                // A blank hours-in-block value becomes 0.
                if (string.IsNullOrEmpty((string)row[115]))

                {

                    this.totHrsInBlk = 0;

                }



                else

                {

                    this.totHrsInBlk = int.Parse(row[115].ToString());

                }



                this.filler = "";



                // The mapped Source column is read by its field name; without one the source
                // stays empty.
                this.CntSource = row.Table.Columns.Contains(CSV_SRC) ? row[CSV_SRC].ToString() : "";



                this.FWver = "";



            }



            #endregion

        }



    }

}
