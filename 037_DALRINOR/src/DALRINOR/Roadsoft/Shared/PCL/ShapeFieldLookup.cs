/*
 * Manages rows of zlkMAP_ShapeFields; each row names one field for a layer type, with its field
 * type, width, decimal count and indexed flag. Exists decides how a value is identified: by ID
 * when the ID is above zero, and otherwise by equality on all six data columns. Create and Delete
 * both rely on that choice. Create writes the new ID back to the value, so later calls on the same
 * object take the ID path.
 */
using System;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
   /// <summary>
   /// Lookup for shape fields
   /// </summary>
   public class ShapeFieldLookup : Lookup<ShapeFieldLookupValue>
   {
      #region Constructor(s)

      public ShapeFieldLookup(IDBConnectionProvider connectionProvider)
         : base(SELECT, connectionProvider)
      {
      }

      #endregion

      #region Public Methods


      /// <summary>
      /// Adds new shape field.
      /// </summary>
      /// <param name="value">Shape field.</param>
      /// <returns>true, if successful, false otherwise.</returns>
      public bool Create(ShapeFieldLookupValue value)
      {
         if (Exists(value))
            return false;

         // The ID column is left to the database, and SCOPE_IDENTITY returns the new one.
         // LayerType must be set, since its ID is read for every insert.
         object retVal = DatabaseAbstractionLayer.GetScalar(
            ConnectionProvider,
            INSERT,
            "@LayerType", value.LayerType.ID,
            "@Name", value.Name,
            "@FieldType", value.FieldType,
            "@Width", value.Width,
            "@Decimal", value.Dec,
            "@Indexed", value.Indexed);

         // Overwrites the value's ID, even one above zero that Exists did not find: a value with
         // ID 7 and no row 7 is inserted and takes whatever ID the database assigns, say 42.
         value.ID = int.Parse(retVal.ToString());
         return true;
      }

      /// <summary>
      /// Deletes the specified shape field.
      /// </summary>
      /// <param name="value">Shape field.</param>
      /// <returns>true, if successful, false otherwise.</returns>
      public bool Delete(ShapeFieldLookupValue value)
      {
         // A value with an ID of 0 or less is deleted by a match on every column, as Exists finds it.
         if (Exists(value))
         {
            // Uses the same test as Exists, so the row that was counted is the row removed;
            // DELETEVALUES removes every row with equal columns, duplicates included.
            if (value.ID > 0)
               DatabaseAbstractionLayer.ExecuteNonQuery(ConnectionProvider,
                  DELETE,
                  "@ID", value.ID);
            else
               DatabaseAbstractionLayer.ExecuteNonQuery(ConnectionProvider,
                  DELETEVALUES,
                  "@LayerType", value.LayerType.ID,
                  "@Name", value.Name,
                  "@FieldType", value.FieldType,
                  "@Width", value.Width,
                  "@Decimal", value.Dec,
                  "@Indexed", value.Indexed);
            return true;
         }

         return false;
      }

      /// <summary>
      /// Checks whether specific shape field exists.
      /// </summary>
      /// <param name="value">Shape field.</param>
      /// <returns>true, if exists, false otherwise.</returns>
      public bool Exists(ShapeFieldLookupValue value)
      {
         object retVal;
         // An ID of 0 counts as unsaved, just like -1, so it takes the column path, which reads
         // LayerType.ID.
         if (value.ID > 0)
         {
            retVal = DatabaseAbstractionLayer.GetScalar(
               ConnectionProvider,
               EXISTSID,
               "@ID", value.ID);
         }
         else
         {
            retVal = DatabaseAbstractionLayer.GetScalar(
               ConnectionProvider,
               EXISTSVALUES,
               "@LayerType", value.LayerType.ID,
               "@Name", value.Name,
               "@FieldType", value.FieldType,
               "@Width", value.Width,
               "@Decimal", value.Dec,
               "@Indexed", value.Indexed);
         }

         // A count of one or more means present, so duplicate rows found by the column match still
         // give true.
         return int.Parse(retVal.ToString()) >= 1;
      }

      #endregion

      #region Private Constants and Fields

      private const string SELECT =
      @"SELECT [ID]
      ,[LayerType]
      ,[Name]
      ,[FieldType]
      ,[Width]
      ,[Decimal]
      ,[Indexed]
  FROM [dbo].[zlkMAP_ShapeFields]";

      private const string INSERT =
      @"
      INSERT INTO [dbo].[zlkMAP_ShapeFields]
           ([LayerType],[Name],[FieldType],[Width],[Decimal],[Indexed])
      VALUES (@LayerType, @Name ,@FieldType,@Width,@Decimal,@Indexed);
      SELECT SCOPE_IDENTITY() AS [ID];";

      private const string EXISTSID =
         "SELECT COUNT(ID) FROM [dbo].[zlkMAP_ShapeFields] WHERE ID=@ID";
      private const string EXISTSVALUES =
         @"SELECT COUNT(ID) FROM [dbo].[zlkMAP_ShapeFields] WHERE [LayerType]=@LayerType AND [Name]=@Name AND [FieldType]=@FieldType AND [Width]=@Width AND [Decimal]=@Decimal AND [Indexed]=@Indexed";

      private const string DELETE =
         "DELETE FROM [dbo].[zlkMAP_ShapeFields] WHERE ID=@ID";

      private const string DELETEVALUES =
         @"DELETE FROM [dbo].[zlkMAP_ShapeFields] WHERE [LayerType]=@LayerType AND [Name]=@Name AND [FieldType]=@FieldType AND [Width]=@Width AND [Decimal]=@Decimal AND [Indexed]=@Indexed";

      #endregion
   }
}
