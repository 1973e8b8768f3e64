/*
 * Stores and loads linear pavement-marking inspection records in the LMARK_Inspection table. Each
 * query is a SQL constant run through DALUtilsAsync.Inline, using the connection provider passed
 * to the base class. Parameters go in as one flat array that alternates name and value. Every read
 * returns a DataTable, which PopulateList turns row by row into Inspection objects through
 * PopulateInspection, resolving the segment and condition IDs into objects on the way. Create
 * inserts a row and reads back the new identity, so the returned Inspection carries the database
 * ID that Update and Delete later match on.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.PavementMark.Shared;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.Shared.OM;
using IInspectionDAL = VELVATEC.Roadsoft.PavementMark.OM.Linear.IInspectionDAL;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    public class InspectionDAL :
        DALBase,
        IInspectionDAL
    {
        /// <summary>
        /// There is no WHERE or ORDER BY here, so every inspection comes back in whatever order the
        /// database chooses.
        /// </summary>
        public const string RETRIEVE = @"SELECT ID, InspectionDate, FWSegID, Condition, Inspector, NightInspection, WorkPriority, Memo 
            FROM LMARK_Inspection;";

        /// <summary>
        /// The INSERT and SELECT SCOPE_IDENTITY() run as one batch, so the scalar read back is the
        /// identity this INSERT generated in its own scope.
        /// </summary>
        private const string _CREATE = @"INSERT INTO LMARK_Inspection (InspectionDate, FWSegID, Condition, Inspector, NightInspection, WorkPriority, Memo)
                                          VALUES (@InspectionDate, @FWSegID, @Condition, @Inspector, @NightInspection, @WorkPriority, @Memo);
                                       SELECT SCOPE_IDENTITY() AS [ID]";

        private const string _RETRIEVE_BY_CONDITION = @"SELECT ID, InspectionDate, FWSegID, Condition, Inspector, NightInspection, WorkPriority, Memo 
            FROM LMARK_Inspection 
            WHERE Condition=@Condition;";

        private const string _RETRIEVE_BY_INSPECTOR = @"SELECT ID, InspectionDate, FWSegID, Condition, Inspector, NightInspection, WorkPriority, Memo 
            FROM LMARK_Inspection 
            WHERE Inspector=@Inspector;";

        /// <summary>
        /// The DESC sort puts the newest inspection first; the FrameworkSegment and Segment
        /// overloads of Retrieve both run this query.
        /// </summary>
        private const string _RETRIEVE_BY_FRAMEWORKSEGMENT = @"SELECT ID, InspectionDate, FWSegID, Condition, Inspector, NightInspection, WorkPriority, Memo 
            FROM LMARK_Inspection 
            WHERE FWSegID=@FWSegID ORDER BY InspectionDate DESC;";

        private const string _UPDATE = @"UPDATE LMARK_Inspection SET InspectionDate=@InspectionDate, FWSegID=@FWSegID, Condition=@Condition, 
               Inspector=@Inspector, NightInspection=@NightInspection, WorkPriority=@WorkPriority, Memo=@Memo 
           WHERE ID=@ID;";

        public InspectionDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        /// <summary>
        /// Rows are added in table order, so a list built from the segment query stays newest
        /// first; an empty table gives an empty list, not null.
        /// </summary>
        public SortableBindingList<Inspection> PopulateList(System.Data.DataTable table)
        {
            SortableBindingList<Inspection> list = new SortableBindingList<Inspection>();

            foreach (DataRow row in table.Rows)
            {
                Inspection inspection = InspectionDAL.PopulateInspection(row);
                list.Add(inspection);
            }

            return list;
        }

        /// <summary>
        /// Field&lt;T&gt; throws on a DBNull in the int, bool or DateTime columns, while a DBNull
        /// in Inspector or Memo comes back as a null string.
        /// </summary>
        private static Inspection PopulateInspection(DataRow row)
        {
            int id = row.Field<int>("ID");
            System.DateTime date = row.Field<System.DateTime>("InspectionDate");
            // The segment is resolved once per row, so a table of n rows makes n
            // FrameworkSegment.Retrieve calls.
            FrameworkSegment fwSegID = FrameworkSegment.Retrieve(row.Field<int>("FWSegID"));
            // The lookup result is cast to ConditionLookupValue, so an entry of any other type
            // makes this line throw.
            ConditionLookupValue condition = (ConditionLookupValue)Lookups.ConditionLookup.GetByID(row.Field<int>("Condition"));
            string inspector = row.Field<string>("Inspector");
            bool nightInspection = row.Field<bool>("NightInspection");
            int workPriority = row.Field<int>("WorkPriority");
            string memo = row.Field<string>("Memo");

            return new Inspection(id, date, fwSegID, condition, inspector, nightInspection, workPriority, memo);
        }

        public Inspection Create(DateTime date, IFrameworkSegment fwSegID, ConditionLookupValue condition, string inspector, bool nightInspection, int workPriority, string memo)
        {
            // The scalar is turned to text and then parsed, so an identity of 42 becomes "42" and
            // then 42; if the insert fails, it throws here before any object is built.
            var id = int.Parse(DALUtilsAsync.Inline.GetScalar(ConnectionProvider, _CREATE, new object[] { "@InspectionDate", date, "@FWSegID", fwSegID.FWSegID, "@Condition", condition.ID, "@Inspector", inspector, "@NightInspection", nightInspection, "@WorkPriority", workPriority, "@Memo", memo }).ToString());
            // This runs after the insert, and its return value is discarded; the Inspection is
            // built only once it returns.
            Segment.RetrieveByFrameworkSegment(fwSegID, true, false);
            return new Inspection(id, date, fwSegID, condition, inspector, nightInspection, workPriority, memo);
        }

        public SortableBindingList<Inspection> Retrieve(ConditionLookupValue condition)
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_CONDITION, new object[] { "@Condition", condition.ID });
            return PopulateList(table);
        }

        public SortableBindingList<Inspection> Retrieve(FrameworkSegment frameworkSegment)
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_FRAMEWORKSEGMENT, new object[] { "@FWSegID", frameworkSegment.FWSegID });
            return PopulateList(table);
        }

        public SortableBindingList<Inspection> Retrieve(Segment segment)
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_FRAMEWORKSEGMENT, new object[] { "@FWSegID", segment.FWSegID });
            return PopulateList(table);
        }

        public SortableBindingList<Inspection> Retrieve()
        {
            DataTable table = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, InspectionDAL.RETRIEVE);
            return PopulateList(table);
        }

        public void Update(Inspection inspection)
        {
            // Every column is overwritten from the passed object and matched on its ID; if no row
            // has that ID, nothing changes.
            DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider, _UPDATE, new object[] { "@ID", inspection.ID, "@InspectionDate", inspection.Date, "@FWSegID", inspection.FWSegID, "@Condition", inspection.Condition.ID, "@Inspector", inspection.Inspector, "@NightInspection", inspection.NightInspection, "@WorkPriority", inspection.WorkPriority, "@Memo", inspection.Memo });
        }

        public void Delete(Inspection inspection)
        {
            // Only the row is removed by ID; the Inspection object passed in is left untouched.
            DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM LMARK_Inspection WHERE ID=@ID;", new object[] { "@ID", inspection.ID });
        }
    }
}
