/*
 * Strategy form of the span-on-span relationship: it builds the same span-and-range join text and
 * row-count check for a resolver passed in on each call. Initialize goes through
 * BuildPointOnSpanRelationship, which resolves the foreign entity initializer, builds the
 * relationship name, finds the five span columns by their attributes and throws if any is missing.
 * BuildJoin reads those columns from the resolver's RelData, while the existence check casts the
 * resolver itself to SpanOnSpanRangeRelationship, so each call needs the matching type or fails
 * with an InvalidCastException. The insert, data-set and instancing hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class SpanOnSpanStrategy : RelationshipTypeStrategy
    {
        /// <summary>
        /// Holds the same text as SpanOnSpanRangeRelationship.KEY and is used as the Guid of the
        /// relationship type below.
        /// </summary>
        public static readonly string SpanOnSpanKey = "SpanOnSpanningEntityRelationship";

        /// <summary>
        /// Filled on the first read of SpanOnSpanType and reused afterwards.
        /// </summary>
        private static CustomEntityRelationshipType _SpanOnSpanType;

        /// <summary>
        /// Per-relationship copy of the five span column pairs. Initialize fills it, and BuildJoin
        /// reads it back through res.RelData.
        /// </summary>
        sealed class SpanOnSpanRelationshipData : RelationshipTypeData
        {
            /// <summary>
            /// Host property carrying SpanIdentifierAttribute; the join requires its column to
            /// equal the foreign span identifier.
            /// </summary>
            public KeyValuePair<PropertyInfo,ColumnAttribute> HostSpanIdentifier
            {
                get;
                set;
            }

            /// <summary>
            /// Host property carrying PointOnSpanAttribute; its column must fall between the
            /// foreign lower and upper columns, inclusive.
            /// </summary>
            public KeyValuePair<PropertyInfo,ColumnAttribute> HostSpanBegPoint
            {
                get;
                set;
            }
            /// <summary>
            /// Foreign property carrying SpanIdentifierAttribute.
            /// </summary>
            public KeyValuePair<PropertyInfo,ColumnAttribute> ForeignSpanIdentifier
            {
                get;
                set;
            }

            /// <summary>
            /// Foreign property carrying LowerSpanRangeAttribute, compared with &gt;= in the join.
            /// </summary>
            public KeyValuePair<PropertyInfo,ColumnAttribute> ForeignLowerSpan
            {
                get;
                set;
            }

            /// <summary>
            /// Foreign property carrying UpperSpanRangeAttribute, compared with &lt;= in the join.
            /// </summary>
            public KeyValuePair<PropertyInfo,ColumnAttribute> ForeignUpperSpan
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Gives a new data object of the span-on-span type; BuildPointOnSpanRelationship also uses
        /// it when it is handed a null data object.
        /// </summary>
        protected override RelationshipTypeData CreateRelationshipData()
        {
            return new SpanOnSpanRelationshipData();
        }

        //-----------------------------------------------------------------------------------------
        /// <summary>Registers the spanning-entity with a span-column strategy to the transfer model.</summary>
        //-----------------------------------------------------------------------------------------
        public static void Register()
        {
            // The key is the cached SpanOnSpanType instance, so every Register call passes the
            // same type object together with a new strategy.
            StrategyModel<CustomEntityRelationshipType, RelationshipTypeStrategy>.Register(SpanOnSpanType, new SpanOnSpanStrategy());
        }

        static CustomEntityRelationshipType SpanOnSpanType
        {
            get
            {
                // Created on the first read and then returned from the static field, so every
                // caller sees one instance.
                return _SpanOnSpanType ?? (_SpanOnSpanType = new CustomEntityRelationshipType()
                {
                    Guid = SpanOnSpanKey,
                    DisplayName = "Span On Span",
                    DetailedDescription = "Relates a span to a span."
                });
            }
        }
        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipTypeStrategy.ToString"/>
        //-----------------------------------------------------------------------------------------
        public override string ToString(RelationshipResolver res)
        {
            // The resolver argument is not read; the result is the base class's parameterless
            // ToString.
            return base.ToString();
        }

        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipTypeStrategy.BuildInnerJoin"/>
        //-----------------------------------------------------------------------------------------
        public override string BuildInnerJoin(RelationshipResolver res, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(res, JoinType.INNER_JOIN, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipTypeStrategy.BuildJoin"/>
        //-----------------------------------------------------------------------------------------
        public override string BuildJoin(RelationshipResolver res, JoinType joinType = JoinType.INNER_JOIN, string foreignAlias = "", string hostAlias = "", bool inverted = false,
            bool skipHostToJoinTable = false)
        {
            // Aliases are resolved as in SpanOnSpanRangeRelationship.BuildJoin: "F" becomes "AS F"
            // after the table name and "[F]" inside the condition. With no alias the condition
            // uses the table key.
            string foreignAliasString = "";
            if (!foreignAlias.IsNullOrEmpty())
            {
                foreignAliasString = "AS " + foreignAlias;
                foreignAlias = "[" + foreignAlias + "]";
            }
            else
            {
                foreignAlias = res.ForeignInitializer.TableKey;
            }
            string hostAliasString = "";
            if (!hostAlias.IsNullOrEmpty())
            {
                hostAliasString = "AS " + hostAlias;
                hostAlias = "[" + hostAlias + "]";
            }
            else
            {
                hostAlias = res.InputData.HostInitializer.TableKey;
            }
            string joinString = "";
            switch (joinType)
            {
                case JoinType.INNER_JOIN:
                    joinString = "INNER JOIN ";
                    break;
                case JoinType.LEFT_OUTER_JOIN:
                    joinString = "LEFT OUTER JOIN ";
                    break;
                default:
                    // Only inner and left outer joins are built; any other value throws.
                    throw new ArgumentOutOfRangeException("joinType", joinType, null);
            }
            // The cast needs res.RelData to be the SpanOnSpanRelationshipData made by this
            // strategy; any other data type throws an InvalidCastException.
            string joinCondition = Condition((SpanOnSpanRelationshipData)res.RelData, hostAliasString: hostAlias, foreignAlias: foreignAlias);

            if (inverted)
            {
                // When inverted, the host table and its alias follow the join keyword and the
                // foreign side is referenced only by its prefix in the condition.
                return joinString + " " + res.InputData.HostInitializer.TableKey + " " + hostAliasString + " ON " + joinCondition;
            }
            return joinString + " " + res.ForeignInitializer.TableKey + " " + foreignAliasString + " ON " + joinCondition;
        }

        /// <summary>
        /// Example with prefixes "[H]" and "[F]": "[H].SpanCol=[F].SpanCol AND
        /// [H].BegCol&gt;=[F].LowCol AND [H].BegCol&lt;=[F].UpCol". The verbatim string adds a line
        /// break and spaces.
        /// </summary>
        string Condition(SpanOnSpanRelationshipData sosRel, string hostAliasString, string foreignAlias)
        {
            return hostAliasString + "." + sosRel.HostSpanIdentifier.Value.Name + "=" + foreignAlias + "." + sosRel.ForeignSpanIdentifier.Value.Name + " AND " + @"
                  " + hostAliasString + "." + sosRel.HostSpanBegPoint.Value.Name + ">=" + foreignAlias + "." + sosRel.ForeignLowerSpan.Value.Name + " AND " + hostAliasString + "." + sosRel.HostSpanBegPoint.Value.Name + "<=" + foreignAlias + "." + sosRel.ForeignUpperSpan.Value.Name;
        }


        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipTypeStrategy.BuildLeftOuterJoin"/>
        //-----------------------------------------------------------------------------------------
        public override string BuildLeftOuterJoin(RelationshipResolver res, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(res, JoinType.LEFT_OUTER_JOIN, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipTypeStrategy.DoesHostHaveRelationshipToForeignValue"/>
        //-----------------------------------------------------------------------------------------
        public override bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver res, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            // Unlike BuildJoin, this path reads the columns from the resolver object itself, so
            // res must be a SpanOnSpanRangeRelationship with its five pairs set.
            SpanOnSpanRangeRelationship sosRel = (SpanOnSpanRangeRelationship)res;

            // The foreign entity's own span id and range values become the three query parameters.
            object foreignSpanID = sosRel.ForeignSpanIdentifier.Key.GetValue(foreignEntity);
            object foreignSpanLow = sosRel.ForeignLowerSpan.Key.GetValue(foreignEntity);
            object foreignSpanUp = sosRel.ForeignUpperSpan.Key.GetValue(foreignEntity);

            string condition = sosRel.InputData.HostInitializer.TableKey + "." + sosRel.HostSpanIdentifier.Value.Name + "=@foreignSpanID AND " + @"
                  " + sosRel.InputData.HostInitializer.TableKey + "." + sosRel.HostSpanBegPoint.Value.Name + ">=@foreignSpanLow AND " + sosRel.InputData.HostInitializer.TableKey + "." + sosRel.HostSpanBegPoint.Value.Name + "<=@foreignSpanUp";

            // Counts host rows, addressed by table key, on the same span whose beginning point is
            // inside the range. For span 7 and range 2.0 to 3.5, a host row at 3.5 counts and one
            // at 3.6 does not.
            string checkHostToForeignQuery = "SELECT COUNT(" + sosRel.InputData.HostInitializer.TableKey + "." + sosRel.HostSpanIdentifier.Value.Name + ") FROM " + sosRel.InputData.HostInitializer.TableKey + " WHERE " + condition;

            // Any non-zero count parsed from the scalar's text means the relationship exists.
            return Int32.Parse(DAL.Inline.GetScalar(connectionProvider, checkHostToForeignQuery, "@foreignSpanID", foreignSpanID, "@foreignSpanLow", foreignSpanLow, "@foreignSpanUp", foreignSpanUp).ToString()) != 0;
        }

        public override RelationshipTypeData Initialize(IRelationshipInputData inputData)
        {
            // Unpacks the input data into the detailed overload below.
            return Initialize(inputData.HostInitializer, inputData.ForeignRelationshipPropertyType, inputData.ForeignAttribute, inputData.CustomTableAttribute, inputData.RelationshipName);
        }
        public override RelationshipTypeData Initialize(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType, ForeignAttribute foreignAttribute, TableAttribute customForeignTable, string inputDataRelationshipName)
        {
            Dictionary<PropertyInfo, ColumnAttribute> foreignPropColValuesInHostTable;
            
            // This object is passed to the builder, which records the five column pairs on it.
            SpanOnSpanRelationshipData data = new SpanOnSpanRelationshipData();
            
            string initializeQuery;
            string uninitializeQuery;
            string name;
            EntityDBInitializer foreignInitializer;

            // sosRel is passed as null, so on this path only the data object receives the column
            // pairs.
            BuildPointOnSpanRelationship(null, (EntityDBInitializer)entityInitializer, inputDataRelationshipName, foreignAttribute,
                customForeignTable, entityInitializer.LanguageService, data, 
                foreignRelationshipPropertyType, out initializeQuery, out uninitializeQuery, out name, 
                out foreignInitializer, out foreignPropColValuesInHostTable);

            // The foreign initializer resolved by the builder is kept so joins can read the
            // foreign table key through the resolver.
            data.ForeignInitializer = foreignInitializer;

            // Both queries come back empty from the builder, so initializing or removing this
            // relationship runs no SQL of its own; only the name is meaningful.
            RelationshipQueries queries = new RelationshipQueries(uninitializeQuery, initializeQuery, name);

            // All three flags stay false and no junction table is set: the relationship is
            // expressed only by the join condition, not by key columns or a link table.
            bool hasForeignColumnsInHostTable = false;

            bool hasHostColumnsInForeignTable = false;

            bool hasJunctionTable = false;
            JunctionTableDefinition junctionTable = null;
            data.Queries = queries;
            data.HasForeignColumnsInHostTable = hasForeignColumnsInHostTable;
            data.HasHostColumnsInForeignTable = hasHostColumnsInForeignTable;
            data.HasJunctionTable = hasJunctionTable;
            data.JunctionTable = junctionTable;
            return data;
        }

        void BuildPointOnSpanRelationship(SpanOnSpanRangeRelationship sosRel, EntityDBInitializer entityInitializer, string propertyName, ForeignAttribute foreignAttribute, TableAttribute customForeignTable, ISQLLanguageService languageService, SpanOnSpanRelationshipData data, Type foreignRelationshipPropertyType, out string initializeQuery, out string uninitializeQuery, out string name, out EntityDBInitializer foreignInitializer, out Dictionary<PropertyInfo, ColumnAttribute> foreignPropColValuesInHostTable)
        {
            // Always empty: this relationship creates no schema of its own.
            initializeQuery = "";
            uninitializeQuery = "";

            // A null data object is replaced by a fresh one local to this call, so the column scan
            // below always has a place to record pairs.
            if (data == null)
            {
                data = (SpanOnSpanRelationshipData)CreateRelationshipData();
            }

            TableAttribute hostTable = entityInitializer.Table;
            ColumnAttribute foreignKeyColumnAttribute;
            // The key column name comes from the foreign attribute, or, when that is empty, from
            // the property name plus "ID", e.g. "Segment" gives "SegmentID". It is used only in
            // the relationship name.
            if (foreignAttribute.OneToOneForeignColumnName.IsNullOrEmpty())
            {
                foreignKeyColumnAttribute = new ColumnAttribute(propertyName + "ID", SqlDbType.Int);
            }
            else
            {
                foreignKeyColumnAttribute = new ColumnAttribute(foreignAttribute.OneToOneForeignColumnName, SqlDbType.Int);
            }

            // EnsureInitialized runs unless the foreign initializer reports both initializing and
            // initialized, before its key pair, table and columns are read below.
            foreignInitializer = EntityDBInitializer.GetOrCreate(foreignRelationshipPropertyType, languageService, null, customForeignTable);
            if (!foreignInitializer.IsInitializing || !foreignInitializer.IsInitialized)
            {
                foreignInitializer.EnsureInitialized();
            }

            ColumnAttribute foreignTableKeyColumnAttribute = foreignInitializer.KeyPair.Value;
            TableAttribute foreignTable = foreignInitializer.Table;

            // Example: host dbo.Host, key column SegmentID, foreign dbo.Span with key ID gives
            // "dbo_Host_SegmentID_ForeignRelationship_dbo_Span_ID".
            name = hostTable.Schema + "_" + hostTable.Name + "_" + foreignKeyColumnAttribute.Name
                + "_ForeignRelationship_" + foreignTable.Schema + "_" + foreignTable.Name + "_" + foreignTableKeyColumnAttribute.Name;

                        // Each matching property overwrites the earlier one, so if several host
                        // properties carry the same attribute, the last one enumerated wins. One
                        // property may fill both host slots.
                        foreach (var pair in entityInitializer.ColumnAttributes)
                        {
                            if (pair.Key.GetCustomAttribute<SpanIdentifierAttribute>() != null)
                            {
                                if(sosRel != null)
                                {
                                    sosRel.HostSpanIdentifier = pair;
                                }
        
                                if(data != null)
                                {
                                    data.HostSpanIdentifier = pair;
                                }
                            }
        
                            if (pair.Key.GetCustomAttribute<PointOnSpanAttribute>() != null)
                            {
                                if(sosRel != null)
                                {
                                    sosRel.HostSpanBegPoint = pair;
                                }
        
                                if(data != null)
                                {
                                    data.HostSpanBegPoint = pair;
                                }
                            }
                        }
        
                        // Same scan over the foreign entity's columns for the span identifier and
                        // the two range bounds; the last match again wins.
                        foreach (var pair in foreignInitializer.ColumnAttributes)
                        {
                            if (pair.Key.GetCustomAttribute<SpanIdentifierAttribute>() != null)
                            {
                                if(sosRel != null)
                                {
                                    sosRel.ForeignSpanIdentifier = pair;
                                }
        
                                if(data != null)
                                {
                                    data.ForeignSpanIdentifier = pair;
                                }
                            }
        
                            if (pair.Key.GetCustomAttribute<LowerSpanRangeAttribute>() != null)
                            {
                                if(sosRel != null)
                                {
                                    sosRel.ForeignLowerSpan = pair;
                                }
        
                                if(data != null)
                                {
                                    data.ForeignLowerSpan = pair;
                                }
                            }
        
                            if (pair.Key.GetCustomAttribute<UpperSpanRangeAttribute>() != null)
                            {
                                if(sosRel != null)
                                {
                                    sosRel.ForeignUpperSpan = pair;
                                }
        
                                if(data != null)
                                {
                                    data.ForeignUpperSpan = pair;
                                }
                            }
                        }
        
                        // Every slot must be filled. A default pair has a null Key, and the first
                        // missing slot, checked in this order, throws with its attribute named.
                        if (data.HostSpanIdentifier.Key == null)
                        {
                            throw new NullReferenceException("SpanIdentifierAttribute attribute must be found on property on type.");
                        }
        
                        if (data.HostSpanBegPoint.Key == null)
                        {
                            throw new NullReferenceException("PointOnSpanAttribute attribute must be found on property on type.");
                        }
        
                        if (data.ForeignLowerSpan.Key == null)
                        {
                            throw new NullReferenceException("LowerSpanRangeAttribute attribute must be found on property on type.");
                        }
        
                        if (data.ForeignUpperSpan.Key == null)
                        {
                            throw new NullReferenceException("UpperSpanRangeAttribute attribute must be found on property on type.");
                        }
        
        
                        if (data.ForeignSpanIdentifier.Key == null)
                        {
                            throw new NullReferenceException("SpanIdentifierAttribute attribute must be found on property on type.");
                        }

            // Returned empty; the span columns are recorded on the data object instead.
            foreignPropColValuesInHostTable = new Dictionary<PropertyInfo, ColumnAttribute>();
        }

        /// <summary>
        /// Returns a new empty dictionary on each call without reading its arguments.
        /// </summary>
        [Obsolete]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(DALRINOR.Entity.Storage.RelationshipResolver res, IStorageContext dbContext, bool populateAdditionalCollections, DbTransaction transaction, int id)
        {
            var results = new Dictionary<int, List<object>>();

            return results;
        }
    
        /// <summary>
        /// Like the overload above: a span relationship is read through its joins, so nothing is
        /// instanced here.
        /// </summary>
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver res, IStorageContext dbContext,
            bool populateAdditionalCollections, IRelationshipRecursionShield recursionShield, DbTransaction transaction, int id)
        {
            return new Dictionary<int, List<object>>();
        }

        /// <summary>
        /// The host keeps no key of the span entity, so its insert gets no column from this
        /// relationship.
        /// </summary>
        public override void AppendForeignInsertQueryElementsToHostInsert(RelationshipResolver relationshipResolver,
            IDatabaseEntity model, ref string insertColNames, ref string insertColValues,
            List<object> tempParms, List<string> addedCols, ref int paramCount)
        {
        }

        /// <summary>
        /// Nothing is instanced for a span relationship (see InstanceForeignRelationships), so there
        /// is nothing to hand to the host.
        /// </summary>
        public override void AssignDataFromDataSet(RelationshipResolver relationshipResolver,
            IEntityModel hostEntity, DataRow hostEntityDataRow, DataSet dataSet,
            IEnumerable<object> foreignObjects)
        {
        }

        /// <summary>
        /// Custom fields are not related to each other by spans.
        /// </summary>
        public override CustomEntityRelationship BuildCustomRelationship(CustomFieldDBContext dbc, CustomEntity host,
            CustomEntity foreign, CustomEntityRelationshipType relationshipType)
        {
            throw new NotSupportedException();
        }
}
}
