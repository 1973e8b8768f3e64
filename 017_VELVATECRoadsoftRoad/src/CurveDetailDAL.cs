/*
 * Reads and writes a curve's detail as three parallel lists, Rating, Years and MaintCost, where
 * position i in each list belongs to the same row. Load fills the lists in the row order returned
 * by the ROAD_GetCurveDetail procedure, and Save writes one MS_CurveDetail row per position.
 */
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Road
{
    public class CurveDetailDAL : DALBase, ICurveDetailDAL
    {

        public CurveDetailDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

		#region ICurveDetailDAL Members

        public CurveDetail Load(int curveID)
        {
            DataTable t = Procs.GetDataTable(ConnectionProvider, true, "ROAD_GetCurveDetail", "@CurveID", curveID);
            CurveDetail curveDetail = new CurveDetail();
            curveDetail.CurveID = (short)curveID;
            // When the procedure returns no rows, the result keeps the given ID and three empty
            // lists.
            foreach (DataRow row in t.Rows)
            {
                curveDetail.Rating.Add((byte)row["Rating"]);
                curveDetail.Years.Add((byte)row["Years"]);
                curveDetail.MaintCost.Add((decimal)row["MaintCost"]);
            }
            return curveDetail;
        }

        public void Save(CurveDetail cd)
        {
            string sql = @"INSERT INTO MS_CurveDetail
                           (CurveID
		                     ,Rating
		                     ,Years 
		                     ,MaintCost)
                        SELECT
                           @id AS CurveID,
                           @Rating,
                           @Years,
                           @MaintCost";
            // The loop count comes from Rating alone, so Years and MaintCost must hold at least as
            // many items or indexing throws; each position is a separate insert call.
            for (int i = 0; i < cd.Rating.Count; i++)
            {
                Inline.ExecuteNonQuery(ConnectionProvider, sql, "@id", cd.CurveID, "@Rating", cd.Rating[i], "@Years", cd.Years[i], "@MaintCost", cd.MaintCost[i]);
            }
        }

        #endregion
    }
}
