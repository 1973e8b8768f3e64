using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage.SQLite
{
	/// <summary>
	/// The SQLite dialect of entity storage, for the data-collector database. SQLite has no schemas: a table is
	/// named "schema.name" as one bracketed name ([dbo.Sidewalk]), as the LDC export writes it. Statements name
	/// their values as parameters, "@" followed by the column name. SQLite adds no foreign key to a table that
	/// stands (DBContextManager skips them for this dialect) and has no named default constraints.
	/// </summary>
	public class SQLiteLanguageService : ISQLLanguageService
	{
		public static SQLiteLanguageService Current { get; } = new SQLiteLanguageService();

		/// <summary>Lets SQLLanguageService hand out this dialect for SQLite.</summary>
		static SQLiteLanguageService()
		{
			SQLLanguageService.Register(SqlImplementation.SQLite, Current);
		}

		public string TableKey(TableAttribute table) => "[" + table.Schema + "." + table.Name + "]";

		public string TableKeyMinusBrackets(TableAttribute table) => table.Schema + "." + table.Name;

		private static string TableName(TableAttribute table) => "'" + Escape(table.Schema + "." + table.Name) + "'";

		private static string Escape(string text) => (text ?? "").Replace("'", "''");

		/// <summary>
		/// The inner joins, each built by its relationship, along the shortest chain of relationships from the
		/// entity of from to the entity of to (searched breadth first); empty when the two are one table or no
		/// chain joins them.
		/// </summary>
		public string JoinTables(IEntityDBInitializer from, IEntityDBInitializer to)
		{
			string target = TableKey(to.Table);
			var seen = new HashSet<string> { TableKey(from.Table) };
			var paths = new Queue<KeyValuePair<IEntityDBInitializer, string>>();
			paths.Enqueue(new KeyValuePair<IEntityDBInitializer, string>(from, ""));
			while (paths.Count > 0)
			{
				var path = paths.Dequeue();
				foreach (var resolver in path.Key.RelationshipResolvers)
				{
					resolver.EnsureInitialized();
					var next = resolver.ForeignInitializer;
					if (next?.Table == null || !seen.Add(TableKey(next.Table)))
						continue;
					string joins = path.Value + " " + resolver.BuildInnerJoin() + " ";
					if (TableKey(next.Table) == target)
						return joins;
					paths.Enqueue(new KeyValuePair<IEntityDBInitializer, string>(next, joins));
				}
			}
			return "";
		}

		/// <summary>The column's SQLite type: INTEGER for the whole numbers (so an identity key is the row id), else the declared type.</summary>
		public static string ColumnType(ColumnAttribute column)
		{
			switch (column.ColumnType)
			{
				case SqlDbType.BigInt:
				case SqlDbType.Int:
				case SqlDbType.SmallInt:
				case SqlDbType.TinyInt:
				case SqlDbType.Bit:
					return "INTEGER";
				case SqlDbType.VarChar:
				case SqlDbType.NVarChar:
				case SqlDbType.Char:
				case SqlDbType.NChar:
					return column.ColumnType.ToString().ToLowerInvariant() + (column.Length > 0 ? "(" + column.Length + ")" : "");
				case SqlDbType.Decimal:
					return "decimal(" + column.Precision + "," + column.Scale + ")";
				case SqlDbType.Binary:
				case SqlDbType.VarBinary:
				case SqlDbType.Image:
					return "BLOB";
				default:
					return column.ColumnType.ToString().ToLowerInvariant();
			}
		}

		/// <summary>
		/// The column's definition. The LDC export hands the column's property in place of a default; a property
		/// gives no default.
		/// </summary>
		public string CreateColumnDefinition(ColumnAttribute column, object defaultValue = null) =>
			"[" + column.ColumnName + "] " + ColumnType(column) + " NULL" + (defaultValue == null || defaultValue is PropertyInfo ? "" : " DEFAULT (" + defaultValue + ")");

		public string CreateParameterDefinition(ColumnAttribute column) => "@" + column.ColumnName + " " + ColumnType(column);

		public string CreateTable(TableAttribute table, Dictionary<PropertyInfo, ColumnAttribute> columns, KeyValuePair<PropertyInfo, ColumnAttribute> primaryKey,
			IEntityDBInitializer baseInitializer, bool dropIfExists)
		{
			// A table that shares its key with a base table takes the key from it, so only a table of its own
			// numbers its rows.
			bool identity = baseInitializer == null && (primaryKey.Key?.GetCustomAttribute<IdentityAttribute>()?.IsIdentity ?? false);
			var definitions = new List<string>();
			foreach (ColumnAttribute column in columns.Values.Distinct())
			{
				if (column.Equals(primaryKey.Value))
				{
					definitions.Add("[" + column.ColumnName + "] " + ColumnType(column) + " NOT NULL PRIMARY KEY" + (identity ? " AUTOINCREMENT" : ""));
				}
				else
				{
					definitions.Add(CreateColumnDefinition(column));
				}
			}

			return (dropIfExists ? DropTable(table) + Environment.NewLine : "")
				+ "CREATE TABLE IF NOT EXISTS " + TableKey(table) + " (" + string.Join(", ", definitions) + ");";
		}

		public string CreateJunctionTable(TableAttribute table, List<ColumnAttribute> columns, List<ColumnAttribute> primaryKeys) =>
			"CREATE TABLE IF NOT EXISTS " + TableKey(table) + " (" + string.Join(", ", columns.Select(c => "[" + c.ColumnName + "] " + ColumnType(c) + " NOT NULL"))
			+ ", PRIMARY KEY (" + string.Join(", ", primaryKeys.Select(c => "[" + c.ColumnName + "]")) + "));";

		public string DropTable(TableAttribute table) => "DROP TABLE IF EXISTS " + TableKey(table) + ";";

		public string TableExists(TableAttribute table) =>
			"SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name=" + TableName(table);

		public string IsTableNotPresent(TableAttribute table) =>
			"SELECT CASE WHEN EXISTS (SELECT 1 FROM sqlite_master WHERE type='table' AND name=" + TableName(table) + ") THEN 0 ELSE 1 END";

		/// <summary>SQLite runs no statement on a condition: the column is added as given.</summary>
		public string CreateAlterTableAddColumn(TableAttribute table, ColumnAttribute column, object defaultValue, bool allowNull = true) =>
			"ALTER TABLE " + TableKey(table) + " ADD COLUMN [" + column.ColumnName + "] " + ColumnType(column)
			+ (allowNull || defaultValue == null ? " NULL" : " NOT NULL") + (defaultValue == null ? "" : " DEFAULT (" + defaultValue + ")") + ";";

		public string RemoveColumn(TableAttribute table, ColumnAttribute column) =>
			"ALTER TABLE " + TableKey(table) + " DROP COLUMN [" + column.ColumnName + "];";

		private static string ColumnCount(TableAttribute table, ColumnAttribute column) =>
			"(SELECT COUNT(*) FROM pragma_table_info(" + TableName(table) + ") WHERE name='" + Escape(column.ColumnName) + "')";

		public string IsColumnPresent(TableAttribute table, ColumnAttribute column) =>
			"SELECT CASE WHEN " + ColumnCount(table, column) + " = 0 THEN 0 ELSE 1 END";

		public string IsColumnNotPresent(TableAttribute table, ColumnAttribute column) =>
			"SELECT CASE WHEN " + ColumnCount(table, column) + " = 0 THEN 1 ELSE 0 END";

		/// <summary>A SQLite default belongs to its column and goes with it: there is nothing to drop.</summary>
		public string DropDefaultConstraintOnColumn(TableAttribute table, ColumnAttribute column) => "SELECT 1;";

		/// <summary>
		/// SQLite adds no foreign key to a table that stands: the script does nothing, and only the index on the
		/// local column is made.
		/// </summary>
		public string CreateForeignKey(TableAttribute localTable, ColumnAttribute localColumn, TableAttribute foreignTable, ColumnAttribute foreignColumn,
			bool cascadeDelete, out string dropScript, out string constraintName, out string indexName, out string indexScript)
		{
			constraintName = "FK_" + localTable.Name + "_" + localColumn.ColumnName + "_" + foreignTable.Name;
			indexName = "IX_" + localTable.Name + "_" + localColumn.ColumnName;
			dropScript = "SELECT 1;";
			indexScript = "CREATE INDEX IF NOT EXISTS [" + indexName + "] ON " + TableKey(localTable) + " ([" + localColumn.ColumnName + "]);";
			return "SELECT 1;";
		}

		/// <summary>SQLite has no schemas (the schema is part of each table's name): there is nothing to make.</summary>
		public string EnsureSchemaExists(string schema) => "SELECT 1;";

		public string EnsureSchemaDropped(string schema) => "SELECT 1;";

		public string IsSchemaPresent(string schema) => "SELECT 1";

		/// <summary>The columns written to the entity's own table: its mapped columns, the relationship columns it hosts, then the custom ones.</summary>
		private static List<ColumnAttribute> StoredColumns(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns)
		{
			var columns = new List<ColumnAttribute>();
			foreach (ColumnAttribute column in initializer.ColumnAttributes.Values.Concat(initializer.ForeignColumns.Values)
				.Concat((customColumns ?? Enumerable.Empty<ICustomColumn>()).Select(c => c.Attribute)))
			{
				if (!columns.Any(c => string.Equals(c.ColumnName, column.ColumnName, StringComparison.OrdinalIgnoreCase)))
				{
					columns.Add(column);
				}
			}

			return columns;
		}

		public string CreateEntity(IEntityDBInitializer initializer) => CreateEntity(initializer, false, null);

		/// <summary>
		/// The INSERT of one record, followed by the new key (the key generated or, with identityInsert, the key
		/// written, which entity storage computes in the statement for SQLite; -1 when the key was given otherwise).
		/// </summary>
		public string CreateEntity(IEntityDBInitializer initializer, bool identityInsert, IEnumerable<ICustomColumn> customColumns)
		{
			ColumnAttribute key = initializer.KeyPair.Value;
			bool generatedKey = initializer.KeyIsIdentity && initializer.BaseInitializer == null;
			List<ColumnAttribute> columns = StoredColumns(initializer, customColumns)
				.Where(c => identityInsert || !generatedKey || !c.Equals(key)).ToList();
			string insert = "INSERT INTO " + TableKey(initializer.Table) + " (" + string.Join(", ", columns.Select(c => "[" + c.ColumnName + "]")) + ") VALUES ("
				+ string.Join(", ", columns.Select(c => "@" + c.ColumnName)) + ");";
			// The key of the row just written (an identity key is the row id only where the column is INTEGER PRIMARY KEY).
			return insert + (generatedKey || identityInsert
				? " SELECT [" + key.ColumnName + "] FROM " + TableKey(initializer.Table) + " WHERE rowid = last_insert_rowid();"
				: " SELECT -1;");
		}

		public string RetrieveEntities(IEntityDBInitializer initializer, bool includeDeleted, IEnumerable<ICustomColumn> customColumns) =>
			"SELECT " + TableKey(initializer.Table) + ".* FROM " + TableKey(initializer.Table) + Environment.NewLine;

		public string BuildCommaDelimetedSelectList(IEntityDBInitializer initializer, bool includeDeleted, Dictionary<string, string> columnMap,
			IEnumerable<ICustomColumn> customColumns = null, TableAttribute customTable = null, bool distinctAliases = false)
		{
			var list = new List<string>();
			void Add(TableAttribute table, string column, string caption)
			{
				string name = distinctAliases ? table.Name + "_" + column : column;
				if (columnMap != null)
				{
					columnMap[name] = caption;
				}

				list.Add(TableKey(table) + ".[" + column + "] AS [" + name + "]");
			}

			foreach (KeyValuePair<PropertyInfo, ColumnAttribute> column in initializer.ColumnAttributes)
			{
				Add(initializer.Table, column.Value.ColumnName,
					column.Key.GetCustomAttribute<System.ComponentModel.DisplayNameAttribute>()?.DisplayName ?? column.Value.ColumnName);
			}

			foreach (ICustomColumn column in (customColumns ?? Enumerable.Empty<ICustomColumn>()).Where(c => !c.IsDeleted))
			{
				Add(customTable ?? initializer.Table, column.Attribute.ColumnName, string.IsNullOrEmpty(column.DisplayName) ? column.Attribute.ColumnName : column.DisplayName);
			}

			return string.Join(", ", list);
		}

		public string BuildEntityFromAndJoins(IEntityDBInitializer initializer, bool includeDeleted, TableAttribute customTable = null) =>
			"FROM " + TableKey(initializer.Table) + (customTable == null ? "" : Environment.NewLine + "LEFT OUTER JOIN " + TableKey(customTable) + " ON "
				+ TableKey(customTable) + ".[ID] = " + TableKey(initializer.Table) + ".[" + initializer.KeyPair.Value.ColumnName + "]");

		public string RetrieveByID(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns) =>
			"SELECT " + TableKey(initializer.Table) + ".* FROM " + TableKey(initializer.Table) + " WHERE [" + initializer.KeyPair.Value.ColumnName + "]=@" + initializer.KeyPair.Value.ColumnName;

		public string UpdateEntity(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns)
		{
			ColumnAttribute key = initializer.KeyPair.Value;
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
			return update.UpdateAttribute.Type == DBContextUpdateAttribute.UpdateType.Remove
				? RemoveColumn(update.Initer.Table, column)
				: CreateAlterTableAddColumn(update.Initer.Table, column, null);
		}
	}
}
