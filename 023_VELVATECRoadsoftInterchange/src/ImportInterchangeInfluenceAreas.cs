/*
 * Imports interchange influence areas from a tab-separated text file into the database.
 * ImportInfluenceAreas asks for the file, then passes a delegate to a LongProcessStatusForm. The
 * delegate runs three steps in order: build the DataTable schema, parse the file into it, and
 * bulk-load it into a temp table that a stored procedure then processes. Each step reports its
 * start and finish on the same status form. Any exception stops the chain and is displayed, and
 * the success message appears only after all three steps finish.
 */
using C1.C1Excel;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.Interchange
{
  static class ImportInterchangeInfluenceAreas
  {
    public static void ImportInfluenceAreas(InterchangeModuleManager moduleManager)
    {
      try
      {
        string importFile = "";
        using (OpenFileDialog ofd = new OpenFileDialog())
        {
          ofd.Filter = "Tab Separated File|*.txt";
          ofd.FileName = "InterchangeInfluenceAreas.txt";
          ofd.Title = "Import Interchange Influence Areas from ";

          // Cancelling ends the import before any status form or database work starts.
          if (ofd.ShowDialog() == DialogResult.Cancel)
          {
            return;
          }

          importFile = ofd.FileName;
        }

        LongProcessStatusForm statusForm = null;
        DataTable influenceData = new DataTable();
        bool allGood = false;

        // The delegate captures the statusForm variable, not its current value, so it sees the
        // form assigned below. allGood stays false if any step throws.
        ThreadStart startDelegate = delegate
        {
          try
          {

            // Order matters: parsing writes to columns that SetupDatatable creates, and the bulk
            // load copies the parsed rows.
            SetupDatatable(influenceData, statusForm);
            ParseTSV(importFile, influenceData, statusForm);
            AssociateICNWithAreaSegments(moduleManager, influenceData, statusForm);

            allGood = true;
          }
          catch (Exception ex)
          {
            CommonUtils.DisplayException(ex);
          }
          if(allGood)
          {
            MessageBox.Show("Import Successful.", "Success");
          }
        };

        statusForm = new LongProcessStatusForm(startDelegate,"Importing Influence Areas");
        statusForm.Text = "Importing Influence Areas";
        statusForm.ShowDialog();

      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }

    /// <summary>
    /// ID is the primary key, so a repeated row number would be rejected by Rows.Add. The parsers
    /// here never set ICN, so it reaches the server as DBNull.
    /// </summary>
    private static void SetupDatatable(DataTable influenceData, LongProcessStatusForm statusForm)
    {

      statusForm.SetStatus("Setting up DataTable");

      //setup datatable with schema matching staging table
      var column = new DataColumn("ID", typeof(int));
      influenceData.Columns.Add(column);
      var keyColumn = new List<DataColumn>();
      keyColumn.Add(column);
      influenceData.PrimaryKey = keyColumn.ToArray();

      column = new DataColumn("ICN", typeof(string));
      influenceData.Columns.Add(column);

      column = new DataColumn("PR", typeof(int));
      influenceData.Columns.Add(column);

      column = new DataColumn("BMP", typeof(double));
      influenceData.Columns.Add(column);

      column = new DataColumn("EMP", typeof(double));
      influenceData.Columns.Add(column);

      statusForm.SetStatusComplete("Setting up DataTable");
    }
    private static void ParseTSV(string selectedFile, DataTable influenceData, LongProcessStatusForm statusForm)
    {
      statusForm.SetStatus("Parsing file...");

      using (StreamReader sr = new StreamReader(selectedFile))
      {

        string line;
        int rowId = 1;
        // Every line is treated as data, including the first. A blank line, or one with fewer than
        // three fields, throws and ends the whole import.
        while ((line = sr.ReadLine()) != null)
        {
          try
          {
            var fields = line.Split('\t');

            DataRow influenceRow = influenceData.NewRow();
            influenceRow["ID"] = rowId;
            rowId = rowId + 1;
            // Fields map in order to PR, BMP and EMP, and any extra fields are ignored.
            // double.Parse uses the current culture's number format.
            influenceRow["PR"] = int.Parse(fields[0]);
            influenceRow["BMP"] = double.Parse(fields[1]);
            influenceRow["EMP"] = double.Parse(fields[2]);

            influenceData.Rows.Add(influenceRow);
          }
          catch (Exception ex)
          {
            // rowId has already been advanced, so rowId - 1 is the 1-based line number; a failure
            // on the third line reports row 3.
            throw new CoreException(string.Format("Exception parsing row:{0}", rowId -1), ex);
          }
        }
        
      }

      statusForm.SetStatusComplete("Parsing file...");

    }
    private static void ParseSpreadsheet(string selectedFile, DataTable influenceData, LongProcessStatusForm statusForm)
    {
      using (var workbook = new C1XLBook())
      {

        var status = String.Format("Loading spreadsheet: {0}...", Path.GetFileName(selectedFile));

        statusForm.SetStatus(status);

        workbook.Load(selectedFile);
        var sheet = workbook.Sheets[0];
        int numberOfRows = sheet.Rows.Count;
        int numberOfColumns = sheet.Columns.Count;

        statusForm.SetStatusComplete(status);


        statusForm.SetStatus("Parsing spreadsheet rows...");

        // Starts at index 1, skipping the first sheet row, and reads BMP, EMP and PR from columns
        // 5, 6 and 7. PR is unboxed as double before converting, since unboxing must match the
        // stored type.
        for (int rowIndex = 1; rowIndex < numberOfRows; rowIndex++)
        {
          try
          {
            DataRow influenceRow = influenceData.NewRow();
            influenceRow["ID"] = rowIndex;
            influenceRow["BMP"] = (double)sheet.GetCell(rowIndex, 5).Value;
            influenceRow["EMP"] = (double)sheet.GetCell(rowIndex, 6).Value;
            influenceRow["PR"] = (int)(double)sheet.GetCell(rowIndex, 7).Value;

            influenceData.Rows.Add(influenceRow);

            // Integer percentage of rows read: row 50 of 200 gives 25.
            statusForm.UpdateProgress((rowIndex * 100) / numberOfRows);
          }
          catch(Exception ex)
          {
            throw new CoreException(string.Format("Exception parsing row:{0}", rowIndex), ex); ;
          }

        }
      }
      statusForm.SetStatusComplete("Parsing spreadsheet rows...");
    }


    private static void AssociateICNWithAreaSegments(InterchangeModuleManager moduleManager, DataTable influenceData,LongProcessStatusForm statusForm)
    {
      statusForm.SetStatus("Matching areas with interchanges...");

      using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
      {
        connection.Open();
        using (var transaction = connection.BeginTransaction())
        {
          // The staging table is dropped first if it already exists in this session, then
          // recreated from the DataTable's columns.
          string createSQl = ImportExportUtils.GetCreateFromDataTableSQL("#influenceAreas", influenceData);
          createSQl = "IF (SELECT OBJECT_ID('tempdb..#influenceAreas')) is not null DROP TABLE #influenceAreas; " + createSQl;

          DALUtils.Inline.ExecuteNonQuery(transaction, createSQl);
          // The bulk copy and the stored procedure share this connection and transaction because a
          // #temp table is visible only to the session that created it.
          new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction)
          {
            DestinationTableName = "#influenceAreas"
          }.WriteToServer(influenceData);

          DALUtils.Procs.ExecuteNonQuery(transaction, "INTCHG_ImportInterchangeInfluenceAreas");

          // Without this commit the transaction rolls back on dispose, so a failure in the bulk
          // copy or the procedure leaves nothing half-imported.
          transaction.Commit();
        }
      }
      statusForm.SetStatusComplete("Matching areas with interchanges...");
    }

    private static DataTable ImportInfluenceDataFromFile(string importFile)
    {
      return new DataTable();
    }
  }
}
