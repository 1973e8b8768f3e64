/*
 * Generates SQL and relationship metadata for many-to-many links that go through a junction table
 * rather than through key columns in the host or foreign table. Initialize builds the junction
 * definition and returns it with the foreign initializer and queries in a DefaultRelationshipData.
 * The join builders, ToString, loading, data-set assignment and the existence check all read that
 * junction definition back through the RelationshipResolver. Rows are linked through the
 * junction's PrimaryColumn, which holds host IDs, and its ForeignColumn, which holds foreign IDs.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Entity.Storage
{
    public class ManyToManyStrategy : RelationshipTypeStrategy
    {
        public const string ATTRIBUTE_TAG = "7C6DE3D7-267D-46AC-9A69-B996BFCE70B7";

        /// <summary>
        /// Internal, so instances can only be created inside this assembly.
        /// </summary>
        internal ManyToManyStrategy() { }

        /// <summary>
        /// Passes isOneToMany as false to the shared BuildJunction. The foreign initializer and
        /// relationship queries come back through the out parameters, and the junction definition
        /// is the return value.
        /// </summary>
        private static JunctionTableDefinition BuildManyToMany(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, TableAttribute customForeignTable, ISQLLanguageService languageService, string relationshipName, out IEntityDBInitializer foreignInitializer, out RelationshipQueries queries)
        {
            bool isOneToMany = false;
            return BuildJunction(entityInitializer, foreignRelationshipPropertyType, relationshipName, isOneToMany, customForeignTable, languageService, out foreignInitializer, out queries);
        }

        /// <summary>
        /// Returns an empty DefaultRelationshipData; Initialize fills in the populated one.
        /// </summary>
        protected override RelationshipTypeData CreateRelationshipData()
        {
            return new DefaultRelationshipData();
        }

        public override string BuildInnerJoin(RelationshipResolver rel, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.INNER, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        /// <summary>
        /// Returns one or two JOIN clauses, each ending in a newline. When non-inverted, the host
        /// table is assumed to be in the query already: it joins host to junction, then junction to
        /// foreign. When inverted, the foreign table is assumed to be present: it joins junction to
        /// foreign, then host. For example, with no aliases, no inversion and an INNER join, the
        /// first clause is "INNER JOIN  &lt;junction key&gt; ON [J].[Primary]=&lt;host
        /// key&gt;.[&lt;host key column&gt;]".
        /// </summary>
        public override string BuildJoin(RelationshipResolver rel, JoinType joinType = JoinType.INNER, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            //K: if not aliased, uses table name instead
            var h = rel.ForeignInitializer.Table;
            var p = rel.ForeignInitializer.KeyPair.Value;
            var l = rel.InputData.HostInitializer.Table;
            var con_operator = "";
            // A supplied alias "f" produces "AS f" after the table name and "[f]" in the ON
            // condition. Without an alias, the table's own key is used in both places.
            if (!foreignAlias.IsNullOrEmpty())
            {
                con_operator = "AS " + foreignAlias;
                foreignAlias = "[" + foreignAlias + "]";
            }
            else foreignAlias = rel.ForeignInitializer.TableKey;
            var hostAliasOperator = "";
            if (!hostAlias.IsNullOrEmpty())
            {
                hostAliasOperator = "AS " + hostAlias;
                hostAlias = "[" + hostAlias + "]";
            }
            else hostAlias = rel.InputData.HostInitializer.TableKey;

            string jointext;
            switch (joinType)
            {
                case JoinType.INNER:
                    jointext = "INNER JOIN ";
                    break;
                case JoinType.LEFT:
                    jointext = "LEFT OUTER JOIN ";
                    break;
                // Only INNER and LEFT are supported; any other JoinType throws.
                default:
                    throw new ArgumentOutOfRangeException(nameof(joinType), joinType, null);
            }

            var j = rel.RelData.JunctionTable.Table;
            string q = "";

            // Here the foreign table is already in scope, so the foreign alias is only referenced
            // and never declared with AS. The host table is the one joined with its AS alias.
            if (inverted)
            {
                q += jointext + " " + rel.RelData.JunctionTable.TableKey() + " ON " + foreignAlias + ".[" + p.Name + "]=[" + j.Name + "].[" + rel.RelData.JunctionTable.ForeignColumn.Name + "]" + Environment.NewLine;
                // skipHostToJoinTable drops the host-to-junction join when the caller has already
                // joined the host side.
                if (!skipHostToJoinTable)
                {
                    q += jointext + " " + rel.InputData.HostInitializer.TableKey + " " + hostAliasOperator + " ON [" + j.Name + "].[" + rel.RelData.JunctionTable.PrimaryColumn.Name + "]=" + hostAlias + ".[" + rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
                }
            }
            else
            {
                if (!skipHostToJoinTable)
                {
                    q += jointext + " " + rel.RelData.JunctionTable.TableKey() + " ON [" + j.Name + "].[" + rel.RelData.JunctionTable.PrimaryColumn.Name + "]=" + hostAlias + ".[" + rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
                }
                // The foreign table is declared with its AS alias here. In this branch the host
                // alias is only referenced, not declared.
                q += jointext + " " + rel.ForeignInitializer.TableKey + " " + con_operator + " ON " + foreignAlias + ".[" + p.Name + "]=[" + j.Name + "].[" + rel.RelData.JunctionTable.ForeignColumn.Name + "]" + Environment.NewLine;
            }

            return q;
        }

        public override string BuildLeftOuterJoin(RelationshipResolver rel, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.LEFT, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        public override RelationshipTypeData Initialize(IRelationshipInputData inputData)
        {
            return Initialize(inputData.HostInitializer, inputData.ForeignRelationshipPropertyType, inputData.ForeignAttribute, inputData.CustomTableAttribute, inputData.RelationshipName);
        }

        /// <summary>
        /// The foreignAttribute argument is not read in this branch. Both column flags are false
        /// and RelationshipColumns is empty because the link lives only in the junction table.
        /// </summary>
        public override RelationshipTypeData Initialize(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, ForeignAttribute foreignAttribute, TableAttribute customForeignTable, string relationshipName)
        {
            IEntityDBInitializer foreignInitializer;
            RelationshipQueries queries;
            var junction = BuildManyToMany(entityInitializer, foreignRelationshipPropertyType, customForeignTable, entityInitializer.LanguageService, relationshipName, out foreignInitializer, out queries);
            return new DefaultRelationshipData
            {
                Queries = queries,
                HasForeignColumnsInHostTable = false,
                HasHostColumnsInForeignTable = false,
                HasJunctionTable = true,
                JunctionTable = junction,
                ForeignInitializer = foreignInitializer,
                RelationshipColumns = new List<ColumnAttribute>(),
            };

        }

        /// <summary>
        /// Produces "host =&gt; [schema].[junction] =&gt; foreign" for display.
        /// </summary>
        public override string ToString(RelationshipResolver res)
        {

            var h = res.InputData.HostInitializer.TableKey;
            var p = res.ForeignInitializer.TableKey;
            var l = " => ";
            l = " => [" + res.RelData.JunctionTable.Table.Schema + "].[" + res.RelData.JunctionTable.Table.Name + "] => ";
            return h + l + p;
        }

        [Obsolete()]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel, IStorageContext dbContext, bool populateAdditionalCollections, DbTransaction transaction, int id)
        {
            return InstanceForeignRelationships(rel, dbContext, populateAdditionalCollections, null, transaction, id);
        }

        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel, IStorageContext dbContext, bool populateAdditionalCollections, IRelationshipRecursionShield recursionShield, DbTransaction transaction, int id)
        {
            var data = new Dictionary<int, List<object>>();
            // Looks up the DBSet for the foreign property type. A missing set raises
            // NotImplementedException naming both types.
            var set = dbContext.GetDBSetInternal(rel.InputData.ForeignRelationshipPropertyType, rel.ForeignInitializer);
            if (set == null)
            {
                throw new NotImplementedException("Failed to find DBSet for: " + rel.InputData.ForeignRelationshipPropertyType.FullName + " on initializer " + rel.ForeignInitializer.Type.FullName);
            }
            // Loading is delegated to the set, which receives the junction definition and the host
            // id. The result is keyed by int.
            data = set.InstantiateForeignCollectionEntities(rel.RelData.JunctionTable, populateAdditionalCollections, transaction, id);
            return data;
        }

        /// <summary>
        /// Links the host to its foreign objects using junction rows already loaded into the
        /// DataSet, under the table name given by the junction descriptor.
        /// </summary>
        public override void AssignDataFromDataSet(RelationshipResolver relationshipResolver, IEntityModel hostEntity, DataRow hostEntityDataRow, DataSet dataSet, IEnumerable<object> foreignObjects)
        {
            var junctionTableDef = relationshipResolver.RelData.JunctionTable;
            string table = junctionTableDef.EntityDescriptor.DataSetTableName;
            var junctionTable = dataSet.Tables[table];

            // Both junction columns are cast to int, so any other column type throws. Only rows
            // whose host column equals this host's ID are kept.
            var mtomJunctionEntries = junctionTable.Rows
                .Cast<DataRow>()
                .Select(dr => new { HostID = (int)dr[junctionTableDef.PrimaryColumn.Name], ForeignID = (int)dr[junctionTableDef.ForeignColumn.Name] })
                .Where(junc => junc.HostID == hostEntity.ID);

            foreach (var juncEntry in mtomJunctionEntries)
            {
                // First throws if a junction row names a foreign ID that is absent from
                // foreignObjects. Every object must implement IEntityModel for the cast to
                // succeed.
                var matchingForeign = foreignObjects.First(obj => ((IEntityModel)obj).ID == juncEntry.ForeignID);

                var hostRelationshipValue = relationshipResolver.GetRelationshipValue(hostEntity);
                // The collection's Add is found by reflection, taking the first runtime method
                // named "Add". A collection without one makes First throw.
                var AddMethod = hostRelationshipValue.GetType().GetRuntimeMethods().First(m => m.Name == "Add");

                AddMethod.Invoke(hostRelationshipValue, new object[] { matchingForeign });
            }
        }

        public override void AppendForeignInsertQueryElementsToHostInsert(RelationshipResolver resolver, IDatabaseEntity model, ref string insertColNames, ref string insertColValues, List<object> tempParms, List<string> addedCols, ref int paramCount)
        {
            // Many-to-Many Relationships are inserted via their Junction Tables, so this method is never called
        }

        /// <summary>
        /// The foreign record is related when a junction row refers to it.
        /// </summary>
        public override bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver rel, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            var junction = rel.RelData.JunctionTable;
            // Counts junction rows whose foreign column holds the foreign entity's ID, which is
            // passed as the @val parameter. Any nonzero count returns true.
            var query = "SELECT COUNT(*) FROM " + junction.TableKey() + " WHERE [" + junction.ForeignColumn.Name + "]=@val";
            var retVal = DAL.Inline.GetScalar(connectionProvider, query, "@val", foreignEntity.ID);
            return int.Parse(retVal.ToString()) != 0;
        }

        public override CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host, CustomEntity foreign, CustomEntityRelationshipType relationshipType)
        {
            throw new NotImplementedException();
        }
    }
}
