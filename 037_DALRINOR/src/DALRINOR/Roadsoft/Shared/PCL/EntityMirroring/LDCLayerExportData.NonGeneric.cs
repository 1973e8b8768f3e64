/*
 * Adds a layer's custom-field and settings tables to an export. Each table becomes an LDCTable
 * entry holding its create-table text, a bracketed name in ldcTableNames, and one SELECT DISTINCT
 * line in selectDataQuery. The three caller-owned collections grow together, one item each per
 * table. IncludeCustomFieldTables first adds a table for each foreign-entity custom column, then
 * the custom-field table itself, optionally joined to a filter table. IncludeSettingTable adds
 * only the settings table, unfiltered.
 */
#region Using Directives

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Entity.Storage;
using System;
using System.Collections.Generic;
using System.Text;
using VELVATEC.Roadsoft.Shared;

#endregion

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// LDC Layer type implementation
    /// </summary>
    public static class LDCLayerExportData
    {
        /// <summary>
        /// Includes the custom field tables.
        /// </summary>
        /// <param name="dbSet">The database set.</param>
        /// <param name="rsLayerTypeName">Name of the rs layer type.</param>
        /// <param name="rms">The rms.</param>
        /// <param name="initializer">The initializer.</param>
        /// <param name="tables">The tables.</param>
        /// <param name="ldcTableNames">The LDC table names.</param>
        /// <param name="selectDataQuery">The select data query.</param>
        /// <param name="filterTable">The filter table.</param>
        /// <param name="isFiltered">if set to <c>true</c> [is filtered].</param>
        /// <param name="filterReplace">The filter replace.</param>
        public static void IncludeCustomFieldTables(IDBSet dbSet, string rsLayerTypeName, RoadsoftModuleType rms, EntityDBInitializer initializer, List<LDCTable> tables, List<string> ldcTableNames, StringBuilder selectDataQuery, string filterTable, bool isFiltered, string filterReplace = "")
        {

            // The table attribute is read before the HasCustomFields check, but it is only used
            // when custom fields exist.
            EntityDBInitializer initCustom = ((EntityDBInitializer)initializer.CustomFieldsInitializer);

            TableAttribute tableAttribute = initCustom.Table;

            // Without custom fields, nothing is added to the three collections and the editable
            // flag below is left unchanged.
            if (!dbSet.CustomFieldHelper.HasCustomFields)
            {
                return;
            }

            initCustom.Table.IsDataCollectEditable = true;

            var customFields1 = dbSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns;

            //Make a copy of the existing dictionary.
            Dictionary<int, ColumnAttribute> columns = initCustom.BuildExportColumnList(false);

            foreach (ICustomColumn ccol in customFields1)
            {
                // New keys continue from the current count. For example, base columns keyed 0..4
                // give the first custom column key 5. If the base list's keys are not 0..n-1 and
                // the key already exists, Dictionary.Add throws.
                columns.Add(columns.Count, ccol.Attribute);
                if (ccol.CustomType.IsForeignEntity)
                {
                    // A foreign-entity column's lookup table is exported as its own table. Its
                    // entries land in the collections before the custom-field table's entries.
                    EntityDBInitializer init = (EntityDBInitializer)((CustomFieldsDBSet)dbSet.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(ccol);
                    Dictionary<int, ColumnAttribute> type1 = init.BuildExportColumnList(false);
                    String selectCustomForeignKey = "SELECT DISTINCT " + init.BuildSqlSelectForSqlite(type1, false);
                    String customtablenameForeignKey = "[" + init.Table.Schema + "." + init.Table.Name + "]";
                    String customcreateTableString1ForeignKey = init.CreateTableWithForeignCols(type1, rsLayerTypeName, false);

                    tables.Add(new LDCTable(-1, rms, customtablenameForeignKey, customcreateTableString1ForeignKey));
                    ldcTableNames.Add(customtablenameForeignKey);
                    selectDataQuery.AppendLine(selectCustomForeignKey);
                }
            }


            // Stays empty when unfiltered, so the SELECT below ends with just a trailing space.
            String selectCustom = String.Empty;
            if (isFiltered)
            {
                String tname = "[" + tableAttribute.Schema + "].[" + tableAttribute.Name + "]";
                // Work-order and inspection custom tables are not matched to filter rows by their
                // own ID; the join runs through a linking table instead.
                if (tname.Contains("WorkOrderCustomFields") || tname.Contains("InspectionCustomFields"))
                {
                    string wrktablename = tname.Replace("CustomFields", string.Empty);
                    string wrktabledirectory = wrktablename.Replace("[" + tableAttribute.Schema + "].", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty);

                    if (wrktablename.Contains("Inspection"))
                    {
                        // Example: "[S].[BridgeInspectionCustomFields]" becomes
                        // "BridgeInspection", then "Bridge". That gives
                        // "S.Bridge_JoinTo_BridgeInspection", joined on BridgeInspectionID, with
                        // BridgeID matched to flt.ID. Replace strips every "Inspection" in the
                        // name, not only the last one.
                        string wrktablename2 = wrktabledirectory.Replace("Inspection", string.Empty);
                        wrktabledirectory = tableAttribute.Schema + "." + wrktablename2 + "_JoinTo_" + wrktablename2 + "Inspection";
                        selectCustom = "INNER JOIN " + wrktabledirectory + " ON " + tname + ".ID=" + wrktabledirectory + "." + wrktablename2 + "InspectionID" + "\r\n                              INNER JOIN " + filterTable + " flt ON " + wrktabledirectory + "." + wrktablename2 + "ID=flt.ID";
                    }
                    else
                    {

                        // Example: "SignWorkOrder" becomes "Sign", giving "S.SignWorkOrderItem".
                        // It is joined on WorkOrderID, and its AssetID is matched to flt.ID.
                        string wrktablename2 = wrktabledirectory.Replace("WorkOrder", string.Empty);
                        wrktabledirectory = tableAttribute.Schema + "." + wrktablename2 + "WorkOrderItem";
                        selectCustom = "INNER JOIN " + wrktabledirectory + " ON " + tname + ".ID=" + wrktabledirectory + ".WorkOrderID" + "\r\n                              INNER JOIN " + filterTable + " flt ON " + wrktabledirectory + ".AssetID=flt.ID ";
                    }
                }
                else if (tname.Contains("StructurePipeCustomFields"))
                {
                    // The schema prefix removed here is the literal "[Stormwater01].", not
                    // tableAttribute.Schema.
                    string wrktablename = tname.Replace("CustomFields", string.Empty).Replace("[Stormwater01].", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty);

                    // Example: "StructurePipe" becomes "Structure", giving
                    // "Stormwater01.Structure_JoinTo_StructurePipe", joined on StructurePipeID and
                    // StructureID.
                    string wrktablename2 = wrktablename.Replace("Pipe", string.Empty);
                    wrktablename = "Stormwater01." + wrktablename2 + "_JoinTo_" + wrktablename2 + "Pipe";
                    selectCustom = "INNER JOIN " + wrktablename + " ON " + tname + ".ID=" + wrktablename + "." + wrktablename2 + "PipeID" + "\r\n                           INNER JOIN " + filterTable + " flt ON " + wrktablename + "." + wrktablename2 + "ID=flt.ID";
                }
                else
                {
                    // Every other custom-field table is matched to the filter rows directly by ID.
                    selectCustom = " INNER JOIN " + filterTable + " flt ON " + tname + ".ID=flt.ID ";
                }
                // A non-empty filterReplace replaces the whole computed join. It is ignored when
                // isFiltered is false.
                if (filterReplace.Length > 0)
                {
                    selectCustom = filterReplace;
                }

            }

            // The select uses the extended column list, so custom columns are read alongside the
            // base export columns.
            String selectCustomForeign = "SELECT DISTINCT " + initCustom.BuildSqlSelectForSqlite(columns, false) + " " + selectCustom;
            // The registered name uses one bracket pair, "[schema.name]", while the join text
            // above uses "[schema].[name]".
            String customtablename = "[" + tableAttribute.Schema + "." + tableAttribute.Name + "]";
            // Unlike the foreign-entity tables, this call also receives the layer's own
            // initializer.
            String customcreateTableString1 = initCustom.CreateTableWithForeignCols(columns, rsLayerTypeName, false, initializer);

            tables.Add(new LDCTable(-1, rms, customtablename, customcreateTableString1));
            ldcTableNames.Add(customtablename);
            selectDataQuery.AppendLine(selectCustomForeign);
        }



        /// <summary>
        /// Includes the setting table.
        /// </summary>
        /// <param name="rsLayerTypeName">Name of the rs layer type.</param>
        /// <param name="rms">The rms.</param>
        /// <param name="initializer">The initializer.</param>
        /// <param name="tables">The tables.</param>
        /// <param name="ldcTableNames">The LDC table names.</param>
        /// <param name="selectDataQuery">The select data query.</param>
        public static void IncludeSettingTable(String rsLayerTypeName, RoadsoftModuleType rms, EntityDBInitializer initializer, List<LDCTable> tables, List<string> ldcTableNames, StringBuilder selectDataQuery)
        {

            // Unlike the custom-field path, there is no presence check or filter join. Each call
            // adds exactly one entry to each of the three collections.
            EntityDBInitializer ini = ((EntityDBInitializer)initializer.SettingsInitializer);
            ini.Table.IsDataCollectEditable = true;
            TableAttribute tableAttribute = ini.Table;

            //Make a copy of the existing dictionary.
            Dictionary<int, ColumnAttribute> columns = ini.BuildExportColumnList(false);

            String selectCustomForeignKey = "SELECT DISTINCT " + ini.BuildSqlSelectForSqlite(columns, false);
            String customtablenameForeignKey = "[" + tableAttribute.Schema + "." + tableAttribute.Name + "]";
            String customcreateTableString1ForeignKey = ini.CreateTableWithForeignCols(columns, rsLayerTypeName, false);

            tables.Add(new LDCTable(-1, rms, customtablenameForeignKey, customcreateTableString1ForeignKey));
            ldcTableNames.Add(customtablenameForeignKey);
            selectDataQuery.AppendLine(selectCustomForeignKey);
        }
    }
}
