/*
 * Describes a relationship where the host table holds the foreign entity's ID in one integer
 * column. Initialization builds the guarded SQL that adds that column, with an optional foreign
 * key, and the matching guarded drop SQL. It also records the column as the relationship's single
 * column in DefaultRelationshipData. Join building, the existence check, data-set assignment and
 * insert building all read that column back through the resolver's
 * RelData.RelationshipColumns.First(). Because the link lives entirely in the host row, loading
 * foreign collections returns nothing. The insert step adds the foreign ID as one more parameter
 * of the host INSERT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// The foreign object's ID is stored in a column of the host table
    /// </summary>
    public class OneToManyIDInHostStrategy : RelationshipTypeStrategy
    {
        public const string ATTRIBUTE_TAG = "E1A09AE8-FE26-44FE-A0C4-1B6F322A9051";

        protected override RelationshipTypeData CreateRelationshipData()
        {
            return new DefaultRelationshipData();
        }

        internal OneToManyIDInHostStrategy()
        {

        }

        /// <summary>
        /// Builds the host column, makes sure the foreign type's initializer has run, and returns
        /// the column. Through out parameters it also returns the create and drop scripts, a
        /// relationship name and the RelationshipQueries built from them. The foreign initializer
        /// has to be initialized first, because its Table and KeyPair supply the target of the
        /// foreign key and the names.
        /// </summary>
        private static ColumnAttribute BuildOneToOne(IEntityDBInitializer entityInitializer, string relationshipName,
            ForeignAttribute foreignAttribute, TableAttribute customForeignTable, ISQLLanguageService languageService,
            Type foreignRelationshipPropertyType, out string initializeQuery, out string dropQuery, out string name, out IEntityDBInitializer foreignInitializer, out RelationshipQueries queries)
        {
            var hostTable = entityInitializer.Table;
            var hostKeyColumn = entityInitializer.KeyPair.Value;

            ColumnAttribute hostColumn;
            // With no explicit column name, the name is the relationship name plus "ID":
            // relationship "Owner" gives column "OwnerID", typed int.
            if (foreignAttribute.OneToOneForeignColumnName.IsNullOrEmpty())
                hostColumn = new ColumnAttribute(relationshipName + "ID", SqlDbType.Int);
            else
                hostColumn = new ColumnAttribute(foreignAttribute.OneToOneForeignColumnName, SqlDbType.Int);

			foreignInitializer = EntityDBInitializer.GetOrCreate(foreignRelationshipPropertyType, languageService, null, customForeignTable);

            // Initialization only starts when the foreign initializer is neither initialized nor
            // in progress. A relationship that leads back to a type still being set up therefore
            // does not start that setup a second time.
            if (!foreignInitializer.IsInitializing && !foreignInitializer.IsInitialized)
            {
                foreignInitializer.EnsureInitialized();
            }

            var foreignKeyColumn = foreignInitializer.KeyPair.Value;
            var foreignTable = foreignInitializer.Table;

            var alterTable =
                languageService.CreateColumnDefinition(hostColumn);

            var dropAddColumn =
                languageService.DropDefaultConstraintOnColumn(hostTable, hostColumn);
                      

            var alterTable2 =
                entityInitializer.LanguageService.CreateAlterTableAddColumn(hostTable, hostColumn, 
                CustomTypeHelper.GetDefaultValue(hostColumn.Type));


            // Drops the column's default constraint before the column itself. The ALTER TABLE that
            // added the column supplied a default value, so a default constraint may be attached
            // to it.
            var dropStatement = @"BEGIN
                                       " + dropAddColumn + @"
                                       ALTER TABLE [" + hostTable.Schema + "].[" + 
                                       hostTable.Name + "] DROP COLUMN " + hostColumn.Name + @"
                                    END";

            // The relationship name joins host schema, table and column with foreign schema, table
            // and key column. Example: dbo_Order_OwnerID_ForeignRelationship_dbo_Person_ID.
            name = hostTable.Schema + "_" + hostTable.Name + "_" + hostColumn.Name + "_ForeignRelationship_" + foreignTable.Schema + "_" + foreignTable.Name + "_" + foreignKeyColumn.Name;
            var fkName = "FK_" + hostTable.Schema + "_" + hostTable.Name + "_" + hostColumn.Name + "_References_" + foreignTable.Schema + "_" + foreignTable.Name + "_" + foreignKeyColumn.Name;

            // SQL SERVER: identifiers => maximum 128 characters
            if (fkName.Length > 128) fkName = "FK_" + hostTable.Name + "_" + hostColumn.Name + "_Ref_" + foreignTable.Name + "_" + foreignKeyColumn.Name;

            // Second fallback, applied only if the shortened name is still over 128 characters: it
            // keeps just the first three characters of the foreign table name.
            if (fkName.Length > 128) fkName = "FK_" + hostTable.Name + "_" + hostColumn.Name + "_Ref_" + foreignTable.Name.Substring(0, 3) + "_" + foreignKeyColumn.Name;

            // IF STILL TOO LONG THEN ERROR
            if (fkName.Length > 128) throw new Exception("Foreign key '" + fkName + "' length too long.");

			string fkIndexName, fkIndex, fkOnDelete;
			// The language service writes the constraint SQL. Its out values fkOnDelete,
			// fkIndexName and fkIndex are used later in the drop script and in
			// RelationshipQueries.
			var addConstraint = languageService.CreateForeignKey(hostTable, hostColumn, foreignTable, foreignKeyColumn,
			    false, out fkOnDelete, out fkName, out fkIndexName, out fkIndex);


            initializeQuery = alterTable2 + Environment.NewLine;
            // The column is always added, but the foreign key constraint is only added when the
            // attribute asks for it.
            if (foreignAttribute.CreateForeignKey)
            {
                initializeQuery = initializeQuery + addConstraint;
            }

            // The whole create script sits inside a check on INFORMATION_SCHEMA.COLUMNS, so it
            // does nothing when the column already exists. This makes it safe to run the script
            // again.
            initializeQuery = @"IF NOT EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + hostTable.Schema + @"' AND Table_Name='" + hostTable.Name + @"' AND Column_Name='" + hostColumn.Name + @"')
                                    BEGIN
                                       " + initializeQuery + @"
                                    END";

            // fkOnDelete comes first so that whatever it removes is gone before the default
            // constraint and the column are dropped. The drop script only runs while the column
            // still exists.
            dropQuery = fkOnDelete + Environment.NewLine + dropStatement;
            dropQuery = @"IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + hostTable.Schema + @"' AND Table_Name='" + hostTable.Name + @"' AND Column_Name='" + hostColumn.Name + @"')
                                    BEGIN
                                       " + dropQuery + @"
                                    END";

            queries = new RelationshipQueries(dropQuery, initializeQuery, name, fkIndexName, fkIndex);

            return hostColumn;
        }

        public override string BuildInnerJoin(RelationshipResolver rel, string foreignAlias = "",
            string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.InnerJoin, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        /// <summary>
        /// Returns one JOIN clause whose ON condition matches the foreign key column to the host's
        /// relationship column. skipHostToJoinTable has no effect here because no junction table
        /// exists.
        /// </summary>
        public override string BuildJoin(RelationshipResolver rel, JoinType joinType = JoinType.InnerJoin,
            string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            var foreignTable = rel.ForeignInitializer.Table;
            var foreignKeyColumn = rel.ForeignInitializer.KeyPair.Value;
            var hostTable = rel.InputData.HostInitializer.Table;

            var aliasedTableText = "";

            // A given alias becomes "AS alias" after the table and "[alias]" in the ON condition.
            // With no alias, the table's TableKey is used to qualify columns.
            if (!foreignAlias.IsNullOrEmpty())
            {
                aliasedTableText = "AS " + foreignAlias;
                foreignAlias = "[" + foreignAlias + "]";
            }
            else
            {
                foreignAlias = rel.ForeignInitializer.TableKey;
            }


			var hostAliasedTableText = "";

            if (!hostAlias.IsNullOrEmpty())
            {
                hostAliasedTableText = "AS " + hostAlias;
                hostAlias = "[" + hostAlias + "]";
            }
            else
            {
                hostAlias = rel.InputData.HostInitializer.TableKey;
            }

            
		

			string joinText;

			switch (joinType)
			{
				case JoinType.InnerJoin:
					joinText = "INNER JOIN ";
					break;
				case JoinType.LeftOuterJoin:
					joinText = "LEFT OUTER JOIN ";
					break;
				default:
					throw new ArgumentOutOfRangeException("joinType", joinType, null);
			}

			// Example, with aliases "p" and "o", foreign key ID and host column OwnerID:
			// [p].[ID]=[o].[OwnerID] followed by a newline.
			var colJoin = foreignAlias + ".[" + foreignKeyColumn.Name + "]=" + hostAlias + ".[" +
                          rel.RelData.RelationshipColumns.First().Name + "]" +
                          Environment.NewLine;

            // Inverted joins the host table, with the host alias text, onto a query that already
            // has the foreign table. Otherwise the foreign table is joined onto the host. The ON
            // condition is the same in both cases.
            if (inverted)
            {            
                return joinText + " " + rel.InputData.HostInitializer.TableKey + " " + hostAliasedTableText+" ON " + colJoin;
            }
            else
            {               
                return joinText + " " + rel.ForeignInitializer.TableKey + " " + aliasedTableText + " ON " + colJoin;
            }
        }

        public override string BuildLeftOuterJoin(RelationshipResolver rel, string foreignAlias = "",
            string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.LeftOuterJoin, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        /// <summary>
        /// Reads the key value from the foreign entity and counts the host rows whose relationship
        /// column equals it. Any count above zero means some host references that entity.
        /// </summary>
        public override bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver rel, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            var foreignHostColumn = rel.RelData.RelationshipColumns.First();


            var foreignKeyProperty = rel.ForeignInitializer.KeyPair.Key;
            var foreignKeyValue = foreignKeyProperty.GetValue(foreignEntity);

            
            var hostTable = rel.InputData.HostInitializer.Table;
            // COUNT over the column counts only non-null values. The value is passed as the
            // parameter @val and is not written into the SQL text.
            var query = "SELECT COUNT(" + foreignHostColumn.Name + ") FROM ["+hostTable.Schema+"].[" + hostTable.Name + "] WHERE ["+foreignHostColumn.Name+"]=@val";
            var retVal = DAL.Inline.GetScalar(connectionProvider, query, "@val", foreignKeyValue);

            // The scalar is turned into text and parsed, so the provider's numeric type does not
            // matter as long as it prints as an integer.
            var retValInt = int.Parse(retVal.ToString());

            return retValInt != 0;
        }

        public override string ToString(RelationshipResolver rel)
        {
            var hostText = rel.InputData.HostInitializer.TableKey;
            var foreignText = rel.ForeignInitializer.TableKey;

            hostText = hostText + "-" + rel.RelData.RelationshipColumns.First().Name;
            
            return hostText + " => " + foreignText;
        }

        /// <summary>
        /// Builds the relationship data first and only then rejects collection properties. By the
        /// time the exception is thrown, the foreign initializer has already been created or
        /// initialized.
        /// </summary>
        public override RelationshipTypeData Initialize(IRelationshipInputData inputData)
        {
            var val = Initialize(
                inputData.HostInitializer,
                inputData.ForeignRelationshipPropertyType,
                inputData.ForeignAttribute,
                inputData.CustomTableAttribute,
                inputData.RelationshipName);

            if (inputData.IsCollection)
                throw new ConstraintException("This relationship type does not support a collection property.");


            return val;
        }

        /// <summary>
        /// Turns the results of BuildOneToOne into relationship data. The host column becomes the
        /// only entry in RelationshipColumns, which the other methods read with First().
        /// </summary>
        public override RelationshipTypeData Initialize(IEntityDBInitializer entityInitializer,
            Type foreignRelationshipPropertyType, ForeignAttribute foreignAttribute,
            TableAttribute customForeignTable, string inputDataRelationshipName)
        {
            RelationshipQueries queries;
			
            var hostColumn = BuildOneToOne(entityInitializer, inputDataRelationshipName, foreignAttribute, customForeignTable, 
                    entityInitializer.LanguageService, foreignRelationshipPropertyType, 
                    out string initQuery, out string dropQuery, out string name, out IEntityDBInitializer foreignInitializer, out queries);


            // Only the host table carries relationship columns; this strategy has no columns in
            // the foreign table and no junction table.
            var hasForeignColumnsInHostTable = true;
            var hasHostColumnsInForeignTable = false;
            var hasJunctionTable = false;
            JunctionTableDefinition junctionTable = null;


            return new DefaultRelationshipData()
            {
                Queries = queries,
                HasForeignColumnsInHostTable = hasForeignColumnsInHostTable,
                HasHostColumnsInForeignTable = hasHostColumnsInForeignTable,
                HasJunctionTable = hasJunctionTable,
                JunctionTable = junctionTable,
                ForeignInitializer = foreignInitializer,
                RelationshipColumns = new List<ColumnAttribute>() { hostColumn }
            };
        }

		[Obsolete]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel, 
			IStorageContext dbContext, bool populateAdditionalCollections, System.Data.Common.DbTransaction transaction, int id)
		{
		    // The obsolete overload passes a null recursion shield to the current overload.
		    return InstanceForeignRelationships(rel, dbContext, populateAdditionalCollections, null, transaction, id);
        }

        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel,
            IStorageContext dbContext, bool populateAdditionalCollections, IRelationshipRecursionShield recursionShield,
            System.Data.Common.DbTransaction transaction, int id)
        {
            // this stragegy returns nothing because the relationship is based entirely on a column in the host table.
            var retval = new Dictionary<int, List<object>>();
            return retval;
        }

        public override CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host, CustomEntity foreign,  CustomEntityRelationshipType relationshipType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the foreign ID from the host row's relationship column and sets the matching
        /// object from foreignObjects as the relationship value. First throws if no object has that
        /// ID, and Convert.ToInt32 fails on a value that cannot be converted.
        /// </summary>
        public override void AssignDataFromDataSet(RelationshipResolver relationshipResolver, IEntityModel hostEntity, DataRow hostEntityDataRow,
            DataSet dataSet, IEnumerable<object> foreignObjects)
        {
            string colName = relationshipResolver.RelData.RelationshipColumns.First().Name;

            var foreignID = Convert.ToInt32(hostEntityDataRow[colName]);

            var foreignObj = foreignObjects.First(obj => ((IEntityModel)obj).ID == foreignID); 

            relationshipResolver.SetRelationshipValue(hostEntity, foreignObj);

        }

        /// <summary>
        /// Adds the relationship column and a named parameter holding the foreign entity's ID to
        /// the host INSERT being built. The referenced entity must already have its ID, because
        /// keyVal is read from it here.
        /// </summary>
        public override void AppendForeignInsertQueryElementsToHostInsert(RelationshipResolver resolver, IDatabaseEntity model, 
            ref string insertColNames, ref string insertColValues,
            List<object> tempParms, List<string> addedCols, ref int paramCount)
        {
            //add foreign key value to the host table.

            if (resolver.RelData.ForeignInitializer.IsCompositeKey)
                throw new NotImplementedException("Composite keys are not yet supported by Entity Mirror");

            string colName = resolver.RelData.RelationshipColumns.First().Name;

            var foreignVal = (IDatabaseEntity) resolver.GetRelationshipValue(model);

            var keyVal = foreignVal.ID ;

            // The parameter name is the column name plus the running counter. Example: column
            // OwnerID with paramCount 3 gives @OwnerID3; the method appends "OwnerID, " and
            // "@OwnerID3, ", and the counter becomes 4.
            string parmName = string.Format("{0}{1}", colName, paramCount);

            addedCols.Add(colName);
            insertColNames += colName + ", ";
            insertColValues += "@" + parmName + ", ";

            // tempParms holds name and value in pairs: the parameter name, then its value.
            tempParms.Add("@" + parmName);
            tempParms.Add(keyVal);

            // iterate counter to ensure variable names remain unique.
            paramCount++;
        }

    }
}
