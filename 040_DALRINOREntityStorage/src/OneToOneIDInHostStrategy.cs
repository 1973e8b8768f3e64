/*
 * Maps a one-to-one relationship whose link column lives on the host table and holds the foreign
 * entity's primary key. Initialize calls BuildOneToOne, which makes sure the foreign initializer
 * is initialized, names the Int link column and builds guarded SQL to add or drop that column and
 * its foreign key. The result is a DefaultRelationshipData with that single column. Joins match
 * the foreign primary key against the host column, inserts write the related entity's ID into it,
 * and loading resolves the foreign object from the host row's column value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{

	public class OneToOneIDInHostStrategy : RelationshipTypeStrategy
	{
		public const string ATTRIBUTE_TAG = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E";


		protected override RelationshipTypeData CreateRelationshipData( )
		{
			return new DefaultRelationshipData( );
		}

		internal OneToOneIDInHostStrategy( )
		{
		}

		/// <summary>
		/// The column name is OneToOneForeignColumnName when set, otherwise relationshipName + "ID"
		/// (relationship Owner gives OwnerID). The foreign initializer's KeyPair and Table supply
		/// the referenced key and the table names used in every script built below.
		/// </summary>
		private static ColumnAttribute BuildOneToOne(
			IEntityDBInitializer entityInitializer,
			Type foreignRelationshipPropertyType,
			string relationshipName,
			ForeignAttribute foreignAttribute,
			TableAttribute customForeignTable,
			ISQLLanguageService languageService,
			out IEntityDBInitializer foreignInitializer,
			out RelationshipQueries queries)
		{
			TableAttribute hostTable = entityInitializer.Table;
			var hostTablePrimaryKey = entityInitializer.KeyPair.Value;
			ColumnAttribute foreignColumnToCreate;
			if(foreignAttribute.OneToOneForeignColumnName.IsNullOrEmpty())
			{
				foreignColumnToCreate = new ColumnAttribute(relationshipName + "ID", SqlDbType.Int);
			}
			else
			{
				foreignColumnToCreate = new ColumnAttribute(foreignAttribute.OneToOneForeignColumnName, SqlDbType.Int);
			}
			foreignInitializer = EntityDBInitializer.GetOrCreate(foreignRelationshipPropertyType, languageService, null, customForeignTable);
			// Initialized only when it is neither initializing nor already initialized, so a
			// foreign initializer reached while it is still setting up is not re-entered.
			if(!foreignInitializer.IsInitializing && !foreignInitializer.IsInitialized)
			{
				foreignInitializer.EnsureInitialized();
			}
			var foreignTableForeignColumn = foreignInitializer.KeyPair.Value;
			var foreignTable = foreignInitializer.Table;
			string willCreateColumnToCreate = languageService.CreateColumnDefinition(foreignColumnToCreate, null);
			string alterTableDropDefaultConstraintStatement = languageService.DropDefaultConstraintOnColumn(hostTable, foreignColumnToCreate);
			string alterTableAddColumn = entityInitializer.LanguageService.CreateAlterTableAddColumn(hostTable, foreignColumnToCreate, CustomTypeHelper.GetDefaultValue(foreignColumnToCreate.Type));
			// The drop block removes the default constraint before dropping the column, since SQL
			// Server will not drop a column that still has a default.
			string willDropColumnStatement = @"BEGIN
                                       " + alterTableDropDefaultConstraintStatement + @"
                                       ALTER TABLE [" + hostTable.Schema + "].[" + hostTable.Name + "] DROP COLUMN " + foreignColumnToCreate.Name + @"
                                    END";
			// Query-set name. Example: host dbo.Order, column OwnerID and foreign dbo.Person with
			// key ID give "dbo_Order_OwnerID_ForeignRelationship_dbo_Person_ID".
			var selfColumnRelationshipQueryName = hostTable.Schema + "_" + hostTable.Name + "_" + foreignColumnToCreate.Name + "_ForeignRelationship_" + foreignTable.Schema + "_" +
			                                      foreignTable.Name +
			                                      "_" + foreignTableForeignColumn.Name;
			// Keeps the key name within SQL Server's 128-character identifier limit in up to three
			// tries. The first is the full schema-qualified form. The second drops the schemas and
			// uses "_Ref_". The third also cuts the foreign table name to its first three
			// characters. A name that is still too long throws.
			var foreignKey = "FK_" + hostTable.Schema + "_" + hostTable.Name + "_" + foreignColumnToCreate.Name + "_References_" + foreignTable.Schema + "_" + foreignTable.Name +
			                 "_" + foreignTableForeignColumn.Name;
			if(foreignKey.Length > 128)
			{
				foreignKey = "FK_" + hostTable.Name + "_" + foreignColumnToCreate.Name + "_Ref_" + foreignTable.Name + "_" + foreignTableForeignColumn.Name;
			}
			if(foreignKey.Length > 128)
			{
				foreignKey = "FK_" + hostTable.Name + "_" + foreignColumnToCreate.Name + "_Ref_" + foreignTable.Name.Substring(0, 3) + "_" + foreignTableForeignColumn.Name;
			}
			if(foreignKey.Length > 128)
			{
				throw new Exception("Foreign key '" + foreignKey + "' length too long.");
			}
			string foreignKeyStatement;
			string foreignKeyStatementAddForeignKey;
			string foreignKeyStatementProceed;
			string foreignKeyStatementBegin;

			// The foreign key runs from the host's link column to the foreign primary key. The
			// fifth argument is false here, where the foreign-side strategy passes true.
			string alterTableAddStatement = languageService.CreateForeignKey(hostTable, foreignColumnToCreate, foreignTable, foreignTableForeignColumn, false, out foreignKeyStatement, out foreignKey, out foreignKeyStatementAddForeignKey,
			                                                                out foreignKeyStatementProceed);
			// Add script: the column, plus the foreign key when CreateForeignKey is set.
			var alterTableStatement = alterTableAddColumn + Environment.NewLine;
			if(foreignAttribute.CreateForeignKey)
			{
				alterTableStatement = alterTableStatement + alterTableAddStatement;
			}

			// The add script is wrapped in IF NOT EXISTS, so running it again against a table that
			// already has the column does nothing.
			alterTableStatement = @"IF NOT EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + hostTable.Schema +
			                      "' AND Table_Name='" + hostTable.Name +
			                      "' AND Column_Name='" + foreignColumnToCreate.Name + @"')
                                    BEGIN
                                       " +
			                      alterTableStatement + @"
                                    END";
			//IF EXISTS            
			var alterTableDropStatement = foreignKeyStatement + Environment.NewLine + willDropColumnStatement;
			// Teardown runs the key statement returned by CreateForeignKey first, then the
			// constraint-and-column drop, and only while the column exists.
			alterTableDropStatement = @"IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + hostTable.Schema +
			                          "' AND Table_Name='" + hostTable.Name +
			                          "' AND Column_Name='" + foreignColumnToCreate.Name + @"')
                                    BEGIN
                                       " +
			                          alterTableDropStatement + @"
                                    END";
			// The last two slots carry the extra statements returned by CreateForeignKey.
			queries = new RelationshipQueries(alterTableDropStatement, alterTableStatement, selfColumnRelationshipQueryName, foreignKeyStatementAddForeignKey, foreignKeyStatementProceed);
			return foreignColumnToCreate;
		}

		public override string BuildInnerJoin(
			RelationshipResolver rel,
			string foreignAlias = "",
			string hostAlias = "",
			bool inverted = false,
			bool skipHostToJoinTable = false)
		{
			return this.BuildJoin( rel, JoinType.INNER, foreignAlias, hostAlias, inverted, skipHostToJoinTable );
		}

		/// <summary>
		/// The ON clause equates the foreign primary key with the host's link column. Example:
		/// "LEFT OUTER JOIN  &lt;foreign TableKey&gt; AS p ON [p].[ID]=&lt;host
		/// TableKey&gt;.[OwnerID]". Inverted joins the host table instead and keeps the same
		/// condition.
		/// </summary>
		public override string BuildJoin(
			RelationshipResolver rel,
			JoinType joinType = JoinType.INNER,
			string foreignAlias = "",
			string hostAlias = "",
			bool inverted = false,
			bool skipHostToJoinTable = false)
		{
			TableAttribute foreignTable = rel.ForeignInitializer.Table;
			ColumnAttribute foreignTablePrimaryKey = rel.ForeignInitializer.KeyPair.Value;
			TableAttribute hostTable = rel.InputData.HostInitializer.Table;
			string foreignAliasClause = "";
			if(!foreignAlias.IsNullOrEmpty())
			{
				foreignAliasClause = "AS " + foreignAlias;
				foreignAlias = "[" + foreignAlias + "]";
			}
			else
			{
				foreignAlias = rel.ForeignInitializer.TableKey;
			}
			string hostAliasClause = "";
			if(!hostAlias.IsNullOrEmpty())
			{
				hostAliasClause = "AS " + hostAlias;
				hostAlias = "[" + hostAlias + "]";
			}
			else
			{
				hostAlias = rel.InputData.HostInitializer.TableKey;
			}

			string joinClause = "";
			switch(joinType)
			{
				case JoinType.INNER:
				joinClause = "INNER JOIN ";
				break;

				case JoinType.LEFT_OUTER:
				joinClause = "LEFT OUTER JOIN ";
				break;

				// Only INNER and LEFT_OUTER are supported; any other JoinType throws.
				default: throw new ArgumentOutOfRangeException("joinType", joinType, null);
			}
			var joinString = foreignAlias + ".[" + foreignTablePrimaryKey.Name + "]=" + hostAlias + ".[" + rel.RelData.RelationshipColumns.First().Name + "]" + Environment.NewLine;
			if(inverted)
			{
				return joinClause + " " + rel.InputData.HostInitializer.TableKey + " " + hostAliasClause + " ON " + joinString;
			}
			return joinClause + " " + rel.ForeignInitializer.TableKey + " " + foreignAliasClause + " ON " + joinString;
		}

		public override string BuildLeftOuterJoin(
			RelationshipResolver rel,
			string foreignAlias = "",
			string hostAlias = "",
			bool inverted = false,
			bool skipHostToJoinTable = false)
		{
			return this.BuildJoin( rel, JoinType.LEFT_OUTER, foreignAlias, hostAlias, inverted, skipHostToJoinTable );
		}

		/// <summary>
		/// Counts host rows whose link column equals the foreign entity's primary key, read from
		/// the foreign key property. A nonzero count means at least one host references that
		/// entity.
		/// </summary>
		public override bool DoesHostHaveRelationshipToForeignValue( RelationshipResolver rel, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity )
		{
			var hostTableForeignKeyColumn = rel.RelData.RelationshipColumns.First( );
			var foreignTablePrimaryKeyProperty = rel.ForeignInitializer.KeyPair.Key;
			var foreignEntityPrimaryKey = foreignTablePrimaryKeyProperty.GetValue( foreignEntity );
			var hostTable = rel.InputData.HostInitializer.TableKey;
			var sql = "SELECT COUNT(" + hostTableForeignKeyColumn.Name + ") FROM " + hostTable + " WHERE [" + hostTableForeignKeyColumn.Name + "]=@val";
			var countObj = DAL.Inline.GetScalar( connectionProvider, sql, "@val", foreignEntityPrimaryKey );
			var count = int.Parse( countObj.ToString( ) );
			return count != 0;
		}

		/// <summary>
		/// Renders as "&lt;host TableKey&gt;-&lt;link column&gt; =&gt; &lt;foreign TableKey&gt;",
		/// placing the column on the host side where it lives.
		/// </summary>
		public override string ToString( RelationshipResolver rel )
		{
			IEntityDBInitializer entityInitializer = rel.InputData.HostInitializer;
			string host = entityInitializer.TableKey;
			string foreign = rel.ForeignInitializer.TableKey;
			string relationshipSymbol = " => ";
			{
				host = host + "-" + rel.RelData.RelationshipColumns.First( ).Name;
			}
			return host + relationshipSymbol + foreign;
		}


		public override void AppendForeignInsertQueryElementsToHostInsert( RelationshipResolver resolver, IDatabaseEntity model, ref string insertColNames,
			ref string insertColValues,
			List<object> tempParms,
			List<string> addedCols,
			ref int paramCount )
		{
			// Only single-column foreign keys are handled; a composite-key foreign initializer
			// throws before anything is appended.
			if(resolver.RelData.ForeignInitializer.IsCompositeKey)
			{
				throw new NotImplementedException("Composite keys are not yet supported by Entity Mirror");
			}
			// relationship column to hold foreign key
			var relationshipColumn = resolver.RelData.RelationshipColumns.First();
			
			// The related object is cast to IDatabaseEntity for its ID. A null relationship value
			// writes a null link column.
			var related = resolver.GetRelationshipValue(model);

			// foreign key value in properties of model
			object fKey = related == null ? (object)DBNull.Value : ((IDatabaseEntity)related).ID;

			// construct some names for query
			var insertParamName = string.Format("{0}{1}", relationshipColumn.Name, paramCount);

			// build the strings which will be used to construct query in formatter
			addedCols.Add(relationshipColumn.Name);
			// The trailing ", " leaves the lists ready for further columns.
			insertColNames = insertColNames + (relationshipColumn.Name + ", ");
			insertColValues = insertColValues + ("@" + insertParamName + ", ");

			// add the value to the parameters collection
			tempParms.Add("@" + insertParamName);
			tempParms.Add(fKey);

			// We need to increment it by 1 for a param
			paramCount++;
		}

		/// <summary>
		/// Reads the link column from the host row and picks the foreign object with that ID.
		/// Convert.ToInt32 throws on DBNull, so a host row without a linked entity fails here. A
		/// row whose ID matches no foreign object fails at First.
		/// </summary>
		public override void AssignDataFromDataSet(
			RelationshipResolver relationshipResolver, IEntityModel hostEntity, DataRow hostEntityDataRow,
			DataSet dataSet, IEnumerable<object> foreignObjects )
		{
			string hostTableForeignKeyColumnName = relationshipResolver.RelData.RelationshipColumns.First( ).Name;
			var foreignID = Convert.ToInt32(hostEntityDataRow[hostTableForeignKeyColumnName]);
			var foreignEntity = foreignObjects.First( obj => ( (IEntityModel)obj ).ID == foreignID );
			relationshipResolver.SetRelationshipValue( hostEntity, foreignEntity );
		}

		/// <summary>
		/// Collection properties are rejected only after the full initialization has run.
		/// </summary>
		public override RelationshipTypeData Initialize( IRelationshipInputData inputData )
		{
			RelationshipTypeData initializedData = this.Initialize( inputData.HostInitializer, inputData.ForeignRelationshipPropertyType, inputData.ForeignAttribute, inputData.CustomTableAttribute, inputData.RelationshipName );
			if( inputData.IsCollection )
			{
				throw new ConstraintException( "This relationship type does not support a collection property." );
			}
			return initializedData;
		}

		/// <summary>
		///     Creates the initialization required to run this relationship type strategy
		/// </summary>
		/// <param name="entityInitializer">Initializer for host type</param>
		/// <param name="foreignRelationshipPropertyType">Type of the entity on the other side of relationship</param>
		/// <param name="foreignAttribute">ForeignAttribute this strategy is getting triggered for.</param>
		/// <param name="customForeignTable">Table attribute we want to use to attempt to generate an initializer for before the default method of checking the property</param>
		/// <param name="relationshipName">The name given to the ForeignAttritube</param>
		public override RelationshipTypeData Initialize( IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, ForeignAttribute foreignAttribute, TableAttribute customForeignTable, string relationshipName )
		{
			IEntityDBInitializer foreignInitializer;
			RelationshipQueries queries;
			var hostColumn = BuildOneToOne( entityInitializer, foreignRelationshipPropertyType, relationshipName, foreignAttribute, customForeignTable, entityInitializer.LanguageService, out foreignInitializer, out queries );

			// These flags describe the layout: the link column is in the host table, nothing is
			// added to the foreign table, and there is no junction table.
			const bool hasForeignColumnsInHostTable = true;
			const bool hasHostColumnsInForeignTable = false;
			const bool hasJunctionTable = false;
			const JunctionTableDefinition junctionTable = null;
			return new DefaultRelationshipData
			       {
				       Queries = queries,
                       RelationshipColumns = new List<ColumnAttribute>(){hostColumn},
				       HasForeignColumnsInHostTable = hasForeignColumnsInHostTable,
				       HasHostColumnsInForeignTable = hasHostColumnsInForeignTable,
				       HasJunctionTable = hasJunctionTable,
				       JunctionTable = junctionTable,
				       ForeignInitializer = foreignInitializer
			       };
		}
		/// <summary>
		/// Forwards to the overload below with a null recursion shield.
		/// </summary>
		[Obsolete]
		public override Dictionary<int, List<object>> InstanceForeignRelationships( RelationshipResolver rel, IStorageContext dbContext, bool populateAdditionalCollections,
			DbTransaction transaction, int id )
		{
			return this.InstanceForeignRelationships( rel, dbContext, populateAdditionalCollections, null, transaction, id );
		}


		public override Dictionary<int, List<object>> InstanceForeignRelationships(
			RelationshipResolver rel, IStorageContext dbContext, bool populateAdditionalCollections,
			IRelationshipRecursionShield recursionShield,
			DbTransaction transaction, int id )
		{
			var result = new Dictionary<int, List<object>>( );
			return result;
		}

		public override CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host, CustomEntity foreign, CustomEntityRelationshipType relationshipType)
		{
		    throw new NotImplementedException();
		}
	}
}
