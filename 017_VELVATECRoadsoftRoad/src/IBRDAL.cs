/*
 * Data access for IBR ratings through stored procedures. Save creates or updates one record and
 * returns the ID the procedure yields, Delete removes a record by ID, and GetLatestIBRs fetches
 * ratings for many segments in a single call. Load does not touch the database and only builds an
 * IBR object for the segment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Road
{
    public class IBRDAL : DALBase, IIBRDAL
    {
        public IBRDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        #region IIBRDAL Members

        public void Delete(int id)
        {
            Procs.ExecuteNonQuery(ConnectionProvider, "dbo.ROAD_IBRDelete", "@ID", id);
        }

        public int Save(VELVATEC.Roadsoft.Road.OM.IBR ibr)
        {
            // Each rating enum is cast through int to byte for its parameter. The scalar result is
            // unboxed directly as int, so the procedure must return an int.
            return (int)Procs.GetScalar(ConnectionProvider, "dbo.ROAD_IBRCreateorUpdate",
                "@ID", ibr.ID,
                "@SegmentID", ibr.SegmentID,
                "@RatingDate", ibr.Date,
                "@WidthRating", (byte)(int)ibr.WidthRating,
                "@DrainageRating", (byte)(int)ibr.DrainageRating,
                "@StructureRating", (byte)(int)ibr.StructureRating,
                "@EditedBy", ibr.EditedBy,
                "@Memo", ibr.Memo
                );
        }

        public VELVATEC.Roadsoft.Road.OM.IBR Load(int segmentID)
        {
            return new VELVATEC.Roadsoft.Road.OM.IBR(segmentID);
        }

        public List<VELVATEC.Roadsoft.Road.OM.IBR> GetLatestIBRs(List<int> segmentIDs)
        {
            List<object> parameters = new List<object>();
            // CreateXmlIDString packs every segment ID into one string sent as @IDs, so any number
            // of segments needs only one call.
            string ids = SharedUtils.CreateXmlIDString(segmentIDs, "Segments", "SegmentID");
            parameters.Add("@IDs");
            parameters.Add(ids);

            using (DataTable t = Procs.GetDataTable(ConnectionProvider, "ROAD_GetLatestIBRs", parameters.ToArray()))
            {
                // Ratings are read through ToString and Byte.Parse, which accepts any integer
                // column type; a null rating parses from an empty string and throws
                // FormatException.
                return t.AsEnumerable().Select(m => new VELVATEC.Roadsoft.Road.OM.IBR((int)m["SegmentID"], (IBRRatings)Byte.Parse(m["WidthRating"].ToString()), (IBRRatings)Byte.Parse(m["DrainageRating"].ToString()), (IBRRatings)Byte.Parse(m["StructureRating"].ToString()))).ToList();
            }
        }

        #endregion
    }
}
