/*
 * Reads framework segments from SQL Server and turns each result row into a FrameworkSegment that
 * carries two FrameworkPoint objects, one for its begin intersection and one for its end
 * intersection. Every retrieval method runs one of the query strings through DAL.GetDataTable with
 * the inherited ConnectionProvider. It then hands the rows to PopulateSegment, either one row
 * directly or all of them through PopulateList. The two ID lookups throw when no row comes back,
 * and First reads row zero without checking.
 */
using System;

using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.Core.DAL
{
    // Inside this namespace the name DAL would find the namespace itself.
    using DAL = DALRINOR.Common.DB.PCL.DALUtils.DAL;

    /// <summary>
    /// Summary description for FrameworkSegmentDAL.
    /// </summary>	
    public class FrameworkSegmentDAL : DALBase, IFrameworkSegmentDAL
    {

        /// <summary>
        /// All query strings share one column list, and PopulateSegment reads those aliases by
        /// name. The INNER JOINs drop any segment that lacks a name row, a TTK_FWSeg_FEA row, or a
        /// matching intersection at either end. Each intersection must match on both PtID and the
        /// segment's own PRNo.
        /// </summary>
        const string _SELECT = @"SELECT FW_FWSegMst.ID, FW_FWSegMst.PRNo, FW_FWSegMst.BPT, FW_FWSegMst.EPT, FW_FWSegMst.BMP, FW_FWSegMst.EMP, PRName_VIEW.FullName, UID, 
               bi.PRNo AS BPRNo, 
               bi.PtType AS BPPT, 
               bi.GS AS BGS, 
               bi.MP AS BPMP, 
               bi.Name AS BName, 
               ei.PRNo AS EPRNo, 
               ei.PtType AS EPPT, 
               ei.GS AS EGS, 
               ei.MP AS EPMP, 
               ei.Name AS EName
            FROM FW_FWSegMst 
               INNER JOIN PRName_VIEW ON PRName_VIEW.PRNo=FW_FWSegMst.PRNo
               INNER JOIN TTK_FWSeg_FEA ON FW_FWSegMst.ID=TTK_FWSeg_FEA.ID 
               INNER JOIN FW_Intersection bi ON FW_FWSegMst.BPT=bi.PtID AND FW_FWSegMst.PRNo=bi.PRNo
               INNER JOIN FW_Intersection ei ON FW_FWSegMst.EPT=ei.PtID AND FW_FWSegMst.PRNo=ei.PRNo ";

        const string _RETRIEVE_BY_ID = @"SELECT FW_FWSegMst.ID, FW_FWSegMst.PRNo, FW_FWSegMst.BPT, FW_FWSegMst.EPT, FW_FWSegMst.BMP, FW_FWSegMst.EMP, PRName_VIEW.FullName, UID, 
               bi.PRNo AS BPRNo, 
               bi.PtType AS BPPT, 
               bi.GS AS BGS, 
               bi.MP AS BPMP, 
               bi.Name AS BName, 
               ei.PRNo AS EPRNo, 
               ei.PtType AS EPPT, 
               ei.GS AS EGS, 
               ei.MP AS EPMP, 
               ei.Name AS EName
            FROM FW_FWSegMst 
               INNER JOIN PRName_VIEW ON PRName_VIEW.PRNo=FW_FWSegMst.PRNo
               INNER JOIN TTK_FWSeg_FEA ON FW_FWSegMst.ID=TTK_FWSeg_FEA.ID 
               INNER JOIN FW_Intersection bi ON FW_FWSegMst.BPT=bi.PtID AND FW_FWSegMst.PRNo=bi.PRNo
               INNER JOIN FW_Intersection ei ON FW_FWSegMst.EPT=ei.PtID AND FW_FWSegMst.PRNo=ei.PRNo  WHERE FW_FWSegMst.ID=@FWSegID;";

        const string _RETRIEVE_BY_PR = @"SELECT FW_FWSegMst.ID, FW_FWSegMst.PRNo, FW_FWSegMst.BPT, FW_FWSegMst.EPT, FW_FWSegMst.BMP, FW_FWSegMst.EMP, PRName_VIEW.FullName, UID, 
               bi.PRNo AS BPRNo, 
               bi.PtType AS BPPT, 
               bi.GS AS BGS, 
               bi.MP AS BPMP, 
               bi.Name AS BName, 
               ei.PRNo AS EPRNo, 
               ei.PtType AS EPPT, 
               ei.GS AS EGS, 
               ei.MP AS EPMP, 
               ei.Name AS EName
            FROM FW_FWSegMst 
               INNER JOIN PRName_VIEW ON PRName_VIEW.PRNo=FW_FWSegMst.PRNo
               INNER JOIN TTK_FWSeg_FEA ON FW_FWSegMst.ID=TTK_FWSeg_FEA.ID 
               INNER JOIN FW_Intersection bi ON FW_FWSegMst.BPT=bi.PtID AND FW_FWSegMst.PRNo=bi.PRNo
               INNER JOIN FW_Intersection ei ON FW_FWSegMst.EPT=ei.PtID AND FW_FWSegMst.PRNo=ei.PRNo  WHERE FW_FWSegMst.PRNo=@PRNO;";


        /// <summary>
        /// Unfiltered query, public and ending in a space, so appended text such as a WHERE clause
        /// does not run into the last join condition.
        /// </summary>
        public const string RETRIEVE = @"SELECT FW_FWSegMst.ID, FW_FWSegMst.PRNo, FW_FWSegMst.BPT, FW_FWSegMst.EPT, FW_FWSegMst.BMP, FW_FWSegMst.EMP, PRName_VIEW.FullName, UID, 
               bi.PRNo AS BPRNo, 
               bi.PtType AS BPPT, 
               bi.GS AS BGS, 
               bi.MP AS BPMP, 
               bi.Name AS BName, 
               ei.PRNo AS EPRNo, 
               ei.PtType AS EPPT, 
               ei.GS AS EGS, 
               ei.MP AS EPMP, 
               ei.Name AS EName
            FROM FW_FWSegMst 
               INNER JOIN PRName_VIEW ON PRName_VIEW.PRNo=FW_FWSegMst.PRNo
               INNER JOIN TTK_FWSeg_FEA ON FW_FWSegMst.ID=TTK_FWSeg_FEA.ID 
               INNER JOIN FW_Intersection bi ON FW_FWSegMst.BPT=bi.PtID AND FW_FWSegMst.PRNo=bi.PRNo
               INNER JOIN FW_Intersection ei ON FW_FWSegMst.EPT=ei.PtID AND FW_FWSegMst.PRNo=ei.PRNo ";

        /// <summary>
        /// TOP 1 with no ORDER BY, so the query does not fix which joined segment SQL Server
        /// returns.
        /// </summary>
        const string _RETRIEVE_FIRST = @"SELECT TOP 1 FW_FWSegMst.ID, FW_FWSegMst.PRNo, FW_FWSegMst.BPT, FW_FWSegMst.EPT, FW_FWSegMst.BMP, FW_FWSegMst.EMP, PRName_VIEW.FullName, UID, 
               bi.PRNo AS BPRNo, 
               bi.PtType AS BPPT, 
               bi.GS AS BGS, 
               bi.MP AS BPMP, 
               bi.Name AS BName, 
               ei.PRNo AS EPRNo, 
               ei.PtType AS EPPT, 
               ei.GS AS EGS, 
               ei.MP AS EPMP, 
               ei.Name AS EName
            FROM FW_FWSegMst 
               INNER JOIN PRName_VIEW ON PRName_VIEW.PRNo=FW_FWSegMst.PRNo
               INNER JOIN TTK_FWSeg_FEA ON FW_FWSegMst.ID=TTK_FWSeg_FEA.ID 
               INNER JOIN FW_Intersection bi ON FW_FWSegMst.BPT=bi.PtID AND FW_FWSegMst.PRNo=bi.PRNo
               INNER JOIN FW_Intersection ei ON FW_FWSegMst.EPT=ei.PtID AND FW_FWSegMst.PRNo=ei.PRNo ";

        /// <summary>
        /// The provider goes to DALBase, and every query below reads it back as ConnectionProvider.
        /// </summary>
        public FrameworkSegmentDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        #region " Utilities "

        /// <summary>
        /// Converts rows in table order, so an empty table gives an empty list and never null.
        /// </summary>
        public SortableBindingList<FrameworkSegment> PopulateList(DataTable frameworkSegs)
        {
            var segs = new SortableBindingList<FrameworkSegment>();

            //Fill Segment list
            foreach (DataRow row in frameworkSegs.Rows)
            {
                segs.Add(PopulateSegment(row));
            }
            return segs;
        }

        /// <summary>
        /// Field&lt;T&gt; casts each column to the exact type named, so a NULL in an int, decimal
        /// or byte column throws InvalidCastException. A column whose SQL type differs from T also
        /// throws.
        /// </summary>
        private FrameworkSegment PopulateSegment(DataRow row) {

            string bPt = row.Field<string>("BPT");
            string ePt = row.Field<string>("EPT");
            decimal bMp = row.Field<decimal>("BMP");
            decimal eMp = row.Field<decimal>("EMP");
            string prName = row.Field<string>("FullName");
            int fwSegID = row.Field<int>("ID");

            int prno = row.Field<int>("PRNo");
            int uid = row.Field<int>("UID");

            int bprno = row.Field<int>("BPRNo");
            // Reads BPT a second time for the begin point; the join guarantees it equals bi.PtID,
            // so the point and the segment share one ID.
            string bpt = row.Field<string>("BPT");
            // PtType and GS arrive as tinyint (byte) and widen to int for the FrameworkPoint
            // constructor.
            int bppt = row.Field<byte>("BPPT");
            int bgs = row.Field<byte>("BGS");
            decimal bmp = row.Field<decimal>("BPMP");
            string bName = row.Field<string>("BName");

            FrameworkPoint bPoint = new FrameworkPoint(bprno, bpt, bppt, bgs, bmp, bName);

            int eprno = row.Field<int>("EPRNo");
            // Same EPT column as the segment's end point, matched to ei.PtID by the join.
            string ept = row.Field<string>("EPT");
            int eppt = row.Field<byte>("EPPT");
            int egs = row.Field<byte>("EGS");
            decimal empq = row.Field<decimal>("EPMP");
            string eName = row.Field<string>("EName");

            FrameworkPoint ePoint = new FrameworkPoint(eprno, ept, eppt, egs, empq, eName);

            // All values have already been copied out of the row, so disposing the DataTable
            // afterwards does not affect the returned object.
            return new FrameworkSegment(fwSegID, prno, bPt, ePt, bMp, eMp, prName, uid, bPoint, ePoint);                    

        }
        #endregion

        #region " Retrieve "
        /// <summary>
        /// Use this query to populate objects in memory fully.
        /// </summary>
        public FrameworkSegment Retrieve(IFrameworkSegment seg) {
            // Only negative IDs are rejected here; zero still goes to the database and fails below
            // if no such row exists.
            if (seg.FWSegID < 0) throw new Exception("Framework Segment ID must be initialized.");

            // The using block disposes the table even when the not-found exception below is
            // thrown.
            using (DataTable dt = DAL.GetDataTable(ConnectionProvider, _RETRIEVE_BY_ID, "@FWSegID", seg.FWSegID))
            {

                // An empty result becomes a generic Exception instead of a null return, so callers
                // must catch it.
                if (dt.Rows.Count == 0)
                    throw new Exception("Framework Segment ID not found.");

                DataRow row = dt.Rows[0];

                return PopulateSegment(row);
            }
        }

        /// <summary>
        /// Returns every segment that survives the joins, with no filter.
        /// </summary>
        public SortableBindingList<FrameworkSegment> Retrieve() {
            using (DataTable segsrows = DAL.GetDataTable(ConnectionProvider, _SELECT)) {
                return PopulateList(segsrows);
            }
        }

        /// <summary>
        /// Only prno.PRNo is sent as the parameter; the rest of the PR object is ignored.
        /// </summary>
        public SortableBindingList<FrameworkSegment> Retrieve(PR prno) {
            using (DataTable segsrows = DAL.GetDataTable(ConnectionProvider, _RETRIEVE_BY_PR, "@PRNO", prno.PRNo)) {
                return PopulateList(segsrows);
            }
        }

        /// <summary>
        /// Same lookup as Retrieve(IFrameworkSegment) but takes the raw ID and skips the negative
        /// check.
        /// </summary>
        public FrameworkSegment Retrieve(int fwSegID) {
            using (DataTable dt = DAL.GetDataTable(ConnectionProvider, _RETRIEVE_BY_ID, "@FWSegID", fwSegID))
            {

                if (dt.Rows.Count == 0)
                    throw new Exception("Framework Segment ID not found.");

                DataRow row = dt.Rows[0];

                return PopulateSegment(row);
            }        
        }

        public FrameworkSegment First()
        {
            using (DataTable dt = DAL.GetDataTable(ConnectionProvider, _RETRIEVE_FIRST))
            {
                // If the query returns no rows, Rows[0] throws IndexOutOfRangeException instead of
                // returning null.
                return PopulateSegment(dt.Rows[0]);
            }
        }
        #endregion
    }
}
