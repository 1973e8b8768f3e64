/*
 * Registers and implements the point-on-span relationship type. A host row relates to a foreign
 * row when they share a span identifier and the host's point lies inclusively between the foreign
 * row's lower and upper bounds. Initialize scans the host and foreign entity properties for the
 * span attributes and stores the matching column pairs in a PointOnSpanData, flagged as needing no
 * host, foreign or junction columns. Join building later reads those pairs from `res.RelData`,
 * while the existence check and ToString cast `res` to PointOnSpanRangeRelationship and read them
 * there. Inserts, data-set assignment and instancing contribute nothing for this type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class PointOnSpanStrategy : RelationshipTypeStrategy
    {
        /// <summary>
        /// Serves as the Guid of the relationship type, and has the same text as
        /// PointOnSpanRangeRelationship.KEY.
        /// </summary>
        public static readonly string PointOnSpanKey = "PointOnSpanningEntityRelationship";

        private static CustomEntityRelationshipType _PointOnSpanType;

        /// <summary>
        /// Built on first access and then reused, so every Register call registers against the same
        /// type object.
        /// </summary>
        private static CustomEntityRelationshipType PointOnSpanType
        {
            get
            {
                if (_PointOnSpanType == null)
                {
                    _PointOnSpanType = new CustomEntityRelationshipType
                    {
                        Guid = PointOnSpanKey,
                        DisplayName = "Point On Span",
                        DetailedDescription = "Relates points to a span."
                    };
                }
                return _PointOnSpanType;
            }
        }

        /// <summary>
        /// Each call pairs the cached type with a new strategy instance in StrategyModel.
        /// </summary>
        public static void Register()
        {
            StrategyModel<CustomEntityRelationshipType, RelationshipTypeStrategy>.Register(PointOnSpanType, new PointOnSpanStrategy());
        }

        /// <summary>
        /// The object returned here has all five column pairs unset. Only Initialize fills them.
        /// </summary>
        protected override RelationshipTypeData CreateRelationshipData()
        {
            return new PointOnSpanData();
        }

        public override string BuildInnerJoin(RelationshipResolver res, string foreignAlias = "", string hostAlias = "", bool inverted = false,
            bool skipHostToJoinTable = false)
        {
            return BuildJoin(res, JoinType.Inner, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        /// <summary>
        /// Works like PointOnSpanRangeRelationship.BuildJoin, but takes its columns from
        /// `res.RelData` and its tables from `res`. A given alias produces "AS alias" after the
        /// table name and "[alias]" in the condition. With no alias, the condition uses the table
        /// key and no AS clause is written.
        /// </summary>
        public override string BuildJoin(RelationshipResolver res, JoinType joinType = JoinType.Inner, string foreignAlias = "", string hostAlias = "",
            bool inverted = false, bool skipHostToJoinTable = false)
        {
            string fAlias = "";

            if (!foreignAlias.IsNullOrEmpty())
            {
                fAlias = "AS " + foreignAlias;
                foreignAlias = "[" + foreignAlias + "]";
            }
            else
            {
                foreignAlias = res.ForeignInitializer.TableKey;
            }

            string hAlias = "";

            if (!hostAlias.IsNullOrEmpty())
            {
                hAlias = "AS " + hostAlias;
                hostAlias = "[" + hostAlias + "]";
            }
            else
            {
                hostAlias = res.InputData.HostInitializer.TableKey;
            }

            string joinSyntax;
            // Only Inner and Left are handled; any other JoinType throws
            // ArgumentOutOfRangeException.
            switch (joinType)
            {
                case JoinType.Inner:
                    joinSyntax = "INNER JOIN ";
                    break;

                case JoinType.Left:
                    joinSyntax = "LEFT OUTER JOIN ";
                    break;

                default:
                    throw new ArgumentOutOfRangeException("joinType", joinType, null);
            }

            // `RelData` must be a PointOnSpanData, or this cast throws InvalidCastException.
            var condition = Condition((PointOnSpanData)res.RelData, hostAlias, foreignAlias);

            // When inverted, the host table is joined under the host alias; the condition is
            // unchanged.
            if (inverted)
            {
                return joinSyntax + " " + res.InputData.HostInitializer.TableKey + " " + hAlias + " ON " + condition;
            }
            return joinSyntax + " " + res.ForeignInitializer.TableKey + " " + fAlias + " ON " + condition;
        }

        /// <summary>
        /// Example: host columns SpanId and Point, foreign alias [f] with columns SpanId, Lo and Hi
        /// give "Host.SpanId=[f].SpanId AND Host.Point&gt;=[f].Lo AND Host.Point&lt;=[f].Hi". Both
        /// bounds are included.
        /// </summary>
        private string Condition(PointOnSpanData posRes, string hostAliasString, string foreignAlias)
        {
            var condition = hostAliasString + "." + posRes.HostSpanIdentifier.Value.Name + "="
                            + foreignAlias + "." + posRes.ForeignSpanIdentifier.Value.Name + " AND " + @"
                  " + hostAliasString + "." + posRes.HostSpanPoint.Value.Name + ">=" + foreignAlias + "." + posRes.ForeignLowerSpan.Value.Name
                            + " AND " + hostAliasString + "." + posRes.HostSpanPoint.Value.Name + "<=" + foreignAlias +
                            "." + posRes.ForeignUpperSpan.Value.Name;

            return condition;
        }

        public override string BuildLeftOuterJoin(RelationshipResolver res, string foreignAlias = "", string hostAlias = "", bool inverted = false,
            bool skipHostToJoinTable = false)
        {
            return BuildJoin(res, JoinType.Left, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        public override bool DoesHostHaveRelationshipToForeignValue(RelationshipResolver res, IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            // `res` must be a PointOnSpanRangeRelationship, or this cast throws
            // InvalidCastException.
            var posRes = (PointOnSpanRangeRelationship)res;

            // The foreign row's identifier and bounds are read by reflection and later bound as
            // query parameters.
            var foreignSpanID = posRes.ForeignSpanIdentifier.Key.GetValue(foreignEntity);
            var foreignLowerRange = posRes.ForeignLowerSpan.Key.GetValue(foreignEntity);
            var foreignUpperRange = posRes.ForeignUpperSpan.Key.GetValue(foreignEntity);

            var hostTableKey = posRes.InputData.HostInitializer.TableKey;

            // Only table and column names are concatenated; the three foreign values go through
            // @-parameters.
            var hostHasForeignSpanApplied = hostTableKey + "." + posRes.HostSpanIdentifier.Value.Name +
                                            "=@foreignSpanID AND " + @"
                  " + hostTableKey + "." + posRes.HostSpanPoint.Value.Name + ">=@foreignSpanLow AND "
                                            + hostTableKey + "." + posRes.HostSpanPoint.Value.Name + "<=@foreignSpanUp";

            var query = "SELECT COUNT(" + hostTableKey + "." + posRes.HostSpanIdentifier.Value.Name + ") FROM " +
                        hostTableKey + " WHERE " + hostHasForeignSpanApplied;

            // The COUNT scalar is parsed from its string form, and any nonzero count means at
            // least one host row falls inside the span.
            var result = int.Parse(DALUtils.Inline.GetScalar(connectionProvider, query, new object[]
            {
                "@foreignSpanID", foreignSpanID,
                "@foreignSpanLow", foreignLowerRange,
                "@foreignSpanUp", foreignUpperRange
            }).ToString());

            return result != 0;
        }

        public override RelationshipTypeData Initialize(IRelationshipInputData inputData)
        {
            // Unpacks the input data and forwards it to the overload below.
            return Initialize(inputData.HostInitializer, inputData.ForeignRelationshipPropertyType, inputData.ForeignAttribute,
                inputData.CustomTableAttribute, inputData.RelationshipName);
        }

        public override RelationshipTypeData Initialize(IEntityDBInitializer entityInitializer, Type foreignRelationshipPropertyType,
            ForeignAttribute foreignAttribute, TableAttribute customForeignTable, string inputDataRelationshipName)
        {
            var data = new PointOnSpanData();

            string initializeQuery;
            string uninitializeQuery;
            string name;
            EntityDBInitializer foreignInitializer;
            Dictionary<PropertyInfo, ColumnAttribute> relationshipColumns;

            // No resolver is passed, so only `data` receives the column pairs. The method throws
            // if any of the five pairs is missing.
            BuildPointOnSpanRelationship(null, (EntityDBInitializer)entityInitializer, inputDataRelationshipName, foreignAttribute,
                customForeignTable, entityInitializer.LanguageService, data, foreignRelationshipPropertyType,
                out initializeQuery, out uninitializeQuery, out name, out foreignInitializer, out relationshipColumns);

            // The initialize and uninitialize queries come back as empty strings, since this
            // relationship creates no columns or tables.
            data.Queries = new RelationshipQueries(uninitializeQuery, initializeQuery, name, "", "");
            // `relationshipColumns` always arrives empty, so this list is empty too.
            data.RelationshipColumns = new List<ColumnAttribute>(new ReadOnlyDictionary<PropertyInfo, ColumnAttribute>(relationshipColumns).Values);
            // All three flags are false and there is no junction table, because the match is
            // computed from existing columns at query time.
            data.HasForeignColumnsInHostTable = false;
            data.HasHostColumnsInForeignTable = false;
            data.HasJunctionTable = false;
            data.JunctionTable = null;
            data.ForeignInitializer = foreignInitializer;

            return data;
        }

        /// <summary>
        /// Fills the span column pairs on `posRes` and/or `data` by scanning property attributes.
        /// It also builds a descriptive relationship name. Both query outputs are always empty
        /// strings, and the column map is always empty.
        /// </summary>
        private void BuildPointOnSpanRelationship(PointOnSpanRangeRelationship posRes, EntityDBInitializer entityInitializer, string propertyName,
            ForeignAttribute foreignAttribute, TableAttribute customForeignTable, ISQLLanguageService languageService, PointOnSpanData data,
            Type foreignRelationshipPropertyType, out string initializeQuery, out string uninitializeQuery, out string name,
            out EntityDBInitializer foreignInitializer, out Dictionary<PropertyInfo, ColumnAttribute> foreignPropColValuesInHostTable)
        {
            if (data == null)
            {
                data = new PointOnSpanData();
            }

            initializeQuery = "";
            uninitializeQuery = "";

            var hostTable = entityInitializer.Table;

            ColumnAttribute hostColumn;
            // Uses the explicit column name if one is given; otherwise the property name plus "ID"
            // is used, so "Route" becomes "RouteID". The column only takes part in the name built
            // below.
            if (foreignAttribute.OneToOneForeignColumnName.IsNullOrEmpty())
            {
                hostColumn = new ColumnAttribute(propertyName + "ID", SqlDbType.Int);
            }
            else
            {
                hostColumn = new ColumnAttribute(foreignAttribute.OneToOneForeignColumnName, SqlDbType.Int);
            }

            // Fetches or creates the foreign entity's initializer, and makes sure it is
            // initialized, so that its Table, KeyPair and ColumnAttributes are available.
            foreignInitializer = EntityDBInitializer.GetOrCreate(foreignRelationshipPropertyType, languageService,
                (TableInitializationAttribute)null, customForeignTable);

            if (!foreignInitializer.IsInitializing || !foreignInitializer.IsInitialized)
            {
                foreignInitializer.EnsureInitialized();
            }

            var foreignKeyColumn = foreignInitializer.KeyPair.Value;
            var foreignTable = foreignInitializer.Table;

            // Example: host dbo.Host, host column RouteID, foreign dbo.Span and key ID give
            // "dbo_Host_RouteID_ForeignRelationship_dbo_Span_ID".
            name = hostTable.Schema + "_" + hostTable.Name + "_" + hostColumn.Name + "_ForeignRelationship_" + foreignTable.Schema + "_" +
                   foreignTable.Name + "_" + foreignKeyColumn.Name;

            // When several properties carry the same attribute, a later one in enumeration order
            // overwrites an earlier one. A property can match both checks.
            foreach (var hostColumnPair in entityInitializer.ColumnAttributes)
            {
                if (hostColumnPair.Key.GetCustomAttribute<SpanIdentifierAttribute>() != null)
                {
                    if (posRes != null)
                    {
                        posRes.HostSpanIdentifier = hostColumnPair;
                    }
                    if (data != null)
                    {
                        data.HostSpanIdentifier = hostColumnPair;
                    }
                }

                if (hostColumnPair.Key.GetCustomAttribute<PointOnSpanAttribute>() != null)
                {
                    if (posRes != null)
                    {
                        posRes.HostSpanPoint = hostColumnPair;
                    }
                    if (data != null)
                    {
                        data.HostSpanPoint = hostColumnPair;
                    }
                }
            }

            // SpanIdentifierAttribute marks the identifier on both sides; the bounds come only
            // from the foreign type.
            foreach (var foreignColumnPair in foreignInitializer.ColumnAttributes)
            {
                if (foreignColumnPair.Key.GetCustomAttribute<SpanIdentifierAttribute>() != null)
                {
                    if (posRes != null)
                    {
                        posRes.ForeignSpanIdentifier = foreignColumnPair;
                    }
                    if (data != null)
                    {
                        data.ForeignSpanIdentifier = foreignColumnPair;
                    }
                }

                if (foreignColumnPair.Key.GetCustomAttribute<LowerSpanRangeAttribute>() != null)
                {
                    if (posRes != null)
                    {
                        posRes.ForeignLowerSpan = foreignColumnPair;
                    }
                    if (data != null)
                    {
                        data.ForeignLowerSpan = foreignColumnPair;
                    }
                }

                if (foreignColumnPair.Key.GetCustomAttribute<UpperSpanRangeAttribute>() != null)
                {
                    if (posRes != null)
                    {
                        posRes.ForeignUpperSpan = foreignColumnPair;
                    }
                    if (data != null)
                    {
                        data.ForeignUpperSpan = foreignColumnPair;
                    }
                }
            }

            // An unassigned KeyValuePair has a null Key, so any pair whose attribute was not found
            // fails here. The checks run host identifier, point, lower bound, upper bound, then
            // foreign identifier.
            if (data.HostSpanIdentifier.Key == null)
            {
                throw new NullReferenceException("SpanIdentifierAttribute attribute must be found on property on type.");
            }
            if (data.HostSpanPoint.Key == null)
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

            // Always empty: no foreign values are stored in the host table.
            foreignPropColValuesInHostTable = new Dictionary<PropertyInfo, ColumnAttribute>();
        }

        [Obsolete]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(RelationshipResolver res, IStorageContext dbContext,
            bool populateAdditionalCollections, DbTransaction transaction, int id)
        {
            return new Dictionary<int, List<object>>();
        }

        /// <summary>
        /// `res` must be a PointOnSpanRangeRelationship. The output format is "HostKey -SpanId,
        /// Point =&gt; ForeignKey -SpanId,Lower,Upper".
        /// </summary>
        public override string ToString(RelationshipResolver res)
        {
            var posRes = (PointOnSpanRangeRelationship)res;
            return posRes.InputData.HostInitializer.TableKey + " -" + posRes.HostSpanIdentifier.Value.Name + ", " + posRes.HostSpanPoint.Value.Name + " => " +
                   posRes.ForeignInitializer.TableKey + " -" + posRes.ForeignSpanIdentifier.Value.Name + "," + posRes.ForeignLowerSpan.Value.Name + "," +
                   posRes.ForeignUpperSpan.Value.Name;
        }

        /// <summary>
        /// Holds the five span column pairs for a relationship. Each pair is a property for
        /// reflection reads and its column attribute for the SQL name.
        /// </summary>
        public sealed class PointOnSpanData : RelationshipTypeData
        {
            public KeyValuePair<PropertyInfo, ColumnAttribute> HostSpanIdentifier { get; set; }
            public KeyValuePair<PropertyInfo, ColumnAttribute> HostSpanPoint { get; set; }

            public KeyValuePair<PropertyInfo, ColumnAttribute> ForeignSpanIdentifier { get; set; }
            public KeyValuePair<PropertyInfo, ColumnAttribute> ForeignLowerSpan { get; set; }
            public KeyValuePair<PropertyInfo, ColumnAttribute> ForeignUpperSpan { get; set; }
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
