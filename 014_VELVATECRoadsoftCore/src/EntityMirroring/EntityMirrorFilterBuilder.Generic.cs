/*
 * Builds the SQL pieces a filter run uses to select records from one mirrored shape layer: a FROM
 * over the entity table joined to its shape feature table, a SELECT of distinct shape IDs, and
 * JOINs that reach every table a filter criterion names. The join builder walks the DB set's
 * precomputed relationship chains and picks exactly one chain per criterion by comparing display
 * groups, descriptions and lookup sources. It tracks which initializers and chains are already
 * joined so a relationship join is not repeated, and a chain ending at an already joined table is
 * joined again under a fresh alias. Criteria on temp tables (names containing '#') get
 * hand-written joins to road segments or the saved-filter table instead. The constructor rewrites
 * the layer's own filter fields and subscribes to the map layer's PropertyChanged, so a
 * display-name change rewrites them again; the Disposed handler unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Filter builder bound to one shape entity type T; the generic argument ties the DB set, the
    /// static join helpers and the criteria it creates to the same entity.
    /// </summary>
    public sealed class EntityMirrorFilterBuilder<T> : EntityMirrorFilterBuilder where T : class, IMirrorableShapeEntity, new()
    {
        /// <summary>
        /// Shape DB set whose entity table, search lists, custom fields and shape layer settings
        /// drive every statement built here.
        /// </summary>
        private readonly RoadsoftShapeDBSet<T> _DBSet;
        /// <summary>
        /// Map layer whose DisplayName feeds the captions and whose PropertyChanged event is
        /// subscribed for the builder's lifetime.
        /// </summary>
        private readonly EntityMirrorMapLayer _MapLayer;
        /// <summary>
        /// Table attribute of the shape entity, cached so the saved-filter path can pass the
        /// bracketed "[schema].[name]" form.
        /// </summary>
        private readonly DALRINOR.Common.DB.PCL.TableAttribute _RSShapeTable;

        /// <summary>
        /// Normalises the layer's filter fields before wiring events and state: each field whose
        /// DisplayGroup equals the layer type's Name is replaced by a copy carrying a comma-joined
        /// operator string and the layer type's Description in the slot after the operators. The
        /// private fields are assigned before RetrievedRecordsCaption and SetMapLayer read them.
        /// </summary>
        public EntityMirrorFilterBuilder(RoadsoftShapeDBSet<T> dbSet,
            RoadsoftLayerType rsLayertype,
            List<FilterField> filterFields,
            EntityMirrorMapLayer genericMapLayer) : base(rsLayertype, filterFields)
        {
            // adjust operators
            for (int x = 0; x < FilterFields.Count; x++)
            {
                // Only fields grouped under the layer type's Name are rewritten; fields from other
                // groups keep their original instances.
                if (FilterFields[x].DisplayGroup.Equals(rsLayertype.Name))
                {
                    // populate layer types fields
                    string op = "";
                    // ct counts the operators already emitted so no comma follows the last one,
                    // e.g. operators "=", "<>", "Like" give "=,<>,Like"; an empty operator list
                    // gives "".
                    int ct = 0;
                    foreach (string str in FilterFields[x].Operators)
                    {
                        op += $"{str}{(ct < FilterFields[x].Operators.Count - 1 ? "," : "")}";
                        ct++;
                    }
                    // FilterField is rebuilt rather than edited, and the new instance is stored
                    // back at the same index of the shared FilterFields list.
                    FilterFields[x] = new FilterField(FilterFields[x].ID,
                       FilterFields[x].Name,
                       FilterFields[x].Table,
                       FilterFields[x].Description,
                       FilterFields[x].Type,
                       FilterFields[x].Format,
                       FilterFields[x].Columns,
                       FilterFields[x].LimitToList,
                       FilterFields[x].AllowMultipleValues,
                       op,
                       rsLayertype.Description,
                       FilterFields[x].LookupSource,
                       FilterFields[x].DontCacheRecordSource);
                }
            }

            // The map layer's event holds a reference to this builder, so the Disposed handler
            // below removes the subscription made on the next line.
            Disposed += EntityMirrorFilterBuilder_Disposed;
            genericMapLayer.PropertyChanged += MapLayerDisplayNameChanged;

            _DBSet = dbSet;
            _MapLayer = genericMapLayer;
            _RSShapeTable = _DBSet.EntityInitializer.Table;
            RetrievedRecordsCaption = _MapLayer.DisplayName; // this can be changed in the case of a saved filter (if the saved filter has display text)

            SetMapLayer(_MapLayer);
        }

        /// <summary>
        /// Undoes the PropertyChanged subscription made in the constructor so that later
        /// display-name changes on the map layer no longer reach this builder.
        /// </summary>
        private void EntityMirrorFilterBuilder_Disposed(object sender, EventArgs e)
        {
            _MapLayer.PropertyChanged -= MapLayerDisplayNameChanged;
        }


        /// <summary>
        /// Handles PropertyChanged from the map layer and acts only for "DisplayName". When the
        /// layer's display name differs from its layer type's Name, each field still grouped under
        /// that Name is replaced with a copy carrying the display name in the slot after the
        /// operators. The sender is cast to EntityMirrorMapLayer, so any other sender type throws
        /// InvalidCastException.
        /// </summary>
        public void MapLayerDisplayNameChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("DisplayName"))
            {
                //re builds the displaygroup for the different mapLayer displayNames
                for (int x = 0; x < FilterFields.Count; x++)
                {
                    // The operator string is rebuilt for every field, in the same comma-joined
                    // form the constructor produces, e.g. "=", ">" gives "=,>".
                    string op = "";
                    int ct = 0;
                    foreach (String str in FilterFields[x].Operators)
                    {
                        op += str + (ct < FilterFields[x].Operators.Count - 1 ? "," : "");
                        ct++;
                    }
                    // When the display name equals the layer type's Name, no field is rewritten.
                    if (((EntityMirrorMapLayer)sender).RSLayerType.Name != ((EntityMirrorMapLayer)sender).DisplayName)
                    {
                        // Fields whose group is anything other than the layer type's Name are left
                        // untouched.
                        if (FilterFields[x].DisplayGroup == ((EntityMirrorMapLayer)sender).RSLayerType.Name)
                        {
                            // This FilterField constructor takes no ID argument, unlike the one
                            // used in the constructor of this class.
                            FilterFields[x] = new FilterField(FilterFields[x].Name,
                                          FilterFields[x].Table,
                                          FilterFields[x].Description,
                                          FilterFields[x].Type,
                                          FilterFields[x].Format,
                                          FilterFields[x].Columns,
                                          FilterFields[x].LimitToList,
                                          FilterFields[x].AllowMultipleValues,
                                          op,
                                          ((EntityMirrorMapLayer)sender).DisplayName,
                                          FilterFields[x].LookupSource,
                                          FilterFields[x].DontCacheRecordSource);
                        }
                    }
                }
            }
        }
        #region Overrides of FilterBuilder

        /// <summary>
        /// Caption shown when no criteria are set; it counts the whole DB set on each read, e.g.
        /// 1250 rows on a layer displayed as "Sign" give "1250 Sign(s) [unfiltered]".
        /// </summary>
        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                var numberOfRecordsInDBSet = _DBSet.Count();
                return string.Format("{0} {1}(s) [unfiltered]", numberOfRecordsInDBSet, _MapLayer.DisplayName);
            }
        }

        /// <summary>
        /// Runs the saved-filter population with a fresh builder over the same DB set, layer type,
        /// filter fields and map layer, passing the shape table as "[schema].[name]". The using
        /// block disposes that builder once the call returns.
        /// </summary>
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool isEqual, List<short> filterIDs)
        {
            using (var builder = new EntityMirrorFilterBuilder<T>(_DBSet, _RSLayerType, FilterFields, _MapLayer))
            {

                PopulateTempTable_SavedFilter(connection, isEqual, filterIDs, builder, "[" + _RSShapeTable.Schema + "].[" + _RSShapeTable.Name + "]");
            }
        }

        /// <summary>
        /// FROM clause for retrieval, shared with the static helper so callers without an instance
        /// get the same text.
        /// </summary>
        protected override string RetrieveRecords_BuildFromStatement()
        {
            return BuildFromStatement(_DBSet);
        }

        /// <summary>
        /// Builds the FROM text joining the entity's main table to its shape feature table, whose
        /// name is the layer's ShapeTable setting with the "_FEA" suffix under RSUser. The feature
        /// table gets the alias shp, which the SELECT below depends on. Both tables are read WITH
        /// (NOLOCK), and the rows are matched on the entity table's ID equal to shp.ID.
        /// </summary>
        public static string BuildFromStatement(RoadsoftShapeDBSet<T> dbSet)
        {
            var mainTableAttribute = dbSet.EntityInitializer.Table;
            // The settings and custom-fields flags are turned off on this ad hoc attribute; only
            // its Schema and Name are read below.
            var linkTableAttribute = new TableAttribute($"{dbSet.ShapeLayer.LayerDefaults.ShapeTable}_FEA", "RSUser")
            {
                IncludeSettingsTable = false,
                IncludeCustomFieldsTable = false,
            };


            // The main table is referenced by its full bracketed name, not an alias, so the join
            // fragments appended after it must use that same name.
            var fromStatement = $"FROM [{mainTableAttribute.Schema}].[{mainTableAttribute.Name}] WITH (NOLOCK) INNER JOIN [{linkTableAttribute.Schema}].[{linkTableAttribute.Name}] shp WITH (NOLOCK) ON [{mainTableAttribute.Schema}].[{mainTableAttribute.Name}].ID=shp.ID";

            return fromStatement;
        }

        /// <summary>
        /// DISTINCT collapses the duplicate rows that one-to-many joins added for criteria would
        /// otherwise produce, leaving one row per shp.ID and shp.UID pair.
        /// </summary>
        protected override string RetrieveRecords_BuildSelectStatement()
        {
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        protected override string RetrieveRecords_BuildGroupByStatement()
        {
            return base.RetrieveRecords_BuildGroupByStatement();
        }

        /// <summary>
        /// Builds the JOIN text for every criterion whose table name has no '#'. It tests in order
        /// whether a table sits on the shape entity, its custom fields or a calculated column, or
        /// else needs a relationship chain from the set's SearchLists. For chains it demands
        /// exactly one match and joins each hop not joined yet. It then adds custom-fields and
        /// custom-lookup joins for the chain's end entity. Aliases chosen for re-joined tables are
        /// recorded in tableAliasDictionary, which the caller may pass in to read them afterwards.
        /// </summary>
        public static string BuildJoinClause(RoadsoftShapeDBSet<T> shapeDBSet, IEnumerable<FilterField> criteriaList, JoinType joinType = JoinType.InnerJoin, Dictionary<FilterField, string> tableAliasDictionary = null)
        {
            // Callers may omit the dictionary; a local one is then used and the aliases it
            // collects are discarded.
            if (tableAliasDictionary == null)
            {
                tableAliasDictionary = new Dictionary<FilterField, string>();
            }
            string joinStr = string.Empty;
            // Chains already fully joined; Contains on LinkedList compares references, so the same
            // chain object from SearchLists is recognised, but an equal copy is not.
            var joinListList = new List<LinkedList<IRelationshipResolver>>();  // list of lists that contains the joins that were already accounted for

            // Seeded with the shape entity itself, since the FROM clause already supplies its
            // table and no hop may join it again.
            var joinedInitializerList = new List<EntityDBInitializer>()
            {
                (EntityDBInitializer)shapeDBSet.EntityInitializer
            };


            // Temp-table criteria are skipped here; BuildManualFields handles them.
            foreach (FilterField criteria in criteriaList.Where(ff => !ff.Table.Contains("#")))
            {
                string table = criteria.Table;

                // is the table reachable without following a relationship
                bool tableOnShapeEntity = table == shapeDBSet.EntityInitializer.Table.Name;
                // Tables on the shape entity need no relationship chain: its own table, its custom
                // fields table, or the lookup table of a foreign-entity custom column.
                if (!tableOnShapeEntity)
                {
                    tableOnShapeEntity = ((IDBSet)shapeDBSet.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer.Table.Name == table;
                    if (!tableOnShapeEntity)
                    {
                        // The loop keeps scanning after a match; tableOnShapeEntity only ever
                        // moves from false to true here.
                        foreach (ICustomColumn foreignColumn in shapeDBSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns.Where(cc => cc.CustomType.IsForeignEntity))
                        {
                            if (foreignColumn.LookupTable.Name == table)
                            {
                                tableOnShapeEntity = true;
                            }
                        }
                    }
                }

                // Check for calculated columns
                var calculationParameters = new Dictionary<string, object>()
                {
                    { "IRoadsoftShapeDBSet", shapeDBSet }
                };
                // A calculated column whose TableAccess names the criterion's table brings its own
                // join SQL; only the first such column is used, then the loop breaks.
                foreach (var calculatedColumn in ((EntityDBInitializer)shapeDBSet.EntityInitializer).ViewCalculatedColumnAttributes)
                {
                    var calculation = calculatedColumn.Value.GetColumnCalculation((EntityDBInitializer)shapeDBSet.EntityInitializer, calculationParameters);
                    if (table == calculation.TableAccess.Name)
                    {
                        // The calculation's prebuilt inner or left outer join text is chosen to
                        // match the requested join type; any other JoinType value throws.
                        switch (joinType)
                        {
                            case JoinType.InnerJoin:
                                joinStr += calculation.InnerJoinSQL + Environment.NewLine;
                                break;
                            case JoinType.LeftOuterJoin:
                                joinStr += calculation.LeftOuterJoinSQL + Environment.NewLine;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException(nameof(joinType), joinType, null);
                        }
                        // Marking the table as reached stops the chain search below for this
                        // criterion.
                        tableOnShapeEntity = true;
                        break;
                    }
                }

                LinkedList<IRelationshipResolver> joinList = null;
                if (!tableOnShapeEntity)
                {
                    // Candidate chains are those whose last hop ends at the table, at that end
                    // entity's custom fields table, or at a lookup table of one of its
                    // foreign-entity custom columns. The custom-column scan runs only when the end
                    // entity has a custom fields initializer.
                    var endPointLists = shapeDBSet.SearchLists.Where(ll =>
                    {
                        var lastRelationship = ll.Last.Value;
                        bool isEndPoint = lastRelationship.RelData.ForeignInitializer.Table.Name == table;
                        if (!isEndPoint && lastRelationship.ForeignInitializer.CustomFieldsInitializer != null)
                        {
                            if (lastRelationship.ForeignInitializer.CustomFieldsInitializer.Table.Name == table)
                            {
                                isEndPoint = true;
                            }
                            foreach (ICustomColumn foreignColumn in shapeDBSet.DBContext.GetDBSet(lastRelationship.RelData.ForeignInitializer).CustomFieldHelper.CustomFieldsDBSet.CustomColumns.Where(cc => cc.CustomType.IsForeignEntity))
                            {
                                if (((CustomColumn)foreignColumn).LookupTable.Name == table)
                                {
                                    isEndPoint = true;
                                }
                            }
                        }
                        return isEndPoint;
                    });

                    // A table no search list reaches stops the whole build with an exception
                    // naming the table.
                    if (!endPointLists.Any())
                    {
                        throw new Exception("Table not found, end points list is empty: " + table);
                    }

                    // Candidates are narrowed to one by comparing the criterion's DisplayGroup,
                    // Description and LookupSource with the names along each chain.
                    var matchingLists = new List<LinkedList<IRelationshipResolver>>();
                    foreach (var endPointList in endPointLists)
                    {
                        // Single-hop chains: the hop's property display name, then its host entity
                        // type, then its foreign entity type are compared with DisplayGroup. In
                        // the host and foreign tests && binds tighter than ||, so the second half
                        // means the type is the layer type and the layer's Description equals
                        // DisplayGroup, which is the group the constructor writes.
                        if (endPointList.Count == 1)
                        {
                            var relationship = endPointList.Last.Value;
                            if (relationship.PropertyDisplayName == criteria.DisplayGroup)
                            {
                                matchingLists.Add(endPointList);
                            }
                            else if (relationship.InputData.HostInitializer.Type.DisplayName() == criteria.DisplayGroup || relationship.InputData.HostInitializer.Type.DisplayName() == shapeDBSet.RoadsoftLayerType.Name && shapeDBSet.RoadsoftLayerType.Description == criteria.DisplayGroup)
                            {
                                // Single-hop matches through the host entity must be direct column
                                // relationships. A junction table here throws, and the
                                // LookupSource, when given, must name the relationship's first column in
                                // brackets.
                                if (relationship.RelData.HasJunctionTable)
                                {
                                    throw new ArgumentOutOfRangeException();
                                }
                                // A null LookupSource accepts the chain; otherwise it must contain
                                // the hop's first relationship column in brackets, e.g.
                                // "[SignTypeID]".
                                if (criteria.LookupSource == null || criteria.LookupSource.Contains("[" + relationship.RelData.RelationshipColumns.First().Name + "]"))
                                {
                                    matchingLists.Add(endPointList);
                                }
                            }
                            else if (relationship.RelData.ForeignInitializer.Type.DisplayName() == criteria.DisplayGroup || relationship.RelData.ForeignInitializer.Type.DisplayName() == shapeDBSet.RoadsoftLayerType.Name && shapeDBSet.RoadsoftLayerType.Description == criteria.DisplayGroup)
                            {
                                matchingLists.Add(endPointList);
                            }
                        }
                        else
                        {
                            // Multi-hop chains are judged first by their second-to-last hop. A
                            // property display name equal to DisplayGroup matches when
                            // LookupSource is null or names that hop's host table. A foreign type
                            // equal to DisplayGroup matches when the final hop ends at the
                            // criterion's table and Description contains its relationship or
                            // property name, or when its property name equals Description.
                            var node = endPointList.Last.Previous;
                            var relationship = node.Value;
                            if (relationship.PropertyDisplayName == criteria.DisplayGroup && (criteria.LookupSource == null || criteria.LookupSource.Contains(relationship.InputData.HostInitializer.Table.Name)))
                            {
                                matchingLists.Add(endPointList);
                            }
                            else if (relationship.ForeignInitializer.Type.DisplayName() == criteria.DisplayGroup)
                            {
                                relationship = node.Next.Value;
                                if (relationship.ForeignInitializer.Table.Name == criteria.Table && (criteria.Description.Contains(relationship.InputData.RelationshipName) || criteria.Description.Contains(relationship.PropertyDisplayName)))
                                {
                                    matchingLists.Add(endPointList);
                                }
                                else if (relationship.PropertyDisplayName == criteria.Description)
                                {
                                    matchingLists.Add(endPointList);
                                }
                            }

                            // The fallback to the last hop runs only while no chain has matched
                            // yet, so once any candidate matched, later chains skip it.
                            if (matchingLists.Count == 0)
                            {
                                node = endPointList.Last;
                                relationship = node.Value;
                                if (relationship.PropertyDisplayName == criteria.DisplayGroup)
                                {
                                    matchingLists.Add(endPointList);
                                }
                                else if (relationship.ForeignInitializer.Type.DisplayName() == criteria.DisplayGroup && relationship.PropertyDisplayName == criteria.Description)
                                {
                                    matchingLists.Add(endPointList);
                                }
                            }
                        }
                    }

                    // Ambiguity and absence both throw, so every criterion resolves to exactly one
                    // chain.
                    if (matchingLists.Count > 1)
                    {
                        throw new Exception("More than one matching join chain found for filter criteria: " + criteria.Description + ".");
                    }
                    if (matchingLists.Count == 0)
                    {
                        throw new Exception("No matching join chain found for filter criteria: Description: " + criteria.Description + ", Table: " + criteria.Table + ", Name: " + criteria.Name);
                    }

                    joinList = matchingLists.First();
                    if (joinList == null)
                    {
                        throw new Exception("Table not found in list of end point: " + table);
                    }
                }

                EntityDBInitializer hostInitializer = null;
                if (joinList != null)
                {
                    // A chain already joined by an earlier criterion adds no SQL; only its end
                    // entity is taken as the host for the custom-field checks.
                    if (!joinListList.Contains(joinList))
                    {
                        hostInitializer = (EntityDBInitializer)joinList.Last.Value.ForeignInitializer;

                        // do the joins
                        for (LinkedListNode<IRelationshipResolver> node = joinList.First; node != null; node = node.Next)
                        {
                            // Each hop is joined only if its foreign entity is not joined yet;
                            // intermediate hops already present are skipped without SQL.
                            if (!joinedInitializerList.Contains(node.Value.ForeignInitializer))
                            {
                                joinStr += Join(node.Value, joinType);
                                joinedInitializerList.Add((EntityDBInitializer)node.Value.ForeignInitializer);
                            }
                            else if (node.Next == null) // the end of the list has a table that already has been joined 
                            {
                                const bool skipHostToJoin = true;
                                // The alias is a GUID's 32 hex digits shifted by 17 characters:
                                // '0'-'9' become 'A'-'J' and 'a'-'f' become 'r'-'w', so it is all
                                // letters and can serve as an identifier.
                                var alias = string.Concat(Guid.NewGuid().ToString("N").Select(c => (char)(c + 17)));
                                // Dictionary.Add throws ArgumentException if this criterion
                                // already has an alias key in the dictionary.
                                tableAliasDictionary.Add(criteria, alias);
                                joinStr += Join(node.Value, joinType, alias, skipHostToJoin);
                            }
                        }
                        joinListList.Add(joinList);
                    }
                    else // This relationship was already accounted for
                    {
                        hostInitializer = (EntityDBInitializer)joinList.Last.Value.ForeignInitializer;
                    }
                }
                else
                {
                    // Without a chain the host is the shape entity, so custom-field joins below
                    // hang off the main table.
                    hostInitializer = (EntityDBInitializer)shapeDBSet.EntityInitializer;
                }

                // Check for Custom Lookup Fields
                if (hostInitializer.CustomFieldsInitializer != null && hostInitializer.Table.IncludeCustomFieldsTable)
                {
                    if (hostInitializer.CustomFieldsInitializer.Table.Name == criteria.Table)
                    {
                        // The custom fields table is joined to the host on ID at most once across
                        // all criteria.
                        if (!joinedInitializerList.Contains(hostInitializer.CustomFieldsInitializer))
                        {
                            joinStr += JoinCustom(hostInitializer, hostInitializer.CustomFieldsInitializer);
                            joinedInitializerList.Add((EntityDBInitializer)hostInitializer.CustomFieldsInitializer);
                        }
                    }
                    else
                    {
                        var hostDBSet = shapeDBSet.DBContext.GetDBSet(hostInitializer);
                        // For a lookup custom field, the custom fields table must be joined before
                        // its lookup table, because the lookup join's ON clause names the custom
                        // fields table's column.
                        foreach (CustomColumn lookupCustomField in hostDBSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns.Where(cc => cc.CustomType.Type == CustomFieldTypes.CustomLookup))
                        {
                            if (lookupCustomField.LookupTable.Name == criteria.Table)
                            {
                                var lookupInitializer = ((CustomFieldsDBSet)hostDBSet.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(lookupCustomField);
                                if (!joinedInitializerList.Contains(hostInitializer.CustomFieldsInitializer))
                                {
                                    joinStr += JoinCustom(hostInitializer, hostInitializer.CustomFieldsInitializer);
                                    joinedInitializerList.Add((EntityDBInitializer)hostInitializer.CustomFieldsInitializer);
                                }
                                if (!joinedInitializerList.Contains(lookupInitializer))
                                {
                                    joinStr += JoinCustomFieldLookup((EntityDBInitializer)hostInitializer.CustomFieldsInitializer, (EntityDBInitializer)lookupInitializer, lookupCustomField);
                                    joinedInitializerList.Add((EntityDBInitializer)lookupInitializer);
                                }
                            }
                        }
                    }

                }
            }

            return joinStr;
        }

        /// <summary>
        /// Join order matters: relationship joins first, then the temp-table joins from
        /// BuildManualFields, then whatever the base class adds.
        /// </summary>
        protected override string RetrieveRecords_BuildJoinClause()
        {
            return BuildJoinClause(_DBSet, CriteriaList.Select(fc => fc.Field)) + BuildManualFields(CriteriaList.Select(fc => fc.Field)) + base.RetrieveRecords_BuildJoinClause();
        }

        /// <summary>
        /// Builds joins for criteria whose table contains '#'. Road filter temp tables pull in
        /// dbo.ROAD_Segment through the layer's linear reference table, and #SavedFilter is
        /// left-joined on the shape entity's ID.
        /// </summary>
        private string BuildManualFields(IEnumerable<FilterField> criteriaList)
        {
            var retString = "";
            foreach (var criteria in criteriaList.Where(ff => ff.Table.Contains("#")))
            {
                // RoadFilterTempTables is compared in lower case, so the criterion's table is
                // lowered before the lookup.
                if (criteria.Table.EqualsIgnoreCase("road_segment") || RoadFilterTempTables.Contains(criteria.Table.ToLower())) // road_segment and #SavedFilter_Road_Segment can be joined to either LDC or the RoadSegment table
                {
                    // The road segment joins are emitted once; a later road-table criterion finds
                    // the marker text already in retString and adds nothing.
                    if (retString.Contains(" INNER JOIN dbo.ROAD_Segment "))
                        continue;

                    // The reference table that places an asset on the network depends on the
                    // layer's linear reference type; a type not listed here throws.
                    switch (_DBSet.ShapeLayer.LinearReferenceType)
                    {
                        case LinearReferenceType.Point:
                        case LinearReferenceType.PointAsPerpendicularLine:
                            {
                                // avoid circular referencing
                                var locDevInitializer = (EntityDBInitializer)SharedDAL.OM.Network.PointReference.EntityInitializer;
                                locDevInitializer.LDCImportTempTableName();

                                // Same table key text is used for the join target and for every
                                // column qualifier in the ON clause.
                                var tableName = TsqlLanguageService.Current.TableKey(locDevInitializer.Table);
                                var assetIDColumnName = locDevInitializer.ColumnAttributes.First(pi => pi.Key.Name == "AssetID").Value.Name;
                                var layerTypeIDColumnName = locDevInitializer.ColumnAttributes.First(pi => pi.Key.Name == "LayerTypeID").Value.Name;


                                // Ties the reference rows to this layer's assets: the reference's
                                // AssetID column must equal the shape table's ID and its
                                // LayerTypeID must equal this layer type's ID, e.g. layer type 7
                                // adds "LayerTypeID=7".
                                retString += string.Format(@" INNER JOIN {0} ON {1}.{2}={3}.ID AND {4}.LayerTypeID={5} ",
                                    tableName, //0
                                    tableName, //1
                                    assetIDColumnName, //2
                                    _DBSet.EntityInitializer.TableKey, //3
                                    tableName, //4
                                    _DBSet.RoadsoftLayerType.ID//5
                                    );

                                // A point asset matches the road segment on the same link
                                // (LinkID=FWSegID) whose BMP to EMP range contains the asset's
                                // MeasurePoint.
                                retString += $@" INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) 
                                    ON {tableName}.LinkID=dbo.ROAD_Segment.FWSegID
                                       AND {tableName}.MeasurePoint BETWEEN dbo.ROAD_Segment.BMP 
                                       AND dbo.ROAD_Segment.EMP ";

                                // continue skips the #SavedFilter check for this criterion.
                                continue;
                            }

                        case LinearReferenceType.Polygon:
                            {
                                // avoid circular referencing
                                var polyDevInitializer = (EntityDBInitializer)SharedDAL.OM.Network.PolygonReference.EntityInitializer;
                                polyDevInitializer.LDCImportTempTableName();

                                var tableName = TsqlLanguageService.Current.TableKey(polyDevInitializer.Table);
                                var assetIDColumnName = polyDevInitializer.ColumnAttributes.First(pi => pi.Key.Name == "AssetID").Value.Name;
                                var layerTypeIDColumnName = polyDevInitializer.ColumnAttributes.First(pi => pi.Key.Name == "LayerTypeID").Value.Name;


                                // Polygon references use the same AssetID and LayerTypeID join as
                                // point references, only against the polygon reference table.
                                retString += string.Format(@" INNER JOIN {0} ON {1}.{2}={3}.ID AND {4}.LayerTypeID={5} ",
                                    tableName, //0
                                    tableName, //1
                                    assetIDColumnName, //2
                                    _DBSet.EntityInitializer.TableKey, //3
                                    tableName, //4
                                    _DBSet.RoadsoftLayerType.ID//5
                                    );

                                // Polygons are also placed by a single MeasurePoint, so the
                                // segment join matches the one described for points.
                                retString += $@" INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) 
                                    ON {tableName}.LinkID=dbo.ROAD_Segment.FWSegID
                                       AND {tableName}.MeasurePoint BETWEEN dbo.ROAD_Segment.BMP 
                                       AND dbo.ROAD_Segment.EMP ";

                                continue;
                            }

                        case LinearReferenceType.SegmentWithinLink:
                            {
                                // avoid circular referencing
                                var locDevInitializer = (EntityDBInitializer)SharedDAL.OM.Network.LineSingleLinkReference.EntityInitializer;
                                locDevInitializer.LDCImportTempTableName();

                                var tableName = TsqlLanguageService.Current.TableKey(locDevInitializer.Table);
                                var assetIDColumnName = locDevInitializer.ColumnAttributes.First(pi => pi.Key.Name == "AssetID").Value.Name;
                                var layerTypeIDColumnName = locDevInitializer.ColumnAttributes.First(pi => pi.Key.Name == "LayerTypeID").Value.Name;

                                // The BMP column name is resolved through the
                                // LineSingleLinkReference property rather than hard-coded; an EMP
                                // column is resolved the same way.
                                locDevInitializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty("BMP"), out var bmpAttribute);
                                var bmpColumnName = bmpAttribute.Name;
                                locDevInitializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty("EMP"), out var empAttribute);
                                var empColumnName = empAttribute.Name;

                                retString += string.Format(@" INNER JOIN {0} ON {1}.{2}={3}.ID AND {4}.LayerTypeID={5} ",
                                    tableName, //0
                                    tableName, //1
                                    assetIDColumnName, //2
                                    _DBSet.EntityInitializer.TableKey, //3
                                    tableName, //4
                                    _DBSet.RoadsoftLayerType.ID //5
                                    );

                                // A segment asset matches the road segment on its link whose BMP
                                // to EMP range contains the asset's starting measure; the asset's
                                // end measure plays no part in this join.
                                retString += $@" INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) 
                                    ON {tableName}.LinkID=dbo.ROAD_Segment.FWSegID
                                       AND {tableName}.{bmpColumnName} BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";

                                continue;
                            }
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                }
                // A LEFT JOIN keeps shape rows that have no #SavedFilter row, with NULL
                // #SavedFilter columns for them.
                if (criteria.Table.EqualsIgnoreCase("#SavedFilter"))
                {
                    retString += $" LEFT JOIN #SavedFilter ON {_DBSet.EntityInitializer.TableKey}.ID=#SavedFilter.ID ";
                }
            }

            return retString;
        }


        /// <summary>
        /// Joins a custom lookup table to the custom fields table by matching the custom column's
        /// value with the lookup table's ID. The ON clause names the host table without its schema.
        /// </summary>
        private static string JoinCustomFieldLookup(IEntityDBInitializer hostInitializer, EntityDBInitializer customFieldInitializer, CustomColumn customFieldLookupColumn)
        {
            var hostTable = hostInitializer.Table;
            var tableTable = customFieldInitializer.Table;

            var joinStatement = "INNER JOIN [" + tableTable.Schema + "].[" + tableTable.Name + "] ON [" + hostTable.Name + "].[" + customFieldLookupColumn.Name + "]=[" + tableTable.Name + "].[ID]" + Environment.NewLine;

            return joinStatement;
        }


        /// <summary>
        /// Joins the custom fields table one-to-one to its host on ID; the ON clause names the host
        /// table without its schema.
        /// </summary>
        private static string JoinCustom(EntityDBInitializer hostInitializer, IEntityDBInitializer customFieldInitializer)
        {
            var hostTable = hostInitializer.Table;
            var tableTable = customFieldInitializer.Table;
            var joinStatement = "INNER JOIN [" + tableTable.Schema + "].[" + tableTable.Name + "] ON [" + hostTable.Name + "].[ID]=[" + tableTable.Name + "].[ID]" + Environment.NewLine;

            return joinStatement;
        }


        /// <summary>
        /// Delegates to the relationship's BuildJoin, passing the alias or an empty string and the
        /// skip flag, then adds a newline so successive fragments stay on separate lines.
        /// </summary>
        private static string Join(IRelationshipResolver relationship, JoinType joinType, string alias = null, bool skipHostToJoinTable = false)
        {
            var joinStatement = "";
            if (alias != null)
            {
                joinStatement = relationship.BuildJoin(joinType, alias, "", false, skipHostToJoinTable);
            }
            else
            {
                joinStatement = relationship.BuildJoin(joinType, "", "", false, skipHostToJoinTable);
            }
            joinStatement += Environment.NewLine;

            return joinStatement;

        }



        /// <summary>
        /// Finds the relationship that reaches a table given as Name, Schema.Name or
        /// [Schema].[Name]. If the table is the shape entity's own table it returns false with all
        /// outputs null. Otherwise it walks relationships depth-first from the entity's inheritance
        /// chain and returns true with the last match, plus any custom-field and lookup
        /// initializers and column found with it. If nothing matches it throws.
        /// </summary>
        private bool UseTable(FilterCriteria crit, string table, out IRelationshipResolver foreignL,
            out EntityDBInitializer customFieldInitializer, out EntityDBInitializer customFieldLookupInitializer, out CustomColumn customFieldLookupColumn)
        {


            if (table != _DBSet.EntityInitializer.Table.Name && table != _DBSet.EntityInitializer.Table.Schema + "." + _DBSet.EntityInitializer.Table.Name && table != "[" + _DBSet.EntityInitializer.Table.Schema + "].[" + _DBSet.EntityInitializer.Table.Name + "]")
            {
                IRelationshipResolver rel = null;
                EntityDBInitializer custFieldInit = null;
                EntityDBInitializer custFieldLookupInit = null;
                CustomColumn custFieldLookupColumn = null;

                // Entities already visited are recorded before their relationships are scanned, so
                // cycles in the relationship graph stop the recursion.
                var traversed = new List<EntityDBInitializer>();
                // The action is declared before it is assigned so the lambda can pass itself to
                // ForInheritanceChain and recurse.
                Action<IEntityDBInitializer> action = null;

                action = ini =>
                {

                    traversed.Add((EntityDBInitializer)ini);
                    foreach (var relationship in ini.RelationshipResolvers)
                    {

                        var tbl = relationship.ForeignInitializer.Table;

                        var comp1 = tbl.Name;
                        var comp2 = tbl.Schema + "." + tbl.Name;
                        var comp3 = "[" + tbl.Schema + "].[" + tbl.Name + "]";

                        var lookupAllowed = true;
                        if (!relationship.RelData.HasJunctionTable)
                        {
                            // For a direct relationship, the criterion's LookupSource must contain
                            // the first relationship column's name; a null LookupSource makes
                            // Contains throw NullReferenceException.
                            lookupAllowed = crit.Field.LookupSource.Contains(relationship.RelData.RelationshipColumns.First().Name);
                        }

                        // A match is stored but the walk continues, so a later match overwrites
                        // rel and the last one found wins.
                        if ((table == comp1 || table == comp2 || table == comp3) && lookupAllowed)
                        {
                            rel = relationship;
                        }
                        else
                        {
                            var foundMatchingTable = false;
                            // A non-default junction table is itself a candidate, and so is any
                            // table its own relationships reach, under the same lookup-source
                            // rule.
                            if (relationship.RelData.HasJunctionTable && !relationship.RelData.JunctionTable.IsDefaultJunctionTable)
                            {
                                tbl = relationship.RelData.JunctionTable.EntityDescriptor.Table;
                                comp1 = tbl.Name;
                                comp2 = tbl.Schema + "." + tbl.Name;
                                comp3 = "[" + tbl.Schema + "].[" + tbl.Name + "]";



                                if (table == comp1 || table == comp2 || table == comp3)
                                {
                                    rel = relationship;
                                    foundMatchingTable = true;
                                }
                                else
                                {
                                    foreach (
                                        var relRel in relationship.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers)
                                    {
                                        tbl = relRel.RelData.ForeignInitializer.Table;
                                        comp1 = tbl.Name;
                                        comp2 = tbl.Schema + "." + tbl.Name;
                                        comp3 = "[" + tbl.Schema + "].[" + tbl.Name + "]";

                                        lookupAllowed = true;
                                        if (!relRel.RelData.HasJunctionTable)
                                        {
                                            lookupAllowed = crit.Field.LookupSource.Contains(relRel.RelData.RelationshipColumns.First().Name);
                                        }
                                        if ((table == comp1 || table == comp2 || table == comp3) && lookupAllowed)
                                        {
                                            rel = relRel;
                                            foundMatchingTable = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // When nothing matched through a junction, the foreign entity's custom
                            // fields table and then its custom lookup tables are tried, if that
                            // entity includes custom fields.
                            if (!foundMatchingTable && relationship.RelData.ForeignInitializer.CustomFieldsInitializer != null && relationship.RelData.ForeignInitializer.Table.IncludeCustomFieldsTable)
                            {
                                tbl = relationship.ForeignInitializer.CustomFieldsInitializer.Table;
                                comp1 = tbl.Name;
                                comp2 = tbl.Schema + "." + tbl.Name;
                                comp3 = "[" + tbl.Schema + "].[" + tbl.Name + "]";

                                if (table == comp1 || table == comp2 || table == comp3)
                                {
                                    rel = relationship;
                                    custFieldInit = (EntityDBInitializer)relationship.RelData.ForeignInitializer.CustomFieldsInitializer;
                                }
                                else
                                {
                                    var foreignDBSet = _DBSet.DBContext.GetDBSet(relationship.RelData.ForeignInitializer);
                                    if (foreignDBSet != null && foreignDBSet.CustomFieldHelper.HasCustomFields && foreignDBSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns != null)
                                    {
                                        foreach (
                                            var customFieldLookup in
                                                foreignDBSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns)
                                        {
                                            if (customFieldLookup.CustomType.Type == CustomFieldTypes.CustomLookup)
                                            {
                                                var lookupInitializer = ((CustomFieldsDBSet)foreignDBSet.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(customFieldLookup);

                                                tbl = lookupInitializer.Table;
                                                comp1 = tbl.Name;
                                                comp2 = tbl.Schema + "." + tbl.Name;
                                                comp3 = "[" + tbl.Schema + "].[" + tbl.Name + "]";

                                                if (table == comp1 || table == comp2 || table == comp3)
                                                {
                                                    rel = relationship;
                                                    custFieldInit = (EntityDBInitializer)relationship.RelData.ForeignInitializer.CustomFieldsInitializer;
                                                    custFieldLookupInit = (EntityDBInitializer)lookupInitializer;
                                                    custFieldLookupColumn = (CustomColumn)customFieldLookup;
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            // Recursion happens only from relationships that did not match the
                            // table directly, and only into entities not yet traversed.
                            if (!traversed.Contains(relationship.RelData.ForeignInitializer))
                            {
                                relationship.RelData.ForeignInitializer.ForInheritanceChain(action);
                            }
                        }
                    }
                };
                _DBSet.EntityInitializer.ForInheritanceChain(action);
                if (rel == null)
                {
                    throw new Exception("Generic filter builder unmapped relationships found.");
                }
                foreignL = rel;
                customFieldInitializer = custFieldInit;
                customFieldLookupInitializer = custFieldLookupInit;
                customFieldLookupColumn = custFieldLookupColumn;

                return true;
            }

            foreignL = null;
            customFieldInitializer = null;
            customFieldLookupInitializer = null;
            customFieldLookupColumn = null;
            return false;
            #endregion


        }

        /// <summary>
        /// Creates criteria of the entity-mirror kind, handing each the shape DB set along with the
        /// field, operator, values and group.
        /// </summary>
        protected override FilterCriteria InstantiateFilterCriteria(FilterField field, string op, List<string> values,
            List<string> displayValues, byte criteriaGroup)
        {
            return new EntityMirrorFilterCriteria(field, op, values, displayValues, criteriaGroup, _DBSet);
        }

        protected override string RetrieveRecords_BuildWhereClause()
        {
            return base.RetrieveRecords_BuildWhereClause();
        }

        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            base.RetrieveRecords_PopulateTempTables(connection);
        }
    }
}
