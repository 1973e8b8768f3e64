/*
 * Reads and writes rows of the zlkMAP_LayerDefaults table, where each row holds one layer's
 * default drawing settings. The SELECT text goes to the base Lookup constructor. The methods here
 * run their own SQL through DatabaseAbstractionLayer, with named parameters given as name, value
 * pairs. Create and Delete first call Exists, which counts rows with the value's ID, so each makes
 * two round trips and returns false instead of inserting an ID that is already there or deleting
 * nothing. Retrieve is static and builds a LayerDefaultLookupValue straight from one row, needing
 * only a connection provider.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
   /// <summary>
   /// Lookup for layer defaults
   /// </summary>
   public class LayerDefaultLookup : Lookup<LayerDefaultLookupValue>
   {
      #region Constructor(s)
      public LayerDefaultLookup(IDBConnectionProvider connectionProvider)
         : base(SELECT, connectionProvider)
      {
      }
      #endregion

      #region Public Methods

      /// <summary>
      /// Inserts without an ID so the database assigns one, and returns that new ID parsed from the
      /// SCOPE_IDENTITY result of INSERT_WITHOUT_IDENTITY. value.ID itself is not updated, so
      /// callers must use the return value. No Exists check is made here, and IsEntityMirrorModule
      /// is written as 1.
      /// </summary>
      public int CreateWithIdentity(LayerDefaultLookupValue value)
      {
         return int.Parse(DatabaseAbstractionLayer.GetScalar(
            ConnectionProvider,
            INSERT_WITHOUT_IDENTITY,
            "@Name", value.Name,
            "@DescriptiveName", value.DescriptiveName,
            "@ShapeTable", value.ShapeTable,
            "@LegacyName", value.LegacyName,
            "@ShapeType", value.ShapeType,
            "@Color", value.Color,
            "@Pattern", value.Pattern,
            "@Style", value.Style,
            "@Width", value.Width,
            "@OutlineColor", value.OutlineColor,
            "@OutlinePattern", value.OutlinePattern,
            "@OutlineStyle", value.OutlineStyle,
            "@OutlineWidth", value.OutlineWidth,
            "@Transparency", value.Transparency,
            "@LabelField", value.LabelField,
            "@SortOrder", value.SortOrder,
            "@Hidden", value.Hidden,
            "@Jurisdiction", value.Jurisdiction,
            "@LegacyShapeType", value.LegacyShapeType,
            "@IsEntityMirrorModule", 1,
            "@DefaultViewMember", value.DefaultViewMembership).ToString());
      }

      public bool Create(LayerDefaultLookupValue value)
      {
         // Only the ID is checked, so a value whose Name matches a row under another ID still
         // counts as absent and the insert is attempted.
         if (Exists(value)) return false;
         // Runs INSERT, which writes value.ID as given; IsEntityMirrorModule is written as 1 here
         // too.
         DatabaseAbstractionLayer.ExecuteNonQuery(
            ConnectionProvider,
            INSERT,
            "@ID", value.ID,
            "@Name", value.Name,
            "@DescriptiveName", value.DescriptiveName,
            "@ShapeTable", value.ShapeTable,
            "@LegacyName", value.LegacyName,
            "@ShapeType", value.ShapeType,
            "@Color", value.Color,
            "@Pattern", value.Pattern,
            "@Style", value.Style,
            "@Width", value.Width,
            "@OutlineColor", value.OutlineColor,
            "@OutlinePattern", value.OutlinePattern,
            "@OutlineStyle", value.OutlineStyle,
            "@OutlineWidth", value.OutlineWidth,
            "@Transparency", value.Transparency,
            "@LabelField", value.LabelField,
            "@SortOrder", value.SortOrder,
            "@Hidden", value.Hidden,
            "@Jurisdiction", value.Jurisdiction,
            "@LegacyShapeType", value.LegacyShapeType,
            "@IsEntityMirrorModule", 1,
            "@DefaultViewMember", value.DefaultViewMembership);

         return true;
      }

      public bool Delete(LayerDefaultLookupValue value)
      {
         if (Exists(value))
         {
            // Deletes by ID alone, so only the value's ID needs to be set for the row to go.
            DatabaseAbstractionLayer.ExecuteNonQuery(ConnectionProvider, DELETE, "@ID", value.ID);
            return true;
         }

         return false;
      }

      public bool Exists(LayerDefaultLookupValue value)
      {
         // Any count of one or more reads as present, and a count of 0 gives false.
         return int.Parse(DatabaseAbstractionLayer.GetScalar(
            ConnectionProvider,
            EXISTS,
            "@ID", value.ID).ToString()) >= 1;
      }

      public static LayerDefaultLookupValue Retrieve(
         IDBConnectionProvider connectionProvider, int id)
      {
         // Reads the row with SELECT *, so it also carries IsEntityMirrorModule, which this method
         // does not read.
         var dataRow = DAL.GetDataRow(
                     connectionProvider,
                     RETRIEVE,
                     "@ID", id);

         // A missing ID throws instead of returning null, so where absence is expected, check with
         // Exists on a LayerDefaultLookup first.
         if (dataRow == null)
            throw new Exception(string.Format("Default lookup value does not exists for the layer ID {0}", id));

         // Field<T> unboxes each column, so a NULL in any of these value-type columns, or a column
         // whose type differs from T (for example ID not being smallint), throws
         // InvalidCastException. The byte columns widen to the short parameters. LabelField is
         // passed as a raw object, which selects the LayerDefaultLookupValue overload that casts
         // the short shape type to DRAROVELShapeType and turns the label into a string with
         // ToSafeString.
         return new LayerDefaultLookupValue(
            dataRow.Field<short>("ID"),
            dataRow["Name"].ToSafeString(),
            dataRow["DescriptiveName"].ToSafeString(),
            dataRow["ShapeTable"].ToSafeString(),
            dataRow["LegacyName"].ToSafeString(),
            dataRow.Field<byte>("ShapeType"),
            dataRow.Field<int>("Color"),
            dataRow.Field<byte>("Pattern"),
            dataRow.Field<byte>("Style"),
            dataRow.Field<int>("Width"),
            dataRow.Field<int>("OutlineColor"),
            dataRow.Field<byte>("OutlinePattern"),
            dataRow.Field<byte>("OutlineStyle"),
            dataRow.Field<int>("OutlineWidth"),
            dataRow.Field<int>("Transparency"),
            dataRow["LabelField"],
            dataRow.Field<byte>("SortOrder"),
            dataRow.Field<bool>("Hidden"),
            dataRow.Field<bool>("Jurisdiction"),
            dataRow.Field<byte>("LegacyShapeType"),
            dataRow.Field<short>("DefaultViewMember"));
      }
      #endregion

      #region Private Fields and Constants

      /// <summary>
      /// Turns IDENTITY_INSERT on for this one statement so the caller's ID can be written into the
      /// identity column, then turns it off again. SQL Server allows this setting on only one table
      /// per session at a time, so leaving it on would block the same step for other tables.
      /// </summary>
      private const string INSERT =
      @"
      SET IDENTITY_INSERT [dbo].[zlkMAP_LayerDefaults] ON;
      INSERT INTO [dbo].[zlkMAP_LayerDefaults]
           ([ID], [Name] ,[DescriptiveName] ,[ShapeTable] ,[LegacyName] ,[ShapeType] ,[Color]
           ,[Pattern] ,[Style] ,[Width] ,[OutlineColor] ,[OutlinePattern] ,[OutlineStyle]
           ,[OutlineWidth] ,[Transparency] ,[LabelField] ,[SortOrder] ,[Hidden] ,[Jurisdiction]
           ,[LegacyShapeType], [IsEntityMirrorModule], [DefaultViewMember])
      VALUES (@ID, @Name ,@DescriptiveName ,@ShapeTable ,@LegacyName ,@ShapeType ,@Color ,@Pattern ,@Style
           ,@Width ,@OutlineColor ,@OutlinePattern ,@OutlineStyle ,@OutlineWidth ,@Transparency
           ,@LabelField ,@SortOrder ,@Hidden ,@Jurisdiction ,@LegacyShapeType, @IsEntityMirrorModule, @DefaultViewMember);
      SET IDENTITY_INSERT [dbo].[zlkMAP_LayerDefaults] OFF;"; 

      /// <summary>
      /// Same column list as INSERT without ID; the trailing SELECT SCOPE_IDENTITY() returns the ID
      /// created by this insert in this scope, which CreateWithIdentity parses.
      /// </summary>
      private const string INSERT_WITHOUT_IDENTITY =
      @"
      INSERT INTO [dbo].[zlkMAP_LayerDefaults]
           ([Name] ,[DescriptiveName] ,[ShapeTable] ,[LegacyName] ,[ShapeType] ,[Color]
           ,[Pattern] ,[Style] ,[Width] ,[OutlineColor] ,[OutlinePattern] ,[OutlineStyle]
           ,[OutlineWidth] ,[Transparency] ,[LabelField] ,[SortOrder] ,[Hidden] ,[Jurisdiction]
           ,[LegacyShapeType], [IsEntityMirrorModule], [DefaultViewMember])
      VALUES (@Name ,@DescriptiveName ,@ShapeTable ,@LegacyName ,@ShapeType ,@Color ,@Pattern ,@Style
           ,@Width ,@OutlineColor ,@OutlinePattern ,@OutlineStyle ,@OutlineWidth ,@Transparency
           ,@LabelField ,@SortOrder ,@Hidden ,@Jurisdiction ,@LegacyShapeType, @IsEntityMirrorModule, @DefaultViewMember);
      SELECT SCOPE_IDENTITY() AS [ID];";

      private const string EXISTS =
         "SELECT COUNT(ID) FROM [dbo].[zlkMAP_LayerDefaults] WHERE ID=@ID";

      private const string DELETE =
         "DELETE FROM [dbo].[zlkMAP_LayerDefaults] WHERE ID=@ID";
      private const string RETRIEVE = @"SELECT * FROM [dbo].[zlkMAP_LayerDefaults] WHERE ID=@ID";
      /// <summary>
      /// The column list used by the base Lookup leaves out IsEntityMirrorModule, although both
      /// inserts write it.
      /// </summary>
      private const string SELECT =
      @"SELECT [ID]
      ,[Name]
      ,[DescriptiveName]
      ,[ShapeTable]
      ,[LegacyName]
      ,[ShapeType]
      ,[Color]
      ,[Pattern]
      ,[Style]
      ,[Width]
      ,[OutlineColor]
      ,[OutlinePattern]
      ,[OutlineStyle]
      ,[OutlineWidth]
      ,[Transparency]
      ,[LabelField]
      ,[SortOrder]
      ,[Hidden]
      ,[Jurisdiction]
      ,[LegacyShapeType]
      ,[DefaultViewMember]
        FROM [dbo].[zlkMAP_LayerDefaults]";
      #endregion
   }
}
