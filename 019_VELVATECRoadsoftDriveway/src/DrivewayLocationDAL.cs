/*
 * Deletes driveway rows and reads driveway location data with parameterized inline SQL through the
 * provider given to the constructor. One query returns a single driveway's location joined with
 * road, segment and ownership data, and another lists the driveways on a route ordered by
 * milepoint.
 */
using System.Data;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Driveway
{
    using DALRINOR.Common.DB.PCL;
    using VELVATEC.Common.DB;

    public class DrivewayLocationDAL : DALRINOR.Common.DB.PCL.DALBase, VELVATEC.Roadsoft.Driveway.OM.IDrivewayLocationDAL
    {
        public DrivewayLocationDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        /// Deletes a row in milepoint feature.
        public void Delete(int drivewayID)
        {
            //delete from milepoint feature
            VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, true, "DELETE FROM Driveway WHERE ID=@DrivewayID ", "@DrivewayID", drivewayID);
            // Each delete is a separate helper call. This method opens no transaction around the
            // two, so the first delete stands even if the second one fails.
            VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, true, "DELETE FROM DrivewayCustomFields WHERE ID=@DrivewayID ", "@DrivewayID", drivewayID);
        }

        public System.Data.DataTable GetDrivewayLocation(int drivewayID)
        {
            // All the joins are inner joins, so a driveway missing a matching intersection,
            // feature, alias, segment or ownership row returns no rows. A segment matches when Bmp
            // <= MP < Emp, or when MP equals the route's largest Emp. CSMP, for a segment with no
            // RampID, is CSEmp minus the distance to the segment end. For example, CSEmp 5.0, Emp
            // 3.0 and MP 2.4 give 5.0 - 0.6 = 4.4. For a ramp segment it is just CSEmp.
            var sql = @"SELECT d.PRNo, d.FWSegID, d.MP, fea.UID, d.RefMiles, d.PtID, i.Name as [IntName], pr.Name as PRName, 
                           d.bGPS, d.Long as Longitude, d.Lat as Latitude, d.RSside, d.Address, d.sDesc, fw.ControlSection, 
		                     fw.CSBmp, fw.CSEmp, 
                            CASE  WHEN fw.RampID IS NULL  THEN fw.CSEmp-(fw.Emp-d.MP) ELSE fw.CSEmp  END as CSMP
                           ,zo.[Description] as CityTwp
	                     FROM Driveway d
		                     INNER JOIN dbo.FW_Intersection i ON d.PtID=i.PtID AND d.PRNo=i.PRNo
			                  INNER JOIN RSUSer.TTK_Driveway_FEA fea ON d.ID=fea.ID
                           INNER JOIN dbo.ROAD_AliasPR pr on d.PRNo=pr.PRNo
                           INNER JOIN dbo.ROAD_Segment as seg on seg.PRNO=d.PRNo and 
			                  (seg.Bmp <= d.MP and d.MP < seg.Emp or d.MP = seg.Emp and seg.Emp = (Select max(r.Emp) from Road_Segment r where r.PRNo=seg.prno))
		                     INNER JOIN dbo.FW_FWSegMst as fw ON seg.FWSegID=fw.id 
                           INNER JOIN zlkROAD_Ownership zo on zo.Code=seg.CityTwp
                        WHERE d.ID=@ID ";
            
            return VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(
                ConnectionProvider, 
                true, 
                sql,
                "@ID", 
                drivewayID);
        }

        public System.Data.DataTable GetDrivewayLocationsOnPr(int prno)
        {
            // Returns only ID, MP and side for every driveway on the route, sorted by milepoint.
            string sql = @"SELECT ID, MP, RSside
	                     FROM Driveway 
	                     WHERE PRNo=@PRNo
	                     ORDER BY MP";

            return VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(
                ConnectionProvider,
                true,
                sql,
                "@PRNo",
                prno);

        }
    }
}
