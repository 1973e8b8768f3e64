#region

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.WinForms.Controls;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
//using VELVATEC.Roadsoft.Road.Divides.OperationManager;
//using VELVATEC.Roadsoft.Road.Layers;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Common.DB.DALUtils.SQLStatementComponents;

#endregion

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        /// <summary>
        /// Executes the network point reference to migrate the network point reference records. Update CorridorID to match new FW.
        /// </summary>
        private void MigrateNetworkPointReference()
        {
            // Each point is interpolated along its new segment, so its position within the old
            // segment is kept.
            var status = "Migrating Points";
            try
            {
                // An empty table returns before the flag is set, so _NetworkPointReferenceData
                // stays false and the later steps can tell no points were migrated.
                if (!CommonDBUtils.TableHasRows("Network.PointReference", _Transaction))
                {
                    return;
                }
                _NetworkPointReferenceData = true;
                _StatusForm.SetStatus(status);
                //populate a temp table with the offsets, start and end mileposts from new and old, find matching road from old and use new Milepost + difference of milepost to new
                DropTempTable("#OldNet_PR");
                var cmdStr = @"CREATE TABLE #OldNet_PR (ID Int NOT NULL PRIMARY KEY, PRNo Int, PtID VarChar(40), RefMiles Numeric(6,3), MP Numeric(6,3), 
                           nPR Int, bRev bit); ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                // insert records into temp table
                cmdStr = @"INSERT INTO #OldNet_PR (ID, PRNo, PtID, RefMiles, MP) SELECT ID, CorridorID, PointID, RefMiles, MeasurePoint FROM Network.PointReference WHERE CorridorID>0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                //step 1 migr Points on the road
                cmdStr =
                    @"UPDATE c SET c.nPR=migr.nPR, c.MP=cast(migr.nBMP + ((c.MP - migr.oBMP) / (migr.oEMP - migr.oBMP)) * (migr.nEMP - migr.nBMP) as numeric (6,3)) FROM #OldNet_PR c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR WHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=0 ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                cmdStr =
                    @"UPDATE c SET c.nPR=migr.nPR, c.MP=cast(migr.nEMP - ((c.MP - migr.oBMP) / (migr.oEMP - migr.oBMP)) * (migr.nEMP - migr.nBMP) as numeric (6,3)) FROM #OldNet_PR c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR WHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=1 AND (c.nPR Is Null OR c.nPR=0) ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                //reverse site(old)=reverse road make nPRWSeg,nPRSingleID+BMP
                //step 2 migr Points on road slice
                cmdStr =
                    @"UPDATE s SET s.nPR=migr.nPR FROM #OldNet_PR s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND (s.nPR Is Null OR s.nPR=0)";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                // if the nPR does have a value, then update the #OldNet_PR nPR value to be the PRNo
                cmdStr = @"UPDATE #OldNet_PR SET PRNo = nPR WHERE nPR>0 ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                // set all values of the PRNo that have no nPR to 0
                cmdStr = @"UPDATE #OldNet_PR SET PRNo = 0 WHERE nPR Is Null OR nPR=0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                // update the network.point reference table now
                cmdStr =
                    @"UPDATE c SET c.CorridorID = oldC.PRNo, c.MeasurePoint=oldC.MP, c.PointID='', c.RefMiles=-1 FROM Network.PointReference c INNER JOIN #OldNet_PR oldC ON c.ID = oldC.ID ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);

                _StatusForm.SetStatusComplete(status);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + status + ".", ex);
            }
        }

        /// <summary>
        /// Executes the MigrateNetworkLineReference to migrate the link references and network single link
        /// references and attributes. 
        /// </summary>
        private void MigrateNetworkLineReference()
        {
            var status = "Migrating Lines";
            try
            {
                if (!CommonDBUtils.TableHasRows("Network.LineSingleLinkReference", _Transaction))
                {
                    return;
                }
                _NetworkLineReferenceData = true;
                _StatusForm.SetStatus(status);
                DropTempTable("#OldNet_LR");
                var cmdStr =
                    @"CREATE TABLE #OldNet_LR (ID int  NOT NULL, oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), Side int, LayerTypeID int, NetworkID int, nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), nEFWSeg int DEFAULT(-1), BPT varchar(40) DEFAULT('-1'), EPT varchar(40) DEFAULT('-1'), BPTOffset numeric(6, 3) DEFAULT(-1), EPTOffset numeric(6, 3) DEFAULT(-1), nGUID varchar(40) DEFAULT('-1'), RefPointID varchar(40) DEFAULT('-1'), bNew bit DEFAULT(0))";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                cmdStr =
                    @"INSERT INTO #OldNet_LR (id, oid, oPRNo, obmp, oemp, side, LayerTypeID, NetworkID, RefPointID, bNew)
               SELECT ID, AssetID, CourseID, RefMeasurePoint, EndMeasurePoint, OffsetPosition, LayerTypeID, NetworkID, RefPointID, 0 FROM Network.LineSingleLinkReference ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // ### Splitter logic:  Make duplicates of Network Reference records that cross FWID boundaries
                DropTempTable("#OldNet_SplitLRs");
                // A migration row where exactly one of obpt or oept is null marks a split position
                // on the old route: obmp when obpt is null, oemp otherwise. Rows with both null or
                // both set give no split.
                cmdStr = @"SELECT DISTINCT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END as mp INTO #OldNet_SplitLRs FROM #NewFW_Migr WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // The split must run before the milepost mapping so each piece falls inside one
                // migration row.
                MigrateNetworkLineReference_SplitSegments();

                // Split overlapped network references as agreed.  Take on the new file boundaries on FW.
                // Because NBMP/NEMP is not nullable, we need to update it before copying Address sites (O_PRNo)
                // to N_PRNO 

                // first to N_PRNO
                cmdStr =
                    @"UPDATE t set nbprno = m.npr, nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM  #OldNet_LR t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers <> 1 AND t.oPRNo>0 ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                cmdStr =
                    @"update #OldNet_LR set neprno=m2.npr, nemp=cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM  #OldNet_LR t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers <> 1 AND t.oPRNo>0 ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // On a reversed row the old begin becomes the new end, measured back from nemp.
                // Example: old 2.000–4.000 onto 10.000–11.000 puts obmp 2.500 at 11.000 − 0.25 ×
                // 1.000 = 10.750. Side is negated because the direction of travel flips.
                cmdStr =
                    @"update #OldNet_LR set neprno=m.npr, nemp=cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)), Side=Side * (-1) FROM  #OldNet_LR t INNER JOIN  #NewFW_Migr m ON t.oPRNo=m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers=1 AND t.oPRNo>0 ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // Side is negated here only when the begin did not already fall in a reversed
                // row, so a line whose begin and end both fall in reversed rows flips once.
                cmdStr =
                    @"update #OldNet_LR set nbprno=m2.npr, nbmp=cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)), Side=CASE WHEN EXISTS (SELECT 1 FROM #NewFW_Migr m3 WHERE t.oPRNo=m3.opr AND t.obmp >= m3.obmp AND t.obmp < m3.oemp AND m3.revers=1) THEN Side ELSE Side * (-1) END FROM  #OldNet_LR t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers=1 AND t.oPRNo>0 ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // Now that the location for the new segments are decided, we may finish populating the rest of columns.
                cmdStr =
                    @"UPDATE oldS SET oldS.nBFWSeg=fw.ID, oldS.BPT=fw.BPT, oldS.BPTOffset=oldS.nBMP - fw.BMP FROM #OldNet_LR oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nBPRNo=fw.PRNo AND oldS.nBMP >= fw.BMP AND oldS.nBMP < fw.EMP";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                cmdStr =
                    @"UPDATE oldS SET oldS.nEFWSeg=fw.ID, oldS.EPT=fw.EPT, oldS.EPTOffset=fw.EMP - oldS.nEMP FROM #OldNet_LR oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nEPRNo=fw.PRNo AND oldS.nEMP > fw.BMP AND oldS.nEMP <= fw.EMP";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                MigrateNetworkLineReference_SplitSegmentsOnNonMigrPts();

                // Update ENvironmental Assets belong to the new PRNO
                // New records for these segments
                cmdStr = @"SET IDENTITY_INSERT Network.LineSingleLinkReference ON;
               INSERT INTO Network.LineSingleLinkReference (ID,AssetID,RefMeasurePoint,CalculatedLength,CourseID,EndMeasurePoint,LayerTypeID,
                                                              LinkID,OffsetPosition,RefPointID,NetworkID)
               SELECT olr.id, olr.id, olr.nBMP, olr.nEMP - olr.nBMP, olr.nBPRNo, olr.nEMP, olr.LayerTypeID, olr.nBFWSeg, olr.side, olr.EPT, lr.NetworkID
               FROM #OldNet_LR olr INNER JOIN Network.LineSingleLinkReference lr ON olr.oID=lr.AssetID AND olr.LayerTypeID=lr.LayerTypeID
               WHERE bNew=1 
               SET IDENTITY_INSERT Network.LineSingleLinkReference OFF;";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // Update existing lines on existing road and FWID
                cmdStr = @"UPDATE s SET s.CourseID=oldS.nBPRNo, s.LinkID=oldS.nBFWSeg, s.RefMeasurePoint=oldS.nBmp, s.EndMeasurePoint=oldS.nEmp,
                                 s.CalculatedLength=oldS.nEmp-oldS.nBmp, s.OffsetPosition=oldS.Side
                  FROM Network.LineSingleLinkReference s 
                     INNER JOIN #OldNet_LR oldS ON s.AssetID=oldS.oID AND s.LayerTypeID=olds.LayerTypeID
                  WHERE oldS.nBFWSeg=oldS.nEFWSeg AND oldS.nBFWSeg > 0 AND oldS.bNew=0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // Recompute the lengths where attached to other assets by an offset (like signs and distresses)
                cmdStr =
                    @"UPDATE s SET s.CalculatedLength=oldS.nEmp-oldS.nBmp
                  FROM Network.LineSingleLinkReference s 
                     INNER JOIN #OldNet_LR oldS ON s.AssetID=oldS.oID AND s.LayerTypeID=olds.LayerTypeID
                  WHERE oldS.nBFWSeg=oldS.nEFWSeg AND oldS.nBFWSeg > 0 AND oldS.bNew=0 AND s.RefPointID NOT IN ('0', '', '-1')";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // Populate cache for ESRI shared assets in the new FWID ID.
                DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.MIGR_PopulateEntityMirrorLines",
                    "@tableschema", "Stormwater01", "@maintablename", "DrainagePipe",
                    "@stringLayerTypeID", "40");
                // This existence check runs through the connection info rather than _Transaction.
                if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "TTK_Custom_Line_FEA"))
                {
                    DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.MIGR_PopulateEntityMirrorLines",
                        "@tableschema", "CustomModule", "@maintablename", "Line",
                        "@stringLayerTypeID", "2000");
                }

                // If a stacked segment was between attributes with the same FWID, then conolidate it in the original record
                // and delete all others.
                cmdStr = @"DELETE FROM #OldNet_LR WHERE nBFWSeg = nEFWSeg AND nBFWSeg > 0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // Now clean up any attributes in the network with no attributes. Basically back them out of Network References
                cmdStr =
                    @"UPDATE s SET s.CourseID=0, s.LinkID=-1, s.RefMeasurePoint=-1, s.EndMeasurePoint=-1, RefPointID='' 
                  FROM Network.LineSingleLinkReference s INNER JOIN #OldNet_LR oldS ON s.AssetID=oldS.oID AND s.LayerTypeID=olds.LayerTypeID;
                  UPDATE Network.LineSingleLinkReference SET CourseID=0, LinkID=-1, RefMeasurePoint=-1, RefPointID='' 
                  WHERE EndMeasurePoint<0 AND LinkID>0;";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                //Fix the MP values so they are not less than the FW.bmp or greater than the FW.emp
                cmdStr = @"; with cte AS 
                        (SELECT n.ID, n.AssetID, n.RefMeasurePoint, n.EndMeasurePoint, f.Bmp, f.Emp
                        FROM Network.LineSingleLinkReference n INNER JOIN #NewFW_FW_FWSegMst f ON n.LinkID=f.ID
                        WHERE n.RefMeasurePoint<f.Bmp OR n.RefMeasurePoint>f.Emp
                        UNION
                        SELECT n.ID, n.AssetID, n.RefMeasurePoint, n.EndMeasurePoint, f.Bmp, f.Emp
                        FROM Network.LineSingleLinkReference n INNER JOIN #NewFW_FW_FWSegMst f ON n.LinkID=f.ID
                        WHERE n.EndMeasurePoint<f.Bmp OR n.EndMeasurePoint>f.Emp)

                        UPDATE n SET n.RefMeasurePoint=cte.Bmp
                        FROM Network.LineSingleLinkReference n INNER JOIN cte ON n.ID=cte.ID
                        WHERE n.RefMeasurePoint<cte.Bmp OR n.RefMeasurePoint>cte.Emp;

                    ; with cte AS 
                        (SELECT n.ID, n.AssetID, n.RefMeasurePoint, n.EndMeasurePoint, f.Bmp, f.Emp
                        FROM Network.LineSingleLinkReference n INNER JOIN #NewFW_FW_FWSegMst f ON n.LinkID=f.ID
                        WHERE n.RefMeasurePoint<f.Bmp OR n.RefMeasurePoint>f.Emp
                        UNION
                        SELECT n.ID, n.AssetID, n.RefMeasurePoint, n.EndMeasurePoint, f.Bmp, f.Emp
                        FROM Network.LineSingleLinkReference n INNER JOIN #NewFW_FW_FWSegMst f ON n.LinkID=f.ID
                        WHERE n.EndMeasurePoint<f.Bmp OR n.EndMeasurePoint>f.Emp)

                        UPDATE n SET n.EndMeasurePoint=cte.Emp
                        FROM Network.LineSingleLinkReference n INNER JOIN cte ON n.ID=cte.ID
                        WHERE n.EndMeasurePoint<cte.Bmp OR n.EndMeasurePoint>cte.Emp";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr, 600);

                // Delete offset drainage lines
                cmdStr = @"DELETE g FROM RSUser.TTK_Storm_DrainageLine_GEO g
                   INNER JOIN RSUser.TTK_Storm_DrainageLine_FEA f ON g.UID=f.UID
                   INNER JOIN Network.LineSingleLinkReference d ON f.ID=d.AssetID
                  WHERE d.LayerTypeID=40 AND d.CourseID>0 AND d.RefPointID NOT IN ('0', '', '-1');
                  DELETE f FROM RSUser.TTK_Storm_DrainageLine_FEA f
                   INNER JOIN Network.LineSingleLinkReference d ON f.ID=d.AssetID
                  WHERE d.LayerTypeID=40 AND d.CourseID>0 AND d.RefPointID NOT IN ('0', '', '-1');";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);

                if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "TTK_Custom_Line_FEA"))
                {
                    // Delete offset user line
                    cmdStr = @"DELETE g FROM RSUser.TTK_Custom_Line_GEO g
                   INNER JOIN RSUser.TTK_Custom_Line_FEA f ON g.UID=f.UID
                   INNER JOIN Network.LineSingleLinkReference d ON f.ID=d.AssetID
                  WHERE d.LayerTypeID=2000 AND d.CourseID>0 AND d.RefPointID NOT IN ('0', '', '-1');
                  DELETE f FROM RSUser.TTK_Custom_Line_FEA f
                   INNER JOIN Network.LineSingleLinkReference d ON f.ID=d.AssetID
                  WHERE d.LayerTypeID=2000 AND d.CourseID>0 AND d.RefPointID NOT IN ('0', '', '-1');";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, cmdStr);
                }

                _StatusForm.SetStatusComplete(status);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + status + ".", ex);
            }
        }

        /// <summary>
        /// Scans the network refereence during the migration of lines, for lines that need to be 
        /// split into two segments since they go onto new FWIDs. 
        /// </summary>
        private void MigrateNetworkLineReference_SplitSegments()
        {
            // Make copies of rows in Network.LineSingleLinkReference across FWIDs to split
            var status = "splitting line shapes";

            // Split shapes on FWIDs to populate #OldNet_LR
            _StatusForm.SetSubStatus(status);
            try
            {
                // New ids start above the larger of MAX(ID) and MAX(AssetID), so a split piece
                // used as both columns never collides with either. The casts assume the table is
                // not empty, which the row check in the caller guarantees.
                int maxID = 0;
                using (var da = new SqlDataAdapter())
                {
                    using (
                        var dtLRs =
                            DALUtils.Inline.GetDataTable(_Transaction,
                                "SELECT * FROM #OldNet_LR WHERE oPRNO>0 AND RefPointID NOT IN ('0', '', '-1') ORDER BY oPRNo, obmp"))
                    using (
                        var dtSplits =
                            DALUtils.Inline.GetDataTable(_Transaction, "SELECT DISTINCT oPR, MP FROM #OldNet_SplitLRs ORDER BY oPR, MP"))
                    {
                        // setup update for modifing #OldNet_LR
                        int currentRow = 0;
                        int totalRows = dtSplits.Rows.Count;
                        int currentPercent = 0;
                        // With no split positions the method returns before touching the table or
                        // the ids.
                        if (totalRows == 0) return;
                        _StatusForm.SetSubStatus(status);
                        //Get initial id for inserting new LR records (for splitting lines)
                        maxID = (int)DALUtils.Inline.GetScalar(_Transaction, "SELECT MAX(ID) FROM Network.LineSingleLinkReference");
                        var maxID2 = (int)DALUtils.Inline.GetScalar(_Transaction, "SELECT MAX(AssetID) FROM Network.LineSingleLinkReference");
                        if (maxID2 > maxID) maxID = maxID2;
                        maxID++;
                        // Split positions are sorted by route then milepost. After a line is cut
                        // at p, its tail is a new row in dtLRs, so a later larger p on the same
                        // route can cut that tail again. A line crossing three positions becomes
                        // four pieces.
                        foreach (DataRow rowCalib in dtSplits.Rows)
                        {
                            currentRow++;
                            int PRNo = (int)rowCalib["oPR"];
                            decimal p = (decimal)rowCalib["MP"];
                            // The strict < and > mean a line that only starts or ends exactly at p
                            // is left uncut. Decimal formatting uses the invariant culture, so
                            // the filter gets '.' as the decimal separator.
                            string cmdStr = string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} and oEMP>{1}", PRNo, p);
                            DataRow[] foundRows = dtLRs.Select(cmdStr);
                            foreach (DataRow rowNew in foundRows)
                            {
                                var row = dtLRs.NewRow();
                                row["id"] = maxID++;
                                row["oid"] = rowNew["oid"];
                                row["oPRNo"] = PRNo;
                                row["obmp"] = p;
                                row["oemp"] = rowNew["oEMP"];
                                row["Side"] = rowNew["Side"];
                                row["LayerTypeID"] = rowNew["LayerTypeID"];
                                row["NetworkID"] = rowNew["NetworkID"];
                                row["nGUID"] = Guid.NewGuid().ToString();
                                row["bNew"] = 1;
                                dtLRs.Rows.Add(row);
                                // Shortening the original turns it into a Modified row, so
                                // da.Update sends it through UpdateCommand. Untouched rows stay
                                // Unchanged and are not written back.
                                rowNew["oEMP"] = p;

                                // Progress is only reported while a position actually cuts a line.
                                // Positions that cut nothing do not advance the bar.
                                int percentComplete = (currentRow * 100) / totalRows;

                                if (percentComplete != currentPercent)
                                {
                                    currentPercent = percentComplete;
                                    _StatusForm.UpdateProgress(currentPercent);
                                }
                            }
                        }
                        // prepare the UPDATE, INSERT commands for appending #OldNet_LR
                        da.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                        // DataTable column lookup is case-insensitive, so "oemp" here binds to the
                        // column written as "oEMP" above.
                        da.UpdateCommand.CommandText = "UPDATE #OldNet_LR SET oEMP=@oemp WHERE ID=@ID";
                        da.UpdateCommand.Parameters.Add("@oemp", SqlDbType.Decimal).SourceColumn = "oemp";
                        da.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";
                        da.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
                        da.InsertCommand.CommandText =
                            "INSERT INTO #OldNet_LR (ID, oid, oPRNo, obmp, oemp, Side, LayerTypeID, NetworkID, nGUID, bNew) SELECT @id, @oid, @oPRNo, @obmp, @oemp, @Side, @LayerTypeID, @NetworkID, @nGUID, 1";
                        da.InsertCommand.Parameters.Add("@id", SqlDbType.Int).SourceColumn = "id";
                        da.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                        da.InsertCommand.Parameters.Add("@oPRNo", SqlDbType.Int).SourceColumn = "oPRNo";
                        da.InsertCommand.Parameters.Add("@obmp", SqlDbType.Decimal).SourceColumn = "obmp";
                        da.InsertCommand.Parameters.Add("@oemp", SqlDbType.Decimal).SourceColumn = "oemp";
                        da.InsertCommand.Parameters.Add("@Side", SqlDbType.SmallInt).SourceColumn = "Side";
                        da.InsertCommand.Parameters.Add("@LayerTypeID", SqlDbType.Int).SourceColumn = "LayerTypeID";
                        da.InsertCommand.Parameters.Add("@NetworkID", SqlDbType.Int).SourceColumn = "NetworkID";
                        da.InsertCommand.Parameters.Add("@nGUID", SqlDbType.VarChar).SourceColumn = "nGUID";
                        da.InsertCommand.Transaction = _Transaction;

                        // Update #OldNetLR to split the shapes at boudaries of FWIDs
                        da.Update(dtLRs);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + status + ".", ex);
            }
        }
    }
}
