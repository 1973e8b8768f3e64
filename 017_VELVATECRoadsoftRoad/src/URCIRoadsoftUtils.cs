/*
 * Imports road condition samples and unpaved road flags from user-picked files into the database
 * and draws sample shapes on a map layer. ImportUAVxml reads an XML file, has a stored procedure
 * turn it into rows, and snaps each sample's start and end coordinates to framework segments with
 * GenerateReferencedPoint. It inserts new samples, what they apply to and their distress data,
 * then passes the new IDs to CreateURCISampleShapefile and recomputes each sample's ratings.
 * CreateURCISampleShapefile cuts each sample's stretch out of its segment arc and stores it as a
 * shape. ImportUnpavedRoads reads a dBASE file through OLE DB and sends its unpaved rows to a
 * stored procedure as XML.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;
using Convert = System.Convert;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Static helpers with no instance state; every call works on the global connection info, the
    /// layers it loads and the files the user picks.
    /// </summary>
    class URCIRoadsoftUtils
    {
        /// <summary>
        /// Win32 call that returns a path's short (8.3) form in shortPath; it returns the length
        /// written, or 0 on failure, which GetShortFileName turns into an exception.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetShortPathName(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
            string path,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
            System.Text.StringBuilder shortPath,
            int shortPathLength
        );

        /// <summary>
        /// Returns true when any URCI_Sample row has exactly this inspection date and beginning
        /// latitude and longitude; ImportUAVxml uses it to skip samples already imported.
        /// </summary>
        private static bool CheckForExistingURCISample(ViewManager viewManager,
                                                        DateTime inspectionDate,
                                                        double begLatitude,
                                                        double begLongitude)
        {
            using (DataTable returnTable = new DataTable())
            {
                returnTable.Columns.Add("ID", typeof(int));

                using (var conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
                {
                    conn.Open();
                    using (var comm = conn.CreateCommand())
                    {
                        comm.CommandType = CommandType.Text;
                        // Latitude and longitude are compared for exact equality, so a match needs
                        // the same double values that an earlier import stored.
                        comm.CommandText = "SELECT s.ID FROM dbo.URCI_Sample s " +
                                            "WHERE s.InspectionDate=@InspectionDate AND s.BegLatitude=@BegLatitude AND s.BegLongitude=@BegLongitude ";
                        comm.AddParameterWithValue("@InspectionDate", inspectionDate);
                        comm.AddParameterWithValue("@BegLatitude", begLatitude);
                        comm.AddParameterWithValue("@BegLongitude", begLongitude);
                        using (var reader = comm.ExecuteReader())
                        {
                            returnTable.Load(reader);
                        }
                    }
                    conn.Close();
                }

                // Only the count matters: one or more matching rows means the sample exists.
                if (returnTable.Rows.Count == 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Builds arc shapes for samples that have no shape yet. When urciSampleIDsToBuild is null
        /// or has as many items as URCI_Sample has rows, the whole shape table is dropped and
        /// recreated. Otherwise only the listed samples' shapes are deleted. The query below picks
        /// every sample that has no shape, so all of them get drawn in either case. Then it adds
        /// and fills a Label column with each sample's inspection date.
        /// </summary>
        public static void CreateURCISampleShapefile(IEnumerable<int> urciSampleIDsToBuild, Form ownerForm)
        {
            // Reuses the existing progress display when one is already defined; otherwise makes
            // one with its own title and owner form. The finally block disposes it either way.
            ProgressHelper progressHelper = null;
            if (ProgressHelper.IsProgressHelperDefined)
                progressHelper = new ProgressHelper();
            else
                progressHelper = new ProgressHelper("Creating URCI Sample Shapes:", ownerForm);

            try
            {
                using (BuiltinMapLayer segmentLay = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment))
                {
                    segmentLay.OpenLayer();

                    // Total row count, used to decide between a full rebuild and a partial one,
                    // and as the progress denominator on a full rebuild.
                    int totalURCISamples = (Int32)DALUtils.Inline.GetScalar(OM.DAL.OMDAL.ConnectionProvider,
                                                                            "SELECT COUNT(*) FROM URCI_Sample");
                    string urciSampleIDsStr = SharedUtils.CreateXmlIDString(urciSampleIDsToBuild, "URCISAMPLES", "sample");
                    
                    // Full rebuild: e.g. 120 IDs passed and 120 rows in URCI_Sample, or no list at
                    // all.
                    if (urciSampleIDsToBuild == null || totalURCISamples == urciSampleIDsToBuild.Count())
                    {
                        List<DRAROVEL_FieldInfo> fieldInfos = new List<DRAROVEL_FieldInfo>();
                        List<string> indexedFldNames = new List<string>();
                        Extent spatialExtent = Extent.Empty;

                        // Reads the field definitions (name, type, width, decimals, indexed flag)
                        // for the sample layer from the database, so the layer columns come from
                        // data, not code.
                        using (var dt = DALUtils.Procs.GetDataTable(OM.DAL.OMDAL.ConnectionProvider,
                                                                "MAP_ListShapeFields",
                                                                "@LayerType", (short)RoadsoftLayerType.URCISample))
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                DRAROVEL_FieldInfo fieldInfo = new DRAROVEL_FieldInfo();
                                fieldInfo.Name = row["Name"].ToSafeString();
                                fieldInfo.FieldType = (DRAROVEL_FieldType)(Byte)row["FieldType"];
                                fieldInfo.Width = (Int32)row["Width"];
                                fieldInfo.Decimal = (Int32)row["Decimal"];
                                fieldInfos.Add(fieldInfo);
                                if ((Boolean)row["Indexed"]) indexedFldNames.Add(fieldInfo.Name);
                            }
                        }

                        string targetTable = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.URCISample);

                        // Drops the existing shape tables for the target name before CreateDBLayer
                        // makes them again, so every sample starts with no shape and is picked up
                        // by the query below.
                        DALUtils.Procs.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider,
                                                    "FW_DeleteShapeTables", "@ShapeTableName", targetTable);

                        // Creates an arc layer that uses the framework segment layer's extent, so
                        // sample shapes cut from those segments fall inside it.
                        SqlMapLayer.CreateDBLayer((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                  targetTable,
                                                  DRAROVEL_ShapeType.Arc,
                                                  segmentLay.DRAROVELLayer.Extent,
                                                  fieldInfos);
                    }
                    else // otherwise, just delete the shapes to recreate them
                    {
                        // On a partial rebuild the progress denominator becomes the number of IDs
                        // passed in, and only those samples' shapes are removed.
                        totalURCISamples = urciSampleIDsToBuild.Count();
                        DALUtils.Procs.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider,
                                                    "URCI_DeleteURCIShapes", 
                                                    "@URCISamples", urciSampleIDsStr);
                    }

                    progressHelper.SetSubStatus("Creating URCI Sample Shapes:", 0);

                    int count = 0;
                    // Starts at -1 so the first computed percentage, even 0, always differs and is
                    // reported.
                    int pct = -1;
                    using (BuiltinMapLayer URCISampleLay = BuiltinMapLayer.Load(RoadsoftLayerType.URCISample))
                    {
                        DRAROVEL_LayerVector fwLay = (DRAROVEL_LayerVector)segmentLay;
                        DRAROVEL_LayerVector urciLay = (DRAROVEL_LayerVector)URCISampleLay;
                        // The RIGHT JOIN keeps samples that have no shape row, and "urciShp.UID IS
                        // NULL" keeps only those. Each sample is paired with a framework segment
                        // on the same PRNo whose BMP–EMP range fully contains the sample's range,
                        // along with that segment's shape UID.
                        string cmdText = @"SELECT DISTINCT fwsegShp.UID, fwseg.ID as 'FWSegID', urci.ID, urci.Bmp, urci.Emp
                                 FROM RSUser.TTK_URCI_FEA as urciShp
                                    RIGHT JOIN URCI_Sample AS urci ON urciShp.ID=urci.ID
                                    INNER JOIN FW_FWSegMst AS fwseg ON urci.PRNo = fwseg.PRNo
                                    INNER JOIN RSUser.TTK_FWSeg_FEA AS fwsegShp ON fwsegShp.ID = fwseg.ID
                                WHERE (urci.bmp>=fwseg.bmp and urci.emp<=fwseg.emp) AND urciShp.UID IS NULL";
                        using (DataTable DT = DALUtils.Inline.GetDataTable(OM.DAL.OMDAL.ConnectionProvider, cmdText))
                        {
                            // Caches the last segment shape loaded, so consecutive rows that share
                            // a segment UID don't fetch the same shape again.
                            Int32 prevSegUid = -1;
                            DRAROVEL_ShapeArc segShape = null;
                            foreach (DataRow row in DT.Rows)
                            {
                                Int32 UID = (int)row["UID"];
                                if (prevSegUid != UID)
                                {
                                    prevSegUid = (int)row["UID"];
                                    segShape = (DRAROVEL_ShapeArc)fwLay.GetShape(prevSegUid);
                                }
                        
                                DRAROVEL_Shape samplePlot = null;
                                Int32 FWSegID = Convert.ToInt32(segShape.GetField("ID"));
                                Double FWSegBMP = Convert.ToDouble(segShape.GetField("BMP"));
                                Double FWSegEMP = Convert.ToDouble(segShape.GetField("EMP"));
                                Double URCISampleBMP = Convert.ToDouble(row["BMP"]);
                                Double URCISampleEMP = Convert.ToDouble(row["EMP"]);

                                // Runs only when neither end of the sample matches an end of the
                                // segment. If either one matches, the else branch cuts the stretch
                                // directly.
                                if (FWSegBMP != URCISampleBMP && FWSegEMP != URCISampleEMP)
                                {
                                    // the sample is totally contained by the segment
                                    double percent = SharedUtils.PercentOfSegment(FWSegBMP, FWSegEMP, URCISampleEMP);
                                    // First cut: the part of the segment from its start to the
                                    // sample's EMP. When the fraction is 1.0 or more, the cut ends
                                    // a tiny amount short of the arc's full length instead of at
                                    // it.
                                    double startLength = (percent < 1.0) ? (segShape.Length() * percent) : (segShape.Length() - 0.000000000001);
                                    DRAROVEL_ShapeArc maxRangeShape = (DRAROVEL_ShapeArc)segShape.GetSegment(0, startLength);

                                    // Second cut: finds the sample's BMP as a fraction of the
                                    // range from the segment BMP to the sample EMP, and keeps the
                                    // part of the shorter arc from that point to its end.
                                    percent = SharedUtils.PercentOfSegment(FWSegBMP, URCISampleEMP, URCISampleBMP);
                                    startLength = maxRangeShape.Length() * percent;
                                    double endLength = maxRangeShape.Length() - 0.000000000001;
                                    samplePlot = (DRAROVEL_ShapeArc)maxRangeShape.GetSegment(startLength, endLength);
                                }
                                else
                                {
                                    // either the BMP or EMP (or both) of the sample are equal to the segment bmp/emp
                                    double percent = SharedUtils.PercentOfSegment(FWSegBMP, FWSegEMP, URCISampleBMP);
                                    double startLength = (double)(segShape.Length() * percent);

                                    percent = SharedUtils.PercentOfSegment(FWSegBMP, FWSegEMP, URCISampleEMP);
                                    // Here the stretch is cut straight from the segment, from the
                                    // BMP fraction to the EMP fraction. The end is held just under
                                    // the full length when the EMP fraction reaches 1.0.
                                    double endLength = (percent < 1.0) ? (segShape.Length() * percent) : (segShape.Length() - 0.000000000001);
                                    samplePlot = (DRAROVEL_ShapeArc)segShape.GetSegment(startLength, endLength);
                                }

                                // Adds a copy of the cut shape to the sample layer and tags it
                                // with the sample ID, which links the shape row back to
                                // URCI_Sample.
                                DRAROVEL_Shape newURCI = urciLay.AddShape(samplePlot.CreateCopy());
                                newURCI.SetField("ID", row["ID"]);

                                count++;
                                // Integer percentage, truncated: e.g. 3 of 200 samples gives 1.5,
                                // stored as 1. The display updates only when that whole number
                                // changes.
                                int newPct = (int)((double)count / (double)totalURCISamples * 100.0);
                                if (newPct != pct)
                                {
                                    pct = newPct;
                                    progressHelper.SetSubStatus(pct);
                                }
                            }
                            progressHelper.SetSubStatus("Creating URCI Sample Shapes: SAVING...");
                            // Writes every added shape to the layer's storage in one pass after
                            // the loop.
                            urciLay.SaveAll();
                        }

                        progressHelper.SetSubStatus("Creating URCI Sample Shapes: Updating default labels...");
                        // Adds a Label column to the shape table only if it isn't there yet, so
                        // repeated runs don't fail on ALTER TABLE.
                        cmdText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('TTK_URCI_FEA') AND name='Label')\r\n" +
                                    "ALTER TABLE RSUser.TTK_URCI_FEA ADD Label VARCHAR(254)";
                        DALUtils.Inline.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider, cmdText);

                        // SQL Server date style 107 writes each label as the inspection date in
                        // "Mon dd, yyyy" form, for every shape row that has a sample.
                        cmdText = "UPDATE shp\r\n" +
                                    "SET shp.Label = convert(varchar, sample.InspectionDate, 107)\r\n" +
                                    "FROM RSUser.TTK_URCI_FEA shp\r\n" +
                                    "INNER JOIN dbo.URCI_Sample sample ON shp.ID=sample.ID ";
                        DALUtils.Inline.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider, cmdText);

                        progressHelper.SetSubStatus(100);
                        progressHelper.HideSubProgress();

                    }
                }//segmentLay
            }
            finally
            {
                // Dispose errors are swallowed, so a fault while closing the progress display
                // doesn't hide an exception from the try block.
                if (progressHelper != null) try { progressHelper.Dispose(); } catch { }
            }
        }

        /// <summary>
        /// Snaps a map point onto the nearest shape in layer. It tries each search distance in turn
        /// and stops at the first hit, then turns the snapped position into a milepoint along that
        /// segment. When nothing is found within any distance, it returns a point whose PRNo is 0.
        /// Callers check PRNo &gt; 0 to tell a real hit from no hit.
        /// </summary>
        private static ReferencedPoint GenerateReferencedPoint(DRAROVEL_Point mapPoint, DRAROVEL_LayerVector layer,
                                                               List<double> snapSearchIncrements)
        {
            DRAROVEL_Point LCSpoint = new DRAROVEL_Point(Double.NaN, Double.NaN);
            DRAROVEL_Shape queryShape = null;

            // Distances are tried in list order, so a smaller radius found first wins over a
            // farther shape a larger radius would also reach.
            foreach (double searchDist in snapSearchIncrements)
            {
                double queryDist = searchDist;
                Int32 queryFltr = 0;
                queryShape = layer.LocateEx(mapPoint, searchDist, -1, ref queryDist, ref queryFltr, ref LCSpoint);
                if (queryShape != null) break;
            }
            
            // All-zero result with NULL_PTID; its PRNo of 0 is how ImportUAVxml tells that no
            // segment was found.
            if (queryShape == null)
            {
                // couldn't find a matching shape on any search, return nothing
                return new ReferencedPoint(0, 0, ReferencedPoint.NULL_PTID,
                                           0.0000m, 0.0000m, 0, 0, 0.0000m, 0.0000m);
            }

            DRAROVEL_Point closestPoint = new DRAROVEL_Point();
            // Projects the map point onto the found shape to get the nearest point that actually
            // lies on the line.
            queryShape.Distance2Part(mapPoint, 0.0, 0, ref closestPoint);
            
            Int32 FWSegID = Convert.ToInt32(queryShape.GetField("ID"));
            Int32 PRNo = Convert.ToInt32(queryShape.GetField("PRNo"));
            Decimal FWSegBMP = Convert.ToDecimal(queryShape.GetField("BMP"));
            Decimal FWSegEMP = Convert.ToDecimal(queryShape.GetField("EMP"));
            Decimal totalDistance = (FWSegEMP - FWSegBMP);
         
            DRAROVEL_ShapeArc FWShape = (DRAROVEL_ShapeArc)queryShape;

            Int32 p = 0, c = 0;
            double k = 0;

            // The milepoint is linear along the arc: distance along the line divided by arc
            // length, times the segment's milepoint span, plus its BMP. E.g. BMP 1.000, EMP 2.000,
            // arc length 800, distance 200 gives 0.25, so milepoint 1.250.
            double BMPDistance = FWShape.GetDistanceOnLine(closestPoint, ref p, ref c, ref k);
            double percentFraction = BMPDistance / FWShape.Length();
            Decimal milePoint = FWSegBMP + Convert.ToDecimal(percentFraction) * totalDistance;

            // Rounded to three decimals, e.g. 1.23456 becomes 1.235.
            milePoint = Decimal.Round(milePoint, 3);

            // Create a new MilePoint
            return new ReferencedPoint((int)queryShape.Uid, PRNo, ReferencedPoint.NULL_PTID,
                                       0.0000m, milePoint, FWSegID, FWSegID, FWSegBMP, FWSegEMP);
        }

        /// <summary>
        /// Returns the ID of the URCI sample with the latest inspection date for the specified BMP
        /// </summary>
        private static Int32 GetLatestSampleID(ViewManager viewManager, Int32 prno, Decimal bmp)
        {
            using (DataTable returnTable = new DataTable())
            {
                returnTable.Columns.Add("SampleID", typeof(Int32));

                using (var conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
                {
                    conn.Open();
                    using (var comm = conn.CreateCommand())
                    {
                        comm.CommandType = CommandType.Text;
                        // A sample applies when its range covers the BMP: BMP at or after its
                        // start and strictly before its end. So a BMP equal to a range's EMP falls
                        // into the next range. Sorting by inspection date descending puts the
                        // latest sample first.
                        comm.CommandText = @"SELECT dbo.URCI_SampleAppliesTo.SampleID
	                                       FROM dbo.URCI_SampleAppliesTo
                                             INNER JOIN dbo.URCI_Sample ON dbo.URCI_SampleAppliesTo.SampleID=dbo.URCI_Sample.ID
	                                       WHERE dbo.URCI_SampleAppliesTo.PRNO=@PRNo AND dbo.URCI_SampleAppliesTo.BMP<=@BMP AND dbo.URCI_SampleAppliesTo.EMP>@BMP
                                          ORDER BY dbo.URCI_Sample.InspectionDate DESC ";
                        comm.AddParameterWithValue("@PRNo", prno);
                        comm.AddParameterWithValue("@BMP", bmp);
                        using (var reader = comm.ExecuteReader())
                        {
                            returnTable.Load(reader);
                        }
                    }
                    conn.Close();
                }

                if (returnTable.Rows.Count == 0)
                    return 0;
                // First row is the most recent inspection; 0 means no sample covers this
                // milepoint.
                return (Int32)returnTable.Rows[0]["SampleID"];
            }
        }

        /// <summary>
        /// Asks whether to back up first, lets the user pick a .dbf file, and checks that it has
        /// the needed columns and the current framework version. Then it sends its rows flagged
        /// Paved = 'N' to a stored procedure as XML. Any exception after the backup prompt is shown
        /// to the user rather than thrown.
        /// </summary>
        public static void ImportUnpavedRoads(ViewManager viewManager, Form ownerForm)
        {
            DialogResult result = MessageBox.Show(ownerForm, "It is highly recommended that you perform a Roadsoft Data Backup prior to importing unpaved roads." +
                                Environment.NewLine + Environment.NewLine + "Perform Backup Now?",
                                "Import Unpaved Roads.", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // No goes straight on to the import. Yes runs the backup form, and a cancelled backup
            // asks once more before going on.
            switch (result)
            {
                case DialogResult.Cancel:
                    return;
                case DialogResult.Yes:
                    result = CoreDBUtils.ShowBackupForm(ownerForm);
                    if (result == DialogResult.Cancel)
                    {
                        if (MessageBox.Show(ownerForm, "Backup not completed.  Continue with import anyway?",
                            "Backup not completed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    break;
            }


            try
            {
                string dbfPath = string.Empty;
                string fullName = string.Empty;
                string shortName = string.Empty;
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Title = "Browse for Unpaved Roads";
                    dlg.Filter = String.Format("Unpaved Roads (*{0})|*{0}", ".dbf");
                    if (dlg.ShowDialog(ownerForm) == DialogResult.Cancel)
                        return;
                    dbfPath = dlg.FileName;
                    // The short (8.3) name without its extension becomes the dBASE table name; the
                    // file's folder becomes the data source.
                    shortName = Path.GetFileNameWithoutExtension(GetShortFileName(dbfPath));
                }

                // load the unpaved road data into a data table
                using (DataTable unpavedRoadData = new DataTable())
                {
                    // The dBASE IV OLE DB provider treats the folder as the database and each .dbf
                    // file in it as a table.
                    using (OleDbConnection dbfConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" +
                                "Data Source=" +
                                Path.GetDirectoryName(dbfPath) + ";" +
                                "Extended Properties=dBASE IV;"))
                    {
                        // Any "]" in the name is doubled so it stays inside the bracketed table
                        // name.
                        using (OleDbCommand dbfCommand = new OleDbCommand("SELECT * FROM [" + shortName.Replace("]", "]]") + "]",
                            dbfConnection))
                        {
                            dbfConnection.Open();
                            unpavedRoadData.Load(dbfCommand.ExecuteReader());
                            dbfConnection.Close();
                        }
                    }

                    // A file with no rows does nothing and shows no message.
                    if (unpavedRoadData.Rows.Count > 0)
                    {
                        DataRow dataRow = unpavedRoadData.Rows[0];
                        // Only the first row's table is checked, which is enough because every row
                        // shares the same columns.
                        if (!dataRow.Table.Columns.Contains("Ver") ||
                            !dataRow.Table.Columns.Contains("Pr") ||
                            !dataRow.Table.Columns.Contains("Bmp") ||
                            !dataRow.Table.Columns.Contains("Emp"))
                        {
                            MessageBox.Show(ownerForm, "The selected .dbf file does not appear to be in the proper format. Please ensure this is a valid file.",
                                "Import not performed",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        string milepointFileVersion = dataRow["Ver"].ToString();
                        // Only the first two characters of the version are compared. A value
                        // shorter than two characters throws, and the exception is reported by
                        // the catch below.
                        milepointFileVersion = milepointFileVersion.Substring(0, 2);
                        // Compared only by its first two characters, like the file's version; a
                        // shorter string also throws into the catch below.
                        string milepointMapVersion = viewManager.CurrentFrameworkMapVersion;
                        milepointMapVersion = milepointMapVersion.Substring(0, 2);
                        if (milepointFileVersion != milepointMapVersion)
                        {
                            MessageBox.Show(ownerForm, "The selected .dbf file is from Framework version " + milepointFileVersion + ". Unable to import into FW version " + milepointMapVersion + ".",
                                "Import not performed",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        using (var dv = new DataView(unpavedRoadData))
                        {
                            // Only rows whose Paved value is exactly 'N' are kept. A file with no
                            // Paved column makes the filter throw, and the catch reports it.
                            dv.RowFilter = "Paved = 'N'";
                            DataTable unpaved = dv.ToTable("Segment", false, new string[] { "Pr", "Bmp", "Emp", "Paved"});
                            string xml = string.Empty;
                            using (var xw = new StringWriter())
                            {
                                unpaved.WriteXml(xw);
                                xml = xw.ToString();
                            }
                            // The kept rows go in a table named "Segment" with only the Pr, Bmp,
                            // Emp and Paved columns, serialized to XML for the stored procedure.
                            DALUtils.Procs.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider,
                                                        "URCI_ImporteCognitionNonPaved", 
                                                        "@XML", xml);
                            MessageBox.Show(ownerForm, "The selected .dbf file imported successfully.",
                                "Import successful",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        } 
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ownerForm);
               
            }
        }

        /// <summary>
        /// Imports sample and distress rows from an XML file. A stored procedure turns the file
        /// into flat rows, one per distress, each repeating its sample's fields. Consecutive rows
        /// with the same inspection date and beginning coordinates form one sample. That sample is
        /// inserted once and then gets each of its distress rows. Finally the new samples get
        /// shapes and recalculated q-value, total deduct value and rating.
        /// </summary>
        public static void ImportUAVxml(ViewManager viewManager, Form ownerForm)
        {
            DialogResult result = MessageBox.Show(ownerForm, "It is highly recommended that you perform a Roadsoft Data Backup prior to importing UAV URCI Sample Data." +
                                Environment.NewLine + Environment.NewLine + "Perform Backup Now?",
                                "Import UAV URCI Data.", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            switch (result)
            {
                case DialogResult.Cancel:
                    return;
                case DialogResult.Yes:
                    result = CoreDBUtils.ShowBackupForm(ownerForm);
                    if (result == DialogResult.Cancel)
                    {
                        if (MessageBox.Show(ownerForm, "Backup not completed.  Continue with import anyway?",
                            "Backup not completed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    break;
            }

            try
            {
                string xmlPath = string.Empty;
                string fullName = string.Empty;
                string shortName = string.Empty;
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Title = "Browse for UAV URCI Data";
                    dlg.Filter = String.Format("UAV URCI Data (*{0})|*{0}", ".xml");
                    if (dlg.ShowDialog(ownerForm) == DialogResult.Cancel)
                        return;
                    xmlPath = dlg.FileName;
                    shortName = Path.GetFileNameWithoutExtension(GetShortFileName(xmlPath));
                }

                XmlTextReader xmlReader = new XmlTextReader(xmlPath);
                // With no resolver, external references in the file are not resolved while
                // reading.
                xmlReader.XmlResolver = null;
                DataSet target = new DataSet();
                target.ReadXml(xmlReader);
                xmlReader.Close();
                // A file that yields no tables ends the import without a message.
                if (target.Tables.Count == 0)
                {
                    return;
                }

                List<Int32> newSampleIDs = new List<int>();
                // The DataSet is written back out as XML for the stored procedure. The rows that
                // come back drive the loop below, and their order decides how rows group into
                // samples.
                using (var tbl = DALUtils.Procs.GetDataTable(OM.DAL.OMDAL.ConnectionProvider, "URCI_ImportUAVxml",
                                                            "@xmlDocument", target.GetXml()))
                {
                    // load the layer we want to use to find mileposts
                    BuiltinMapLayer referenceLayer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
                    // The segment layer is put on the viewer but hidden. It is the layer
                    // GenerateReferencedPoint searches for the nearest segment.
                    referenceLayer.AddLayerToViewer(viewManager.Viewer);
                    referenceLayer.Visible = false;

                    DRAROVEL_CSUnits milepointUnits = referenceLayer.GetUnits();
                    List<double> milepointSearchIncrements = new List<double>();
                    // Search radii of 5, 10, … 40 meters (8 steps), turned into the layer's own
                    // units.
                    for (double i = 5.0; i <= 40.0; i += 5.0)
                    {
                        milepointSearchIncrements.Add(VELVATEC.Tatuk.Convert.Measurement(i, TatukUtils.UnitsMeters, milepointUnits));
                    }

                    int sampleID = 0;
                    bool allowAddSample = false;
                    // Holds the sample being built. sampleID and allowAddSample carry over to the
                    // next rows while they belong to the same sample.
                    NewSampleLocation curSample = new NewSampleLocation();
                    foreach (DataRow row in tbl.Rows)
                    {
                        URCI_Severity severity = URCIUtils.GetSeverityFromDB(row["Severity"].ToString().ToUpper());
                        double quantity = (double)row["Quantity"];
                        short distressType = (short)row["Distress"];
                        string qtyUnits = row["QuantityUnits"].ToString().ToLower();

                        // A row starts a new sample when its date or beginning coordinate strings
                        // differ from the current one. The first row always does, because the new
                        // struct's strings are null.
                        if (curSample.InspectionDate != (DateTime)row["InspectionDate"] ||
                            curSample.BegLatitudeString != (String)row["BegLatitude"] ||
                            curSample.BegLongitudeString != (String)row["BegLongitude"])
                        {
                            sampleID = 0;
                            curSample = new NewSampleLocation();
                            curSample.InspectionDate = (DateTime)row["InspectionDate"];
                            curSample.Inspector = (String)row["Inspector"];
                            curSample.BegLatitudeString = (String)row["BegLatitude"];
                            curSample.BegLongitudeString = (String)row["BegLongitude"];
                            curSample.EndLatitudeString = (String)row["EndLatitude"];
                            curSample.EndLongitudeString = (String)row["EndLongitude"];

                            // dimensions
                            string dimUnits = row["AreaUnits"].ToString().ToLower();
                            // Area units starting with "m" are metric and are converted to square
                            // and linear feet. Otherwise the values are read as shorts, so those
                            // columns must come back as 16-bit integers.
                            if (dimUnits.StartsWith("m"))
                            {
                                // do metric to us-standard conversion
                                curSample.Area = URCIUtils.GetSquareFeetFromMetric((double)row["Area"]);
                                curSample.Length = (short)URCIUtils.GetLinearFeetFromMetric((double)row["Length"]);
                                curSample.Width = (short)URCIUtils.GetLinearFeetFromMetric((double)row["Width"]);
                            }
                            else
                            {
                                curSample.Area = (short)row["Area"];
                                curSample.Length = (short)row["Length"];
                                curSample.Width = (short)row["Width"];
                            }

                            // find the closest beginning and ending points
                            string strLatitude = curSample.BegLatitudeString.Remove(curSample.BegLatitudeString.Length - 1);
                            string strLongitude = curSample.BegLongitudeString.Remove(curSample.BegLongitudeString.Length - 1);
                            // Each coordinate string ends in a hemisphere letter, which is
                            // dropped; W or S makes the value negative. E.g. "84.55W" becomes
                            // -84.55 and "42.7N" becomes 42.7.
                            if (curSample.BegLongitudeString.Contains("W")) strLongitude = "-" + strLongitude;
                            if (curSample.BegLatitudeString.Contains("S")) strLatitude = "-" + strLatitude;
                            // A string that doesn't parse leaves the coordinate at 0.
                            double.TryParse(strLatitude, out curSample.BegLatitude);
                            double.TryParse(strLongitude, out curSample.BegLongitude);

                            // Converts latitude/longitude into the viewer's coordinate system so
                            // it can be compared with the segment layer.
                            var beginTatukPoint = TatukUtils.ShapeFromLatLon(curSample.BegLatitude, curSample.BegLongitude, viewManager.Viewer.CS).GetFirstPoint();

                            strLatitude = curSample.EndLatitudeString.Remove(curSample.EndLatitudeString.Length - 1);
                            strLongitude = curSample.EndLongitudeString.Remove(curSample.EndLongitudeString.Length - 1);
                            if (curSample.EndLongitudeString.Contains("W")) strLongitude = "-" + strLongitude;
                            if (curSample.EndLatitudeString.Contains("S")) strLatitude = "-" + strLatitude;
                            double.TryParse(strLatitude, out curSample.EndLatitude);
                            double.TryParse(strLongitude, out curSample.EndLongitude);

                            var endTatukPoint = TatukUtils.ShapeFromLatLon(curSample.EndLatitude, curSample.EndLongitude, viewManager.Viewer.CS).GetFirstPoint();

                            // Both ends are snapped on their own, so they may land on different
                            // segments or routes, or on none.
                            ReferencedPoint begLocation = GenerateReferencedPoint(beginTatukPoint, (DRAROVEL_LayerVector)referenceLayer, milepointSearchIncrements);
                            ReferencedPoint endLocation = GenerateReferencedPoint(endTatukPoint, (DRAROVEL_LayerVector)referenceLayer, milepointSearchIncrements);

                            // Without a route number at both ends (either one 0), the sample is
                            // rejected and its distress rows are skipped.
                            if (begLocation.PR.PRNo > 0 && endLocation.PR.PRNo > 0)
                            {
                                curSample.BegPRNo = begLocation.PR.PRNo;
                                curSample.BegFWSegID = begLocation.FWSegID;
                                curSample.BegFWSegBMP = (double)begLocation.BMP;
                                curSample.BegFWSegEMP = (double)begLocation.EMP;
                                curSample.BMP = (double)begLocation.Milepoint;

                                curSample.EndPRNo = endLocation.PR.PRNo;
                                curSample.EndFWSegID = endLocation.FWSegID;
                                curSample.EndFWSegBMP = (double)endLocation.BMP;
                                curSample.EndFWSegEMP = (double)endLocation.EMP;
                                curSample.EMP = (double)endLocation.Milepoint;

                                // A sample is accepted only when both ends fall on the same
                                // framework segment at different milepoints.
                                if (curSample.BegFWSegID == curSample.EndFWSegID && curSample.BMP != curSample.EMP)
                                {
                                    // Swaps so BMP is below EMP, moving the coordinates too. E.g.
                                    // ends at 1.420 and 1.310 become BMP 1.310 and EMP 1.420, with
                                    // the beginning coordinates from the old end.
                                    if (curSample.BMP > curSample.EMP)
                                    {
                                        double tmpMP = curSample.BMP;
                                        double tmpLat = curSample.BegLatitude;
                                        double tmpLng = curSample.BegLongitude;
                                        curSample.BMP = curSample.EMP;
                                        curSample.EMP = tmpMP;
                                        curSample.BegLatitude = curSample.EndLatitude;
                                        curSample.EndLatitude = tmpLat;
                                        curSample.BegLongitude = curSample.EndLongitude;
                                        curSample.EndLongitude = tmpLng;
                                    }

                                    allowAddSample = true;
                                    // The duplicate check uses the coordinates after any swap,
                                    // matching what the insert below stores.
                                    if (!CheckForExistingURCISample(viewManager, curSample.InspectionDate,
                                                                    curSample.BegLatitude, curSample.BegLongitude))
                                    {
                                        try
                                        {
                                            // Inserts the sample with its ratings zeroed and
                                            // 'Undefined'; they are filled in after all rows are
                                            // read. Scope_Identity() returns the new ID, and a
                                            // result that doesn't parse leaves sampleID at 0.
                                            Int32.TryParse(DALUtils.Inline.GetScalar(OM.DAL.OMDAL.ConnectionProvider,
                                                    @"INSERT INTO URCI_Sample (InspectionDate,Inspector,Remarks,Width,Length,Area,PRNo,BMP,EMP,BegLatitude,BegLongitude,EndLatitude,EndLongitude,TotalDeductValue,qValue,URCI,Rating)
                                VALUES (@InspectionDate,@Inspector,'',@Width,@Length,@Area,@PRNo,@BMP,@EMP,@BegLatitude,@BegLongitude,@EndLatitude,@EndLongitude,0,0,0,'Undefined');
                                SELECT Scope_Identity() AS [ID]",
                                                "@InspectionDate", curSample.InspectionDate,
                                                "@Inspector", curSample.Inspector,
                                                "@Width", curSample.Width,
                                                "@Length", curSample.Length,
                                                "@Area", curSample.Area,
                                                "@PRNo", curSample.BegPRNo,
                                                "@BMP", (decimal)curSample.BMP,
                                                "@EMP", (decimal)curSample.EMP,
                                                "@BegLatitude", curSample.BegLatitude,
                                                "@BegLongitude", curSample.BegLongitude,
                                                "@EndLatitude", curSample.EndLatitude,
                                                "@EndLongitude", curSample.EndLongitude
                                             ).ToString(), out sampleID);


                                            if (sampleID > 0)
                                            {
                                                // Runs before the new sample has any applies-to
                                                // rows, so the lookup can only find an earlier
                                                // sample that covers this BMP on the same route.
                                                Int32 previousSampleID = GetLatestSampleID(viewManager, curSample.BegPRNo, (decimal)curSample.BMP);
                                                if (previousSampleID > 0)
                                                {
                                                    // tie the samples to the same FW segments we did last time
                                                    DALUtils.Inline.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider,
                                                                                    @"INSERT INTO URCI_SampleAppliesTo (SampleID, FWSegID, PRNo, BMP, EMP)
                                         SELECT @NewSampleID, FWSegID, PRNo, BMP, EMP FROM URCI_SampleAppliesTo 
                                         WHERE SampleID=@PreviousSampleID ",
                                                                                    "@NewSampleID", sampleID,
                                                                                    "@PreviousSampleID", previousSampleID);
                                                }
                                                else
                                                {
                                                    // No earlier sample covers this spot, so the new
                                                    // sample applies to the one framework segment its
                                                    // beginning point snapped to, over that segment's
                                                    // whole BMP–EMP range.
                                                    DALUtils.Inline.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider,
                                                    @"INSERT INTO URCI_SampleAppliesTo (SampleID, FWSegID, PRNo, BMP, EMP)
                                         VALUES (@SampleID, @FWSegID, @PRNo, @BMP, @EMP)", "@SampleID", sampleID,
                                                    "@BMP", (decimal)curSample.BegFWSegBMP,
                                                    "@EMP", (decimal)curSample.BegFWSegEMP,
                                                    "@PRNo", curSample.BegPRNo,
                                                    "@FWSegID", curSample.BegFWSegID);
                                                }

                                                newSampleIDs.Add(sampleID);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The wrapped exception goes to the outer catch, which
                                            // ends the import and shows the error.
                                            allowAddSample = false;
                                            throw new RoadOMException("Failed inserting URCI Sample into the database.",
                                                ex);
                                        }
                                    }
                                    else
                                    {
                                        // An existing sample isn't changed: its rows from this
                                        // file are skipped, and it isn't added to newSampleIDs.
                                        allowAddSample = false;
                                    }
                                }
                                else
                                {
                                    allowAddSample = false;
                                }
                            }
                            else
                            {
                                allowAddSample = false;
                            }

                        }

                        // if allowAddSample is true, then we were able to find a valid sample in the previous code block
                        // the only reason this wouldn't be true is:
                        // * New lat/longs don't work with existing lat/longs
                        // * Existing (or possibly newly created) sample could not be found/created
                        // in this case, we don't want to take any data from the input file
                        if (allowAddSample && sampleID > 0 && severity != URCI_Severity.Undefined && quantity > 0)
                        {
                            try
                            {
                                // Convert to Standard if needed
                                if (qtyUnits == "m") quantity = URCIUtils.GetLinearFeetFromMetric(quantity);
                                // Quantity units "m" and "m^2" are turned into feet and square
                                // feet; any other unit is used as given.
                                if (qtyUnits == "m^2") quantity = URCIUtils.GetSquareFeetFromMetric(quantity);

                                // Calculate and Save Deduct Value
                                double density = URCIUtils.GetDensity(curSample.Area, quantity);
                                decimal densityDec = (decimal)density;
                                // For this distress type, density is forced to 0 before the deduct
                                // value is looked up and before it is stored.
                                if (distressType == (short)URCI_DistressType.MiscellaneousRoadwayDefects)
                                    densityDec = 0.0000m;
                                // The deduct value comes from distress type, severity and the
                                // density as stored in decimal form.
                                short deductValue = URCIUtils.GetDeductValue((URCI_DistressType)distressType,
                                    severity, (double)densityDec);

                                string dbSeverity = URCIUtils.GetDBSeverity(severity);
                                DALUtils.Inline.ExecuteNonQuery(OM.DAL.OMDAL.ConnectionProvider,
                                    @"INSERT INTO URCI_SampleData ( SampleID, DistressType, Severity, Quantity, Density, DeductValue)
                                    VALUES( @SampleID, @DistressType, @Severity, @Quantity, @Density, @DeductValue)",
                                    "@SampleID", sampleID,
                                    "@DistressType", distressType,
                                    "@Severity", dbSeverity,
                                    "@Quantity", quantity,
                                    "@Density", densityDec,
                                    "@DeductValue", deductValue
                                );
                            }
                            catch (Exception ex)
                            {
                                throw new RoadOMException("Failed inserting URCI Sample data into the database.",
                                    ex);
                            }
                        }
                    }
                    // Removes the hidden reference layer once every row has been handled.
                    referenceLayer.RemoveLayerFromMap();
                }

                // Only samples inserted in this run get shapes and rating updates. Existing or
                // rejected samples are left as they are.
                if (newSampleIDs.Count > 0)
                {
                    CreateURCISampleShapefile(newSampleIDs, ownerForm);

                    // Batch update the q-value and totaldefects
                    foreach (int id in newSampleIDs)
                    {
                        // Each sample is loaded again so its q-value and total deduct value come
                        // from the distress rows just inserted. The rating value and description
                        // come from those two numbers.
                        URCISample sample = new URCISample(id);
                        sample.qValue = sample.GetqValue();
                        sample.TotalDeductValue = sample.GetTotalDeductValue();
                        short ratingValue;
                        string ratingDescription;
                        URCIUtils.GetURCIValues(sample.TotalDeductValue, sample.qValue, out ratingValue,
                            out ratingDescription);
                        sample.URCI = ratingValue;
                        sample.RatingDescription = ratingDescription;
                        sample.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ownerForm);
            }

        }

        /// <summary>
        /// Holds one sample's data while its rows are read. Both the raw coordinate strings and the
        /// parsed numbers are kept: the strings group the rows, the numbers are stored. As a struct
        /// it is copied by value, so a new instance replaces the old one at each sample.
        /// </summary>
        internal struct NewSampleLocation
        {
            internal DateTime InspectionDate;
            internal String Inspector;
            internal double BMP;
            internal int BegPRNo;
            internal int BegFWSegID;
            internal double BegFWSegBMP;
            internal double BegFWSegEMP;
            internal String BegLatitudeString;
            internal String BegLongitudeString;
            internal Double BegLatitude;
            internal Double BegLongitude;
            internal double EMP;
            internal int EndPRNo;
            internal int EndFWSegID;
            internal double EndFWSegBMP;
            internal double EndFWSegEMP;
            internal String EndLatitudeString;
            internal String EndLongitudeString;
            internal Double EndLatitude;
            internal Double EndLongitude;
            internal Int16 Area;
            internal Int16 Length;
            internal Int16 Width;
        }

        /// <summary>
        /// Returns the lower-cased last part of the path's short (8.3) form, e.g. a long file name
        /// may come back as something like "unpave~1.dbf". It throws FileNotFoundException when the
        /// Win32 call fails.
        /// </summary>
        public static string GetShortFileName(String pathWithFullFileName)
        {
            StringBuilder shortFileName = new StringBuilder(255);
            // A 255-character buffer; a return of 0 means failure, for example when the path
            // doesn't exist.
            if (URCIRoadsoftUtils.GetShortPathName(pathWithFullFileName, shortFileName, 255) == 0)
                throw new FileNotFoundException("Unable to get the short file name.", pathWithFullFileName);
            string extension = Path.GetExtension(pathWithFullFileName);
            
            // Keeps only the text after the last backslash, so the folder part is dropped and the
            // file name keeps its extension.
            return shortFileName.ToString().Split(new char[] { '\\' }).Last().ToLower();
        }
    }
}
