/*
 * Saves and deletes IBR presets through stored procedures. A preset carries only a segment and a
 * structure rating, and Save returns the ID the procedure yields.
 */
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Road
{
    public class IBRPresetDAL : DALBase, IIBRPresetDAL
    {
        public IBRPresetDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        #region IIBRPresetDAL Members

        public void Delete(int id)
        {
            Procs.ExecuteNonQuery(ConnectionProvider, "dbo.ROAD_IBRPreset_Delete", "@ID", id);
        }

        public int Save(IBRPreset ibr)
        {
            // The scalar is unboxed straight to int, so the procedure must return an int; the
            // rating enum goes through int to byte.
            return (int)Procs.GetScalar(ConnectionProvider, "dbo.ROAD_IBRPreset_CreateorUpdate",
                "@ID", ibr.ID,
                "@SegmentID", ibr.SegmentID,
                "@StructureRating", (byte)(int)ibr.StructureRating,
                "@EditedBy", ibr.EditedBy
                );
        }

        #endregion
    }
}
