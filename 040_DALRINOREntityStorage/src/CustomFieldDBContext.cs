namespace DALRINOR.Entity.Storage
{
    using DALRINOR.Common.DB.PCL;

    /// <summary>
    /// Database context for the custom field tables.
    /// </summary>
    public class CustomFieldDBContext : DBContext
    {
        /// <summary>
        /// Gets the language service which is an ISQLLanguageService.
        /// </summary>
        /// <value>
        /// The language service.
        /// </value>
        public ISQLLanguageService LanguageService { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomFieldDBContext"/> class.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        [System.Obsolete("Use LanguageService implementation")]
        public CustomFieldDBContext(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomFieldDBContext" /> class.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="languageService">The language service.</param>
        public CustomFieldDBContext(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService) : base(connectionProvider, languageService)
        {
            // The obsolete constructor never assigns this property, so it stays null for contexts
            // built that way.
            LanguageService = languageService;
        }

        #region IDBContext CustomTable Elements

        /// <summary>
        /// These two sets have their caching switched on through the property setters below.
        /// Assigning the fields directly would skip that.
        /// </summary>
        private DBSet<CustomType> _CustomType;
        private DBSet<CustomColumn> _CustomColumns;

        /// <summary>
        /// Gets or sets the custom columns.
        /// </summary>
        /// <value>
        /// The custom columns.
        /// </value>
        public DBSet<CustomColumn> CustomColumns
        {
            get { return _CustomColumns; }
            set
            {
                // UseCachedValues is turned back on every time a set is assigned, so a replacement
                // set is cached too. Assigning null is allowed and just clears the set.
                _CustomColumns = value;
                if (_CustomColumns != null)
                {
                    _CustomColumns.UseCachedValues = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom types.
        /// </summary>
        /// <value>
        /// The custom type.
        /// </value>
        public DBSet<CustomType> CustomType
        {
            get { return _CustomType; }
            set
            {
                // Same rule as CustomColumns: any non-null assigned set is switched to cached
                // values.
                _CustomType = value;

                if (_CustomType != null)
                {
                    _CustomType.UseCachedValues = true;
                }
            }
        }
        /// <summary>
        /// Gets or sets the custom tool version.
        /// </summary>
        /// <value>
        /// The custom tool version.
        /// </value>
        public DBSet<CustomToolsVersion> CustomToolVersion { get; set; }

        /// <summary>
        /// Gets or sets the entity relationship type.
        /// </summary>
        /// <value>
        /// The entity relationship type.
        /// </value>
        public DBSet<CustomEntityRelationshipType> EntityRelationshipType { get; set; }

        /// <summary>
        /// Gets or sets the column validation.
        /// </summary>
        /// <value>
        /// The column validation.
        /// </value>
        public DBSet<CustomColumnValidation> ColumnValidation { get; set; }

        /// <summary>
        /// Gets or sets the type of the validation.
        /// </summary>
        /// <value>
        /// The type of the validation.
        /// </value>
        public DBSet<CustomValidationType> ValidationType { get; set; }

        /// <summary>
        /// Gets or sets the key column.
        /// </summary>
        /// <value>
        /// The key column.
        /// </value>
        public DBSet<CustomEntityRelationshipKeyColumn> KeyColumn { get; set; }
        #endregion

        #region IModuleDBContext

        /// <summary>
        /// Gets or sets the custom module change.
        /// </summary>
        /// <value>
        /// The custom module change.
        /// </value>
        public DBSet<CustomModuleChange> CustomModuleChange { get; set; }
        #endregion

        #region IEntityMetadataDBContext

        /// <summary>
        /// Gets or sets the entity.
        /// </summary>
        /// <value>
        /// The entity.
        /// </value>
        public DBSet<CustomEntity> Entity { get; set; }

        /// <summary>
        /// Gets or sets the entity relationship.
        /// </summary>
        /// <value>
        /// The entity relationship.
        /// </value>
        public DBSet<CustomEntityRelationship> EntityRelationship { get; set; }

        /// <summary>
        /// Gets or sets the relationship foreign key.
        /// </summary>
        /// <value>
        /// The relationship foreign key.
        /// </value>
        public DBSet<CustomEntityRelationshipForeignKey> RelationshipForeignKey { get; set; }
        #endregion
    }
}
