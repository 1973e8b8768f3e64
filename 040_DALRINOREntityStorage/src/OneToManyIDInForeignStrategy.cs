/*
 * Maps a one-to-many relationship in which the host's integer key is stored as a column in the
 * foreign table, not in the host table or a junction table. Initialize rejects a ForeignAttribute
 * with no LeafKeyPropertyName, then BuildOneToManyLeaf picks or builds the foreign table and
 * BuildLeaf registers the host key column on the foreign initializer and assembles the SQL scripts
 * that add or drop that column and its foreign key. The resulting DefaultRelationshipData holds
 * exactly one relationship column. BuildJoin, ToString, InstanceForeignRelationships and
 * DoesHostHaveRelationshipToForeignValue read it through RelationshipColumns.First(), so
 * Initialize must have produced that data before they run. AssignDataFromDataSet links loaded
 * foreign objects to a host by comparing the leaf key property with the host ID.
 */
using System;
using System.Reflection;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// Strategy where the foreign table carries the host key column, so one host row can own many
    /// foreign rows.
    /// </summary>
    public class OneToManyIDInForeignStrategy : RelationshipTypeStrategy
    {
        public const string ATTRIBUTE_TAG = "BB772DAE-5B88-448C-A87E-1DD78133585B";

        /// <summary>
        /// Supplies an empty DefaultRelationshipData; Initialize returns its own fully populated
        /// instance instead of filling this one.
        /// </summary>
        protected override RelationshipTypeData CreateRelationshipData()
        {
            return new DefaultRelationshipData();
        }

        /// <summary>
        /// Internal constructor, so instances can only be created inside this assembly.
        /// </summary>
        internal OneToManyIDInForeignStrategy()
        { }
        
        /// <summary>
        /// Thin wrapper that fixes the join type to Inner and forwards every other argument to
        /// BuildJoin.
        /// </summary>
        public override string BuildInnerJoin(RelationshipResolver rel, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.Inner, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        /// <summary>
        /// Returns one SQL join clause ending in a newline, whose ON condition matches the foreign
        /// table's relationship column to the host table's key column.
        /// </summary>
        public override string BuildJoin(RelationshipResolver rel, JoinType joinType = JoinType.Inner, string foreignAlias = "", string hostAlias = "",
            bool inverted = false, bool skipHostToJoinTable = false)
        {
            TableAttribute foreignTable = rel.ForeignInitializer.Table;
            ColumnAttribute foreignKey = rel.ForeignInitializer.KeyPair.Value;
            TableAttribute hostTable = rel.InputData.HostInitializer.Table;

            var foreignTableAlias = "";
            // With an alias such as "f", the table is emitted as "AS f" and column references use
            // "[f]"; with no alias, the foreign initializer's TableKey serves as the column
            // qualifier and no AS clause is added.
            if (!foreignAlias.IsNullOrEmpty())
            {
                foreignTableAlias = "AS " + foreignAlias;
                foreignAlias = "[" + foreignAlias + "]";
            }
            else
            {
                foreignAlias = rel.ForeignInitializer.TableKey;
            }
            var hostTableAlias = "";
            // Same alias handling for the host side: "h" yields "AS h" and "[h]", otherwise the
            // host TableKey is used.
            if (!hostAlias.IsNullOrEmpty())
            {
                hostTableAlias = "AS " + hostAlias;
                hostAlias = "[" + hostAlias + "]";
            }
            else
            {
                hostAlias = rel.InputData.HostInitializer.TableKey;
            }           
            var joinTypeSql = "";
            // Only Inner and LeftOuter map to SQL; any other JoinType throws
            // ArgumentOutOfRangeException.
            switch (joinType)
            {
                case JoinType.Inner:
                    joinTypeSql = "INNER JOIN ";
                    break;
                case JoinType.LeftOuter:
                    joinTypeSql = "LEFT OUTER JOIN ";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("joinType", joinType, null);
            }

            // Inverted joins bring in the host table instead of the foreign one, but the ON
            // condition stays foreign.[relationship column]=host.[host key]. Non-inverted with
            // aliases f and h gives "INNER JOIN  <foreign TableKey> AS f ON
            // [f].[OrderID]=[h].[ID]", with two spaces because joinTypeSql already ends in one.
            if (inverted)
            {
                return joinTypeSql + " " + rel.InputData.HostInitializer.TableKey + " " + hostTableAlias +" ON " + foreignAlias + ".[" + rel.RelData.RelationshipColumns.First().Name + "]=" + hostAlias + ".[" + rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
            }
            else
            {
                return joinTypeSql + " " + rel.ForeignInitializer.TableKey + " " + foreignTableAlias+" ON " + foreignAlias + ".[" + rel.RelData.RelationshipColumns.First().Name + "]=" + hostAlias + ".[" + rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
            }
        }

        /// <summary>
        /// Works out the host key column placed in the foreign table, registers it with the foreign
        /// initializer, and returns it together with the DDL and existence-check scripts through
        /// the queries out parameter.
        /// </summary>
        private ColumnAttribute BuildLeaf(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, string relationshipName,
            ForeignAttribute foreignAttribute, bool isOneToMany, TableAttribute customForeignTable, out IEntityDBInitializer foreignInitializer, out RelationshipQueries queries)
        {
            TableAttribute hostTable = entityInitializer.Table;
            var primaryKeyTuple = entityInitializer.KeyPair;
            var primaryKeyColumn = primaryKeyTuple.Value;

            Type foreignRelationshipType = foreignRelationshipPropertyType;

            // The foreign initializer is fetched or created with customForeignTable, which is null
            // when the foreign type declares its own TableAttribute.
            foreignInitializer = EntityDBInitializer.GetOrCreate(foreignRelationshipType, entityInitializer.LanguageService, null, customForeignTable);
            TableAttribute foreignTableAttribute = foreignInitializer.Table;

            // Cascade delete stays on if Actions contains Delete or RevertToDefault; it is turned
            // off only when neither flag is set.
            bool cascadeDelete = true;
            if (!foreignAttribute.Actions.HasFlag(ForeignAttribute.RelationalAction.Delete) &&
                !foreignAttribute.Actions.HasFlag(ForeignAttribute.RelationalAction.RevertToDefault))
            {
                cascadeDelete = false;
            }

            // The column is named after the host table plus "ID", so a host table "Order" gives an
            // int column "OrderID".
            var hostKeyColumn = new ColumnAttribute(hostTable.Name + "ID", SqlDbType.Int);

            if (!foreignAttribute.LeafKeyPropertyName.IsNullOrEmpty())
            {
                // When LeafKeyPropertyName is exactly "WOItemID", that literal name replaces the
                // derived one.
                if (foreignAttribute.LeafKeyPropertyName == "WOItemID")
                {
                    hostKeyColumn = new ColumnAttribute("WOItemID", SqlDbType.Int);
                }
            }

            // Membership is added at most once per host initializer; a second relationship from
            // the same host does not register its column again.
            if (!foreignInitializer.HasHostRelationshipMembership(entityInitializer))
            {
                foreignInitializer.AddHostRelationshipMembership(relationshipName, hostKeyColumn, entityInitializer);
            }

            if (!foreignAttribute.LeafKeyPropertyName.IsNullOrEmpty())
            {
                // Maps the foreign type's leaf key property to the host key column, but only if
                // that property exists on the type and has no mapping yet, so an existing mapping
                // is kept.
                var foreignPropertyInfo = foreignRelationshipType.GetRuntimeProperty(foreignAttribute.LeafKeyPropertyName);
                if (foreignPropertyInfo != null)
                {
                    if (!foreignInitializer.ColumnAttributes.ContainsKey(foreignPropertyInfo))
                    {
                        foreignInitializer.ColumnAttributes.Add(foreignPropertyInfo, hostKeyColumn);
                    }
                }
            }


            var addColumnIfNotExist = "";
            // The language service returns the foreign key script and writes companion drop and
            // test scripts to the out parameters.
            var foreignKeyScript = entityInitializer.LanguageService.CreateForeignKey(foreignTableAttribute, hostKeyColumn, hostTable,
                primaryKeyColumn, cascadeDelete, out string dropTestExistingColumnBeforeTableCreation, out string dropColumn, out string dropConstraints,
                out string dconstraints);

            // Skipped while the foreign initializer is already initializing, so reaching this
            // relationship during that initialization does not start it a second time.
            if (!foreignInitializer.IsInitializing)
            {
                foreignInitializer.EnsureInitialized();
            }

            // The new column's default comes from CustomTypeHelper for the column's int type, and
            // the final argument passed is false.
            var addCol = entityInitializer.LanguageService.CreateAlterTableAddColumn(foreignTableAttribute, hostKeyColumn,
                CustomTypeHelper.GetDefaultValue(hostKeyColumn.Type), false);
            var dropDefaultConstraintOnColumn = entityInitializer.LanguageService.DropDefaultConstraintOnColumn(foreignTableAttribute, hostKeyColumn);

            // Script that first drops any default constraint on the column and then drops the
            // column itself if it exists in the foreign table.
            var externalExistsScript = @"
               " + dropDefaultConstraintOnColumn + @"
               IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTableAttribute.Schema + @"' AND Table_Name='" +
                       foreignTableAttribute.Name + @"' AND Column_Name='" +
                       hostKeyColumn.Name + @"')
                                    BEGIN
                                       ALTER TABLE [" + foreignTableAttribute.Schema + "].[" + foreignTableAttribute.Name + "] DROP COLUMN " + hostKeyColumn.Name +
                       @"
                                    END";

            var addTableScript = addCol + Environment.NewLine;

            // The foreign key script is appended only when the attribute asks for one; otherwise
            // only the column is added.
            if (foreignAttribute.CreateForeignKey)
            {
                addTableScript += foreignKeyScript + Environment.NewLine;
            }

            // Wraps the add-column (and optional foreign key) script in an INFORMATION_SCHEMA
            // check, so running it again does nothing once the column exists.
            addTableScript = @"IF NOT EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTableAttribute.Schema +
                             @"' AND Table_Name='" +
                             foreignTableAttribute.Name + @"' AND Column_Name='" +
                             hostKeyColumn.Name + @"')
                                    BEGIN
                                       " + addTableScript + @"
                                    END";

            // Joins the language service's pre-creation test script with the drop script built
            // above.
            addColumnIfNotExist = dropTestExistingColumnBeforeTableCreation + Environment.NewLine + externalExistsScript + Environment.NewLine;

            // That combined script is likewise guarded so it runs only while the column is absent
            // from the foreign table.
            addColumnIfNotExist = @"IF NOT EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTableAttribute.Schema +
                                  @"' AND Table_Name='" +
                                  foreignTableAttribute.Name + @"' AND Column_Name='" +
                                  hostKeyColumn.Name + @"')
                                    BEGIN
                                       " + addColumnIfNotExist + @"
                                    END";

            // Name built from schemas, table names and relationship name, for example host
            // dbo.Order, relationship Lines, foreign dbo.OrderLine gives
            // "dbo_Order_Lines_JunctionedWith_dbo_OrderLine".
            var junctionTableName = hostTable.Schema + "_" + hostTable.Name + "_" + relationshipName + "_JunctionedWith_" +
                                    foreignTableAttribute.Schema + "_" +
                                    foreignTableAttribute.Name;

            // Query that selects 1 if the host key column exists in the foreign table and 0
            // otherwise.
            var testCustomJunctionExistsQuery = @"IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + foreignTableAttribute.Schema + @"' AND Table_Name='" +
                                                foreignTableAttribute.Name + @"' AND Column_Name='" +
                                                hostKeyColumn.Name + @"')
                                    BEGIN
                                       SELECT 1
                                    END
                                 ELSE
                                    BEGIN
                                       SELECT 0 
                                    END";

            // Same 1-or-0 check, but looks for the host key column in the host table.
            var testForeignJunctionExistsQuery = @"IF EXISTS (SELECT Column_Name FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Schema='" + hostTable.Schema + @"' AND Table_Name='" +
                                                 hostTable.Name + @"' AND Column_Name='" +
                                                 hostKeyColumn.Name + @"')
                                    BEGIN
                                       SELECT 1
                                    END
                                 ELSE
                                    BEGIN
                                       SELECT 0 
                                    END";


            // Argument order matters: add-if-missing script, add script, junction name, then the
            // foreign-table and host-table existence checks.
            queries = new RelationshipQueries(addColumnIfNotExist, addTableScript, junctionTableName, testCustomJunctionExistsQuery,
                testForeignJunctionExistsQuery);
            return hostKeyColumn;
        }

        public override string BuildLeftOuterJoin(RelationshipResolver rel, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.LeftOuter, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        /// <summary>
        /// Sets the foreign table to use before delegating to BuildLeaf with isOneToMany fixed to
        /// true.
        /// </summary>
        private ColumnAttribute BuildOneToManyLeaf(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, string relationshipName,
            ForeignAttribute foreignAttribute, TableAttribute customForeignTable, out IEntityDBInitializer foreignInitializer,
            out RelationshipQueries queries)
        {
            bool isOneToMany = true;

            // A caller-supplied table always wins; a table is synthesized only when none was
            // passed and the foreign type has no TableAttribute.
            if (customForeignTable == null)
            {
                var tableAttribute = foreignRelationshipPropertyType.GetTypeInfo().GetCustomAttribute<TableAttribute>();
                if (tableAttribute == null)
                {
                    // create custom table name
                    customForeignTable = new TableAttribute(entityInitializer.Table.Name + "_" + relationshipName, entityInitializer.Table.Schema)
                    {
                        IncludeCustomFieldsTable = false,
                        IncludeSettingsTable = false,
                        IsDataCollectEditable = entityInitializer.Table.IsDataCollectEditable
                    };
                }
            }

            return BuildLeaf(entityInitializer, foreignRelationshipPropertyType, relationshipName, foreignAttribute, isOneToMany, customForeignTable,
                out foreignInitializer, out queries);
        }

        /// <summary>
        /// Unpacks the input data and forwards it to the explicit overload below.
        /// </summary>
        public override RelationshipTypeData Initialize(IRelationshipInputData inputData)
        {
            return Initialize(inputData.HostInitializer, inputData.ForeignRelationshipPropertyType, inputData.ForeignAttribute, inputData.CustomTableAttribute,
                inputData.RelationshipName);
        }

        public override RelationshipTypeData Initialize(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, ForeignAttribute foreignAttribute, TableAttribute customForeignTable, string relationshipName)
        {
            // The leaf key property name is required here because BuildLeaf maps it to the host
            // key column and AssignDataFromDataSet reads it to match foreign objects to hosts.
            if (foreignAttribute.LeafKeyPropertyName.IsNullOrEmpty())
            {
                var msg = @"When using OneToManyIDInForeignStrategy relationship the LeafKeyPropertyName must be specified.";
                throw new EntityConfigurationException(msg);
            }

            RelationshipQueries queries;
            var leafKey = BuildOneToManyLeaf(entityInitializer, foreignRelationshipPropertyType, relationshipName,
                foreignAttribute, customForeignTable, out IEntityDBInitializer foreignInitializer, out queries);

            // The flags say the link lives only in the foreign table: nothing is added to the host
            // table and no junction table is used.
            var hasForeignColumnsInHostTable = false;
            var hasHostColumnsInForeignTable = true;
            var hasJointTable = false;

            return new DefaultRelationshipData
            {
                Queries = queries,
                HasForeignColumnsInHostTable = hasForeignColumnsInHostTable,
                HasHostColumnsInForeignTable = hasHostColumnsInForeignTable,
                HasJunctionTable = hasJointTable,
                ForeignInitializer = foreignInitializer,
                RelationshipColumns = new List<ColumnAttribute> { leafKey }
            };
        }

        /// <summary>
        /// Produces "hostKey =&gt; column-foreignKey", for example "H =&gt; OrderID-F" when the
        /// host TableKey is H and the foreign TableKey is F.
        /// </summary>
        public override string ToString(RelationshipResolver rel)
        {
            var hostTableKey = rel.InputData.HostInitializer.TableKey;
            var foreignTableKey = rel.ForeignInitializer.TableKey;
            var str = " => ";

            foreignTableKey = rel.RelData.RelationshipColumns.First().Name + "-" + foreignTableKey;

            return hostTableKey + str + foreignTableKey;
        }

        #region Relationship management and navigation routines 
        /// <summary>
        /// Obsolete overload that forwards with a null recursion shield.
        /// </summary>
        [Obsolete]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel, IStorageContext dbContext, bool populateAdditionalCollections, DbTransaction transaction, int id)
        {
            return InstanceForeignRelationships(rel, dbContext, populateAdditionalCollections, null, transaction, id);
        }

        /// <summary>
        /// Loads every foreign row whose relationship column equals id and returns them in a
        /// dictionary with a single entry keyed by that id.
        /// </summary>
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel, IStorageContext dbContext,
            bool populateAdditionalCollections, IRelationshipRecursionShield recursionShield, DbTransaction transaction, int id)
        {
            var foreigns = new Dictionary<int, List<object>>();
            var foreignDBSet = dbContext.GetDBSetInternal(rel.InputData.ForeignRelationshipPropertyType, rel.ForeignInitializer);

            // Throws when the context has no DBSet for the foreign type and initializer.
            if (foreignDBSet == null)
            {
                throw new NotImplementedException("Failed to find DBSet for: " + rel.InputData.ForeignRelationshipPropertyType.FullName + " on initializer " +
                                                  rel.ForeignInitializer.Type.FullName);
            }

            // For relationship column "OrderID" and id 42 the condition is "OrderID=42".
            var relationshipConditions = string.Format("{0}={1}", rel.RelData.RelationshipColumns.First().Name, id);
            // The Retrieve result is cast directly to List<object>; any other result type fails
            // the cast with an exception.
            var rawForeigns = (List<object>)foreignDBSet.Retrieve(relationshipConditions, new List<object>(), transaction);

            var foreignResults = new List<object>();
            foreach (var foreign in rawForeigns)
            {
                foreignResults.Add(foreign);
            }

            foreigns.Add(id, foreignResults);

            return foreigns;
        }

        /// <summary>
        /// Adds to the host's relationship collection each foreign object whose leaf key property
        /// equals the host's ID.
        /// </summary>
        public override void AssignDataFromDataSet(RelationshipResolver relationshipResolver, IEntityModel hostEntity, DataRow hostEntityDataRow, DataSet dataSet, IEnumerable<object> foreignObjects)
        {
            var matchedProperty = relationshipResolver.InputData.ForeignAttribute.LeafKeyPropertyName;
            var matchedPropertyInfo = relationshipResolver.InputData.ForeignRelationshipPropertyType.GetRuntimeProperty(matchedProperty);

            var relationshipObject = relationshipResolver.GetRelationshipValue(hostEntity);

            foreach (var foreignObject in foreignObjects)
            {
                // Unboxes the property value to int, so a null value or any other value type
                // throws instead of being skipped.
                if ((int)matchedPropertyInfo.GetValue(foreignObject) == hostEntity.ID)
                {
                    // Looks up the first method named "Add" on the collection through reflection
                    // for each matching object and calls it with that object.
                    var addMethodInfo = relationshipObject.GetType().GetRuntimeMethods().First(m => m.Name == "Add");
                    addMethodInfo.Invoke(relationshipObject, new[] { foreignObject });
                }
            }
        }

        /// <summary>
        /// Adds nothing because this relationship stores no columns in the host table, so the host
        /// INSERT needs no extra columns or parameters.
        /// </summary>
        public override void AppendForeignInsertQueryElementsToHostInsert(RelationshipResolver resolver,
            IDatabaseEntity model, ref string insertColNames, ref string insertColValues,
            List<object> tempParms, List<string> addedCols, ref int paramCount)
        {
            
        }
        #endregion

        /// <summary>
        /// The host key lives in the foreign table, so the foreign record belongs to a host when
        /// its relationship column is set.
        /// </summary>
        public override bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver rel, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            var relationshipColumn = rel.RelData.RelationshipColumns.First();
            var foreignTable = rel.ForeignInitializer.Table;
            var foreignKey = rel.ForeignInitializer.KeyPair.Value;
            // Counts foreign rows whose key equals the entity's ID and whose relationship column
            // is not NULL; the ID is sent as the @val parameter.
            var query = "SELECT COUNT(*) FROM [" + foreignTable.Schema + "].[" + foreignTable.Name + "] WHERE [" + foreignKey.Name + "]=@val AND [" + relationshipColumn.Name + "] IS NOT NULL";
            var retVal = DAL.Inline.GetScalar(connectionProvider, query, "@val", foreignEntity.ID);
            // The scalar is converted to text and parsed, so any count other than zero gives true.
            return int.Parse(retVal.ToString()) != 0;
        }

        /// <summary>
        /// Custom-field relationships are not built by this strategy; the call always throws
        /// NotImplementedException.
        /// </summary>
        public override CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host, CustomEntity foreign, CustomEntityRelationshipType relationshipType)
        {
            throw new NotImplementedException();
        }
    }
}
