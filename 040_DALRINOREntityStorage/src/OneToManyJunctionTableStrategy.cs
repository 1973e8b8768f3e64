/*
 * Describes a one-to-many relationship that links host rows to many foreign rows through a
 * junction table. Setup delegates to the inherited BuildJunction with isCollection set to true and
 * stores the resulting junction definition in DefaultRelationshipData. That definition's
 * PrimaryColumn, which points at the host, and ForeignColumn, which points at the foreign entity,
 * drive the two-step joins, the string form and the filling of collections from a DataSet. Loading
 * goes through the foreign DBSet. The host INSERT gets no extra columns, because the links live
 * only in the junction table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// 1 to N, many foreign objects are linked to the host object through a junction table
    /// </summary>
    public class OneToManyJunctionTableStrategy : RelationshipTypeStrategy
    {
        public const string ATTRIBUTE_TAG = "3EE4C5BA-D44F-475A-AE7C-581A5B71D29C";

        protected override RelationshipTypeData CreateRelationshipData()
        {
            return new DefaultRelationshipData();
        }

        internal OneToManyJunctionTableStrategy()
        {

        }

	
        /// <summary>
        /// Passes isCollection as true to BuildJunction, which supplies the foreign initializer,
        /// the queries and the junction definition.
        /// </summary>
        private static JunctionTableDefinition BuildOneToMany(IEntityDBInitializer entityInitializer,
            Type foreignRelationshipPropertyType, string relationshipName, TableAttribute customForeignTable,
            ISQLLanguageService languageService, out IEntityDBInitializer foreignInitializer, out RelationshipQueries queries)
        {
            bool isCollection = true;

            var junc = BuildJunction(entityInitializer, foreignRelationshipPropertyType, relationshipName, isCollection,
                customForeignTable, languageService, out foreignInitializer, out queries);

            return junc;
        }

        public override string BuildInnerJoin(RelationshipResolver rel, string foreignAlias = "", string hostAlias = "", bool inverted = false,
            bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.InnerJoin, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }  

        /// <summary>
        /// Returns up to two JOIN clauses that reach from host to foreign through the junction
        /// table. Junction columns are qualified by the bare junction table name, with no alias and
        /// no schema. skipHostToJoinTable drops the clause that links the host key to
        /// junction.PrimaryColumn, for callers whose query already contains that link.
        /// </summary>
        public override string BuildJoin(RelationshipResolver rel, JoinType joinType = JoinType.InnerJoin,
            string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            var foreignTable = rel.ForeignInitializer.Table;
            var foreignKeyColumn = rel.ForeignInitializer.KeyPair.Value;
            var hostTable = rel.InputData.HostInitializer.Table;

            var aliasedTableText = "";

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

			var junctionTable = rel.RelData.JunctionTable.Table;

            var retText = "";

            // Inverted starts from the foreign side. It first joins the junction table on foreign
            // key = junction.ForeignColumn, then optionally joins the host table on
            // junction.PrimaryColumn = host key.
            if (inverted)
            {
                retText = retText + joinText + " " + rel.RelData.JunctionTable.TableKey() + " ON " + foreignAlias + ".[" + foreignKeyColumn.Name + "]=[" + junctionTable.Name + "].[" + rel.RelData.JunctionTable.ForeignColumn.Name + "]" + Environment.NewLine;
                if (!skipHostToJoinTable)
                {
                    retText = retText + joinText + " " + rel.InputData.HostInitializer.TableKey + " " +
                              hostAliasedTableText + " ON [" + junctionTable.Name + "].[" +
                              rel.RelData.JunctionTable.PrimaryColumn.Name + "]=" + hostAlias + ".[" +
                              rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
                }
            }
            else
            {

                // Non-inverted starts from the host. It optionally joins the junction table on
                // junction.PrimaryColumn = host key, then always joins the foreign table on
                // foreign key = junction.ForeignColumn.
                if (!skipHostToJoinTable)
                {
                    retText = retText + joinText + " " + rel.RelData.JunctionTable.TableKey() + " ON [" + junctionTable.Name + "].[" + rel.RelData.JunctionTable.PrimaryColumn.Name + "]=" + hostAlias + ".[" + rel.InputData.HostInitializer.KeyPair.Value.Name + "]" + Environment.NewLine;
                }

                retText = retText + joinText + " " + rel.ForeignInitializer.TableKey + " " + aliasedTableText + " ON " + foreignAlias + ".[" + foreignKeyColumn.Name + "]=[" + junctionTable.Name + "].[" + rel.RelData.JunctionTable.ForeignColumn.Name + "]" + Environment.NewLine;
            }
            return retText;
        }

        public override string BuildLeftOuterJoin(RelationshipResolver rel, string foreignAlias = "",
            string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(rel, JoinType.LeftOuterJoin, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        public override bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver rel, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Passes the input data's fields straight on. Collection properties are not rejected here,
        /// unlike in the ID-in-host strategy.
        /// </summary>
        public override RelationshipTypeData Initialize(IRelationshipInputData inputData)
        {
            return Initialize(
                inputData.HostInitializer,
                inputData.ForeignRelationshipPropertyType,
                inputData.ForeignAttribute,
                inputData.CustomTableAttribute,
                inputData.RelationshipName);
        }
		
		public override RelationshipTypeData Initialize(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, 
            ForeignAttribute foreignAttribute, TableAttribute customForeignTable, string relationshipName)
        {
			
            var junc = BuildOneToMany(entityInitializer, foreignRelationshipPropertyType, 
                    relationshipName, customForeignTable, entityInitializer.LanguageService, out IEntityDBInitializer foreignInitializer, out RelationshipQueries queries);


            // Only a junction table is used, so RelationshipColumns stays empty. Code that calls
            // First() on that list does not apply to this strategy.
            var hasForeignColumnsInHostTable = false;
            var hasHostColumnsInForeignTable = false;
            var hasJunctionTable = true;
            JunctionTableDefinition junctionTable = junc;
			
            return new DefaultRelationshipData()
            {
                Queries = queries,
                HasForeignColumnsInHostTable = hasForeignColumnsInHostTable,
                HasHostColumnsInForeignTable = hasHostColumnsInForeignTable,
                HasJunctionTable = hasJunctionTable,
                JunctionTable = junctionTable,
                ForeignInitializer = foreignInitializer,
                RelationshipColumns = new List<ColumnAttribute>() 
            };
        }

        /// <summary>
        /// Uses the DataSet table named by the junction descriptor to find this host's junction
        /// rows, matches each foreign ID against foreignObjects, and adds the match to the host's
        /// collection property.
        /// </summary>
        public override void AssignDataFromDataSet(RelationshipResolver relationshipResolver, IEntityModel hostEntity, DataRow hostEntityDataRow,
            DataSet dataSet, IEnumerable<object> foreignObjects)
        {
            var junctionTableDef = relationshipResolver.RelData.JunctionTable;

            var tablename = junctionTableDef.EntityDescriptor.DataSetTableName;
            var junctionsTable = dataSet.Tables[tablename];
           
            // Both junction columns are unboxed straight to int, so an ID column of another type
            // throws InvalidCastException. The Where runs lazily, when the foreach below
            // enumerates it.
            var junctionEntries =
                junctionsTable.Rows.Cast<DataRow>()
                    .Select(
                        dr => new { PrimaryID = (int)dr[junctionTableDef.PrimaryColumn.Name], ForeignID = (int)dr[junctionTableDef.ForeignColumn.Name] })
                        .Where(junc => junc.PrimaryID == hostEntity.ID);


            foreach (var juncEntry in junctionEntries)
            {
                var foreignObj = foreignObjects.First(obj => ((IEntityModel) obj).ID == juncEntry.ForeignID);
                // The collection is read afresh for each entry and must already be non-null,
                // because GetType is called on it.
                var collection = relationshipResolver.GetRelationshipValue(hostEntity);
                // The first runtime method named "Add" is found by reflection and called with the
                // foreign object, so the property's type must expose an Add that accepts that
                // object.
                collection.GetType().GetRuntimeMethods().First(m => m.Name == "Add").Invoke(collection, new[] { foreignObj });
            }
        }

        public override string ToString( RelationshipResolver rel)
        {
            var hostText = rel.InputData.HostInitializer.TableKey;
            var foreignText = rel.ForeignInitializer.TableKey;



			var junctionTable = rel.RelData.JunctionTable;

			string arrowText = " => ";


			// Shows the junction table between host and foreign. Example: host key, then " =>
			// [dbo].[OrderItems] => ", then the foreign key.
			arrowText = " => [" + junctionTable.Table.Schema + "].[" + junctionTable.Table.Name + "] => ";

			return hostText + arrowText + foreignText;
        }

		
        [Obsolete]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel, IStorageContext dbContext, bool populateAdditionalCollections, System.Data.Common.DbTransaction transaction, int id)
		{
		    return InstanceForeignRelationships(rel, dbContext, populateAdditionalCollections, null, transaction, id);
        }

        /// <summary>
        /// Finds the DBSet for the foreign property type and hands it the junction definition, the
        /// recursion shield and the transaction. The dictionary that DBSet builds is returned
        /// unchanged. A missing DBSet is reported as NotImplementedException, and its message names
        /// both types.
        /// </summary>
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver rel,
            IStorageContext dbContext, bool populateAdditionalCollections, IRelationshipRecursionShield recursionShield,
            System.Data.Common.DbTransaction transaction, int id)
        {
            var hostDict = new Dictionary<int, List<object>>();
           
            IDBSetInternal foreignDBSet = dbContext.GetDBSetInternal(rel.InputData.ForeignRelationshipPropertyType, rel.ForeignInitializer);

            if (foreignDBSet == null)
            {
				throw new NotImplementedException("Failed to find DBSet for: " + rel.InputData.ForeignRelationshipPropertyType.FullName + " on initializer " + rel.ForeignInitializer.Type.FullName);
            }

            hostDict = foreignDBSet.InstantiateForeignCollectionEntities(rel.RelData.JunctionTable, recursionShield, populateAdditionalCollections, transaction, id);
            
            return hostDict;
        }

        public override CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host, CustomEntity foreign, CustomEntityRelationshipType relationshipType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds nothing to the host INSERT. Links for this relationship are junction rows, not host
        /// columns.
        /// </summary>
        public override void AppendForeignInsertQueryElementsToHostInsert(RelationshipResolver resolver, IDatabaseEntity model, 
            ref string insertColNames, ref string insertColValues,
            List<object> tempParms, List<string> addedCols, ref int paramCount)
        {

            
        }
    }
}
