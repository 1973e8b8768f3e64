namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// The linking table of a relationship: its initializer, the column that points at the host
	/// (PrimaryColumn) and the column that points at the foreign entity (ForeignColumn).
	/// </summary>
	public class JunctionTableDefinition
	{
		public JunctionTableDefinition(IEntityDBInitializer initializer, ColumnAttribute primaryColumn, ColumnAttribute foreignColumn,
			bool isSymmetric, ISQLLanguageService languageService, bool isDefaultJunctionTable)
		{
			Initializer = initializer;
			PrimaryColumn = primaryColumn;
			ForeignColumn = foreignColumn;
			IsSymmetric = isSymmetric;
			LanguageService = languageService;
			IsDefaultJunctionTable = isDefaultJunctionTable;
		}

		public IEntityDBInitializer Initializer { get; }
		public TableAttribute Table => Initializer.Table;
		public ColumnAttribute PrimaryColumn { get; }
		public ColumnAttribute ForeignColumn { get; }
		public bool IsSymmetric { get; }
		public ISQLLanguageService LanguageService { get; }
		/// <summary>True when the table was generated for the relationship rather than declared by a model.</summary>
		public bool IsDefaultJunctionTable { get; }
	}
}
