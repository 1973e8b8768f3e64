/*
 * Imports a comma-separated file of short traffic counts into the traffic count tables. Each row
 * is dated and holds 96 count slots. ProcessIncomingFile checks the first row, then sorts the rows
 * by PR, milepoint and date. For each PR and milepoint it finds or creates the station, and for
 * each row without a matching existing count it creates a summary count whose detail records
 * InsertCounts writes through Interval_FullHour or Interval_Minutes. A row's summary is completed
 * by FinalizeCountSet only when the next row starts or the file ends, because the running hour
 * total and the current count live in fields these methods share. Rows that cannot be imported go
 * through BadData into a CSV report written next to the input file.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// Running totals and the report text are instance fields that are never reset, so each file
    /// needs a new instance. A second ProcessIncomingFile call on the same object adds to the
    /// earlier totals and writes the earlier report lines again.
    /// </summary>
    public class ImportShortCountHourlyFmt
    {
        /// <summary>
        /// Passed to Utils.CreateStation when a row's PR and milepoint have no station yet.
        /// </summary>
        private ViewManager _ViewManager;
        private int _DuplDtlCount;
        /// <summary>
        /// Sum of the detail counts written for the current summary count. The interval methods add
        /// to it, and FinalizeCountSet stores it as the summary's total and resets it to 0.
        /// </summary>
        private int _TotalStnCntHrs;
        /// <summary>
        /// Number of lines written to the report, returned through totBadRows.
        /// </summary>
        private int _TotalBadRows;
        /// <summary>
        /// Number of detail records created across all rows, returned through totCntsAdded.
        /// </summary>
        private int _TotalCountsAdded;
        /// <summary>
        /// Summary count for the most recent imported row. InsertCounts sets its interval and end
        /// time, FinalizeCountSet completes and saves it, and AddADT reads it.
        /// </summary>
        private StationSummaryCount _Count;
        /// <summary>
        /// Framework version of the running application, compared only against the first row's
        /// version.
        /// </summary>
        private string _FWver;

        /// <summary>
        /// One input row converted to typed fields. Columns are read by position: 0 to 16 hold
        /// location, date, lane and interval fields, 17 to 112 the 96 count slots, 113 the block
        /// hours, 114 the source and 115 the framework version. A row therefore needs at least 116
        /// columns, or the indexer throws.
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
            public int StartHour;
            public string ConstrCode;
            public string MachineNumber;
            /// <summary>
            /// Interval selector. Values 1 and 4 make InsertCounts read the slots as hourly values,
            /// and 2 and 3 as quarter-hour values; other values write no details.
            /// </summary>
            public int hr15;
            /// <summary>
            /// One slot per quarter hour from midnight. Hourly data is read only from slots 3, 7,
            /// ... 95, the last quarter of each hour.
            /// </summary>
            public int[] cnt;
            public int totHrsInBlk;
            public string CntSource;
            public string FWver;

            /// <summary>
            /// Any cell that fails to parse or cast throws out of the constructor.
            /// ProcessIncomingFile relies on this to reject a file whose first row fails and to
            /// report later rows that fail. Cells cast with (string) must hold strings, or the cast
            /// throws InvalidCastException.
            /// </summary>
            public ParsedData(DataRow R)
            {
                // Parsed from ToString, so the cell's type does not matter; a blank county throws
                // FormatException.
                this.County = int.Parse(R[0].ToString());
                this.RestOfCtlSection = (string)R[1];
                // A blank control-section milepoint becomes 0 instead of failing the row.
                if (string.IsNullOrEmpty((string)R[2]))
                    this.CtlSectionMP = new Decimal();
                else
                    this.CtlSectionMP = Decimal.Parse(R[2].ToString());
                this.StationNumber = (string)R[3];
                // A blank PR becomes -1. ProcessIncomingFile's negative check then reports the row
                // instead of importing it.
                if (string.IsNullOrEmpty((string)R[4]))
                    this.PRNo = -1;
                else
                    this.PRNo = int.Parse(R[4].ToString());
                // A blank PR milepoint becomes -1 for the same negative check.
                if (string.IsNullOrEmpty((string)R[5]))
                    this.PR_MP = new Decimal(-1);
                else
                    this.PR_MP = Decimal.Parse(R[5].ToString());
                // Year, month and day must be numeric; ProcessIncomingFile later joins them into a
                // date string, so impossible dates fail there.
                this.Year = int.Parse(R[6].ToString());
                this.Month = int.Parse(R[7].ToString());
                this.Day = int.Parse(R[8].ToString());
                this.DayOfWk = int.Parse(R[9].ToString());
                this.Direction = (string)R[10];
                this.LaneOfTravel = (string)R[11];
                this.CountType = (string)R[12];
                // Read as a number, so leading zeros are dropped: a cell of 0745 becomes 745. The
                // interval methods and FormatDate then work from the digit count of this number.
                this.StartHour = int.Parse(R[13].ToString());
                this.ConstrCode = (string)R[14];
                this.MachineNumber = (string)R[15];
                this.hr15 = int.Parse(R[16].ToString());
                // Slot i comes from column i + 17, e.g. slot 0 from column 17 and slot 95 from
                // column 112.
                this.cnt = new int[96];
                // Blank slots become 0. The interval methods skip zero slots, so a blank slot
                // writes no detail and adds nothing to the totals.
                if (string.IsNullOrEmpty((string)R[17]))
                    this.cnt[0] = 0;
                else
                    this.cnt[0] = int.Parse(R[17].ToString());
                if (string.IsNullOrEmpty((string)R[18]))
                    this.cnt[1] = 0;
                else
                    this.cnt[1] = int.Parse(R[18].ToString());
                if (string.IsNullOrEmpty((string)R[19]))
                    this.cnt[2] = 0;
                else
                    this.cnt[2] = int.Parse(R[19].ToString());
                if (string.IsNullOrEmpty((string)R[20]))
                    this.cnt[3] = 0;
                else
                    this.cnt[3] = int.Parse(R[20].ToString());
                if (string.IsNullOrEmpty((string)R[21]))
                    this.cnt[4] = 0;
                else
                    this.cnt[4] = int.Parse(R[21].ToString());
                if (string.IsNullOrEmpty((string)R[22]))
                    this.cnt[5] = 0;
                else
                    this.cnt[5] = int.Parse(R[22].ToString());
                if (string.IsNullOrEmpty((string)R[23]))
                    this.cnt[6] = 0;
                else
                    this.cnt[6] = int.Parse(R[23].ToString());
                if (string.IsNullOrEmpty((string)R[24]))
                    this.cnt[7] = 0;
                else
                    this.cnt[7] = int.Parse(R[24].ToString());
                if (string.IsNullOrEmpty((string)R[25]))
                    this.cnt[8] = 0;
                else
                    this.cnt[8] = int.Parse(R[25].ToString());
                if (string.IsNullOrEmpty((string)R[26]))
                    this.cnt[9] = 0;
                else
                    this.cnt[9] = int.Parse(R[26].ToString());
                if (string.IsNullOrEmpty((string)R[27]))
                    this.cnt[10] = 0;
                else
                    this.cnt[10] = int.Parse(R[27].ToString());
                if (string.IsNullOrEmpty((string)R[28]))
                    this.cnt[11] = 0;
                else
                    this.cnt[11] = int.Parse(R[28].ToString());
                if (string.IsNullOrEmpty((string)R[29]))
                    this.cnt[12] = 0;
                else
                    this.cnt[12] = int.Parse(R[29].ToString());
                if (string.IsNullOrEmpty((string)R[30]))
                    this.cnt[13] = 0;
                else
                    this.cnt[13] = int.Parse(R[30].ToString());
                if (string.IsNullOrEmpty((string)R[31]))
                    this.cnt[14] = 0;
                else
                    this.cnt[14] = int.Parse(R[31].ToString());
                if (string.IsNullOrEmpty((string)R[32]))
                    this.cnt[15] = 0;
                else
                    this.cnt[15] = int.Parse(R[32].ToString());
                if (string.IsNullOrEmpty((string)R[33]))
                    this.cnt[16] = 0;
                else
                    this.cnt[16] = int.Parse(R[33].ToString());
                if (string.IsNullOrEmpty((string)R[34]))
                    this.cnt[17] = 0;
                else
                    this.cnt[17] = int.Parse(R[34].ToString());
                if (string.IsNullOrEmpty((string)R[35]))
                    this.cnt[18] = 0;
                else
                    this.cnt[18] = int.Parse(R[35].ToString());
                if (string.IsNullOrEmpty((string)R[36]))
                    this.cnt[19] = 0;
                else
                    this.cnt[19] = int.Parse(R[36].ToString());
                if (string.IsNullOrEmpty((string)R[37]))
                    this.cnt[20] = 0;
                else
                    this.cnt[20] = int.Parse(R[37].ToString());
                if (string.IsNullOrEmpty((string)R[38]))
                    this.cnt[21] = 0;
                else
                    this.cnt[21] = int.Parse(R[38].ToString());
                if (string.IsNullOrEmpty((string)R[39]))
                    this.cnt[22] = 0;
                else
                    this.cnt[22] = int.Parse(R[39].ToString());
                if (string.IsNullOrEmpty((string)R[40]))
                    this.cnt[23] = 0;
                else
                    this.cnt[23] = int.Parse(R[40].ToString());
                if (string.IsNullOrEmpty((string)R[41]))
                    this.cnt[24] = 0;
                else
                    this.cnt[24] = int.Parse(R[41].ToString());
                if (string.IsNullOrEmpty((string)R[42]))
                    this.cnt[25] = 0;
                else
                    this.cnt[25] = int.Parse(R[42].ToString());
                if (string.IsNullOrEmpty((string)R[43]))
                    this.cnt[26] = 0;
                else
                    this.cnt[26] = int.Parse(R[43].ToString());
                if (string.IsNullOrEmpty((string)R[44]))
                    this.cnt[27] = 0;
                else
                    this.cnt[27] = int.Parse(R[44].ToString());
                if (string.IsNullOrEmpty((string)R[45]))
                    this.cnt[28] = 0;
                else
                    this.cnt[28] = int.Parse(R[45].ToString());
                if (string.IsNullOrEmpty((string)R[46]))
                    this.cnt[29] = 0;
                else
                    this.cnt[29] = int.Parse(R[46].ToString());
                if (string.IsNullOrEmpty((string)R[47]))
                    this.cnt[30] = 0;
                else
                    this.cnt[30] = int.Parse(R[47].ToString());
                if (string.IsNullOrEmpty((string)R[48]))
                    this.cnt[31] = 0;
                else
                    this.cnt[31] = int.Parse(R[48].ToString());
                if (string.IsNullOrEmpty((string)R[49]))
                    this.cnt[32] = 0;
                else
                    this.cnt[32] = int.Parse(R[49].ToString());
                if (string.IsNullOrEmpty((string)R[50]))
                    this.cnt[33] = 0;
                else
                    this.cnt[33] = int.Parse(R[50].ToString());
                if (string.IsNullOrEmpty((string)R[51]))
                    this.cnt[34] = 0;
                else
                    this.cnt[34] = int.Parse(R[51].ToString());
                if (string.IsNullOrEmpty((string)R[52]))
                    this.cnt[35] = 0;
                else
                    this.cnt[35] = int.Parse(R[52].ToString());
                if (string.IsNullOrEmpty((string)R[53]))
                    this.cnt[36] = 0;
                else
                    this.cnt[36] = int.Parse(R[53].ToString());
                if (string.IsNullOrEmpty((string)R[54]))
                    this.cnt[37] = 0;
                else
                    this.cnt[37] = int.Parse(R[54].ToString());
                if (string.IsNullOrEmpty((string)R[55]))
                    this.cnt[38] = 0;
                else
                    this.cnt[38] = int.Parse(R[55].ToString());
                if (string.IsNullOrEmpty((string)R[56]))
                    this.cnt[39] = 0;
                else
                    this.cnt[39] = int.Parse(R[56].ToString());
                if (string.IsNullOrEmpty((string)R[57]))
                    this.cnt[40] = 0;
                else
                    this.cnt[40] = int.Parse(R[57].ToString());
                if (string.IsNullOrEmpty((string)R[58]))
                    this.cnt[41] = 0;
                else
                    this.cnt[41] = int.Parse(R[58].ToString());
                if (string.IsNullOrEmpty((string)R[59]))
                    this.cnt[42] = 0;
                else
                    this.cnt[42] = int.Parse(R[59].ToString());
                if (string.IsNullOrEmpty((string)R[60]))
                    this.cnt[43] = 0;
                else
                    this.cnt[43] = int.Parse(R[60].ToString());
                if (string.IsNullOrEmpty((string)R[61]))
                    this.cnt[44] = 0;
                else
                    this.cnt[44] = int.Parse(R[61].ToString());
                if (string.IsNullOrEmpty((string)R[62]))
                    this.cnt[45] = 0;
                else
                    this.cnt[45] = int.Parse(R[62].ToString());
                if (string.IsNullOrEmpty((string)R[63]))
                    this.cnt[46] = 0;
                else
                    this.cnt[46] = int.Parse(R[63].ToString());
                if (string.IsNullOrEmpty((string)R[64]))
                    this.cnt[47] = 0;
                else
                    this.cnt[47] = int.Parse(R[64].ToString());
                if (string.IsNullOrEmpty((string)R[65]))
                    this.cnt[48] = 0;
                else
                    this.cnt[48] = int.Parse(R[65].ToString());
                if (string.IsNullOrEmpty((string)R[66]))
                    this.cnt[49] = 0;
                else
                    this.cnt[49] = int.Parse(R[66].ToString());
                if (string.IsNullOrEmpty((string)R[67]))
                    this.cnt[50] = 0;
                else
                    this.cnt[50] = int.Parse(R[67].ToString());
                if (string.IsNullOrEmpty((string)R[68]))
                    this.cnt[51] = 0;
                else
                    this.cnt[51] = int.Parse(R[68].ToString());
                if (string.IsNullOrEmpty((string)R[69]))
                    this.cnt[52] = 0;
                else
                    this.cnt[52] = int.Parse(R[69].ToString());
                if (string.IsNullOrEmpty((string)R[70]))
                    this.cnt[53] = 0;
                else
                    this.cnt[53] = int.Parse(R[70].ToString());
                if (string.IsNullOrEmpty((string)R[71]))
                    this.cnt[54] = 0;
                else
                    this.cnt[54] = int.Parse(R[71].ToString());
                if (string.IsNullOrEmpty((string)R[72]))
                    this.cnt[55] = 0;
                else
                    this.cnt[55] = int.Parse(R[72].ToString());
                if (string.IsNullOrEmpty((string)R[73]))
                    this.cnt[56] = 0;
                else
                    this.cnt[56] = int.Parse(R[73].ToString());
                if (string.IsNullOrEmpty((string)R[74]))
                    this.cnt[57] = 0;
                else
                    this.cnt[57] = int.Parse(R[74].ToString());
                if (string.IsNullOrEmpty((string)R[75]))
                    this.cnt[58] = 0;
                else
                    this.cnt[58] = int.Parse(R[75].ToString());
                if (string.IsNullOrEmpty((string)R[76]))
                    this.cnt[59] = 0;
                else
                    this.cnt[59] = int.Parse(R[76].ToString());
                if (string.IsNullOrEmpty((string)R[77]))
                    this.cnt[60] = 0;
                else
                    this.cnt[60] = int.Parse(R[77].ToString());
                if (string.IsNullOrEmpty((string)R[78]))
                    this.cnt[61] = 0;
                else
                    this.cnt[61] = int.Parse(R[78].ToString());
                if (string.IsNullOrEmpty((string)R[79]))
                    this.cnt[62] = 0;
                else
                    this.cnt[62] = int.Parse(R[79].ToString());
                if (string.IsNullOrEmpty((string)R[80]))
                    this.cnt[63] = 0;
                else
                    this.cnt[63] = int.Parse(R[80].ToString());
                if (string.IsNullOrEmpty((string)R[81]))
                    this.cnt[64] = 0;
                else
                    this.cnt[64] = int.Parse(R[81].ToString());
                if (string.IsNullOrEmpty((string)R[82]))
                    this.cnt[65] = 0;
                else
                    this.cnt[65] = int.Parse(R[82].ToString());
                if (string.IsNullOrEmpty((string)R[83]))
                    this.cnt[66] = 0;
                else
                    this.cnt[66] = int.Parse(R[83].ToString());
                if (string.IsNullOrEmpty((string)R[84]))
                    this.cnt[67] = 0;
                else
                    this.cnt[67] = int.Parse(R[84].ToString());
                if (string.IsNullOrEmpty((string)R[85]))
                    this.cnt[68] = 0;
                else
                    this.cnt[68] = int.Parse(R[85].ToString());
                if (string.IsNullOrEmpty((string)R[86]))
                    this.cnt[69] = 0;
                else
                    this.cnt[69] = int.Parse(R[86].ToString());
                if (string.IsNullOrEmpty((string)R[87]))
                    this.cnt[70] = 0;
                else
                    this.cnt[70] = int.Parse(R[87].ToString());
                if (string.IsNullOrEmpty((string)R[88]))
                    this.cnt[71] = 0;
                else
                    this.cnt[71] = int.Parse(R[88].ToString());
                if (string.IsNullOrEmpty((string)R[89]))
                    this.cnt[72] = 0;
                else
                    this.cnt[72] = int.Parse(R[89].ToString());
                if (string.IsNullOrEmpty((string)R[90]))
                    this.cnt[73] = 0;
                else
                    this.cnt[73] = int.Parse(R[90].ToString());
                if (string.IsNullOrEmpty((string)R[91]))
                    this.cnt[74] = 0;
                else
                    this.cnt[74] = int.Parse(R[91].ToString());
                if (string.IsNullOrEmpty((string)R[92]))
                    this.cnt[75] = 0;
                else
                    this.cnt[75] = int.Parse(R[92].ToString());
                if (string.IsNullOrEmpty((string)R[93]))
                    this.cnt[76] = 0;
                else
                    this.cnt[76] = int.Parse(R[93].ToString());
                if (string.IsNullOrEmpty((string)R[94]))
                    this.cnt[77] = 0;
                else
                    this.cnt[77] = int.Parse(R[94].ToString());
                if (string.IsNullOrEmpty((string)R[95]))
                    this.cnt[78] = 0;
                else
                    this.cnt[78] = int.Parse(R[95].ToString());
                if (string.IsNullOrEmpty((string)R[96]))
                    this.cnt[79] = 0;
                else
                    this.cnt[79] = int.Parse(R[96].ToString());
                if (string.IsNullOrEmpty((string)R[97]))
                    this.cnt[80] = 0;
                else
                    this.cnt[80] = int.Parse(R[97].ToString());
                if (string.IsNullOrEmpty((string)R[98]))
                    this.cnt[81] = 0;
                else
                    this.cnt[81] = int.Parse(R[98].ToString());
                if (string.IsNullOrEmpty((string)R[99]))
                    this.cnt[82] = 0;
                else
                    this.cnt[82] = int.Parse(R[99].ToString());
                if (string.IsNullOrEmpty((string)R[100]))
                    this.cnt[83] = 0;
                else
                    this.cnt[83] = int.Parse(R[100].ToString());
                if (string.IsNullOrEmpty((string)R[101]))
                    this.cnt[84] = 0;
                else
                    this.cnt[84] = int.Parse(R[101].ToString());
                if (string.IsNullOrEmpty((string)R[102]))
                    this.cnt[85] = 0;
                else
                    this.cnt[85] = int.Parse(R[102].ToString());
                if (string.IsNullOrEmpty((string)R[103]))
                    this.cnt[86] = 0;
                else
                    this.cnt[86] = int.Parse(R[103].ToString());
                if (string.IsNullOrEmpty((string)R[104]))
                    this.cnt[87] = 0;
                else
                    this.cnt[87] = int.Parse(R[104].ToString());
                if (string.IsNullOrEmpty((string)R[105]))
                    this.cnt[88] = 0;
                else
                    this.cnt[88] = int.Parse(R[105].ToString());
                if (string.IsNullOrEmpty((string)R[106]))
                    this.cnt[89] = 0;
                else
                    this.cnt[89] = int.Parse(R[106].ToString());
                if (string.IsNullOrEmpty((string)R[107]))
                    this.cnt[90] = 0;
                else
                    this.cnt[90] = int.Parse(R[107].ToString());
                if (string.IsNullOrEmpty((string)R[108]))
                    this.cnt[91] = 0;
                else
                    this.cnt[91] = int.Parse(R[108].ToString());
                if (string.IsNullOrEmpty((string)R[109]))
                    this.cnt[92] = 0;
                else
                    this.cnt[92] = int.Parse(R[109].ToString());
                if (string.IsNullOrEmpty((string)R[110]))
                    this.cnt[93] = 0;
                else
                    this.cnt[93] = int.Parse(R[110].ToString());
                if (string.IsNullOrEmpty((string)R[111]))
                    this.cnt[94] = 0;
                else
                    this.cnt[94] = int.Parse(R[111].ToString());
                if (string.IsNullOrEmpty((string)R[112]))
                    this.cnt[95] = 0;
                else
                    this.cnt[95] = int.Parse(R[112].ToString());
                // Required: a blank value throws FormatException and fails the row.
                this.totHrsInBlk = int.Parse(R[113].ToString());
                this.CntSource = (string)R[114];
                // A blank version becomes empty, which skips the version prompt in
                // ProcessIncomingFile.
                if (string.IsNullOrEmpty((string)R[115]))
                    this.FWver = "";
                else
                    this.FWver = R[115].ToString();
            }
        }

        private const string CSV_HEADER = "Reason,Station Number, PR, Milepoint, Year, Month, Day, Day of Week, Dir, Lane Number, Start Hour, Machine Number, Interval";
        private const string PR_MP_MISSING = "PR and Milepoint must be filled to add a count.  Blanks changed to -1.";
        private const string NO_STATION = "No station at this PR and Milepoint.  Possibly change milepoint on station or incoming counts.";
        private const string PR_MP_NOT_EXISTS = "PR and Milepoint does not exist in the current jurisidiction.";
        private const string MULTIPLE_STATIONS = "Multiple stations with this PR and Milepoint.  Do not know which the counts belong to.";
        private const string MULTIPLE_VOLHIST = "Multiple volume history with same start time, count type, counter type.  Do not know which the counts belong to.";

        /// <summary>
        /// Report text. It starts with the header line and gets one line per rejected row.
        /// </summary>
        private StringBuilder _CsvString = new StringBuilder();

        public ImportShortCountHourlyFmt()
        {
        }

        /// <summary>
        /// Returns false with showBadFmtMsg true when the first row fails validation. Returns false
        /// with totCntsAdded -99 when the user declines the version prompt. Otherwise returns true
        /// with the totals. Any other failure, including database or file errors, is rethrown as
        /// TrafficCountException.
        /// </summary>
        public bool ProcessIncomingFile(
          string incomingFile,
          ViewManager viewManager,
          string fwversion,
          bool headerChecked,
          bool adtChecked,
          out bool showBadFmtMsg,
          out int totBadRows,
          out int totCntsAdded)
        {
            try
            {
                this._FWver = fwversion;
                this._ViewManager = viewManager;
                // The out parameters are set first so every early return below leaves them
                // defined.
                showBadFmtMsg = false;
                totBadRows = 0;
                totCntsAdded = 0;
                using (TextFileParser textFileParser = new TextFileParser(incomingFile))
                {
                    // Only commas split columns; the TextFileParser settings here are the
                    // delimiter and the header flag.
                    char? columnDelimiter = new char?(',');
                    textFileParser.ColumnDelimiter = columnDelimiter;
                    if (headerChecked)
                        textFileParser.FirstRowHasHeader = true;
                    else
                        textFileParser.FirstRowHasHeader = false;
                    // The whole file is loaded into memory before any row is processed.
                    DataTable tmpTable = textFileParser.GetDataTable();
                    ImportShortCountHourlyFmt.ParsedData firstData;
                    // Only the first row decides whether the file has the right format; later rows
                    // are checked one at a time in the loop and reported when they fail.
                    try
                    {
                        // An empty table also lands in the catch, because Rows[0] throws.
                        firstData = new ImportShortCountHourlyFmt.ParsedData(tmpTable.Rows[0]);
                    }
                    catch (Exception)
                    {
                        showBadFmtMsg = true;
                        return false;
                    }
                    // Day of week must be 1 to 7.
                    if (firstData.DayOfWk < 1 || firstData.DayOfWk > 7)
                    {
                        showBadFmtMsg = true;
                        return false;
                    }
                    // The first row's start hour must be below 100, so a one- or two-digit value
                    // passes and a value such as 700 rejects the file.
                    if (firstData.StartHour >= 100)
                    {
                        showBadFmtMsg = true;
                        return false;
                    }
                    // Only a non-empty version that differs from the current one prompts, and the
                    // dialog blocks until the user answers.
                    if (firstData.FWver != "" && firstData.FWver != this._FWver && MessageBox.Show("NOTE: Incoming Framework version does not match current version.\r\n\r\nContinue with import?", "Framework versions do not match", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        showBadFmtMsg = false;
                        totCntsAdded = -99;
                        return false;
                    }
                    // Column order matches the line BadData builds for each rejected row.
                    this._CsvString.Append("Reason,Station Number, PR, Milepoint, Year, Month, Day, Day of Week, Dir, Lane Number, Start Hour, Machine Number, Interval").AppendLine();
                    int stationID = 0;
                    // -7 never equals a real PR here, because negative PRs are rejected before the
                    // comparison. The first valid row therefore always queries the station table.
                    int prevPRNo = -7;
                    Decimal prevPRMP = -7M;
                    // SumNeedsUpd is true while a summary count has details written but is not yet
                    // finalized. UpdHrsOnly is passed to FinalizeCountSet to choose between adding
                    // to an existing total and full completion.
                    bool SumNeedsUpd = false;
                    bool UpdHrsOnly = false;
                    // This initial value only gives the variable a definite value. It is replaced
                    // before any FinalizeCountSet call, since SumNeedsUpd becomes true in the same
                    // iteration that sets lastRow.
                    ImportShortCountHourlyFmt.ParsedData lastRow = new ImportShortCountHourlyFmt.ParsedData(tmpTable.Rows[0]);
                    using (ProgressHelper progressHelper = new ProgressHelper("Importing Traffic Counts..."))
                    {
                        int rowsDone = 0;
                        int count = tmpTable.Rows.Count;
                        int lastPercent = 0;
                        // True when the current station was created during this import, which lets
                        // the duplicate query be skipped.
                        bool stationCreated = false;
                        DataView dataView = new DataView(tmpTable);
                        // Sorting by PR, milepoint and date puts rows for one location next to
                        // each other, so the station query runs once per run of equal PR and
                        // milepoint. With a header, the columns PRNum, PRMpt, YR, MO and DA must
                        // exist. Without one, the generated names of columns 4 to 8 are used.
                        dataView.Sort = headerChecked ? "PRNum, PRMpt, YR, MO, DA" : string.Format("[{0}], [{1}], [{2}], [{3}], [{4}]", tmpTable.Columns[4].ColumnName, tmpTable.Columns[5].ColumnName, tmpTable.Columns[6].ColumnName, tmpTable.Columns[7].ColumnName, tmpTable.Columns[8].ColumnName);
                        // The loop walks a sorted copy, so tmpTable keeps file order.
                        foreach (DataRow row in dataView.ToTable().Rows)
                        {
                            try
                            {
                                // A parse failure here falls to the catch below and is reported,
                                // so one bad row does not stop the import.
                                ImportShortCountHourlyFmt.ParsedData data = new ImportShortCountHourlyFmt.ParsedData(row);
                                if (data.PRNo < 0 || data.PR_MP < 0M)
                                {
                                    // Cleared so that a following row for the same station runs
                                    // the duplicate check.
                                    stationCreated = false;
                                    this.BadData(data, "PR and Milepoint must be filled to add a count.  Blanks changed to -1.");
                                    // The pending summary from the previous row is still
                                    // completed, even though this row is rejected.
                                    if (SumNeedsUpd)
                                        this.FinalizeCountSet(lastRow, ref SumNeedsUpd, ref UpdHrsOnly, adtChecked);
                                }
                                else
                                {
                                    // The previous row's summary must be finalized before this row
                                    // writes details. _TotalStnCntHrs and _Count are shared, so
                                    // skipping this would add this row's counts to the earlier
                                    // summary.
                                    if (SumNeedsUpd)
                                        this.FinalizeCountSet(lastRow, ref SumNeedsUpd, ref UpdHrsOnly, adtChecked);
                                    if (prevPRNo != data.PRNo || prevPRMP != data.PR_MP)
                                    {
                                        // The milepoint is rounded to three decimals for the
                                        // comparison. If several stations share the PR and
                                        // milepoint, only the first returned ID is used.
                                        using (DataTable dataTable = DAL.Inline.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT ID FROM [TCOUNT_Station] WHERE PRNo=@PRNO AND MP=@MP ", new object[4]
                                        {
                    (object) "@PRNO",
                    (object) data.PRNo,
                    (object) "@MP",
                    (object) Math.Round(data.PR_MP, 3)
                                        }))
                                        {
                                            if (dataTable.Rows.Count == 0)
                                            {
                                                // A new station is created at the PR and milepoint.
                                                // If it comes back with ID 0, the row is reported
                                                // just below.
                                                Utils.CreateStation(this._ViewManager, data.PRNo, (double)data.PR_MP, out stationID);
                                                stationCreated = true;
                                            }
                                            else
                                            {
                                                // An existing station cannot have new counts yet
                                                // from this import, so the duplicate query below
                                                // runs for it.
                                                stationID = (int)dataTable.Rows[0]["ID"];
                                                stationCreated = false;
                                            }
                                        }
                                    }
                                    prevPRNo = data.PRNo;
                                    prevPRMP = data.PR_MP;
                                    // Reached when stationID is 0. Setting the previous PR and
                                    // milepoint back to -7 forces the next row to query again
                                    // instead of reusing ID 0.
                                    if (stationID == 0)
                                    {
                                        this.BadData(data, "PR and Milepoint does not exist in the current jurisidiction.");
                                        prevPRNo = -7;
                                        prevPRMP = -7M;
                                        stationID = 0;
                                    }
                                    else
                                    {
                                        // The date string is in month/day/year order and is parsed
                                        // with the current culture's rules. An impossible date
                                        // throws, and the row is reported.
                                        DateTime startHourIN = DateTime.Parse(data.Month.ToString() + "/" + (object)data.Day + "/" + (object)data.Year);
                                        // startDate adds the start hour, e.g. StartHour 7 gives
                                        // 07:00 on that date. startHourIN stays at midnight and is
                                        // what InsertCounts and the detail records receive.
                                        DateTime startDate = this.FormatDate(startHourIN, data.StartHour.ToString());
                                        DataTable dataTable = new DataTable();
                                        // A station created during this import has no counts, so
                                        // the duplicate query is skipped for it. The query matches
                                        // station, start time, interval, the raw direction, count
                                        // type 1, counter type 2 and source.
                                        if (!stationCreated)
                                            dataTable = DAL.Procs.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetStationCountByImportInterval", new object[14]
                                            {
                    (object) "@StationID",
                    (object) stationID,
                    (object) "@StartTime",
                    (object) startDate,
                    (object) "@Interval_in",
                    (object) data.hr15,
                    (object) "@CountLane_in",
                    (object) data.Direction,
                    (object) "@CountType",
                    (object) 1,
                    (object) "@CounterType",
                    (object) 2,
                    (object) "@Source",
                    (object) data.CntSource
                                            });
                                        // When a matching count already exists, the row is skipped
                                        // without a report and without changing any totals.
                                        if (stationCreated || dataTable.Rows.Count == 0)
                                        {
                                            // One new summary record is created per imported row;
                                            // its ID links the detail records that InsertCounts
                                            // writes.
                                            this._Count = new StationSummaryCount(stationID, Utils.AddNewCount(stationID));
                                            this._Count.StartTime = startDate;
                                            this.InsertCounts(stationID, this._Count.ID, startHourIN, data);
                                            // Marks the summary as pending, so the next row or the
                                            // end of the loop finalizes it.
                                            SumNeedsUpd = true;
                                        }
                                        // Kept even for skipped duplicates; FinalizeCountSet reads
                                        // direction, lane of travel and source from it.
                                        lastRow = data;
                                    }
                                }
                                // Rows that throw go to the catch before this point and do not
                                // advance the counter.
                                ++rowsDone;
                                // Integer percent, e.g. 3 rows of 200 gives 1. The status is sent
                                // only when the whole percent changes, not once per row.
                                int percent = rowsDone * 100 / count;
                                if (percent != lastPercent)
                                {
                                    lastPercent = percent;
                                    progressHelper.SetMainStatus(lastPercent);
                                }
                            }
                            catch (Exception)
                            {
                                // The row is parsed again to report it. If parsing itself was what
                                // failed, only the reason is written for this row.
                                try
                                {
                                    // BadData also queries the database, so a failure there falls
                                    // to the inner catch as well.
                                    ImportShortCountHourlyFmt.ParsedData badRow = new ImportShortCountHourlyFmt.ParsedData(row);
                                    this.BadData(badRow, "Trouble inserting for Station ID:" + (object)stationID);
                                }
                                catch (Exception)
                                {
                                    this._CsvString.Append("Trouble inserting for Station ID:" + (object)stationID).AppendLine();
                                    ++this._TotalBadRows;
                                }
                            }
                        }
                        // Completes the summary of the last imported row, which no following row
                        // triggers.
                        if (SumNeedsUpd)
                            this.FinalizeCountSet(lastRow, ref SumNeedsUpd, ref UpdHrsOnly, adtChecked);
                        // Called once after all rows are processed, so stations created during the
                        // import are included.
                        Utils.CreateTrafficCountStationShapefile(CoreUtils.GlobalUserInfo.ConnectionInfo, false);
                        string folder = string.Empty;
                        // Scans backward for the last backslash, and folder becomes the path
                        // before it, e.g. C:\in\counts.csv gives C:\in. Setting startIndex to 0
                        // ends the loop. With no backslash, folder stays empty.
                        for (int startIndex = incomingFile.Length; startIndex > 0; --startIndex)
                        {
                            if (incomingFile.Substring(startIndex - 1, 1) == "\\")
                            {
                                folder = incomingFile.Substring(0, startIndex - 1);
                                startIndex = 0;
                            }
                        }
                        // Month, day, year, hour and minute joined by underscores without zero
                        // padding. Two imports in the same minute produce the same name, and
                        // WriteAllText replaces the earlier file.
                        string timeStamp = string.Concat(new object[9]
                        {
              (object) DateTime.Now.Month,
              (object) "_",
              (object) DateTime.Now.Day,
              (object) "_",
              (object) DateTime.Now.Year,
              (object) "_",
              (object) DateTime.Now.Hour,
              (object) "_",
              (object) DateTime.Now.Minute
                        });
                        // Written on every completed import; it holds just the header line when no
                        // rows were rejected.
                        File.WriteAllText(folder + "\\TrafficCountsNotImported_" + timeStamp + ".csv", this._CsvString.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the helper methods arrive here already wrapped and are wrapped
                // again, with the full exception text as the message.
                throw new TrafficCountException(ex.ToString());
            }
            // Reached only when the import ran to the end, so the out values report this
            // instance's accumulated totals.
            totBadRows = this._TotalBadRows;
            totCntsAdded = this._TotalCountsAdded;
            return true;
        }

        /// <summary>
        /// Adds a time-of-day string to a date. Four digits are read as HHMM, and 2400 means
        /// midnight of the next day. Three digits are read as HMM. One or two digits are a whole
        /// hour. Examples: 2400 gives 00:00 on the next day, 915 gives 09:15, 14 gives 14:00, and 7
        /// gives 07:00. An hour above 23 or minutes above 59 fail to convert and throw, and an
        /// empty string throws on Substring.
        /// </summary>
        private DateTime FormatDate(DateTime StartDateIN, string Time)
        {
            TimeSpan timeOfDay = Convert.ToDateTime("00:00").TimeOfDay;
            if (Time.ToString().Length == 4)
            {
                if (Time.ToString() == "2400")
                {
                    Time = "0000";
                    StartDateIN = StartDateIN.AddDays(1.0);
                }
                timeOfDay = Convert.ToDateTime(Time.ToString().Substring(0, 2) + ":" + Time.ToString().Substring(2, 2)).TimeOfDay;
            }
            else if (Time.ToString().Length == 3)
                timeOfDay = Convert.ToDateTime("0" + Time.ToString().Substring(0, 1) + ":" + Time.ToString().Substring(1, 2)).TimeOfDay;
            else if (Time.ToString().Length == 2)
                timeOfDay = Convert.ToDateTime(Time.ToString().Substring(0, 2) + ":00").TimeOfDay;
            else
                timeOfDay = Convert.ToDateTime("0" + Time.ToString().Substring(0, 1) + ":00").TimeOfDay;
            return StartDateIN + timeOfDay;
        }

        /// <summary>
        /// Maps an on-the-hour HHMM string to the hour plus one, e.g. 0000 gives 1 and 2300 gives
        /// 24. This matches the code Interval_FullHour computes for interval 5 from the slot index.
        /// Any other string, including 2400 or a quarter-hour value, gives 0.
        /// </summary>
        private short GetOneHourCode(string hourlyString)
        {
            short oneHourCode = 0;
            switch (hourlyString)
            {
                case "0000":
                    oneHourCode = (short)1;
                    break;
                case "0100":
                    oneHourCode = (short)2;
                    break;
                case "0200":
                    oneHourCode = (short)3;
                    break;
                case "0300":
                    oneHourCode = (short)4;
                    break;
                case "0400":
                    oneHourCode = (short)5;
                    break;
                case "0500":
                    oneHourCode = (short)6;
                    break;
                case "0600":
                    oneHourCode = (short)7;
                    break;
                case "0700":
                    oneHourCode = (short)8;
                    break;
                case "0800":
                    oneHourCode = (short)9;
                    break;
                case "0900":
                    oneHourCode = (short)10;
                    break;
                case "1000":
                    oneHourCode = (short)11;
                    break;
                case "1100":
                    oneHourCode = (short)12;
                    break;
                case "1200":
                    oneHourCode = (short)13;
                    break;
                case "1300":
                    oneHourCode = (short)14;
                    break;
                case "1400":
                    oneHourCode = (short)15;
                    break;
                case "1500":
                    oneHourCode = (short)16;
                    break;
                case "1600":
                    oneHourCode = (short)17;
                    break;
                case "1700":
                    oneHourCode = (short)18;
                    break;
                case "1800":
                    oneHourCode = (short)19;
                    break;
                case "1900":
                    oneHourCode = (short)20;
                    break;
                case "2000":
                    oneHourCode = (short)21;
                    break;
                case "2100":
                    oneHourCode = (short)22;
                    break;
                case "2200":
                    oneHourCode = (short)23;
                    break;
                case "2300":
                    oneHourCode = (short)24;
                    break;
            }
            return oneHourCode;
        }

        /// <summary>
        /// Completes the pending summary in _Count, using the row that produced it and the hour
        /// total gathered by the interval methods. It then clears the shared total and both flags,
        /// so the next row starts at zero. With UpdHrsOnly set, it only adds the total to the
        /// stored count, and it saves nothing when that total is 0. Any failure is rethrown as
        /// TrafficCountException.
        /// </summary>
        private void FinalizeCountSet(
          ImportShortCountHourlyFmt.ParsedData data,
          ref bool SumNeedsUpd,
          ref bool UpdHrsOnly,
          bool adtChecked)
        {
            try
            {
                if (UpdHrsOnly && this._TotalStnCntHrs > 0)
                {
                    this._Count.TrafficCount += this._TotalStnCntHrs;
                    this._Count.Save();
                }
                else if (!UpdHrsOnly)
                {
                    // These fixed IDs are the same counter and count types used in the duplicate
                    // query in ProcessIncomingFile.
                    this._Count.CounterType = Lookups.CounterTypeLookup.GetByID(2);
                    this._Count.CountType = Lookups.CountTypeLookup.GetByID(1);
                    short laneID;
                    // Direction codes map to lane IDs, with or without a leading zero: 9 gives 1,
                    // 1 gives 2, 5 gives 3, 3 gives 4, and 7 gives 5. Anything else gives 0.
                    // BadData uses the same table, so the two must stay in step.
                    switch (data.Direction)
                    {
                        case "1":
                        case "01":
                            laneID = (short)2;
                            break;
                        case "3":
                        case "03":
                            laneID = (short)4;
                            break;
                        case "5":
                        case "05":
                            laneID = (short)3;
                            break;
                        case "7":
                        case "07":
                            laneID = (short)5;
                            break;
                        case "9":
                        case "09":
                            laneID = (short)1;
                            break;
                        default:
                            laneID = (short)0;
                            break;
                    }
                    this._Count.LaneCounted = Lookups.CountLaneLookup.GetByID((int)laneID);
                    short loitID;
                    // A lane-of-travel digit from 0 to 8 gives that digit plus one as the ID. Only
                    // single-character strings match here. BadData parses the number instead, so a
                    // value such as 03 gives 4 in the report but 0 here.
                    switch (data.LaneOfTravel)
                    {
                        case "0":
                            loitID = (short)1;
                            break;
                        case "1":
                            loitID = (short)2;
                            break;
                        case "2":
                            loitID = (short)3;
                            break;
                        case "3":
                            loitID = (short)4;
                            break;
                        case "4":
                            loitID = (short)5;
                            break;
                        case "5":
                            loitID = (short)6;
                            break;
                        case "6":
                            loitID = (short)7;
                            break;
                        case "7":
                            loitID = (short)8;
                            break;
                        case "8":
                            loitID = (short)9;
                            break;
                        default:
                            loitID = (short)0;
                            break;
                    }
                    this._Count.LaneOfTravel = Lookups.CountLaneOfTravelLookup.GetByID((int)loitID);
                    // Replaces any earlier total with the sum of this row's detail counts.
                    this._Count.TrafficCount = this._TotalStnCntHrs;
                    this._Count.Source = data.CntSource;
                    // EndTime was set by InsertCounts from the last non-zero slot, and StartTime
                    // by ProcessIncomingFile.
                    TimeSpan timeSpan = this._Count.EndTime - this._Count.StartTime;
                    // A span of at least one day plus 23 hours gets one more hour, e.g. 1 day 23
                    // hours becomes 2 days and is then classed as two days.
                    if (timeSpan.Days > 0 && timeSpan.Hours == 23)
                        timeSpan = timeSpan.Add(TimeSpan.FromHours(1.0));
                    // TimeSpan.ToString gives hh:mm:ss, 8 characters, with no days and d.hh:mm:ss
                    // with days, so under 9 characters means less than a day. Spans whose hours
                    // are 0 or 1 get duration 1; longer ones get duration 2.
                    if (timeSpan.ToString().Length < 9)
                    {
                        if (timeSpan.Hours == 0 || timeSpan.Hours == 1)
                            this._Count.Duration = Lookups.CountDurationLookup.GetByID(1);
                        else
                            this._Count.Duration = Lookups.CountDurationLookup.GetByID(2);
                    }
                    else
                    {
                        // The first character is the leading digit of the day count: 1 to 7 days
                        // give duration IDs 2 to 8, e.g. 3.00:00:00 gives 4. Any other leading
                        // character, such as the minus sign of a negative span, gives 0.
                        switch (timeSpan.ToString().Substring(0, 1))
                        {
                            case "1":
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(2);
                                break;
                            case "2":
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(3);
                                break;
                            case "3":
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(4);
                                break;
                            case "4":
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(5);
                                break;
                            case "5":
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(6);
                                break;
                            case "6":
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(7);
                                break;
                            case "7":
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(8);
                                break;
                            default:
                                this._Count.Duration = Lookups.CountDurationLookup.GetByID(0);
                                break;
                        }
                    }
                    this._Count.Save();
                }
                // The reset runs after either branch, so the next row's details start a fresh
                // total.
                this._TotalStnCntHrs = 0;
                SumNeedsUpd = false;
                UpdHrsOnly = false;
                // ADT is added only when requested, and only after the count is saved with its
                // duration.
                if (!adtChecked)
                    return;
                this.AddADT(this._Count);
            }
            catch (Exception ex)
            {
                throw new TrafficCountException(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the detail records for one row through the interval method chosen by hr15, then
        /// sets the summary's end time. hr15 values 1 and 4 read hourly slots with interval IDs 5
        /// and 6. Values 2 and 3 read quarter-hour slots with IDs 3 and 4. Any other value writes
        /// no details, leaves the interval unset, and gives an end time of midnight on StartDate.
        /// </summary>
        private void InsertCounts(
          int StationID,
          int StationCountID,
          DateTime StartDate,
          ImportShortCountHourlyFmt.ParsedData ParsedDataRow)
        {
            try
            {
                string previousHour = "0000";
                switch (ParsedDataRow.hr15)
                {
                    case 1:
                        previousHour = this.Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 5);
                        if (this._Count != null)
                        {
                            this._Count.Interval = Lookups.CountIntervalLookup.GetByID(5);
                            break;
                        }
                        break;
                    case 2:
                        previousHour = this.Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 3);
                        if (this._Count != null)
                        {
                            this._Count.Interval = Lookups.CountIntervalLookup.GetByID(3);
                            break;
                        }
                        break;
                    case 3:
                        previousHour = this.Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 4);
                        if (this._Count != null)
                        {
                            this._Count.Interval = Lookups.CountIntervalLookup.GetByID(4);
                            break;
                        }
                        break;
                    case 4:
                        previousHour = this.Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 6);
                        if (this._Count != null)
                        {
                            this._Count.Interval = Lookups.CountIntervalLookup.GetByID(6);
                            break;
                        }
                        break;
                }
                if (this._Count == null)
                    return;
                // The interval method has moved StartDate to the date of the last written slot, so
                // a block that runs past midnight ends on the next day. With hourly data and every
                // slot zero, the label is empty and FormatDate throws, which fails the row.
                this._Count.EndTime = this.FormatDate(StartDate, previousHour);
            }
            catch (Exception ex)
            {
                throw new TrafficCountException(ex.ToString());
            }
        }

        /// <summary>
        /// Writes one detail per non-zero hour, reading slots 3, 7, ... 95, and returns the HHMM
        /// end label of the last non-zero hour, with StartDate moved to that hour's date. Hours
        /// from StartHour to 23 fall on StartDate, and the hours before StartHour fall on the next
        /// day. A block starting at 7 therefore runs from 07:00 to 07:00. Any failure is rethrown
        /// as TrafficCountException.
        /// </summary>
        private string Interval_FullHour(
          int StationID,
          int StationCountID,
          ref DateTime StartDate,
          ImportShortCountHourlyFmt.ParsedData row,
          int RS_IntervalCode)
        {
            string previousHour = "";
            try
            {
                short code = 0;
                // hour is the end label of the first hour, and startIndex is that hour's last
                // quarter slot, e.g. StartHour 7 gives 800 and slot 31.
                int hour = (row.StartHour + 1) * 100;
                int startIndex = row.StartHour * 4 - 1 + 4;
                for (int index = startIndex; index < 96; index += 4)
                {
                    // A zero count writes nothing and leaves previousHour and the totals
                    // unchanged.
                    int count = row.cnt[index];
                    if (count != 0)
                    {
                        previousHour = hour.ToString();
                        // Labels are padded to four digits, e.g. 800 becomes 0800. The hour ending
                        // at midnight gets 0000, because hour wraps from 2400 to 0 below.
                        if (hour == 0)
                            previousHour = "0000";
                        else if (hour.ToString().Length == 3)
                            previousHour = "0" + (object)hour;
                        // Interval ID 5 takes the code from the slot: the hour the slot lies in,
                        // plus one. Other intervals look the code up in the database.
                        if (RS_IntervalCode == 5)
                        {
                            // e.g. slot 31 gives 8, the same value GetOneHourCode returns for
                            // 0700.
                            code = (short)(index / 4 + 1);
                        }
                        else
                        {
                            // Other intervals look up the code by the end label. On no match the
                            // row is reported, but the detail below is still written with the code
                            // left from the previous hour, or 0.
                            using (DataTable dataTable = DAL.Procs.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode", new object[4]
                            {
                (object) "@RS_IntervalCode",
                (object) RS_IntervalCode,
                (object) "@StartHour",
                (object) previousHour
                            }))
                            {
                                if (dataTable.Rows.Count > 0)
                                    code = (short)dataTable.Rows[0]["Code"];
                                else
                                    this.BadData(row, "Bad Hours Code.");
                            }
                        }
                        // Each detail carries only the date; the hour is carried by the code.
                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, (int)code, count);
                        this._TotalStnCntHrs += count;
                        ++this._TotalCountsAdded;
                    }
                    hour += 100;
                    if (hour == 2400)
                        hour = 0;
                }
                // The second pass covers the hours before StartHour on the following day, labeled
                // from 0100. For StartHour 0, startIndex is 3 and this loop does not run.
                int nextDayHour = 100;
                // If the first pass ended on the midnight hour, its end date is the next day. If
                // no slot is non-zero in either pass, lastDate stays on the original date.
                DateTime lastDate = previousHour == "0000" ? StartDate.AddDays(1.0) : StartDate;
                StartDate = StartDate.AddDays(1.0);
                for (int index = 3; index < startIndex; index += 4)
                {
                    int count = row.cnt[index];
                    if (count != 0)
                    {
                        // Any hit in this pass moves the end date to the following day.
                        lastDate = StartDate;
                        previousHour = nextDayHour.ToString();
                        if (nextDayHour == 0)
                            previousHour = "0000";
                        else if (nextDayHour.ToString().Length == 3)
                            previousHour = "0" + (object)nextDayHour;
                        if (RS_IntervalCode == 5)
                        {
                            code = (short)(index / 4 + 1);
                        }
                        else
                        {
                            using (DataTable dataTable = DAL.Procs.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode", new object[4]
                            {
                (object) "@RS_IntervalCode",
                (object) RS_IntervalCode,
                (object) "@StartHour",
                (object) previousHour
                            }))
                            {
                                if (dataTable.Rows.Count > 0)
                                    code = (short)dataTable.Rows[0]["Code"];
                                else
                                    this.BadData(row, "Bad Hours Code.");
                            }
                        }
                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, (int)code, count);
                        this._TotalStnCntHrs += count;
                        ++this._TotalCountsAdded;
                    }
                    nextDayHour += 100;
                    if (nextDayHour == 2400)
                        nextDayHour = 0;
                }
                // The end date goes back to InsertCounts through the ref parameter.
                StartDate = lastDate;
                return previousHour;
            }
            catch (Exception ex)
            {
                throw new TrafficCountException(ex.ToString());
            }
        }

        /// <summary>
        /// Writes one detail per non-zero quarter hour and returns the HHMM end label of the last
        /// one, moving StartDate to its date. StartHour is read as HHMM digits. Slots from the
        /// first quarter after it up to slot 95 fall on StartDate; slots before it fall on the next
        /// day. Codes come from the database for both interval IDs 3 and 4, and a slot with no code
        /// is skipped without a report.
        /// </summary>
        private string Interval_Minutes(
          int StationID,
          int StationCountID,
          ref DateTime StartDate,
          ImportShortCountHourlyFmt.ParsedData row,
          int RS_IntervalCode)
        {
            string previousHour = "";
            try
            {
                int hour;
                // hour is the end label of the first quarter. A start ending in 45 rolls to the
                // next hour, e.g. 745 gives 800. Any other start adds 15, e.g. 700 gives 715 and 0
                // gives 15.
                if (row.StartHour.ToString().Length == 4 && row.StartHour.ToString().Substring(2, 2) == "45" || row.StartHour.ToString().Length == 3 && row.StartHour.ToString().Substring(1, 2) == "45" || row.StartHour.ToString().Length == 2 && row.StartHour.ToString().Substring(0, 2) == "45")
                    hour = row.StartHour + 55;
                else
                    hour = row.StartHour + 15;
                // Padded to four digits, so the hour and minute parts can be cut out below.
                previousHour = hour.ToString();
                if (hour.ToString() == "2400")
                    previousHour = "0000";
                else if (hour.ToString().Length == 3)
                    previousHour = "0" + (object)hour;
                else if (hour.ToString().Length == 2)
                    previousHour = "00" + (object)hour;
                else if (hour.ToString().Length == 1)
                    previousHour = "000" + (object)hour;
                int hourPart;
                int.TryParse(previousHour.ToString().Substring(0, 2), out hourPart);
                int minutePart;
                int.TryParse(previousHour.ToString().Substring(2, 2), out minutePart);
                // Slot index of the quarter ending at the label: hour times 4, minus 1, plus one
                // per 15 minutes. For example, 0715 gives 28, 0800 gives 31 and 0015 gives 0.
                // Minutes other than 15, 30 or 45 add nothing.
                int startIndex = hourPart * 4 - 1;
                switch (minutePart)
                {
                    case 15:
                        ++startIndex;
                        break;
                    case 30:
                        startIndex += 2;
                        break;
                    case 45:
                        startIndex += 3;
                        break;
                }
                for (int index = startIndex; index < 96; ++index)
                {
                    // A zero count writes nothing and leaves the label of the last written slot in
                    // previousHour.
                    int count = row.cnt[index];
                    if (count != 0)
                    {
                        previousHour = hour.ToString();
                        if (hour.ToString() == "2400")
                            previousHour = "0000";
                        else if (hour.ToString().Length == 3)
                            previousHour = "0" + (object)hour;
                        else if (hour.ToString().Length == 2)
                            previousHour = "00" + (object)hour;
                        else if (hour.ToString().Length == 1)
                            previousHour = "000" + (object)hour;
                        using (DataTable dataTable = DAL.Procs.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode", new object[4]
                        {
              (object) "@RS_IntervalCode",
              (object) RS_IntervalCode,
              (object) "@StartHour",
              (object) previousHour
                        }))
                        {
                            // Without a code, the slot writes nothing and is not added to either
                            // total.
                            if (dataTable.Rows.Count > 0)
                            {
                                short code = (short)dataTable.Rows[0]["Code"];
                                StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, (int)code, count);
                                this._TotalStnCntHrs += count;
                                ++this._TotalCountsAdded;
                            }
                        }
                    }
                    // Advances the label by 15 minutes and turns xx60 into the next hour, e.g. 745
                    // to 760 to 800. The slot ending at midnight gets 2400, printed as 0000, and
                    // 2415 wraps to 15.
                    hour += 15;
                    if (hour.ToString().Length == 4 && hour.ToString().Substring(2, 2) == "60" || hour.ToString().Length == 3 && hour.ToString().Substring(1, 2) == "60" || hour.ToString().Length == 2 && hour.ToString().Substring(0, 2) == "60")
                        hour += 40;
                    if (hour == 2415)
                        hour = 15;
                }
                // The second pass covers slots 0 up to startIndex on the next day, labeled from
                // 0015.
                int nextDayHour = 15;
                // When no slot is non-zero, previousHour keeps the first quarter's label, so the
                // end time is set from that label instead of failing.
                DateTime lastDate = previousHour == "0000" ? StartDate.AddDays(1.0) : StartDate;
                StartDate = StartDate.AddDays(1.0);
                for (int index = 0; index < startIndex; ++index)
                {
                    int count = row.cnt[index];
                    if (count != 0)
                    {
                        // Any hit in this pass moves the end date to the following day.
                        lastDate = StartDate;
                        previousHour = nextDayHour.ToString();
                        if (nextDayHour.ToString() == "2400")
                            previousHour = "0000";
                        else if (nextDayHour.ToString().Length == 3)
                            previousHour = "0" + (object)nextDayHour;
                        else if (nextDayHour.ToString().Length == 2)
                            previousHour = "00" + (object)nextDayHour;
                        else if (nextDayHour.ToString().Length == 1)
                            previousHour = "000" + (object)nextDayHour;
                        using (DataTable dataTable = DAL.Procs.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode", new object[4]
                        {
              (object) "@RS_IntervalCode",
              (object) RS_IntervalCode,
              (object) "@StartHour",
              (object) previousHour
                        }))
                        {
                            if (dataTable.Rows.Count > 0)
                            {
                                short code = (short)dataTable.Rows[0]["Code"];
                                StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, (int)code, count);
                                this._TotalStnCntHrs += count;
                                ++this._TotalCountsAdded;
                            }
                        }
                    }
                    nextDayHour += 15;
                    if (nextDayHour.ToString().Length == 4 && nextDayHour.ToString().Substring(2, 2) == "60" || nextDayHour.ToString().Length == 3 && nextDayHour.ToString().Substring(1, 2) == "60" || nextDayHour.ToString().Length == 2 && nextDayHour.ToString().Substring(0, 2) == "60")
                        nextDayHour += 40;
                    if (nextDayHour == 2415)
                        nextDayHour = 15;
                }
                // The end date goes back to InsertCounts through the ref parameter.
                StartDate = lastDate;
                return previousHour;
            }
            catch (Exception ex)
            {
                throw new TrafficCountException(ex.ToString());
            }
        }

        /// <summary>
        /// Appends one report line for a rejected row and counts it. The interval, lane-of-travel
        /// and lane codes are converted as the import converts them, then looked up for their
        /// descriptions. If the combined lookup does not return exactly one row, for instance
        /// because one code has no entry, all three description columns are left blank.
        /// </summary>
        private void BadData(ImportShortCountHourlyFmt.ParsedData row, string reason)
        {
            int intervalCode = 0;
            string interval = "";
            // Same hr15 to interval ID table as InsertCounts; any other value gives 0.
            switch (row.hr15)
            {
                case 1:
                    intervalCode = 5;
                    break;
                case 2:
                    intervalCode = 3;
                    break;
                case 3:
                    intervalCode = 4;
                    break;
                case 4:
                    intervalCode = 6;
                    break;
            }
            // A blank or non-numeric lane of travel is treated as out of range and gives code 0.
            int travelCode;
            if (!int.TryParse(row.LaneOfTravel, out travelCode))
                travelCode = -1;
            string travel = "";
            // Digits 0 to 8 become codes 1 to 9, e.g. 3 gives 4; everything else gives 0.
            if (travelCode >= 0 && travelCode <= 8)
                ++travelCode;
            else
                travelCode = 0;
            int laneCode = 0;
            string lane = "";
            // Same direction-to-lane table as FinalizeCountSet.
            switch (row.Direction)
            {
                case "9":
                case "09":
                    laneCode = 1;
                    break;
                case "1":
                case "01":
                    laneCode = 2;
                    break;
                case "5":
                case "05":
                    laneCode = 3;
                    break;
                case "3":
                case "03":
                    laneCode = 4;
                    break;
                case "7":
                case "07":
                    laneCode = 5;
                    break;
                default:
                    laneCode = 0;
                    break;
            }
            // A cross join of the three lookup tables, each filtered to one code, returns all
            // three descriptions in one query.
            using (DataTable dataTable = DAL.Inline.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT zlkTCOUNT_Intervals.description interval, zlkTCOUNT_LaneOfTravel.description travel, zlkTCOUNT_Lanes.description lane FROM zlkTCOUNT_Intervals CROSS JOIN zlkTCOUNT_LaneOfTravel CROSS JOIN zlkTCOUNT_Lanes WHERE zlkTCOUNT_Intervals.code = @IntervalCode and zlkTCOUNT_LaneOfTravel.code = @TravelCode and zlkTCOUNT_Lanes.code = @LaneCode", new object[6]
            {
                (object) "@IntervalCode",
                (object) intervalCode,
                (object) "@TravelCode",
                (object) travelCode,
                (object) "@LaneCode",
                (object) laneCode
            }))
            {
                // Zero rows, or more than one, leave the descriptions empty.
                if (dataTable.Rows.Count == 1)
                {
                    interval = (string)dataTable.Rows[0]["interval"];
                    travel = (string)dataTable.Rows[0]["travel"];
                    lane = (string)dataTable.Rows[0]["lane"];
                }
            }
            // Fields follow the header order and are not quoted, so values must not contain commas
            // or the later columns shift.
            string line = string.Empty + reason + "," + (object)row.StationNumber + "," + (object)row.PRNo + "," + (object)row.PR_MP + "," + (object)row.Year + "," + (object)row.Month + "," + (object)row.Day + "," + (object)row.DayOfWk + "," + lane + "," + travel + "," + (object)row.StartHour + "," + row.MachineNumber + "," + interval;
            this._CsvString.Append(line).AppendLine();
            ++this._TotalBadRows;
        }

        /// <summary>
        /// Stores an average daily traffic value for a count lasting one to seven days: the total
        /// divided by the day count, using integer division. For example, 25001 over two days gives
        /// 12500. Duration ID n is divided by n - 1, matching FinalizeCountSet, which sets ID n for
        /// n - 1 days. Any other duration, and any result of 0 or less, adds nothing. Failures are
        /// rethrown as TrafficCountException.
        /// </summary>
        private void AddADT(StationSummaryCount count)
        {
            try
            {
                int adt;
                switch (((LookupValue)count.Duration).ID)
                {
                    case 2:
                        adt = count.TrafficCount;
                        break;
                    case 3:
                        adt = count.TrafficCount / 2;
                        break;
                    case 4:
                        adt = count.TrafficCount / 3;
                        break;
                    case 5:
                        adt = count.TrafficCount / 4;
                        break;
                    case 6:
                        adt = count.TrafficCount / 5;
                        break;
                    case 7:
                        adt = count.TrafficCount / 6;
                        break;
                    case 8:
                        adt = count.TrafficCount / 7;
                        break;
                    default:
                        adt = -1;
                        break;
                }
                // Also skips totals smaller than the divisor, e.g. 2 over three days gives 0.
                if (adt <= 0)
                    return;
                StationADT stationAdt = new StationADT(count.StationID, count.StartTime, adt, true, count.ID);
                // Add is called when no ADT exists for the station and the count's date, and Save
                // when one does.
                using (DataTable dataTable = DAL.Procs.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetADT", new object[4]
                {
          (object) "@ID",
          (object) count.StationID,
          (object) "@Date",
          (object) count.Date
                }))
                {
                    if (dataTable.Rows.Count == 0)
                        stationAdt.Add();
                    else
                        stationAdt.Save();
                }
            }
            catch (Exception ex)
            {
                throw new TrafficCountException(ex.ToString());
            }
        }
    }
}
