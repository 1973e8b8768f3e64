namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// A foreign key to build: a column of the local table that refers to a column of the
	/// referenced table.
	/// </summary>
	public class ForeignKeySource
	{
		public ForeignKeySource(TableAttribute localTable, string localColumnName, TableAttribute referencedTable, ColumnAttribute referencedColumn)
		{
			LocalTable = localTable;
			LocalColumnName = localColumnName;
			ReferencedTable = referencedTable;
			ReferencedColumn = referencedColumn;
		}

		public TableAttribute LocalTable { get; }
		public string LocalColumnName { get; }
		public TableAttribute ReferencedTable { get; }
		public ColumnAttribute ReferencedColumn { get; }
	}

	/// <summary>
	/// The scripts that add and drop one foreign key, written by the language service. The local
	/// column has the referenced column's type.
	/// </summary>
	public class ForeignKeyInitializer
	{
		public ForeignKeyInitializer(ForeignKeySource source, ISQLLanguageService languageService)
		{
			Source = source;
			var localColumn = new ColumnAttribute(source.LocalColumnName, source.ReferencedColumn.ColumnType);
			CreateSqlScript = languageService.CreateForeignKey(source.LocalTable, localColumn, source.ReferencedTable, source.ReferencedColumn,
				false, out string dropScript, out string constraintName, out string indexName, out string indexScript);
			DropSqlScript = dropScript;
			ConstraintName = constraintName;
		}

		public ForeignKeySource Source { get; }
		public string ConstraintName { get; }
		public string CreateSqlScript { get; }
		public string DropSqlScript { get; }
	}
}
