using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.PointPMark.OM;

namespace VELVATEC.Roadsoft.PointPMark
{
    /// <summary>
    /// Location queries for point markings and removal of a marking's rows.
    /// </summary>
    public class PointMarkLocationDAL : DALBase, IPointMarkLocationDAL
    {
        public PointMarkLocationDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        /// <summary>
        /// Removes the marking row first and its custom fields second as two separate commands, so
        /// a failure between them leaves the custom fields row behind.
        /// </summary>
        public void Delete(int pointMarkID)
        {
            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, true, "DELETE FROM PMARK_Point WHERE ID=@PMarkID ", "@PMarkID", pointMarkID);

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, true, "DELETE FROM PMARK_PointCustomFields WHERE ID=@PMarkID ", "@PMarkID", pointMarkID);
        }

        public System.Data.DataTable GetPointMarkLocation(int pointMarkID)
        {
            // All joins but the road segment and ownership ones are inner, so a marking with no matching
            // intersection, FEA row or route alias returns no row. The segment match takes Bmp <=
            // MP < Emp, and MP equal to Emp only on the route's last segment; for example MP 2.0
            // on a route ending at 2.0 still finds its final segment.
            string sql = @"SELECT p.PRNo, p.FWSegID, p.MP, fea.UID, p.RefMiles, p.PtID, i.Name as [IntName], pr.FullName as PRName, 
                           p.MarkType, p.UserReference, p.UserRefUnit, p.GPS, p.Longitude, p.Latitude, zo.[Description] as CityTwp
	                     FROM PMARK_Point p
		                     INNER JOIN dbo.FW_Intersection i ON p.PtID=i.PtID AND p.PRNo=i.PRNo
			                  INNER JOIN RSUSer.TTK_PMarkP_FEA fea ON p.ID=fea.ID
                           INNER JOIN dbo.ROAD_AliasPR pr on p.PRNo=pr.PRNo
                           LEFT JOIN road_segment seg on seg.prno=p.prno and
		                        (seg.Bmp <= p.MP and p.MP < seg.Emp or p.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from Road_Segment r where r.PRNo=seg.prno))
	                        LEFT JOIN zlkROAD_Ownership zo on zo.Code=seg.CityTwp
	                     WHERE p.ID=@ID ";

            return DALUtils.Inline.GetDataTable(ConnectionProvider, true, sql, "@ID", pointMarkID);
        }

        /// <summary>
        /// Lists every marking on one route, ordered by milepoint.
        /// </summary>
        public System.Data.DataTable GetPointMarkLocations(int prno)
        {
            string sql = @"SELECT p.ID, p.MP
	                     FROM PMARK_Point p 
	                     WHERE p.PRNo=@PRNo
	                     ORDER BY p.MP";

            return DALUtils.Inline.GetDataTable(ConnectionProvider, true, sql, "@PRNo", prno);
        }
    }
}
