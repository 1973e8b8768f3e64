/*
 * Maintains the map-shape rows for linear marks and lists the PRs that have linear segments.
 * CreateShapeFromFrameworkShape runs one multi-statement batch that reserves a new UID, adds a
 * feature row, copies geometry from a framework segment shape and returns that UID. DeleteShape
 * removes both rows for a given UID. GetLinearMarkPRNoData reads PR numbers and names into a
 * PRSortableBindingList.
 */
using VELVATEC.PavementMark.Shared;
using System;
using VELVATEC.Common.DB;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.PavementMark.TempObjectsFromRS;
using DALRINOR.Common.DB;
using VELVATEC.Roadsoft.Shared.OM;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;



namespace VELVATEC.Roadsoft.PavementMark.Linear
{
   public class LinearMarkDataManagerDAL : DALBase, ILinearMarkDataManagerDAL
   {
      public LinearMarkDataManagerDAL(IDBConnectionProvider connectionProvider)
         : base(connectionProvider) 
      {}

      // This SQL returns the ID that was used to insert the UID row into the TTK_PMarkL_FEA table
      // The ID is generated as an incremented max of existing IDs and returned from the insert statement for that purpose
      private const string _CREATE_SHAPE_FROM_FRAMEWORK_SHAPE = @"CREATE TEMP TABLE _Variables(Name TEXT PRIMARY KEY, intVal INTEGER);
            INSERT INTO _Variables (Name, intVal) VALUES('uid', COALESCE((SELECT MAX(UID) FROM RSUser.TTK_PMarkL_FEA), 0)+1);
            INSERT INTO RSUser.TTK_PMarkL_FEA (UID, ORIG_ID, ID) VALUES((SELECT intVal FROM _Variables WHERE Name='uid' Limit 1), @SegmentID, @SegmentID);
            INSERT INTO RSUser.TTK_PMarkL_GEO (UID, XMIN, XMAX, YMIN, YMAX, SHAPETYPE, GEOMETRY) 
               VALUES(  
                  (SELECT intVal FROM _Variables WHERE Name='uid' Limit 1),
                  (SELECT RSUser.TTK_FWSeg_GEO.XMIN FROM RSUser.TTK_FWSeg_GEO WHERE UID=@UID LIMIT 1),
                  (SELECT RSUser.TTK_FWSeg_GEO.XMAX FROM RSUser.TTK_FWSeg_GEO WHERE UID=@UID LIMIT 1),
                  (SELECT RSUser.TTK_FWSeg_GEO.YMIN FROM RSUser.TTK_FWSeg_GEO WHERE UID=@UID LIMIT 1),
                  (SELECT RSUser.TTK_FWSeg_GEO.YMAX FROM RSUser.TTK_FWSeg_GEO WHERE UID=@UID LIMIT 1),
                  (SELECT RSUser.TTK_FWSeg_GEO.SHAPETYPE FROM RSUser.TTK_FWSeg_GEO WHERE UID=@UID LIMIT 1),
                  (SELECT RSUser.TTK_FWSeg_GEO.GEOMETRY FROM RSUser.TTK_FWSeg_GEO WHERE UID=@UID LIMIT 1)
               );
            SELECT intVal AS [ID] FROM _Variables WHERE Name='uid' Limit 1 ";

      /// <summary>
      /// The geometry row is deleted before the feature row, and both are matched on the same UID.
      /// </summary>
      private const string _DELETE_SHAPE = @"DELETE FROM RSUser.TTK_PMarkL_GEO WHERE UID=@UID;
           DELETE FROM RSUser.TTK_PMarkL_FEA WHERE UID=@UID;";

      /// <summary>
      /// The batch keeps the new UID in the temp table _Variables, so the feature insert, the
      /// geometry insert and the final SELECT all use one value; with a largest UID of 7 the new
      /// UID is 8, and an empty table gives 1. ORIG_ID and ID both take the segment's ID, and the
      /// six geometry columns come from the TTK_FWSeg_GEO row whose UID is the uid argument.
      /// </summary>
      public int CreateShapeFromFrameworkShape(int uid, Segment segment)
      {
         return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, _CREATE_SHAPE_FROM_FRAMEWORK_SHAPE, "@UID", uid, "@SegmentID", segment.ID).ToString());
      }

      public void DeleteShape(int uid)
      {
         DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _DELETE_SHAPE, "@UID", uid);
      }

      #region GetLinearMarkPRNoData

      /// <summary>
      /// DISTINCT together with the inner join yields each PR once, and only PRs referenced by at
      /// least one LMARK_LinearSegment row appear.
      /// </summary>
      private const string _PR_NO_DATA_GRID_VIEW_QUERY_GET_ALL_P_RS = @"SELECT DISTINCT PRName_VIEW.PRNo, PRName_VIEW.FullName AS Name 
            FROM PRName_VIEW 
               INNER JOIN LMARK_LinearSegment ON LMARK_LinearSegment.PRNo=PRName_VIEW.PRNo;";


      public PRSortableBindingList GetLinearMarkPRNoData()
      {
         var retPrList = new PRSortableBindingList();

         DataTable retrievedTable = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _PR_NO_DATA_GRID_VIEW_QUERY_GET_ALL_P_RS);

         foreach (DataRow row in retrievedTable.Rows)
         {
            // PRNo is parsed from its text form, so a NULL PRNo throws FormatException.
            int id = Int32.Parse(row["PRNo"].ToString());
            string name = row["Name"].ToString();
            retPrList.Add(new PR(id, name));
         }

         return retPrList;
      }
      #endregion GetLinearMarkPRNoData

      public int CreateShape(Segment seg)
      {
         throw new NotSupportedException();
      }
   }
}
