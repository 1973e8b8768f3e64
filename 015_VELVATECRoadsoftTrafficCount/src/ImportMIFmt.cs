/*
 * Reads a comma-delimited count file into a DataTable, converts each row into a ParsedData value,
 * and stores its nonzero interval counts as detail records under a station count found by PR
 * number and milepoint. ProcessIncomingFile drives the run. It checks the first row as a format
 * probe, then walks the rows, grouping consecutive rows for the same PR and milepoint on following
 * days into one count. InsertCounts passes each row to Interval_FullHour or Interval_Minutes,
 * which add to the shared running totals and to _Count's end time. UpdateSummary must run whenever
 * a group ends, to save those totals on _Count. Rows that cannot be placed go through BadData into
 * csvString, which is written beside the input file at the end.
 */
using System;
using System.Data;
using System.IO;
using DALRINOR.Common.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{

    /// <summary>
	/// Descr:	Imports MI Format file and adds counts to the database
	/// Date:	20150723
	/// </summary>
    public class ImportMIFmt
    {

        /// <summary>
        /// Sum of the counts inserted since the last UpdateSummary call. Interval_FullHour and
        /// Interval_Minutes add to it, and UpdateSummary writes it to _Count and resets it to zero.
        /// </summary>
        private int _TotalStnCntHrs;
        /// <summary>
        /// Number of rows passed to BadData. ProcessIncomingFile does not reset it, so repeated
        /// calls on one instance report running totals.
        /// </summary>
        private int _TotalBadRows;
        /// <summary>
        /// Number of detail records created by the interval methods. Like _TotalBadRows, it keeps
        /// growing across calls on the same instance.
        /// </summary>
        private int _TotalCountsAdded;
        /// <summary>
        /// The station count currently being filled. ProcessIncomingFile sets it when a group
        /// starts, InsertCounts sets its interval and end time, and UpdateSummary saves it. It
        /// stays null until the first group is found, which is why InsertCounts checks it before
        /// use.
        /// </summary>
        private StationSummaryCount _Count;
        /// <summary>
        /// Expected value for the FWver column, set on each call. A file whose first row carries a
        /// different nonblank value is refused.
        /// </summary>
        private string _FWver;
        /// <summary>
        /// Column captions for the not-imported CSV. The field order matches the line that BadData
        /// builds.
        /// </summary>
        private const string CSV_HEADER = "Reason,Station Number, PR, Milepoint, Year, Month, Day, Day of Week, Dir, Lane Number, Start Hour, Machine Number, Interval";
        /// <summary>
        /// Holds the header plus one line per rejected row. It is reset to the header at the start
        /// of each ProcessIncomingFile call.
        /// </summary>
        private string csvString = CSV_HEADER;
        /// <summary>
        /// Reasons written in the first column of rejected rows. Each one names the check in
        /// ProcessIncomingFile that failed.
        /// </summary>
        private const string PR_MP_MISSING = "PR and Milepoint must be filled to add a count.  Blanks changed to -1.";
        private const string NO_STATION = "No station at this PR and Milepoint.  Possibly change milepoint on station or incoming counts.";
        private const string MULTIPLE_STATIONS = "Multiple stations with this PR and Milepoint.  Do not know which the counts belong to.";
        private const string MULTIPLE_VOLHIST = "Multiple volume history with same start time, count type, counter type.  Do not know which the counts belong to.";

        /// <summary>
        /// One input row with its fields converted. Columns are read by position: 0–16 hold the
        /// location, date and row settings, and 17–112 hold the 96 count slots. Columns 113–115
        /// hold block fields and, in 119-column files, columns 117 and 118 hold CntSource and
        /// FWver.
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
            public int StartHour; //0200
            public string ConstrCode;
            public string MachineNumber;
            /// <summary>
            /// Interval selector used by InsertCounts and BadData: 1 is hourly, 2 is
            /// fifteen-minute, 3 is thirty-minute and 4 is six-hour. Any other value stores no
            /// counts.
            /// </summary>
            public int hr15;
            /// <summary>
            /// Always has 96 entries. Interval_Minutes pairs slot k with the clock value (k+1)×15
            /// minutes, so cnt[0] is 0015 and cnt[95] is 2400. Interval_FullHour reads only every
            /// fourth slot: cnt[3] for 0100, cnt[7] for 0200, and so on.
            /// </summary>
            public int[] cnt;

            public string startMonthBlkID;
            public string startDateBlkID;
            public int totHrsInBlk;

            public string filler;
            public string CntSource;
            public string FWver;

            /// <summary>
            /// Fills every field from row R. Most cells are cast to string, so a non-string cell
            /// throws, and nonblank numeric cells go through Parse, so text that is not a number
            /// throws FormatException. ProcessIncomingFile relies on these exceptions to reject a
            /// file by its first row. MaxColIncoming decides whether the two trailing columns are
            /// read.
            /// </summary>
            public ParsedData(DataRow R, int MaxColIncoming)
            {
                this.County = Int32.Parse(R[0].ToString());
                this.RestOfCtlSection = (string)R[1];
                // A blank control section milepoint becomes 0, while a blank PR number or
                // milepoint below becomes -1. ProcessIncomingFile rejects any row with such a -1
                // value.
                if (String.IsNullOrEmpty((string)R[2]))
                {
                    this.CtlSectionMP = 0;
                }
                else
                {
                    this.CtlSectionMP = Decimal.Parse(R[2].ToString());
                }

                this.StationNumber = (string)R[3];
                if (String.IsNullOrEmpty((string)R[4]))
                {
                    this.PRNo = -1;
                }
                else
                {
                    this.PRNo = Int32.Parse(R[4].ToString());
                }

                if (String.IsNullOrEmpty((string)R[5]))
                {
                    this.PR_MP = -1;
                }
                else
                {
                    this.PR_MP = Decimal.Parse(R[5].ToString());
                    // A positive value typed without a decimal point is taken to carry three
                    // implied decimal places, counted from the raw cell text rather than from the
                    // parsed number.
                    if ((this.PR_MP > 0) && (this.PR_MP.ToString().IndexOf(".") == -1))
                    {
                        //need to put decimal place correctly
                        string mp = ".";
                        // Worked cases: "12345" has five characters and becomes "12.345", "0123"
                        // becomes "0.123", "42" becomes "0.042" and "7" becomes "0.007". Text
                        // longer than six characters matches no case and leaves mp as ".", which
                        // does not parse, so TryParse sets PR_MP to 0.
                        switch (R[5].ToString().Length)
                        {
                            case 6:
                                mp = R[5].ToString().Substring(0, 3) + "." + R[5].ToString().Substring(3, 3);
                                break;
                            case 5:
                                mp = R[5].ToString().Substring(0, 2) + "." + R[5].ToString().Substring(2, 3);
                                break;
                            case 4:
                                mp = R[5].ToString().Substring(0, 1) + "." + R[5].ToString().Substring(1, 3);
                                break;
                            case 3:
                                mp = "0." + R[5].ToString().Substring(0, 3);
                                break;
                            case 2:
                                mp = "0.0" + R[5].ToString().Substring(0, 2);
                                break;
                            case 1:
                                mp = "0.00" + R[5].ToString().Substring(0, 1);
                                break;
                        }
                        Decimal.TryParse(mp.ToString(), out this.PR_MP);
                    }
                }

                this.Year = Int32.Parse(R[6].ToString());
                this.Month = Int32.Parse(R[7].ToString());
                this.Day = Int32.Parse(R[8].ToString());
                this.DayOfWk = Int32.Parse(R[9].ToString());
                this.Direction = (string)R[10];
                this.LaneOfTravel = (string)R[11];
                this.CountType = (string)R[12];
                this.StartHour = Int32.Parse(R[13].ToString());
                this.ConstrCode = (string)R[14];
                this.MachineNumber = (string)R[15];
                this.hr15 = Int32.Parse(R[16].ToString());

                // Each of the 96 count columns is read the same way. A blank cell stores 0, which
                // the interval methods skip, and any other text must parse as an integer.
                this.cnt = new int[96];
                if (String.IsNullOrEmpty((string)R[17]))
                {
                    cnt[0] = 0;
                }
                else
                {
                    cnt[0] = Int32.Parse(R[17].ToString());
                }

                if (String.IsNullOrEmpty((string)R[18]))
                {
                    cnt[1] = 0;
                }
                else
                {
                    cnt[1] = Int32.Parse(R[18].ToString());
                }

                if (String.IsNullOrEmpty((string)R[19]))
                {
                    cnt[2] = 0;
                }
                else
                {
                    cnt[2] = Int32.Parse(R[19].ToString());
                }

                if (String.IsNullOrEmpty((string)R[20]))
                {
                    cnt[3] = 0;
                }
                else
                {
                    cnt[3] = Int32.Parse(R[20].ToString());
                }

                if (String.IsNullOrEmpty((string)R[21]))
                {
                    cnt[4] = 0;
                }
                else
                {
                    cnt[4] = Int32.Parse(R[21].ToString());
                }

                if (String.IsNullOrEmpty((string)R[22]))
                {
                    cnt[5] = 0;
                }
                else
                {
                    cnt[5] = Int32.Parse(R[22].ToString());
                }

                if (String.IsNullOrEmpty((string)R[23]))
                {
                    cnt[6] = 0;
                }
                else
                {
                    cnt[6] = Int32.Parse(R[23].ToString());
                }

                if (String.IsNullOrEmpty((string)R[24]))
                {
                    cnt[7] = 0;
                }
                else
                {
                    cnt[7] = Int32.Parse(R[24].ToString());
                }

                if (String.IsNullOrEmpty((string)R[25]))
                {
                    cnt[8] = 0;
                }
                else
                {
                    cnt[8] = Int32.Parse(R[25].ToString());
                }

                if (String.IsNullOrEmpty((string)R[26]))
                {
                    cnt[9] = 0;
                }
                else
                {
                    cnt[9] = Int32.Parse(R[26].ToString());
                }

                if (String.IsNullOrEmpty((string)R[27]))
                {
                    cnt[10] = 0;
                }
                else
                {
                    cnt[10] = Int32.Parse(R[27].ToString());
                }

                if (String.IsNullOrEmpty((string)R[28]))
                {
                    cnt[11] = 0;
                }
                else
                {
                    cnt[11] = Int32.Parse(R[28].ToString());
                }

                if (String.IsNullOrEmpty((string)R[29]))
                {
                    cnt[12] = 0;
                }
                else
                {
                    cnt[12] = Int32.Parse(R[29].ToString());
                }

                if (String.IsNullOrEmpty((string)R[30]))
                {
                    cnt[13] = 0;
                }
                else
                {
                    cnt[13] = Int32.Parse(R[30].ToString());
                }

                if (String.IsNullOrEmpty((string)R[31]))
                {
                    cnt[14] = 0;
                }
                else
                {
                    cnt[14] = Int32.Parse(R[31].ToString());
                }

                if (String.IsNullOrEmpty((string)R[32]))
                {
                    cnt[15] = 0;
                }
                else
                {
                    cnt[15] = Int32.Parse(R[32].ToString());
                }

                if (String.IsNullOrEmpty((string)R[33]))
                {
                    cnt[16] = 0;
                }
                else
                {
                    cnt[16] = Int32.Parse(R[33].ToString());
                }

                if (String.IsNullOrEmpty((string)R[34]))
                {
                    cnt[17] = 0;
                }
                else
                {
                    cnt[17] = Int32.Parse(R[34].ToString());
                }

                if (String.IsNullOrEmpty((string)R[35]))
                {
                    cnt[18] = 0;
                }
                else
                {
                    cnt[18] = Int32.Parse(R[35].ToString());
                }

                if (String.IsNullOrEmpty((string)R[36]))
                {
                    cnt[19] = 0;
                }
                else
                {
                    cnt[19] = Int32.Parse(R[36].ToString());
                }

                if (String.IsNullOrEmpty((string)R[37]))
                {
                    cnt[20] = 0;
                }
                else
                {
                    cnt[20] = Int32.Parse(R[37].ToString());
                }

                if (String.IsNullOrEmpty((string)R[38]))
                {
                    cnt[21] = 0;
                }
                else
                {
                    cnt[21] = Int32.Parse(R[38].ToString());
                }

                if (String.IsNullOrEmpty((string)R[39]))
                {
                    cnt[22] = 0;
                }
                else
                {
                    cnt[22] = Int32.Parse(R[39].ToString());
                }

                if (String.IsNullOrEmpty((string)R[40]))
                {
                    cnt[23] = 0;
                }
                else
                {
                    cnt[23] = Int32.Parse(R[40].ToString());
                }

                if (String.IsNullOrEmpty((string)R[41]))
                {
                    cnt[24] = 0;
                }
                else
                {
                    cnt[24] = Int32.Parse(R[41].ToString());
                }

                if (String.IsNullOrEmpty((string)R[42]))
                {
                    cnt[25] = 0;
                }
                else
                {
                    cnt[25] = Int32.Parse(R[42].ToString());
                }

                if (String.IsNullOrEmpty((string)R[43]))
                {
                    cnt[26] = 0;
                }
                else
                {
                    cnt[26] = Int32.Parse(R[43].ToString());
                }

                if (String.IsNullOrEmpty((string)R[44]))
                {
                    cnt[27] = 0;
                }
                else
                {
                    cnt[27] = Int32.Parse(R[44].ToString());
                }

                if (String.IsNullOrEmpty((string)R[45]))
                {
                    cnt[28] = 0;
                }
                else
                {
                    cnt[28] = Int32.Parse(R[45].ToString());
                }

                if (String.IsNullOrEmpty((string)R[46]))
                {
                    cnt[29] = 0;
                }
                else
                {
                    cnt[29] = Int32.Parse(R[46].ToString());
                }

                if (String.IsNullOrEmpty((string)R[47]))
                {
                    cnt[30] = 0;
                }
                else
                {
                    cnt[30] = Int32.Parse(R[47].ToString());
                }

                if (String.IsNullOrEmpty((string)R[48]))
                {
                    cnt[31] = 0;
                }
                else
                {
                    cnt[31] = Int32.Parse(R[48].ToString());
                }

                if (String.IsNullOrEmpty((string)R[49]))
                {
                    cnt[32] = 0;
                }
                else
                {
                    cnt[32] = Int32.Parse(R[49].ToString());
                }

                if (String.IsNullOrEmpty((string)R[50]))
                {
                    cnt[33] = 0;
                }
                else
                {
                    cnt[33] = Int32.Parse(R[50].ToString());
                }

                if (String.IsNullOrEmpty((string)R[51]))
                {
                    cnt[34] = 0;
                }
                else
                {
                    cnt[34] = Int32.Parse(R[51].ToString());
                }

                if (String.IsNullOrEmpty((string)R[52]))
                {
                    cnt[35] = 0;
                }
                else
                {
                    cnt[35] = Int32.Parse(R[52].ToString());
                }

                if (String.IsNullOrEmpty((string)R[53]))
                {
                    cnt[36] = 0;
                }
                else
                {
                    cnt[36] = Int32.Parse(R[53].ToString());
                }

                if (String.IsNullOrEmpty((string)R[54]))
                {
                    cnt[37] = 0;
                }
                else
                {
                    cnt[37] = Int32.Parse(R[54].ToString());
                }

                if (String.IsNullOrEmpty((string)R[55]))
                {
                    cnt[38] = 0;
                }
                else
                {
                    cnt[38] = Int32.Parse(R[55].ToString());
                }

                if (String.IsNullOrEmpty((string)R[56]))
                {
                    cnt[39] = 0;
                }
                else
                {
                    cnt[39] = Int32.Parse(R[56].ToString());
                }

                if (String.IsNullOrEmpty((string)R[57]))
                {
                    cnt[40] = 0;
                }
                else
                {
                    cnt[40] = Int32.Parse(R[57].ToString());
                }

                if (String.IsNullOrEmpty((string)R[58]))
                {
                    cnt[41] = 0;
                }
                else
                {
                    cnt[41] = Int32.Parse(R[58].ToString());
                }

                if (String.IsNullOrEmpty((string)R[59]))
                {
                    cnt[42] = 0;
                }
                else
                {
                    cnt[42] = Int32.Parse(R[59].ToString());
                }

                if (String.IsNullOrEmpty((string)R[60]))
                {
                    cnt[43] = 0;
                }
                else
                {
                    cnt[43] = Int32.Parse(R[60].ToString());
                }

                if (String.IsNullOrEmpty((string)R[61]))
                {
                    cnt[44] = 0;
                }
                else
                {
                    cnt[44] = Int32.Parse(R[61].ToString());
                }

                if (String.IsNullOrEmpty((string)R[62]))
                {
                    cnt[45] = 0;
                }
                else
                {
                    cnt[45] = Int32.Parse(R[62].ToString());
                }

                if (String.IsNullOrEmpty((string)R[63]))
                {
                    cnt[46] = 0;
                }
                else
                {
                    cnt[46] = Int32.Parse(R[63].ToString());
                }

                if (String.IsNullOrEmpty((string)R[64]))
                {
                    cnt[47] = 0;
                }
                else
                {
                    cnt[47] = Int32.Parse(R[64].ToString());
                }

                if (String.IsNullOrEmpty((string)R[65]))
                {
                    cnt[48] = 0;
                }
                else
                {
                    cnt[48] = Int32.Parse(R[65].ToString());
                }

                if (String.IsNullOrEmpty((string)R[66]))
                {
                    cnt[49] = 0;
                }
                else
                {
                    cnt[49] = Int32.Parse(R[66].ToString());
                }

                if (String.IsNullOrEmpty((string)R[67]))
                {
                    cnt[50] = 0;
                }
                else
                {
                    cnt[50] = Int32.Parse(R[67].ToString());
                }

                if (String.IsNullOrEmpty((string)R[68]))
                {
                    cnt[51] = 0;
                }
                else
                {
                    cnt[51] = Int32.Parse(R[68].ToString());
                }

                if (String.IsNullOrEmpty((string)R[69]))
                {
                    cnt[52] = 0;
                }
                else
                {
                    cnt[52] = Int32.Parse(R[69].ToString());
                }

                if (String.IsNullOrEmpty((string)R[70]))
                {
                    cnt[53] = 0;
                }
                else
                {
                    cnt[53] = Int32.Parse(R[70].ToString());
                }

                if (String.IsNullOrEmpty((string)R[71]))
                {
                    cnt[54] = 0;
                }
                else
                {
                    cnt[54] = Int32.Parse(R[71].ToString());
                }

                if (String.IsNullOrEmpty((string)R[72]))
                {
                    cnt[55] = 0;
                }
                else
                {
                    cnt[55] = Int32.Parse(R[72].ToString());
                }

                if (String.IsNullOrEmpty((string)R[73]))
                {
                    cnt[56] = 0;
                }
                else
                {
                    cnt[56] = Int32.Parse(R[73].ToString());
                }

                if (String.IsNullOrEmpty((string)R[74]))
                {
                    cnt[57] = 0;
                }
                else
                {
                    cnt[57] = Int32.Parse(R[74].ToString());
                }

                if (String.IsNullOrEmpty((string)R[75]))
                {
                    cnt[58] = 0;
                }
                else
                {
                    cnt[58] = Int32.Parse(R[75].ToString());
                }

                if (String.IsNullOrEmpty((string)R[76]))
                {
                    cnt[59] = 0;
                }
                else
                {
                    cnt[59] = Int32.Parse(R[76].ToString());
                }

                if (String.IsNullOrEmpty((string)R[77]))
                {
                    cnt[60] = 0;
                }
                else
                {
                    cnt[60] = Int32.Parse(R[77].ToString());
                }

                if (String.IsNullOrEmpty((string)R[78]))
                {
                    cnt[61] = 0;
                }
                else
                {
                    cnt[61] = Int32.Parse(R[78].ToString());
                }

                if (String.IsNullOrEmpty((string)R[79]))
                {
                    cnt[62] = 0;
                }
                else
                {
                    cnt[62] = Int32.Parse(R[79].ToString());
                }

                if (String.IsNullOrEmpty((string)R[80]))
                {
                    cnt[63] = 0;
                }
                else
                {
                    cnt[63] = Int32.Parse(R[80].ToString());
                }

                if (String.IsNullOrEmpty((string)R[81]))
                {
                    cnt[64] = 0;
                }
                else
                {
                    cnt[64] = Int32.Parse(R[81].ToString());
                }

                if (String.IsNullOrEmpty((string)R[82]))
                {
                    cnt[65] = 0;
                }
                else
                {
                    cnt[65] = Int32.Parse(R[82].ToString());
                }

                if (String.IsNullOrEmpty((string)R[83]))
                {
                    cnt[66] = 0;
                }
                else
                {
                    cnt[66] = Int32.Parse(R[83].ToString());
                }

                if (String.IsNullOrEmpty((string)R[84]))
                {
                    cnt[67] = 0;
                }
                else
                {
                    cnt[67] = Int32.Parse(R[84].ToString());
                }

                if (String.IsNullOrEmpty((string)R[85]))
                {
                    cnt[68] = 0;
                }
                else
                {
                    cnt[68] = Int32.Parse(R[85].ToString());
                }

                if (String.IsNullOrEmpty((string)R[86]))
                {
                    cnt[69] = 0;
                }
                else
                {
                    cnt[69] = Int32.Parse(R[86].ToString());
                }

                if (String.IsNullOrEmpty((string)R[87]))
                {
                    cnt[70] = 0;
                }
                else
                {
                    cnt[70] = Int32.Parse(R[87].ToString());
                }

                if (String.IsNullOrEmpty((string)R[88]))
                {
                    cnt[71] = 0;
                }
                else
                {
                    cnt[71] = Int32.Parse(R[88].ToString());
                }

                if (String.IsNullOrEmpty((string)R[89]))
                {
                    cnt[72] = 0;
                }
                else
                {
                    cnt[72] = Int32.Parse(R[89].ToString());
                }

                if (String.IsNullOrEmpty((string)R[90]))
                {
                    cnt[73] = 0;
                }
                else
                {
                    cnt[73] = Int32.Parse(R[90].ToString());
                }

                if (String.IsNullOrEmpty((string)R[91]))
                {
                    cnt[74] = 0;
                }
                else
                {
                    cnt[74] = Int32.Parse(R[91].ToString());
                }

                if (String.IsNullOrEmpty((string)R[92]))
                {
                    cnt[75] = 0;
                }
                else
                {
                    cnt[75] = Int32.Parse(R[92].ToString());
                }

                if (String.IsNullOrEmpty((string)R[93]))
                {
                    cnt[76] = 0;
                }
                else
                {
                    cnt[76] = Int32.Parse(R[93].ToString());
                }

                if (String.IsNullOrEmpty((string)R[94]))
                {
                    cnt[77] = 0;
                }
                else
                {
                    cnt[77] = Int32.Parse(R[94].ToString());
                }

                if (String.IsNullOrEmpty((string)R[95]))
                {
                    cnt[78] = 0;
                }
                else
                {
                    cnt[78] = Int32.Parse(R[95].ToString());
                }

                if (String.IsNullOrEmpty((string)R[96]))
                {
                    cnt[79] = 0;
                }
                else
                {
                    cnt[79] = Int32.Parse(R[96].ToString());
                }

                if (String.IsNullOrEmpty((string)R[97]))
                {
                    cnt[80] = 0;
                }
                else
                {
                    cnt[80] = Int32.Parse(R[97].ToString());
                }

                if (String.IsNullOrEmpty((string)R[98]))
                {
                    cnt[81] = 0;
                }
                else
                {
                    cnt[81] = Int32.Parse(R[98].ToString());
                }

                if (String.IsNullOrEmpty((string)R[99]))
                {
                    cnt[82] = 0;
                }
                else
                {
                    cnt[82] = Int32.Parse(R[99].ToString());
                }

                if (String.IsNullOrEmpty((string)R[100]))
                {
                    cnt[83] = 0;
                }
                else
                {
                    cnt[83] = Int32.Parse(R[100].ToString());
                }

                if (String.IsNullOrEmpty((string)R[101]))
                {
                    cnt[84] = 0;
                }
                else
                {
                    cnt[84] = Int32.Parse(R[101].ToString());
                }

                if (String.IsNullOrEmpty((string)R[102]))
                {
                    cnt[85] = 0;
                }
                else
                {
                    cnt[85] = Int32.Parse(R[102].ToString());
                }

                if (String.IsNullOrEmpty((string)R[103]))
                {
                    cnt[86] = 0;
                }
                else
                {
                    cnt[86] = Int32.Parse(R[103].ToString());
                }

                if (String.IsNullOrEmpty((string)R[104]))
                {
                    cnt[87] = 0;
                }
                else
                {
                    cnt[87] = Int32.Parse(R[104].ToString());
                }

                if (String.IsNullOrEmpty((string)R[105]))
                {
                    cnt[88] = 0;
                }
                else
                {
                    cnt[88] = Int32.Parse(R[105].ToString());
                }

                if (String.IsNullOrEmpty((string)R[106]))
                {
                    cnt[89] = 0;
                }
                else
                {
                    cnt[89] = Int32.Parse(R[106].ToString());
                }

                if (String.IsNullOrEmpty((string)R[107]))
                {
                    cnt[90] = 0;
                }
                else
                {
                    cnt[90] = Int32.Parse(R[107].ToString());
                }

                if (String.IsNullOrEmpty((string)R[108]))
                {
                    cnt[91] = 0;
                }
                else
                {
                    cnt[91] = Int32.Parse(R[108].ToString());
                }

                if (String.IsNullOrEmpty((string)R[109]))
                {
                    cnt[92] = 0;
                }
                else
                {
                    cnt[92] = Int32.Parse(R[109].ToString());
                }

                if (String.IsNullOrEmpty((string)R[110]))
                {
                    cnt[93] = 0;
                }
                else
                {
                    cnt[93] = Int32.Parse(R[110].ToString());
                }

                if (String.IsNullOrEmpty((string)R[111]))
                {
                    cnt[94] = 0;
                }
                else
                {
                    cnt[94] = Int32.Parse(R[111].ToString());
                }

                if (String.IsNullOrEmpty((string)R[112]))
                {
                    cnt[95] = 0;
                }
                else
                {
                    cnt[95] = Int32.Parse(R[112].ToString());
                }

                this.startMonthBlkID = (string)R[113];
                this.startDateBlkID = (string)R[114];
                if (String.IsNullOrEmpty((string)R[115]))
                {
                    this.totHrsInBlk = 0;
                }
                else
                {
                    this.totHrsInBlk = Int32.Parse(R[115].ToString());
                }
                this.filler = "";
                this.CntSource = "";
                this.FWver = "";
                // Only a file with exactly 119 columns supplies CntSource and FWver. Any other
                // width leaves both blank, so the version check in ProcessIncomingFile is skipped
                // and the count source is stored empty.
                if (MaxColIncoming == 119)
                {
                    if (String.IsNullOrEmpty((string)R[117]))
                    {
                        this.CntSource = "";
                    }
                    else
                    {
                        this.CntSource = (string)R[117];
                    }
                    if (String.IsNullOrEmpty((string)R[118]))
                    {
                        this.FWver = "";
                    }
                    else
                    {
                        this.FWver = R[118].ToString();
                    }
                }
            }
        }

        public ImportMIFmt() { }

        /// <summary>
        /// Import incoming count file
        /// <param name="_IncomingFile">Incoming file location</param>
        /// <returns>bool</returns>
        /// </summary>
        public bool ProcessIncomingFile(string _IncomingFile, string _FWversion, bool _headerChecked, out bool _ShowBadFmtMsg, out int _TotBadRows, out int _TotCntsAdded)
        {
            // Returns false with _ShowBadFmtMsg set when the first row fails the format checks.
            // Returns true after the whole file has been processed. _TotCntsAdded is -99 only for
            // a FWver mismatch. Any exception during the run is rethrown as a
            // TrafficCountException carrying the full text of the original.
            try
            {
                // The out parameters are assigned first so that every early return below leaves
                // them defined. The real totals are copied into them only at the end of a
                // successful run.
                _FWver = _FWversion;
                csvString = CSV_HEADER;
                _ShowBadFmtMsg = false;
                _TotBadRows = 0;
                _TotCntsAdded = 0;

                DataTable dtIncoming;

                // The parser is disposed once the whole file is in dtIncoming, so the rest of the
                // run works only on the in-memory table.
                using (DALRINOR.Common.PCL.TextFileParser var = new DALRINOR.Common.PCL.TextFileParser(_IncomingFile))
                {
                    var.ColumnDelimiter = ',';
                    // With _headerChecked, the first line is taken as captions. Otherwise it is
                    // parsed as data, and if it holds captions, the probe below fails on it and
                    // the file is reported as bad format.
                    if (_headerChecked)
                    {
                        var.FirstRowHasHeader = true;   //changed in spreadsheet build 20140818
                    }
                    else
                    {
                        var.FirstRowHasHeader = false;
                    }

                    dtIncoming = var.GetDataTable();
                }

                ParsedData testcolumns;
                try
                {
                    // The first data row is used as a format probe, so an empty file fails here
                    // and is reported as bad format rather than imported.
                    testcolumns = new ParsedData(dtIncoming.Rows[0], dtIncoming.Columns.Count);
                }
                catch (Exception)
                {
                    _ShowBadFmtMsg = true;
                     return false;
                }
                // A day of week outside 1–7 means the columns are not laid out as this parser
                // expects.
                if ((testcolumns.DayOfWk < 1) || (testcolumns.DayOfWk > 7))
                {
                    _ShowBadFmtMsg = true;
                    return false;
                }

                // Check if data older than TrafLink IV
                if (testcolumns.StartHour < 100)
                {
                    // A start hour below 100 would also give Interval_FullHour a negative first
                    // slot index.
                    _ShowBadFmtMsg = true;
                    return false;
                }

                // A blank FWver in the first row skips this check. Later rows are never compared.
                if (testcolumns.FWver != "")
                {
                    if (testcolumns.FWver != _FWver)
                    {
                        _TotCntsAdded = -99;
                        _ShowBadFmtMsg = true;
                        return false;
                    }
                }

                // prno and mp remember the PR number and milepoint of the current group. The value
                // -7 matches no accepted row, because rows with PRNo below 1 or a negative
                // milepoint are rejected first. cntr holds the ID of the count that continuation
                // rows are added to.
                int StationID = 0, cntr = 0, prno = -7; // Fix Bug 20151021-arc-0237 Incoming traffic counts created a recored in the TCOUNT_StationCount table even if no traffic count information is in it.
                decimal mp = -7;
                // SumNeedsUpd marks a group whose summary is still unsaved. UpdHrsOnly marks a
                // group that reuses an existing count, so that UpdateSummary only adds hours to
                // it.
                bool SumNeedsUpd = false;
                bool UpdHrsOnly = false;

                // Date of the latest row added to the current group. A row continues the group
                // only when its date is exactly one day later than this value.
                DateTime dtReferenceStartDate = DateTime.Parse("1950/01/01");
                // Seeded from the first row so that UpdateSummary always has a row to read. It is
                // replaced each time a station lookup succeeds, so it holds the row that opened
                // the current group, not the last one added.
                ParsedData prevData = new ParsedData(dtIncoming.Rows[0], dtIncoming.Columns.Count);
                foreach (DataRow item in dtIncoming.Rows)
                {
                    var data = new ParsedData(item, dtIncoming.Columns.Count);
                    // A row without a usable PR number or milepoint is logged and skipped, and any
                    // pending summary is saved first. prno and mp are left unchanged, so a
                    // following row for the same location on the next day still continues the
                    // group.
                    if (((data.PRNo < 1) || (data.PR_MP < 0))) // fix bug 20150820b - bad counts - [20160218-arc-0090]
                    {
                        BadData(data, PR_MP_MISSING);
                        if (SumNeedsUpd)
                        {
                            UpdateSummary(prevData, ref SumNeedsUpd, ref UpdHrsOnly);
                        }
                        continue;
                    }

                    // A row continues the current group when it has the same PR and milepoint. It
                    // is added to count cntr with no station lookup only if its date also falls on
                    // the day after dtReferenceStartDate.
                    if (prno == data.PRNo && mp == data.PR_MP)
                    {
                        //Same uproute ID, contign update hrs until next uproute reached.
                        //update hrs

                        DateTime dd1 = DateTime.Parse(data.Month.ToString() + "/" + data.Day.ToString() + "/" + data.Year.ToString());
                        // The date is rebuilt as month/day/year text, so DateTime.Parse must read
                        // it month-first under the current culture. Rows for consecutive days at
                        // one location form one count, while a gap of two days falls through to a
                        // fresh lookup and a new group.
                        if (dd1 == dtReferenceStartDate.AddDays(1).Date)
                        {
                            InsertCounts(StationID, cntr, DateTime.Parse(data.Month.ToString() + "/" + data.Day.ToString() + "/" + data.Year.ToString()), data);
                            dtReferenceStartDate = DateTime.Parse(data.Month.ToString() + "/" + data.Day.ToString() + "/" + data.Year.ToString());
                            continue;
                        }
                    }
                    // Any row reaching here starts a new group. The location is recorded, and the
                    // previous group's summary is saved before _Count is replaced.
                    prno = data.PRNo;
                    mp = data.PR_MP;

                    if (SumNeedsUpd)
                    {
                        UpdateSummary(prevData, ref SumNeedsUpd, ref UpdHrsOnly);
                    }

                    // The station must match PRNo and the milepoint rounded to three places
                    // exactly once. Zero matches or several matches reject the row.
                    DataTable dt = DALUtils.Inline.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                                   "SELECT ID FROM [TCOUNT_Station] WHERE PRNo = " + data.PRNo + " AND MP = " + Decimal.Round(data.PR_MP, 3),
                                                                   null);
                    try
                    {
                        if (dt.Rows.Count == 1)
                        {
                            StationID = (int)dt.Rows[0]["ID"];

                            var startDate = DateTime.Parse(data.Month.ToString() + "/" + data.Day.ToString() + "/" + data.Year.ToString());
                            // startTime combines the row date with StartHour through FormatDate.
                            // For example, StartHour 1300 gives that date at 13:00.
                            DateTime startTime = FormatDate(startDate, data.StartHour.ToString());

                            // Looks for an existing count at this station with the same start
                            // time, interval, direction and source, using fixed count type and
                            // counter type values.
                            using (DataTable dtTrafCount = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
                                           "TCOUNT_GetStationCountByImportInterval",
                                           "@StationID", StationID,
                                           "@StartTime", startTime,
                                           "@Interval_in", data.hr15,
                                           "@CountLane_in", data.Direction,
                                           "@CountType", 1,
                                           "@CounterType", 2,
                                           "@Source", data.CntSource))
                            {
                                switch (dtTrafCount.Rows.Count)
                                {
                                    // With no match, a new count record is created, the row's
                                    // details go under it, and UpdateSummary later fills all its
                                    // summary fields. StartTime is set only on this path, and only
                                    // this path reaches the duration step in UpdateSummary.
                                    case 0:
                                        _Count = new StationSummaryCount(StationID, Utils.AddNewCount(StationID));
                                        _Count.StartTime = startTime;
                                        InsertCounts(StationID, _Count.ID, startDate, data);
                                        SumNeedsUpd = true;
                                        dtReferenceStartDate = startDate.Date;
                                        cntr = _Count.ID;
                                        break;
                                    // With one match, the details go under the existing count, and
                                    // UpdHrsOnly makes UpdateSummary only add the new hours to its
                                    // total. Detail rows already present are skipped by the
                                    // interval methods, so importing the same rows again adds no
                                    // details.
                                    case 1:
                                        _Count = new StationSummaryCount(StationID, (int)dtTrafCount.Rows[0]["ID"]);
                                        InsertCounts(StationID, (int)dtTrafCount.Rows[0]["ID"], startDate, data);
                                        UpdHrsOnly = true;
                                        SumNeedsUpd = true;
                                        dtReferenceStartDate = startDate.Date;
                                        cntr = (int)dtTrafCount.Rows[0]["ID"];
                                        break;
                                    // With several matches, the row is logged and nothing is
                                    // stored for it.
                                    default:
                                        //this is unexpected
                                        BadData(data, MULTIPLE_VOLHIST);
                                        break;
                                }

                                prevData = data;
                            }
                        }
                        else
                        {
                            // Resetting the location makes the next row do a fresh station lookup,
                            // even if it has the same PR and milepoint.
                            prno = -7;
                            mp = -7;
                            if (dt.Rows.Count < 1)
                            {
                                BadData(data, NO_STATION);
                            }
                            else
                            {
                                //this is unexpected
                                BadData(data, MULTIPLE_STATIONS);
                            }
                        }
                    }
                    finally
                    {
                        if (dt != null) { dt.Dispose(); }
                    }
                }

                // The last group has no following row to trigger its summary, so it is saved here.
                if (SumNeedsUpd)
                {
                    UpdateSummary(prevData, ref SumNeedsUpd, ref UpdHrsOnly);
                }

                // csvString always begins with the header, so this file is written on every run
                // that reaches this point, even when no row was rejected.
                if (!(string.IsNullOrEmpty(csvString)))
                {
                    //Folder of the incoming file
                    string s = String.Empty;
                    // Scans backward for the last backslash and keeps the path before it, so the
                    // CSV lands in the input file's folder. A path with no backslash leaves s
                    // empty.
                    for (int i = _IncomingFile.Length; i > 0; i--)
                    {
                        if (_IncomingFile.Substring(i - 1,1) == @"\")
                        {
                            s = _IncomingFile.Substring(0,i - 1);
                            i=0;
                        }
                    }
                    // The time stamp is month_day_year_hour_minute without zero padding. Two runs
                    // in the same minute build the same name, and WriteAllText replaces the
                    // earlier file.
                    string currentSaveTime = "" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString();
                    System.IO.File.WriteAllText(s + "\\TrafficCountsNotImported_" + currentSaveTime + ".csv", csvString);
                }
            }
            catch (Exception err)
            {
                throw new TrafficCountException(err.ToString());
            }

            // Totals come from the instance fields, which the interval methods and BadData updated
            // during the run.
            _TotBadRows = _TotalBadRows;
            _TotCntsAdded = _TotalCountsAdded;
            return true;
        }

        /// <summary>
        /// Format Date and Time to Datetime
        /// <param name="StartDateIN">Start Date</param>
        /// <param name="Time">Time Count took place</param>
        /// <returns>DateTime</returns>
        /// </summary>
        private DateTime FormatDate(DateTime StartDateIN, string Time)
        {
            // Turns a time written as HHMM digits, possibly with leading zeros dropped, into an
            // offset added to the date. For example, "1345" gives 13:45, "945" gives 09:45, "45"
            // gives 00:45, "5" gives 00:05, and an empty string gives midnight. Four digits that
            // are not a valid clock time make Convert.ToDateTime throw.
            TimeSpan TimeHour = Convert.ToDateTime("00:00").TimeOfDay;
            if (Time.ToString().Length == 4)
            {

                // "2400" becomes midnight of the next day. Only the local copy of the date
                // advances, because DateTime is a value type and the caller's variable is
                // unaffected.
                if (Time.ToString() == "2400")
                {
                    Time = "0000";
                    StartDateIN = StartDateIN.AddDays(1);
                }


                TimeHour = Convert.ToDateTime(Time.ToString().Substring(0, 2) + ":" + Time.ToString().Substring(2, 2)).TimeOfDay;
            }
            else if (Time.ToString().Length == 3)
            {
                TimeHour = Convert.ToDateTime(Time.ToString().Substring(0, 1) + ":" + Time.ToString().Substring(1, 2)).TimeOfDay;

            }
            else if (Time.ToString().Length == 2)
            {
                TimeHour = Convert.ToDateTime("00:" + Time.ToString().Substring(0, 2)).TimeOfDay;
            }
            else if (Time.ToString().Length > 0)
            {
                TimeHour = Convert.ToDateTime("00:0" + Time.ToString().Substring(0, 1)).TimeOfDay;
            }

            DateTime TimeCountStarted = StartDateIN + TimeHour;

            return TimeCountStarted;
        }

        /// <summary>
        /// Update the Station Count summary record
        /// when uproute has changed.
        /// <param name="data">Last parsed row of the count</param>
        /// <param name="SumNeedsUpd">Summary needs update flag</param>
        /// <param name="UpdHrsOnly">Only add counted hours</param>
        /// </summary>
        private void UpdateSummary(ParsedData data, ref bool SumNeedsUpd, ref bool UpdHrsOnly)
        {
            // Saves the summary of the group just finished, using data for the direction, lane of
            // travel and source. It ends by clearing _TotalStnCntHrs and both flags, the flags
            // through the ref parameters, so the caller's next group starts from zero.
            try
            {
                // For a reused count, only the new hours are added. When nothing new was inserted,
                // the count is not saved at all.
                if (UpdHrsOnly)
                {
                    if (_TotalStnCntHrs > 0)
                    {
                        _Count.TrafficCount += _TotalStnCntHrs;
                        _Count.Save();
                    }
                }
                else
                {
                    // A new count gets its type and counter type from fixed lookup IDs. The file's
                    // direction and lane codes are translated into lookup IDs, with unknown codes
                    // mapped to 0.
                    _Count.CounterType = Lookups.CounterTypeLookup.GetByID(2);
                    _Count.CountType = Lookups.CountTypeLookup.GetByID(1);

                    short intDirection;
                    // Direction codes may come with or without a leading zero, and both spellings
                    // give the same ID.
                    switch (data.Direction)
                    {
                        case "09":
                        case "9":
                            intDirection = 1;
                            break;
                        case "01":
                        case "1":
                            intDirection = 2;
                            break;
                        case "05":
                        case "5":
                            intDirection = 3;
                            break;
                        case "03":
                        case "3":
                            intDirection = 4;
                            break;
                        case "07":
                        case "7":
                            intDirection = 5;
                            break;
                        default:
                            intDirection = 0;
                            break;
                    }
                    _Count.LaneCounted = Lookups.CountLaneLookup.GetByID( intDirection );

                    short intLaneOfTravel;
                    // Lane of travel "0" through "8" maps to IDs 1 through 9. The same translation
                    // is used in BadData.
                    switch (data.LaneOfTravel)
                    {
                        case "0":
                            intLaneOfTravel = 1;
                            break;
                        case "1":
                            intLaneOfTravel = 2;
                            break;
                        case "2":
                            intLaneOfTravel = 3;
                            break;
                        case "3":
                            intLaneOfTravel = 4;
                            break;
                        case "4":
                            intLaneOfTravel = 5;
                            break;
                        case "5":
                            intLaneOfTravel = 6;
                            break;
                        case "6":
                            intLaneOfTravel = 7;
                            break;
                        case "7":
                            intLaneOfTravel = 8;
                            break;
                        case "8":
                            intLaneOfTravel = 9;
                            break;
                        default:
                            intLaneOfTravel = 0;
                            break;
                    }
                    _Count.LaneOfTravel = Lookups.CountLaneOfTravelLookup.GetByID( intLaneOfTravel );
                    _Count.TrafficCount = _TotalStnCntHrs;
                    _Count.Source = data.CntSource;

                    // Duration comes from the span between StartTime, set when the count was
                    // created, and EndTime, last set by InsertCounts for the group's final row.
                    TimeSpan tsDuration;
                    tsDuration = _Count.EndTime - _Count.StartTime;

                    //Check Duration
                    if (tsDuration.ToString().Length < 9)
                    {
                        // Under one day, TimeSpan text is hh:mm:ss, eight characters, so this
                        // branch handles shorter spans. An hour part of 0 or 1 gets ID 1 and
                        // anything longer gets ID 2. For example, 01:45:00 gives ID 1 and 05:00:00
                        // gives ID 2.
                        if (tsDuration.Hours == 0 || tsDuration.Hours == 1)
                        {
                            _Count.Duration = Lookups.CountDurationLookup.GetByID( 1 );
                        }
                        else
                        {
                            _Count.Duration = Lookups.CountDurationLookup.GetByID(2);
                        }
                    }
                    else
                    {
                        // From one day on, the text is d.hh:mm:ss, and characters 2–3 are the
                        // hours when the day count is a single digit. A span with 23 hours over
                        // whole days is raised a full day, so 1.23:45:00 becomes 2.23:45:00 and
                        // gets ID 3. The leading digit then picks the ID, from 1 giving 2 up to 7
                        // giving 8, and anything else gives 0.
                        if (tsDuration.ToString().Substring(2, 2) == "23")
                        {
                            TimeSpan tsAdd = new TimeSpan(1, 0, 0, 0);
                            tsDuration = tsDuration.Add(tsAdd);
                        }
                        switch (tsDuration.ToString().Substring(0, 1))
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

                _TotalStnCntHrs = 0;
                SumNeedsUpd = false;
                UpdHrsOnly = false;
            }
            catch (Exception err)
            {
                throw new TrafficCountException(err.ToString());
            }
        }

        /// <summary>
        /// Insert Counts
        /// <param name="StationID">Station</param>
        /// <param name="StationCountID">Station Count</param>
        /// <param name="StartDate">Start Date</param>
        /// <param name="ParsedDataRow">Row of counts</param>
        /// </summary>
        private void InsertCounts(int StationID, int StationCountID, DateTime StartDate, ParsedData ParsedDataRow)
        {
            // Stores one row's counts through the interval method matching hr15 and, when _Count
            // is set, records the interval on it. StartDate is passed by reference, so if the last
            // stored slot is 2400, the date has already moved to the next day when the end time is
            // set. With no nonzero slot, or an hr15 outside 1–4, the end time becomes midnight of
            // StartDate.
            try
            {
                string EndTime="0000";
                switch (ParsedDataRow.hr15)
                {
                    // Each case passes the interval code that both the hours lookup and
                    // _Count.Interval use. Hourly and six-hour rows share the full-hour walk and
                    // differ only in that code.
                    case 1:        //hourly
                        EndTime = Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 5);
                        if (_Count != null)
                        {
                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(5);
                        }
                        break;
                    case 2:        //15 min
                        EndTime = Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 3);
                        if (_Count != null)
                        {
                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(3);
                        }
                        break;
                    case 3:        //30 min
                        EndTime = Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 4);
                        if (_Count != null)
                        {
                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(4);
                        }
                        break;
                    case 4:        //6 hr
                        EndTime = Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 6);
                        if (_Count != null)
                        {
                            _Count.Interval = Lookups.CountIntervalLookup.GetByID(6);
                        }
                        break;
                }

                // Every row of a group calls this, so _Count's end time ends up at the last
                // nonzero slot of the group's latest row.
                if (_Count != null)
                {
                    _Count.EndTime = FormatDate(StartDate, EndTime);
                }
            }
            catch (Exception err)
            {
                throw new TrafficCountException(err.ToString());
            }
        }

        /// <summary>
        /// Record when interval is 6hr or 24hr
        /// <param name="StationID">Station</param>
        /// <param name="StationCountID">Station Count</param>
        /// <param name="StartDate">Start Date</param>
        /// <param name="row">Row of counts</param>
        /// <param name="RS_IntervalCode">Enum Value ref zlkTCOUNT_Hours table</param>
        /// <returns>End time</returns>
        /// </summary>
        private string Interval_FullHour(int StationID, int StationCountID, ref DateTime StartDate, ParsedData row, int RS_IntervalCode)
        {
            // Walks the row one hour at a time from StartHour, reading every fourth slot. It
            // creates a detail record for each nonzero count whose hour code exists and has no
            // detail yet, and returns the four-digit time of the last slot stored.
            string EndTime = "";
            try
            {
                short RS_CountHour = 0;

                int ct = row.StartHour;
                // The start slot is the last quarter of the start hour. StartHour 100 gives i = 3
                // with ct = 100, then i = 7 with ct = 200, up to i = 95 with ct = 2400. Integer
                // division drops any minutes from the slot index, while ct keeps them. A StartHour
                // below 100 gives i = -1, and the read throws.
                for (int i = (row.StartHour / 100 * 4) - 1; i < 96; i = i + 4)
                {
                    int count = row.cnt[i];
                    // A zero count creates no record and does not move EndTime.
                    if (count != 0)
                    {
                        EndTime = ct.ToString();
                        // 2400 is stored as 0000 on the following day, and the change to StartDate
                        // reaches InsertCounts through the ref parameter.
                        if (ct.ToString() == "2400")
                        {
                            EndTime = "0000";
                            StartDate = StartDate.AddDays(1);
                        }
                        else if (ct.ToString().Length == 3)
                        {
                            EndTime = "0" + ct.ToString();
                        }

                        // The hours lookup turns the interval code and four-digit time into the
                        // hour code stored on the detail. A time with no code is skipped without
                        // any record of it.
                        using (DataTable dt = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode", "@RS_IntervalCode", RS_IntervalCode, "@StartHour", EndTime))
                        {

                            if (dt.Rows.Count > 0)
                            {
                                RS_CountHour = (short)dt.Rows[0]["Code"];
                                using (DataTable dtStationDetails = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                                                 "TCOUNT_GetStationCountDetailItem",
                                                                                 "@StationID", StationID,
                                                                                 "@StationCountID", StationCountID,
                                                                                 "@CountDate", StartDate,
                                                                                 "@CountHour", RS_CountHour))
                                {

                                    // A detail already stored for this station, count, date and
                                    // hour is left as it is and not counted, so the totals reflect
                                    // only new records.
                                    if (dtStationDetails.Rows.Count == 0)
                                    {
                                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, RS_CountHour, count);
                                        _TotalStnCntHrs = _TotalStnCntHrs + count;
                                        _TotalCountsAdded++;
                                    }
                                }
                            }
                        }
                    }
                    ct = ct + 100;
                }
                return EndTime;
            }
            catch (Exception err)
            {
                EndTime = "0000";
                throw new TrafficCountException(err.ToString());
            }
        }

        /// <summary>
        /// Record when interval is 30min or 15min
        /// <param name="StationID">Station</param>
        /// <param name="StationCountID">Station Count</param>
        /// <param name="StartDate">Start Date</param>
        /// <param name="row">Row of counts</param>
        /// <param name="RS_IntervalCode">Enum Value ref zlkTCOUNT_Hours table</param>
        /// <returns>End time</returns>
        /// </summary>
        private string Interval_Minutes(int StationID, int StationCountID, ref DateTime StartDate, ParsedData row, int RS_IntervalCode)
        {
            // Walks the row slot by slot in 15-minute steps from StartHour, storing each nonzero
            // count the same way Interval_FullHour does. Thirty-minute rows use the same walk and
            // differ only in the interval code. Returns the four-digit time of the last slot
            // stored.
            string EndTime = "";
            try
            {
                short RS_CountHour;

                int ct = row.StartHour;
                // Start slot = hours×4 − 1, plus one per quarter past the hour. For StartHour
                // 1345, 13×4 − 1 = 51, plus 3 for "45", gives slot 54 paired with ct = 1345. A
                // minute part other than 15, 30 or 45 adds nothing, so 1300 starts at slot 51.
                int Starting15minCNTCycles = row.StartHour / 100 * 4 - 1;
                int hr =  row.StartHour % 100;
                string strMin = hr.ToString();
                switch (strMin)
                {
                    case "15":
                    	Starting15minCNTCycles++ ;
                        break;
                    case "30":
                        Starting15minCNTCycles = Starting15minCNTCycles + 2;
                        break;
                    case "45":
                    	Starting15minCNTCycles = Starting15minCNTCycles + 3;
                        break;
                  }

                // Start hours of 100 or less begin at slot 0 with ct = 15, so a 0100 start is read
                // from the first slot of the day rather than from slot 3.
                if (row.StartHour <= 100)
                {
                    Starting15minCNTCycles = 0;
                    ct = 15;
                }

                for (int i = Starting15minCNTCycles; i < 96; i++)
                {
                    int count = row.cnt[i];
                    if (count != 0)
                    {
                        // ct is padded to four digits for the lookup: 945 becomes 0945 and 15
                        // becomes 0015, while 2400 becomes 0000 on the next day.
                        EndTime = ct.ToString();
                        if (ct.ToString() == "2400")
                        {
                            EndTime = "0000";
                            StartDate = StartDate.AddDays(1);
                        }
                        else if (ct.ToString().Length == 3)
                        {
                            EndTime = "0" + ct.ToString();
                        }
                        else if (ct.ToString().Length == 2)
                        {
                            EndTime = "00" + ct.ToString();
                        }
                        else if (ct.ToString().Length == 1)
                        {
                            EndTime = "000" + ct.ToString();
                        }

                        using (DataTable dt = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode", "@RS_IntervalCode", RS_IntervalCode, "@StartHour", EndTime))
                        {
                            if (dt.Rows.Count > 0)
                            {
                                RS_CountHour = (short)dt.Rows[0]["Code"];
                                using (DataTable dtStationDetails = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                                                 "TCOUNT_GetStationCountDetailItem",
                                                                                 "@StationID", StationID,
                                                                                 "@StationCountID", StationCountID,
                                                                                 "@CountDate", StartDate,
                                                                                 "@CountHour", RS_CountHour))
                                {
                                    if (dtStationDetails.Rows.Count == 0)
                                    {
                                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, RS_CountHour, count);
                                        _TotalStnCntHrs = _TotalStnCntHrs + count;
                                        _TotalCountsAdded++;
                                    }
                                }
                            }
                        }
                    }
                    // After adding 15, a minute part of 60 is carried into the hour: 1345 + 15 =
                    // 1360 becomes 1400, 945 + 15 becomes 1000, and 45 + 15 becomes 100.
                    ct = ct + 15;
                    if ((ct.ToString().Length == 4 && ct.ToString().Substring(2, 2) == "60") || (ct.ToString().Length == 3 && ct.ToString().Substring(1, 2) == "60") || (ct.ToString().Length == 2 && ct.ToString().Substring(0, 2) == "60"))
                    {
                        ct = ct + 40;
                    }
                }
                return EndTime;
            }
            catch (Exception err)
            {
                EndTime = "0000";
                throw new TrafficCountException(err.ToString());
            }
        }

        /// <summary>
        /// Create String (csv) of uncounted rows
        /// <param name="row">parsed data</param>
        /// <param name="reason">error msgs</param>
        /// </summary>
        private void BadData(ParsedData row, string reason)
        {
            // Appends one CSV line for a rejected row and counts it. The interval, direction and
            // lane of travel codes are translated with the same mappings as the import, then
            // replaced by their descriptions from the lookup tables.
            int ICode = 0;
            string interval = "";
            string travel = "";
            // hr15 values outside 1–4 leave ICode at 0.
            switch (row.hr15)
            {
                case 1:
                    ICode = 5;  //StationHour
                    break;
                case 2:
                    ICode = 3;  //"Station15min";
                    break;
                case 3:
                    ICode = 4;  //"Station30min";
                    break;
                case 4:
                    ICode = 6;  //"Station6Hr";
                    break;
            }

            int LaneTrav_IN;

            // A blank or non-numeric lane of travel is treated as out of range and gives code 0.
            if (!int.TryParse(row.LaneOfTravel, out LaneTrav_IN))
                LaneTrav_IN = -1;
            // Lane of travel 0–8 becomes code 1–9, matching UpdateSummary. Anything else becomes
            // 0.
            if (LaneTrav_IN >= 0 && LaneTrav_IN <= 8)
            {
                LaneTrav_IN++;
            }
            else
            {
                LaneTrav_IN = 0;
            }

            int RS_Lanes;
            string LaneDesc = "";
            switch (row.Direction)
            {
                case "09":
                case "9":
                    RS_Lanes = 1;
                    break;
                case "01":
                case "1":
                    RS_Lanes = 2;
                    break;
                case "05":
                case "5":
                    RS_Lanes = 3;
                    break;
                case "03":
                case "3":
                    RS_Lanes = 4;
                    break;
                case "07":
                case "7":
                    RS_Lanes = 5;
                    break;
                default:
                    RS_Lanes = 0;
                    break;
            }

            // One query reads all three descriptions. If the three codes do not match exactly one
            // combined row, all three descriptions stay empty and the line is still written.
            using (DataTable dtLU = DALUtils.Inline.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT zlkTCOUNT_Intervals.description interval, zlkTCOUNT_LaneOfTravel.description travel, " +
                                                        "zlkTCOUNT_Lanes.description lane " +
                                                        "FROM zlkTCOUNT_Intervals CROSS JOIN " +
                                                        "zlkTCOUNT_LaneOfTravel CROSS JOIN " +
                                                        "zlkTCOUNT_Lanes " +
                                                        "WHERE zlkTCOUNT_Intervals.code = " + ICode.ToString() + " and zlkTCOUNT_LaneOfTravel.code =" + LaneTrav_IN.ToString() + " and zlkTCOUNT_Lanes.code =" + RS_Lanes.ToString(),
                                                    null))
            {
                if (dtLU.Rows.Count == 1)
                {
                    interval = (string)dtLU.Rows[0]["interval"];
                    travel = (string)dtLU.Rows[0]["travel"];
                    LaneDesc = (string)dtLU.Rows[0]["lane"];
                }
            }

            string strNotUploaded = string.Empty;

            // Fields follow CSV_HEADER order. The Dir column gets the lane description found from
            // Direction, and Lane Number gets the lane of travel description.
            strNotUploaded = reason + "," +
                row.StationNumber.ToString() + "," +
                row.PRNo.ToString() + "," +
                row.PR_MP.ToString() + "," +
                row.Year.ToString() + "," +
                row.Month.ToString() + "," +
                row.Day.ToString() + "," +
                row.DayOfWk.ToString() + "," +
                LaneDesc + "," +
                travel + "," +
                row.StartHour.ToString() + "," +
                row.MachineNumber + "," +
                interval;

            csvString = csvString + Environment.NewLine + strNotUploaded;

            _TotalBadRows++;
        }

    }
}
