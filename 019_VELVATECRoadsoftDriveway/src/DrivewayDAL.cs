/*
 * Reads, inserts and updates driveway records in SQL Server. GetDriveway runs an inline
 * parameterized SELECT. Insert calls the DW_Insert_driveway procedure inside a transaction and
 * returns the ID the procedure writes to an output parameter. Update calls
 * DW_Update_Driveway_inventory with nearly the same values but without a transaction. GetDriveway
 * and Update use the provider passed to the constructor, while Insert opens its connection from
 * the provider held by OMDAL. A missing DriveType or culvert is sent as zero or false rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;

namespace VELVATEC.Roadsoft.Driveway
{
    /// <summary>
    /// Implements IDrivewayDAL on top of DALBase, which keeps the connection provider given to the
    /// constructor.
    /// </summary>
    public class DrivewayDAL : DALRINOR.Common.DB.PCL.DALBase, IDrivewayDAL
    {
        /// <summary>
        /// The provider reaches the base class and is read back through ConnectionProvider in
        /// GetDriveway and Update, but not in Insert.
        /// </summary>
        public DrivewayDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        { }

        public System.Data.DataTable GetDriveway(int drivewayID)
        {
            
            // The ID is bound as the @ID parameter from the name/value pair that follows the SQL,
            // not concatenated into the text. All columns of the matching Driveway row come back
            // in a DataTable.
            return VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(ConnectionProvider, true, "SELECT * FROM dbo.Driveway WHERE ID=@ID ", "@ID", drivewayID);

        }

        /// Executing stored procedure
        public int Insert(VELVATEC.Roadsoft.Driveway.OM.Driveway driveway)
        {
            // Holds -1 only until the procedure succeeds. Every failure inside the try is
            // rethrown, so this method reports errors by exception and not by returning -1.
            int newID = -1;
            // The connection comes from OMDAL's provider rather than this instance's
            // ConnectionProvider, so inserts follow whatever connection that shared object is
            // configured with.
            using (DbConnection conn = VELVATEC.Roadsoft.Driveway.OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                bool commit = false;
                // The connection must be open before BeginTransaction can be called on it.
                conn.Open();
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        //output parameters
                        List<IDbDataParameter> op = new List<IDbDataParameter>();

                        // This parameter has no input value. The procedure fills it with the new
                        // row's ID, and it is read back after the call.
                        SqlParameter ID = new SqlParameter("@ID", SqlDbType.Int);
                        ID.Direction = ParameterDirection.Output;
                        // The output list is passed separately from the name/value pairs, so the
                        // helper can attach these parameters and the caller keeps references to
                        // read them.
                        op.Add(ID);

                        // Arguments after the output list alternate name and value. SurfaceType
                        // and, when a culvert exists, its Type, EntranceStructure and
                        // ExitStructure are dereferenced directly, so a null there throws. That
                        // error is caught below and wrapped. With no culvert, every culvert field,
                        // including both unit fields, is sent as 0 and Hazard as false.
                        VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQueryWithOutput(trans, "DW_Insert_driveway",
                            op,
                            "@PRNo", driveway.PRNo,
                            "@MP", driveway.Milepoint,
                            "@RefMiles", driveway.ReferenceMiles,
                            "@PtID", driveway.PtID,
                            "@FWSegID", driveway.FrameworkSegmentID,
                            "@DriveType", driveway.DriveType == null ? 0 : driveway.DriveType.ID,
                            "@SideOfSt", driveway.SideOfStreet,
                            "@SurfType", driveway.SurfaceType.ID,
                            "@SurfWidth", driveway.SurfaceWidth,
                            "@SurfLength", driveway.SurfaceLength,
                            "@CulvType", driveway.culvert != null ? driveway.culvert.Type.ID : 0,
                            "@CulvSize", driveway.culvert == null ? 0 : driveway.culvert.Size,
                            "@CulvLength", driveway.culvert == null ? 0 : driveway.culvert.Length,
                            "@CulvCond", driveway.culvert != null ? driveway.culvert.Condition : 0,
                            "@CulvEntr", driveway.culvert != null ? driveway.culvert.EntranceStructure.ID : 0,
                            "@CulvExit", driveway.culvert != null ? driveway.culvert.ExitStructure.ID : 0,
                            "@Hazard", driveway.culvert != null ? driveway.culvert.Hazard : false,
                            "@TrafficSep", driveway.TrafficSeparator,
                            "@MultiUnit", driveway.MultiUnit,
                            "@Slope", driveway.Slope,
                            "@LeftSight", driveway.LeftSight,
                            "@RightSight", driveway.RightSight,
                            "@LeftRadius", driveway.LeftRadius,
                            "@RightRadius", driveway.RightRadius,
                            "@LeftFlare", driveway.LeftFlare,
                            "@RightFlare", driveway.RightFlare,
                            "@PermitNum", driveway.PermitNumber,
                            "@Address", driveway.Address,
                            "@ParcelNum", driveway.ParcelNumber,
                            "@sDesc", driveway.Description,
                            "@Lat", driveway.Latitude,
                            "@Long", driveway.Longitude,
                            "@Elev", 0, // Cannot get from GIS, always send zero
                            "@RSside", driveway.RSside,
                            "@Memo", driveway.Memo,
                            "@bGPS", driveway.IsGPS,
                            "@LengthUnit", driveway.culvert != null ? driveway.culvert.LengthUnit : 0,
                            "@SizeUnit", driveway.culvert != null ? driveway.culvert.SizeUnit : 0,
                            "@RightFlareUnit", driveway.RightFlareUnit,
                            "@RightRadiusUnit", driveway.RightRadiusUnit,
                            "@RightSightUnit", driveway.RightSightUnit,
                            "@LeftFlareUnit", driveway.LeftFlareUnit,
                            "@LeftRadiusUnit", driveway.LeftRadiusUnit,
                            "@LeftSightUnit", driveway.LeftSightUnit,
                            "@SurfaceLengthUnit", driveway.SurfaceLengthUnit,
                            "@SurfaceWidthUnit", driveway.SurfaceWidthUnit);

                        // The cast reads the value the procedure wrote. If the procedure left it
                        // as DBNull, the cast throws InvalidCastException, which is wrapped like
                        // any other failure.
                        newID = (int)ID.Value;

                        // Set only after the ID has been read, so the commit below happens only
                        // when both the call and the read succeeded.
                        commit = true;

                    }
                    catch (Exception e)
                    {
                        // Rollback runs before the wrapped exception leaves the method. Because
                        // commit is still false, the finally block does not try to commit.
                        trans.Rollback();
                        throw new InvalidOperationException("Error saving new Driveway, Driveway not saved.", e);
                    }
                    finally
                    {
                        // The commit happens in finally only on the success path. It happens
                        // before the connection is closed and before the transaction is disposed.
                        if (commit)
                            trans.Commit();
                    }

                    // Reached only on success. When an exception propagates, the using blocks
                    // dispose the transaction and the connection instead.
                    conn.Close();
                }
            }
            // On the normal path, this is the ID produced by the stored procedure.
            return newID;
        }

        /// Executing stored procedure
        public void Update(VELVATEC.Roadsoft.Driveway.OM.Driveway driveway)
        {
            // Update runs without the transaction used by Insert. A missing DriveType or culvert
            // is sent the same way as in Insert; SurfaceType must be set, or this throws.
            VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, false, "dbo.DW_Update_Driveway_inventory",
                "@ID", driveway.ID,
            "@DriveType", driveway.DriveType == null ? 0 : driveway.DriveType.ID,
            "@SideOfSt", driveway.SideOfStreet,
            "@SurfType", driveway.SurfaceType.ID,
            "@SurfWidth", driveway.SurfaceWidth,
            "@SurfLength", driveway.SurfaceLength,
            "@CulvType", driveway.culvert != null ? driveway.culvert.Type.ID : 0,
            "@CulvSize", driveway.culvert == null ? 0 : driveway.culvert.Size,
            "@CulvLength", driveway.culvert == null ? 0 : driveway.culvert.Length,
            "@CulvCond", driveway.culvert != null ? driveway.culvert.Condition : 0,
            "@CulvEntr", driveway.culvert != null ? driveway.culvert.EntranceStructure.ID : 0,
            "@CulvExit", driveway.culvert != null ? driveway.culvert.ExitStructure.ID : 0,
            "@Hazard", driveway.culvert != null ? driveway.culvert.Hazard : false,
            "@TrafficSep", driveway.TrafficSeparator,
            "@MultiUnit", driveway.MultiUnit,
            "@Slope", driveway.Slope,
            "@LeftSight", driveway.LeftSight,
            "@RightSight", driveway.RightSight,
            "@LeftRadius", driveway.LeftRadius,
            "@RightRadius", driveway.RightRadius,
            "@LeftFlare", driveway.LeftFlare,
            "@RightFlare", driveway.RightFlare,
            "@PermitNum", driveway.PermitNumber,
            "@Address", driveway.Address,
            "@sDesc", driveway.Description,
            "@ParcelNum", driveway.ParcelNumber,
            "@Memo", driveway.Memo,
            "@PRNo", driveway.PRNo,
            "@Milepoint", driveway.Milepoint,
            "@ReferenceMiles", driveway.ReferenceMiles,
            "@PtID", driveway.PtID,
            "@FrameworkSegmentID", driveway.FrameworkSegmentID,
            "@RSside", driveway.RSside,
            "@IsGPS", driveway.IsGPS,
            "@Latitude",driveway.Latitude,
            "@Longitude",driveway.Longitude,
            "@LengthUnit", driveway.culvert != null ? driveway.culvert.LengthUnit : 0,
            "@SizeUnit", driveway.culvert != null ? driveway.culvert.SizeUnit : 0,
            "@RightFlareUnit", driveway.RightFlareUnit,
            "@RightRadiusUnit", driveway.RightRadiusUnit,
            "@RightSightUnit", driveway.RightSightUnit,
            "@LeftFlareUnit", driveway.LeftFlareUnit,
            "@LeftRadiusUnit", driveway.LeftRadiusUnit,
            "@LeftSightUnit", driveway.LeftSightUnit,
            "@SurfaceLengthUnit", driveway.SurfaceLengthUnit,
            "@SurfaceWidthUnit", driveway.SurfaceWidthUnit
            );
        }
     }
}
