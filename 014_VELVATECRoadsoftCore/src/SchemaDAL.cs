/*
 * Runs SQL Server schema scripts and existence checks through ADO.NET, each call opening its own
 * SqlConnection from the provider's ADONETConnectionString and disposing it when done. The shared
 * instance from Current keeps a cache of schema existence answers. Two methods only build DBUpdate
 * objects holding script text and run nothing. Creating a database or checking that one exists is
 * not supported and throws.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.UpdatePackage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace VELVATEC.Roadsoft.Core
{
    [Obsolete]
    public class SchemaDAL : ISchemaDAL
    {
        /// <summary>
        /// Caches SchemaExists answers by exact schema name, true and false alike, for the life of
        /// the instance and whatever connection asked.
        /// </summary>
        private readonly Dictionary<string, bool> _CheckedSchemas = new Dictionary<string, bool>();

        /// <summary>
        /// Created on first read and reused afterward.
        /// </summary>
        public static SchemaDAL Current => _Current ?? (_Current = new SchemaDAL());

        private static SchemaDAL _Current;

        public SchemaDAL()
        {
        }

        public void CreateDatabase(IDBConnectionProvider connProvider, string databaseEdition)
        {
            throw new NotSupportedException();
        }

        public bool DatabaseExists(IDBConnectionProvider connProvider)
        {
            throw new NotSupportedException();
        }

        public void ExecuteSchemaChange(IDBConnectionProvider connectionProvider, string sqlScript)
        {
            using (var connection = new SqlConnection(connectionProvider.ADONETConnectionString))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.CommandText = sqlScript;
                // The whole script goes to the server as one command with a 60-second timeout.
                command.CommandTimeout = 60;

                command.ExecuteNonQuery();
            }
        }

        public bool TableExists(IDBConnectionProvider connectionProvider, string schema, string table)
        {
            using (var connection = new SqlConnection(connectionProvider.ADONETConnectionString))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.CommandText = "select count(*) from information_schema.tables where TABLE_SCHEMA=@schemaName AND TABLE_NAME=@tableName";
                command.Parameters.AddWithValue("@schemaName", schema);
                command.Parameters.AddWithValue("@tableName", table);
                command.CommandTimeout = 60;

                // The count is turned to text and parsed back; any matching schema and table pair
                // gives true.
                return int.Parse(command.ExecuteScalar().ToString()) > 0;
            }
        }

        public void ExecuteSqlScriptFile(IDBConnectionProvider connectionProvider, string schemaFile)
        {
            // ReadSqlScript turns the file into separate command texts, which the overload below
            // runs in order.
            IEnumerable<string> sqlCommands = SchemaDALCore.ReadSqlScript(schemaFile);

            ExecuteSqlScriptFile(connectionProvider, sqlCommands);
        }

        public void ExecuteSqlScriptFile(IDBConnectionProvider connectionProvider, IEnumerable<string> commands)
        {
            using (var connection = new SqlConnection(connectionProvider.ADONETConnectionString))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();

                // One open connection and one SqlCommand serve all commands, each with a
                // 300-second timeout; no transaction wraps them, so commands before a failing one
                // stay applied.
                foreach (var sqlCommand in commands)
                {
                    command.CommandText = sqlCommand;
                    command.CommandTimeout = 300;
                    command.ExecuteNonQuery();
                }
            }
        }

        public bool SchemaExists(IDBConnectionProvider connectionProvider, string schemaName)
        {
            bool retVal;

            // Only a cache miss reaches the database, so a schema created after a false answer,
            // including through CreateSchema, still reads false from this instance.
            if (!_CheckedSchemas.TryGetValue(schemaName, out retVal))
            {
                using (var connection = new SqlConnection(connectionProvider.ADONETConnectionString))
                {
                    connection.Open();

                    SqlCommand command = connection.CreateCommand();
                    command.CommandText = "select count(*) from information_schema.schemata where schema_name = @schemaName";
                    command.Parameters.AddWithValue("@schemaName", schemaName);
                    command.CommandTimeout = 60;

                    retVal = int.Parse(command.ExecuteScalar().ToString()) > 0;
                }

                _CheckedSchemas.Add(schemaName, retVal);
            }

            return retVal;
        }

        public DBUpdate CreateEnsureSchemaExistsUpdate(string schemaName)
        {
            // Only the script text is built here; nothing runs until the returned DBUpdate is
            // applied.
            string queryText = TsqlLanguageService.Current.EnsureSchemaExists(schemaName);
            return new DBUpdate(DBUpdate.TextLocation.InlineText, queryText);
        }

        public void CreateSchema(IDBConnectionProvider connectionProvider, string schemaName)
        {
            using (var connection = new SqlConnection(connectionProvider.ADONETConnectionString))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.CommandType = System.Data.CommandType.Text;
                // CREATE SCHEMA cannot take its name from a parameter and must start its own
                // batch, so the statement is built as text with QUOTENAME bracketing the name and
                // run through sp_executesql; an existing schema is left alone.
                string commandText = @"IF NOT EXISTS(SELECT 1 FROM sys.schemas WHERE name=@schemaName)
                                 BEGIN 
                                    DECLARE @sql nvarchar(max) = N'CREATE SCHEMA ' + QUOTENAME(@schemaName);
                                    EXEC sp_executesql @sql
                                 END";
                command.CommandText = commandText;
                // A null name is sent as DBNull.
                command.Parameters.AddWithValue("@schemaName", (object)schemaName ?? DBNull.Value);
                command.CommandTimeout = 60;

                command.ExecuteNonQuery();
            }
        }

        public DBUpdate DropTableDBUpdate(Type type)
        {
            // A type without TableAttribute leaves tbl null, and the next line then throws
            // NullReferenceException.
            var tbl = type.GetTypeInfo().GetCustomAttribute<TableAttribute>();
            // OBJECT_ID with type 'U' matches user tables only, so the drop is skipped when no
            // such table exists.
            string str = @"IF OBJECT_ID('" + tbl.Schema + "." + tbl.Name + "', 'U') IS NOT NULL DROP TABLE [" + tbl.Schema + "].[" + tbl.Name + @"]; ";

            return new DBUpdate(DBUpdate.TextLocation.InlineText, str);
        }
    }
}
