using System;
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>
    /// The steps of the framework migration that MigrateFrameworkData calls and no file holds, written as the
    /// steps beside them (MigrateGPSCulverts, CreateCulvertShapes) do theirs.
    /// </summary>
    internal partial class Migration
    {
        /// <summary>
        /// The intersection step: as the steps beside it rebuild their layer's shapes on the new framework, it
        /// rebuilds the intersection layer's shapes (RSUser.TTK_Intersection_FEA) from the new framework's
        /// intersections, through the call the map's start-up check makes when that table is empty.
        /// </summary>
        private void MigrateIntersection()
        {
            const string statusText = "Creating Intersection Shapes";
            _StatusForm.SetStatus(statusText);

            if (!CoreDBUtils.CreateIntersectionShapes())
                throw new CoreException("The intersection shapes could not be created on the new framework.");

            _StatusForm.SetStatusComplete(statusText);
        }

        /// <summary>
        /// Migrates the GPS located sign supports (their positions are in User_X/User_Y, as the sign module reads them).
        /// </summary>
        private void MigrateGPSSigns()
        {
            if (!_LayerHasData[RoadsoftModuleType.Sign])
                return;

            MigrateGPSPointAssets("Migrating GPS located Signs",
                "SELECT ID, PRNo, User_X AS Lat, User_Y AS Lon, MP, RefMiles, PtID FROM dbo.SIGN_Support WHERE bGPS=1 ORDER BY PRNo",
                "dbo.SIGN_Support", "bGPS");
        }

        /// <summary>
        /// Migrates the GPS located point pavement markings.
        /// </summary>
        private void MigrateGPSPointPMarks()
        {
            if (!_LayerHasData[RoadsoftModuleType.PointPavementMarking])
                return;

            MigrateGPSPointAssets("Migrating GPS located Point Pavement Markings",
                "SELECT ID, PRNo, Latitude AS Lat, Longitude AS Lon, MP, RefMiles, PtID FROM dbo.PMARK_Point WHERE GPS=1 ORDER BY PRNo",
                "dbo.PMARK_Point", "GPS");
        }

        /// <summary>
        /// Places both GPS ends of each guardrail on the new framework: the approach end gives the reference end
        /// (RefEndMP, RefPtID on RefPRNo), the departure end gives DepEndMp on DepPRNo. An end that is not found
        /// keeps its values.
        /// </summary>
        private void MigrateGPSGuardrailPoints(DataTable guardrails)
        {
            var refEnds = CreateGPSPointTable();
            var depEnds = CreateGPSPointTable();

            for (var i = 0; i < guardrails.Rows.Count; i++)
            {
                var row = guardrails.Rows[i];
                AddGPSPoint(refEnds, i, row["RefPRNo"], row["AppLat"], row["AppLong"]);
                AddGPSPoint(depEnds, i, row["DepPRNo"], row["DepLat"], row["DepLong"]);
            }

            MigrateGPSPoints(refEnds);
            MigrateGPSPoints(depEnds);

            foreach (DataRow point in refEnds.Rows)
            {
                if (point["MP"] == DBNull.Value)
                    continue;

                var row = guardrails.Rows[(int)point["ID"]];
                row["RefEndMP"] = point["MP"];
                row["RefPtID"] = point["PtID"];
            }

            foreach (DataRow point in depEnds.Rows)
            {
                if (point["MP"] == DBNull.Value)
                    continue;

                guardrails.Rows[(int)point["ID"]]["DepEndMp"] = point["MP"];
            }
        }

        private void CreateGuardrailShapes()
        {
            CreateAssetShapes(RoadsoftModuleType.Guardrail, "Creating Guardrail Shapes",
                sh => sh.CreateGuardrailShapes(_ViewManager.CurrentFrameworkVersionInfo.Projection, true));
        }

        private void CreateLinearPMarkShapes()
        {
            CreateAssetShapes(RoadsoftModuleType.LinearPavementMarking, "Creating Linear Pavement Marking Shapes", sh => sh.CreateLinearPMarkShapes());
        }

        private void CreatePointPMarkShapes()
        {
            CreateAssetShapes(RoadsoftModuleType.PointPavementMarking, "Creating Point Pavement Marking Shapes", sh => sh.CreatePointPMarkShapes());
        }

        private void CreateSupportShapes()
        {
            CreateAssetShapes(RoadsoftModuleType.Sign, "Creating Sign Support Shapes", sh => sh.CreateSupportShapes());
        }

        private void CreateSidewalkShapes()
        {
            CreateAssetShapes(RoadsoftModuleType.Sidewalk, "Creating Sidewalk Shapes", sh => sh.CreateSidewalkShapes());
        }

        /// <summary>
        /// As MigrateGPSCulverts: places the GPS rows read by selectSql on the new framework, writes MP, RefMiles and
        /// PtID back and links them to their framework segments, in one transaction.
        /// </summary>
        private void MigrateGPSPointAssets(string statusText, string selectSql, string table, string gpsColumn)
        {
            try
            {
                using (var adapter = new SqlDataAdapter())
                {
                    using (var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, selectSql))
                    {
                        if (dt.Rows.Count == 0)
                            return;

                        _StatusForm.SetStatus(statusText);
                        MigrateGPSPoints(dt);

                        _Transaction = _Connection.BeginTransaction();

                        adapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                        adapter.UpdateCommand.CommandText =
                            "UPDATE " + table + " SET MP=@MP, RefMiles=@refMiles, PtID=@ptID WHERE ID=@ID";
                        adapter.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                        adapter.UpdateCommand.Parameters.Add("@refMiles", SqlDbType.Decimal).SourceColumn = "RefMiles";
                        adapter.UpdateCommand.Parameters.Add("@ptID", SqlDbType.VarChar).SourceColumn = "PtID";
                        adapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                        adapter.Update(dt);
                    }

                    var sql = "UPDATE s SET s.FWSegID = fw.ID FROM " + table + " s INNER JOIN FW_FWSegMst fw ON s.PRNo = fw.PRNo AND s.MP >= fw.BMP AND s.MP <= fw.EMP WHERE s." + gpsColumn + "=1 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    _Transaction.Commit();
                }

                _StatusForm.SetStatusComplete(statusText);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>
        /// As CreateCulvertShapes: rebuilds the shapes of one asset layer when it has data.
        /// </summary>
        private void CreateAssetShapes(RoadsoftModuleType moduleType, string statusText, Action<ShapeCreator> create)
        {
            if (!_LayerHasData[moduleType])
                return;

            _StatusForm.SetStatus(statusText);

            try
            {
                var sh = new ShapeCreator();
                sh.ShapeCreatorStatusUpdated += ShapeCreatorStatusUpdated;

                create(sh);

                _StatusForm.SetStatusComplete(statusText);
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + statusText + ".", ex);
            }
        }

        /// <summary>The columns MigrateGPSPoints reads and fills; ID holds the row's index in its source table.</summary>
        private static DataTable CreateGPSPointTable()
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("PRNo", typeof(int));
            table.Columns.Add("Lat", typeof(object));
            table.Columns.Add("Lon", typeof(object));
            table.Columns.Add("MP", typeof(object));
            table.Columns.Add("RefMiles", typeof(object));
            table.Columns.Add("PtID", typeof(object));
            return table;
        }

        /// <summary>Adds one GPS end; an end without a road or a position is left out.</summary>
        private static void AddGPSPoint(DataTable table, int index, object prNo, object lat, object lon)
        {
            if (prNo == DBNull.Value || lat == DBNull.Value || lon == DBNull.Value)
                return;

            table.Rows.Add(index, Convert.ToInt32(prNo), lat, lon, DBNull.Value, DBNull.Value, DBNull.Value);
        }
    }
}
