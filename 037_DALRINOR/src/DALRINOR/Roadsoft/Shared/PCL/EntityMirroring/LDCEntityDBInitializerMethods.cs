/*
 * Extension methods that turn an EntityDBInitializer's table metadata into SQL text and related
 * data for a local SQLite copy of the entity tables. BuildExportColumnList gathers columns across
 * the initializer's inheritance chain into a map keyed 0, 1, 2, and so on. That map has the same
 * shape as the columnOrder argument that BuildSqlSelectForSqlite and CreateTableWithForeignCols
 * sort by key. The select side reads the data and the create side defines matching columns, plus a
 * row in zlkExportTables that says which rows go back on export. BuildLookupGetter returns a
 * deferred function that gathers lookup lists across related types.
 * LocateActivityAndSubAssetsForAsset classifies relationships and remembers the result per
 * initializer in a shared static cache.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.ReportCustomization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public static class LDCEntityDBInitializerExtensions
    {
        /// <summary>
        /// Cache for LocateActivityAndSubAssetsForAsset, keyed by initializer instance; the code
        /// here only adds entries, so each initializer is classified once for the life of the
        /// process.
        /// </summary>
        static readonly Dictionary<EntityDBInitializer, List<ModuleListModelType>> _ModuleModelCache = new Dictionary<EntityDBInitializer, List<ModuleListModelType>>();

        /// <summary>
        /// Returns the column list followed by a newline and the FROM/INNER JOIN clauses; the text
        /// has no SELECT keyword, so the caller must add it. Only columnOrder decides which
        /// ordinary columns appear, emitted in ascending key order, each qualified by the table
        /// that declares it.
        /// </summary>
        public static string BuildSqlSelectForSqlite(this EntityDBInitializer init, Dictionary<int, ColumnAttribute> columnOrder, bool isAsset = false)
        {
            TableAttribute TA = init.Table;
            StringBuilder FromJoins = new StringBuilder();
            string mainTableKey = $"[{TA.Schema}].[{TA.Name}]";
            // Track columns already added to avoid duplicates
            var addedColumns = new List<ColumnAttribute>();
            string cdl = "";

            TableAttribute here = init.Table;
            // Every column is qualified with the name of the table in the inheritance chain
            // that declares it.
            foreach (var x in columnOrder.OrderBy(kvp => kvp.Key).Select(kv => kv.Value))
            {
                // The qualifier is the bare table name without schema, matching how the joined
                // tables are named in the FROM clause below.
                string colTable = DeclaringTableName(init, x);
                // Date columns are rendered as text with CONVERT style 120. For example, a
                // DateTime column Created declared in table Sign becomes "CONVERT(varchar(20),
                // [Sign].[Created], 120) as Created", so the alias keeps the original column name.
                if (x.Type != SqlDbType.SmallDateTime && x.Type != SqlDbType.DateTime)
                {
                    cdl += $"[{colTable}].[{x.Name}], ";
                }
                else
                {
                    cdl += $"CONVERT(varchar(20), [{colTable}].[{x.Name}], 120) as {x.Name}, ";
                }
            }
            // Whichever initializer the chain visits first produces the FROM line naming init's
            // own table; each later one is joined on a shared ID. For a two-level chain this gives
            // "FROM [dbo].[Child]" then "INNER JOIN [dbo].[Parent] ON
            // [dbo].[Parent].ID=[dbo].[Child].ID".
            init.ForInheritanceChain(initializer =>
            {
                if (FromJoins.Length == 0)
                {
                    FromJoins.AppendLine($"FROM {mainTableKey}");
                }
                else
                {
                    string joinTable = $"[{initializer.Table.Schema}].[{initializer.Table.Name}]";
                    FromJoins.AppendLine($"INNER JOIN {joinTable} ON {joinTable}.ID={mainTableKey}.ID");
                }
                foreach (var attribKeyPair in initializer.ColumnAttributes)
                {
                    var attrib = attribKeyPair.Value;
                    if (!addedColumns.Contains(attrib))
                    {
                        addedColumns.Add(attrib);
                    }
                }
                foreach (var rr in initializer.RelationshipResolvers)
                {
                    // if the relationship has columns in the host table, add these to the SQL select
                    if (rr.RelData.HasForeignColumnsInHostTable)
                    {
                        // get the first relationship column
                        ColumnAttribute firstCol = rr.RelData.RelationshipColumns.First();
                        EntityDBInitializer hostInitializer = (EntityDBInitializer)rr.InputData.HostInitializer;

                        // only add column if it is not already added
                        if (!addedColumns.Contains(firstCol))
                        {
                            addedColumns.Add(firstCol);
                        }
                    }
                }
            });

            // Editable tables get constant 0 flag columns appended after all ordinary columns,
            // whatever columnOrder holds; IsAdjusted is added only for assets.
            if (TA.IsDataCollectEditable)
            {
                cdl += $"0 AS [{LDCExportTables.IsNew.Name}], ";
                cdl += $"0 AS [{LDCExportTables.IsUpdated.Name}], ";
                cdl += $"0 AS [{LDCExportTables.IsDeleted.Name}], ";
                if (isAsset)
                    cdl += $"0 AS [{LDCExportTables.IsAdjusted.Name}], ";
            }
            // Strips the trailing ", " left by the last appended column; with no columns at all
            // the list is empty.
            cdl = cdl.Trim(',', ' ');
            return cdl + System.Environment.NewLine + FromJoins?.ToString();
        }

        /// <summary>
        /// Finds the table that owns a column so it can be qualified correctly. The primary key
        /// always maps to init's own table. Otherwise the chain is searched in three ways: the
        /// initializer's own columns, then the first host-table column of a relationship (which
        /// maps to the host initializer's table), then foreign columns. If nothing matches, init's
        /// table is the fallback.
        /// </summary>
        private static string DeclaringTableName(EntityDBInitializer init, ColumnAttribute col)
        {
            if (init.KeyPair.Value == col)
                return init.Table.Name;
            string name = null;
            init.ForInheritanceChain(i =>
            {
                // The callback cannot stop the chain walk, so once a match is found every later
                // call returns at once and the first match wins.
                if (name != null)
                    return;
                if (i.ColumnAttributes.Any(kv => kv.Value == col))
                {
                    name = i.Table.Name;
                    return;
                }
                foreach (var rr in i.RelationshipResolvers)
                {
                    if (rr.RelData.HasForeignColumnsInHostTable && rr.RelData.RelationshipColumns.Any() && rr.RelData.RelationshipColumns.First() == col)
                    {
                        name = ((EntityDBInitializer)rr.InputData.HostInitializer).Table.Name;
                        return;
                    }
                }
                if (i.ForeignColumns.Values.Contains(col))
                    name = i.Table.Name;
            });
            return name ?? init.Table.Name;
        }

        /// <summary>
        /// Builds the ordered column map for export. The primary key comes first at key 0 when
        /// present. Then, for each initializer in the chain, the code adds its own columns, then
        /// the first column of each relationship stored in the host table, then its foreign lookup
        /// columns. A column already present keeps the key of its first appearance.
        /// </summary>
        public static Dictionary<int, ColumnAttribute> BuildExportColumnList(this EntityDBInitializer init, bool isAsset = false)
        {
            TableAttribute TA = init.Table;
            StringBuilder FromJoins = new StringBuilder();
            string mainTableKey = $"[{TA.Schema}].[{TA.Name}]";
            var addedColumns = new Dictionary<int, ColumnAttribute>();
            string cdl = "";
            // Always include the primary key column
            if (init.KeyPair.Value != null)
            {
                cdl += $"[{TA.Name}].[{init.KeyPair.Value.Name}], ";
                // Using Count as the key gives contiguous keys in insertion order: the key gets 0,
                // the next new column gets 1, and so on.
                addedColumns.Add(addedColumns.Count, init.KeyPair.Value);
            }
            init.ForInheritanceChain(initializer =>
            {
                if (FromJoins.Length == 0)
                {
                    FromJoins.AppendLine($"FROM {mainTableKey}");
                }
                else
                {
                    string here = $"[{initializer.Table.Schema}].[{initializer.Table.Name}]";
                    FromJoins.AppendLine($"INNER JOIN {here} ON {here}.ID={mainTableKey}.ID");
                }
                var table = initializer.Table;
                // Add columns from this initializer's own ColumnAttributes
                foreach (var attribKeyPair in initializer.ColumnAttributes)
                {
                    var prop = attribKeyPair.Key;
                    var attrib = attribKeyPair.Value;
                    // A property marked ExportImportDisabledAttribute is left out; this check
                    // applies only to the initializer's own columns, not to relationship or
                    // foreign columns.
                    if (prop.GetCustomAttribute<ExportImportDisabledAttribute>() != null)
                        continue;
                    // Only skip if the ColumnAttribute object is already present
                    if (!addedColumns.Values.Contains(attrib))
                    {
                        addedColumns.Add(addedColumns.Count, attrib);
                        if (attrib.Type != SqlDbType.SmallDateTime && attrib.Type != SqlDbType.DateTime)
                        {
                            cdl += $"[{table.Name}].[{attrib.Name}], ";
                        }
                        else
                        {
                            cdl += $"CONVERT(varchar(20), [{table.Name}].[{attrib.Name}], 120) as {attrib.Name}, ";
                        }
                    }
                }
                foreach (var rr in initializer.RelationshipResolvers)
                {
                    // if the relationship has columns in the host table, add these to the SQL select
                    if (rr.RelData.HasForeignColumnsInHostTable)
                    {
                        // A relationship whose foreign side has a composite key and host-table
                        // columns throws NotImplementedException, which aborts the whole column
                        // list.
                        if (rr.ForeignInitializer.IsCompositeKey)
                        {
                            throw new NotImplementedException();
                        }
                        else if (rr.RelData.RelationshipColumns.Any())
                        {
                            // get the first relationship column
                            ColumnAttribute col = rr.RelData.RelationshipColumns.First();
                            EntityDBInitializer hostInitializer = (EntityDBInitializer)rr.InputData.HostInitializer;

                            // only add column if the ColumnAttribute object is not already added
                            if (!addedColumns.Values.Contains(col))
                            {
                                addedColumns.Add(addedColumns.Count, col);
                                cdl += $"[{hostInitializer.Table.Name}].[{col.Name}], ";
                            }
                        }
                    }
                }
                // Add foreign columns (lookups)
                foreach (var fc in initializer.ForeignColumns.Values)
                {
                    // Only skip if the ColumnAttribute object is already present
                    if (!addedColumns.Values.Contains(fc))
                    {
                        addedColumns.Add(addedColumns.Count, fc);
                        cdl += $"[{initializer.Table.Name}].[{fc.Name}], ";
                    }
                }
            });

            if (TA.IsDataCollectEditable)
            {
                cdl += $"0 AS [{LDCExportTables.IsNew.Name}], ";
                cdl += $"0 AS [{LDCExportTables.IsUpdated.Name}], ";
                cdl += $"0 AS [{LDCExportTables.IsDeleted.Name}], ";
                if (isAsset)
                    cdl += $"0 AS [{LDCExportTables.IsAdjusted.Name}], ";
            }
            cdl = cdl.Trim(',', ' ');
            return addedColumns;
        }

        /// <summary>
        /// Walks the entity and, recursively, every type reachable through relationship resolvers.
        /// For each type it registers two deferred functions: one reads lookup lists from a fresh
        /// instance of the type, the other reads custom lookup fields from the storage context.
        /// Nothing is read until the returned function is called, and each call runs every
        /// registered function again in registration order.
        /// </summary>
        public static Func<IEnumerable<IEnhancedLookup>> BuildLookupGetter(this EntityDBInitializer entityInitializer, RoadsoftModuleType roadsoftModuleType, IStorageContext dbContext)
        {
            List<Func<IEnumerable<IEnhancedLookup>>> yieldReturns = new List<Func<IEnumerable<IEnhancedLookup>>>();
            var alreadySearched = new List<Type>();
            // Declared as null first so the lambda body can call itself recursively.
            Action<EntityDBInitializer> searchForeignClasses = null;
            searchForeignClasses = (initializer) =>
            {
                LookupPropertyAttribute attr;
                // Visiting each type once stops endless recursion through cyclic relationships and
                // prevents duplicate lookups.
                if (alreadySearched.Contains(initializer.Type))
                {
                    return;
                }
                alreadySearched.Add(initializer.Type);
                var lookupAttrs = new Dictionary<PropertyInfo, LookupPropertyAttribute>();
                // Where is used only to fill lookupAttrs, and ToList forces the lazy query to run.
                // A property is recorded whenever the out attribute is non-null, whatever
                // IsLookupValueProperty returns.
                initializer.Type.GetRuntimeProperties().Where(pr =>
                {
                    bool accepted = pr.IsLookupValueProperty(out attr);
                    if (attr != null)
                    {
                        lookupAttrs.Add(pr, attr);
                        accepted = true;
                    }
                    else
                    {
                        accepted = false;
                    }
                    return accepted;
                }).ToList();

                // Needs a public parameterless constructor on the type, because
                // Activator.CreateInstance builds a throwaway instance on every call. Each lookup
                // comes either from an EnhancedLookupValue property's Values or from the property
                // named by ValuesPropertyName, and is tagged with a display name and editability.
                yieldReturns.Add(() =>
                {
                    try
                    {
                        List<IEnhancedLookup> returnLookups = new List<IEnhancedLookup>();
                        var dummy = Activator.CreateInstance(initializer.Type);
                        foreach (var kvp in lookupAttrs)
                        {
                            // skip any IMirrorableEntity whose module doesn't match
                            if (dummy is IMirrorableEntity me && me.ModuleSettings.Module != roadsoftModuleType)
                                continue;
                            object lookupValue = kvp.Key.GetValue(dummy);
                            if (lookupValue is EnhancedLookupValue)
                            {
                                var enhanced = (EnhancedLookupValue)lookupValue;
                                var values = enhanced.Values;
                                if (values is IEnhancedLookup)
                                {
                                    var el = (IEnhancedLookup)values;
                                    el.LookupName = BuildLookupName(initializer, kvp.Key, kvp.Value);
                                    el.IsEditable = kvp.Value.Editable;
                                    returnLookups.Add(el);
                                }
                            }
                            else if (!kvp.Value.ValuesPropertyName.IsNullOrEmpty())
                            {
                                // custom lookup class: get values
                                var lookupProperty = dummy.GetType().GetTypeInfo().GetProperty(kvp.Value.ValuesPropertyName);
                                var assignedValue = lookupProperty.GetValue(dummy);
                                if (assignedValue is IEnhancedLookup)
                                {
                                    var values = (IEnhancedLookup)assignedValue;
                                    values.LookupName = BuildLookupName(initializer, kvp.Key, kvp.Value);
                                    values.IsEditable = kvp.Value.Editable;
                                    returnLookups.Add(values);
                                }
                            }
                        }
                        // The instance is disposed only after every lookup has been read from it.
                        if (dummy is IDisposable)
                        {
                            ((IDisposable)dummy).Dispose();
                        }
                        return returnLookups;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                });

                // Custom lookup fields exist only for types implementing IInstanceDataEntity whose
                // DB set reports custom fields; otherwise this function contributes an empty list.
                yieldReturns.Add(() =>
                {
                    List<IEnhancedLookup> returnLookups = new List<IEnhancedLookup>();
                    if (initializer.Type.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IInstanceDataEntity)))
                    {
                        var dbSet = dbContext.GetDBSet(initializer);
                        if (dbSet.CustomFieldHelper.HasCustomFields)
                        {
                            var cfDbSet = (CustomFieldsDBSet)dbSet.CustomFieldHelper.CustomFieldsDBSet;
                            foreach (var customLookupField in cfDbSet.CustomLookupFields.Values)
                            {
                                returnLookups.Add(customLookupField.Lookup);
                            }
                        }
                    }
                    return returnLookups;
                });

                // Recursion runs after this type's functions are registered, so the root type's
                // lookups come first, followed by related types in depth-first order.
                foreach (var foreignRelationship in initializer.RelationshipResolvers)
                {
                    searchForeignClasses((EntityDBInitializer)foreignRelationship.ForeignInitializer);
                }
            };
            searchForeignClasses(entityInitializer);

            // No result is cached; every invocation builds a new list from the current state of
            // the instances and the database.
            var returner = new Func<IEnumerable<IEnhancedLookup>>(() => 
            {
                var returnLookups = new List<IEnhancedLookup>();
                foreach (var yieldReturn in yieldReturns)
                {
                    foreach (var item in yieldReturn())
                    {
                        returnLookups.Add(item);
                    }
                }
                return returnLookups;
            });
            return returner;
        }

        /// <summary>
        /// A display name on the attribute always wins. Otherwise the class display name is
        /// prefixed unless the property's display name already contains it (case-sensitive). For
        /// example, class "Sign" with property "Sign Type" gives "Sign Type", and with property
        /// "Condition" gives "Sign Condition".
        /// </summary>
        static string BuildLookupName(EntityDBInitializer initializer, PropertyInfo lookupValueProperty, LookupPropertyAttribute lookupPropertyAttribute)
        {
            string name = "";
            if (!lookupPropertyAttribute.LookupDisplayName.IsNullOrEmpty())
            {
                name = lookupPropertyAttribute.LookupDisplayName;
            }
            else
            {
                var clzName = initializer.Type.GetTypeInfo().DisplayName();
                var propName = lookupValueProperty.DisplayName();
                if (propName.Contains(clzName))
                {
                    name = propName;
                }
                else
                {

                    name = $"{clzName} {propName}";
                }
            }
            return name;
        }

        public static string LDCImportTempTableName(this EntityDBInitializer init)
        {
            return init.Table.LDCImportTempTableName();
        }

        /// <summary>
        /// For schema dbo and table Sign this gives [#LDC_dbo.Sign]; the brackets make the dot part
        /// of a single temporary-table name.
        /// </summary>
        public static string LDCImportTempTableName(this TableAttribute ta)
        {
            return $"[#LDC_{ta.Schema}.{ta.Name}]";
        }

        /// <summary>
        /// Produces a SQLite CREATE TABLE IF NOT EXISTS statement whose columns follow
        /// columnOrder's keys, then may append an INSERT into zlkExportTables. That INSERT records
        /// the table name, dataType and a WHERE filter for the rows to export.
        /// </summary>
        public static string CreateTableWithForeignCols(
            this EntityDBInitializer edbi,
            Dictionary<int, ColumnAttribute> columnOrder,
            string dataType,
            bool isAssetTable = false,
            EntityDBInitializer hostTable = null,
            bool includeInExportTable = false
            )
        {
            TableAttribute TA = edbi.Table;
            var pkProp = edbi.KeyPair;
            bool addPrimaryKey = true;
            string cdl = "";
            ISQLLanguageService language = DALRINOR.Common.DB.PCL.SQLLanguageService.GetImplementation(SqlImplementation.Sqlite);

            foreach (var x in columnOrder.OrderBy(kvp => kvp.Key).Select(kv => kv.Value))
            {
                try
                {
                    // The primary key is recognised by column name, not by object, so a copy of
                    // the key column from another initializer is treated the same way.
                    if (x.Name == pkProp.Value.Name)
                    {
                        var idents = pkProp.Key.GetCustomAttributes<IdentityAttribute>(true);
                        // The key is declared inline as PRIMARY KEY when it has no
                        // IdentityAttribute or the first one says IsIdentity. Its type is the
                        // lowercased SqlDbType name, so SqlDbType.Int becomes [int]; otherwise the
                        // language service writes the definition.
                        if ((!idents.Any() || idents.First().IsIdentity) && addPrimaryKey)
                        {
                            cdl += $"[{pkProp.Value.Name}] [{ pkProp.Value.Type.ToString().ToLower()}] NOT NULL PRIMARY KEY, ";
                        }
                        else
                        {
                            cdl += $"{language.CreateColumnDefinition(pkProp.Value, pkProp.Key)}, ";
                        }
                    }
                    else
                    {
                        PropertyInfo prop = null;
                        // FirstOrDefault on key/value pairs yields a pair with a null Value when
                        // nothing matches. Columns not declared by edbi itself, such as
                        // parent-table or foreign columns, are therefore defined without a
                        // property.
                        var kvp = edbi.ColumnAttributes.FirstOrDefault(kv => kv.Value == x);
                        if (kvp.Value != null)
                        {
                            prop = kvp.Key;
                        }
                        if (prop != null)
                        {
                            cdl += System.Environment.NewLine + $"{language.CreateColumnDefinition(x, prop)}, ";
                        }
                        else
                        {
                            cdl += System.Environment.NewLine + $"{language.CreateColumnDefinition(x, null)}, ";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The original failure is kept as the inner exception.
                    throw new Exception("", ex);
                }
            }

            if (TA.IsDataCollectEditable)
            {
                // IsNew defaults to 1 while the other flags default to 0, so a row inserted
                // locally without flags counts as new.
                cdl += $"{language.CreateColumnDefinition(LDCExportTables.IsNew, null)} DEFAULT 1, " + Environment.NewLine;
                cdl += $"{language.CreateColumnDefinition(LDCExportTables.IsUpdated, null)} DEFAULT 0, " + Environment.NewLine;
                cdl += $"{language.CreateColumnDefinition(LDCExportTables.IsDeleted, null)} DEFAULT 0, " + Environment.NewLine;
                if (isAssetTable)
                {
                    cdl += $"{language.CreateColumnDefinition(LDCExportTables.IsAdjusted, null)} DEFAULT 0, ";
                }
            }
            List<char> charsToTrim = new List<char>(new char[] { ',', ' ' });
            // Newline characters are trimmed as well, since the flag definitions end with a line
            // break after the comma.
            charsToTrim.AddRange(Environment.NewLine.ToCharArray());
            cdl = cdl.TrimEnd(charsToTrim.ToArray());
            string sql = $"CREATE TABLE IF NOT EXISTS {language.TableKey(TA)} ({cdl})";

            //exported tables with either data or instruction for export
            if (edbi.Type.IsLookupValue() && !TA.IsDataCollectEditable)
            {
                sql += "; " + Environment.NewLine + $"INSERT INTO zlkExportTables VALUES (0,'{TA.Schema}.{TA.Name}','{dataType}','');";
            }
            else if (TA.IsDataCollectEditable && isAssetTable && hostTable == null)
            {
                sql += "; " + Environment.NewLine + $"INSERT INTO zlkExportTables VALUES (0,'{TA.Schema}.{TA.Name}','{dataType}','WHERE IsNew=1 OR IsUpdated=1 OR IsAdjusted=1 OR IsDeleted=1')";
            }
            else if (TA.IsDataCollectEditable && hostTable == null)
            {
                sql += "; " + Environment.NewLine + $"INSERT INTO zlkExportTables VALUES (0,'{TA.Schema}.{TA.Name}','{dataType}','WHERE IsNew=1 OR IsUpdated=1 OR IsDeleted=1')";
            }
            else if (TA.IsDataCollectEditable && TA.Name == "ROAD_SegmentCustomFields")
            {
                sql += "; " + Environment.NewLine + $"INSERT INTO zlkExportTables VALUES (0,'{TA.Schema}.{TA.Name}','{dataType}',' WHERE ID IN (SELECT DISTINCT SegmentID FROM ROAD_Segment WHERE FWSegID IN (SELECT DISTINCT FWSegID FROM ROAD_Segment WHERE Status=3 OR IsUpdated=1)) ')";
            }
            else if (TA.IsDataCollectEditable && !isAssetTable && hostTable != null)
            {
                sql += "; " + Environment.NewLine + $"INSERT INTO zlkExportTables VALUES (0,'{TA.Schema}.{TA.Name}','{dataType}',' WHERE ID IN (SELECT ID FROM {language.TableKey(hostTable.Table)} WHERE IsNew=1 OR IsUpdated=1 OR IsDeleted=1) ')";
            }
            else if (TA.IsDataCollectEditable && isAssetTable && hostTable != null)
            {
                sql += "; " + Environment.NewLine + $"INSERT INTO zlkExportTables VALUES (0,'{TA.Schema}.{TA.Name}','{dataType}',' WHERE ID IN (SELECT ID FROM {language.TableKey(hostTable.Table)} WHERE IsNew=1 OR IsUpdated=1 OR IsAdjusted=1 OR IsDeleted=1) ')";
            }
            else if (includeInExportTable)
            {
                sql += "; " + Environment.NewLine + $"INSERT INTO zlkExportTables VALUES (0,'{TA.Schema}.{TA.Name}','{dataType}','');";
            }
            return sql;
        }

        /// <summary>
        /// Lists relationships shown as collection forms, classified as activities or sub-assets,
        /// across the inheritance chain. The initializer must be an EntityDBInitializer or the cast
        /// throws. The cached list itself is returned, so a caller's changes to it show up in later
        /// calls.
        /// </summary>
        public static List<ModuleListModelType> LocateActivityAndSubAssetsForAsset(this IEntityDBInitializer initializer)
        {
            List<ModuleListModelType> models;
            if (!_ModuleModelCache.TryGetValue((EntityDBInitializer)initializer, out models))
            {
                models = new List<ModuleListModelType>();
                initializer.ForInheritanceChain(ei =>
                {
                    foreach (var foreignRel in ei.RelationshipResolvers)
                    {
                        var forRel = foreignRel;
                        var foreignType = forRel.ForeignRelationshipPropertyType;
                        bool suitable = foreignRel.ShowCollectionForm;
                        // The activity test runs first, so a type that passes both tests is
                        // recorded as an activity.
                        if (suitable && foreignType.IsRoadsoftActivityTypeOrCollection())
                        {
                            models.Add(new ModuleListModelType(ModuleListModelType.ModelType.Activity, forRel));
                        }
                        else if (suitable && foreignType.IsRoadsoftSubAssetType())
                        {
                            models.Add(new ModuleListModelType(ModuleListModelType.ModelType.SubAsset, forRel));
                        }
                    }
                });
                _ModuleModelCache.Add((EntityDBInitializer)initializer, models);
            }
            return models;
        }
    }

    /// <summary>
    /// Immutable holder for one selection string, set only through the constructor.
    /// </summary>
    internal class RoadsoftQueryBag
    {
        public string SelectionInfoData { get; }

        public RoadsoftQueryBag(string selectionInfoData)
        {
            this.SelectionInfoData = selectionInfoData;
        }
    }
}
