/*
 * Maps a one-to-one relationship whose link column lives on the foreign entity's table and holds
 * the host's primary key. Initialize checks the ForeignAttribute, then BuildOneToManyLeaf picks or
 * creates the foreign table and passes control to BuildLeaf. BuildLeaf registers the link column
 * on the foreign initializer and builds the guarded SQL scripts that add or drop that column and
 * its foreign key. The resulting DefaultRelationshipData, with one relationship column and no
 * junction table, is what the join builders, the loaders and the existence check later read
 * through RelationshipResolver.RelData. Loading queries the foreign set by the link column and
 * matches each result back to its host through the leaf key property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// Declares no instance fields of its own, so every per-relationship value arrives through a
	/// RelationshipResolver or through the Initialize arguments.
	/// </summary>
	public class OneToOneIDInForeignStrategy : RelationshipTypeStrategy
	{
		public const string ATTRIBUTE_TAG = "3FE39F68-295D-42A1-BF08-8FE7CE371705";


		protected override RelationshipTypeData CreateRelationshipData( )
		{
			return new DefaultRelationshipData( );
		}

		internal OneToOneIDInForeignStrategy( )
		{
		}

		public override string BuildInnerJoin(
			RelationshipResolver rel, string
			foreignAlias = "",
			string hostAlias = "",
			bool inverted = false,
			bool skipHostToJoinTable = false)
		{
			return this.BuildJoin( rel, JoinType.INNER, foreignAlias, hostAlias, inverted, skipHostToJoinTable );
		}


		/// <summary>
		/// Produces one JOIN line whose ON clause equates the foreign table's relationship column
		/// with the host's primary key. A given alias is written as an AS clause and is bracketed
		/// for the ON side; an empty alias falls back to the initializer's TableKey. Example:
		/// foreignAlias "f" and no host alias give "INNER JOIN  &lt;foreign TableKey&gt; AS f ON
		/// [f].[&lt;link column&gt;]=&lt;host TableKey&gt;.[&lt;host key&gt;]".
		/// </summary>
		public override string BuildJoin(
			RelationshipResolver rel,
			JoinType joinType = JoinType.INNER,
			string foreignAlias = "",
			string hostAlias = "",
			bool inverted = false,
			bool skipHostToJoinTable = false )
		{
			TableAttribute foreignTable = rel.ForeignInitializer.Table;
			ColumnAttribute foreignTablePrimaryKey = rel.ForeignInitializer.KeyPair.Value;
			TableAttribute hostTable = rel.InputData.HostInitializer.Table;
			string foreignAliasClause = "";
			if( !foreignAlias.IsNullOrEmpty( ) )
			{
				foreignAliasClause = "AS " + foreignAlias;
				foreignAlias = "[" + foreignAlias + "]";
			}
			else
			{
				foreignAlias = rel.ForeignInitializer.TableKey;
			}
			string hostAliasClause = "";
			if( !hostAlias.IsNullOrEmpty( ) )
			{
				hostAliasClause = "AS " + hostAlias;
				hostAlias = "[" + hostAlias + "]";
			}
			else
			{
				hostAlias = rel.InputData.HostInitializer.TableKey;
			}
			string joinClause = "";
			switch( joinType )
			{
				case JoinType.INNER:
				joinClause = "INNER JOIN ";
				break;

				case JoinType.LEFT_OUTER:
				joinClause = "LEFT OUTER JOIN ";
				break;

				// Only INNER and LEFT_OUTER are supported; any other JoinType throws before any
				// SQL is built.
				default: throw new ArgumentOutOfRangeException( "joinType", joinType, null );
			}
			// Inverted joins the host table into a query that already starts from the foreign
			// side. The ON condition stays the same; only the joined table and its alias clause
			// change.
			if( inverted )
			{
				return joinClause + " " + rel.InputData.HostInitializer.TableKey + " " + hostAliasClause +
				       " ON " + foreignAlias + ".[" +
				       rel.RelData.RelationshipColumns.First( ).Name + "]=" + hostAlias +
				       ".[" + rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
			}
			return joinClause + " " + rel.ForeignInitializer.TableKey + " " + foreignAliasClause + " ON " + foreignAlias + ".[" +
			       rel.RelData.RelationshipColumns.First( ).Name + "]=" + hostAlias +
			       ".[" + rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
		}


		/// <summary>
		/// Does the shared work for Initialize. It returns the Int column created on the foreign
		/// table and, through the out parameters, the foreign initializer and the SQL scripts for
		/// this relationship.
		/// </summary>
		private ColumnAttribute BuildLeaf(
			IEntityDBInitializer entityInitializer,
			Type foreignRelationshipPropertyType,
			string relationshipName,
			ForeignAttribute foreignAttribute, bool isOneToMany,
			TableAttribute customForeignTable,
			out IEntityDBInitializer foreignInitializer,
			out RelationshipQueries queries )
		{
			TableAttribute hostTable = entityInitializer.Table;
			var hostTablePrimaryKey = entityInitializer.KeyPair.Value;
			var foreignType = foreignRelationshipPropertyType;
			//Create the column which will reside on the foreign table that refrences the host table....a simple fk column.    
			foreignInitializer = EntityDBInitializer.GetOrCreate( foreignType, entityInitializer.LanguageService, null, customForeignTable );
			TableAttribute foreignTable = foreignInitializer.Table;
			ColumnAttribute foreignColumnToCreate;
			if( foreignAttribute.OneToOneForeignColumnName.IsNullOrEmpty( ) )
			{
				//We can not know for sure if the other side has ID as it's primary key...
				foreignColumnToCreate = new ColumnAttribute( foreignTable.Name + "ID", SqlDbType.Int );
				throw new NotImplementedException( );
			}
			else
			{
				// A configured OneToOneForeignColumnName becomes the name of the Int link column
				// on the foreign table.
				foreignColumnToCreate = new ColumnAttribute( foreignAttribute.OneToOneForeignColumnName, SqlDbType.Int );
			}

			//Everything should handle automatically..register the relationship
			var willForeignTableAllowNullForeignKey = true;
			//Do not create additional membership on initializer on which AddHostRelationShipMemberShip was called.


			if( !foreignInitializer.HasHostRelationshipMembership( entityInitializer ) )
			{
				// Registers the link column on the foreign initializer as belonging to this host.
				// The HasHostRelationshipMembership guard keeps a repeated initialization from
				// adding the same membership twice.
				foreignInitializer.AddHostRelationshipMembership( relationshipName, foreignColumnToCreate, entityInitializer );
			}

			// Maps the foreign type's property named by LeafKeyPropertyName to the link column. If
			// the property is missing, or if it is already mapped, ColumnAttributes is left
			// unchanged.
			if( !foreignAttribute.LeafKeyPropertyName.IsNullOrEmpty( ) )
			{
				PropertyInfo foreignTableLeafKeyProperty = foreignType.GetRuntimeProperty(foreignAttribute.LeafKeyPropertyName);
				if( foreignTableLeafKeyProperty != null )
				{
					if( !foreignInitializer.ColumnAttributes.ContainsKey( foreignTableLeafKeyProperty ) )
					{
						foreignInitializer.ColumnAttributes.Add( foreignTableLeafKeyProperty, foreignColumnToCreate );
					}
				}
			}

			string dropKeyStatement;
			string key;
			string foreignKeyStatement;
			string foreignKey;
			// The foreign key goes from the foreign table's link column to the host's primary key,
			// with the null-allowance flag set to true. Of the out values, only dropKeyStatement
			// is used below, together with the returned add statement.
			string alterTableAddStatement = entityInitializer.LanguageService.CreateForeignKey( foreignTable, foreignColumnToCreate, hostTable, hostTablePrimaryKey, willForeignTableAllowNullForeignKey, out dropKeyStatement, out key, out foreignKeyStatement, out foreignKey );
			// Skipped while the foreign initializer is already initializing, so re-entering it
			// does not start a second initialization. It runs after the membership and column
			// mapping above have been added.
			if( !foreignInitializer.IsInitializing )
			{
				foreignInitializer.EnsureInitialized( );
			}

			var alterTableAddColumn = entityInitializer.LanguageService.CreateAlterTableAddColumn( foreignTable, foreignColumnToCreate, CustomTypeHelper.GetDefaultValue( foreignColumnToCreate.Type ) );
			// Probe script that returns 1 when the link column exists on the foreign table and 0
			// otherwise. It matches on schema, table and column name through
			// INFORMATION_SCHEMA.COLUMNS.
			var alterTableColumnExists = "IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTable.Schema + "' AND Table_Name='" + foreignTable.Name + "' AND Column_Name='" + foreignColumnToCreate.Name +
			                      @"')
                                    BEGIN
                                       SELECT 1
                                    END
                                 ELSE
                                    BEGIN
                                       SELECT 0 
                                    END";
			var alterTableGetColumn = "IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTable.Schema + "' AND Table_Name='" + foreignTable.Name + "' AND Column_Name='" + foreignColumnToCreate.Name +
			                          @"')
                                    BEGIN
                                       SELECT 1
                                    END
                                 ELSE
                                    BEGIN
                                       SELECT 0 
                                    END";
			string alterTableDropDefaultConstraintStatement = entityInitializer.LanguageService.DropDefaultConstraintOnColumn( foreignTable, foreignColumnToCreate );
			// Drop script that removes the column's default constraint first, since SQL Server
			// will not drop a column that still has one. It then drops the column, but only if the
			// column exists.
			var alterTableDropStatement = @"

               " + alterTableDropDefaultConstraintStatement + @"
               IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTable.Schema +
			                              "' AND Table_Name='" + foreignTable.Name +
			                              "' AND Column_Name='" + foreignColumnToCreate.Name + @"')
                                    BEGIN
                                       ALTER TABLE [" + foreignTable.Schema + "].[" + foreignTable.Name + "] DROP COLUMN " + foreignColumnToCreate.Name + @"
                                    END";
			// Add script: the column, plus the foreign key when CreateForeignKey is set.
			var alterTableAddLeafStatement = alterTableAddColumn + Environment.NewLine;
			if( foreignAttribute.CreateForeignKey )
			{
				alterTableAddLeafStatement = alterTableAddLeafStatement + alterTableAddStatement + Environment.NewLine;
			}
			// The add script is wrapped in IF NOT EXISTS, so running it against a table that
			// already has the column does nothing.
			alterTableAddLeafStatement = @"IF NOT EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTable.Schema +
			                             "' AND Table_Name='" + foreignTable.Name +
			                             "' AND Column_Name='" + foreignColumnToCreate.Name + @"')
                                    BEGIN
                                       " +
			                             alterTableAddLeafStatement + @"
                                    END";
			// Teardown drops the foreign key before the column, because a column referenced by a
			// constraint cannot be dropped.
			var alterTableStatement = dropKeyStatement + Environment.NewLine + alterTableDropStatement + Environment.NewLine;
			// The whole teardown block runs only while the column exists.
			alterTableStatement = "IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTable.Schema +
			                      "' AND Table_Name='" + foreignTable.Name +
			                      "' AND Column_Name='" + foreignColumnToCreate.Name + @"')
                                    BEGIN
                                       " +
			                      alterTableStatement + @"
                                    END";
			// Name identifying these queries. Example: host dbo.Order, relationship Invoice and
			// foreign dbo.Invoice give "dbo_Order_Invoice_JunctionedWith_dbo_Invoice".
			string relationshipQueryName = hostTable.Schema + "_" + hostTable.Name + "_" + relationshipName + "_JunctionedWith_" + foreignTable.Schema + "_" +
			                               foreignTable.Name;
			// Argument order is teardown script, add script, name, then the two column probes.
			queries = new RelationshipQueries( alterTableStatement, alterTableAddLeafStatement, relationshipQueryName, alterTableGetColumn, alterTableColumnExists );
			return foreignColumnToCreate;
		}

		public override string BuildLeftOuterJoin(
			RelationshipResolver rel,
			string foreignAlias = "",
			string hostAlias = "",
			bool inverted = false,
			bool skipHostToJoinTable = false )
		{
			return this.BuildJoin( rel, JoinType.LEFT_OUTER, foreignAlias, hostAlias, inverted, skipHostToJoinTable );
		}

		/// <summary>
		/// Chooses the foreign table before delegating to BuildLeaf. An explicit customForeignTable
		/// wins. Otherwise, a foreign type without its own TableAttribute gets a created table
		/// named host table + "_" + relationshipName in the host schema (Order and Notes give
		/// Order_Notes). That table has no custom-fields or settings tables and copies the host's
		/// IsDataCollectEditable. A foreign type that carries a TableAttribute keeps null here,
		/// which leaves the choice to GetOrCreate.
		/// </summary>
		private ColumnAttribute BuildOneToManyLeaf( IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, string relationshipName,
			ForeignAttribute foreignAttribute,
			TableAttribute customForeignTable,
			out IEntityDBInitializer foreignInitializer,
			out RelationshipQueries queries )
		{
			var isOneToMany = true;
			if( customForeignTable == null )
			{
				if( foreignRelationshipPropertyType.GetTypeInfo( ).GetCustomAttribute<TableAttribute>( ) == null )
				{
					customForeignTable = new TableAttribute( entityInitializer.Table.Name + "_" + relationshipName, entityInitializer.Table.Schema )
					{
						IncludeCustomFieldsTable = false,
						IncludeSettingsTable = false,
						IsDataCollectEditable = entityInitializer.Table.IsDataCollectEditable
					};
				}
			}
			return this.BuildLeaf( entityInitializer, foreignRelationshipPropertyType, relationshipName, foreignAttribute, isOneToMany, customForeignTable, out foreignInitializer, out queries );
		}

		/// <summary>
		/// Adds nothing to the host INSERT, because this relationship's link column lives in the
		/// foreign table and not in the host table.
		/// </summary>
		public override void AppendForeignInsertQueryElementsToHostInsert( RelationshipResolver resolver, IDatabaseEntity model, ref string insertColNames,
			ref string insertColValues,
			List<object> tempParms,
			List<string> addedCols,
			ref int paramCount )
		{
		}

		/// <summary>
		/// Finds the foreign object whose leaf key property equals the host's ID and stores it on
		/// the host. The property value is cast to int, so the leaf key must hold an int. First
		/// throws when no foreign object matches; with several matches, the first in sequence wins.
		/// </summary>
		public override void AssignDataFromDataSet(
			RelationshipResolver relationshipResolver, IEntityModel hostEntity, DataRow hostEntityDataRow,
			DataSet dataSet, IEnumerable<object> foreignObjects )
		{
			string hostEntityForeignKeyLeafPropertyName = relationshipResolver.InputData.ForeignAttribute.LeafKeyPropertyName;
			PropertyInfo hostEntityForeignKeyProperty = relationshipResolver.InputData.ForeignRelationshipPropertyType.GetRuntimeProperty( hostEntityForeignKeyLeafPropertyName );
			var foreignEntity = foreignObjects.First( obj => (int)hostEntityForeignKeyProperty.GetValue( obj ) == hostEntity.ID );
			relationshipResolver.SetRelationshipValue( hostEntity, foreignEntity );
		}


		/// <summary>
		/// The collection check runs only after the full initialization, so a rejected collection
		/// property has already gone through BuildLeaf's registration on the foreign initializer.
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
			// LeafKeyPropertyName is required because AssignDataFromDataSet reads it to match
			// foreign rows back to their hosts. Without it, configuration fails immediately.
			if( foreignAttribute.LeafKeyPropertyName.IsNullOrEmpty( ) )
			{
				var noLeafKeyError = "When using OneToOneIDInForeignStrategy relationship the LeafKeyPropertyName must be specified.";
				throw new EntityConfigurationException( noLeafKeyError );
			}
			IEntityDBInitializer foreignInitializer;
			RelationshipQueries queries;
            // The one-to-one case reuses the one-to-many leaf path, so a foreign type without a
            // TableAttribute gets the created host_relationship table.
            ColumnAttribute oneToOneForeignColumn = this.BuildOneToManyLeaf( entityInitializer, foreignRelationshipPropertyType, relationshipName, foreignAttribute, customForeignTable, out foreignInitializer, out queries );

			// These flags describe the layout: the link column is in the foreign table, nothing is
			// added to the host table, and there is no junction table.
			const bool hasForeignColumnsInHostTable = false;
			const bool hasHostColumnsInForeignTable = true;
			const bool hasJunctionTable = false;
			const JunctionTableDefinition junctionTable = null;


			return new DefaultRelationshipData
			{ Queries = queries,
                RelationshipColumns = new List<ColumnAttribute>(){ oneToOneForeignColumn },
				HasForeignColumnsInHostTable = hasForeignColumnsInHostTable, 
				HasHostColumnsInForeignTable = hasHostColumnsInForeignTable, 
				HasJunctionTable = hasJunctionTable, 
				JunctionTable = junctionTable,
				ForeignInitializer = foreignInitializer };
		}

		/// <summary>
		/// Renders as "&lt;host TableKey&gt; =&gt; &lt;link column&gt;-&lt;foreign TableKey&gt;",
		/// placing the column on the foreign side because it lives there.
		/// </summary>
		public override string ToString( RelationshipResolver rel )
		{
			IEntityDBInitializer entityInitializer = rel.InputData.HostInitializer;
			string host = entityInitializer.TableKey;
			string foreign = rel.ForeignInitializer.TableKey;
			string relationshipSymbol = " => ";
			{
				foreign = rel.RelData.RelationshipColumns.First( ).Name + "-" + foreign;
			}
			return host + relationshipSymbol + foreign;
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


		/// <summary>
		/// Loads every foreign entity whose link column equals id through the foreign DBSet, and
		/// returns them under that id as the only dictionary key. The id is written directly into
		/// the where clause as "&lt;column&gt;=&lt;id&gt;", for example OrderID=42.
		/// </summary>
		public override Dictionary<int, List<object>> InstanceForeignRelationships(
			RelationshipResolver rel, IStorageContext dbContext, bool populateAdditionalCollections,
			IRelationshipRecursionShield recursionShield,
			DbTransaction transaction, int id )
		{
			var result = new Dictionary<int, List<object>>( );
			var foreignSet = dbContext.GetDBSetInternal( rel.InputData.ForeignRelationshipPropertyType, rel.ForeignInitializer );
			// If no DBSet is registered for the foreign type on this context, the load ends with
			// an exception naming both types.
			if( foreignSet == null )
				throw new NotImplementedException( "Failed to find DBSet for: " + rel.InputData.ForeignRelationshipPropertyType.FullName + " on initializer " +
				                                   rel.ForeignInitializer.Type.FullName );


			var relationshipWhere = string.Format( "{0}={1}", rel.RelData.RelationshipColumns.First( ).Name, id );
			var foreignEntities = new List<object>( );
			foreach( var foreignEntity in (List<object>)foreignSet.Retrieve( relationshipWhere, new List<object>( ), transaction ) )
			{
				foreignEntities.Add( foreignEntity );
			}
			result.Add( id, foreignEntities );
			return result;
		}

		/// <summary>
		/// The host key lives in the foreign table, so the foreign record belongs to a host when
		/// its relationship column is set.
		/// </summary>
		public override bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver rel, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
		{
		    var relationshipColumn = rel.RelData.RelationshipColumns.First();
		    var foreignTable = rel.ForeignInitializer.Table;
		    var foreignKey = rel.ForeignInitializer.KeyPair.Value;
		    // Counts foreign-table rows whose primary key matches the given entity's ID and whose
		    // link column is non-null. Any count other than 0 means the entity is linked to some
		    // host, not necessarily a particular one.
		    var query = "SELECT COUNT(*) FROM [" + foreignTable.Schema + "].[" + foreignTable.Name + "] WHERE [" + foreignKey.Name + "]=@val AND [" + relationshipColumn.Name + "] IS NOT NULL";
		    var retVal = DAL.Inline.GetScalar(connectionProvider, query, "@val", foreignEntity.ID);
		    return int.Parse(retVal.ToString()) != 0;
		}

		public override CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host, CustomEntity foreign, CustomEntityRelationshipType relationshipType)
		{
		    throw new NotImplementedException();
		}
	}
}
