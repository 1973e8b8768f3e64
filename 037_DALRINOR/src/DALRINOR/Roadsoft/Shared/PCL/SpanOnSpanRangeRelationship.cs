/*
 * Builds the SQL join text and a row-count check that relate host rows to foreign rows when both
 * share a span identifier and the host's beginning point lies inside the foreign row's
 * lower-to-upper range, ends included. Five column pairs, each a property plus its column
 * attribute, describe the columns involved. Every join, query and ToString call reads them, so all
 * five must be set first, or reading Value.Name or Key of a default pair fails. BuildInnerJoin and
 * BuildLeftOuterJoin only choose the join type for BuildJoin, which resolves the aliases and hands
 * them to Condition.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class SpanOnSpanRangeRelationship : RelationshipResolver
    {
        private readonly ISQLLanguageService _LanguageService;
        public const string KEY = "SpanOnSpanningEntityRelationship";

        public static void Initialize()
        {
            AddResolver(KEY, typeof(SpanOnSpanRangeRelationship));

        }

        /// <summary>
        /// Host column that must equal the foreign span identifier, both in the join condition and
        /// in the count query.
        /// </summary>
        public KeyValuePair<PropertyInfo,ColumnAttribute> HostSpanIdentifier
        {
            get;
            set;
        }


        /// <summary>
        /// Host point tested against the foreign range: a row matches when lower &lt;= point &lt;=
        /// upper.
        /// </summary>
        public KeyValuePair<PropertyInfo,ColumnAttribute> HostSpanBegPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Foreign span identifier column; its property is also read from the foreign entity in
        /// DoesHostHaveRelationshipToForeignValue.
        /// </summary>
        public KeyValuePair<PropertyInfo,ColumnAttribute> ForeignSpanIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// Lower bound of the foreign range, compared with &gt;= so a point equal to it still
        /// matches.
        /// </summary>
        public KeyValuePair<PropertyInfo,ColumnAttribute> ForeignLowerSpan
        {
            get;
            set;
        }

        /// <summary>
        /// Upper bound of the foreign range, compared with &lt;= so the range is closed at both
        /// ends.
        /// </summary>
        public KeyValuePair<PropertyInfo,ColumnAttribute> ForeignUpperSpan
        {
            get;
            set;
        }

        public SpanOnSpanRangeRelationship(ISQLLanguageService languageService)
            : base(languageService)
        {
            _LanguageService = languageService;
        }

        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipResolver.BuildInnerJoin"/>
        //-----------------------------------------------------------------------------------------
        public override string BuildInnerJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(JoinType.INNER_JOIN, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipResolver.BuildJoin"/>
        //-----------------------------------------------------------------------------------------
        public override string BuildJoin(JoinType joinType = JoinType.INNER_JOIN, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            // A given alias "F" becomes "AS F" after the table name, while the condition uses
            // "[F]". With an empty or null alias, the condition uses the table key itself and no
            // AS text is written.
            string foreignAliasString = "";
            if (!foreignAlias.IsNullOrEmpty())
            {
                foreignAliasString = "AS " + foreignAlias;
                foreignAlias = "[" + foreignAlias + "]";
            }
            else
            {
                foreignAlias = ForeignInitializer.TableKey;
            }

            // The host alias is resolved the same way; its AS text is only written out when the
            // join is inverted.
            string hostAliasString = "";
            if (!hostAlias.IsNullOrEmpty())
            {
                hostAliasString = "AS " + hostAlias;
                hostAlias = "[" + hostAlias + "]";
            }
            else
            {
                hostAlias = InputData.HostInitializer.TableKey;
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
                    // Any other join type throws before any text is built.
                    throw new ArgumentOutOfRangeException("joinType", joinType, null);
            }
            // With aliases "H" and "F" this gives "[H].SpanCol=[F].SpanCol AND
            // [H].BegCol>=[F].LowCol AND [H].BegCol<=[F].UpCol". The verbatim string only adds a
            // line break and spaces inside the SQL.
            string joinCondition = Condition(hostAliasString: hostAlias, foreignAlias: foreignAlias);

            // Inverted puts the host table and its alias after the join keyword; the ON condition
            // is the same either way.
            if (inverted)
            {
                return joinString + " " + InputData.HostInitializer.TableKey + " " + hostAliasString + " ON " + joinCondition;
            }
            // Example: a left outer join with alias "F" gives "LEFT OUTER JOIN  <foreign table
            // key> AS F ON …". The double space comes from the keyword's trailing space plus the
            // added one.
            return joinString + " " + ForeignInitializer.TableKey + " " + foreignAliasString + " ON " + joinCondition;
        }

        /// <summary>
        /// The hostAliasString parameter receives the resolved host prefix (a bracketed alias or
        /// the table key), not the "AS" text.
        /// </summary>
        string Condition(string hostAliasString, string foreignAlias)
        {
            return hostAliasString + "." + HostSpanIdentifier.Value.Name + "=" + foreignAlias + "." + ForeignSpanIdentifier.Value.Name + " AND " + @"
                  " + hostAliasString + "." + HostSpanBegPoint.Value.Name + ">=" + foreignAlias + "." + ForeignLowerSpan.Value.Name + " AND " + hostAliasString + "." + HostSpanBegPoint.Value.Name + "<=" + foreignAlias + "." + ForeignUpperSpan.Value.Name;
        }


        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipResolver.BuildLeftOuterJoin"/>
        //-----------------------------------------------------------------------------------------
        public override string BuildLeftOuterJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
        {
            return BuildJoin(JoinType.LEFT_OUTER_JOIN, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
        }

        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipResolver.DoesHostHaveRelationshipToForeignValue"/>
        //-----------------------------------------------------------------------------------------
        public override bool DoesHostHaveRelationshipToForeignValue(IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
        {
            // The three values are read from the foreign entity by reflection and passed as
            // parameters, not pasted into the SQL.
            object foreignSpanID = ForeignSpanIdentifier.Key.GetValue(foreignEntity);
            object foreignSpanLow = ForeignLowerSpan.Key.GetValue(foreignEntity);
            object foreignSpanUp = ForeignUpperSpan.Key.GetValue(foreignEntity);

            string condition = InputData.HostInitializer.TableKey + "." + HostSpanIdentifier.Value.Name + "=@foreignSpanID AND " + @"
                  " + InputData.HostInitializer.TableKey + "." + HostSpanBegPoint.Value.Name + ">=@foreignSpanLow AND " + InputData.HostInitializer.TableKey + "." + HostSpanBegPoint.Value.Name + "<=@foreignSpanUp";

            // Uses table keys rather than aliases. Example: a foreign span 7 with range 0.0 to 1.5
            // counts the host rows on span 7 whose beginning point is between 0.0 and 1.5
            // inclusive.
            string checkHostToForeignQuery = "SELECT COUNT(" + InputData.HostInitializer.TableKey + "." + HostSpanIdentifier.Value.Name + ") FROM " + InputData.HostInitializer.TableKey + " WHERE " + condition;

            // The scalar is turned into text and parsed as an integer; any non-zero count returns
            // true.
            return Int32.Parse(DAL.Inline.GetScalar(connectionProvider, checkHostToForeignQuery, "@foreignSpanID", foreignSpanID, "@foreignSpanLow", foreignSpanLow, "@foreignSpanUp", foreignSpanUp).ToString()) != 0;
        }

        //-----------------------------------------------------------------------------------------
        /// <see cref="RelationshipResolver.ToString"/>
        //-----------------------------------------------------------------------------------------
        public override string ToString()
        {
            // Produces text such as "HostKey -SpanCol, BegCol => ForeignKey
            // -SpanCol,LowCol,UpCol", reading the same five column names.
            return InputData.HostInitializer.TableKey + " -" + HostSpanIdentifier.Value.Name + ", " + HostSpanBegPoint.Value.Name + " => " + ForeignInitializer.TableKey + " -" + ForeignSpanIdentifier.Value.Name + "," + ForeignLowerSpan.Value.Name + "," + ForeignUpperSpan.Value.Name;
        }

        /// <summary>
        /// Returns a new empty dictionary on each call; none of the arguments is read.
        /// </summary>
        [Obsolete]
        public override Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext, bool populateAdditionalCollections, DbTransaction transaction, int id)
        {
            var results = new Dictionary<int, List<object>>();

            return results;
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
