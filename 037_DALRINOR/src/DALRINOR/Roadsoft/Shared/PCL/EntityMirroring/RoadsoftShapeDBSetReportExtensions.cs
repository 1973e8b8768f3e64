/*
 * Builds the SQL text and the report field descriptors used to print reports for a shape-backed
 * entity set, either for the whole asset layer, for child entities reached through a relationship,
 * or for one record on a print screen. Each public builder makes separate buffers for the SELECT
 * list, the FROM/JOIN clauses and the WHERE clause. It fills them first through
 * JoinEntityFieldsToReportQuery (host table, inheritance tables, browsable columns, lookup
 * relationships) and then through JoinLinearReference (location columns chosen by the layer's
 * linear reference type). Every column appended to the SELECT list gets a matching
 * ReportDetailField whose width is estimated by a separate live query. The layer and sub-entity
 * builders finish through BuildFullReportQuery, which wraps everything in a filtered and an
 * unfiltered branch.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.Reports;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.String;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Every member is static and works only on the buffers and lists the caller passes in, so the
    /// order in which the join helpers are called decides the column order of the SELECT list.
    /// </summary>
    public static class RoadsoftShapeDBSetReportExtensions
    {
        #region Query Builders
        private static string BuildFullReportQuery(EntityDBInitializer entityInitializer, StringBuilder select, StringBuilder fromJoins, StringBuilder where)
        {
            var eiName = entityInitializer.Table.Name;
            var eiSchema = entityInitializer.Table.Schema;
            // The filter join names the host table as schema.table with no alias, which matches
            // how JoinEntityFieldsToReportQuery writes the FROM clause; a null fromJoins becomes
            // an empty string through the null-conditional call.
            var filteredIDQuery = $@"{fromJoins?.ToString()}{Environment.NewLine}INNER JOIN #Filter ON {eiSchema}.{eiName}.ID=#Filter.ID";
            return
                @"SET NOCOUNT ON;
                    IF @IsFiltered=1
                     BEGIN
                        " +
                @select.ToString().Trim(',', ' ') + Environment.NewLine +
                filteredIDQuery + Environment.NewLine +
                @where + @"
                     END
                    ELSE
                     BEGIN
                        " +
                @select.ToString().Trim(',', ' ') + Environment.NewLine +
                @fromJoins?.ToString() + Environment.NewLine +
                where + @"
                     END";
        }

        /// <summary>
        /// Builds the detail fields and query for rows of a related (foreign) entity reached from
        /// the shape set's host entity. The query starts FROM the foreign table and walks back to
        /// the host along the relationship's search list. It selects both IDs so child rows can be
        /// matched to parents: a host table named Road and a foreign table named Activity yield the
        /// aliases RoadIDParent and ActivityIDChild. The same aliases are stored in
        /// subReportQueryKey, so the select aliases and the key always agree.
        /// </summary>
        public static List<ReportDetailField> BuildReportSubEntityDetailFields<T>(this RoadsoftShapeDBSet<T> shapeDBSet, IRelationshipResolver foreignRel, out string query, out SubReportQueryKey subReportQueryKey, bool mostRecentOnly = false, string querySelect = "", string queryWhere = "")
            where T : class, IMirrorableShapeEntity, new()
        {
            var detailFields = new List<ReportDetailField>();
            var select = new StringBuilder();
            var foreignEntityInitializer = (EntityDBInitializer) foreignRel.ForeignInitializer;            
            var hostEntityInitializer = (EntityDBInitializer) foreignRel.InputData.HostInitializer;
            subReportQueryKey = new SubReportQueryKey(foreignRel, $"{hostEntityInitializer.Table.Name}IDParent", $"{foreignEntityInitializer.Table.Name}IDChild");
            select.Append($"SELECT {foreignEntityInitializer.TableKey}.ID AS '{subReportQueryKey.ForeignIDColumnName}', ");
            select.Append($"{hostEntityInitializer.TableKey}.ID AS '{subReportQueryKey.EntityIDColumnName}', ");
            var fromJoins = new StringBuilder();
            var where = new StringBuilder();
            // The foreign entity's own DB set is passed as the reported set. Because its
            // initializer differs from the shape set's, the ReportDefault Show=false filtering in
            // JoinEntityFieldsToReportQuery is not applied to these fields.
            var foreignDBSet = shapeDBSet.DBContext.GetDBSet(foreignEntityInitializer);
            // foreignRel must be the last node of one of shapeDBSet.SearchLists, or the First
            // lookup inside the join builder throws InvalidOperationException.
            JoinEntityFieldsToReportQuery(shapeDBSet, foreignDBSet, foreignEntityInitializer, shapeDBSet.ConnectionProvider, select, fromJoins, where, detailFields, foreignRelationship: foreignRel);
            // With mostRecentOnly set, an extra inner join keeps only the foreign rows holding the
            // greatest OccurrenceDate per junction group. This is supported only for relationships
            // that have a junction table.
            if (mostRecentOnly)
            {
                if (foreignRel.RelData.HasJunctionTable) // Get the right activity:
                {
                    const string datePropName = "OccurrenceDate";
                    // Despite its name, dateProp holds the foreign table's TableAttribute; it is
                    // the table that MaxValueJoin takes the maximum from.
                    var dateProp = foreignRel.ForeignInitializer.Table;
                    // The foreign entity must map a property named exactly OccurrenceDate; First
                    // throws InvalidOperationException when no column has that name.
                    var dateCol = foreignRel.ForeignInitializer.ColumnAttributes
                        .First(col => col.Key.Name == datePropName).Value;
                    var activityIDJunctionCol = foreignRel.ForeignInitializer.KeyPair.Value;
                    var junctionTable = foreignRel.RelData.JunctionTable.Table;
                    var junctionPrimaryCol = foreignRel.RelData.JunctionTable.PrimaryColumn;
                    var junctionForeignCol = foreignRel.RelData.JunctionTable.ForeignColumn;
                    // The join groups the junction table by its primary column and links the
                    // foreign table through its key column and the junction's foreign column. As a
                    // result, each host-side row keeps only the foreign rows whose date equals the
                    // maximum for that group.
                    var maxDateJoin = MaxValueJoin(dateProp, dateCol, activityIDJunctionCol, junctionTable, junctionPrimaryCol, junctionForeignCol);
                    fromJoins.AppendLine(maxDateJoin);
                }
                else
                {
                    // Passing mostRecentOnly=true for a relationship without a junction table
                    // always ends here with an exception, so callers must only ask for the latest
                    // row on junction relationships.
                    throw new NotImplementedExceptionEx("Not sure how to handle activities that don't have junction tables. This is probably wrong.", nameof(BuildReportSubEntityDetailFields));
                }
            }
            // The layer name and the foreign type's display name are joined with one space. The
            // result becomes the count label in the road footer fields that the linear reference
            // helpers build.
            var assetName = shapeDBSet.RoadsoftLayerType.Name + " " + foreignEntityInitializer.Type.DisplayName();
            // Location columns are joined to the shape set's host table, not to the foreign table,
            // so the host must already be in the FROM clause through the search-list joins made
            // above.
            JoinLinearReference(shapeDBSet, (EntityDBInitializer)shapeDBSet.EntityInitializer, select, fromJoins, where, detailFields, assetName);

            // Extra select text is appended after the location columns, which end in ", ". A
            // caller's fragment therefore needs no leading comma, and any trailing comma it leaves
            // is trimmed later.
            if (!querySelect.IsNullOrEmpty()) select.Append(querySelect ?? "");
            if (!queryWhere.IsNullOrEmpty())
            {
                // The join helpers shown here never write to the where buffer, so it is normally
                // empty at this point and gets the WHERE keyword. If it already held text,
                // queryWhere would be appended directly and would need its own AND.
                if (where.Length == 0) where.Append("WHERE ");
                where.Append(queryWhere ?? "");
            }
            // The final query is built around the shape set's host initializer, so the #Filter
            // join in the filtered branch filters by host ID, not by foreign ID.
            query = BuildFullReportQuery((EntityDBInitializer)shapeDBSet.EntityInitializer, select, fromJoins, where);
            return detailFields;
        }

        /// <summary>
        /// For a junction table that has its own entity descriptor, adds one SELECT column, one
        /// INNER JOIN and one detail field for each relationship of the junction entity that points
        /// at a lookup-value type. Other relationships of the junction are ignored. The alias log
        /// is local to this call and starts empty.
        /// </summary>
        private static void JoinJunctionTableData<T>(RoadsoftShapeDBSet<T> shapeDBSet, IRelationshipResolver foreignRel, StringBuilder select, StringBuilder fromJoins, StringBuilder where, List<ReportDetailField> detailFields) where T : class, IMirrorableShapeEntity, new()
        {
            Dictionary<EntityDBInitializer, List<IRelationshipResolver>> joinLog = new Dictionary<EntityDBInitializer, List<IRelationshipResolver>>();
            List<string> unitColumnsFound = new List<string>();

            var junctionInitializer = (EntityDBInitializer)foreignRel.RelData.JunctionTable.EntityDescriptor;
            foreach(var j in junctionInitializer.RelationshipResolvers)
            {
                if (j.ForeignInitializer.Type.IsLookupValue())
                {
                    List<IRelationshipResolver> rls;
                    // joinLog groups resolvers by the lookup table they target, so two
                    // relationships to the same lookup table get distinct join aliases.
                    if(!joinLog.TryGetValue((EntityDBInitializer)j.ForeignInitializer, out rls))
                    {
                        rls = new List<IRelationshipResolver>();
                        joinLog.Add((EntityDBInitializer)j.ForeignInitializer, rls);
                    }
                    //T to foreign
                    var joinedTableName = j.ForeignInitializer.Table.Name;
                    rls.Add(j);
                    // The suffix is the resolver's position in its table's list after it is added:
                    // the first relationship to a lookup table named Color gets Color0, the second
                    // gets Color1.
                    joinedTableName += rls.IndexOf(j).ToString();
                    var foreignTableSectionSchema = j.ForeignInitializer.Table.Schema;
                    var foreignTableName = j.ForeignInitializer.Table.Name;

                    //Get all lookup reports of this object, only lookups though
                    string lookupPropertyDisplayName = j.PropertyDisplayName;
                    string lookupPropertyAbbreviation = j.Abbreviation();
                    // The result column alias is "col" plus the relationship name, and the same
                    // text becomes FieldColumnName, which is how the report binds the field to the
                    // query column.
                    var prettyNameColumn = "col" + j.InputData.RelationshipName;
                    // Lookup types must expose a property named Abbreviation; its column is what
                    // gets shown, and First throws if it is missing.
                    var orderingColumnName = j.ForeignInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == "Abbreviation").Value.Name;

                    select.Append($"{joinedTableName}.{orderingColumnName} AS '{prettyNameColumn}', ");
                    fromJoins.AppendLine(j.BuildJoin(JoinType.InnerJoin, joinedTableName));

                    //Estimate column width
                    var maxValueQuery = $"SELECT TOP 1 {orderingColumnName}, MAX(LEN({orderingColumnName})) AS high FROM {foreignTableSectionSchema}.{foreignTableName} GROUP BY {orderingColumnName} ORDER BY high DESC";
                    var maxRow = DALUtils.Inline.GetDataRow(shapeDBSet.ConnectionProvider, maxValueQuery);
                    var columnLongestValue = "";
                    // GetDataRow may return no row, for example on an empty table, in which case
                    // the longest value stays empty and wrapping stays off.
                    if (maxRow != null)
                        columnLongestValue = maxRow[orderingColumnName].ToSafeString();

                    // Text longer than 50 characters turns on wrapping; a 51-character
                    // abbreviation gives AllowWrap true, while exactly 50 gives false.
                    var rdf = new ReportDetailField
                    {
                        AllowWrap = columnLongestValue.Length > 50,
                        FieldName = lookupPropertyDisplayName,
                        FieldNameAbbreviation = lookupPropertyAbbreviation,
                        FieldColumnName = prettyNameColumn,
                        Index = LocateBestIndex(j),
                        LongestValue = columnLongestValue,
                        FieldFormat = "",
                        GroupNumber = 0,
                        HasGroup = false,
                        DataType = j.ForeignInitializer.Type,
                        ViewType = j.GetCustomAttribute<ViewAttribute>()?.View ?? ViewType.None
                    };
                    // Boolean display strings replace the default true/false text only when the
                    // relationship carries the attribute.
                    var boolAttribute = j.GetCustomAttribute<BooleanDisplayStringsAttribute>();
                    if (boolAttribute != null)
                    {
                        rdf.TrueString = boolAttribute.True;
                        rdf.FalseString = boolAttribute.False;
                    }

                    if (unitColumnsFound.Contains(prettyNameColumn))
                        rdf.IsUnitsField = true;
                    detailFields.Add(rdf);
                }
            }
        }

        /// <summary>
        /// Chooses a field's sort position: an explicit ReportConfiguration default index wins,
        /// then the Display attribute's Order. If neither attribute is present, int.MaxValue places
        /// the field after every configured one.
        /// </summary>
        private static int LocateBestIndex(IRelationshipResolver res)
        {
            var reportConfig = res.GetCustomAttribute<ReportConfigurationAttribute>();
            if (reportConfig != null)
                return reportConfig.DefaultIndex;
            var display = res.GetCustomAttribute<DisplayAttribute>();
            if (display != null)
                return display.Order;

            return int.MaxValue;
        }
        /// <summary>
        /// Same priority for plain properties, except that the fallback comes from the Order
        /// extension instead of int.MaxValue.
        /// </summary>
        private static int LocateBestIndex(PropertyInfo pi)
        {
            var reportConfig = pi.GetCustomAttribute<ReportConfigurationAttribute>();
            if (reportConfig != null)
                return reportConfig.DefaultIndex;
            return pi.Order();
        }

        /// <summary>
        /// Returns a single report-footer field that shows the record total for the asset. The
        /// seven-character sample "9999999" only sets the column width, so wrapping is off. The
        /// column name is the expression text "Count(*)", not a select alias, so the report
        /// renderer must evaluate it itself.
        /// </summary>
        public static List<ReportField> BuildReportAssetFields<T>(this RoadsoftShapeDBSet<T> shapeDBSet, string assetName)
            where T : class, IMirrorableShapeEntity, new()
        {
            var reportFields = new List<ReportField>();
            var longestValue = "9999999";
            reportFields.Add(new ReportField(ReportPart.ReportFooter)
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = $"Total {assetName}(s):",
                FieldNameAbbreviation = "Name",
                FieldColumnName = "Count(*)",
                Index = 0,
                LongestValue = longestValue,
                FieldFormat = "",
                DataType = typeof(string)
            });
            return reportFields;
        }

        /// <summary>
        /// Builds the main layer report. The same shape set is passed as both the host and the
        /// reported set, so the initializer comparison in the join builder succeeds and
        /// filterOnReportAttribute=true drops every column or lookup marked ReportDefault with
        /// Show=false.
        /// </summary>
        public static List<ReportDetailField> BuildReportAssetDetailFields<T>(this RoadsoftShapeDBSet<T> shapeDBSet, out string query)
            where T : class, IMirrorableShapeEntity, new()
        {
            var detailFields = new List<ReportDetailField>();
            var select = new StringBuilder();
            // Unlike the sub-entity and print-screen builders, no ID column is selected first; the
            // SELECT list begins directly with entity fields.
            select.Append("SELECT ");
            var fromJoins = new StringBuilder();
            var where = new StringBuilder();

            JoinEntityFieldsToReportQuery(shapeDBSet, shapeDBSet, (EntityDBInitializer)shapeDBSet.EntityInitializer, shapeDBSet.ConnectionProvider, select, fromJoins, where, detailFields, true);

            // The layer type's description becomes the count label in the location footers, for
            // example "9999 Culvert(s)" when the description is Culvert.
            string countDisplayText = shapeDBSet.RoadsoftLayerType.Description;
            JoinLinearReference(shapeDBSet, (EntityDBInitializer)shapeDBSet.EntityInitializer, select, fromJoins, where, detailFields, countDisplayText);

            query = BuildFullReportQuery((EntityDBInitializer)shapeDBSet.EntityInitializer, select, fromJoins, where);
            return detailFields;
        }

        /// <summary>
        /// Builds a multi-query package for one record. The query list alternates a one-row
        /// "TableName" select with the data query for that table: first the host's name and its
        /// query, then one pair per sub-report. A consumer must read the results in those pairs.
        /// Entity columns go into the returned list, location columns into inventoryFields, and
        /// each sub-report adds a marker field.
        /// </summary>
        public static List<ReportDetailField> BuildReportPrintScreenFields<T>(this RoadsoftShapeDBSet<T> shapeDBSet, IEnumerable<ISubEntityReport> printScreenSubReports, out List<string> query, out List<ReportDetailField> inventoryFields, out SubReportQueryKey subReportQueryKey) 
            where T : class, IMirrorableShapeEntity, new()
        {
            inventoryFields = new List<ReportDetailField>();
            query = new List<string>();
            // The table key is embedded as a string literal, so the first result set is a single
            // row naming the host table.
            query.Add("SELECT '" + shapeDBSet.EntityInitializer.TableKey + "' as TableName");
            var detailFields = new List<ReportDetailField>();
            var select = new StringBuilder();
            var entityInitializer = (EntityDBInitializer)shapeDBSet.EntityInitializer;
            var parentIDColumnName = entityInitializer.Table.Name + "IDParent";
            // Only the parent column is known here; the key carries no relationship and no child
            // column name.
            subReportQueryKey = new SubReportQueryKey(null, parentIDColumnName, null);
            select.Append($"SELECT {entityInitializer.TableKey}.ID AS '{parentIDColumnName}', ");
            var fromJoins = new StringBuilder();
            var where = new StringBuilder();
            where.Append($"WHERE {shapeDBSet.EntityInitializer.TableKey}.ID = @ID");

            // filterOnReportAttribute is left false, so every browsable column is included even
            // when ReportDefault hides it in the layer report.
            JoinEntityFieldsToReportQuery(shapeDBSet, shapeDBSet, (EntityDBInitializer)shapeDBSet.EntityInitializer, shapeDBSet.ConnectionProvider, select, fromJoins, where, detailFields);
            string countDisplayText = shapeDBSet.RoadsoftLayerType.Description;
            // Location fields are collected into inventoryFields, so the returned detail list
            // holds only entity columns and sub-report markers.
            JoinLinearReference(shapeDBSet, (EntityDBInitializer)shapeDBSet.EntityInitializer, select, fromJoins, where, inventoryFields, countDisplayText);
            query.Add(@select.ToString().Trim(',', ' ') + Environment.NewLine +
                         @fromJoins?.ToString() + Environment.NewLine +
                         @where);

            // The counter is raised before use, so the first sub-report marker gets Index 1, the
            // second 2, and so on.
            var queryIndex = 0;
            foreach (var report in printScreenSubReports)
            {
                queryIndex++;
                select.Clear();
                fromJoins.Clear();
                where.Clear();
                select.Append($"SELECT {shapeDBSet.EntityInitializer.TableKey}.ID,");
                where.Append($"WHERE {shapeDBSet.EntityInitializer.TableKey}.ID = @ID");
                // Each sub-report adds two queries: its table-name row and its own prepared query
                // text, which must itself use the @ID parameter supplied for the host.
                query.Add($"SELECT '{report.Relationship.ForeignInitializer.TableKey}' AS TableName");
                query.Add(report.Query);
                // Marker fields carry no column binding; IsSubReport and SubReportID tell the
                // renderer to place the sub-report's result set at this index.
                var tableDetailAttribute = new ReportDetailField
                {
                    AllowWrap = false,
                    FieldName = report.Relationship.ForeignInitializer.TableKey,
                    FieldNameAbbreviation = report.Relationship.ForeignInitializer.Table.Name,
                    Index = queryIndex,
                    DataType = report.Relationship.ForeignInitializer.Type,
                    IsSubReport = true,
                    SubReportID = report.ReportID
                };
                detailFields.Add(tableDetailAttribute);
            }
            return detailFields;
        }

        #endregion

        #region Query Join Builders

        /// <summary>
        /// Joins the properties for the entity and Lookups for the entityInitializer's IRelationshipResolvers
        /// </summary>
        private static void JoinEntityFieldsToReportQuery<T>(RoadsoftShapeDBSet<T> shapeDBSet, IDBSet dbSet, EntityDBInitializer entityInitializer, IDBConnectionProvider connectionProvider, StringBuilder select, StringBuilder fromJoins, StringBuilder where, List<ReportDetailField> detailFields, bool filterOnReportAttribute = false, IRelationshipResolver foreignRelationship = null)
            where T : class, IMirrorableShapeEntity, new()
        {
            // joinLog gives each lookup relationship a unique join alias per target table.
            // unitColumnsFound collects the aliases that other fields name as their units, so
            // those fields can be flagged as unit fields. joined lists the tables already in the
            // FROM clause so inheritance tables are not joined twice. All three start empty on
            // every call.
            Dictionary<EntityDBInitializer, List<IRelationshipResolver>> joinLog = new Dictionary<EntityDBInitializer, List<IRelationshipResolver>>();
            List<string> unitColumnsFound = new List<string>();
            var joined = new List<EntityDBInitializer>();
            var hostTableName = entityInitializer.Table.Name;
            var hostTableSchema = entityInitializer.Table.Schema;

            // The FROM table gets no alias; the inheritance joins, location joins and #Filter join
            // all refer to it as schema.table.
            fromJoins.AppendLine($"FROM {hostTableSchema}.{hostTableName}");
            joined.Add(entityInitializer);

            //First join multiple tier, one way to many to one relationship tables. Traverse so we can rejoin them after adding entity rel's
            if (foreignRelationship != null)
            {
                // foreignRelationship must be the last node of one of the shape set's search
                // lists, otherwise First throws. The walk runs from that last node back to the
                // first, so a chain A→B→C joins C's relationship first, then B's, then A's, which
                // links outward from the foreign table named in FROM.
                var rls = shapeDBSet.SearchLists.First(ll => ll.Last.Value == foreignRelationship).Last;
                while (rls != null)
                {
                    fromJoins.AppendLine(rls.Value.BuildJoin(JoinType.InnerJoin, "", "", true, false));
                    // A junction table with its own descriptor also contributes its lookup
                    // columns. Default junction tables only take part through the relationship
                    // join itself.
                    if (rls.Value.RelData.HasJunctionTable && !rls.Value.RelData.JunctionTable.IsDefaultJunctionTable) //If the junction table has it's own entity descriptor object, map the options of that, ignoring reload resolvers
                    {
                        JoinJunctionTableData(shapeDBSet, rls.Value, select, fromJoins, where, detailFields);
                    }
                    rls = rls.Previous;
                }
            }

            // Each initializer supplied by the inheritance walk has its table joined on ID to the
            // host table, which assumes the inherited tables share the host's ID values. The ON
            // clause always uses the host table as the parent, not the previous level.
            entityInitializer.ForInheritanceChain(dbInitializer =>
            {
                var tableName = dbInitializer.Table.Name;
                var tableSchema = dbInitializer.Table.Schema;
                var parent = entityInitializer.Table;
                // The host initializer was added to joined before the walk, so its own table is
                // never joined a second time.
                if (!joined.Contains(dbInitializer))
                {
                    fromJoins.AppendLine($"INNER JOIN {tableSchema}.{tableName} ON {parent.Schema}.{parent.Name}.ID={tableSchema}.{tableName}.ID");
                    joined.Add((EntityDBInitializer)dbInitializer);
                }

                //Only map attributes to fields
                foreach (var col in dbInitializer.ColumnAttributes)
                {
                    // Some properties are used for internal operations and should probably never be shown.
                    if (!col.Key.IsBrowsable())
                        continue;

                    //Handle result filtering from ReportConfigurationAttributes
                    if (shapeDBSet.EntityInitializer == dbSet.EntityInitializer)
                    {
                        // ReportDefault hiding applies only when the reported set is the shape set
                        // itself and the caller asked for filtering; for sub-entity reports the
                        // two initializers differ and every browsable column is kept.
                        var reportable = col.Key.GetCustomAttribute<ReportDefaultAttribute>();
                        if (filterOnReportAttribute && reportable != null && !reportable.Show)
                            continue;
                    }

                    // Finds the properties that serve as units for this column. Units whose own
                    // ReportDefault says Show=false are removed below, so they never reach
                    // UnitColumns.
                    var hasUnits = col.Key.HasUnitProperties(dbInitializer.Type, out var unitProperties);
                    // Iterating over a ToList snapshot lets the loop remove entries from
                    // unitProperties without invalidating the enumerator.
                    foreach (var unitProp in unitProperties.ToList())
                    {
                        var reterminizerMonstrosity = unitProp.GetCustomAttribute<ReportDefaultAttribute>();
                        if (reterminizerMonstrosity != null && !reterminizerMonstrosity.Show)
                            unitProperties.Remove(unitProp);
                    }
                    var maxWidth = "";
                    if (hasUnits)
                        try
                        {
                            unitProperties.ForEach(up =>
                            {
                                // Reading a unit property needs an instance made through the
                                // parameterless constructor. Any failure in this block, whether a
                                // missing constructor, a null value or a failed cast, is caught,
                                // and maxWidth falls back to empty.
                                var instance = Activator.CreateInstance(dbInitializer.Type);
                                var lookups = (EnhancedLookupValue)up.GetValue(instance);
                                foreach (EnhancedLookupValue evl in lookups.Values)
                                {
                                    if (maxWidth.Length < evl.Abbreviation.Length)
                                        maxWidth = evl.Abbreviation;
                                }
                            });
                        }
                        catch (Exception)
                        {
                            //It threw an activator error, maybe params are needed, abort
                            maxWidth = "";
                        }

                    string propInfoName = col.Key.DisplayName();
                    string abbreviation = col.Key.Abbreviation();
                    // The script comes from a ReportScriptAttribute on the property, or is empty
                    // when there is none.
                    string vbScript = PropertyInfoExtensions.VBScript(col.Key);
                    // Column aliases follow the pattern "col" plus the property name, the same
                    // pattern UnitColumns uses for unit properties, which is what lets unit fields
                    // be matched by alias.
                    string prettyNameColumn = "col" + col.Key.Name;
                    string orderByColumnName = col.Value.Name;

                    // Columns are qualified by the bare table name, which matches the unaliased
                    // tables in the FROM and inheritance joins.
                    select.Append($"{tableName}.{orderByColumnName} AS '{prettyNameColumn}', ");

                    //Estimate column width
                    var maxValueQuery = $"SELECT top 1 {orderByColumnName}, max(len({orderByColumnName})) AS high FROM {tableSchema}.{tableName} Group By {orderByColumnName} ORDER BY high DESC";
                    // One width query runs per column, scanning the whole table; a missing row
                    // leaves the longest value empty.
                    var maxRow = DALUtils.Inline.GetDataRow(connectionProvider, maxValueQuery);
                    var longestValue = "";
                    if (maxRow != null)
                    {
                        longestValue = maxRow[orderByColumnName].ToSafeString();
                        // For date columns the stored text is parsed back and rewritten in the
                        // current culture's short date pattern, so the width reflects the printed
                        // form instead of the full timestamp.
                        if (col.Key.PropertyType == typeof(DateTime))
                            longestValue = DateTime.Parse(longestValue).ToString("d");
                    }

                    // Index comes from the property's ReportConfiguration default or its Order,
                    // which places these fields after the negative indexes used by the location
                    // fields.
                    var rdf = new ReportDetailField
                    {
                        AllowWrap = longestValue.Length > 50,
                        FieldName = propInfoName,
                        FieldNameAbbreviation = abbreviation,
                        FieldColumnName = prettyNameColumn,
                        Index = LocateBestIndex(col.Key),
                        LongestValue = longestValue,
                        FieldFormat = "",
                        GroupNumber = 0,
                        HasGroup = false,
                        DataType = col.Key.PropertyType,
                        ViewType = col.Key.GetCustomAttribute<ViewAttribute>()?.View ?? ViewType.None,
                        VBScript = vbScript
                    };
                    // Only properties carrying BooleanDisplayStrings get custom true/false text.
                    var boolAtttribute = col.Key.GetCustomAttribute<BooleanDisplayStringsAttribute>();
                    if (boolAtttribute != null)
                    {
                        rdf.TrueString = boolAtttribute.True;
                        rdf.FalseString = boolAtttribute.False;
                    }

                    if (hasUnits)
                    {
                        foreach (var up in unitProperties)
                        {
                            // Each surviving unit property is recorded by its "col" alias, for
                            // example a unit property named Units becomes colUnits.
                            rdf.UnitColumns.Add($"col{up.Name}");
                        }

                    }
                    // Recording unit aliases here lets lookup fields created later in the same
                    // call mark themselves as unit fields at the IsUnitsField check below.
                    unitColumnsFound.AddRange(rdf.UnitColumns);
                    detailFields.Add(rdf);
                }

                // Only relationships to lookup-value types become columns; relationships to
                // ordinary entity tables are skipped.
                foreach (var rel in dbInitializer.RelationshipResolvers)
                {
                    //Only map enumerated lookup fields not tables
                    if (rel.ForeignInitializer.Type.IsLookupValue())
                    {
                        //Handle result filtering from ReportConfigurationAttributes
                        if (shapeDBSet.EntityInitializer == dbSet.EntityInitializer)
                        {
                            // Applies the same ReportDefault hiding rule as the column loop, and
                            // only under the same two conditions.
                            var reportAttribute = rel.GetCustomAttribute<ReportDefaultAttribute>();
                            if (filterOnReportAttribute && reportAttribute != null && !reportAttribute.Show)
                                continue;
                        }

                        // Unit relationships are pruned by their ReportDefault attribute the same
                        // way as unit properties, again over a ToList snapshot.
                        var hasUnits = rel.HasUnitProperties(out var unitRelationships);
                        foreach (var ur in unitRelationships.ToList())
                        {
                            var reterminizerMonstrosity = ur.GetCustomAttribute<ReportDefaultAttribute>();
                            if (reterminizerMonstrosity != null && !reterminizerMonstrosity.Show)
                                unitRelationships.Remove(ur);
                        }
                        var maxWidth = "";
                        if (hasUnits)
                            try
                            {
                                foreach (var ur in unitRelationships)
                                {
                                    // Loads every row of each unit lookup table through its DB
                                    // set. Any exception, including a failed cast to
                                    // EnhancedLookupValue, is caught and leaves maxWidth empty.
                                    var enumeratedValues = (shapeDBSet.DBContext.GetDBSet(ur.ForeignInitializer).Retrieve()).Cast<EnhancedLookupValue>();
                                    foreach (EnhancedLookupValue evl in enumeratedValues)
                                    {
                                        if (maxWidth.Length < evl.Abbreviation.Length)
                                            maxWidth = evl.Abbreviation;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                maxWidth = "";
                            }

                        List<IRelationshipResolver> rls;
                        // Alias numbering matches JoinJunctionTableData: the nth relationship in
                        // this call that targets a given lookup table gets that table's name with
                        // suffix n-1.
                        if (!joinLog.TryGetValue((EntityDBInitializer)rel.ForeignInitializer, out rls))
                        {
                            rls = new List<IRelationshipResolver>();
                            joinLog.Add((EntityDBInitializer)rel.ForeignInitializer, rls);
                        }
                        var joinedTableName = rel.ForeignInitializer.Table.Name;
                        rls.Add(rel);
                        joinedTableName += rls.IndexOf(rel).ToString();
                        var foreignTableSectionSchema = rel.ForeignInitializer.Table.Schema;
                        var foreignTableName = rel.ForeignInitializer.Table.Name;
                        var relPropInfoAtttribute = rel;
                        string lookupPropertyDisplayName = relPropInfoAtttribute.PropertyDisplayName;
                        string lookupPropertyAbbreviation = relPropInfoAtttribute.Abbreviation();
                        var prettyNameColumn = "col" + rel.InputData.RelationshipName;
                        // Requires an Abbreviation property on the lookup type; that abbreviation
                        // column is what the report prints for the lookup.
                        var orderingColumnName = rel.ForeignInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == "Abbreviation").Value.Name;

                        select.Append($"{joinedTableName}.{orderingColumnName} AS '{prettyNameColumn}', ");
                        // The join is built with the numbered alias, so the SELECT reference above
                        // must use the same alias to resolve.
                        fromJoins.AppendLine(rel.BuildJoin(JoinType.InnerJoin, joinedTableName));

                        //Estimate column width
                        var maxValueQuery = $"SELECT TOP 1 {orderingColumnName}, MAX(LEN({orderingColumnName})) AS high FROM {foreignTableSectionSchema}.{foreignTableName} GROUP BY {orderingColumnName} ORDER BY high DESC";
                        // The lookup's width is estimated from its whole table, not just from
                        // values used by the host rows.
                        var maxRow = DALUtils.Inline.GetDataRow(connectionProvider, maxValueQuery);
                        var columnLongestValue = "";
                        if (maxRow != null)
                            columnLongestValue = maxRow[orderingColumnName].ToSafeString();

                        // When the relationship carries no View attribute, ViewType falls back to
                        // the enum's zero value.
                        var rdf = new ReportDetailField
                        {
                            AllowWrap = columnLongestValue.Length > 50,
                            FieldName = lookupPropertyDisplayName,
                            FieldNameAbbreviation = lookupPropertyAbbreviation,
                            FieldColumnName = prettyNameColumn,
                            Index = LocateBestIndex(rel),
                            LongestValue = columnLongestValue,
                            FieldFormat = "",
                            GroupNumber = 0,
                            HasGroup = false,
                            DataType = rel.ForeignInitializer.Type,
                            ViewType = rel.GetCustomAttribute<ViewAttribute>()?.View ?? 0
                        };
                        var boolAtttribute = rel.GetCustomAttribute<BooleanDisplayStringsAttribute>();
                        if (boolAtttribute != null)
                        {
                            rdf.TrueString = boolAtttribute.True;
                            rdf.FalseString = boolAtttribute.False;
                        }

                        if (hasUnits)
                        {
                            foreach (var ur in unitRelationships)
                            {
                                // Each unit relationship adds its "col" alias. Any field already
                                // created whose alias appears in UnitColumns is flagged as a unit
                                // field now and recorded in unitColumnsFound. Fields created later
                                // are flagged at the IsUnitsField check below when their alias is
                                // already recorded.
                                rdf.UnitColumns.Add($"col{ur.InputData.RelationshipName}");
                                var unitField = detailFields.FirstOrDefault(uf => rdf.UnitColumns.Contains(uf.FieldColumnName));
                                if (unitField != null)
                                {
                                    unitField.IsUnitsField = true; //Def a units field if a field uses this AND the field derived from this.
                                    unitColumnsFound.Add(unitField.FieldColumnName);
                                }
                            }
                        }
                        // This flags the field as a unit field when an earlier field, either a
                        // column with unit properties or a lookup whose unit field was found,
                        // listed this alias among its units.
                        if (unitColumnsFound.Contains(prettyNameColumn))
                            rdf.IsUnitsField = true; //This field is a units field. It is a units field if created by one of the other fields or if it is in another collection of uncreated units
                        detailFields.Add(rdf);
                    }
                }
            });
            //This is only for roadsoft
            var tableAttribute = entityInitializer.Table;
            // The custom-fields table is inner joined on ID only when the initializer has one and
            // its table attribute asks for it. No columns are selected from it here, but the inner
            // join still limits rows to those with a custom-fields row.
            if (entityInitializer.CustomFieldsInitializer != null && entityInitializer.Table.IncludeCustomFieldsTable)
            {
                var customTable = entityInitializer.CustomFieldsInitializer.Table;
                fromJoins.AppendLine($"INNER JOIN {customTable.Schema}.{customTable.Name} ON {tableAttribute.Schema}.{tableAttribute.Name}.ID={customTable.Schema}.{customTable.Name}.ID");
            }
        }

        /// <summary>
        /// Chooses the location join by the layer's linear reference type. Both point types share
        /// the point reference, None adds nothing, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static void JoinLinearReference<T>(RoadsoftShapeDBSet<T> shapeDBSet, EntityDBInitializer idJoinInitializer, StringBuilder select, StringBuilder fromJoins, StringBuilder where, List<ReportDetailField> detailFields, string countDisplayText)
            where T : class, IMirrorableShapeEntity, new()
        {
            switch (shapeDBSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.PointAsPoint:
                case LinearReferenceType.PointAsPerpendicularLine:
                    JoinPointReferenceToReportQuery(shapeDBSet, idJoinInitializer, select, fromJoins, where, detailFields, countDisplayText);
                    break;
                case LinearReferenceType.SegmentWithinLink:
                    JoinLineLinkReferenceToReportQuery(shapeDBSet, idJoinInitializer, select, fromJoins, where, detailFields, countDisplayText);
                    break;
                case LinearReferenceType.Polygon:
                    JoinPolygonReferenceToReportQuery(shapeDBSet, idJoinInitializer, select, fromJoins, where, detailFields, countDisplayText);
                    break;
                case LinearReferenceType.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Add the LineSingleLinkReference fields and joins to a report query.
        /// Arguments are all StringBuilders because we are returning updated data, we do not need any of the results of this operation.
        /// </summary>
        private static void JoinLineLinkReferenceToReportQuery<T>(RoadsoftShapeDBSet<T> shapeDBSet, EntityDBInitializer idJoinInitializer, StringBuilder select, StringBuilder fromJoins, StringBuilder where, List<ReportDetailField> detailFields, string countDisplayText)
            where T : class, IMirrorableShapeEntity, new()
        {
            // Column names are read from the ColumnAttribute on each LineSingleLinkReference
            // property, so the SQL follows the mapping. A property without that attribute would
            // make these lines throw NullReferenceException.
            var lineSingleLinkRefInitializer = (EntityDBInitializer)SharedDAL.OM.Network.LineSingleLinkReference.EntityInitializer;
            var assetPrimaryIDColName = typeof(LineSingleLinkReference).GetRuntimeProperty(nameof(LineSingleLinkReference.AssetID)).GetCustomAttribute<ColumnAttribute>().Name;
            var subAppPrimaryIDColName = typeof(LineSingleLinkReference).GetRuntimeProperty(nameof(LineSingleLinkReference.CorridorID)).GetCustomAttribute<ColumnAttribute>().Name;
            var endPIDTable = idJoinInitializer.Table;
            // idJoinInitializer's key column is the column the reference table's asset ID is
            // matched against.
            var endPIDCol = idJoinInitializer.KeyPair.Value;
            var bmpColName = typeof(LineSingleLinkReference).GetRuntimeProperty(nameof(LineSingleLinkReference.BMP)).GetCustomAttribute<ColumnAttribute>().Name;
            var empColName = typeof(LineSingleLinkReference).GetRuntimeProperty(nameof(LineSingleLinkReference.EMP)).GetCustomAttribute<ColumnAttribute>().Name;
            var refPointColName = typeof(LineSingleLinkReference).GetRuntimeProperty(nameof(LineSingleLinkReference.RefPointID)).GetCustomAttribute<ColumnAttribute>().Name;
            var layerTypeColName = typeof(LineSingleLinkReference).GetRuntimeProperty(nameof(LineSingleLinkReference.LayerTypeID)).GetCustomAttribute<ColumnAttribute>().Name;
            // Reference columns are selected without aliases, so result columns keep their
            // database names; the PRNo and MP fields below bind to those same names.
            select.Append($"{lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{bmpColName}, ");
            select.Append($"{lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{empColName}, ");
            select.Append($"{lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{refPointColName}, ");
            select.Append($"{lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{subAppPrimaryIDColName}, ");
            // PRName, PRSortName and IntName come from the road-alias and intersection tables
            // joined at the end of this method.
            select.Append($"ROAD_AliasPR.FullName AS PRName, ROAD_AliasPR.Name AS PRSortName, FW_Intersection.Name AS IntName, ");
            //Fields for display
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "PRNo:", FieldNameAbbreviation = "PR",
                FieldColumnName = subAppPrimaryIDColName,
                Index = -4,
                LongestValue = "00000000",
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                DataType = typeof(int)
            });

            var maxValueQuery = "SELECT TOP 1 ROAD_AliasPR.FullName, MAX(LEN(ROAD_AliasPR.FullName)) AS high FROM dbo.ROAD_AliasPR GROUP BY FullName ORDER BY high DESC";
            // The returned row is indexed directly without a null check, so this expects
            // ROAD_AliasPR to contain at least one row.
            var longestValue = DALUtils.Inline.GetDataRow(shapeDBSet.ConnectionProvider, maxValueQuery)["FullName"].ToString();
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Name:", FieldNameAbbreviation = "Name",
                FieldColumnName = "PRName",
                Index = -3,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                DataType = typeof(string)
            });

            // The fixed footer label alone decides this field's width.
            longestValue = "PR Totals:";
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Name Footer", FieldNameAbbreviation = "Name",
                FieldColumnName = "Count(*) & PRName ",
                Index = -3,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                GroupType = ReportDetailField.GroupTypes.Footer,
                DataType = typeof(string)
            });

            // Sample width text, for example a description of Culvert gives "9999 Culvert(s)", 15
            // characters, so it never wraps unless the description pushes it past 50.
            longestValue = "9999 " + countDisplayText + "(s)";
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Total", FieldNameAbbreviation = "Name",
                FieldColumnName = $"Count(*) & \" {countDisplayText} \"",
                Index = -3,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                GroupType = ReportDetailField.GroupTypes.Footer,
                DataType = typeof(string)
            });

            maxValueQuery = "SELECT TOP 1 FW_Intersection.Name, MAX(LEN(FW_Intersection.Name)) AS high FROM dbo.FW_Intersection GROUP BY Name ORDER BY high DESC";
            // Like the road name query, this indexes the row directly and expects FW_Intersection
            // to contain at least one row.
            longestValue = DALUtils.Inline.GetDataRow(shapeDBSet.ConnectionProvider, maxValueQuery)["Name"].ToString();
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Intersection Name:", FieldNameAbbreviation = "Int.",
                FieldColumnName = "IntName",
                Index = -1,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 2,
                HasGroup = true,
                DataType = typeof(string)
            });
            // The grouped measure-point field binds to the begin-point column; no end-point field
            // is added.
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "MP", FieldNameAbbreviation = "MP",
                FieldColumnName = bmpColName,
                Index = -1,
                LongestValue = "999.99",
                FieldFormat = "",
                GroupNumber = 3,
                HasGroup = true,
                DataType = typeof(decimal)
            });

            // LEFT OUTER joins keep assets that have no reference row, leaving their location
            // columns null. The join also matches the layer type ID, inlined as a literal, so one
            // reference table can serve several layers.
            fromJoins.AppendLine($"LEFT OUTER JOIN {lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name} ON {lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{assetPrimaryIDColName}={endPIDTable.Schema}.{endPIDTable.Name}.{endPIDCol.Name} " +
                $"AND {lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{layerTypeColName}={shapeDBSet.RoadsoftLayerType.ID}");
            fromJoins.AppendLine($"LEFT OUTER JOIN dbo.ROAD_AliasPR ON {lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{subAppPrimaryIDColName}=dbo.ROAD_AliasPR.PRNo");
            // An intersection is matched on both the road number and the reference point ID, so
            // only the intersection at that point on that road is returned.
            fromJoins.AppendLine($"LEFT OUTER JOIN dbo.FW_Intersection ON dbo.ROAD_AliasPR.PRNo = dbo.FW_Intersection.PRNo AND dbo.FW_Intersection.PtID = {lineSingleLinkRefInitializer.Table.Schema}.{lineSingleLinkRefInitializer.Table.Name}.{refPointColName}");
        }

        /// <summary>
        /// Add the PolygonReference fields and joins to a report query.
        /// </summary>
        private static void JoinPolygonReferenceToReportQuery<T>(RoadsoftShapeDBSet<T> shapeDBSet, EntityDBInitializer idJoinInitializer, StringBuilder select, StringBuilder fromJoins, StringBuilder where, List<ReportDetailField> detailFields, string countDisplayText)
            where T : class, IMirrorableShapeEntity, new()
        {
            // Same pattern as the line-link join but against PolygonReference, with measure point
            // and reference-mile columns in place of begin and end points.
            var polygonRefInitializer = (EntityDBInitializer)SharedDAL.OM.Network.PolygonReference.EntityInitializer;
            var assetPrimaryIDColName = typeof(PolygonReference).GetRuntimeProperty(nameof(PolygonReference.AssetID)).GetCustomAttribute<ColumnAttribute>().Name;
            var subAppPrimaryIDColName = typeof(PolygonReference).GetRuntimeProperty(nameof(PolygonReference.CorridorID)).GetCustomAttribute<ColumnAttribute>().Name;
            var endPIDTable = idJoinInitializer.Table;
            var endPIDCol = idJoinInitializer.KeyPair.Value;
            var mpColName = typeof(PolygonReference).GetRuntimeProperty(nameof(PolygonReference.MeasurePoint)).GetCustomAttribute<ColumnAttribute>().Name;
            var mileColName = typeof(PolygonReference).GetRuntimeProperty(nameof(PolygonReference.RefMiles)).GetCustomAttribute<ColumnAttribute>().Name;
            var refPointColName = typeof(PolygonReference).GetRuntimeProperty(nameof(PolygonReference.PointID)).GetCustomAttribute<ColumnAttribute>().Name;
            var layerTypeColName = typeof(PolygonReference).GetRuntimeProperty(nameof(PolygonReference.LayerTypeID)).GetCustomAttribute<ColumnAttribute>().Name;
            select.Append($"{polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{mpColName}, ");
            select.Append($"{polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{mileColName}, ");
            select.Append($"{polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{refPointColName}, ");
            select.Append($"{polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{subAppPrimaryIDColName}, ");
            select.Append($"ROAD_AliasPR.FullName AS PRName, ROAD_AliasPR.Name AS PRSortName, FW_Intersection.Name AS IntName, ");
            //Fields for display
            var ordinal = -15;
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "PRNo:", FieldNameAbbreviation = "PR",
                FieldColumnName = subAppPrimaryIDColName,
                Index = ordinal++,
                LongestValue = "00000000",
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                DataType = typeof(int)
            });

            var maxValueQuery = "SELECT TOP 1 ROAD_AliasPR.FullName, MAX(LEN(ROAD_AliasPR.FullName)) AS high FROM dbo.ROAD_AliasPR GROUP BY FullName ORDER BY high DESC";
            var longestValue = DALUtils.Inline.GetDataRow(shapeDBSet.ConnectionProvider, maxValueQuery)["FullName"].ToString();
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Name:", FieldNameAbbreviation = "Name",
                FieldColumnName = "PRName",
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                DataType = typeof(string)
            });

            // This footer uses the literal label "PR Totals:" as both its width sample and its
            // column name.
            longestValue = "PR Totals:";
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Name Footer", FieldNameAbbreviation = "Name",
                FieldColumnName = longestValue,
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                IsCalculated = false,
                GroupType = ReportDetailField.GroupTypes.Footer,
                DataType = typeof(string)
            });

            longestValue = "9999 " + countDisplayText + "(s)";
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Total", FieldNameAbbreviation = "Name",
                FieldColumnName = $"Count(*) & \" {countDisplayText}(s) \"",
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                GroupType = ReportDetailField.GroupTypes.Footer,
                DataType = typeof(string)
            });

            maxValueQuery = "SELECT TOP 1 FW_Intersection.Name, MAX(LEN(FW_Intersection.Name)) AS high FROM dbo.FW_Intersection GROUP BY Name ORDER BY high DESC";
            longestValue = DALUtils.Inline.GetDataRow(shapeDBSet.ConnectionProvider, maxValueQuery)["Name"].ToString();
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Intersection Name:", FieldNameAbbreviation = "Int.",
                FieldColumnName = "IntName",
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 2,
                HasGroup = true,
                DataType = typeof(string)
            });
            // The measure point appears twice: once as a group-3 key with DisplayGroup off, and
            // once as an ordinary ungrouped detail column.
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "MP", FieldNameAbbreviation = "MP",
                FieldColumnName = mpColName,
                Index = ordinal++,
                LongestValue = "999.99",
                FieldFormat = "",
                GroupNumber = 3,
                HasGroup = true,
                DisplayGroup = false,
                DataType = typeof(decimal)
            });

            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "MP", FieldNameAbbreviation = "MP",
                FieldColumnName = mpColName,
                Index = ordinal++,
                LongestValue = "999.99",
                FieldFormat = "",
                GroupNumber = 0,
                HasGroup = false,
                DataType = typeof(decimal)
            });

            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "Reference Miles", FieldNameAbbreviation = "Ref. Mi.",
                FieldColumnName = mileColName,
                Index = ordinal++,
                LongestValue = "999.99",
                FieldFormat = "",
                GroupNumber = 0,
                HasGroup = false,
                DataType = typeof(decimal)
            });

            // Joins follow the line-link layout: the reference table outer joined on asset ID and
            // layer type, then road aliases, then the intersection at the reference point.
            fromJoins.AppendLine($"LEFT OUTER JOIN {polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name} ON {polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{assetPrimaryIDColName}={endPIDTable.Schema}.{endPIDTable.Name}.{endPIDCol.Name} " +
                $"AND {polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{layerTypeColName}={shapeDBSet.RoadsoftLayerType.ID}");
            fromJoins.AppendLine($"LEFT OUTER JOIN dbo.ROAD_AliasPR ON {polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{subAppPrimaryIDColName}=dbo.ROAD_AliasPR.PRNo");
            fromJoins.AppendLine($"LEFT OUTER JOIN dbo.FW_Intersection ON dbo.ROAD_AliasPR.PRNo = dbo.FW_Intersection.PRNo AND dbo.FW_Intersection.PtID = {polygonRefInitializer.Table.Schema}.{polygonRefInitializer.Table.Name}.{refPointColName}");
        }

        /// <summary>
        /// Add the PointReference fields and joins to a report query.
        /// Arguments are all StringBuilders because we are returning updated data, we do not need any of the results of this operation.
        /// </summary>
        private static void JoinPointReferenceToReportQuery<T>(RoadsoftShapeDBSet<T> shapeDBSet, EntityDBInitializer idJoinInitializer, StringBuilder select, StringBuilder fromJoins, StringBuilder where, List<ReportDetailField> detailFields, string countDisplayText)
            where T : class, IMirrorableShapeEntity, new()
        {
            // Builds the same eight-field layout and join chain as the polygon helper, but reads
            // column names and the table from PointReference.
            var pointRefInitializer = (EntityDBInitializer)SharedDAL.OM.Network.PointReference.EntityInitializer;
            var assetPrimaryIDColName = typeof(PointReference).GetRuntimeProperty(nameof(PointReference.AssetID)).GetCustomAttribute<ColumnAttribute>().Name;
            var subAppPrimaryIDColName = typeof(PointReference).GetRuntimeProperty(nameof(PointReference.CorridorID)).GetCustomAttribute<ColumnAttribute>().Name;
            var endPIDTable = idJoinInitializer.Table;
            var endPIDCol = idJoinInitializer.KeyPair.Value;
            var mpColName = typeof(PointReference).GetRuntimeProperty(nameof(PointReference.MeasurePoint)).GetCustomAttribute<ColumnAttribute>().Name;
            var mileColName = typeof(PointReference).GetRuntimeProperty(nameof(PointReference.RefMiles)).GetCustomAttribute<ColumnAttribute>().Name;
            var refPointColName = typeof(PointReference).GetRuntimeProperty(nameof(PointReference.PointID)).GetCustomAttribute<ColumnAttribute>().Name;
            var layerTypeColName = typeof(PointReference).GetRuntimeProperty(nameof(PointReference.LayerTypeID)).GetCustomAttribute<ColumnAttribute>().Name;
            select.Append($"{pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{mpColName}, ");
            select.Append($"{pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{mileColName}, ");
            select.Append($"{pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{refPointColName}, ");
            select.Append($"{pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{subAppPrimaryIDColName}, ");
            select.Append($"ROAD_AliasPR.FullName AS PRName, ROAD_AliasPR.Name AS PRSortName, FW_Intersection.Name AS IntName, ");
            //Fields for display
            var ordinal = -15;
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "PRNo:", FieldNameAbbreviation = "PR",
                FieldColumnName = subAppPrimaryIDColName,
                Index = ordinal++,
                LongestValue = "00000000",
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                DataType = typeof(int)
            });

            // Indexes the first row directly, expecting ROAD_AliasPR to be non-empty.
            var maxValueQuery = "SELECT TOP 1 ROAD_AliasPR.FullName, MAX(LEN(ROAD_AliasPR.FullName)) AS high FROM dbo.ROAD_AliasPR GROUP BY FullName ORDER BY high DESC";
            var longestValue = DALUtils.Inline.GetDataRow(shapeDBSet.ConnectionProvider, maxValueQuery)["FullName"].ToString();
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Name:", FieldNameAbbreviation = "Name",
                FieldColumnName = "PRName",
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                DataType = typeof(string)
            });

            longestValue = "PR Totals:";
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Name Footer", FieldNameAbbreviation = "Name",
                FieldColumnName = longestValue,
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                IsCalculated = false,
                GroupType = ReportDetailField.GroupTypes.Footer,
                DataType = typeof(string)
            });

            longestValue = "9999 " + countDisplayText + "(s)";
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Road Total", FieldNameAbbreviation = "Name",
                FieldColumnName = $"Count(*) & \" {countDisplayText}(s) \"",
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 1,
                HasGroup = true,
                GroupType = ReportDetailField.GroupTypes.Footer,
                DataType = typeof(string)
            });

            // Indexes the first row directly, expecting FW_Intersection to be non-empty.
            maxValueQuery = "SELECT TOP 1 FW_Intersection.Name, MAX(LEN(FW_Intersection.Name)) AS high FROM dbo.FW_Intersection GROUP BY Name ORDER BY high DESC";
            longestValue = DALUtils.Inline.GetDataRow(shapeDBSet.ConnectionProvider, maxValueQuery)["Name"].ToString();
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = longestValue.Length > 50,
                FieldName = "Intersection Name:", FieldNameAbbreviation = "Int.",
                FieldColumnName = "IntName",
                Index = ordinal++,
                LongestValue = longestValue,
                FieldFormat = "",
                GroupNumber = 2,
                HasGroup = true,
                DataType = typeof(string)
            });
            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "MP", FieldNameAbbreviation = "MP",
                FieldColumnName = mpColName,
                Index = ordinal++,
                LongestValue = "999.99",
                FieldFormat = "",
                GroupNumber = 3,
                HasGroup = true,
                DisplayGroup = false,
                DataType = typeof(decimal)
            });

            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "MP", FieldNameAbbreviation = "MP",
                FieldColumnName = mpColName,
                Index = ordinal++,
                LongestValue = "999.99",
                FieldFormat = "",
                GroupNumber = 0,
                HasGroup = false,
                DataType = typeof(decimal)
            });

            detailFields.Add(new ReportDetailField
            {
                AllowWrap = false,
                FieldName = "Reference Miles", FieldNameAbbreviation = "Ref. Mi.",
                FieldColumnName = mileColName,
                Index = ordinal++,
                LongestValue = "999.99",
                FieldFormat = "",
                GroupNumber = 0,
                HasGroup = false,
                DataType = typeof(decimal)
            });

            // Assets without a point reference for this layer type still appear, with null
            // location columns.
            fromJoins.AppendLine($"LEFT OUTER JOIN {pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name} ON {pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{assetPrimaryIDColName}={endPIDTable.Schema}.{endPIDTable.Name}.{endPIDCol.Name} " +
                $"AND {pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{layerTypeColName}={shapeDBSet.RoadsoftLayerType.ID}");
            fromJoins.AppendLine($"LEFT OUTER JOIN dbo.ROAD_AliasPR ON {pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{subAppPrimaryIDColName}=dbo.ROAD_AliasPR.PRNo");
            fromJoins.AppendLine($"LEFT OUTER JOIN dbo.FW_Intersection ON dbo.ROAD_AliasPR.PRNo = dbo.FW_Intersection.PRNo AND dbo.FW_Intersection.PtID = {pointRefInitializer.Table.Schema}.{pointRefInitializer.Table.Name}.{refPointColName}");
        }

        /// <summary>
        /// Returns an INNER JOIN to a derived table aliased als that holds, per groupByCol value,
        /// the greatest maxValueCol across maxValueTable joined to groupByTable. Joining back on
        /// both the group value and that maximum keeps only the rows equal to the group maximum:
        /// for dates d1 &lt; d2 in one group, only the d2 row survives, and equal maxima keep every
        /// tied row. The outer ON uses bare table names, so both tables must already be in the FROM
        /// clause under those names.
        /// </summary>
        private static string MaxValueJoin(TableAttribute maxValueTable, ColumnAttribute maxValueCol, ColumnAttribute maxValueIDCol, TableAttribute groupByTable, ColumnAttribute groupByCol, ColumnAttribute groupByJoinCol)
        {
            string tempName = "als";
            string valueAlias = "MaxVal";
            return $@"INNER JOIN (SELECT {groupByCol.Name}, MAX({maxValueCol.Name}) as {valueAlias} FROM {maxValueTable.Schema}.{maxValueTable.Name}
   INNER JOIN [{groupByTable.Schema}].[{groupByTable.Name}] ON [{maxValueTable.Name}].[{maxValueIDCol.Name}]=[{groupByTable.Name}].[{groupByJoinCol.Name}]
   GROUP BY {groupByCol.Name}) {tempName} 
   ON {tempName}.{groupByCol.Name}={groupByTable.Name}.{groupByCol.Name} 
      AND {tempName}.{valueAlias}={maxValueTable.Name}.{maxValueCol.Name}";
        }
        #endregion

        #region HelperMethods 
        /// <summary>
        /// Holds the lookup of a property's ReportScriptAttribute script text.
        /// </summary>
        private static class PropertyInfoExtensions
        {
            /// <summary>
            /// Checks attributes declared on the property itself first, then again including
            /// inherited ones, and returns the first match's script. It returns an empty string
            /// when neither search finds one.
            /// </summary>
            public static string VBScript(PropertyInfo propInfo)
            {
                var attrs = propInfo.GetCustomAttributes(typeof(ReportScriptAttribute), false) as ReportScriptAttribute[];
                if (attrs != null && attrs.Count() != 0)
                    return attrs[0].VBScript;
                attrs = propInfo.GetCustomAttributes(typeof(ReportScriptAttribute), true) as ReportScriptAttribute[];
                if (attrs != null && attrs.Count() != 0)
                    return attrs[0].VBScript;
                return "";
            }
        }
        #endregion

        #region ID Building
        /// <summary>
        /// Makes a report identifier from the family's enum name plus any optional parts, each
        /// joined with a hyphen and null parts skipped: tableName "Sign" and option2 "Detail" give
        /// the family name followed by "-Sign-Detail".
        /// </summary>
        public static string BuildReportID(ReportFamily report, string tableName = null, string option2 = null)
        {
            var reportID = report.ToString();
            if (tableName != null)
            {
                reportID += "-" + tableName;
            }
            if (option2 != null)
            {
                reportID += "-" + option2;
            }
            return reportID;
        }
        #endregion
    }
}
