/*
 * Reads and writes linear pavement marks stored in LMARK_Linear, turning each row into a
 * LinearMark and back. Every read method runs one of the SQL constants through
 * DALUtilsAsync.Inline.GetDataTable and hands the table to PopulateList, which builds one mark per
 * row through PopulateMark. The offset side, material and mark type IDs are matched against the
 * in-memory Lookups lists, so those lists must hold every ID the table uses. Create and Delete
 * keep LMARK_LinearCustomFields in step by writing or removing a row there with the same ID as the
 * LMARK_Linear row.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using System.Linq;
using VELVATEC.PavementMark.Shared;
using VELVATEC.Roadsoft.PavementMark.OM;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
   public class LinearMarkDAL : DALBase, ILinearMarkDAL
   {
      public LinearMarkDAL(IDBConnectionProvider connectionProvider)
         : base(connectionProvider) 
      {}

      /// <summary>
      /// The trailing SELECT returns the identity generated by this INSERT in the same scope, and
      /// Create reads it as the new mark's ID.
      /// </summary>
      private const string _CREATE = @"INSERT INTO LMARK_Linear (Segment, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Memo, LtoROffset, Recessed)
                  VALUES(@Segment, @MarkType, @Material, @Width, @WidthUnit, @Offset, @OffsetUnit, @OffsetSide, @Memo, @LtoROffset, @Recessed);
            SELECT SCOPE_IDENTITY() AS [ID];";

      /// <summary>
      /// There is no WHERE or ORDER BY here, so every mark comes back in whatever order the server
      /// chooses.
      /// </summary>
      public const string RETRIEVE = @"SELECT ID, Segment, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Memo, LtoROffset, Recessed
            FROM LMARK_Linear ";

      private const string _RETRIEVE_BY_TYPE = @"SELECT ID, Segment, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Memo, LtoROffset, Recessed
            FROM LMARK_Linear  WHERE MarkType=@MarkType
            ORDER BY LtoROffset ASC;";

      private const string _RETRIEVE_BY_SEGMENT = @"SELECT ID, Segment, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Memo, LtoROffset, Recessed
            FROM LMARK_Linear  WHERE Segment=@Segment
            ORDER BY LtoROffset ASC;";

      private const string _RETRIEVE_AMOUNT = @"SELECT TOP (@Lim) ID, Segment, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Memo, LtoROffset, Recessed
            FROM LMARK_Linear ";

      /// <summary>
      /// Segment is not in the SET list, so Update never moves a mark to another segment, and the
      /// row is matched by ID alone.
      /// </summary>
      private const string _UPDATE = @"UPDATE LMARK_Linear 
            SET MarkType=@MarkType, Material=@Material, Width=@Width, 
                  WidthUnit=@WidthUnit, Offset=@Offset, OffsetUnit=@OffsetUnit, OffsetSide=@OffsetSide, 
                  Memo=@Memo, LtoROffset=@LtoROffset, Recessed=@Recessed
            WHERE ID=@ID;";

      /// <summary>
      /// The table's row order is kept, so the LtoROffset ordering of the by-type and by-segment
      /// queries carries through to the returned list.
      /// </summary>
      public SortableBindingList<LinearMark> PopulateList(DataTable table)
      {
         SortableBindingList<LinearMark> lpmList = new SortableBindingList<LinearMark>();

         foreach (DataRow row in table.Rows)
         {
            lpmList.Add(PopulateMark(row));
         }

         return lpmList;
      }

      /// <summary>
      /// Every column is read through ToString and then parsed, so a NULL or non-numeric value
      /// throws FormatException, and Recessed must read as True or False.
      /// </summary>
      private LinearMark PopulateMark(DataRow row)
      {
         int id = Int32.Parse(row["ID"].ToString());
         int seg = Int32.Parse(row["Segment"].ToString());
         int ltoroff = Int32.Parse(row["LtoROffset"].ToString());

         decimal width = Decimal.Parse(row["Width"].ToString());
         decimal offset = Decimal.Parse(row["Offset"].ToString());
         string memo = row["Memo"].ToString();
         bool recessed = bool.Parse(row["Recessed"].ToString());

         int offsetSideID = Int32.Parse(row["OffsetSide"].ToString());
         // First throws InvalidOperationException when no lookup entry has this ID, so one unknown
         // ID makes the whole PopulateList call fail.
         OffsetSideLookupValue offSide = Lookups.OffsetSideLookup.First(val => val.ID == offsetSideID);

         // The unit columns are parsed as bytes and cast straight to the enums, and a number that
         // matches no enum member is not rejected here.
         OffsetUnit offUnit = (OffsetUnit)Byte.Parse(row["OffsetUnit"].ToString());
         WidthUnit widUnit = (WidthUnit)Byte.Parse(row["WidthUnit"].ToString());

         int materialID = Int32.Parse(row["Material"].ToString());
         MaterialLookupValue mater = Lookups.MaterialLookup.First(val => val.ID == materialID);

         int markTypeID = Int32.Parse(row["MarkType"].ToString());
         LinearMarkType markType = Lookups.LinearMarkTypeLookup.First(val => val.ID == markTypeID);

         LinearMark.Measurements meas = new LinearMark.Measurements(width, offset);

         return new LinearMark(id, seg, widUnit, offUnit, offSide, memo, ltoroff, mater, markType, meas, recessed);
      }

      public LinearMark Create(Segment segment, LinearMarkType markType, MaterialLookupValue material, WidthUnit widthUnit, 
                               OffsetSideLookupValue offsetSide, OffsetUnit offsetUnit, string memo, int lToROffset, LinearMark.Measurements meas, bool recessed)
      {
         // The scalar is the SCOPE_IDENTITY value from _CREATE, converted through its text form,
         // while the unit enums are passed as parameters as they are.
         int ID = Int32.Parse(DALUtilsAsync.Inline.GetScalar(ConnectionProvider, _CREATE,
            "@Segment", segment.ID,
            "@MarkType", markType.ID,
            "@Material", material.ID,
            "@Width", meas.Width,
            "@WidthUnit", widthUnit,
            "@Offset", meas.Offset,
            "@OffsetSide", offsetSide.ID,
            "@OffsetUnit", offsetUnit,
            "@Memo", memo,
            "@LtoROffset", lToROffset,
            "@Recessed", recessed).ToString());

         // The companion row is written only when the insert produced a positive ID.
         if (ID > 0)
         {
            //Also need to add an entry to a table that holds a GUID to for crossing applications.
            DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider, @"INSERT INTO dbo.LMARK_LinearCustomFields (ID, Guid) 
                  VALUES (@ID, '') ", "@ID", ID);
         }
         // The result is built from the arguments rather than by reading the row back, so the
         // caller's own lookup objects end up in the new mark.
         return new LinearMark(ID, segment.ID, widthUnit, offsetUnit, offsetSide, memo, lToROffset, material, markType, meas, recessed);
      }

      public SortableBindingList<LinearMark> Retrieve()
      {
         SortableBindingList<LinearMark> lpmList = new SortableBindingList<LinearMark>();

         DataTable retrievedTable = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, RETRIEVE);

         return PopulateList(retrievedTable);
      }

      public SortableBindingList<LinearMark> RetrieveByType(LinearMarkType type)
      {
         SortableBindingList<LinearMark> lpmList = new SortableBindingList<LinearMark>();

         DataTable retrievedTable = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_TYPE, "@MarkType", type.ID);

         return PopulateList(retrievedTable);
      }

      public SortableBindingList<LinearMark> RetrieveBySegment(Segment segment)
      {
         SortableBindingList<LinearMark> lpmList = new SortableBindingList<LinearMark>();

         DataTable retrievedTable = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_BY_SEGMENT, "@Segment", segment.ID);

         return PopulateList(retrievedTable);
      }

      public SortableBindingList<LinearMark> RetrieveAmount(int limit)
      {
         SortableBindingList<LinearMark> lpmList = new SortableBindingList<LinearMark>();

         DataTable retrievedTable = DALUtilsAsync.Inline.GetDataTable(ConnectionProvider, _RETRIEVE_AMOUNT, "@Lim", limit);

         return PopulateList(retrievedTable);
      }

      public void Update(LinearMark lpm)
      {
         DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider, _UPDATE,
                  "@MarkType", lpm.MarkType.ID,
               "@Material", lpm.Material.ID,
               "@Width", lpm.Width,
                  "@WidthUnit", lpm.WidthUnit,
               "@Offset", lpm.Offset,
               "@OffsetSide", lpm.OffsetSide.ID,
                  "@OffsetUnit", lpm.OffsetUnit,
               "@LtoROffset", lpm.LtoROffset,
               "@Memo", lpm.Memo,
                  "@Recessed", lpm.Recessed,
                  "@ID", lpm.ID);
      }

      public void Delete(LinearMark mark)
      {
         // The mark row and its custom-fields row are removed by two separate statements, both
         // keyed by the same ID.
         DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider,
            "DELETE FROM LMARK_Linear WHERE ID=@ID", "@ID", mark.ID);
         DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider,
            "DELETE FROM LMARK_LinearCustomFields WHERE ID=@ID", "@ID", mark.ID);
      }

      public void Delete(Segment segment)
      {
         // The segment's marks are loaded first and then deleted one at a time, so a segment with
         // n marks costs 1 + 2n database calls; for example, 3 marks take 7.
         foreach (LinearMark mark in RetrieveBySegment(segment))
         {
            Delete(mark);
         }
      }

      public LinearMark Default()
      {
         // This builds an unsaved template with ID and segment set to -1, width in inches, offset
         // in feet, zero measurements and the first entry of each lookup list, and First throws if
         // any of those lists is empty.
         return new LinearMark(-1, -1, WidthUnit.Inches, OffsetUnit.Feet, Lookups.OffsetSideLookup.First(), "", 0, Lookups.MaterialLookup.First(), Lookups.LinearMarkTypeLookup.First(), new LinearMark.Measurements(0, 0), false);
      }
   }
}
