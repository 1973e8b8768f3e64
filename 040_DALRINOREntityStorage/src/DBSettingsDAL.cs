/*
 * Stores per-user application settings as key/value rows in a UserAppSettings table under a
 * configurable schema. IsInitialized asks the schema utilities once whether that table exists and
 * then caches the answer. Initialize creates the table when it is missing. GetCustomSetting and
 * SetCustomSetting never create the table themselves, so callers run Initialize (or check
 * IsInitialized) before using them. Both methods scope every row to the current user through
 * _UserInfo.ID, and both accept only primitive types or string.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL;


namespace DALRINOR.Entity.Storage
{
   public class DBSettingsDAL : DALBase, ICTTSettings
   {
      #region Backing Fields
      private readonly ISchemaDAL _SchemaUtils;
      private readonly IUserInfo _UserInfo;
      /// <summary>
      /// Holds the cached answer to whether the table exists; it is only meaningful once
      /// _WasChecked is true.
      /// </summary>
      private bool _IsInitialized;
      /// <summary>
      /// Separates "asked and got false" from "not asked yet", so the existence query runs at most
      /// once per instance.
      /// </summary>
      private bool _WasChecked;
      private readonly string _Schema;
      #endregion //Backing Fields

      #region Construction
      /// <summary>
      /// The schema defaults to dbo; SchemaIdentifier escapes it before it is spliced into SQL
      /// text.
      /// </summary>
      public DBSettingsDAL(IDBConnectionProvider conn, ISchemaDAL schemaUtils, IUserInfo userInfo, string schema = "dbo")
         : base(conn)
      {
         _SchemaUtils = schemaUtils;
         _UserInfo = userInfo;
         _Schema = schema;
      }
      #endregion //Construction

      #region ICTTSettings Members

      public bool IsInitialized
      {
         get
         {
            // After the first call the cached value is kept, so this instance does not see a table
            // that is dropped or created elsewhere later.
            if (!_WasChecked)
            {
               _IsInitialized = _SchemaUtils.TableExists(this.ConnectionProvider, _Schema, "UserAppSettings");
               _WasChecked = true;
            }

            return _IsInitialized;
         }
      }

      public T GetCustomSetting<T>(string key, T def)
      {
         TypeInfo type = typeof(T).GetTypeInfo();
         if (!IsSettingsType(typeof(T)))
         {
            throw new ArgumentException("Default type must be a primitive type.", "def");
         }

         // The key and user id are passed as parameters; only the schema name is concatenated into
         // the text.
         string sql = @"SELECT Value FROM [" + SchemaIdentifier + @"].[UserAppSettings] WHERE [Key]=@Key AND [UserID]=@UserID";

         var result = DAL.Inline.GetScalar(this.ConnectionProvider, sql, "@Key", key, "@UserID", _UserInfo.ID);
         // A missing row gives null from the scalar call and a NULL Value column gives DBNull;
         // both cases return def.
         if (result != DBNull.Value && result != null)
         {
            // Converts the stored varchar value; for example "42" with T=int gives 42, while "abc"
            // with T=int throws FormatException.
            return (T)Convert.ChangeType(result, typeof(T));
         }
         return def;
      }

      public void Initialize()
      {
         if (!IsInitialized)
         {
            // The primary key on (Key, UserID) lets each key appear once per user, and Key is
            // limited to 100 characters.
            var setClauses = @"CREATE TABLE [" + SchemaIdentifier + @"].[UserAppSettings](
                                       [Key] [varchar](100) NOT NULL,
                                       [Value] [varchar](max),
                                       [UserID] [int] NOT NULL,
                                    PRIMARY KEY CLUSTERED 
                                    (
                                       [Key] ASC,
                                       [UserID]
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)
                                    )";

            _SchemaUtils.ExecuteSchemaChange(this.ConnectionProvider, setClauses);
            // Both flags are set here, so the IsInitialized getter does not query the database
            // again after the table is created.
            _IsInitialized = true;
            _WasChecked = true;
         }
      }

      public bool IsSettingsType(Type type)
      {
         // Only CLR primitive types such as int, bool, double and char pass, plus string; decimal,
         // DateTime and enum types are not primitive and are rejected.
         return type.GetTypeInfo().IsPrimitive || type == typeof(string);
      }

      public void SetCustomSetting<T>(string key, T value)
      {
         if (!IsSettingsType(typeof(T)))
         {
            throw new ArgumentException("Values must be a primitive type.", "value");
         }

         // This is an update-or-insert: an existing (Key, UserID) row has its Value replaced,
         // otherwise a new row is inserted.
         string sql = @"IF EXISTS (SELECT * FROM [" + SchemaIdentifier + @"].[UserAppSettings] WHERE [Key]=@Key AND UserID=@UserID)
                              BEGIN
                                 UPDATE [" + SchemaIdentifier + @"].[UserAppSettings] SET Value=@Value WHERE [Key]=@Key AND UserID=@UserID
                              END
                           ELSE
                              BEGIN
                                 INSERT INTO [" + SchemaIdentifier + @"].[UserAppSettings] ([Key], Value, UserID) VALUES(@Key, @Value, @UserID)
                              END";

         DAL.Inline.ExecuteNonQuery(this.ConnectionProvider, sql, "@Key", key, "@Value", value, "@UserID", _UserInfo.ID);
      }
      #endregion

      private string SchemaIdentifier
      {
         // Doubles each ] so the name stays inside its [ ] quoting; for example a]b becomes a]]b.
         // A null schema stays null.
         get { return _Schema == null ? null : _Schema.Replace("]", "]]"); }
      }

   }
}
