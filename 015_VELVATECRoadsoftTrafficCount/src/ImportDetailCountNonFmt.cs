/*
 * Imports traffic count rows from a delimited text file into station summary counts and
 * per-interval detail counts, and writes each rejected row to a CSV in the input file's folder.
 * ProcessIncomingFile runs the parser dialog and hands the table to CreateFromImportedTextFile.
 * That method turns each row into a ParsedData, then finds or creates the station by PR number and
 * milepoint. Rows that match an existing count are skipped; for the others it creates a summary
 * count and calls InsertCounts, which hands off to Interval_FullHour or Interval_Minutes to insert
 * one detail per non-zero slot. Each new count is completed by FinalizeCountSet, optionally
 * followed by AddADT, when the next row arrives or after the last row. The methods share _Count,
 * _TotalStnCntHrs, the totals and the rejects buffer through fields, so InsertCounts must run
 * before FinalizeCountSet for the same count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using VELVATEC.Common.DB;
using VELVATEC.Common.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;

using DALRINOR.Common.WinForms;

namespace VELVATEC.Roadsoft.TrafficCount
{
	/// <summary>
	/// Keeps per-import state in fields; nothing here resets the totals or the rejects buffer, so
	/// they keep adding up across calls on one instance.
	/// </summary>
	public class ImportDetailCountNonFmt
	{

		/// <summary>
		/// One imported row converted to typed fields, with the traffic values held in cnt as 96
		/// quarter-hour slots.
		/// </summary>
		private struct ParsedData
		{
			public int      County;
			public string   RestOfCtlSection;
			public decimal  CtlSectionMP;
			public string   StationNumber;
			/// <summary>
			/// -1 when the cell is blank, and the same holds for PR_MP below; the row loop rejects
			/// any negative PR number or milepoint, so 0 stays a usable milepoint.
			/// </summary>
			public int      PRNo;
			public decimal  PR_MP;
			public int      Year;
			public int      Month;
			public int      Day;
			/// <summary>
			/// Only written back out when a row is rejected.
			/// </summary>
			public int      DayOfWk;
			/// <summary>
			/// Kept as text so that both "9" and "09" style codes match the switches in
			/// FinalizeCountSet and BadData.
			/// </summary>
			public string   Direction;
			/// <summary>
			/// A digit from 0 to 8, which is stored as the lookup code one higher.
			/// </summary>
			public string   LaneOfTravel;
			public string   CountType;
			/// <summary>
			/// Interval_FullHour reads this as an hour from 0 to 23, while Interval_Minutes and
			/// FormatDate read it as HHMM digits, so 1345 means 13:45.
			/// </summary>
			public int      StartHour;
			public string	ConstrCode;
			public string	MachineNumber;
			/// <summary>
			/// Interval selector: 1 and 4 are hourly and go through Interval_FullHour; 2 and 3 go
			/// through Interval_Minutes. They map to lookup interval codes 5, 6, 3 and 4 in both
			/// InsertCounts and BadData.
			/// </summary>
			public int		hr15;
			/// <summary>
			/// Slot k is labelled by its end time, 15*(k+1) minutes into the day, so slot 55 is
			/// written as 1400. Hourly rows keep each hour's value in that hour's last slot, 4h+3.
			/// </summary>
			public int[]	cnt;
			public int		totHrsInBlk;
			/// <summary>
			/// Becomes the count's Source and is also part of the duplicate lookup, so rows that
			/// differ only by source become separate counts.
			/// </summary>
			public string	CntSource;
			public string	FWver;

			/// <summary>
			/// Reads cells by fixed position rather than by mapping name: 0 to 16 hold the header
			/// fields, 17 to 112 the counts, then total hours, source and version.
			/// </summary>
			public ParsedData( DataRow R )
			{
				// int.Parse throws on a blank or non-numeric cell. The row loop catches that and
				// writes the raw cell values to the rejects file.
				this.County				= int.Parse(R[0].ToString());
				this.RestOfCtlSection	= (string)R[1];
				// Each (string) cast needs the cell to hold a string, and a DBNull cell throws
				// InvalidCastException. A blank control-section milepoint becomes 0.
				if (string.IsNullOrEmpty((string)R[2]))
					this.CtlSectionMP	= 0;
				else
					this.CtlSectionMP	= decimal.Parse(R[2].ToString());
				this.StationNumber		= (string)R[3];
				if (string.IsNullOrEmpty((string)R[4]))
					this.PRNo			= -1;
				else
					this.PRNo			= int.Parse(R[4].ToString());
				if (string.IsNullOrEmpty((string)R[5]))
					this.PR_MP			= -1;
				else
					this.PR_MP			= decimal.Parse(R[5].ToString());
				this.Year				= int.Parse(R[6].ToString());
				this.Month				= int.Parse(R[7].ToString());
				this.Day				= int.Parse(R[8].ToString());
				this.DayOfWk			= int.Parse(R[9].ToString());
				this.Direction			= (string)R[10];
				this.LaneOfTravel		= (string)R[11];
				this.CountType			= (string)R[12];
				this.StartHour			= int.Parse(R[13].ToString());
				this.ConstrCode			= (string)R[14];
				this.MachineNumber		= (string)R[15];
				this.hr15		    = int.Parse(R[16].ToString());

				// Cells 17 to 112 fill the slots in order, so cnt[k] comes from R[17 + k]. A blank
				// cell becomes 0, and the interval walkers skip zero slots.
				this.cnt				= new int[96];

				if (string.IsNullOrEmpty((string)R[17]))
					this.cnt[0]			= 0;
				else
					this.cnt[0]			= int.Parse(R[17].ToString());
				if (string.IsNullOrEmpty((string)R[18]))
					this.cnt[1]			= 0;
				else
					this.cnt[1]			= int.Parse(R[18].ToString());
				if (string.IsNullOrEmpty((string)R[19]))
					this.cnt[2]			= 0;
				else
					this.cnt[2]			= int.Parse(R[19].ToString());
				if (string.IsNullOrEmpty((string)R[20]))
					this.cnt[3]			= 0;
				else
					this.cnt[3]			= int.Parse(R[20].ToString());
				if (string.IsNullOrEmpty((string)R[21]))
					this.cnt[4]			= 0;
				else
					this.cnt[4]			= int.Parse(R[21].ToString());
				if (string.IsNullOrEmpty((string)R[22]))
					this.cnt[5]			= 0;
				else
					this.cnt[5]			= int.Parse(R[22].ToString());
				if (string.IsNullOrEmpty((string)R[23]))
					this.cnt[6]			= 0;
				else
					this.cnt[6]			= int.Parse(R[23].ToString());
				if (string.IsNullOrEmpty((string)R[24]))
					this.cnt[7]			= 0;
				else
					this.cnt[7]			= int.Parse(R[24].ToString());
				if (string.IsNullOrEmpty((string)R[25]))
					this.cnt[8]			= 0;
				else
					this.cnt[8]			= int.Parse(R[25].ToString());
				if (string.IsNullOrEmpty((string)R[26]))
					this.cnt[9]			= 0;
				else
					this.cnt[9]			= int.Parse(R[26].ToString());
				if (string.IsNullOrEmpty((string)R[27]))
					this.cnt[10]			= 0;
				else
					this.cnt[10]		= int.Parse(R[27].ToString());
				if (string.IsNullOrEmpty((string)R[28]))
					this.cnt[11]			= 0;
				else
					this.cnt[11]		= int.Parse(R[28].ToString());
				if (string.IsNullOrEmpty((string)R[29]))
					this.cnt[12]			= 0;
				else
					this.cnt[12]		= int.Parse(R[29].ToString());
				if (string.IsNullOrEmpty((string)R[30]))
					this.cnt[13]			= 0;
				else
					this.cnt[13]		= int.Parse(R[30].ToString());
				if (string.IsNullOrEmpty((string)R[31]))
					this.cnt[14]			= 0;
				else
					this.cnt[14]		= int.Parse(R[31].ToString());
				if (string.IsNullOrEmpty((string)R[32]))
					this.cnt[15]			= 0;
				else
					this.cnt[15]		= int.Parse(R[32].ToString());
				if (string.IsNullOrEmpty((string)R[33]))
					this.cnt[16]			= 0;
				else
					this.cnt[16]		= int.Parse(R[33].ToString());
				if (string.IsNullOrEmpty((string)R[34]))
					this.cnt[17]			= 0;
				else
					this.cnt[17]		= int.Parse(R[34].ToString());
				if (string.IsNullOrEmpty((string)R[35]))
					this.cnt[18]			= 0;
				else
					this.cnt[18]		= int.Parse(R[35].ToString());
				if (string.IsNullOrEmpty((string)R[36]))
					this.cnt[19]			= 0;
				else
					this.cnt[19]		= int.Parse(R[36].ToString());
				if (string.IsNullOrEmpty((string)R[37]))
					this.cnt[20]			= 0;
				else
					this.cnt[20]		= int.Parse(R[37].ToString());
				if (string.IsNullOrEmpty((string)R[38]))
					this.cnt[21]			= 0;
				else
					this.cnt[21]		= int.Parse(R[38].ToString());
				if (string.IsNullOrEmpty((string)R[39]))
					this.cnt[22]			= 0;
				else
					this.cnt[22]		= int.Parse(R[39].ToString());
				if (string.IsNullOrEmpty((string)R[40]))
					this.cnt[23]			= 0;
				else
					this.cnt[23]		= int.Parse(R[40].ToString());
				if (string.IsNullOrEmpty((string)R[41]))
					this.cnt[24]			= 0;
				else
					this.cnt[24]		= int.Parse(R[41].ToString());
				if (string.IsNullOrEmpty((string)R[42]))
					this.cnt[25]			= 0;
				else
					this.cnt[25]		= int.Parse(R[42].ToString());
				if (string.IsNullOrEmpty((string)R[43]))
					this.cnt[26]			= 0;
				else
					this.cnt[26]		= int.Parse(R[43].ToString());
				if (string.IsNullOrEmpty((string)R[44]))
					this.cnt[27]			= 0;
				else
					this.cnt[27]		= int.Parse(R[44].ToString());
				if (string.IsNullOrEmpty((string)R[45]))
					this.cnt[28]			= 0;
				else
					this.cnt[28]		= int.Parse(R[45].ToString());
				if (string.IsNullOrEmpty((string)R[46]))
					this.cnt[29]			= 0;
				else
					this.cnt[29]		= int.Parse(R[46].ToString());
				if (string.IsNullOrEmpty((string)R[47]))
					this.cnt[30]			= 0;
				else
					this.cnt[30]		= int.Parse(R[47].ToString());
				if (string.IsNullOrEmpty((string)R[48]))
					this.cnt[31]			= 0;
				else
					this.cnt[31]		= int.Parse(R[48].ToString());
				if (string.IsNullOrEmpty((string)R[49]))
					this.cnt[32]			= 0;
				else
					this.cnt[32]		= int.Parse(R[49].ToString());
				if (string.IsNullOrEmpty((string)R[50]))
					this.cnt[33]			= 0;
				else
					this.cnt[33]		= int.Parse(R[50].ToString());
				if (string.IsNullOrEmpty((string)R[51]))
					this.cnt[34]			= 0;
				else
					this.cnt[34]		= int.Parse(R[51].ToString());
				if (string.IsNullOrEmpty((string)R[52]))
					this.cnt[35]			= 0;
				else
					this.cnt[35]		= int.Parse(R[52].ToString());
				if (string.IsNullOrEmpty((string)R[53]))
					this.cnt[36]			= 0;
				else
					this.cnt[36]		= int.Parse(R[53].ToString());
				if (string.IsNullOrEmpty((string)R[54]))
					this.cnt[37]			= 0;
				else
					this.cnt[37]		= int.Parse(R[54].ToString());
				if (string.IsNullOrEmpty((string)R[55]))
					this.cnt[38]			= 0;
				else
					this.cnt[38]		= int.Parse(R[55].ToString());
				if (string.IsNullOrEmpty((string)R[56]))
					this.cnt[39]			= 0;
				else
					this.cnt[39]		= int.Parse(R[56].ToString());
				if (string.IsNullOrEmpty((string)R[57]))
					this.cnt[40]			= 0;
				else
					this.cnt[40]		= int.Parse(R[57].ToString());
				if (string.IsNullOrEmpty((string)R[58]))
					this.cnt[41]			= 0;
				else
					this.cnt[41]		= int.Parse(R[58].ToString());
				if (string.IsNullOrEmpty((string)R[59]))
					this.cnt[42]			= 0;
				else
					this.cnt[42]		= int.Parse(R[59].ToString());
				if (string.IsNullOrEmpty((string)R[60]))
					this.cnt[43]			= 0;
				else
					this.cnt[43]		= int.Parse(R[60].ToString());
				if (string.IsNullOrEmpty((string)R[61]))
					this.cnt[44]			= 0;
				else
					this.cnt[44]		= int.Parse(R[61].ToString());
				if (string.IsNullOrEmpty((string)R[62]))
					this.cnt[45]			= 0;
				else
					this.cnt[45]		= int.Parse(R[62].ToString());
				if (string.IsNullOrEmpty((string)R[63]))
					this.cnt[46]			= 0;
				else
					this.cnt[46]		= int.Parse(R[63].ToString());
				if (string.IsNullOrEmpty((string)R[64]))
					this.cnt[47]			= 0;
				else
					this.cnt[47]		= int.Parse(R[64].ToString());
				if (string.IsNullOrEmpty((string)R[65]))
					this.cnt[48]			= 0;
				else
					this.cnt[48]		= int.Parse(R[65].ToString());
				if (string.IsNullOrEmpty((string)R[66]))
					this.cnt[49]			= 0;
				else
					this.cnt[49]		= int.Parse(R[66].ToString());
				if (string.IsNullOrEmpty((string)R[67]))
					this.cnt[50]			= 0;
				else
					this.cnt[50]		= int.Parse(R[67].ToString());
				if (string.IsNullOrEmpty((string)R[68]))
					this.cnt[51]			= 0;
				else
					this.cnt[51]		= int.Parse(R[68].ToString());
				if (string.IsNullOrEmpty((string)R[69]))
					this.cnt[52]			= 0;
				else
					this.cnt[52]		= int.Parse(R[69].ToString());
				if (string.IsNullOrEmpty((string)R[70]))
					this.cnt[53]			= 0;
				else
					this.cnt[53]		= int.Parse(R[70].ToString());
				if (string.IsNullOrEmpty((string)R[71]))
					this.cnt[54]			= 0;
				else
					this.cnt[54]		= int.Parse(R[71].ToString());
				if (string.IsNullOrEmpty((string)R[72]))
					this.cnt[55]			= 0;
				else
					this.cnt[55]		= int.Parse(R[72].ToString());
				if (string.IsNullOrEmpty((string)R[73]))
					this.cnt[56]			= 0;
				else
					this.cnt[56]		= int.Parse(R[73].ToString());
				if (string.IsNullOrEmpty((string)R[74]))
					this.cnt[57]			= 0;
				else
					this.cnt[57]		= int.Parse(R[74].ToString());
				if (string.IsNullOrEmpty((string)R[75]))
					this.cnt[58]			= 0;
				else
					this.cnt[58]		= int.Parse(R[75].ToString());
				if (string.IsNullOrEmpty((string)R[76]))
					this.cnt[59]			= 0;
				else
					this.cnt[59]		= int.Parse(R[76].ToString());
				if (string.IsNullOrEmpty((string)R[77]))
					this.cnt[60]			= 0;
				else
					this.cnt[60]		= int.Parse(R[77].ToString());
				if (string.IsNullOrEmpty((string)R[78]))
					this.cnt[61]			= 0;
				else
					this.cnt[61]		= int.Parse(R[78].ToString());
				if (string.IsNullOrEmpty((string)R[79]))
					this.cnt[62]			= 0;
				else
					this.cnt[62]		= int.Parse(R[79].ToString());
				if (string.IsNullOrEmpty((string)R[80]))
					this.cnt[63]			= 0;
				else
					this.cnt[63]		= int.Parse(R[80].ToString());
				if (string.IsNullOrEmpty((string)R[81]))
					this.cnt[64]			= 0;
				else
					this.cnt[64]		= int.Parse(R[81].ToString());
				if (string.IsNullOrEmpty((string)R[82]))
					this.cnt[65]			= 0;
				else
					this.cnt[65]		= int.Parse(R[82].ToString());
				if (string.IsNullOrEmpty((string)R[83]))
					this.cnt[66]			= 0;
				else
					this.cnt[66]		= int.Parse(R[83].ToString());
				if (string.IsNullOrEmpty((string)R[84]))
					this.cnt[67]			= 0;
				else
					this.cnt[67]		= int.Parse(R[84].ToString());
				if (string.IsNullOrEmpty((string)R[85]))
					this.cnt[68]			= 0;
				else
					this.cnt[68]		= int.Parse(R[85].ToString());
				if (string.IsNullOrEmpty((string)R[86]))
					this.cnt[69]			= 0;
				else
					this.cnt[69]		= int.Parse(R[86].ToString());
				if (string.IsNullOrEmpty((string)R[87]))
					this.cnt[70]			= 0;
				else
					this.cnt[70]		= int.Parse(R[87].ToString());
				if (string.IsNullOrEmpty((string)R[88]))
					this.cnt[71]			= 0;
				else
					this.cnt[71]		= int.Parse(R[88].ToString());
				if (string.IsNullOrEmpty((string)R[89]))
					this.cnt[72]			= 0;
				else
					this.cnt[72]		= int.Parse(R[89].ToString());
				if (string.IsNullOrEmpty((string)R[90]))
					this.cnt[73]			= 0;
				else
					this.cnt[73]		= int.Parse(R[90].ToString());
				if (string.IsNullOrEmpty((string)R[91]))
					this.cnt[74]			= 0;
				else
					this.cnt[74]		= int.Parse(R[91].ToString());
				if (string.IsNullOrEmpty((string)R[92]))
					this.cnt[75]			= 0;
				else
					this.cnt[75]		= int.Parse(R[92].ToString());
				if (string.IsNullOrEmpty((string)R[93]))
					this.cnt[76]			= 0;
				else
					this.cnt[76]		= int.Parse(R[93].ToString());
				if (string.IsNullOrEmpty((string)R[94]))
					this.cnt[77]			= 0;
				else
					this.cnt[77]		= int.Parse(R[94].ToString());
				if (string.IsNullOrEmpty((string)R[95]))
					this.cnt[78]			= 0;
				else
					this.cnt[78]		= int.Parse(R[95].ToString());
				if (string.IsNullOrEmpty((string)R[96]))
					this.cnt[79]			= 0;
				else
					this.cnt[79]		= int.Parse(R[96].ToString());
				if (string.IsNullOrEmpty((string)R[97]))
					this.cnt[80]			= 0;
				else
					this.cnt[80]		= int.Parse(R[97].ToString());
				if (string.IsNullOrEmpty((string)R[98]))
					this.cnt[81]			= 0;
				else
					this.cnt[81]		= int.Parse(R[98].ToString());
				if (string.IsNullOrEmpty((string)R[99]))
					this.cnt[82]			= 0;
				else
					this.cnt[82]		= int.Parse(R[99].ToString());
				if (string.IsNullOrEmpty((string)R[100]))
					this.cnt[83]			= 0;
				else
					this.cnt[83]		= int.Parse(R[100].ToString());
				if (string.IsNullOrEmpty((string)R[101]))
					this.cnt[84]			= 0;
				else
					this.cnt[84]		= int.Parse(R[101].ToString());
				if (string.IsNullOrEmpty((string)R[102]))
					this.cnt[85]			= 0;
				else
					this.cnt[85]		= int.Parse(R[102].ToString());
				if (string.IsNullOrEmpty((string)R[103]))
					this.cnt[86]			= 0;
				else
					this.cnt[86]		= int.Parse(R[103].ToString());
				if (string.IsNullOrEmpty((string)R[104]))
					this.cnt[87]			= 0;
				else
					this.cnt[87]		= int.Parse(R[104].ToString());
				if (string.IsNullOrEmpty((string)R[105]))
					this.cnt[88]			= 0;
				else
					this.cnt[88]		= int.Parse(R[105].ToString());
				if (string.IsNullOrEmpty((string)R[106]))
					this.cnt[89]			= 0;
				else
					this.cnt[89]		= int.Parse(R[106].ToString());
				if (string.IsNullOrEmpty((string)R[107]))
					this.cnt[90]			= 0;
				else
					this.cnt[90]		= int.Parse(R[107].ToString());
				if (string.IsNullOrEmpty((string)R[108]))
					this.cnt[91]			= 0;
				else
					this.cnt[91]		= int.Parse(R[108].ToString());
				if (string.IsNullOrEmpty((string)R[109]))
					this.cnt[92]			= 0;
				else
					this.cnt[92]		= int.Parse(R[109].ToString());
				if (string.IsNullOrEmpty((string)R[110]))
					this.cnt[93]			= 0;
				else
					this.cnt[93]		= int.Parse(R[110].ToString());
				if (string.IsNullOrEmpty((string)R[111]))
					this.cnt[94]			= 0;
				else
					this.cnt[94]		= int.Parse(R[111].ToString());
				if (string.IsNullOrEmpty((string)R[112]))
					this.cnt[95]			= 0;
				else
					this.cnt[95]		= int.Parse(R[112].ToString());

				// Total hours, source and version follow the counts at cells 113 to 115, and a
				// blank version is kept as an empty string.
				this.totHrsInBlk		= int.Parse(R[113].ToString());
				this.CntSource			= (string)R[114];
				if (string.IsNullOrEmpty((string)R[115]))
					this.FWver		    = "";
				else
					this.FWver			= R[115].ToString();
			}
		}

		public ImportDetailCountNonFmt()
		{
		}

		/// <summary>
		/// Column names offered in the parser mapping; CreateFromImportedTextFile looks mappings up
		/// by these same strings.
		/// </summary>
		private const string CSV_CO			        = "County Number";
		private const string CSV_CS			        = "Rest of Control Section";
		private const string CSV_MP			        = "Milepoint";
		private const string CSV_STAT		        = "Station Number";
		private const string CSV_PRNO		        = "PR Number";
		private const string CSV_PRMP		        = "PR Milepoint";
		private const string CSV_YR			        = "Year";
		private const string CSV_MO			        = "Month";
		private const string CSV_DA			        = "Day";
		private const string CSV_DW			        = "Day of Week";
		private const string CSV_DIR		        = "Direction";
		private const string CSV_LN			        = "Lane Code";
		private const string CSV_CNTTYP		        = "Type of Count";
		private const string CSV_STHR		        = "Start Hour";
		private const string CSV_CONSTCODE	        = "Construction Code";
		private const string CSV_MAC		        = "Machine number that did the counting";
		private const string CSV_HR_15		        = "Hourly counts";
		private const string CSV_HR_BLK		        = "Total hours in block";
		private const string CSV_SRC		        = "Source";
		private const string CSV_FWVER		        = "Framework Version";

		/// <summary>
		/// Reason texts that BadData writes as the first column of a rejected row.
		/// </summary>
		private const string PR_MP_MISSING	        = "PR and Milepoint must be filled to add a count.  Blanks changed to -1.";
		private const string NO_STATION		        = "No station at this PR and Milepoint.  Possibly change milepoint on station or incoming counts.";
		private const string PR_MP_NOT_EXISTS	    = "PR and Milepoint does not exist in the current jurisidiction.";
		private const string MULTIPLE_STATIONS      = "Multiple stations with this PR and Milepoint.  Do not know which the counts belong to.";
		private const string MULTIPLE_VOLHIST	    = "Multiple volume history with same start time, count type, counter type.  Do not know which the counts belong to.";

		private VELVATEC.Roadsoft.Core.ViewManager _ViewManager;

		/// <summary>
		/// Collects one CSV line per rejected row; ProcessIncomingFile writes it to disk once,
		/// after the whole import.
		/// </summary>
		private StringBuilder _CsvString = new StringBuilder();

		private int _DuplDtlCount;
		/// <summary>
		/// Running sum of the detail values inserted since the last FinalizeCountSet. It becomes
		/// the summary count's TrafficCount and is then reset to 0.
		/// </summary>
		private int _TotalStnCntHrs;
		private int _TotalBadRows;
		/// <summary>
		/// Counts inserted detail records, one per non-zero slot, not one per imported row.
		/// </summary>
		private int _TotalCountsAdded;
		private bool _AdtChecked;
		/// <summary>
		/// The summary count being built. The row loop creates it, InsertCounts sets its interval
		/// and end time, FinalizeCountSet fills the rest and saves it, and AddADT reads it.
		/// </summary>
		private StationSummaryCount _Count;
		private string _FWver;
		/// <summary>
		/// Passed to the parser dialog as its owner window.
		/// </summary>
		private System.Windows.Forms.IWin32Window hostingWindow;

		//Load the .csv file and save to database.
		public bool ProcessIncomingFile(string incomingFile, VELVATEC.Roadsoft.Core.ViewManager viewManager, 
										string fwversion, bool headerChecked, bool adtChecked,
										out bool showBadFmtMsg, out int totBadRows, out int totCntsAdded)
		{
			// Parsing and the database import both run inside this try, so any failure reaches the
			// caller as a TrafficCountException and no rejects file is written for that run.
			try
			{
				BindingList<TextFileParserColumnMapping> mappings = new BindingList<TextFileParserColumnMapping>();
				mappings.Add(new TextFileParserColumnMapping(CSV_CO,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_CS,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_MP,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_STAT,     false, typeof(string)));
				mappings.Add(new TextFileParserColumnMapping(CSV_PRNO,     true , typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_PRMP,     true , typeof(Decimal)));
				mappings.Add(new TextFileParserColumnMapping(CSV_YR,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_MO,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_DA,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_DW,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_DIR,      false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_LN,       false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_CNTTYP,   false, typeof(string)));
				mappings.Add(new TextFileParserColumnMapping(CSV_STHR,     false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_CONSTCODE,false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_MAC,      false, typeof(string)));
				mappings.Add(new TextFileParserColumnMapping(CSV_HR_15,    false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_HR_BLK,   false, typeof(Int32)));
				mappings.Add(new TextFileParserColumnMapping(CSV_SRC,      false, typeof(string)));
				mappings.Add(new TextFileParserColumnMapping(CSV_FWVER,    false, typeof(string)));

			
				DataTable allData = TextFileParserForm.ParseTextFile(incomingFile, mappings, hostingWindow, "Import Traffic Count Fields");

				// When nothing was parsed, the import ends with false and zeroed outputs, before
				// any database work.
				if (allData == null || allData.Rows.Count == 0)
				{
					showBadFmtMsg = false;
					totBadRows = 0;
					totCntsAdded = 0;
					return false;
				}

				// Kept in a field because FinalizeCountSet is called from several places in the
				// row loop and each of them passes this flag on.
				_AdtChecked = adtChecked;
				// Bad rows and inserted details are tallied in fields during this call and copied
				// to the out parameters below.
				_Count = CreateFromImportedTextFile(allData, mappings.ToList(), viewManager);
			}
			catch (Exception e)
			{
				throw new TrafficCountException(e.ToString());
			}

			string incomingFileDir = string.Empty;
			// Scans backward for the last backslash and keeps everything before it, so
			// "C:\data\counts.csv" gives "C:\data". With no backslash the directory stays empty
			// and the output path begins with a backslash.
			for( int i = incomingFile.Length; i > 0; i-- )
			{
				if (incomingFile.Substring(i-1, 1) == "\\")
				{
					incomingFileDir = incomingFile.Substring(0, i-1);
					i = 0;
				}
			}

            // The parts are not zero-padded, so month 3, day 7, hour 9 and minute 5 yield
            // 3_7_<year>_9_5. Two imports in the same minute produce the same name.
            string currentDateTime = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" +
                DateTime.Now.Year.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString();

			// Written even when no row was rejected, and WriteAllText replaces an existing file of
			// the same name.
			System.IO.File.WriteAllText( incomingFileDir + "\\TrafficCountsNotImported_" + currentDateTime + ".csv", _CsvString.ToString() );

			// showBadFmtMsg is false on both return paths.
			totBadRows = _TotalBadRows;
			totCntsAdded = _TotalCountsAdded;
			showBadFmtMsg = false;
			return true;
		}

		/// <summary>
		/// Adds an hour string (HHMM, HMM, HH or H) to a date. "2400" rolls over to midnight of the next day.
		/// </summary>
		/// <param name="StartDateIN"></param>
		/// <param name="Time"></param>
		/// <returns></returns>
		private DateTime FormatDate(DateTime StartDateIN, string Time)
		{
			// Convert.ToDateTime on a time-only string supplies today's date, so only TimeOfDay is
			// kept and the date part comes from StartDateIN.
			TimeSpan StartTime = Convert.ToDateTime("00:00").TimeOfDay;

			if (Time.ToString().Length == 4)
			{
				// 2400 is not a valid time of day, so it becomes 0000 on the following day before
				// conversion.
				if (Time.ToString() == "2400")
				{
					Time = "0000";
					StartDateIN = StartDateIN.AddDays(1.0f);
				}

				StartTime = Convert.ToDateTime(Time.ToString().Substring(0, 2) + ":" + Time.ToString().Substring(2, 2)).TimeOfDay;
			}
			else if (Time.ToString().Length == 3)
			{
				// Three digits are read as HMM, so "930" becomes 09:30.
				StartTime = Convert.ToDateTime("0" + Time.ToString().Substring(0, 1) + ":" + Time.ToString().Substring(1, 2)).TimeOfDay;
			}
			else if (Time.ToString().Length == 2)
			{
				// Two digits are whole hours, so "13" becomes 13:00. A value above 23 makes
				// Convert.ToDateTime throw FormatException.
				StartTime = Convert.ToDateTime(Time.ToString().Substring(0, 2) + ":" + "00").TimeOfDay;
			}
			else
			{
				// Any other length uses only the first character as the hour, so "7" becomes
				// 07:00. An empty string throws when Substring is called.
				StartTime = Convert.ToDateTime("0" + Time.ToString().Substring(0, 1) + ":" + "00").TimeOfDay;
			}

			return StartDateIN + StartTime;
		}

		/// <summary>
		/// Saves the parsed rows as station counts and returns the last count created.
		/// </summary>
		/// <param name="importedData"></param>
		/// <param name="mapping"></param>
		/// <param name="viewManager"></param>
		/// <returns></returns>
		public StationSummaryCount CreateFromImportedTextFile(DataTable importedData, List<TextFileParserColumnMapping> mapping, VELVATEC.Roadsoft.Core.ViewManager viewManager)
		{
			if (importedData == null)
			{
				throw new ArgumentNullException("importedData", "Parameter 'importedData' can not be null.");
			}

			if (mapping == null)
			{
				throw new ArgumentNullException("mapping", "Parameter 'mapping' can not be null.");
			}

			VELVATEC.Roadsoft.Core.ViewManager viewMgr = viewManager;

			int countyIndex				= mapping.Where(mc => (mc.ColumnName == CSV_CO)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 

			int ctlSectionIndex			= mapping.Where(mc => (mc.ColumnName == CSV_CS)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int controlSectionMPIndex	= mapping.Where(mc => (mc.ColumnName == CSV_MP)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int stationNumberIndex		= mapping.Where(mc => (mc.ColumnName == CSV_STAT)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int prNumberIndex			= mapping.Where(mc => (mc.ColumnName == CSV_PRNO)).Select(mc => mc.TextFileColumnIndex).First(); 
			
			int prMilepointIndex		= mapping.Where(mc => (mc.ColumnName == CSV_PRMP)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int yearIndex				= mapping.Where(mc => (mc.ColumnName == CSV_YR)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 

			int monthIndex				= mapping.Where(mc => (mc.ColumnName == CSV_MO)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int dayIndex				= mapping.Where(mc => (mc.ColumnName == CSV_DA)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int dayOfWeekIndex			= mapping.Where(mc => (mc.ColumnName == CSV_DW)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			int directionIndex			= mapping.Where(mc => (mc.ColumnName == CSV_DIR)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int laneOfTravelIndex		= mapping.Where(mc => (mc.ColumnName == CSV_LN)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			int countTypeIndex			= mapping.Where(mc => (mc.ColumnName == CSV_CNTTYP)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			
			int startHourIndex			= mapping.Where(mc => (mc.ColumnName == CSV_STHR)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 

			int ConstrCodeIndex			= mapping.Where(mc => (mc.ColumnName == CSV_CONSTCODE)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 

			int machineIndex			= mapping.Where(mc => (mc.ColumnName == CSV_MAC)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 

			int hr15Index				= mapping.Where(mc => (mc.ColumnName == CSV_HR_15)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			int totHrsInBlkIndex		= mapping.Where(mc => (mc.ColumnName == CSV_HR_BLK)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			int cntSourceIndex			= mapping.Where(mc => (mc.ColumnName == CSV_SRC)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 
			int FWIndex					= mapping.Where(mc => (mc.ColumnName == CSV_FWVER)).Select(mc => mc.TextFileColumnIndex).FirstOrDefault(); 

			// PR and PR_MP start at -7, which no accepted row can carry, so the first valid row
			// always triggers a station lookup. StationID and isCreate carry over between
			// consecutive rows with the same PR and milepoint.
			int StationID = 0;
			int PR = -7;
			decimal PR_MP = -7;
			bool totalCountsNeedsUpd = false;
			bool UpdHours = false;
			DateTime startDate = DateTime.Parse("1950/01/01");

			// data holds the last accepted row; FinalizeCountSet copies its direction, lane and
			// source onto the pending count. Row 0 is parsed here, outside the per-row try, so a
			// malformed first row aborts the whole import.
			ParsedData data = new ParsedData(importedData.Rows[0]);

			using (ProgressHelper progress = new ProgressHelper("Importing Traffic Counts..."))
			{
				int i = 0;
				int count = importedData.Rows.Count;
				int progressValue = 0;
				bool isCreate = false;

				/*
				 *	Convert each row and save to database
				 */
				foreach (DataRow importedRow in importedData.Rows)
				{
					try
					{
						ParsedData pdata = new ParsedData( importedRow );

						// Negative values come from blank cells, which ParsedData turns into -1.
						// The count left pending from the previous row is still finalized, so a
						// rejected row does not drop it.
						if (pdata.PRNo < 0 || pdata.PR_MP < 0)//0 milepoint is valid pt on jurisdiction.
						{
							isCreate = false;
							BadData(pdata, PR_MP_MISSING);
							if (totalCountsNeedsUpd)
							{
								FinalizeCountSet(data, ref totalCountsNeedsUpd, ref UpdHours, _AdtChecked);
							}
						}
						else
						{
							// A created count is always finalized before the next row is
							// processed, so every accepted row yields its own summary count, even
							// at the same station. The finalize runs inside this row's try, so a
							// failure there is reported against the current row.
							if (totalCountsNeedsUpd)
							{
								FinalizeCountSet(data, ref totalCountsNeedsUpd, ref UpdHours, _AdtChecked);
							}

							//get stationid for each row if PRMP changed between rows
							if (PR != pdata.PRNo || PR_MP != pdata.PR_MP)
							{
								// MP is compared with the milepoint rounded to 3 decimal places.
								// When several stations match, the ID from the first returned row
								// is used.
								using (DataTable prmpResults = DALUtils.Inline.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, 
																							"SELECT ID FROM [TCOUNT_Station] WHERE PRNo=@PRNO AND MP=@MP ", 
																							"@PRNO", pdata.PRNo, "@MP", Math.Round(pdata.PR_MP, 3)))
								{
									//No station on this PRMP - create new station.
									if (prmpResults.Rows.Count == 0)
									{
										// A new station has no counts yet, so isCreate lets the
										// row skip the duplicate lookup. It stays true for later
										// rows with the same PR and milepoint, because the lookup
										// is not repeated for them.
										Utils.CreateStation(viewMgr, pdata.PRNo, (double)pdata.PR_MP, out StationID);
										isCreate = true;
									}
									else
									{
										StationID = (int)prmpResults.Rows[0]["ID"];
										isCreate = false;
									}
								}
							}
							PR = pdata.PRNo;
							PR_MP = pdata.PR_MP;

							//I don't think it could be anything else--StationID should be non-zero...
							if (StationID == 0)
							{
								// Setting PR and PR_MP back to -7 forces a fresh lookup on the
								// next row instead of reusing the failed station.
								BadData(pdata, PR_MP_NOT_EXISTS);
								PR = -7;
								PR_MP = -7;
								StationID = 0;
							}
							else
							{
								// DateTime.Parse uses the current culture, so this month/day/year
								// string depends on month-first parsing.
								DateTime rowDate = DateTime.Parse(pdata.Month.ToString() + "/" + pdata.Day.ToString() + "/" + pdata.Year.ToString());
								// StartHour goes to FormatDate as text: 7 gives 07:00 and 1345
								// gives 13:45.
								DateTime dateTimeBegins = FormatDate(rowDate, pdata.StartHour.ToString());

								DataTable ExistingData = new System.Data.DataTable();

								// Existing counts are matched on station, start time, interval,
								// direction and source, plus count type 1 and counter type 2.
								// Those two are the same fixed types FinalizeCountSet assigns, so
								// the values must change together or duplicates stop being found.
								if (!isCreate)
								{
									ExistingData = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
																			   "TCOUNT_GetStationCountByImportInterval", 
																			   "@StationID", StationID, 
																			   "@StartTime", dateTimeBegins,
																			   "@Interval_in", pdata.hr15,
																			   "@CountLane_in", pdata.Direction,
																			   "@CountType", (int)1,
																			   "@CounterType", (int)2,
																			   "@Source", pdata.CntSource);
								}

								// A row that matches an existing count is skipped. No details are
								// inserted, nothing is finalized, and the row is not written to
								// the rejects file.
								if (isCreate || ExistingData.Rows.Count == 0)
								{
									//if this is a new record
                                    _Count = new StationSummaryCount(StationID, Utils.AddNewCount(StationID));
									_Count.StartTime = dateTimeBegins;

									InsertCounts(StationID, _Count.ID, rowDate, pdata);

									// Set only after InsertCounts returns, so when the details
									// fail partway the count is not finalized.
									totalCountsNeedsUpd = true;
								}
								// Kept so that the next FinalizeCountSet call describes this row's
								// count.
								data = pdata;
							}
						}

						i++;
						// Integer percent: with 250 rows, row 3 gives 300 / 250 = 1. The bar is
						// updated only when the value changes.
						int progressComplete = i * 100 / count;
						if (progressComplete != progressValue)
						{
							progressValue = progressComplete;
							progress.SetMainStatus(progressValue);
						}
					}
					catch (Exception)
					{
						// The row is parsed again only to report it. If parsing was the original
						// failure, the raw row values are written to the rejects file instead.
						// Detail counts already inserted for this row stay in the database.
						ParsedData pdata;
						try
						{
							pdata = new ParsedData( importedRow );
						}
						catch (Exception)
						{
							_CsvString.Append("Trouble inserting for Station ID:" + StationID.ToString() + "," +
								string.Join(",", importedRow.ItemArray.Select(v => v.ToString()).ToArray())).AppendLine();
							++_TotalBadRows;
							continue;
						}
						BadData(pdata, "Trouble inserting for Station ID:" + StationID.ToString());
					}
				}

				// The last created count has no following row to trigger its finalize, so it is
				// finalized here.
				if (totalCountsNeedsUpd)
				{
					FinalizeCountSet( data, ref totalCountsNeedsUpd, ref UpdHours, _AdtChecked );
				}

				//Refresh the traffic count station shapefile.
				Utils.CreateTrafficCountStationShapefile(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, false);
			}

			// Returns the last summary count created. On a fresh instance where no row created a
			// count, the result is null.
			return _Count;
		}
		/// <summary>
		/// Maps an hour string ("0000" to "2300") to its one-hour interval code.
		/// </summary>
		/// <param name="hourlyString"></param>
		/// <returns></returns>
		private short GetOneHourCode(string hourlyString)
		{
			// The code is the hour plus one, so "1400" gives 15. Any string outside "0000" to
			// "2300", such as "2400" or an unpadded "700", gives 0.
			short result = 0;
			switch (hourlyString)
			{
				case "0000":
						result = 1;
					break;
				case "0100":
						result = 2;
					break;
				case "0200":
						result = 3;
					break;
				case "0300":
						result = 4;
					break;
				case "0400":
						result = 5;
					break;
				case "0500":
						result = 6;
					break;
				case "0600":
						result = 7;
					break;
				case "0700":
						result = 8;
					break;
				case "0800":
						result = 9;
					break;
				case "0900":
						result = 10;
					break;
				case "1000":
						result = 11;
					break;
				case "1100":
						result = 12;
					break;
				case "1200":
						result = 13;
					break;
				case "1300":
						result = 14;
					break;
				case "1400":
						result = 15;
					break;
				case "1500":
						result = 16;
					break;
				case "1600":
						result = 17;
					break;
				case "1700":
						result = 18;
					break;
				case "1800":
						result = 19;
					break;
				case "1900":
						result = 20;
					break;
				case "2000":
						result = 21;
					break;
				case "2100":
						result = 22;
					break;
				case "2200":
						result = 23;
					break;
				case "2300":
						result = 24;
					break;
			}
			return result;
		}

		/// <summary>
		/// Completes the current summary count (lookups, total and duration) and saves it.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="SumNeedsUpd"></param>
		/// <param name="UpdHrsOnly"></param>
		/// <param name="adtChecked"></param>
		private void FinalizeCountSet(ParsedData data, ref bool SumNeedsUpd, ref bool UpdHrsOnly, bool adtChecked)
		{
			// The fixed counter type 2 and count type 1 set below are the values
			// CreateFromImportedTextFile uses to detect existing counts, so both places must
			// change together.
			try
			{
				// UpdHrsOnly adds new detail totals to a count that was already saved. The row
				// loop starts that flag false and only resets it, so calls from there take the
				// full branch.
				if (UpdHrsOnly && _TotalStnCntHrs > 0)
				{
					_Count.TrafficCount = _Count.TrafficCount + _TotalStnCntHrs;
					_Count.Save();
				}
				else if (!UpdHrsOnly)
				{
					/*
					 *	Counter type
					 */
					_Count.CounterType = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CounterTypeLookup.GetByID(2);

					/*
					 *	Count Type
					 */
					_Count.CountType = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountTypeLookup.GetByID(1);

					/*
					 *	Lane
					 */
					int laneID;
					// Direction text is turned into a lane lookup code; "9" and "09" both give 1,
					// and unknown text gives 0. BadData uses the same table.
					switch (data.Direction)
					{ 
						case "09":
						case "9":
							laneID = 1;
							break;
						case "01":
						case "1":
							laneID = 2;
							break;
						case "05":
						case "5":
							laneID = 3;
							break;
						case "03":
						case "3":
							laneID = 4;
							break;
						case "07":
						case "7":
							laneID = 5;
							break;
						default:
							laneID = 0; 
							break;
					}
					_Count.LaneCounted = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountLaneLookup.GetByID(laneID);

					int laneOfTravelID;
					// Lane of travel "0" to "8" becomes the code one higher, and anything else
					// gives 0. BadData gets the same code by parsing the text and adding one.
					switch (data.LaneOfTravel)
					{ 
						case "0":
							laneOfTravelID = 1;
							break;
						case "1":
							laneOfTravelID = 2;
							break;
						case "2":
							laneOfTravelID = 3;
							break;
						case "3":
							laneOfTravelID = 4;
							break;
						case "4":
							laneOfTravelID = 5;
							break;
						case "5":
							laneOfTravelID = 6;
							break;
						case "6":
							laneOfTravelID = 7;
							break;
						case "7":
							laneOfTravelID = 8;
							break;
						case "8":
							laneOfTravelID = 9;
							break;
						default:
							laneOfTravelID = 0; 
							break;
					}
					_Count.LaneOfTravel = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountLaneOfTravelLookup.GetByID(laneOfTravelID);

					// The sum of the details inserted for this count since the previous finalize.
					_Count.TrafficCount = _TotalStnCntHrs;
					_Count.Source		= data.CntSource;

					// EndTime was set by InsertCounts from the last non-zero slot, so the span
					// runs from the first labelled time to the last one.
					TimeSpan ts = _Count.EndTime - _Count.StartTime;


					//Account for midnight on the next day...
					if (ts.Days > 0 && ts.Hours == 23)
					{
						// A span of one day and 23 hours is rounded up to a whole day, so
						// 1.23:00:00 becomes 2.00:00:00.
						ts = ts.Add(TimeSpan.FromHours(1));
					}

					// TimeSpan.ToString gives hh:mm:ss, 8 characters, under one day, and
					// d.hh:mm:ss from one day up. A negative span starts with "-", so it is 9
					// characters long and takes the else branch, where it gets ID 0. Under a day,
					// 0 or 1 hour gives ID 1 and 2 to 23 hours give ID 2.
					if (ts.ToString().Length < 9)
					{
						if (ts.Hours == 0 || ts.Hours == 1)
						{
							_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(1);
						}
						else
						{
							_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(2);
						}
					}
					else
					{
						// The leading day digit picks the ID as days plus one, so 3.00:00:00 gives
						// ID 4 and 1.05:00:00 gives ID 2. Eight or nine days, and a negative span,
						// give ID 0.
						switch (ts.ToString().Substring(0,1))
						{
							case "1":
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(2);
								break;
							case "2":
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(3);
								break;
							case "3":
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(4);
								break;
							case "4":
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(5);
								break;
							case "5":
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(6);
								break;
							case "6":
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(7);
								break;
							case "7":
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(8);
								break;
							default:
								_Count.Duration = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountDurationLookup.GetByID(0);
								break;
						}
					}


					_Count.Save();
				}
	             // Reset only after a successful save, so the next count's total starts at 0. If
	             // anything above throws, the flags stay set and the next call from the row loop
	             // tries again.
	             _TotalStnCntHrs = 0;
	             SumNeedsUpd = false;
	             UpdHrsOnly = false;

	             // The ADT is derived from the count just handled, whichever branch ran.
	             if (adtChecked)
	             {
	                 AddADT( _Count );
	             }
			}
			catch (Exception e)
			{
				throw new TrafficCountException(e.ToString());
			}
		}

        /// <summary>
        /// Inserts the detail counts of one row and sets the interval and end time of the current count.
        /// </summary>
        /// <param name="StationID"></param>
        /// <param name="StationCountID"></param>
        /// <param name="StartDate"></param>
        /// <param name="ParsedDataRow"></param>
        private void InsertCounts(int StationID, int StationCountID, DateTime StartDate, ParsedData ParsedDataRow)
        {
            try
            {
				// If hr15 is not between 1 and 4, no details are inserted, the interval is left as
				// it was, and the end time is computed from "0000".
				string StartHourstring = "0000";
				// Holds the row's own date, because the interval methods move StartDate one day
				// forward through ref.
				DateTime dayStart = StartDate;
				// The lookup interval codes are 5 and 6 for hourly rows and 3 and 4 for
				// quarter-hour rows; BadData repeats this mapping.
				switch (ParsedDataRow.hr15)
				{
					case 1: //hr15 1 == Full Hour / 60 Min
						StartHourstring = Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 5);
						if (_Count != null)
						{ _Count.Interval = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountIntervalLookup.GetByID(5); }
						break;
					case 2:
						StartHourstring = Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 3);
						if (_Count != null)
						{ _Count.Interval = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountIntervalLookup.GetByID(3); }
						break;
					case 3:
						StartHourstring = Interval_Minutes(StationID, StationCountID, ref StartDate, ParsedDataRow, 4);
						if (_Count != null)
						{ _Count.Interval = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountIntervalLookup.GetByID(4); }
						break;
					case 4:
						StartHourstring = Interval_FullHour(StationID, StationCountID, ref StartDate, ParsedDataRow, 6);
						if (_Count != null)
						{ _Count.Interval = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountIntervalLookup.GetByID(6); }
						break;
				}

				// StartDate was passed by ref and moved to the next day by the interval method.
				// EndTime is measured from the last non-zero slot written, on the start day when
				// that slot falls after the start time and on the following day otherwise.
				if (_Count != null)
				{
					DateTime endTime = FormatDate(dayStart, StartHourstring);
					if (endTime <= _Count.StartTime)
					{ endTime = FormatDate(StartDate, StartHourstring); }
					_Count.EndTime = endTime;
				}
            }
            catch (Exception e)
            {
				throw new TrafficCountException(e.ToString());
            }
        }

		//*********************************************************************
		//
		//	Method:		Interval_FullHour()
		//
		//	Purpose:	Walks the hourly buckets of the 96-element 'cnt' array from
		//				the start hour to the end of the day, then wraps to the
		//				next day, inserting a detail count for each non-zero hour.
		//
		//	Return
		//		the last hour string written
		//
		//*********************************************************************
		private string Interval_FullHour(int StationID, int StationCountID, ref DateTime StartDate, ParsedData row, int RS_IntervalCode)
		{
			string StartHourstring = "";
			try
			{
				short HourlyCodeShort = 0; 
				
				// Labels mark the end of each hour. For StartHour 7, the first label is 800 and
				// the first slot is x1 = 7*4+3 = 31, the last quarter of hour 7.
				int StartHour = (row.StartHour + 1) * 100;
				int x1 = row.StartHour * 4 -1 + 4;

				// The first pass visits slots x1, x1+4 and so on up to 95, all on the row's date.
				for (int x = x1; x < 96; x += 4)
				{
					int CountForThisHour = row.cnt[x];
					if (CountForThisHour != 0)
					{
						// Padded to four digits, so 800 becomes "0800".
						StartHourstring = StartHour.ToString();

						if (StartHour == 0)
						{
							StartHourstring = "0000";
						}
						else if (StartHour.ToString().Length == 3)
						{
							StartHourstring = "0" + StartHour.ToString();
						}

						// Interval 5 is coded locally from the slot: the hour the slot lies in,
						// plus one. Other intervals ask the database for the code, and a missing
						// code logs the row as bad but still inserts the count with the previous
						// code.
						if (RS_IntervalCode == 5)
						{
							HourlyCodeShort = (short)(x / 4 + 1);
						}else{
							using (System.Data.DataTable HourlyCode = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, 
																								 "TCOUNT_GetzlkHoursCode",
																								 "@RS_IntervalCode", RS_IntervalCode,
																								 "@StartHour", StartHourstring))
							{
								if (HourlyCode.Rows.Count > 0)
								{
									HourlyCodeShort = (short)HourlyCode.Rows[0]["Code"];
								}
								else 
								{
									BadData(row, "Bad Hours Code.");
								}
							}
						}

						//Insert detailed information into SQL server.
                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, HourlyCodeShort, CountForThisHour);

						_TotalStnCntHrs += CountForThisHour;
						++_TotalCountsAdded;
					}

					// The last hour of the day (slot 95) is labelled 2400, which rolls to 0000.
					// Its code, taken from the slot, is 24.
					StartHour = StartHour + 100;
					if (StartHour == 2400) //going from 23 to 24 just put 0 which is Midnight of next day.
					{
						StartHour = 0000;
					}
				}

				// The second pass covers the hours before the start hour, on the next day, with
				// labels from 0100. For StartHour 22, the first pass reads slots 91 and 95, and
				// this pass reads slots 3 to 87.
				StartHour = 100;
				StartDate = StartDate.AddDays(1);
				
				for (int x = 3; x < x1; x += 4)
				{
					int CountForThisHour = row.cnt[x];
					if (CountForThisHour != 0)
					{

						StartHourstring = StartHour.ToString();

						if (StartHour == 0)
						{
							StartHourstring = "0000";
						}
						else if (StartHour.ToString().Length == 3)
						{
							StartHourstring = "0" + StartHour.ToString();
						}

						if (RS_IntervalCode == 5)
						{
							HourlyCodeShort = (short)(x / 4 + 1);
						}else{
							using (System.Data.DataTable HourlyCode = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, 
																								 "TCOUNT_GetzlkHoursCode",
																								 "@RS_IntervalCode", RS_IntervalCode,
																								 "@StartHour", StartHourstring))
							{
								if (HourlyCode.Rows.Count > 0)
								{
									HourlyCodeShort = (short)HourlyCode.Rows[0]["Code"];
								}
								else 
								{
									BadData(row, "Bad Hours Code.");
								}
							}
						}

						//Insert detailed information into SQL server.
                        StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, HourlyCodeShort, CountForThisHour);

						_TotalStnCntHrs += CountForThisHour;
						++_TotalCountsAdded;
					}

					StartHour = StartHour + 100;
					if (StartHour == 2400) //Was going from 23 to 24 but that is Midnight of next day. 24 becomes 0
					{
						StartHour = 0000;
					}
				}

				// Returns the label of the last non-zero slot written, or an empty string when
				// every slot was 0.
				return StartHourstring;
			}
			catch (Exception e)
			{
				StartHourstring = "0000";
				throw new TrafficCountException(e.ToString());
			}
		}
        /// <summary>
        /// Inserts the detail counts of a row recorded in minute intervals, from the start time to the end of the day, then wrapping to the next day.
        /// </summary>
        private string Interval_Minutes(int StationID, int StationCountID, ref DateTime StartDate, ParsedData row, int RS_IntervalCode)
        {
			string StartHourstring = "";
			try
			{
				short HourlyCodeShort;
				int StartHour = 0000;

				//Find the starting hour.
				if((row.StartHour.ToString().Length == 4   && row.StartHour.ToString().Substring(2, 2) == "45") || 
				   (row.StartHour.ToString().Length == 3   && row.StartHour.ToString().Substring(1, 2) == "45") || 
				   (row.StartHour.ToString().Length == 2   && row.StartHour.ToString().Substring(0, 2) == "45"))
				{
					// A start time ending in 45 moves to the next full hour, so 1345 + 55 = 1400.
					// Other start times add 15, so 1300 becomes 1315. Either way the result is the
					// end of the first quarter hour.
					StartHour = row.StartHour + 55;
				}
				else
				{
					StartHour = row.StartHour + 15;
				}

				// Padded to four digits, with 2400 written as "0000".
				StartHourstring = StartHour.ToString();

				if(StartHour.ToString() == "2400")
				{
					StartHourstring = "0000";
				}
				else if(StartHour.ToString().Length == 3)
				{
					StartHourstring = "0" + StartHour.ToString();
				}
				else if(StartHour.ToString().Length == 2)
				{
					StartHourstring = "00" + StartHour.ToString();
				}
				else if(StartHour.ToString().Length == 1)
				{
					StartHourstring = "000" + StartHour.ToString();
				}

				int hr_i			= 0;
				int Minutes_int		= 0;

				// The padded label gives the hour and minute of the first slot.
				int.TryParse(StartHourstring.ToString().Substring(0,2), out hr_i);
				int.TryParse(StartHourstring.ToString().Substring(2,2), out Minutes_int);
                
				/*Figure out which values to import.*/
				int i = hr_i * 4 - 1;
				// The slot index is hour*4 - 1, plus one for each 15 minutes. So label 1400 gives
				// 14*4-1 = 55, and label 0015 gives -1+1 = 0.
				switch(Minutes_int)
				{
					case 15:
						i = i + 1;
						break;
					case 30:
						i = i + 2;
						break;
					case 45:
						i = i + 3;
						break;
					case 0:
						break;
				}

				// The first pass steps one slot per quarter hour, from slot i to slot 95, on the
				// row's date.
				for (int x = i; x < 96; x += 1)
				{
					int CountForThisHour = row.cnt[x];
					if (CountForThisHour != 0)
					{
						StartHourstring = StartHour.ToString();

						if (StartHour.ToString() == "2400")
						{
							StartHourstring = "0000";
						}
						else if (StartHour.ToString().Length == 3)
						{
							StartHourstring = "0" + StartHour.ToString();
						}
						else if (StartHour.ToString().Length == 2)
						{
							StartHourstring = "00" + StartHour.ToString();
						}
						else if (StartHour.ToString().Length == 1)
						{
							StartHourstring = "000" + StartHour.ToString();
						}

						// A slot whose hours code is not found is skipped here, without being
						// inserted or reported.
						using (System.Data.DataTable HourlyCode = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, 
																							 "TCOUNT_GetzlkHoursCode",
																							 "@RS_IntervalCode", RS_IntervalCode,
																							 "@StartHour", StartHourstring))
						{
							if (HourlyCode.Rows.Count > 0)
							{
								HourlyCodeShort = (short)HourlyCode.Rows[0]["Code"];

								//Insert into SQL Server --- detailed counts.
                                StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, HourlyCodeShort, CountForThisHour);

								_TotalStnCntHrs += CountForThisHour;
								++_TotalCountsAdded;
							}
						}
					}

					// Steps forward 15 minutes, and when the minute part reaches 60, adds 40 more
					// to roll the hour. So 1345 + 15 = 1360 becomes 1400, and 45 + 15 = 60 becomes
					// 100.
					StartHour = StartHour + 15;

					if(StartHour.ToString().Length == 4   && StartHour.ToString().Substring(2, 2) == "60" || 
					   StartHour.ToString().Length == 3   && StartHour.ToString().Substring(1, 2) == "60" || 
					   StartHour.ToString().Length == 2   && StartHour.ToString().Substring(0, 2) == "60")
					{
						StartHour = StartHour + 40;
					}

					if (StartHour == 2415)//wrap past midnight
					{
						StartHour = 15;
					}
				}

				// The second pass covers slots 0 to i-1 on the next day, starting again at label
				// 0015.
				StartHour = 15;
				StartDate = StartDate.AddDays(1);

				for (int x = 0; x < i; x += 1)
				{
					int CountForThisHour = row.cnt[x];
					if (CountForThisHour != 0)
					{
						StartHourstring = StartHour.ToString();

						if (StartHour.ToString() == "2400")
						{
							StartHourstring = "0000";
						}
						else if (StartHour.ToString().Length == 3)
						{
							StartHourstring = "0" + StartHour.ToString();
						}
						else if (StartHour.ToString().Length == 2)
						{
							StartHourstring = "00" + StartHour.ToString();
						}
						else if (StartHour.ToString().Length == 1)
						{
							StartHourstring = "000" + StartHour.ToString();
						}

						using (System.Data.DataTable HourlyCode = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                                                             "TCOUNT_GetzlkHoursCode",
                                                                                             "@RS_IntervalCode", RS_IntervalCode,
                                                                                             "@StartHour", StartHourstring))
						{
							if (HourlyCode.Rows.Count > 0)
							{
								HourlyCodeShort = (short)HourlyCode.Rows[0]["Code"];

								//Insert into SQL Server --- detailed counts.
                                StationDetailCount.CreateNewDetail(StationID, StationCountID, StartDate, HourlyCodeShort, CountForThisHour);
								_TotalStnCntHrs += CountForThisHour;
								++_TotalCountsAdded;
							}
						}
					}

					StartHour = StartHour + 15;

					if(StartHour.ToString().Length == 4   && StartHour.ToString().Substring(2, 2) == "60" || 
					   StartHour.ToString().Length == 3   && StartHour.ToString().Substring(1, 2) == "60" || 
					   StartHour.ToString().Length == 2   && StartHour.ToString().Substring(0, 2) == "60")
					{
						StartHour = StartHour + 40;
					}

					if (StartHour == 2415)//wrap past midnight
					{
						StartHour = 15;
					}
				}

				// Returns the label of the last non-zero slot reached, even when its code was not
				// found and nothing was inserted for it.
				return StartHourstring;
			}
			catch (Exception e)
			{
				StartHourstring = "0000";
				throw new TrafficCountException(e.ToString());
			}
        }

		///<summary>
		/// Appends a rejected row with its reason to the not-imported CSV and counts it.
		///</summary>
		private void BadData(ParsedData row, string reason)
		{

			// hr15 maps to the same interval codes as in InsertCounts; any other value gives 0,
			// which leaves no description.
			int Local_int = 0;
			string  HourlyCode = "";
			switch (row.hr15)
			{
				case 1:
					Local_int = 5;
					break;
				case 2:
					Local_int = 3;
					break;
				case 3:
					Local_int = 4;
					break;
				case 4:
					Local_int = 6;
					break;				
			}

			int Lane;
			// Non-numeric lane text becomes -1 and then 0, which matches FinalizeCountSet's
			// default.
			if (!int.TryParse(row.LaneOfTravel, out Lane))
			{
				Lane = -1;
			}
			string  t = "";
				if( Lane >= 0 && Lane <= 8 )
				{
					Lane = Lane + 1;
				}
				else
				{
					Lane = 0;
				}
			
			int Direction = 0;
			string  direction = "";
			// The same direction codes as in FinalizeCountSet.
			switch (row.Direction)
			{
				case "09":
				case "9":
					Direction = 1;
					break;
				case "01":
				case "1":
					Direction = 2;
					break;
				case "05":
				case "5":
					Direction = 3;
					break;
				case "03":
				case "3":
					Direction = 4;
					break;
				case "07":
				case "7":
					Direction = 5;
					break;
				default:
					Direction = 0; 
					break;
			}

			// The cross join yields one row only when all three codes exist. If any code is
			// missing there are no rows, and the three descriptions stay blank in the output line.
			using (System.Data.DataTable dtask = DALUtils.Inline.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
																			 "SELECT zlkTCOUNT_Intervals.description interval, "+
																				"zlkTCOUNT_LaneOfTravel.description travel, "+
																				"zlkTCOUNT_Lanes.description lane "+
																			 "FROM zlkTCOUNT_Intervals "+
																				"CROSS JOIN zlkTCOUNT_LaneOfTravel "+
																				"CROSS JOIN zlkTCOUNT_Lanes "+
																			 "WHERE zlkTCOUNT_Intervals.code = @IntervalCode and "+
																			 "zlkTCOUNT_LaneOfTravel.code = @LaneCode and "+
																			 "zlkTCOUNT_Lanes.code = @DirectionCode",
																			 "@IntervalCode", Local_int,
																			 "@LaneCode", Lane,
																			 "@DirectionCode", Direction))
			{
				if (dtask.Rows.Count == 1)
				{
					HourlyCode		= (string)dtask.Rows[0]["interval"];
					t				= (string)dtask.Rows[0]["travel"];
					direction		= (string)dtask.Rows[0]["lane"];
				}
			}

			//use to export as csv.
			string badLine = string.Empty;
			// Column order is: reason, station number, PR, milepoint, year, month, day, day of
			// week, direction, lane of travel, start hour, machine, interval. Values are joined
			// without quoting, so a comma inside a value shifts the later columns.
			badLine = reason + "," +											
					row.StationNumber.ToString() + "," +								
					row.PRNo.ToString() + "," +										
					row.PR_MP.ToString() + "," +										
					row.Year.ToString() + "," +										
					row.Month.ToString() + "," +										
					row.Day.ToString() + "," +										
					row.DayOfWk.ToString() + "," +										
					direction + "," +													
					t + "," +															
					row.StartHour.ToString() + "," +									
					row.MachineNumber + "," +
					HourlyCode;
			_CsvString.Append(badLine).AppendLine();

			++_TotalBadRows; //used by program later to tell user how much failed to import.
		}



		/// <summary>
		/// Derives the average daily traffic from the count's duration and adds or saves it.
		/// </summary>
		/// <param name="count"></param>
		private void AddADT(VELVATEC.Roadsoft.TrafficCount.OM.StationSummaryCount count)
		{
			try
			{
				int adt = 0;

			   // FinalizeCountSet gives ID n, for n from 3 to 8, to a span of n-1 days, so the ADT
			   // is the total divided by those days with integer division. For example, 15001
			   // under ID 4 gives 5000. ID 2 uses the whole total, and ID 1 or 0 gives -1.
			   switch (count.Duration.ID)
				{
					case 2 : adt = count.TrafficCount; break;
					case 3 : adt = count.TrafficCount / 2; break;
					case 4 : adt = count.TrafficCount / 3; break;
					case 5 : adt = count.TrafficCount / 4; break;
					case 6 : adt = count.TrafficCount / 5; break;
					case 7 : adt = count.TrafficCount / 6; break;
					case 8 : adt = count.TrafficCount / 7; break;
					default: adt = -1; break;
				}

				// A zero or negative result stores no ADT.
				if (adt > 0)
				{
					// The ADT takes its date from the count's StartTime and keeps the count's ID.
					VELVATEC.Roadsoft.TrafficCount.OM.StationADT stationADT = new VELVATEC.Roadsoft.TrafficCount.OM.StationADT(count.StationID, count.StartTime, adt, true, count.ID);

					// When TCOUNT_GetADT returns a row for this station and count.Date, Save is
					// called instead of Add.
					using (System.Data.DataTable dtask = DALUtils.Procs.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
																					"TCOUNT_GetADT",																										
																					"@ID", count.StationID,
																					"@Date", count.Date))
					{
						if (dtask.Rows.Count == 0)
						{
							stationADT.Add();
						}
						else
						{
							stationADT.Save();
						}
					}
				}
			}
			catch (Exception e)
			{ 
				throw new TrafficCountException(e.ToString());
			}
		}
    }
}
