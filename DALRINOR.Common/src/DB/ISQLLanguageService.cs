using System.Collections.Generic;
using System.Reflection;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Writes the SQL of one dialect for entity tables: the table scripts, the create, retrieve,
	/// update and delete statements of an entity and the checks used by schema changes. Values are
	/// never written into the statements; the statements name parameters (@Column) instead.
	/// </summary>
	public interface ISQLLanguageService
	{
		/// <summary>[schema].[table]</summary>
		string TableKey(TableAttribute table);

		/// <summary>schema.table</summary>
		string TableKeyMinusBrackets(TableAttribute table);

		/// <summary>The joins that lead from the table of one entity to the table of another through their relationships.</summary>
		string JoinTables(IEntityDBInitializer from, IEntityDBInitializer to);

		string CreateTable(TableAttribute table, Dictionary<PropertyInfo, ColumnAttribute> columns,
			KeyValuePair<PropertyInfo, ColumnAttribute> primaryKey, IEntityDBInitializer baseInitializer, bool dropIfExists);

		string CreateJunctionTable(TableAttribute table, List<ColumnAttribute> columns, List<ColumnAttribute> primaryKeys);

		string DropTable(TableAttribute table);

		string TableExists(TableAttribute table);

		string IsTableNotPresent(TableAttribute table);

		string CreateColumnDefinition(ColumnAttribute column, object defaultValue = null);

		string CreateAlterTableAddColumn(TableAttribute table, ColumnAttribute column, object defaultValue, bool allowNull = true);

		string RemoveColumn(TableAttribute table, ColumnAttribute column);

		string IsColumnPresent(TableAttribute table, ColumnAttribute column);

		string IsColumnNotPresent(TableAttribute table, ColumnAttribute column);

		string DropDefaultConstraintOnColumn(TableAttribute table, ColumnAttribute column);

		/// <summary>
		/// Adds a foreign key from localTable.localColumn to foreignTable.foreignColumn and returns
		/// the script; the out values give the drop script, the constraint name and the index
		/// scripts.
		/// </summary>
		string CreateForeignKey(TableAttribute localTable, ColumnAttribute localColumn, TableAttribute foreignTable,
			ColumnAttribute foreignColumn, bool cascadeDelete, out string dropScript, out string constraintName,
			out string indexName, out string indexScript);

		string EnsureSchemaExists(string schema);

		string EnsureSchemaDropped(string schema);

		string IsSchemaPresent(string schema);

		string CreateEntity(IEntityDBInitializer initializer);

		string CreateEntity(IEntityDBInitializer initializer, bool identityInsert, IEnumerable<ICustomColumn> customColumns);

		string RetrieveEntities(IEntityDBInitializer initializer, bool includeDeleted, IEnumerable<ICustomColumn> customColumns);

		string RetrieveByID(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns);

		/// <summary>
		/// The columns of the entity (and the custom columns, read from customTable) as a select
		/// list; columnMap gets each column name with its caption (the display name). With
		/// distinctAliases each column is named table_column, so that it does not meet a column of
		/// the same name of another table.
		/// </summary>
		string BuildCommaDelimetedSelectList(IEntityDBInitializer initializer, bool includeDeleted, Dictionary<string, string> columnMap,
			IEnumerable<ICustomColumn> customColumns = null, TableAttribute customTable = null, bool distinctAliases = false);

		/// <summary>The FROM clause that reads the entity's records, with their custom-field rows (customTable, by ID) where given.</summary>
		string BuildEntityFromAndJoins(IEntityDBInitializer initializer, bool includeDeleted, TableAttribute customTable = null);

		string UpdateEntity(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns);

		string DeleteEntity(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns);

		string RetrieveForeignJunction(IEntityDBInitializer initializer, JunctionTableDefinition junction);

		string CreateAlterTable(IEntityDBInitializer initializer, IEnumerable<ICustomColumn> customColumns);

		/// <summary>The ALTER script of a column-level database update.</summary>
		string CreateAlterTable(DBContextUpdate update);

		/// <summary>The declaration of the column's parameter, for example "@Name varchar(50)".</summary>
		string CreateParameterDefinition(ColumnAttribute column);
	}
}
