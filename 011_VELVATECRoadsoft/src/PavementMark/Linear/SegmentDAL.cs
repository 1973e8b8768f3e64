/*
 * Moves linear pavement-marking segments between the LMARK_LinearSegment table and Segment
 * objects. Every read joins TTK_PMarkL_FEA on ID to pick up each segment's UID, runs through
 * DALUtilsAsync.Inline, and hands the resulting table to PopulateList, which builds one Segment
 * per row through PopulateSegment. Create, Update and Delete send parameterised SQL against the
 * same table. RetrieveByUID takes two round trips: it first turns the UID into an ID, then loads
 * that ID through RetrieveByID.
 */
using System;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.PavementMark.Shared;
using VELVATEC.Roadsoft.PavementMark.OM;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    public class SegmentDAL : DALBase, ISegmentDAL
    {
        #region Constants

        /// <summary>
        /// The INSERT and the SCOPE_IDENTITY select run as one batch, so the identity read back is
        /// the one generated by this insert. The single scalar it returns becomes the new segment's
        /// ID.
        /// </summary>
        private const string _CREATE = @"INSERT INTO LMARK_LinearSegment (PRNo, FWSegID, BMP, EMP, 
                                          FromDesc, ToDesc, Archived, Collect, UserLength, UserLengthUnit, 
                                          CalculatedLength, CalculatedLengthUnit, BGPSX, BGPSY, EGPSX, EGPSY, MarkingStatus) 
                                       VALUES(@PRNo, @FWSegID, @BMP, @EMP, 
                                          @FromDesc, @ToDesc, @Archived, @Collect, @UserLength, @UserLengthUnit, 
                                          @CalculatedLength, @CalculatedLengthUnit, @BGPSX, @BGPSY, @EGPSX, @EGPSY, @MarkingStatus);
                                       SELECT SCOPE_IDENTITY() AS [ID];";

        /// <summary>
        /// The inner join drops any segment without a matching TTK_PMarkL_FEA row, because UID
        /// comes only from that table. This query is public, while the other queries are private.
        /// </summary>
        public const string RETRIEVE = @"SELECT ls.ID, PRNo, FWSegID, BMP, EMP, FromDesc, ToDesc, 
                                                   Archived, Collect, UserLength, UserLengthUnit, CalculatedLength, 
                                                   CalculatedLengthUnit, BGPSX, BGPSY, EGPSX, EGPSY, UID, MarkingStatus
                                         FROM LMARK_LinearSegment ls
                                          INNER JOIN TTK_PMarkL_FEA fe ON fe.ID=ls.ID
                                         WHERE Archived=0;";

        /// <summary>
        /// Archived=0 is fixed here, so an archived segment is reported as not found even when its
        /// ID exists.
        /// </summary>
        private const string _RETRIEVE_BY_ID = @"SELECT ls.ID, PRNo, FWSegID, BMP, EMP, FromDesc, ToDesc, 
                                                   Archived, Collect, UserLength, UserLengthUnit, CalculatedLength, 
                                                   CalculatedLengthUnit, BGPSX, BGPSY, EGPSX, EGPSY, UID, MarkingStatus
                                               FROM LMARK_LinearSegment ls
                                                INNER JOIN TTK_PMarkL_FEA fe ON fe.ID=ls.ID
                                               WHERE ls.ID=@ID AND Archived=0";

        /// <summary>
        /// Unlike the fixed filters elsewhere, this query takes Archived as a parameter, so callers
        /// can ask for either archived or live segments. ORDER BY BMP returns them in increasing
        /// beginning milepoint along the PR.
        /// </summary>
        private const string _RETRIEVE_BY_PRNO = @"SELECT ls.ID, PRNo, FWSegID, BMP, EMP, FromDesc, ToDesc, 
                                                   Archived, Collect, UserLength, UserLengthUnit, CalculatedLength, 
                                                   CalculatedLengthUnit, BGPSX, BGPSY, EGPSX, EGPSY, UID, MarkingStatus
                                               FROM LMARK_LinearSegment ls
                                                INNER JOIN TTK_PMarkL_FEA fe ON fe.ID=ls.ID
                                               WHERE PRNo=@PRNo AND Archived=@Archived
                                               ORDER BY BMP";

        /// <summary>
        /// Reads only the feature table, so a UID can resolve to an ID even when the linear segment
        /// row is archived. RetrieveByID then rejects that ID.
        /// </summary>
        private const string _RETRIEVE_ID_BY_UID = @"SELECT ID FROM TTK_PMarkL_FEA WHERE UID=@UID;";

        private const string _RETRIEVE_BY_FW_SEG_ID = @"SELECT ls.ID, PRNo, FWSegID, BMP, EMP, FromDesc, ToDesc, 
                                                         Archived, Collect, UserLength, UserLengthUnit, CalculatedLength, 
                                                         CalculatedLengthUnit, BGPSX, BGPSY, EGPSX, EGPSY, UID, MarkingStatus
                                                     FROM LMARK_LinearSegment ls
                                                      INNER JOIN TTK_PMarkL_FEA fe ON fe.ID=ls.ID
                                                     WHERE FWSegID=@FWSegID AND Archived=@Archived
                                                     ORDER BY BMP";

        /// <summary>
        /// Every column except ID and UID is overwritten. UID lives in TTK_PMarkL_FEA and is left
        /// unchanged.
        /// </summary>
        private const string _UPDATE = @"UPDATE LMARK_LinearSegment 
                                       SET PRNo=@PRNo, FWSegID=@FWSegID, BMP=@BMP, EMP=@EMP, FromDesc=@FromDesc, ToDesc=@ToDesc,
                                                         Archived=@Archived, Collect=@Collect, UserLength=@UserLength, 
                                                         UserLengthUnit=@UserLengthUnit, CalculatedLength=@CalculatedLength, 
                                                         CalculatedLengthUnit=@CalculatedLengthUnit, BGPSX=@BGPSX, BGPSY=@BGPSY, 
                                                         EGPSX=@EGPSX, EGPSY=@EGPSY, MarkingStatus=@MarkingStatus
                                       WHERE ID=@ID;";

        /// <summary>
        /// The query has no ORDER BY, so the database decides which non-archived segment comes
        /// back.
        /// </summary>
        private const string _FIRST = @"SELECT TOP 1 ls.ID, PRNo, FWSegID, BMP, EMP, FromDesc, ToDesc, 
                                                         Archived, Collect, UserLength, UserLengthUnit, CalculatedLength, 
                                                         CalculatedLengthUnit, BGPSX, BGPSY, EGPSX, EGPSY, UID, MarkingStatus
                                                     FROM LMARK_LinearSegment ls
                                                      INNER JOIN TTK_PMarkL_FEA fe ON fe.ID=ls.ID
                                                     WHERE Archived=0;";

        #endregion Constants

        public SegmentDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        private Segment PopulateSegment(DataRow row)
        {
            // The numeric columns are converted through their text form. A NULL becomes DBNull,
            // whose text is empty, so int.Parse, decimal.Parse and double.Parse throw
            // FormatException on it rather than yielding zero.
            int ID = int.Parse(row["ID"].ToString());
            int FWSegId = int.Parse(row["FWSegID"].ToString());
            int PRNo = int.Parse(row["PRNo"].ToString());
            string fromDesc = row["FromDesc"].ToString();

            DirectionOfTravel toDesc;
            // Only the texts "0", "1" and "-1" are mapped onto DirectionOfTravel. Any other stored
            // value falls to Invalid; for example, "2" or an empty string gives Invalid.
            if (row["ToDesc"].ToString() == "0" || row["ToDesc"].ToString() == "1" || row["ToDesc"].ToString() == "-1")
            {
                toDesc = (DirectionOfTravel)int.Parse(row["ToDesc"].ToString());
            }
            else
            {
                toDesc = DirectionOfTravel.Invalid;
            }

            // bool.Parse accepts the "True"/"False" text that a bit column produces through
            // ToString.
            bool archived = bool.Parse(row["Archived"].ToString());
            double bgpsX = double.Parse(row["BGPSX"].ToString());
            double bgpsY = double.Parse(row["BGPSY"].ToString());
            double egpsX = double.Parse(row["EGPSX"].ToString());
            double egpsY = double.Parse(row["EGPSY"].ToString());
            decimal bmp = decimal.Parse(row["BMP"].ToString());
            decimal emp = decimal.Parse(row["EMP"].ToString());
            int uid = int.Parse(row["UID"].ToString());
            decimal calculatedLength = decimal.Parse(row["CalculatedLength"].ToString());
            decimal userLength = decimal.Parse(row["UserLength"].ToString());

            //set defaults for units
            SegmentLengthUnit calculateLengthUnit = row.Field<int>("CalculatedLengthUnit") == 0 ? SegmentLengthUnit.Decimeters : (SegmentLengthUnit)row.Field<int>("CalculatedLengthUnit");
            // A stored unit of 0 counts as unset and becomes Decimeters. Any other value is cast
            // directly, so an unknown number passes through as an unnamed enum value. Field<int>
            // throws on a NULL unit column.
            SegmentLengthUnit userLengthUnit = row.Field<int>("UserLengthUnit") == 0 ? SegmentLengthUnit.Decimeters : (SegmentLengthUnit)row.Field<int>("UserLengthUnit");

            // The status is parsed as a short before the cast, so stored values outside the short
            // range throw OverflowException.
            MarkingStatus markStat = (MarkingStatus)(short.Parse(row["MarkingStatus"].ToString()));

            Segment s = new Segment(ID, FWSegId, PRNo, bmp, emp, fromDesc, toDesc, archived, userLength, userLengthUnit, calculatedLength, calculateLengthUnit, bgpsX, bgpsY, egpsX, egpsY, uid, markStat);

            return s;
        }

        /// <summary>
        /// Rows are added in the table's order, so the ORDER BY BMP in the PR and framework-segment
        /// queries carries through to the list.
        /// </summary>
        public SortableBindingList<Segment> PopulateList(DataTable table)
        {
            SortableBindingList<Segment> segments = new SortableBindingList<Segment>();
            foreach (DataRow row in table.Rows)
            {
                segments.Add(PopulateSegment(row));
            }
            return segments;
        }

        /// <summary>
        /// Only s.PR.PRNo and s.Collect.ID are written, so both PR and Collect must be non-null.
        /// The caller's s is not reassigned. The saved state comes back as a new Segment with the
        /// database ID and the UID that s already held.
        /// </summary>
        public Segment Create(ref Segment s)
        {
            //_CREATE includes "SELECT SCOPE_IDENTITY();" that will return ID
            int ID = int.Parse(DALUtilsAsync.Inline.GetScalar(ConnectionProvider, _CREATE,
                "@PRNo", s.PR.PRNo, 
                "@FWSegID", s.FWSegID, 
                "@BMP", s.BMP, 
                "@EMP", s.EMP, 
                "@FromDesc", s.FallsBetween, 
                "@ToDesc", s.DirectionOfTravel, 
                "@Collect", s.Collect.ID, 
                "@UserLength", s.UserLength, 
                "@UserLengthUnit", s.UserLengthUnit, 
                "@CalculatedLength", s.CalculatedLength, 
                "@CalculatedLengthUnit", s.CalculatedLengthUnit, 
                "@BGPSX", s.BGPSX, 
                "@BGPSY", s.BGPSY, 
                "@EGPSX", s.EGPSX, 
                "@EGPSY", s.EGPSY, 
                "@Archived", s.Archived, 
                "@MarkingStatus", s.MarkingStatus).ToString());

            // SCOPE_IDENTITY yields a decimal. Its text, for example "123", parses cleanly as int
            // 123 for the new ID.
            return new Segment(ID, s.FWSegID, s.PR.PRNo, s.BMP, s.EMP, s.FallsBetween, s.DirectionOfTravel, s.Archived, s.UserLength, s.UserLengthUnit, s.CalculatedLength, s.CalculatedLengthUnit, s.BGPSX, s.BGPSY, s.EGPSX, s.EGPSY, s.UID, s.MarkingStatus);
        }

        public SortableBindingList<Segment> Retrieve()
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, RETRIEVE);
            return PopulateList(table);
        }

        /// <summary>
        /// No matching non-archived row produces InvalidOperationException naming the ID. Callers
        /// therefore get either a segment or an exception, never null.
        /// </summary>
        public Segment RetrieveByID(int segmentID)
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_ID, "@ID", segmentID);
            if (table.Rows.Count == 0)
            {
                throw new InvalidOperationException("Segment not found in database for id: " + segmentID.ToString());
            }
            return PopulateSegment(table.Rows[0]);
        }

        /// <summary>
        /// archived defaults to false, which returns live segments in BMP order. Passing true
        /// returns only archived ones, not both sets.
        /// </summary>
        public SortableBindingList<Segment> RetrieveByPR(PR pr, bool archived = false)
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_PRNO, "@PRNo", pr.PRNo, "@Archived", archived);
            return PopulateList(table);
        }

        public Segment RetrieveByUID(int uid)
        {
            // When no feature row has this UID, the scalar cannot be parsed into an ID. The call
            // then throws before RetrieveByID runs.
            int ID = int.Parse(DALUtilsAsync.Inline.GetScalar(ConnectionProvider, _RETRIEVE_ID_BY_UID, "@UID", uid).ToString());
            return RetrieveByID(ID);
        }

        public SortableBindingList<Segment> RetrieveByFrameworkSegment(IFrameworkSegment frameworkSegment, bool joinWithShapeTable, bool archived = false)
        {
            // The lookup uses only frameworkSegment.FWSegID and the archived flag. The results are
            // ordered by BMP.
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_FW_SEG_ID, "@FWSegID", frameworkSegment.FWSegID, "@Archived", archived);
            return PopulateList(table);
        }

        public void Update(Segment s)
        {
            // DirectionOfTravel is sent as its integer value, matching the "0"/"1"/"-1" texts that
            // PopulateSegment reads back. The affected-row count is not checked, so an ID with no
            // row leaves the table unchanged without an error.
            DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider, _UPDATE,
                "@ID", s.ID,
                "@PRNo", s.PR.PRNo,
                "@FWSegID", s.FWSegID,
                "@BMP", s.BMP,
                "@EMP", s.EMP,
                "@FromDesc", s.FallsBetween,
                "@ToDesc", (int)s.DirectionOfTravel,
                "@Collect", s.Collect.ID,
                "@UserLength", s.UserLength,
                "@UserLengthUnit", s.UserLengthUnit,
                "@CalculatedLength", s.CalculatedLength,
                "@CalculatedLengthUnit", s.CalculatedLengthUnit,
                "@BGPSX", s.BGPSX,
                "@BGPSY", s.BGPSY,
                "@EGPSX", s.EGPSX,
                "@EGPSY", s.EGPSY,
                "@Archived", s.Archived,
                "@MarkingStatus", s.MarkingStatus);
        }

        public void Delete(Segment seg)
        {
            // The delete is physical and touches only this table's row with the segment's ID.
            // Archiving instead means setting Archived and calling Update.
            string query = @"DELETE FROM LMARK_LinearSegment WHERE ID=@ID";
            DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider, query, "@ID", seg.ID);
        }

        public Segment First()
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _FIRST);
            // Rows[0] on an empty result throws, so this needs at least one non-archived segment
            // with a feature row.
            return PopulateSegment(table.Rows[0]);
        }

        public Segment CreateTestSegment(PR pr)
        {
            // RetrieveByPR loads the PR's live segments in BMP order, and First() takes the
            // lowest-BMP one. A PR with no live segments makes First() throw
            // InvalidOperationException.
            var prSegments = RetrieveByPR(pr);
            return new Segment(prSegments.First().Location).Create();
        }

        public int RetrieveUID(Segment segment)
        {
            object info = DALUtilsAsync.Inline.GetScalar(ConnectionProvider, "SELECT UID FROM TTK_PMarkL_FEA WHERE ID=@ID", "@ID", segment.ID);
            // A missing feature row gives a null scalar. That case is turned into a DataException
            // naming the segment ID rather than a failed parse.
            if (info == null) throw new DataException("UID for id " + segment.ID.ToString() + " not found.");
            return int.Parse(info.ToString());
        }
    }
}
