using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage.TSQL
{
	/// <summary>
	/// The SQL Server (T-SQL) dialect of entity storage. Statements name their values as
	/// parameters, "@" followed by the column name; the scripts that change the schema check the
	/// catalog first, so they can run more than once.
	/// </summary>
	public class TsqlLanguageService : ISQLLanguageService
	{
		public static TsqlLanguageService Current { get; } = new TsqlLanguageService();

		/// <summary>
		/// Schema dbo with name Orders gives [dbo].[Orders]. JoinTables compares tables by this
		/// text.
		/// </summary>
		public string TableKey(TableAttribute table) => "[" + table.Schema + "].[" + table.Name + "]";

		public string TableKeyMinusBrackets(TableAttribute table) => table.Schema + "." + table.Name;

		/// <summary>
		/// The inner joins, each built by its relationship, along the shortest chain of
		/// relationships from the entity of from to the entity of to (searched breadth first);
		/// empty when the two are one table or no chain joins them.
		/// </summary>
		public string JoinTables(IEntityDBInitializer from, IEntityDBInitializer to)
		{
			string target = TableKey(to.Table);
			// The start table is marked as seen, so the search never comes back to it. Each table
			// is queued only once, so the first chain that reaches the target is a shortest one.
			var seen = new HashSet<string> { TableKey(from.Table) };
			var paths = new Queue<KeyValuePair<IEntityDBInitializer, string>>();
			paths.Enqueue(new KeyValuePair<IEntityDBInitializer, string>(from, ""));
			while (paths.Count > 0)
			{
				var path = paths.Dequeue();
				foreach (var resolver in path.Key.RelationshipResolvers)
				{
					// ForeignInitializer is read only after the resolver has been initialized.
					resolver.EnsureInitialized();
					var next = resolver.ForeignInitializer;
					// Relationships whose foreign table can't be resolved are skipped, as are
					// tables already reached by a chain at least as short.
					if (next?.Table == null || !seen.Add(TableKey(next.Table)))
						continue;
					// Each step appends its join to the joins of the path that led there.
					string joins = path.Value + " " + resolver.BuildInnerJoin() + " ";
					if (TableKey(next.Table) == target)
						return joins;
					paths.Enqueue(new KeyValuePair<IEntityDBInitializer, string>(next, joins));
				}
			}
			return "";
		}

		/// <summary>
		/// The text form OBJECT_ID takes, with quotes doubled. Schema dbo with name O'Hara gives
		/// N'dbo.O''Hara'.
		/// </summary>
		private static string ObjectName(TableAttribute table) => "N'" + Escape(table.Schema) + "." + Escape(table.Name) + "'";

		/// <summary>
		/// A null name becomes empty text.
		/// </summary>
		private static string Escape(string text) => (text ?? "").Replace("'", "''");

		/// <summary>The column's SQL type, for example varchar(50), decimal(19,4) or int.</summary>
		public static string ColumnType(ColumnAttribute column)
		{
			switch (column.ColumnType)
			{
				case SqlDbType.VarChar:
				case SqlDbType.NVarChar:
				case SqlDbType.VarBinary:
					// A length of 0 or less means max. Length 50 gives varchar(50), and length 0
					// gives nvarchar(max).
					return column.ColumnType.ToString().ToLowerInvariant() + "(" + (column.Length > 0 ? column.Length.ToString() : "max") + ")";
				case SqlDbType.Char:
				case SqlDbType.NChar:
				case SqlDbType.Binary:
					// Fixed-length types take at least 1, so length 0 gives char(1).
					return column.ColumnType.ToString().ToLowerInvariant() + "(" + Math.Max(1, column.Length) + ")";
				case SqlDbType.Decimal:
					return "decimal(" + column.Precision + "," + column.Scale + ")";
				default:
					// Any other type is its SqlDbType name in lower case, for example Int gives
					// int and DateTime gives datetime.
					return column.ColumnType.ToString().ToLowerInvariant();
			}
		}

		/// <summary>
		/// These columns always allow NULL. A default value is written into the SQL as it stands,
		/// so it has to be SQL text, for example 0 or N'x'.
		/// </summary>
		public string CreateColumnDefinition(ColumnAttribute column, object defaultValue = null) =>
			"[" + column.ColumnName + "] " + ColumnType(column) + " NULL" + (defaultValue == null ? "" : " DEFAULT (" + defaultValue + ")");

		public string CreateParameterDefinition(ColumnAttribute column) => "@" + column.ColumnName + " " + ColumnType(column);

		public string CreateTable(TableAttribute table, Dictionary<PropertyInfo, ColumnAttribute> columns, KeyValuePair<PropertyInfo, ColumnAttribute> primaryKey,
			IEntityDBInitializer baseInitializer, bool dropIfExists)
		{
			// A table that shares its key with a base table takes the key from it, so only a table
			// of its own numbers its rows.
			bool identity = baseInitializer == null && (primaryKey.Key?.GetCustomAttribute<IdentityAttribute>()?.IsIdentity ?? false);
			var definitions = new List<string>();
			// Distinct keeps two properties mapped to one column attribute from defining that
			// column twice.
			foreach (ColumnAttribute column in columns.Values.Distinct())
			{
				if (column.Equals(primaryKey.Value))
				{
					definitions.Add("[" + column.ColumnName + "] " + ColumnType(column) + " NOT NULL" + (identity ? " IDENTITY(1,1)" : ""));
				}
				else
				{
					definitions.Add(CreateColumnDefinition(column));
				}
			}

			// The key constraint is named PK_ followed by the schema and the table, for example
			// PK_dbo_Orders.
			definitions.Add("CONSTRAINT [PK_" + table.Schema + "_" + table.Name + "] PRIMARY KEY ([" + primaryKey.Value.ColumnName + "])");
			// The drop comes before the existence check. With dropIfExists the table is always
			// created again; without it, an existing table is left as it is.
			return (dropIfExists ? DropTable(table) + Environment.NewLine : "")
				+ "IF OBJECT_ID(" + ObjectName(table) + ", N'U') IS NULL" + Environment.NewLine
				+ "CREATE TABLE " + TableKey(table) + " (" + string.Join(", ", definitions) + ");";
		}

		/// <summary>
		/// Every junction column is NOT NULL, because all of them may be part of the key.
		/// </summary>
		public string CreateJunctionTable(TableAttribute table, List<ColumnAttribute> columns, List<ColumnAttribute> primaryKeys) =>
			"IF OBJECT_ID(" + ObjectName(table) + ", N'U') IS NULL" + Environment.NewLine
			+ "CREATE TABLE " + TableKey(table) + " (" + string.Join(", ", columns.Select(c => "[" + c.ColumnName + "] " + ColumnType(c) + " NOT NULL"))
			+ ", CONSTRAINT [PK_" + table.Schema + "_" + table.Name + "] PRIMARY KEY (" + string.Join(", ", primaryKeys.Select(c => "[" + c.ColumnName + "]")) + "));";

		public string DropTable(TableAttribute table) =>
			"IF OBJECT_ID(" + ObjectName(table) + ", N'U') IS NOT NULL DROP TABLE " + TableKey(table) + ";";

		public string TableExists(TableAttribute table) =>
			"SELECT CASE WHEN OBJECT_ID(" + ObjectName(table) + ", N'U') IS NULL THEN 0 ELSE 1 END";

		public string IsTableNotPresent(TableAttribute table) =>
			"SELECT CASE WHEN OBJECT_ID(" + ObjectName(table) + ", N'U') IS NULL THEN 1 ELSE 0 END";

		/// <summary>
		/// COL_LENGTH is NULL when the column, or the table itself, does not exist.
		/// </summary>
		private static string ColumnLength(TableAttribute table, ColumnAttribute column) =>
			"COL_LENGTH(" + ObjectName(table) + ", N'" + Escape(column.ColumnName) + "')";

		public string CreateAlterTableAddColumn(TableAttribute table, ColumnAttribute column, object defaultValue, bool allowNull = true)
		{
			// NOT NULL is used only together with a default, because SQL Server can't add a NOT
			// NULL column without a default to a table that holds rows.
			string definition = "[" + column.ColumnName + "] " + ColumnType(column) + (allowNull || defaultValue == null ? " NULL" : " NOT NULL")
				+ (defaultValue == null ? "" : " DEFAULT (" + defaultValue + ")");
			return "IF " + ColumnLength(table, column) + " IS NULL ALTER TABLE " + TableKey(table) + " ADD " + definition + ";";
		}

		/// <summary>
		/// The column's default constraint is dropped first, because SQL Server won't drop a column
		/// that a default constraint is bound to.
		/// </summary>
		public string RemoveColumn(TableAttribute table, ColumnAttribute column) =>
			DropDefaultConstraintOnColumn(table, column) + Environment.NewLine
			+ "IF " + ColumnLength(table, column) + " IS NOT NULL ALTER TABLE " + TableKey(table) + " DROP COLUMN [" + column.ColumnName + "];";

		public string IsColumnPresent(TableAttribute table, ColumnAttribute column) =>
			"SELECT CASE WHEN " + ColumnLength(table, column) + " IS NULL THEN 0 ELSE 1 END";

		public string IsColumnNotPresent(TableAttribute table, ColumnAttribute column) =>
			"SELECT CASE WHEN " + ColumnLength(table, column) + " IS NULL THEN 1 ELSE 0 END";

		/// <summary>
		/// The constraint's name is known only when the script runs, so the ALTER is built then and
		/// run with EXEC.
		/// </summary>
		public string DropDefaultConstraintOnColumn(TableAttribute table, ColumnAttribute column) =>
			"DECLARE @df sysname = (SELECT d.name FROM sys.default_constraints d JOIN sys.columns c ON d.parent_object_id = c.object_id AND d.parent_column_id = c.column_id"
			+ " WHERE d.parent_object_id = OBJECT_ID(" + ObjectName(table) + ") AND c.name = N'" + Escape(column.ColumnName) + "');"
			+ " IF @df IS NOT NULL EXEC(N'ALTER TABLE " + TableKey(table).Replace("'", "''") + " DROP CONSTRAINT [' + @df + N']');";

		public string CreateForeignKey(TableAttribute localTable, ColumnAttribute localColumn, TableAttribute foreignTable, ColumnAttribute foreignColumn,
			bool cascadeDelete, out string dropScript, out string constraintName, out string indexName, out string indexScript)
		{
			// For example FK_Orders_CustomerID_Customers. Long names are cut to 128 characters, so
			// two long names can end up the same.
			constraintName = Shorten("FK_" + localTable.Name + "_" + localColumn.ColumnName + "_" + foreignTable.Name);
			indexName = Shorten("IX_" + localTable.Name + "_" + localColumn.ColumnName);
			string constraintObject = "N'" + Escape(localTable.Schema) + "." + Escape(constraintName) + "'";
			// The drop and index scripts are only handed back to the caller, and each checks the
			// catalog before it acts.
			dropScript = "IF OBJECT_ID(" + constraintObject + ", N'F') IS NOT NULL ALTER TABLE " + TableKey(localTable) + " DROP CONSTRAINT [" + constraintName + "];";
			indexScript = "IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = N'" + Escape(indexName) + "' AND object_id = OBJECT_ID(" + ObjectName(localTable) + "))"
				+ " CREATE INDEX [" + indexName + "] ON " + TableKey(localTable) + " ([" + localColumn.ColumnName + "]);";
			return "IF OBJECT_ID(" + constraintObject + ", N'F') IS NULL ALTER TABLE " + TableKey(localTable) + " ADD CONSTRAINT [" + constraintName + "] FOREIGN KEY (["
				+ localColumn.ColumnName + "]) REFERENCES " + TableKey(foreignTable) + " ([" + foreignColumn.ColumnName + "])" + (cascadeDelete ? " ON DELETE CASCADE" : "") + ";";
		}

		/// <summary>SQL Server names are at most 128 characters long.</summary>
		private static string Shorten(string name) => name.Length <= 128 ? name : name.Substring(0, 128);

		/// <summary>
		/// CREATE SCHEMA must be the only statement in its batch, so it runs through EXEC.
		/// </summary>
		public string EnsureSchemaExists(string schema) =>
			"IF SCHEMA_ID(N'" + Escape(schema) + "') IS NULL EXEC(N'CREATE SCHEMA [" + Escape(schema) + "]');";

		public string EnsureSchemaDropped(string schema) =>
			"IF SCHEMA_ID(N'" + Escape(schema) + "') IS NOT NULL EXEC(N'DROP SCHEMA [" + Escape(schema) + "]');";

		public string IsSchemaPresent(string schema) =>
			"SELECT CASE WHEN SCHEMA_ID(N'" + Escape(schema) + "') IS NULL THEN 0 ELSE 1 END";

		/// <summary>The columns written to the entity's own table: its mapped columns, the relationship columns it hosts, then the custom ones.</summary>
		private static List<ColumnAttribute> StoredColumns(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns)
		{
			var columns = new List<ColumnAttribute>();
			foreach (ColumnAttribute column in initializer.ColumnAttributes.Values.Concat(initializer.ForeignColumns.Values)
				.Concat((customColumns ?? Enumerable.Empty<ICustomColumn>()).Select(c => c.Attribute)))
			{
				// When names match without regard to case, the first column wins: mapped columns,
				// then foreign ones, then custom ones.
				if (!columns.Any(c => string.Equals(c.ColumnName, column.ColumnName, StringComparison.OrdinalIgnoreCase)))
				{
					columns.Add(column);
				}
			}

			return columns;
		}

		public string CreateEntity(IEntityDBInitializer initializer) => CreateEntity(initializer, false, null);

		/// <summary>
		/// The INSERT of one record, followed by the new key (or -1 when the key was given). With
		/// identityInsert the key is written even for an identity column.
		/// </summary>
		public string CreateEntity(IEntityDBInitializer initializer, bool identityInsert, IEnumerable<ICustomColumn> customColumns)
		{
			ColumnAttribute key = initializer.KeyPair.Value;
			// A table that shares its key with a base table is given the key, even when the key is
			// marked as identity.
			bool generatedKey = initializer.KeyIsIdentity && initializer.BaseInitializer == null;
			List<ColumnAttribute> columns = StoredColumns(initializer, customColumns)
				.Where(c => identityInsert || !generatedKey || !c.Equals(key)).ToList();
			string table = TableKey(initializer.Table);
			string insert = "INSERT INTO " + table + " (" + string.Join(", ", columns.Select(c => "[" + c.ColumnName + "]")) + ") VALUES ("
				+ string.Join(", ", columns.Select(c => "@" + c.ColumnName)) + ");";
			if (identityInsert && generatedKey)
			{
				// The key was given, so the batch answers -1.
				return "SET IDENTITY_INSERT " + table + " ON; " + insert + " SET IDENTITY_INSERT " + table + " OFF; SELECT -1;";
			}

			// SCOPE_IDENTITY gives the value generated in this scope, so a trigger's insert into
			// another identity table doesn't change it.
			return insert + (generatedKey ? " SELECT CAST(SCOPE_IDENTITY() AS int);" : " SELECT -1;");
		}

		/// <summary>
		/// The text ends with a newline, so anything appended starts on the next line.
		/// </summary>
		public string RetrieveEntities(IEntityDBInitializer initializer, bool includeDeleted, IEnumerable<ICustomColumn> customColumns) =>
			"SELECT " + TableKey(initializer.Table) + ".* FROM " + TableKey(initializer.Table) + Environment.NewLine;

		public string BuildCommaDelimetedSelectList(IEntityDBInitializer initializer, bool includeDeleted, Dictionary<string, string> columnMap,
			IEnumerable<ICustomColumn> customColumns = null, TableAttribute customTable = null, bool distinctAliases = false)
		{
			var list = new List<string>();
			void Add(TableAttribute table, string column, string caption)
			{
				// With distinctAliases the alias is prefixed by the table name, for example
				// Orders_ID, so the same column name taken from two tables doesn't clash.
				string name = distinctAliases ? table.Name + "_" + column : column;
				if (columnMap != null)
				{
					// The map goes from alias to caption. A repeated alias keeps the last caption.
					columnMap[name] = caption;
				}

				list.Add(TableKey(table) + ".[" + column + "] AS [" + name + "]");
			}

			foreach (KeyValuePair<PropertyInfo, ColumnAttribute> column in initializer.ColumnAttributes)
			{
				Add(initializer.Table, column.Value.ColumnName,
					column.Key.GetCustomAttribute<System.ComponentModel.DisplayNameAttribute>()?.DisplayName ?? column.Value.ColumnName);
			}

			// Deleted custom columns are never selected.
			foreach (ICustomColumn column in (customColumns ?? Enumerable.Empty<ICustomColumn>()).Where(c => !c.IsDeleted))
			{
				// Custom columns are read from the custom table when one is given.
				Add(customTable ?? initializer.Table, column.Attribute.ColumnName, string.IsNullOrEmpty(column.DisplayName) ? column.Attribute.ColumnName : column.DisplayName);
			}

			return string.Join(", ", list);
		}

		/// <summary>
		/// The custom table is joined by its ID to the entity's key. The outer join keeps entities
		/// that have no custom row.
		/// </summary>
		public string BuildEntityFromAndJoins(IEntityDBInitializer initializer, bool includeDeleted, TableAttribute customTable = null) =>
			"FROM " + TableKey(initializer.Table) + (customTable == null ? "" : Environment.NewLine + "LEFT OUTER JOIN " + TableKey(customTable) + " ON "
				+ TableKey(customTable) + ".[ID] = " + TableKey(initializer.Table) + ".[" + initializer.KeyPair.Value.ColumnName + "]");

		/// <summary>Lets SQLLanguageService hand out this dialect for SQL Server, where the map selection tables are kept too.</summary>
		static TsqlLanguageService()
		{
			// The static constructor runs before Current is first read, so the dialect is
			// registered before anything can be handed out through it.
			SQLLanguageService.Register(SqlImplementation.SqlServer, Current);
			SQLLanguageService.Register(SqlImplementation.GLOBALSELECTION, Current);
		}

		public string RetrieveByID(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns) =>
			"SELECT " + TableKey(initializer.Table) + ".* FROM " + TableKey(initializer.Table) + " WHERE [" + initializer.KeyPair.Value.ColumnName + "]=@" + initializer.KeyPair.Value.ColumnName;

		public string UpdateEntity(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns)
		{
			ColumnAttribute key = initializer.KeyPair.Value;
			// The key, and columns whose Update is false, are never set.
			IEnumerable<ColumnAttribute> columns = StoredColumns(initializer, customColumns).Where(c => !c.Equals(key) && c.Update);
			return "UPDATE " + TableKey(initializer.Table) + " SET " + string.Join(", ", columns.Select(c => "[" + c.ColumnName + "]=@" + c.ColumnName))
				+ " WHERE [" + key.ColumnName + "]=@" + key.ColumnName;
		}

		public string DeleteEntity(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns) =>
			"DELETE FROM " + TableKey(initializer.Table) + " WHERE [" + initializer.KeyPair.Value.ColumnName + "]=@" + initializer.KeyPair.Value.ColumnName;

		public string RetrieveForeignJunction(IEntityDBInitializer initializer, JunctionTableDefinition junction) =>
			"SELECT " + junction.TableKey() + ".* FROM " + junction.TableKey();

		/// <summary>Adds the new custom columns and drops the deleted ones.</summary>
		public string CreateAlterTable(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns)
		{
			var script = new StringBuilder();
			foreach (ICustomColumn column in customColumns ?? Enumerable.Empty<ICustomColumn>())
			{
				// Deleted is tested first, so a column that is both deleted and new is removed.
				// Columns that are neither add nothing to the script.
				if (column.IsDeleted)
				{
					script.AppendLine(RemoveColumn(initializer.Table, column.Attribute));
				}
				else if (column.IsNew)
				{
					script.AppendLine(CreateAlterTableAddColumn(initializer.Table, column.Attribute, column.CustomType?.DefaultValue));
				}
			}

			return script.ToString();
		}

		/// <summary>Adds or drops the column of a column-level database update.</summary>
		public string CreateAlterTable(DBContextUpdate update)
		{
			ColumnAttribute column = update.PropInfo.GetCustomAttribute<ColumnAttribute>();
			// Any update type other than Remove adds the column.
			return update.UpdateAttribute.Type == DBContextUpdateAttribute.UpdateType.Remove
				? RemoveColumn(update.Initer.Table, column)
				: CreateAlterTableAddColumn(update.Initer.Table, column, null);
		}
	}

	/// <summary>
	/// Connections to a SQL Server database through System.Data.SqlClient.
	/// </summary>
	public class SqlConnectionProvider : IDBConnectionProvider
	{
		public SqlConnectionProvider(string connectionString)
		{
			ADONETConnectionString = connectionString;
			// The string is parsed here, so a malformed connection string throws at construction.
			Database = new SqlConnectionStringBuilder(connectionString).InitialCatalog;
		}

		public string ADONETConnectionString { get; }
		public string Database { get; }
		public SqlImplementation Implementation => SqlImplementation.SqlServer;
		public ISQLLanguageService LanguageService => TsqlLanguageService.Current;

		/// <summary>
		/// Each call gives a new, unopened connection, which the caller opens and disposes.
		/// </summary>
		public DbConnection CreateConnection() => new SqlConnection(ADONETConnectionString);
	}
}
