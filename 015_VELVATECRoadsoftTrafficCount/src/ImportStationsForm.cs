/*
 * Imports a CSV file of traffic count stations into the database, then rebuilds the traffic count
 * shapes and reloads that map layer. The Import button validates the chosen path, and
 * ProcessIncomingFile parses the file into a DataTable and rejects it if the first row's framework
 * version differs from the current map's. Consecutive rows with the same station ID form one
 * group: the first row finds or creates the station, and later rows only attach road segments to
 * the station ID saved in _SaveStationID. Skipped rows and notes are added to csvString through
 * BadData, which is written as a report CSV next to the input file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.PCL;
using VELVATEC.Roadsoft.TrafficCount.OM;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TrafficCount
{
  public partial class ImportStationsForm : RSLDCBaseForm
  {
    #region Constants
    /// <summary>
    /// Column names of the report; every line that BadData appends has these four fields in this
    /// order.
    /// </summary>
    private const string CSV_HEADER = "Reason, Traffic ID, PR, Milepoint";
    private const string PR_MP_MISSING = "Error:  PR and Milepoint must be filled to add a station.  Blanks changed to -1.  Record skipped.";
    private const string EMP_LE_BMP = "Error:  Incoming emp must be greater than bmp.  Record skipped.";
    private const string NO_INT = "Error: No matching intersection within framework to reference this PR and Milepoint.";
    /// <summary>
    /// Only messages that start with "Error:" add to _TotalBadRows in BadData, so this warning and
    /// the two notes below are reported but not counted as skipped rows.
    /// </summary>
    internal const string WARNING_MP_FOR_PR_STNID_MATCH = "Warning:  Existing station was used but MP differs by >0.5 for match on PR and User Station ID.";
    internal const string EXISTING_STN_USED = "Existing station was used.";
    private const string STN_ALREADY_CREATED = "Station already created/updated.";
    private const string STN_NOT_CREATED = "Error:  Station could not be created.  Record skipped.";
    internal const string TOTAL_STATIONS_ADDED = "Total Stations Added:  ";
    #endregion
    #region Members
    /// <summary>
    /// Report text built up during an import; ValidateImportCriteria resets it to CSV_HEADER before
    /// each run, and BadData and ProcessIncomingFile append lines to it.
    /// </summary>
    internal string csvString = "Reason, Traffic ID, PR, Milepoint";
    private TrafficCountModuleSettings _TCSettings = new TrafficCountModuleSettings();
    private ViewManager _ViewManager;
    private List<string> _RecentImportFiles;
    private List<string> _RemovedRecentFiles = new List<string>();
    private string _IncomingFile;
    /// <summary>
    /// Framework map version of the current view, compared with the version in the file's first
    /// data row.
    /// </summary>
    private string _FWver;
    /// <summary>
    /// Station that later rows of the same group add road segments to; 0 when no station was found
    /// or created, which makes those rows add nothing.
    /// </summary>
    private int _SaveStationID;
    internal bool _NewStn;
    internal int _TotalBadRows;
    internal int _TotalStationsAdded;
    private DataView _DataView;
    #endregion

    #region Structures
    /// <summary>
    /// One file row, read by column position: 0 framework version, 1 user station ID, 2 and 3
    /// station PR and milepoint, 4 to 6 segment PR, bmp and emp, 7 and 8 latitude and longitude, 9
    /// reported year, 10 AADT year, 11 AADT.
    /// </summary>
    internal struct ParsedData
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

      /// <summary>
      /// Each numeric column that is an empty string becomes -1, which CheckRequiredFields and
      /// Add_AADT treat as blank. A cell that is not a string makes the cast throw, and text that
      /// does not parse makes Parse throw; the caller catches this only for the first row.
      /// </summary>
      public ParsedData(DataRow R)
      {
        FWver = (String)R[0];
        StatID = (String)R[1];
        if (string.IsNullOrEmpty((String)R[2])) PRofStn = -1;
        else PRofStn = int.Parse(R[2].ToString());
        if (string.IsNullOrEmpty((String)R[3])) PR_MP = -1;
        else PR_MP = decimal.Parse(R[3].ToString());
        if (string.IsNullOrEmpty((String)R[4])) PRofSeg = -1;
        else PRofSeg = int.Parse(R[4].ToString());
        if (string.IsNullOrEmpty((String)R[5])) bmp = -1;
        else bmp = decimal.Parse(R[5].ToString());
        if (string.IsNullOrEmpty((String)R[6])) emp = -1;
        else emp = decimal.Parse(R[6].ToString());
        if (string.IsNullOrEmpty((String)R[7])) latitude = -1;
        else latitude = decimal.Parse(R[7].ToString());
        if (string.IsNullOrEmpty((String)R[8])) longitude = -1;
        else longitude = decimal.Parse(R[8].ToString());
        if (string.IsNullOrEmpty((String)R[9])) RptdYear = -1;
        else RptdYear = short.Parse(R[9].ToString());
        if (string.IsNullOrEmpty((String)R[10])) aadtYear = -1;
        else aadtYear = short.Parse(R[10].ToString());
        if (string.IsNullOrEmpty((String)R[11])) aadt = -1;
        else aadt = int.Parse(R[11].ToString());
      }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// Opens form
    /// </summary>
    /// <param name="viewManager">View manager of current view</param>
    /// <param name="recentImportFiles">List of file names of recently imported survey files</param>
    public ImportStationsForm(ViewManager viewManager, List<string> recentImportFiles)
    {
      InitializeComponent();
      this._ImportButton.Image = Properties.Resources.ImportToDatabase_16x16;
      this._BrowseFolderButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.folder_find;
      this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
      // Going through the property rather than the field subscribes to the manager's Disposed
      // event, so the form closes when the view goes away.
      this.ViewManager = viewManager;
      this._RecentImportFiles = recentImportFiles;
      // Read once here, so a framework change after the form opens is not seen by the version
      // check.
      _FWver = ViewManager.CurrentFrameworkMapVersion;
    } // ImportCountsForm.ImportCountsForm()

    /// <summary>
    /// The form without a window of its own, for the import steps that ImportStationData runs
    /// </summary>
    internal ImportStationsForm()
    {
    }
    #endregion

    #region Properties
  
    /// <summary>
    /// Gets or sets the view manager
    /// </summary>
    public ViewManager ViewManager
    {
      [DebuggerStepThrough]
      get
      {
        return this._ViewManager;
      }
      set
      {
        // Moving the Disposed handler from the old manager to the new one means only the current
        // manager can close this form, and setting the same manager twice does not subscribe
        // twice.
        if (this._ViewManager != value)
        {
          if (this._ViewManager != null)
          {
            this._ViewManager.Disposed -= new EventHandler(this._ViewManager_Disposed);
          }

          this._ViewManager = value;

          if (this._ViewManager != null)
          {
            this._ViewManager.Disposed += new EventHandler(this._ViewManager_Disposed);
          }
        }
      }
    } // ImportCountsForm.ViewMgr
    
    #endregion

    #region Event Handlers

    /// <summary>
    /// Close form as cancel dialog result
    /// </summary>
    /// <param name="sender">Sender's object reference</param>
    /// <param name="e">Click event arguments</param>
    private void _CancelButton_Click(object sender, EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Close();
    } // ImportCountsForm..._CancelButton_Click()

    /// <summary>
    /// Open file browse dialog upon browse button click 
    /// </summary>
    /// <param name="sender">Sender's object reference</param>
    /// <param name="e">Click event arguments</param>
    private void _BrowseFolderButton_Click(object sender, EventArgs e)
    {
      try
      {
        string filePath = string.Empty;
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
          // Starts the dialog in the folder of the typed path, and preselects the file only when
          // it exists; a path that GetDirectoryName rejects throws and is shown by the catch
          // below.
          string cboValues = this._PathComboBox.Text.Trim();
          if (!string.IsNullOrEmpty(cboValues))
          {
            dialog.InitialDirectory = System.IO.Path.GetDirectoryName(cboValues);
            if (System.IO.File.Exists(cboValues))
              dialog.FileName = System.IO.Path.GetFileName(cboValues);
          }
          dialog.Title = "Browse For Traffic Count File";
          dialog.Filter = "Comma Separated File (*.csv)|*.csv";
          dialog.FilterIndex = 1;
          if (dialog.ShowDialog(this) == DialogResult.Cancel)
            return;

          // Only the combo text is changed here; ValidateImportCriteria reads the path from the
          // combo again when Import is clicked.
          _IncomingFile = dialog.FileName;
          filePath = dialog.FileName;
        }
        if (string.IsNullOrEmpty(_IncomingFile))
          return;

        //update the search text
        this._PathComboBox.Text = filePath;
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    } // ImportCountsForm..._BrowseFolderButton_Click()

    /// <summary>
    /// Import data to database on import button click
    /// </summary>
    /// <param name="sender">Sender's object reference</param>
    /// <param name="e">Click event arguments</param>
    private void _ImportButton_Click(object sender, EventArgs e)
    {
      //Update sorted list of recent files
      _TCSettings.AddTCImportPathToRecent(_PathComboBox.Text);
      // The typed path joins the recent list before it is validated, and rebinding the DataSource
      // refreshes the dropdown with the new list.
      _RecentImportFiles = _TCSettings.RecentTCImportPaths;
      _PathComboBox.DataSource = _RecentImportFiles;

      if (!ValidateImportCriteria())
        return;

      // Counters start at zero for each run; BadData and CreateStation_Part2 raise them during
      // ProcessIncomingFile.
      _TotalBadRows = 0;
      _TotalStationsAdded = 0;

      if (ProcessIncomingFile())
      {
        if (csvString != string.Empty)
          MessageBox.Show("Station Import completed successfully." + global::System.Environment.NewLine + global::System.Environment.NewLine +
            "File of import results is in directory of incoming file." + global::System.Environment.NewLine +
            "Not Processed:  " + _TotalBadRows.ToString() +
              "   Stations Added: " + _TotalStationsAdded.ToString(), "Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
          MessageBox.Show("Station Import completed successfully." + "   Stations Added: " + _TotalStationsAdded.ToString(),
            "Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);

        // After a successful import the built-in traffic count layer is loaded into the current
        // view, shown, and its feature table and visibility data are refreshed so the new stations
        // appear.
        Core.View view = ViewManager.CurrentView;

        BuiltinMapLayer lyr = Core.View.LoadBuiltInLayer(ref view, DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.TrafficCount);
        lyr.Visible = true;
        lyr.PopulateUserFeatureTable();
        lyr.UpdateConditionalVisibilityData();
        lyr.Update();
      }
    } // ImportCountsForm._ImportButton_Click()

    /// <summary>
    /// Sets import file path to text box on form load
    /// </summary>
    /// <param name="sender">Sender's object reference</param>
    /// <param name="e">Click event arguments</param>
    private void ImportCountsForm_Load(object sender, EventArgs e)
    {
      // The header option is checked by default, so without a change the first row of the file is
      // read as column names.
      _CheckBoxHeader.Checked = true;
      this._PathComboBox.DataSource = _RecentImportFiles;
    } // ImportCountsForm.ImportCountsForm_Load()

    /// <summary>
    /// The current view's view manager was disposed.
    /// </summary>
    /// <param name="sender">Sender's object reference</param>
    /// <param name="e">Click event arguments</param>
    private void _ViewManager_Disposed(object sender, EventArgs e)
    {
      try
      {
        // Runs when the view manager is disposed; any failure while closing is shown instead of
        // thrown.
        this.Close();
        this.Dispose();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    } // ImportCountsForm..._ViewManager_Disposed()
    #endregion

    #region Private Methods
    /// <summary>
    /// Validates the import criteria
    /// </summary>
    /// <returns>True if validation succeeded; otherwise false</returns>
    private bool ValidateImportCriteria()
    {
      // A blank path stops the import with no message.
      if (string.IsNullOrEmpty(_PathComboBox.Text))
        return false;

      _IncomingFile = _PathComboBox.Text.Trim();

      //check that file exists
      //  if not prompt whether or not to remove from list of recent files
      try
      {
        // For a missing file the user chooses whether to drop the path from the recent list; in
        // either case the path and combo text are cleared and the import stops.
        if (!System.IO.File.Exists(_IncomingFile))
        {
          if (MessageBox.Show(this, "Selected File Not Found" + Environment.NewLine +
            "Remove From Recent Imports", "File Not Found", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            _RecentImportFiles.Remove(_IncomingFile);
          _RemovedRecentFiles.Add(_IncomingFile);
          _IncomingFile = string.Empty;
          _PathComboBox.Text = string.Empty;
          return false;
        }
      }
      catch (Exception e)
      {
        CommonUtils.DisplayException(e, this);
        return false;
      }

      // Resets the report so lines from an earlier import in the same form are not written again.
      csvString = CSV_HEADER;
      return true;
    } // ImportCountsForm.ValidateImportCriteria()

    /// <summary>
    /// Main method for processing text file
    /// </summary>
    /// <returns>True if successful; otherwise False</returns>
    private bool ProcessIncomingFile()
    {
      try
      {
        //  Get the data from the csv file
        DataTable dataTable = null;
        // The delimiter is always a comma and the checkbox only decides whether the first row is
        // treated as column names.
        using (TextFileParser parser = new TextFileParser(this._IncomingFile))
        {
          parser.ColumnDelimiter = ',';
          if (_CheckBoxHeader.Checked)
            parser.FirstRowHasHeader = true;
          else
            parser.FirstRowHasHeader = false;
          dataTable = parser.GetDataTable();
        }
        ParsedData file;
        try
        {
          // The framework version is read from the first data row, so a file with no data rows,
          // or one whose columns don't parse, is rejected here as not in the expected
          // format.
          file = new ParsedData(dataTable.Rows[0]);
        }
        catch (Exception)
        {
          MessageBox.Show(this, "Selected file is not in format expected.", "Selected File Invalid", MessageBoxButtons.OK, MessageBoxIcon.Warning);   
          return false;
        }
        // A file from another framework version is refused before any row is written, since its PR
        // and milepoint values would be looked up in the current framework.
        if (file.FWver != _FWver)
        {
          MessageBox.Show(this, "Framework version on selected file does not match. File version:  " + file.FWver + "      Roadsoft framework version:  " + _FWver,
            "Framework Version Mismatch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        // Grouping relies on row order: rows of one station must be next to each other, because a
        // row only counts as part of a group when its station ID equals that of the last accepted
        // row.
        string prevStatID = "";
        foreach (DataRow row in dataTable.Rows)
        {
          ParsedData parsedRowData = new ParsedData(row);

          if (CheckRequiredFields(parsedRowData))
          {
            if (prevStatID == parsedRowData.StatID)
            {
              // A group whose station could not be found or created left _SaveStationID at 0, so
              // its later rows add no segments.
              if (_SaveStationID != 0)
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationROADSegs_AddFromFile",
                  "@StationID", _SaveStationID, "@PRNO", parsedRowData.PRofSeg, "@bmp", parsedRowData.bmp, "@emp", parsedRowData.emp, "@New", _NewStn);
            }
            else
            {
              // Each new group starts as not new; CreateStation sets this to true only when it
              // inserts a station.
              _NewStn = false;
              using (DataTable dtStn = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                  "SELECT * FROM [dbo].[TCOUNT_Station] WHERE PRNo = @PRNo AND UserStationID=@UsrStnID",
                  "@PRNo", parsedRowData.PRofStn, "@UsrStnID", parsedRowData.StatID))
              {
                // A station is matched on both PR and user station ID; a match updates that
                // station and adds this row's segment through the same procedure used for later
                // rows, with @New false.
                if (dtStn.Rows.Count > 0) // update station and roadSegs if row exists for this station and PR
                {
                  _SaveStationID = (int)dtStn.Rows[0]["ID"];
                  using (DataTable dtRoadSegs = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationROADSegs_AddFromFile",
                    "@StationID", _SaveStationID, "@PRNO", parsedRowData.PRofSeg, "@bmp", parsedRowData.bmp, "@emp", parsedRowData.emp, "@New", _NewStn))
                  {
                    StationUpdate(parsedRowData, _SaveStationID);
                    Add_AADT(_SaveStationID, parsedRowData.aadtYear, parsedRowData.aadt);
                  }
                  //may end up adding new bmp emp to existing record.  Add informational note.
                  BadData(parsedRowData, EXISTING_STN_USED);
                  // Example: file milepoint 2.00 and stored MP 2.60 differ by 0.60, which is above
                  // 0.5, so a warning line is added as well.
                  if (Math.Abs(parsedRowData.PR_MP - (decimal)dtStn.Rows[0]["MP"]) > .5m) //report if PR and mp differ by more than 0.5
                    BadData(parsedRowData, WARNING_MP_FOR_PR_STNID_MATCH);
                }
                else
                  CreateStation(parsedRowData, out _SaveStationID); //create a new station and update roadSegs with bmp and emp
              }
              // Set only for rows that pass CheckRequiredFields, so a rejected row neither starts
              // nor ends a group.
              prevStatID = parsedRowData.StatID;
            }
          }
        }     //  end of foreach row of incoming data

        string stringRow = string.Empty;
        // The trailing commas pad the total line to the report's four columns.
        stringRow = TOTAL_STATIONS_ADDED + _TotalStationsAdded.ToString() + ", , , ";
        csvString = csvString + Environment.NewLine + stringRow;

        if (!string.IsNullOrEmpty(csvString) && csvString != CSV_HEADER)
        {
          string dir = string.Empty;
          // Scans back from the end of the path to the last backslash and keeps what comes before
          // it; for example "C:\data\stations.csv" gives "C:\data".
          for (int i = _IncomingFile.Length; i > 0; i--)
          {
            if (_IncomingFile.Substring(i - 1, 1) == "\\")
            {
              dir = _IncomingFile.Substring(0, i - 1);
              i = 0;
            }
          }
          // Month, day, year, hour and minute joined by underscores without zero padding, so two
          // imports in the same minute write the same file name.
          string time = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Hour.ToString()
               + "_" + DateTime.Now.Minute.ToString();
          System.IO.File.WriteAllText(dir + "\\TrafficStationImportReport_" + time + ".csv", csvString);
        }
        // Shapes are rebuilt for the traffic count stations in a modal progress form, with the
        // wait cursor shown until it returns.
        using (LongProcessRunnerForm frm = new LongProcessRunnerForm(() => new ShapeCreator().CreateTrafficCountShapes(true), "Creating Shapes..."))
        {
          this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
          frm.ShowDialog(this);
          this.Cursor = System.Windows.Forms.Cursors.Default;
        }
      }
      catch (Exception e)
      {
        // Any exception, including the TrafficCountException from CreateStation, ends the whole
        // import here and returns false, so no layer reload runs.
        CommonUtils.DisplayException(e, this);
        return false;
      }
      return true;
    } // ImportCountsForm.ProcessIncomingFile()

    /// <summary>
    /// Looks up the framework segment for the station's PR and milepoint; exactly one matching row
    /// is required, and none or several is reported as NO_INT with StationID left at 0.
    /// </summary>
    internal void CreateStation(ParsedData _ParsedRowData, out int StationID)
    {
      try
      {
        StationID = 0;
        using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
          "TCOUNT_GetSegID_Ptid", "@PRNO", _ParsedRowData.PRofStn, "@MP", _ParsedRowData.PR_MP))
        {
          if (dt.Rows.Count == 1)
          {
            int FWSegID = (int)dt.Rows[0]["ID"];
            String PtID = dt.Rows[0]["BPT"].ToString();
            // Distance from the segment's start point, for example milepoint 3.25 on a segment
            // with Bmp 3.00 gives 0.25.
            decimal refMiles = _ParsedRowData.PR_MP - (decimal)dt.Rows[0]["Bmp"];
            int IntUID;
            int.TryParse(dt.Rows[0]["UID"].ToString(), out IntUID);
            CreateStation_Part2(_ParsedRowData, refMiles, PtID, FWSegID, out StationID);
            // This is set after a successful insert, so later rows with the same station ID pass
            // @New = true when adding their road segments.
            if (StationID != 0)
              _NewStn = true;  //used in procedure to add roadSegsID
            else
              BadData(_ParsedRowData, STN_NOT_CREATED);
          }
          else
            BadData(_ParsedRowData, NO_INT);
        }
      }
      catch (Exception e)
      {
        // Errors are rethrown so that ProcessIncomingFile stops the import instead of moving on to
        // the next row.
        throw new TrafficCountException(e.ToString());
      }
    } // ImportCountsForm.CreateStation()

    private void CreateStation_Part2(ParsedData row, decimal refMiles, string PtID, int SegID, out int StationID)
    {
      StationID = 0;
      try
      {
        List<IDbDataParameter> outputPrms = new List<IDbDataParameter>();
        SqlParameter paramOut = new SqlParameter("@ID", SqlDbType.Int);
        paramOut.Direction = ParameterDirection.Output;
        outputPrms.Add(paramOut);


        bool GPSLocation = false;
        // Blank year or AADT fields show as -1 in this memo; StationUpdate builds the same text to
        // detect a repeat import.
        String memo = row.RptdYear.ToString() + " HPMS reported AADT: " + row.aadt.ToString() + "    taken: " + row.aadtYear.ToString();
        DALUtils.Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationInsert_byBmp", outputPrms, "@PRNo",
          row.PRofStn, "@MP", row.PR_MP, "@RefMiles", refMiles, "@PtID", PtID, "@FWSegID", SegID, "@Memo", memo, "@GPSLocation", GPSLocation,
          "@Latitude", row.latitude, "@Longitude", row.longitude, "@UsrStnID", row.StatID, "@Cmcl", 0, "@PRofSeg", row.PRofSeg, "@Bmp", row.bmp,
          "@Emp", row.emp);

        StationID = (int)paramOut.Value;
        // Counted only after the insert returned an ID, so failed inserts are not in the total.
        _TotalStationsAdded++;
        Add_AADT(StationID, row.aadtYear, row.aadt);
      }
      catch (Exception e)
      {
        CommonUtils.DisplayException(e, this);
      }
    } // ImportCountsForm.CreateStation_Part2()

    internal void Add_AADT(int StationID, Int16 Year, int aadt)
    {
      try
      {
        // A blank AADT year, parsed as -1, adds no AADT row.
        if (Year > 0)
        {
          using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetAADT", "@ID", StationID, "@Year", Year))
          {
            // An AADT row is added only if the station has none for that year, so importing the
            // same file twice does not add it again; factor 0 and a fixed ADT date are stored with
            // it.
            if (dt.Rows.Count == 0) // insert a row into AADT table if row doesn't already exist for this station and year
            {
              DateTime ADTDate = new DateTime(1900, 1, 1);
              DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_AADTInsert", "@ID", StationID,
                "@Year", Year, "@AADT", aadt, "@Factor", 0.0, "@ADTDate", ADTDate);
            }
          }
        }
      }
      catch (Exception e)
      {
        CommonUtils.DisplayException(e, this);
      }
    }

    /// <summary>
    /// Columns of the TCOUNT_GetStation result are read by position: 8 as the memo, 10 and 11 as
    /// latitude and longitude, so a change to that procedure's column order changes what is
    /// compared.
    /// </summary>
    internal void StationUpdate(ParsedData dtaRow, int StationID)
    {
      try
      {
        using (DataTable dtta = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetStation", "@ID", StationID))
        {
          if (dtta.Rows.Count > 0)
          {
            String memo = dtaRow.RptdYear.ToString() + " HPMS reported AADT: " + dtaRow.aadt.ToString() + "    taken: " + dtaRow.aadtYear.ToString();
            foreach (DataRow row in dtta.Rows)
            {
              String memoExisting = row[8].ToString();
              decimal lat = decimal.Parse(row[10].ToString());
              decimal lon = decimal.Parse(row[11].ToString());
              // When the memo already holds this text and the coordinates are equal, the row is
              // noted as already done; otherwise the new memo is added on its own line and the
              // coordinates are replaced.
              if (memoExisting.Contains(memo) && lat == dtaRow.latitude && lon == dtaRow.longitude) //no need to update with same memo
              {
                BadData(dtaRow, STN_ALREADY_CREATED);
              }
              else
              {
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                  "Update TCOUNT_Station SET memo=@Memo, latitude=@Latitude, longitude=@Longitude Where ID=@ID",
                  "@Memo", memoExisting + Environment.NewLine + memo, "@Latitude", dtaRow.latitude, "@Longitude", dtaRow.longitude, "@ID", StationID);
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        CommonUtils.DisplayException(e, this);
      }
    } // ImportCountsForm.StationUpdate()    

    /// <summary>
    /// Sets default error message for a row with blank required fields
    /// </summary>
    /// <param name="row">Row from incoming file</param>
    /// <returns></returns>
    internal bool CheckRequiredFields(ParsedData row)
    {
      bool goodData = true;
      try
      {
        // Blank PR or milepoint, parsed as -1, fails here; the message text says the row is
        // skipped.
        if (row.PRofStn < 0 || row.PR_MP < 0)
        {
          BadData(row, PR_MP_MISSING);
          goodData = false;
        }
        else if (row.emp <= row.bmp)
        {
          BadData(row, EMP_LE_BMP);
          goodData = false;
        }
      }

      catch (Exception e)
      {
        // After an exception the row is still treated as good.
        CommonUtils.DisplayException(e, this);
      }
      return goodData;
    } // ImportCountsForm.CheckRequiredFields()

    /// <summary>
    /// Builds a Csv string to be written to results folder when Process Incoming File is finished
    /// Updates counter of rows not imported
    /// </summary>
    /// <param name="row">Row from incoming file</param>
    /// <param name="reason">Reason that data is not being imported</param>
    internal void BadData(ParsedData row, string reason)
    {
      string stringRow = string.Empty;
      // One report line: the reason, then station ID, PR and milepoint from the row; a reason that
      // contains commas would shift these fields in the CSV.
      stringRow = reason + "," + row.StatID.ToString() + "," + row.PRofStn.ToString()
               + "," + row.PR_MP.ToString();
      csvString = csvString + Environment.NewLine + stringRow;

      // Only reasons starting with "Error:" count as rows not processed, so warnings and notes
      // about existing stations leave _TotalBadRows unchanged.
      if (reason.Substring(0, 6) == "Error:")
        _TotalBadRows += 1;
    } // ImportCountsForm.BadData()
    #endregion
  }
}
