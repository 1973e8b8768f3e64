/*
 * Provides the migration steps that re-reference GPS-located traffic count stations and drainage
 * points, rebuild shapes and reload built-in layers, plus helpers for extracting archive files,
 * finding intersections and bulk-loading text and SQL files. The GPS steps read rows, pass the
 * table to MigrateGPSPoints, write the changed MP, RefMiles and PtID columns back, and relink each
 * row to a segment, all inside one _Transaction that they begin and commit. The import helpers
 * share that _Transaction, so the caller must begin it first. The intersection helpers share the
 * lazily loaded _FWIntTable cache. Progress and status are reported through _StatusForm.
 */
namespace VELVATEC.Roadsoft.TalvaDor
{
  using System;
  
  internal partial class Migration
  {
    
    // Migrate points for modules of items that have GPSLocation: TCount 
    private void MigrateGPSTrafficCounts()
    {
      // Skips the step when the traffic count layer has no data.
      if (!(_LayerHasData[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficCount]))
      {
        return;
      }
      string _Task = "Migrating GPS located Traffic Counts";
      try
      {
        string sql = "SELECT ID, PRNo, Latitude AS Lat, Longitude as Lon, MP, RefMiles, PtID FROM dbo.TCOUNT_Station WHERE GPSLocation=1 ORDER BY PRNo";
        using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter())
        {
          using (System.Data.DataTable dt = DALUtils.Inline.GetDataTable(((DALRINOR.Common.DB.PCL.IDBConnectionProvider)(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo)), sql))
          {
            // Returning here leaves the method before any transaction begins, so no status is
            // shown and nothing is committed.
            if ((dt.Rows.Count == 0))
            {
              // Nothing to migrate
              return;
            }
            _StatusForm.SetStatus(_Task);
            MigrateGPSPoints(dt);
            // The row updates and the link update below run in this single transaction and are
            // committed together.
            _Transaction = _Connection.BeginTransaction();
            da.UpdateCommand = ((System.Data.SqlClient.SqlCommand)(DALRINOR.Common.Extensions.PCL.DbExtensions.CreateCommand(((System.Data.Common.DbTransaction)(_Transaction)))));
            da.UpdateCommand.CommandText = "UPDATE dbo.TCOUNT_Station SET MP=@MP, RefMiles=@refMiles, PtID=@ptID WHERE ID=@ID";
            da.UpdateCommand.Parameters.Add("@MP", System.Data.SqlDbType.Decimal).SourceColumn = "MP";
            da.UpdateCommand.Parameters.Add("@refMiles", System.Data.SqlDbType.Decimal).SourceColumn = "RefMiles";
            da.UpdateCommand.Parameters.Add("@ptID", System.Data.SqlDbType.VarChar).SourceColumn = "PtID";
            da.UpdateCommand.Parameters.Add("@ID", System.Data.SqlDbType.Int).SourceColumn = "ID";
            // DataAdapter.Update sends an UPDATE only for rows whose RowState is Modified, so rows
            // left unchanged by MigrateGPSPoints cause no database write.
            da.Update(dt);
          }
          // Now update links
          sql = "UPDATE s SET s.FWSegID = fw.ID FROM dbo.TCOUNT_Station s "
                  + "INNER JOIN FW_FWSegMst fw ON s.PRNo = fw.PRNo AND s.MP >= fw.BMP AND s.MP <= fw.EMP "
                  + "WHERE s.GPSLocation=1 ";
          // A station is linked to the segment on its PRNo whose BMP..EMP range holds its MP, with
          // both ends inclusive. If MP equals one segment's EMP and the next segment's BMP, both
          // match, and SQL Server's UPDATE FROM keeps only one of them, with no set choice.
          DALUtils.Inline.ExecuteNonQuery(((System.Data.Common.DbTransaction)(_Transaction)), sql);
          _Transaction.Commit();
        }
        _StatusForm.SetStatusComplete(_Task);
      }
      catch (System.Exception e)
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("An exception was thrown " + (_Task + ".")), e);
      }
    }
    
    // Create shapefile from TrafficCount
    private void CreateTrafficCountShapes()
    {
      if (!(_LayerHasData[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficCount]))
      {
        return;
      }
      string _Task = "Creating Traffic Count Shapes";
      // Status is set before the try, so it shows even if creating the ShapeCreator fails.
      _StatusForm.SetStatus(_Task);
      try
      {
        VELVATEC.Roadsoft.Core.ShapeCreator sc = new VELVATEC.Roadsoft.Core.ShapeCreator();
        sc.ShapeCreatorStatusUpdated += new VELVATEC.Roadsoft.Core.ShapeCreatorStatusUpdatedEventHandler(ShapeCreatorStatusUpdated);
        sc.CreateTrafficCountShapes();
        _StatusForm.SetStatusComplete(_Task);
        // Resets the progress bar, which the ShapeCreatorStatusUpdated handler may have moved.
        _StatusForm.UpdateProgress(0);
      }
      catch (System.Exception e)
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("An exception was thrown " + (_Task + ".")), e);
      }
    }
    
    // Create shapefile from TrafficSignal
    private void CreateTrafficSignalShapes()
    {
      if (!(_LayerHasData[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficSignal]))
      {
        return;
      }
      string _Task = "Creating Traffic Signal Shapes";
      _StatusForm.SetStatus(_Task);
      try
      {
        VELVATEC.Roadsoft.Core.ShapeCreator sc = new VELVATEC.Roadsoft.Core.ShapeCreator();
        sc.ShapeCreatorStatusUpdated += new VELVATEC.Roadsoft.Core.ShapeCreatorStatusUpdatedEventHandler(ShapeCreatorStatusUpdated);
        sc.CreateTrafficSignalShapes();
        _StatusForm.SetStatusComplete(_Task);
        _StatusForm.UpdateProgress(0);
      }
      catch (System.Exception e)
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("An exception was thrown " + (_Task + ".")), e);
      }
    }

    // Migrate points for modules of items that have GPSLocation: Drainage Points 
    private void MigrateGPSNetworkPointReference()
    {
      // Unlike the traffic count steps, this has no layer-has-data check; only an empty query
      // result stops it.
      string _Task = "Migrating GPS located Drainage Points";
      try
      {
        // Columns are aliased to PRNo, Lat, Lon, MP and PtID so that MigrateGPSPoints gets the
        // same column names it gets from the traffic count query.
        string sql = "SELECT ID, CorridorID as PRNo, Latitude AS Lat, Longitude as Lon, MeasurePoint as MP, RefMiles, PointID as PtID FROM Network.PointReference WHERE CorridorID>0 ORDER BY CorridorID ";
        using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter())
        {
          using (System.Data.DataTable dt = DALUtils.Inline.GetDataTable(((DALRINOR.Common.DB.PCL.IDBConnectionProvider)(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo)), sql))
          {
            if ((dt.Rows.Count == 0))
            {
              // Nothing to migrate
              return;
            }
            _StatusForm.SetStatus(_Task);
            MigrateGPSPoints(dt);
            _Transaction = _Connection.BeginTransaction();
            da.UpdateCommand = ((System.Data.SqlClient.SqlCommand)(DALRINOR.Common.Extensions.PCL.DbExtensions.CreateCommand(((System.Data.Common.DbTransaction)(_Transaction)))));
            // Writes the aliased columns back to their real names (MP to MeasurePoint, PtID to
            // PointID).
            da.UpdateCommand.CommandText = "UPDATE Network.PointReference SET MeasurePoint=@MP, RefMiles=@refMiles, PointID=@ptID WHERE ID=@ID";
            da.UpdateCommand.Parameters.Add("@MP", System.Data.SqlDbType.Decimal).SourceColumn = "MP";
            da.UpdateCommand.Parameters.Add("@refMiles", System.Data.SqlDbType.Decimal).SourceColumn = "RefMiles";
            da.UpdateCommand.Parameters.Add("@ptID", System.Data.SqlDbType.VarChar).SourceColumn = "PtID";
            da.UpdateCommand.Parameters.Add("@ID", System.Data.SqlDbType.Int).SourceColumn = "ID";
            da.Update(dt);
          }
          // Now update links
          sql = @"UPDATE Network.PointReference SET LinkID = -1;
                       UPDATE c SET c.LinkID = fw.ID FROM Network.PointReference c
                           INNER JOIN dbo.FW_FWSegMst fw ON c.CorridorID = fw.PRNo AND c.MeasurePoint >= fw.BMP AND c.MeasurePoint <= fw.EMP;
                       UPDATE Network.PointReference SET CorridorID = 0 WHERE LinkID = -1; ";
          // The three statements run in order: every LinkID is reset to -1, matching points get
          // their segment ID, and points still at -1 get CorridorID 0. Example: a point on
          // corridor 12 at MeasurePoint 3.5 with no segment covering 3.5 ends with LinkID -1 and
          // CorridorID 0, so the CorridorID>0 filter leaves it out on the next run.
          DALUtils.Inline.ExecuteNonQuery(((System.Data.Common.DbTransaction)(_Transaction)), sql);
          _Transaction.Commit();
        }
        _StatusForm.SetStatusComplete(_Task);
      }
      catch (System.Exception e)
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("An exception was thrown " + (_Task + ".")), e);
      }
    }
    
    // Create shapefile from Linearly Referenced Line (PRDrain or Custom Linestring)
    private void CreateLinearReferencedLineShapes()
    {
      string _Task = "Creating Linear Referenced Drainage Line Shapes";
      _StatusForm.SetStatus(_Task);
      try
      {
        VELVATEC.Roadsoft.Core.ShapeCreator sc = new VELVATEC.Roadsoft.Core.ShapeCreator();
        sc.ShapeCreatorStatusUpdated += new VELVATEC.Roadsoft.Core.ShapeCreatorStatusUpdatedEventHandler(ShapeCreatorStatusUpdated);
        // Drainage lines are always built.
        sc.CreateLinearReferencedLineShapes("TTK_Storm_DrainageLine", 40);
        // Custom lines are built only when the TTK_Custom_Line_FEA table exists; the same
        // ShapeCreator and its status handler are reused.
        if (VELVATEC.Common.DB.CommonDBUtils.TableExists(((DALRINOR.Common.DB.PCL.IDBConnectionProvider)(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo)), "TTK_Custom_Line_FEA"))
        {
          _Task = "Creating Linear Referenced Custom Shapes";
          _StatusForm.SetStatus(_Task);
          sc.CreateLinearReferencedLineShapes("TTK_Custom_Line", 2000);
        }
      }
      catch (System.Exception e)
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("An exception was thrown " + (_Task + ".")), e);
      }
      finally
      {
        // Runs whether or not the try threw, and marks complete whichever task name was set last.
        _StatusForm.SetStatusComplete(_Task);
        _StatusForm.UpdateProgress(0);
      }
    }
    
    // Create Shapefiles from builtin ReloadLayers 
    private void ReloadBuiltInLayers()
    {
      string _Task = "Reloading Built-in Layers";
      string layer = string.Empty;
      try
      {
        if ((_BuiltInLayersToReload.Count == 0))
        {
          return;
        }
        _StatusForm.SetStatus(_Task);
        // Bridge and Crash layers are skipped; every other listed layer is imported.
        foreach (DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType l in _BuiltInLayersToReload)
        {
          if ((l != DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Bridge))
          {
            if ((l != DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Crash))
            {
              try
              {
                // Load this shapefile..
                VELVATEC.Roadsoft.Core.DistributionFileInfo dfi = this._LocalDistributionInfo.GetDistributionFileInfoForLayer(l);
                // Set after the lookup, so if the lookup throws, layer still holds the previous
                // layer's name in the error message.
                layer = l.Description;
                _StatusForm.SetSubStatus(layer);
                try
                {
                  // Import failures are only written to the trace, so the loop goes on to the next
                  // layer.
                  dfi.ImportShapeFileToDatabase(((LorlaRel.RENNORIX.DRAROVEL_Viewer)(_ViewManager.Viewer)));
                }
                catch (System.Exception swallowEx)
                {
                  System.Diagnostics.Trace.WriteLine((("Swallowed exception (" + (swallowEx.GetType().Name + (") (Loading " + (layer + "): "))))
                              + (swallowEx.ToString() + "")), "Migration");
                }
              }
              catch (System.Exception e)
              {
                // Errors from the lookup or from reading the description are shown to the user and
                // the loop continues. Only errors outside the loop reach the outer catch and stop
                // the step.
                DALRINOR.Common.Utils.CommonUtils.DisplayException(((System.Exception)(new VELVATEC.Roadsoft.Core.CoreException(("An exception was thrown loading layer: " + layer), e))), ((System.Windows.Forms.Form)(_StatusForm)));
              }
            }
          }
        }
        _StatusForm.SetStatusComplete(_Task);
      }
      catch (System.Exception e)
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("An exception was thrown " + (_Task + (": " + (layer + ".")))), e);
      }
    }
    
    #region SQL Utility Functions
    
    /// <summary>
    /// Drops a temp table only if it exists, so calling it for a table that was never created does
    /// not fail. Example: "#Tmp" gives IF (SELECT OBJECT_ID('tempdb..#Tmp')) IS NOT NULL DROP TABLE
    /// #Tmp. Quotes are doubled only inside the OBJECT_ID literal; the name is appended as-is after
    /// DROP TABLE.
    /// </summary>
    private void DropTempTable(string table)
    {
      DALUtils.Inline.ExecuteNonQuery(((System.Data.Common.DbTransaction)(_Transaction)), ("IF (SELECT OBJECT_ID(\'tempdb.." + (table.Replace("\'", "\'\'") + "\')) IS NOT NULL DROP TABLE ")) + (table), new object[0]);
    }
    #endregion
    
    #region Utility Functions
    
    private void EmptyTable(string tableName)
    {
      // Empties the table through a stored procedure inside the current transaction.
      DALUtils.Procs.ExecuteNonQuery(((System.Data.Common.DbTransaction)(_Transaction)), "dbo.UTIL_EmptyTable", 600, "@tableName", tableName);
    }
    
    /// <summary>
    /// Extracts one file from the basemap archive into _TempFWFolder and returns false, with a
    /// sub-status message, when the archive lacked it. Old copies are deleted first so that a stale
    /// file is not taken for a fresh extract.
    /// </summary>
    private bool ExtractBasemapDataFile(string dataFile)
    {
      bool res = true;
      if (System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, dataFile)))
      {
        System.IO.File.Delete(System.IO.Path.Combine(_TempFWFolder, dataFile));
      }
      System.Collections.Generic.List<string> dataFiles = new System.Collections.Generic.List<string>();
      dataFiles.Add(dataFile);
      // A shapefile needs its index and attribute companions; the extension test ignores case, so
      // "Roads.SHP" also pulls Roads.shx and Roads.dbf.
      if (DALRINOR.Common.Extensions.PCL.StringExtensions.EqualsIgnoreCase(System.IO.Path.GetExtension(dataFile), ".shp"))
      {
        string shapeFile = System.IO.Path.GetFileNameWithoutExtension(dataFile);
        if (System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".shx"))))
        {
          System.IO.File.Delete(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".shx")));
        }
        if (System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".dbf"))))
        {
          System.IO.File.Delete(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".dbf")));
        }
        dataFiles.Add((shapeFile + ".shx"));
        dataFiles.Add((shapeFile + ".dbf"));
      }
      VELVATEC.Roadsoft.Shared.SharedUtils.UnzipFilesFromArchive(_BasemapZipFile, dataFiles, _TempFWFolder);
      if (!(System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, dataFile))))
      {
        _StatusForm.SetSubStatus((dataFile + " not found..."));
        res = false;
      }
      return res;
    }
    
    /// <summary>
    /// Same extraction as ExtractBasemapDataFile but from _FWZipFile, and a missing file throws
    /// instead of returning false.
    /// </summary>
    private void ExtractFWDataFile(string dataFile)
    {
      if (System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, dataFile)))
      {
        System.IO.File.Delete(System.IO.Path.Combine(_TempFWFolder, dataFile));
      }
      System.Collections.Generic.List<string> dataFiles = new System.Collections.Generic.List<string>();
      dataFiles.Add(dataFile);
      if (DALRINOR.Common.Extensions.PCL.StringExtensions.EqualsIgnoreCase(System.IO.Path.GetExtension(dataFile), ".shp"))
      {
        string shapeFile = System.IO.Path.GetFileNameWithoutExtension(dataFile);
        if (System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".shx"))))
        {
          System.IO.File.Delete(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".shx")));
        }
        if (System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".dbf"))))
        {
          System.IO.File.Delete(System.IO.Path.Combine(_TempFWFolder, (shapeFile + ".dbf")));
        }
        dataFiles.Add((shapeFile + ".shx"));
        dataFiles.Add((shapeFile + ".dbf"));
      }
      VELVATEC.Roadsoft.Shared.SharedUtils.UnzipFilesFromArchive(_FWZipFile, dataFiles, _TempFWFolder);
      if (!(System.IO.File.Exists(System.IO.Path.Combine(_TempFWFolder, dataFile))))
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("FWData File does not contain " + dataFile));
      }
    }
    
    /// <summary>
    /// Returns the PtID of the closest intersection at or before mp on route prNo. Example:
    /// intersections at MP 0.0, 1.2 and 2.8 with mp 2.0 give the PtID at 1.2, and mp 1.2 also gives
    /// 1.2.
    /// </summary>
    private string GetPreviousIntersection(int prNo, double mp)
    {
      // Loads once and caches in _FWIntTable, shared with GetNearestIntersection and
      // GetNextIntersection; later calls, whichever helper made them, reuse it. This load uses
      // _Transaction, so one must be open.
      if ((_FWIntTable == null))
      {
        _FWIntTable = DALUtils.Inline.GetDataTable(((System.Data.Common.DbTransaction)(_Transaction)), "SELECT PtID, MP, PRNo FROM dbo.FW_Intersection WHERE ptType IN (1,9)", 120);
      }
      System.Data.DataRow[] introws = _FWIntTable.Select(("PRNo=" + prNo.ToString()));
      if ((introws.Length == 0))
      {
        // A route with no intersections of type 1 or 9 at all is reported separately from a route
        // with none before mp.
        throw new VELVATEC.Roadsoft.Core.CoreException(("Unable to find intersection for PR: " + prNo.ToString()));
      }
      else
      {
        try
        {
          // When no intersection has MP <= mp, First throws, and the catch below rewraps that as a
          // TalvaDorModuleException.
          return System.Linq.Enumerable.First(System.Linq.Enumerable.OrderByDescending(System.Linq.Enumerable.Where(introws, (r) => (double.Parse(r["MP"].ToString()) <= mp)), (r) => double.Parse(r["MP"].ToString())))["PtID"].ToString();
        }
        catch (System.Exception e)
        {
          throw new TalvaDorModuleException((("Unable to find previous intersection for PR: " + (prNo.ToString() + " MP: ")) 
                          + (mp.ToString() + "")), e);
        }
      }
    }
    
    // GetNearestIntersection 
    private void GetNearestIntersection(int prNo, double mp, out decimal refMiles, out string ptID, out decimal intMp)
    {
      if ((_FWIntTable == null))
      {
        // Unlike its siblings, this loads the cache through the global connection info rather than
        // _Transaction.
        _FWIntTable = DALUtils.Inline.GetDataTable(((DALRINOR.Common.DB.PCL.IDBConnectionProvider)(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo)), "SELECT PtID, MP, PRNo FROM dbo.FW_Intersection WHERE ptType IN (1,9)", 120);
      }
      refMiles = 0;
      ptID = "";
      intMp = 0;
      System.Data.DataRow[] introws = _FWIntTable.Select(("PRNo=" + prNo.ToString()));
      if ((introws.Length == 0))
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(string.Format("Unable to find intersection for PR: {0}, MP: {1}", prNo, mp));
      }
      else
      {
        // OrderBy is stable, so on a tie in distance the row that comes first from Select wins.
        System.Data.DataRow nearestInt = System.Linq.Enumerable.First(System.Linq.Enumerable.OrderBy(introws, (r) => System.Math.Abs((mp - double.Parse(r["MP"].ToString())))));
        ptID = ((string)(nearestInt["PtID"]));
        // These unboxing casts need the cached MP column to be decimal and PtID to be string, or
        // they throw InvalidCastException.
        intMp = ((decimal)(nearestInt["MP"]));
        refMiles = (((decimal)(mp)) - intMp);
      }
    }
    
    /// <summary>
    /// Mirror of GetPreviousIntersection: returns the closest intersection at or after mp. With
    /// intersections at 1.2 and 2.8, mp 2.0 gives 2.8. A mp beyond the last intersection ends in a
    /// TalvaDorModuleException.
    /// </summary>
    private string GetNextIntersection(int prNo, double mp)
    {
      if ((_FWIntTable == null))
      {
        _FWIntTable = DALUtils.Inline.GetDataTable(((System.Data.Common.DbTransaction)(_Transaction)), "SELECT PtID, MP, PRNo FROM dbo.FW_Intersection WHERE ptType IN (1,9)", 120);
      }
      System.Data.DataRow[] introws = _FWIntTable.Select(("PRNo=" + prNo.ToString()));
      if ((introws.Length == 0))
      {
        throw new VELVATEC.Roadsoft.Core.CoreException(("Unable to find intersection for PR: " + prNo.ToString()));
      }
      else
      {
        try
        {
          return System.Linq.Enumerable.First(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(introws, (r) => (double.Parse(r["MP"].ToString()) >= mp)), (r) => double.Parse(r["MP"].ToString())))["PtID"].ToString();
        }
        catch (System.Exception e)
        {
          throw new TalvaDorModuleException((("Unable to find next intersection for PR: " + (prNo.ToString() + " MP: ")) 
                          + (mp.ToString() + "")), e);
        }
      }
    }
    
    // ImportTextFile Imports a tab delimited text file into a table 
    private void ImportTextFile(string textFile, string tableName)
    {
      // get table schema (from the db if it is not a temp table
      // we need the column names, datatypes (for inserting) and the column default values (for rows not in the file)
      using (System.Data.DataTable dt = DALUtils.Inline.GetDataTable(((System.Data.Common.DbTransaction)(_Transaction)), string.Format("SELECT * FROM {0} WHERE 1=0", tableName)))
      {
        // Load the default values for this table
        System.Collections.Generic.Dictionary<string, string> defaults = new System.Collections.Generic.Dictionary<string, string>();
        // COLUMN_DEFAULT holds the default expression as text; only columns that have one are
        // read.
        string defaultsSql = string.Format("select COLUMN_NAME, COLUMN_DEFAULT from INFORMATION_SCHEMA.COLUMNS where TABLE_SCHEMA = \'dbo\' and TABLE_NAME = \'{0}\' and COLUMN_DEFAULT is not null", tableName.Replace("\'", "\'\'"));
        // SQL Server stores a temp table in tempdb under a padded name, so the lookup switches to
        // tempdb, matches with LIKE 'name%', and then switches back to the working database.
        if (tableName.StartsWith("#"))
        {
          defaultsSql = string.Format("USE tempdb; select COLUMN_NAME, COLUMN_DEFAULT from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME  LIKE \'{0}%\' and COLUMN_DEFAULT is not null; USE \"{1}\"", tableName.Replace("\'", "\'\'"), ((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo)).Database.Replace("\"", "\"\""));
        }
        using (System.Data.DataTable dtDefaults = DALUtils.Inline.GetDataTable(((System.Data.Common.DbTransaction)(_Transaction)), defaultsSql))
        {
          foreach (System.Data.DataRow defaultRow in dtDefaults.Rows)
          {
            string val = defaultRow["COLUMN_DEFAULT"].ToString();
            // Strips parentheses and quotes so the expression text can be converted. Example:
            // "((0))" becomes "0" and "('N')" becomes "N".
            val = val.Replace("(", string.Empty).Replace(")", string.Empty).Replace("\'", string.Empty);
            defaults.Add(defaultRow["COLUMN_NAME"].ToString(), val);
          }
        }
        int curProgress = 0;
        System.IO.FileInfo fi = new System.IO.FileInfo(textFile);
        long totalCount = fi.Length;
        long runningCount = 0;
        long batchCount = 0;
        using (System.IO.StreamReader sr = new System.IO.StreamReader(textFile))
        {
          string line = string.Empty;
          for (; ((line = sr.ReadLine()) != null); )
          {
            // Counts the line plus two bytes for a CRLF ending, to estimate progress against the
            // file's byte length.
            runningCount = (runningCount + (line.Length + 2));
            batchCount = (batchCount + (line.Length + 2));
            // Blank lines add no row but still count toward progress and batch size.
            if ((DALRINOR.Common.Extensions.PCL.StringExtensions.IsNullOrEmpty(line) == false))
            {
              string[] fields = line.Split('\t');
              System.Data.DataRow r = dt.NewRow();
              System.DateTime minDT = new System.DateTime(1900, 1, 1, 0, 0, 0);
              System.DateTime maxDT = new System.DateTime(2079, 6, 6, 11, 59, 59);
              for (int i = 0; (i < fields.Length); i = (i + 1))
              {
                if (string.IsNullOrEmpty(fields[i]) == false)
                {
                  if ((dt.Columns[i].DataType == typeof(bool)))
                  {
                    // Only the exact text "1" is read as true; anything else, such as "true", is
                    // false.
                    r[i] = (fields[i] == "1" ? true : false);
                  }
                  else if ((dt.Columns[i].DataType == typeof(System.DateTime)))
                  {
                    // Dates are clamped into the range from 1900-01-01 to 2079-06-06 11:59:59.
                    // Example: "1899-12-31" is stored as 1900-01-01.
                    if ((System.DateTime.Compare(((System.DateTime)(Convert.ChangeType(fields[i], dt.Columns[i].DataType))), minDT) < 0))
                    {
                      r[i] = minDT;
                    }
                    else if ((System.DateTime.Compare(((System.DateTime)(Convert.ChangeType(fields[i], dt.Columns[i].DataType))), maxDT) > 0))
                    {
                      r[i] = maxDT;
                    }
                    else
                    {
                      r[i] = Convert.ChangeType(fields[i], dt.Columns[i].DataType);
                    }
                  }
                  else
                  {
                    r[i] = Convert.ChangeType(fields[i], dt.Columns[i].DataType);
                  }
                }
                else
                {
                  // An empty field gets the column's default only when the column is NOT NULL and
                  // has one; otherwise it stays DBNull.
                  System.Data.DataColumn c = dt.Columns[i];
                  if (((c.AllowDBNull == false) 
                              && defaults.ContainsKey(c.ColumnName)))
                  {
                    if ((dt.Columns[i].DataType == typeof(bool)))
                    {
                      r[i] = (defaults[c.ColumnName] == "1" ? true : false);
                    }
                    else
                    {
                      r[i] = Convert.ChangeType(defaults[c.ColumnName], dt.Columns[i].DataType);
                    }
                  }
                }
              }
              // Set NOT NULL Columns that weren't at the end of the file to default values
              for (int i = fields.Length; (i < dt.Columns.Count); i = (i + 1))
              {
                System.Data.DataColumn c = dt.Columns[i];
                if ((c.AllowDBNull == false))
                {
                  if (defaults.ContainsKey(c.ColumnName))
                  {
                    if ((dt.Columns[i].DataType == typeof(bool)))
                    {
                      r[i] = (defaults[c.ColumnName] == "1" ? true : false);
                    }
                    else
                    {
                      r[i] = Convert.ChangeType(defaults[c.ColumnName], dt.Columns[i].DataType);
                    }
                  }
                  else
                  {
                    r[i] = System.Activator.CreateInstance(dt.Columns[i].DataType);
                  }
                }
              }
              dt.Rows.Add(r);
            }
            // Example: 250000 bytes read of a 1000000-byte file gives 25. An empty file never
            // enters the loop, so the zero length is never divided by.
            int thisProgress = ((int)(((runningCount * 100) 
                            / totalCount)));
            if ((thisProgress != curProgress))
            {
              curProgress = thisProgress;
              _StatusForm.UpdateProgress(curProgress);
            }
            // Once about 500000 bytes have been read since the last flush, the buffered rows are
            // bulk copied under a table lock inside the current transaction and cleared, which
            // bounds memory.
            if ((batchCount >= 500000))
            {
              System.Data.SqlClient.SqlBulkCopy bc = new System.Data.SqlClient.SqlBulkCopy(((System.Data.SqlClient.SqlTransaction)(_Transaction)).Connection, System.Data.SqlClient.SqlBulkCopyOptions.TableLock, _Transaction);
              bc.BatchSize = 500;
              bc.DestinationTableName = tableName;
              bc.WriteToServer(dt);
              batchCount = 0;
              dt.Rows.Clear();
            }
          }
        }
        // Flushes the rows left after the last full batch.
        if ((dt.Rows.Count > 0))
        {
          System.Data.SqlClient.SqlBulkCopy bc = new System.Data.SqlClient.SqlBulkCopy(((System.Data.SqlClient.SqlTransaction)(_Transaction)).Connection, System.Data.SqlClient.SqlBulkCopyOptions.TableLock, _Transaction);
          bc.BatchSize = 500;
          bc.DestinationTableName = tableName;
          bc.WriteToServer(dt);
        }
        _StatusForm.UpdateProgress(0);
      }
    }
    
    /// <summary>
    /// Runs a SQL script file from _TempFWFolder in chunks split on lines that are exactly
    /// "--BATCH--". Each chunk runs inside _Transaction. Example: lines "A", "B", "--BATCH--", "C"
    /// run "A\nB\n" and then "C\n".
    /// </summary>
    private void LoadSqlShapesToDatabase(string importFile)
    {
      importFile = System.IO.Path.Combine(_TempFWFolder, importFile);
      // Starting at -1 makes the first line always report progress, even at 0.
      int curProgress = -1;
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      System.IO.FileInfo fi = new System.IO.FileInfo(importFile);
      long runningCount = 0;
      long totalCount = fi.Length;
      using (System.IO.StreamReader sr = new System.IO.StreamReader(importFile))
      {
        // wish we could just use the 'go' batch terminator
        string line = "";
        for (; ((line = sr.ReadLine()) != null); )
        {
          runningCount = (runningCount + (line.Length + 2));
          // use the --BATCH-- start of line as our signal to use the 'go'
          if ((line == "--BATCH--"))
          {
            // The marker line is not sent, and only text before it is executed.
            DALUtils.Inline.ExecuteNonQuery(((System.Data.Common.DbTransaction)(_Transaction)), sb.ToString(), 3600);
            sb.Clear();
          }
          else
          {
            sb.AppendLine(line);
          }
          int thisProgress = ((int)(((runningCount * 100) 
                          / totalCount)));
          if ((thisProgress != curProgress))
          {
            _StatusForm.UpdateProgress(thisProgress);
            curProgress = thisProgress;
          }
        }
      }
      // A script that does not end with a marker still has its last chunk executed.
      if ((sb.Length > 0))
      {
        DALUtils.Inline.ExecuteNonQuery(((System.Data.Common.DbTransaction)(_Transaction)), sb.ToString(), 3600);
      }
      _StatusForm.UpdateProgress(0);
    }
    #endregion
  }
}
