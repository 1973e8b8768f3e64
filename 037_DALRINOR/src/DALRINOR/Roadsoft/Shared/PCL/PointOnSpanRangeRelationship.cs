/*
 * Models a relationship in which a host row matches a foreign row when both carry the same span
 * identifier and the host's point value lies between the foreign row's lower and upper bounds,
 * with both bounds included. The five column pairs must be assigned before use, because join
 * building, the existence check and ToString all read `.Value.Name` from them. BuildInnerJoin and
 * BuildLeftOuterJoin delegate to BuildJoin, which resolves aliases and appends the predicate from
 * Condition. DoesHostHaveRelationshipToForeignValue runs the same predicate as a COUNT query,
 * passing the foreign row's values as parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class PointOnSpanRangeRelationship : RelationshipResolver
    {
        /// <summary>
        /// Same text as the literal that Initialize registers with, and as
        /// PointOnSpanStrategy.PointOnSpanKey.
        /// </summary>
        public const string KEY = "PointOnSpanningEntityRelationship";

        private readonly ISQLLanguageService _LanguageService;

        /// <summary>
        /// Maps the key to this type in RelationshipResolver, so it must run before a resolver of
        /// this kind is looked up.
        /// </summary>
        public static void Initialize()
        {
            RelationshipResolver.AddResolver("PointOnSpanningEntityRelationship", typeof(PointOnSpanRangeRelationship));
        }

        /// <summary>
        /// Host side: Key is the property, read by reflection, and Value.Name is the SQL column.
        /// These pairs come from properties marked with SpanIdentifierAttribute and
        /// PointOnSpanAttribute. Left unset, Value is null and every method here throws
        /// NullReferenceException.
        /// </summary>
        public KeyValuePair<PropertyInfo, ColumnAttribute> HostSpanIdentifier { get; set; }
        public KeyValuePair<PropertyInfo, ColumnAttribute> HostSpanPoint { get; set; }

        /// <summary>
        /// Foreign side: the span identifier plus the inclusive lower and upper bounds that the
        /// host point is tested against.
        /// </summary>
        public KeyValuePair<PropertyInfo, ColumnAttribute> ForeignSpanIdentifier { get; set; }
        public KeyValuePair<PropertyInfo, ColumnAttribute> ForeignLowerSpan { get; set; }
        public KeyValuePair<PropertyInfo, ColumnAttribute> ForeignUpperSpan { get; set; }

        public PointOnSpanRangeRelationship(ISQLLanguageService languageService)
            : base(languageService)
        {
            _LanguageService = languageService;
        }

        public override string BuildInnerJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false,
            bool skipHostToJoinTable = false)
        {
            return BuildJoin(JoinType.Inner, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        /// <summary>
        /// Given foreignAlias "f" and no host alias, this yields "INNER JOIN  &lt;foreign
        /// TableKey&gt; AS f ON &lt;host TableKey&gt;.&lt;id&gt;=[f].&lt;id&gt; AND …". The alias
        /// goes after the table name and the bracketed form goes into the condition. Any joinType
        /// other than Inner or Left throws.
        /// </summary>
        public override string BuildJoin(JoinType joinType = JoinType.Inner, string foreignAlias = "", string hostAlias = "", bool inverted = false,
            bool skipHostToJoinTable = false)
        {
            string fAlias = "";

            if (!foreignAlias.IsNullOrEmpty())
            {
                fAlias = "AS " + foreignAlias;
                foreignAlias = "[" + foreignAlias + "]";
            }
            else
            {
                foreignAlias = ForeignInitializer.TableKey;
            }

            string hAlias = "";

            if (!hostAlias.IsNullOrEmpty())
            {
                hAlias = "AS " + hostAlias;
                hostAlias = "[" + hostAlias + "]";
            }
            else
            {
                hostAlias = InputData.HostInitializer.TableKey;
            }

            string joinSyntax;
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

            var condition = Condition(hostAlias, foreignAlias);

            // Inverted joins the host table, with the host alias, instead of the foreign one. The
            // condition stays the same.
            if (inverted)
            {
                return joinSyntax + " " + InputData.HostInitializer.TableKey + " " + hAlias + " ON " + condition;
            }
            return joinSyntax + " " + ForeignInitializer.TableKey + " " + fAlias + " ON " +
                   condition;
        }

        /// <summary>
        /// Builds a three-part predicate: the span identifiers are equal, point &gt;= lower and
        /// point &lt;= upper. A point that equals either bound still matches. The verbatim string
        /// puts a line break and spaces into the SQL, which does not change its meaning.
        /// </summary>
        private string Condition(string hostAliasString, string foreignAlias)
        {
            var condition = hostAliasString + "." + HostSpanIdentifier.Value.Name + "="
                            + foreignAlias + "." + ForeignSpanIdentifier.Value.Name + " AND " + @"
                  " + hostAliasString + "." + HostSpanPoint.Value.Name + ">=" + foreignAlias + "." + ForeignLowerSpan.Value.Name
                            + " AND " + hostAliasString + "." + HostSpanPoint.Value.Name + "<=" + foreignAlias +
                            "." + ForeignUpperSpan.Value.Name;

            return condition;
        }

        public override string BuildLeftOuterJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false,
            bool skipHostToJoinTable = false)
        {
            return BuildJoin(JoinType.Left, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        public override bool DoesHostHaveRelationshipToForeignValue(IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            // Reads the foreign entity's span identifier and bounds by reflection through the
            // stored properties.
            var foreignSpanID = ForeignSpanIdentifier.Key.GetValue(foreignEntity);
            var foreignLowerRange = ForeignLowerSpan.Key.GetValue(foreignEntity);
            var foreignUpperRange = ForeignUpperSpan.Key.GetValue(foreignEntity);

            // The values go in as @-parameters rather than literals; only the table and column
            // names are concatenated.
            var hostHasForeignSpanApplied = InputData.HostInitializer.TableKey + "." + HostSpanIdentifier.Value.Name +
                                            "=@foreignSpanID AND " + @"
                  " + InputData.HostInitializer.TableKey + "." + HostSpanPoint.Value.Name + ">="
                                            + "@foreignSpanLow" + " AND " + InputData.HostInitializer.TableKey + "." +
                                            HostSpanPoint.Value.Name + @"<="
                                            + @"@foreignSpanUp";

            var query = "SELECT COUNT(" + InputData.HostInitializer.TableKey + "." + HostSpanIdentifier.Value.Name + ") FROM " +
                        InputData.HostInitializer.TableKey + " WHERE " + hostHasForeignSpanApplied;

            // COUNT returns one scalar, which is parsed from its string form. For example, span 7
            // with bounds 0 and 2.5 counts host rows with span 7 and a point from 0 to 2.5, and
            // any nonzero count gives true.
            var result = int.Parse(DALUtils.Inline.GetScalar(connectionProvider, query, new object[]
            {
                "@foreignSpanID", foreignSpanID,
                "@foreignSpanLow", foreignLowerRange,
                "@foreignSpanUp", foreignUpperRange
            }).ToString());

            return result != 0;
        }

        /// <summary>
        /// Format: "HostKey -SpanId, Point =&gt; ForeignKey -SpanId,Lower,Upper".
        /// </summary>
        public override string ToString()
        {
            return InputData.HostInitializer.TableKey + " -" + HostSpanIdentifier.Value.Name + ", " + HostSpanPoint.Value.Name + " => " +
                   ForeignInitializer.TableKey + " -" + ForeignSpanIdentifier.Value.Name + "," + ForeignLowerSpan.Value.Name + "," + ForeignUpperSpan.Value.Name;
        }

        [Obsolete]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext,
            bool populateAdditionalCollections, DbTransaction transaction, int id)
        {
            return new Dictionary<int, List<object>>();
        }
    
        /// <summary>
        /// Like the overload above, it always returns an empty dictionary.
        /// </summary>
        public override Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext,
            bool populateAdditionalCollections, IRelationshipRecursionShield recursionShield, DbTransaction transaction, int id)
        {
            return new Dictionary<int, List<object>>();
        }
}
}
