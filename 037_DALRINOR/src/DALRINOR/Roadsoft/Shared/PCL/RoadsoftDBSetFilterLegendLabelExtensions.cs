/*
 * Builds the filter, legend and label field definitions that describe a layer's entity to the map,
 * stores them in zlkFILTERFields_EntityMirror, zlkLegendFields and zlkMAP_LabelFields, and keeps
 * them in step when custom fields change. ParseFilterFields walks an entity initializer's
 * inheritance chain and foreign relationships and derives a filter field from each column's SQL
 * and CLR type. Along the way it appends legend and label fields to caller-supplied lists. The
 * Create methods then write those lists, on a connection or inside a passed transaction.
 * UpdateFilterFields and UpdateLegendFields delete rows for removed custom columns and insert rows
 * for new ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.MapComponent;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Entity.View.CopyPaste;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Holds no state of its own; every method works only through its arguments and the database,
    /// so calls can be made in any order once the tables they read exist.
    /// </summary>
    public static class RoadsoftDBSetFilterLegendLabelExtensions
    {
        /// <summary>
        /// Create filter fields for this layer type
        /// </summary>
        public static void CreateFilterFields(this IRoadsoftShapeDBSet rsShapeDBSet, List<EntityMirrorFilterField> filterFields, DbTransaction transaction = null)
        {
            // A DBSet over the filter-field row type supplies the table definition
            // (EntityInitializer) and the Create call; it shares the layer set's connection
            // provider.
            DBSet<EntityMirrorFilterField> ffDBSet = new DBSet<EntityMirrorFilterField>(rsShapeDBSet.ConnectionProvider, (ISQLLanguageService)rsShapeDBSet.ConnectionProvider.LanguageService);
            // The existence query is always generated with the MSSQL language service, whatever
            // provider the connection uses, and the scalar it returns is cast straight to Int32
            // and compared with 1.
            var sqlTableExists = Common.DB.PCL.SQLLanguageService.GetImplementation(Common.DB.PCL.SqlImplementation.MSSQL).TableExists(ffDBSet.EntityInitializer.Table);

            bool tableExists;
            // Each database call runs on the transaction when one is passed, so the work joins the
            // caller's unit of work and rolls back with it; otherwise it runs on a connection from
            // the provider.
            if (transaction == null)
                tableExists = (Int32)DALUtils.Inline.GetScalar(ffDBSet.ConnectionProvider, sqlTableExists) == 1;
            else
                tableExists = (Int32)DALUtils.Inline.GetScalar(transaction, sqlTableExists) == 1;

            if (!tableExists)
            {
                // Creating the table first lets the per-field existence query below run against an
                // empty table instead of failing on a missing one.
                if (transaction == null)
                    DALUtils.Inline.ExecuteNonQuery(ffDBSet.ConnectionProvider, ffDBSet.EntityInitializer.CreateSqlScript);
                else
                    DALUtils.Inline.ExecuteNonQuery(transaction, ffDBSet.EntityInitializer.CreateSqlScript);
            }

            // A row counts as already present only when description, name, table, display group
            // and layer all match; a field that differs in any one of these, or only in other
            // columns such as type or operators, is inserted as a new row. The batch returns 1 or
            // 0 as a single scalar.
            string sqlFilterFieldExists = @"IF EXISTS(SELECT 1 FROM dbo.zlkFILTERFields_EntityMirror WHERE FieldDescription=@FieldDescription AND FieldName=@FieldName AND FieldTable=@Table AND DisplayGroup=@Group AND LayerTypeID=@LayerID)
                           SELECT 1
                        ELSE
                           SELECT 0";

            // Each insert happens before the next field is checked, so a field listed twice in
            // filterFields is stored only once when both checks see the same connection or
            // transaction.
            foreach (var filterField in filterFields)
            {
                //Only add if a filter field doesnt already exist
                if (transaction != null)
                {
                    // The tableExists variable is reused here to hold whether this particular
                    // field row already exists.
                    tableExists = DALUtils.Inline.GetScalar(transaction, sqlFilterFieldExists, "@FieldDescription", filterField.Description, "@FieldName", filterField.Name, "@Table", filterField.Table, "@Group", filterField.DisplayGroup, "@LayerID", filterField.LayerTypeID).ToValueOrDefault<Int32>() == 1;
                    if (!tableExists)
                        ffDBSet.Create(filterField, transaction);
                }
                else
                {
                    tableExists = DALUtils.Inline.GetScalar(ffDBSet.ConnectionProvider, sqlFilterFieldExists, "@FieldDescription", filterField.Description, "@FieldName", filterField.Name, "@Table", filterField.Table, "@Group", filterField.DisplayGroup, "@LayerID", filterField.LayerTypeID).ToValueOrDefault<Int32>() == 1;
                    if (!tableExists)
                        ffDBSet.Create(filterField);
                }
            }
        }

        /// <summary>
        /// Create legend fields for this layer type
        /// </summary>
        public static void CreateLegendFields(this IRoadsoftShapeDBSet dbSet, List<RSLegendFieldFlatModel> legendFields, RoadsoftLayerType rsLayer, DbTransaction transaction = null)
        {
            // Forwards to the overload that takes a connection provider, so the same per-layer ID
            // numbering applies whether a DB set or a bare provider is at hand.
            CreateLegendFields(dbSet.ConnectionProvider, legendFields, rsLayer, transaction);
        }

        /// <summary>
        /// Create legend fields for a given roadsoft layer type
        /// </summary>
        public static void CreateLegendFields(IDBConnectionProvider connectionProvider, List<RSLegendFieldFlatModel> legendFields, RoadsoftLayerType rsLayer, DbTransaction transaction = null)
        {
            //Get the last ID value from this table
            object maxIDObj;
            // Legend IDs are numbered per layer type: the highest ID already stored for rsLayer.ID
            // is read so that new rows continue from it.
            if (transaction != null)
                maxIDObj = DALUtils.Inline.GetScalar(transaction, "SELECT MAX(ID) FROM [dbo].[zlkLegendFields] WHERE LayerType=@LayerType", "@LayerType", rsLayer.ID);
            else
                maxIDObj = DALUtils.Inline.GetScalar(connectionProvider, "SELECT MAX(ID) FROM [dbo].[zlkLegendFields] WHERE LayerType=@LayerType", "@LayerType", rsLayer.ID);

            Int32 newID = 0;
            // MAX over no rows yields a database null whose string form is empty, so a layer with
            // no legend fields starts at 1; otherwise numbering starts one past the maximum. For
            // example, stored IDs 1, 2 and 7 give a start of 8.
            if (!maxIDObj.ToString().IsNullOrEmpty())
                newID = Int32.Parse(maxIDObj.ToString()) + 1;
            else
                newID = 1;

            string legendFieldCreateSql = @"INSERT INTO [dbo].[zlkLegendFields] (LayerType, ID, Name, FriendlyName, LegendFieldType, DataSource, ValueSource, FieldType, FieldWidth, FieldPrecision)
                    Values(@LayerID, @ID, @Name, @FriendlyName, @LegendFieldType, @DataSource, @ValueSource, @FieldType, @FieldWidth, @FieldPrecision)";

            //Create legend fields in the Roadsoft table
            foreach (var legendField in legendFields)
            {
                // The assigned ID is written back onto the caller's model object, so afterwards
                // each item in legendFields carries the ID it was stored with. Three fields added
                // to a layer whose maximum was 7 get IDs 8, 9 and 10, in list order.
                legendField.ID = newID;
                if (transaction != null)
                {
                    // The LayerType column is filled from each model's own LayerID, while the
                    // starting ID was read for rsLayer.ID; both must name the same layer for the
                    // numbering to stay per layer.
                    DALUtils.Inline.ExecuteNonQuery(transaction, legendFieldCreateSql, "@Name", legendField.Name, "@DataSource", legendField.DataSource, "@FieldPrecision", legendField.FieldPrecision, "@FieldType", legendField.FieldType, "@FieldWidth", legendField.FieldWidth, "@FriendlyName", legendField.FriendlyName, "@ID", legendField.ID, "@LayerID", legendField.LayerID, "@LegendFieldType", legendField.LegendFieldType, "@ValueSource", legendField.ValueSource);
                }
                else
                {
                    DALUtils.Inline.ExecuteNonQuery(connectionProvider, legendFieldCreateSql, "@Name", legendField.Name, "@DataSource", legendField.DataSource, "@FieldPrecision", legendField.FieldPrecision, "@FieldType", legendField.FieldType, "@FieldWidth", legendField.FieldWidth, "@FriendlyName", legendField.FriendlyName, "@ID", legendField.ID, "@LayerID", legendField.LayerID, "@LegendFieldType", legendField.LegendFieldType, "@ValueSource", legendField.ValueSource);
                }
                newID++;
            }
        }

        /// <summary>
        /// Create label fields for this layer type
        /// </summary>
        public static void CreateLabelFields(this IRoadsoftShapeDBSet dbSet, List<EntityMirrorLabelField> labelFields, RoadsoftLayerType rsLayer, DbTransaction transaction = null)
        {
            // Every label field is inserted without an existence check, so passing the same list
            // twice stores each row twice; CreateLabelFieldIfNotExists is the checked variant for
            // a single field.
            string labelFieldCreateSql = @"INSERT INTO [dbo].[zlkMAP_LabelFields] (LayerID, Name, FriendlyName, DataSource) 
                                                            Values(@LayerID, @Name, @FriendlyName, @DataSource)";
            foreach (var labelField in labelFields)
            {
                if (transaction != null)
                    DALUtils.Inline.ExecuteNonQuery(transaction, labelFieldCreateSql, "@Name", labelField.Name, "@DataSource", labelField.DataSource, "@FriendlyName", labelField.FriendlyName, "@LayerID", labelField.LayerTypeID);
                else
                    DALUtils.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, labelFieldCreateSql, "@Name", labelField.Name, "@DataSource", labelField.DataSource, "@FriendlyName", labelField.FriendlyName, "@LayerID", labelField.LayerTypeID);
            }
        }

        /// <summary>
        /// Inserts one label row only when no row with the same layer, name, friendly name and data
        /// source exists. Matching is exact on all four values, so a row differing only in its data
        /// source query counts as new.
        /// </summary>
        public static void CreateLabelFieldIfNotExists(this IRoadsoftShapeDBSet dbSet, EntityMirrorLabelField labelField, RoadsoftLayerType rsLayer, DbTransaction transaction = null)
        {
            string labelFieldCreateSql = @"INSERT INTO [dbo].[zlkMAP_LabelFields] (LayerID, Name, FriendlyName, DataSource) 
                                                            Values(@LayerID, @Name, @FriendlyName, @DataSource)";
            string labelFieldExistsSql = @"SELECT * FROM [dbo].[zlkMAP_LabelFields] WHERE LayerID=@LayerID AND Name=@Name AND FriendlyName=@FriendlyName AND DataSource=@DataSource";
            if (transaction != null)
            {
                // The existence test loads the matching rows into a DataTable and counts them;
                // zero rows lets the insert run, any other count leaves the table unchanged.
                var dtLabelFieldExists = DALUtils.Inline.GetDataTable(transaction, labelFieldExistsSql, "@Name", labelField.Name, "@DataSource", labelField.DataSource, "@FriendlyName", labelField.FriendlyName, "@LayerID", labelField.LayerTypeID);
                var dtRowCount = dtLabelFieldExists.Rows.Count;
                if (dtRowCount == 0)
                {
                    DALUtils.Inline.ExecuteNonQuery(transaction, labelFieldCreateSql, "@Name", labelField.Name, "@DataSource", labelField.DataSource, "@FriendlyName", labelField.FriendlyName, "@LayerID", labelField.LayerTypeID);
                    return;
                }
            }
            else
            {
                var dtLabelFieldExists = DALUtils.Inline.GetDataTable(dbSet.ConnectionProvider, labelFieldExistsSql, "@Name", labelField.Name, "@DataSource", labelField.DataSource, "@FriendlyName", labelField.FriendlyName, "@LayerID", labelField.LayerTypeID);
                var dtRowCount = dtLabelFieldExists.Rows.Count;
                if (dtRowCount == 0)
                {
                    DALUtils.Inline.ExecuteNonQuery(dbSet.ConnectionProvider, labelFieldCreateSql, "@Name", labelField.Name, "@DataSource", labelField.DataSource, "@FriendlyName", labelField.FriendlyName, "@LayerID", labelField.LayerTypeID);
                    return;
                }
            }
        }
        /// <summary>
        /// Delete filter fields from Roadsoft table by their properties
        /// </summary>
        private static void DeleteFilterFieldsByProperties<T>(this RoadsoftShapeDBSet<T> rsShapeDBSet, List<EntityMirrorFilterField> deleteFields, DbTransaction transaction) where T : class, IMirrorableShapeEntity, new()
        {
            // All stored filter fields are loaded and then narrowed in memory to this set's layer
            // type, so the matching below never reaches rows of another layer.
            DBSet<EntityMirrorFilterField> ffDBSet = new DBSet<EntityMirrorFilterField>(rsShapeDBSet.ConnectionProvider, (ISQLLanguageService)rsShapeDBSet.ConnectionProvider.LanguageService);
            IEnumerable<EntityMirrorFilterField> fieldsInDB;
            if (transaction == null)
                fieldsInDB = ffDBSet.Retrieve().Where(ff => ff.LayerTypeID == rsShapeDBSet.RoadsoftLayerType.ID).ToList();
            else
                fieldsInDB = ffDBSet.Retrieve(transaction).Where(ff => ff.LayerTypeID == rsShapeDBSet.RoadsoftLayerType.ID).ToList();

            foreach (var deleteField in deleteFields)
            {
                // Each field to delete is matched on name, table, description, type and display
                // group. First throws InvalidOperationException when no stored row matches, so
                // every entry in deleteFields must already be stored; when several match, only the
                // first is deleted.
                var ff = fieldsInDB.First(inDB => inDB.Name == deleteField.Name && inDB.Table == deleteField.Table && inDB.Description == deleteField.Description && inDB.Type == deleteField.Type && inDB.DisplayGroup == deleteField.DisplayGroup);
                ffDBSet.Delete(ff, transaction);
            }
        }

        /// <summary>
        /// Delete legend fields from Roadsoft table by their properties
        /// </summary>
        public static void DeleteLegendFieldsByProperties<T>(this RoadsoftShapeDBSet<T> rsShapeDBSet, List<RSLegendFieldFlatModel> deleteFields, DbTransaction transaction) where T : class, IMirrorableShapeEntity, new()
        {
            // Uses the set's layer type ID, so only rows of that layer can be deleted.
            DeleteLegendFieldsByProperties(rsShapeDBSet.RoadsoftLayerType.ID, deleteFields, transaction);
        }

        /// <summary>
        /// Delete legend fields from Roadsoft table by their properties
        /// </summary>
        public static void DeleteLegendFieldsByProperties(int roadsoftLayerTypeID, List<RSLegendFieldFlatModel> deleteFields, DbTransaction transaction)
        {
            foreach (var deleteField in deleteFields)
            {
                // Rows are found by layer, name, friendly name and legend field type; ID, data
                // source and value source are not compared, so every row matching those four
                // values is removed, duplicates included. The statement runs on the given
                // transaction.
                DALUtils.Inline.ExecuteNonQuery(transaction, @"DELETE FROM [dbo].[zlkLegendFields] WHERE LayerType=@LayerID AND Name=@Name AND FriendlyName=@FriendlyName AND LegendFieldType=@LegendFieldType", "@LayerID", roadsoftLayerTypeID, "@Name", deleteField.Name, "@FriendlyName", deleteField.FriendlyName, "@LegendFieldType", deleteField.LegendFieldType);
            }
        }

        /// <summary>
        /// Find the exact initializer which defines the field for the given entity and init
        /// </summary>
        private static Boolean FindInitializerPath(EntityDBInitializer ancestorInitializer, EntityDBInitializer targetInitializer, List<EntityDBInitializer> pathToInitializers)
        {
            if (ancestorInitializer == targetInitializer || pathToInitializers.Any())
                return true;

            foreach (var relationship in ancestorInitializer.RelationshipResolvers)
            {
                if (FindInitializerPath((EntityDBInitializer)relationship.ForeignInitializer, targetInitializer, pathToInitializers))
                {
                    pathToInitializers.Insert(0, targetInitializer);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps a column's SqlDbType to the format of its filter values. Bit and Binary fall into
        /// Integer with the whole-number types, so a bit column filters as an integer. Image,
        /// UniqueIdentifier, VarBinary, Variant, Xml, Udt, Structured and any unlisted type throw
        /// ArgumentOutOfRangeException, and nothing in this class catches it, so one such browsable
        /// column stops the parse of its whole entity.
        /// </summary>
        public static FilterFieldFormat GetFilterFieldFormat(this SqlDbType colAttrType)
        {
            switch (colAttrType)
            {
                case SqlDbType.BigInt:
                case SqlDbType.Binary:
                case SqlDbType.Bit:
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                    return FilterFieldFormat.Integer;
                case SqlDbType.Decimal:
                case SqlDbType.Float:
                case SqlDbType.Money:
                case SqlDbType.Real:
                case SqlDbType.SmallMoney:
                    return FilterFieldFormat.Decimal;
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.NText:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.VarChar:
                    return FilterFieldFormat.String;
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime:
                case SqlDbType.Timestamp:
                case SqlDbType.Date:
                case SqlDbType.Time:
                case SqlDbType.DateTime2:
                case SqlDbType.DateTimeOffset:
                    return FilterFieldFormat.Date;
                case SqlDbType.Image:
                case SqlDbType.UniqueIdentifier:
                case SqlDbType.VarBinary:
                case SqlDbType.Variant:
                case SqlDbType.Xml:
                case SqlDbType.Udt:
                case SqlDbType.Structured:
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Chooses how a filter value is supplied from the property's CLR type and the format
        /// chosen above; columns is always set to 1. For example, an int in Integer format gives
        /// Range, a bool gives Value, a nullable int is not primitive and gives Value, a double in
        /// Decimal format gives Range and a decimal, not primitive, gives EnteredVal.
        /// </summary>
        public static FilterFieldType GetFilterFieldType(this Type propertyType, FilterFieldFormat format, out byte columns)
        {
            columns = 1;
            switch (format)
            {
                // Every date filters as a range, whatever the property type.
                case FilterFieldFormat.Date:
                    return FilterFieldType.Range;
                case FilterFieldFormat.Decimal:
                    if (propertyType.IsPrimitive)
                        return FilterFieldType.Range;
                    return FilterFieldType.EnteredVal;
                case FilterFieldFormat.Integer:
                    if (propertyType == typeof(Boolean))
                        return FilterFieldType.Value;

                    if (!propertyType.IsPrimitive)
                        return FilterFieldType.Value;

                    // Only primitive types other than Boolean reach these checks; a primitive not
                    // listed here, such as UInt32, throws with the property type in the exception.
                    if (propertyType == typeof(Byte))
                        return FilterFieldType.Range;
                    if (propertyType == typeof(Int32))
                        return FilterFieldType.Range;
                    if (propertyType == typeof(Int16))
                        return FilterFieldType.Range;
                    if (propertyType == typeof(Decimal))
                        return FilterFieldType.EnteredVal;
                    if (propertyType == typeof(Double))
                        return FilterFieldType.EnteredVal;
                    if (propertyType == typeof(Int64))
                        return FilterFieldType.Range;
                    else
                        throw new ArgumentOutOfRangeException("propertyType", propertyType, null);
                // Free-text strings are typed in by the user; any other type stored in a text
                // column is picked from a value list.
                case FilterFieldFormat.String:
                    if (propertyType == typeof(string))
                        return FilterFieldType.EnteredVal;
                    return FilterFieldType.Value;
                default:
                    throw new ArgumentOutOfRangeException("format", format, null);
            }
        }

        /// <summary>
        /// Returns the comma-separated operator list stored with a filter field, chosen by format
        /// and field type. Ranges get the six comparisons, list-picked integers and strings get =
        /// and &lt;&gt;, and typed-in strings get Like, Not Like, Empty and Not Empty. Pairs not
        /// listed, such as Date with Value or String with Range, throw ArgumentOutOfRangeException,
        /// so a FilterFieldAttribute overriding format or type must name a pair accepted here.
        /// </summary>
        public static string BuildFilterFieldOperators(this FilterFieldFormat format, FilterFieldType fieldType)
        {
            switch (format)
            {
                case FilterFieldFormat.Date:
                    switch (fieldType)
                    {
                        case FilterFieldType.Hidden:
                        case FilterFieldType.Range:
                            return "=,<>,>,>=,<,<=";
                        case FilterFieldType.EnteredVal:
                        case FilterFieldType.ValRange:
                        case FilterFieldType.Value:
                        default:
                            throw new ArgumentOutOfRangeException("fieldType", fieldType, null);
                    }
                case FilterFieldFormat.Decimal:
                    switch (fieldType)
                    {
                        case FilterFieldType.Hidden:
                        case FilterFieldType.Range:
                        case FilterFieldType.EnteredVal:
                            return "=,<>,>,>=,<,<=";
                        case FilterFieldType.Value:
                        case FilterFieldType.ValRange:
                        default:
                            throw new ArgumentOutOfRangeException("fieldType", fieldType, null);
                    }
                case FilterFieldFormat.Integer:
                    switch (fieldType)
                    {
                        // A hidden integer field allows equality only, the same single operator
                        // BuildHiddenIDField sets directly.
                        case FilterFieldType.Hidden:
                            return "=";
                        case FilterFieldType.EnteredVal:
                        case FilterFieldType.Range:
                            return "=,<>,>,>=,<,<=";
                        case FilterFieldType.ValRange:
                        case FilterFieldType.Value:
                            return "=,<>";
                        default:
                            throw new ArgumentOutOfRangeException("fieldType", fieldType, null);
                    }
                case FilterFieldFormat.String:
                    switch (fieldType)
                    {
                        case FilterFieldType.EnteredVal:
                            return "Like,Not Like,Empty,Not Empty";
                        case FilterFieldType.Hidden:
                        case FilterFieldType.Value:
                            return "=,<>";
                        case FilterFieldType.Range:
                        case FilterFieldType.ValRange:
                        default:
                            throw new ArgumentOutOfRangeException("fieldType", fieldType, null);
                    }
                default:
                    throw new ArgumentOutOfRangeException("format", format, null);
            }
        }

        /// <summary>
        /// Builds the query filling the value list of a pick-from-list filter: the distinct values
        /// of the column in its own table. SmallDateTime, DateTime and DateTime2 columns sort
        /// newest first; Date, Time and DateTimeOffset are not in that test and sort ascending. A
        /// Bit column reads its choices from zlk_Boolean instead. Column Width in dbo.Road gives
        /// SELECT DISTINCT [Width] FROM [dbo].[Road] ORDER BY [Width] ASC.
        /// </summary>
        public static string BuildFilterFieldRecordSource(this TableAttribute table, ColumnAttribute colAttr)
        {
            if (colAttr.Type == SqlDbType.SmallDateTime || colAttr.Type == SqlDbType.DateTime || colAttr.Type == SqlDbType.DateTime2)
                return "SELECT DISTINCT [" + colAttr.Name + "] " +
                      "FROM [" + table.Schema + "].[" + table.Name + "] " +
                      "ORDER BY [" + colAttr.Name + "] DESC";
            else if (colAttr.Type == SqlDbType.Bit)
                return "SELECT Description, Code FROM zlk_Boolean ORDER BY Code DESC";
            else
                return "SELECT DISTINCT [" + colAttr.Name + "] " +
                      "FROM [" + table.Schema + "].[" + table.Name + "] " +
                      "ORDER BY [" + colAttr.Name + "] ASC";
        }

        /// <summary>
        /// Builds the value-list query for a built-in lookup custom field. The description and ID
        /// column names come from the ColumnAttribute on the Description and ID properties of
        /// CustomLookupValue, and the description column is handed back as colAttr so the filter
        /// field targets it. The inner join on the field's own column in the custom fields table
        /// limits the list to lookup values that some record uses.
        /// </summary>
        public static string BuildFilterFieldLookupRecordSource(this CustomColumn columnInfo, EntityDBInitializer ini, out ColumnAttribute colAttr)
        {
            colAttr = typeof(CustomLookupValue).GetRuntimeProperty("Description").GetCustomAttribute<ColumnAttribute>();
            var idColAttr = typeof(CustomLookupValue).GetRuntimeProperty("ID").GetCustomAttribute<ColumnAttribute>();
            var lookupTable = columnInfo.LookupTable;
            var tableAttr = ini.Table;
            var attr = columnInfo.Attribute;

            string columnValues = "";
            columnValues += "SELECT DISTINCT " + lookupTable.Name + "." + colAttr.Name + ", " + lookupTable.Name + "." + idColAttr.Name + " ";
            columnValues += " FROM [" + lookupTable.Schema + "].[" + lookupTable.Name + "]";
            columnValues += " INNER JOIN [" + tableAttr.Schema + "].[" + tableAttr.Name + "] ON [" + tableAttr.Name + "].[" + attr.Name + "]=[" + lookupTable.Name + "].[" + idColAttr.Name + "]";
            columnValues += " ORDER BY " + colAttr.Name + " ASC ";
            return columnValues;
        }

        /// <summary>
        /// Build the lookup list query for a lookup relationship
        /// </summary>
        private static string LookupRecordSource(this IRelationshipResolver foreign, out ColumnAttribute descCol)
        {
            // Builds the value-list query for a lookup relationship: the lookup table's column on
            // the property named Description supplies the text, its key column the value, and the
            // join on the host table's first relationship column keeps only values in use. First
            // throws InvalidOperationException when the lookup entity has no property named
            // Description.
            string recordSource = "";
            var descColumn = foreign.ForeignInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == "Description");
            descCol = descColumn.Value;
            var idCol = foreign.ForeignInitializer.KeyPair.Value;
            var lookupTable = foreign.ForeignInitializer.Table;
            var hostTable = foreign.InputData.HostInitializer.Table;
            var relationshipCol = foreign.RelData.RelationshipColumns.First();

            // Lookup dbo.zlkSurface with description column Descr and key Code, joined from host
            // dbo.Road on SurfaceCode, gives SELECT DISTINCT zlkSurface.Descr, zlkSurface.Code
            // FROM [dbo].[zlkSurface] INNER JOIN [dbo].[Road] ON
            // [Road].[SurfaceCode]=[zlkSurface].[Code] ORDER BY zlkSurface.Descr ASC.
            recordSource += "SELECT DISTINCT " + lookupTable.Name + "." + descCol.Name + ", " + lookupTable.Name + "." + idCol.Name + " FROM [" + lookupTable.Schema + "].[" + lookupTable.Name + "]";
            recordSource += " INNER JOIN [" + hostTable.Schema + "].[" + hostTable.Name + "] ON [" + hostTable.Name + "].[" + relationshipCol.Name + "]=[" + lookupTable.Name + "].[" + idCol.Name + "]";
            recordSource += " ORDER BY " + lookupTable.Name + "." + descCol.Name + " ASC";
            return recordSource;
        }

        public static EntityMirrorFilterField ParseFilterField(ICustomFieldHelper helper, CustomColumn columnInfo)
        {
            // Converts one custom-field column into a filter field when custom-field definitions
            // change; the columns live in the table of the initializer taken from
            // helper.CustomFieldsDBSet, and the host entity's display name becomes the display
            // group.
            var ini = (EntityDBInitializer)helper.CustomFieldsDBSet.EntityInitializer;

            string entityDisplayName = (helper.HostDBSet.EntityInitializer.Type).DisplayName();
            // The display group is cut to 50 characters to fit the DisplayGroup column, declared
            // varchar(50); a 60-character name keeps only its first 50.
            if (entityDisplayName.Length > 50)
                entityDisplayName = entityDisplayName.Substring(0, 50);

            string recordSource = "";
            // A built-in lookup filters on the lookup table's description column with a query
            // listing the used values; any other custom type filters on its own column with an
            // empty record source, so the private overload decides whether it needs a value list.
            if (columnInfo.CustomType.Type == CustomFieldTypes.BuiltInLookup)
            {
                ColumnAttribute colAttr;
                recordSource = columnInfo.BuildFilterFieldLookupRecordSource(ini, out colAttr);

                return ParseFilterField(((CustomFieldsDBSet)helper.CustomFieldsDBSet).LookupInitializer(columnInfo).Table, columnInfo.CustomType.ImitationType, columnInfo.DisplayName, colAttr, entityDisplayName, null, recordSource);
            }

            return ParseFilterField(ini.Table, columnInfo.CustomType.ImitationType, columnInfo.DisplayName, columnInfo.Attribute, entityDisplayName, null, recordSource);
        }

        /// <summary>
        /// Derives every property of a filter field from the column's SQL type, the property's CLR
        /// type and an optional FilterFieldAttribute, using the access table's name as the field
        /// table and the column's name as the field name. For an int column with no attribute:
        /// Integer, Range, all six comparisons, no record source. For a bool: Integer via Bit,
        /// Value, = and &lt;&gt;, limited to a two-column list from zlk_Boolean with a single
        /// selection.
        /// </summary>
        private static EntityMirrorFilterField ParseFilterField(TableAttribute accessTable, Type propertyType, String displayName, ColumnAttribute colAttr, string displayGroup, FilterFieldAttribute attr = null, string recordSource = "")
        {
            string name = colAttr.Name;
            string table = accessTable.Name;
            string description = displayName;

            FilterFieldFormat format;
            FilterFieldType type;
            Byte columns;

            if (attr != null)
            {
                // default(...) is the enum's zero value, so an attribute cannot force the zero
                // member of either enum; that value always falls back to the derived format or
                // type.
                if (attr.FieldFormat != default(FilterFieldFormat))
                    format = attr.FieldFormat;
                else
                    format = GetFilterFieldFormat(colAttr.Type);

                if (attr.FilterType != default(FilterFieldType))
                    type = attr.FilterType;
                else
                    type = GetFilterFieldType(propertyType, format, out columns);

                // With an attribute present the column count is reset to 1, and it must be
                // assigned on this path anyway because GetFilterFieldType, which sets the out
                // value, may not have run.
                columns = 1;
            }
            else
            {
                format = GetFilterFieldFormat(colAttr.Type);
                type = GetFilterFieldType(propertyType, format, out columns);
            }

            string operators = BuildFilterFieldOperators(format, type);

            // Only booleans and lookup-valued properties restrict input to the listed values.
            bool limitToList = propertyType == typeof(bool) || propertyType.IsLookupValue();
            bool allowMultipleValues = true;

            if (propertyType == typeof(bool))
            {
                allowMultipleValues = false;
                columns = 2;
            }

            // Parsed fields are always stored with DontCacheRecordSource set, unlike the hidden ID
            // field and the manual saved-filter fields, which allow caching.
            bool dontCacheRecordSource = true;

            // When no query was supplied, list-style field types get the column's distinct values;
            // typed-in and range fields need no list and keep an empty record source. An unknown
            // type throws ArgumentOutOfRangeException.
            if (recordSource.IsNullOrEmpty())
            {
                switch (type)
                {
                    case FilterFieldType.Hidden:
                    case FilterFieldType.Value:
                    case FilterFieldType.ValRange:
                        recordSource = BuildFilterFieldRecordSource(accessTable, colAttr);
                        break;
                    case FilterFieldType.EnteredVal:
                    case FilterFieldType.Range:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            //FilterField data for an layer eg rni_cycleway_FLT
            return new EntityMirrorFilterField(name, table, description,
                type, format, columns, limitToList, allowMultipleValues,
                operators, displayGroup, recordSource, dontCacheRecordSource);
        }

        /// <summary>
        /// Walks the entity initializer's inheritance chain and foreign relationships, collecting
        /// filter fields and, as a side effect, adding legend and label fields to the two lists
        /// passed in. The returned list ends with the hidden ID field and then the two manual
        /// saved-filter fields.
        /// </summary>
        public static List<EntityMirrorFilterField> ParseFilterFields(this IRoadsoftShapeDBSet rsShapeDBSet, List<RSLegendFieldFlatModel> legendFields, List<EntityMirrorLabelField> labelFields)
        {
            List<string> foundGroups = new List<string>();
            var initializer = rsShapeDBSet.EntityInitializer;

            List<EntityMirrorFilterField> filterFields = new List<EntityMirrorFilterField>();
            Func<IEntityDBInitializer, IRelationshipResolver, string, string> action = (currInitializer, relationship, entityDisplayName) =>
            {
                // Lookup tables get no fields of their own; their values reach the filter through
                // the lookup-relationship pass of the entity that references them. The incoming
                // display name is handed back unchanged.
                if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(currInitializer.Type))
                {
                    return entityDisplayName;
                }
                else 
                {
                    // A null incoming name is replaced by the current entity type's display name,
                    // which is then used for its fields and returned. When a name is already given
                    // it is kept and returned, so that entity's fields use the given display group
                    // rather than their own type's name.
                    if (entityDisplayName == null)
                    {
                        entityDisplayName = currInitializer.Type.DisplayName();
                        foundGroups.Add(entityDisplayName);
                    }
                    else
                    {
                        foundGroups.Add(currInitializer.Type.DisplayName());
                    }

                    filterFields.AddRange(ParseFilterFields(rsShapeDBSet, (EntityDBInitializer)currInitializer, relationship, entityDisplayName, legendFields, labelFields));
                    return entityDisplayName;
                }
            };

            // The null second argument is the starting display name that the lambda above tests
            // for.
            initializer.ForInheritanceChainAndForeignRelationships(action, null);

            filterFields.Add(BuildHiddenIDField(rsShapeDBSet));
            filterFields.AddRange(ManuallyBuiltFilterFields());
            return filterFields;
        }

        /// <summary>
        /// Builds the hidden equality filter on the layer entity's key: field ID in the entity's
        /// table, the key column's name as description and the entity's display name as group.
        /// Unlike parsed fields it has no lookup query and allows its lookup source to be cached.
        /// </summary>
        public static EntityMirrorFilterField BuildHiddenIDField(IRoadsoftShapeDBSet rsShapeDBSet)
        {
            var name = "ID";
            var table = rsShapeDBSet.EntityInitializer.Table.Name;
            var description = rsShapeDBSet.EntityInitializer.KeyPair.Value.Name;
            var type = FilterFieldType.Hidden;
            var format = FilterFieldFormat.Integer;
            var columns = (byte)1;
            var limitToList = true;
            var allowMultipleValues = true;
            var operators = "=";
            var displayGroup = rsShapeDBSet.EntityInitializer.Type.DisplayName();
            var lookupSource = "";
            var dontCacheLookupSource = false;

            return new EntityMirrorFilterField(name, table, description, type, format, columns, limitToList, allowMultipleValues, operators, displayGroup, lookupSource, dontCacheLookupSource);
        }

        /// <summary>
        /// Returns two fixed filter fields not tied to any entity column, for saved filters and
        /// saved road filters. Their table names start with '#', and their lookup source holds
        /// prompt text rather than a query. Each call builds new objects, so callers may change
        /// them without affecting later calls.
        /// </summary>
        public static IEnumerable<EntityMirrorFilterField> ManuallyBuiltFilterFields()
        {
            List<EntityMirrorFilterField> filters = new List<EntityMirrorFilterField>();

            var name = "ID";
            var table = "#SavedFilter";
            var description = "Saved Filter";
            var type = FilterFieldType.Value;
            var format = FilterFieldFormat.Integer;
            var columns = (byte)1;
            var limitToList = true;
            var allowMultipleValues = true;
            var operators = "=,<>";
            var displayGroup = "Saved Filters";
            var lookupSource = "Select Saved Filter...";
            var dontCacheLookupSource = false;

            var newFilter = new EntityMirrorFilterField(name, table, description, type, format, columns, limitToList, allowMultipleValues, operators, displayGroup, lookupSource, dontCacheLookupSource);
            filters.Add(newFilter);

            name = "ID";
            table = "#RoadFilter";
            description = "Saved Road Filter";
            type = FilterFieldType.Value;
            format = FilterFieldFormat.Integer;
            columns = (byte)1;
            limitToList = true;
            allowMultipleValues = true;
            operators = "=,<>";
            displayGroup = "Road";
            lookupSource = "Select Saved Road Filter...";
            dontCacheLookupSource = false;

            newFilter = new EntityMirrorFilterField(name, table, description, type, format, columns, limitToList, allowMultipleValues, operators, displayGroup, lookupSource, dontCacheLookupSource);
            filters.Add(newFilter);

            return filters;
        }

        /// <summary>
        /// Builds the fields of one initializer reached during the walk in four passes: columns and
        /// lookups of a non-default junction table when reached through a relationship, the
        /// entity's own columns, its view-calculated columns, and its lookup relationships. Filter
        /// fields are returned; legend and label fields are appended to the caller's lists. A
        /// related entity on another layer gets that layer's name as prefix, upper-cased in
        /// descriptions, as in CULVERT: Width beside Culvert: Width.
        /// </summary>
        public static List<EntityMirrorFilterField> ParseFilterFields(this IRoadsoftShapeDBSet rsShapeDBSet, EntityDBInitializer currInitializer, IRelationshipResolver relationship, String entityDisplayName, List<RSLegendFieldFlatModel> legendFields, List<EntityMirrorLabelField> labelFields)
        {
            List<EntityMirrorFilterField> filterFields = new List<EntityMirrorFilterField>();
            IMirrorableEntity rsShapeEntity = null;
            var dbContainer = rsShapeDBSet.DBContext;
            EntityDBInitializer ini = null;

            // Activator.CreateInstance needs a public parameterless constructor on the foreign
            // type; the instance is only read for its module settings, which decide the prefixes.
            // A type that does not implement IMirrorableEntity leaves rsShapeEntity null, and its
            // legend names get the entity display name as prefix instead.
            if (relationship != null)
            {
                /*JUNCTION TABLE*/
                object entityObject = Activator.CreateInstance(relationship.ForeignInitializer.Type);
                if (entityObject is IMirrorableEntity)
                {
                    rsShapeEntity = (IMirrorableEntity)entityObject;
                }

                // Default junction tables contribute nothing; only a junction table with its own
                // descriptor has its columns and lookups turned into fields.
                if (relationship.RelData.HasJunctionTable && !relationship.RelData.JunctionTable.IsDefaultJunctionTable)
                {
                    ini = (EntityDBInitializer)relationship.RelData.JunctionTable.EntityDescriptor;


                    foreach (var columnInfo in ini.ColumnAttributes)
                    {
                        var attrFilter = columnInfo.Key.GetCustomAttribute<FilterFieldAttribute>();

                        var displayName = columnInfo.Key.DisplayName();
                        // A column is skipped when it is not browsable, unless a
                        // FilterFieldAttribute marks it filterable; a browsable column is kept
                        // even when its attribute says not filterable.
                        if (!columnInfo.Key.IsBrowsable() && (attrFilter == null || !attrFilter.IsFilterable))
                            continue;
                        // The junction table itself is the filter field's table, so the filter
                        // targets the junction column directly.
                        var filterField = ParseFilterField(ini.Table, columnInfo.Key.PropertyType, displayName, columnInfo.Value, entityDisplayName, attrFilter);
                        var name = columnInfo.Key.DisplayName();
                        // Running after ParseFilterField, this lets an attribute's FieldName and
                        // FieldDescription overwrite the column name and display name, and its
                        // RecordSource replace any derived list query.
                        filterField.SetAttributeSpecification(attrFilter);
                        // The description is prefixed only for a different layer, while the legend
                        // name always gets a prefix: the other layer's name, or else the entity
                        // display name.
                        if (rsShapeEntity != null && rsShapeEntity.ModuleSettings != null && rsShapeDBSet.RoadsoftLayerType != rsShapeEntity.ModuleSettings.LayerType)
                        {
                            filterField.Description = rsShapeEntity.ModuleSettings.LayerType.Name.ToUpper() + ": " + filterField.Description;
                            name = rsShapeEntity.ModuleSettings.LayerType.Name + ": " + name;
                        }
                        else
                        {
                            name = entityDisplayName + ": " + name;
                        }
                        filterFields.Add(filterField);

                        //Legend field
                        EntityMirrorLabelField labelField;
                        var legendField = ParseBuiltInLegendField(rsShapeDBSet, ini, columnInfo.Key.PropertyType, name, columnInfo.Value, entityDisplayName, out labelField);
                        // Legend fields are kept for non-string columns only, and the label field
                        // only when the property carries RoadsoftLabelFieldAttribute.
                        if (columnInfo.Key.PropertyType != typeof(string))
                            legendFields.Add(legendField);
                        if (labelField != null && columnInfo.Key.GetCustomAttribute<RoadsoftLabelFieldAttribute>() != null)
                            labelFields.Add(labelField);
                    }

                    foreach (var foreign in ini.RelationshipResolvers)
                    {
                        //Only need to build them for regular relationships
                        if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(foreign.ForeignInitializer.Type) && foreign.RelData.RelationshipColumns.First() != null)
                        {
                            // Only relationships to LookupValue types whose first relationship
                            // column is set reach this point; LookupRecordSource supplies the
                            // value-list query and the description column the filter reads.
                            var foreignFilterAttr = foreign.GetCustomAttribute<FilterFieldAttribute>();
                            var lookupInitializer = dbContainer.GetDBSet(foreign.ForeignInitializer); //ensure DBSet exists

                            ColumnAttribute descCol;
                            string recordSource = foreign.LookupRecordSource(out descCol);

                            // A missing attribute means filterable; only an attribute with
                            // IsFilterable false suppresses the field. In this junction pass no
                            // legend or label field is built for the lookup.
                            if (foreignFilterAttr == null || foreignFilterAttr.IsFilterable)
                            {
                                var displayName = foreign.PropertyDisplayName;
                                var filterField = ParseFilterField(foreign.ForeignInitializer.Table, foreign.ForeignRelationshipPropertyType, displayName, descCol, entityDisplayName, foreignFilterAttr, recordSource);
                                filterField.SetAttributeSpecification(foreignFilterAttr);

                                if (rsShapeEntity != null && rsShapeEntity.ModuleSettings != null)
                                {
                                    if (rsShapeDBSet.RoadsoftLayerType != rsShapeEntity.ModuleSettings.LayerType)
                                    {
                                        filterField.Description = rsShapeEntity.ModuleSettings.LayerType.Name.ToUpper() + ": " + filterField.Description;
                                    }
                                }
                                filterFields.Add(filterField);
                            }
                        }
                    }
                }
            }

            // The entity's own mapped columns, filtered by the same browsable-or-filterable rule
            // as the junction pass.
            foreach (var columnInfo in currInitializer.ColumnAttributes)
            {
                EntityMirrorFilterField filterField;
                EntityMirrorLabelField labelField;
                RSLegendFieldFlatModel legendField;

                var attrFilter = columnInfo.Key.GetCustomAttribute<FilterFieldAttribute>();

                if (!columnInfo.Key.IsBrowsable() && (attrFilter == null || !attrFilter.IsFilterable))
                    continue;

                // This overload always returns a filter field, so no null check follows; its
                // legend output is null for strings and its label output null without
                // RoadsoftLabelFieldAttribute.
                TryParseFilterLegendLabel(rsShapeDBSet, currInitializer, columnInfo.Key, columnInfo.Value, entityDisplayName, out legendField, out filterField, out labelField);

                filterField.SetAttributeSpecification(attrFilter);

                // A related entity on another layer prefixes the description with the upper-cased
                // layer name and the legend name with the layer name as written; in every other
                // case only the legend name gains the entity display name. With display name Road
                // and column Width the legend reads Road: Width.
                if (rsShapeEntity != null && rsShapeEntity.ModuleSettings != null)
                {
                    if (rsShapeDBSet.RoadsoftLayerType != rsShapeEntity.ModuleSettings.LayerType)
                    {
                        filterField.Description = rsShapeEntity.ModuleSettings.LayerType.Name.ToUpper() + ": " + filterField.Description;
                        if (legendField != null)
                            legendField.FriendlyName = rsShapeEntity.ModuleSettings.LayerType.Name + ": " + legendField.FriendlyName;
                    }
                    else if (legendField != null)
                        legendField.FriendlyName = entityDisplayName + ": " + legendField.FriendlyName;
                }
                else
                {
                    if (legendField != null)
                        legendField.FriendlyName = entityDisplayName + ": " + legendField.FriendlyName;
                }

                filterFields.Add(filterField);
                if (legendField != null)
                    legendFields.Add(legendField);
                if (labelField != null)
                    labelFields.Add(labelField);
            }

            foreach (var columnInfo in currInitializer.ViewCalculatedColumnAttributes)
            {
                EntityMirrorFilterField filterField;
                EntityMirrorLabelField labelField;
                RSLegendFieldFlatModel legendField;

                // A new service map is built per column and hands the layer set to the column's
                // calculation under the key IRoadsoftShapeDBSet.
                var services = new Dictionary<string, object>();
                services.Add("IRoadsoftShapeDBSet", rsShapeDBSet);

                var attrFilter = columnInfo.Key.GetCustomAttribute<FilterFieldAttribute>();

                // The calculation artifact carries the table and column the filter should read
                // from, which need not be the entity's own table.
                var viewCalcColumn = columnInfo.Value.GetColumnCalculation(currInitializer, services);

                // This overload returns legend and label as null, so view-calculated columns add
                // filter fields only; a null filter field means the column is left out.
                TryParseFilterLegendLabel(rsShapeDBSet, viewCalcColumn, columnInfo.Key, entityDisplayName, out legendField, out filterField, out labelField);
                if (filterField == null)
                    continue;
                filterField.SetAttributeSpecification(attrFilter);

                if (rsShapeEntity != null && rsShapeEntity.ModuleSettings != null)
                {
                    if (rsShapeDBSet.RoadsoftLayerType != rsShapeEntity.ModuleSettings.LayerType)
                    {
                        filterField.Description = rsShapeEntity.ModuleSettings.LayerType.Name.ToUpper() + ": " + filterField.Description;
                        if (legendField != null)
                            legendField.FriendlyName = rsShapeEntity.ModuleSettings.LayerType.Name + ": " + legendField.FriendlyName;
                    }
                    else if (legendField != null)
                        legendField.FriendlyName = entityDisplayName + ": " + legendField.FriendlyName;
                }
                else
                {
                    if (legendField != null)
                        legendField.FriendlyName = entityDisplayName + ": " + legendField.FriendlyName;
                }

                filterFields.Add(filterField);
                if (legendField != null)
                    legendFields.Add(legendField);
                if (labelField != null)
                    labelFields.Add(labelField);
            }

            // Each lookup relationship of the entity adds a filter field, a legend field and
            // possibly a label field, with the related entity instance passed along for the layer
            // prefix rules.
            foreach (var foreign in currInitializer.RelationshipResolvers)
            {
                //Only need to build them for regular relationships
                if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(foreign.ForeignInitializer.Type) && foreign.RelData.RelationshipColumns.First() != null)
                {
                    TryParseFilterLegendLabelForLookup(rsShapeDBSet, foreign, rsShapeEntity, entityDisplayName, filterFields, legendFields, labelFields);
                }
            }

            return filterFields;
        }

        /// <summary>
        /// Builds the filter, legend and, when the relationship carries
        /// RoadsoftLabelFieldAttribute, label field for one lookup relationship. The filter reads
        /// the lookup table's description column with a query of used values; the legend is built
        /// on the lookup initializer. Nothing is added when the relationship's attribute marks it
        /// not filterable.
        /// </summary>
        public static void TryParseFilterLegendLabelForLookup(this IRoadsoftShapeDBSet rsShapeDBSet, IRelationshipResolver foreign, IMirrorableEntity foreignEntity, string entityDisplayName, List<EntityMirrorFilterField> filterFields, List<RSLegendFieldFlatModel> legendFields, List<EntityMirrorLabelField> labelFields)
        {
            var foreignFilterAttr = foreign.GetCustomAttribute<FilterFieldAttribute>();
            var dbContainer = rsShapeDBSet.DBContext;
            var lookupInitializer = dbContainer.GetDBSet(foreign.ForeignInitializer); //ensure DBSet exists

            ColumnAttribute descCol;
            string recordSource = foreign.LookupRecordSource(out descCol);
            if (foreignFilterAttr == null || foreignFilterAttr.IsFilterable)
            {
                var filterField = ParseFilterField(foreign.ForeignInitializer.Table, foreign.ForeignRelationshipPropertyType, foreign.PropertyDisplayName, descCol, entityDisplayName, foreignFilterAttr, recordSource);
                filterField.SetAttributeSpecification(foreignFilterAttr);

                // The legend name is the relationship's display name with the other layer's name
                // or the entity display name in front; lookup Surface on entity Road gives Road:
                // Surface.
                var name = foreign.PropertyDisplayName;
                if (foreignEntity != null && foreignEntity.ModuleSettings != null)
                {
                    if (rsShapeDBSet.RoadsoftLayerType != foreignEntity.ModuleSettings.LayerType)
                    {
                        filterField.Description = foreignEntity.ModuleSettings.LayerType.Name.ToUpper() + ": " + filterField.Description;
                        name = foreignEntity.ModuleSettings.LayerType.Name + ": " + foreign.PropertyDisplayName;
                    }
                    else
                    {
                        name = entityDisplayName + ": " + name;
                    }
                }
                else
                {
                    name = entityDisplayName + ": " + name;
                }
                filterFields.Add(filterField);

                /*****************************LEGEND FIELD ******************/

                //Build legend fields for lookup values
                EntityMirrorLabelField labelField;
                // When the relationship's property type is a LookupValue type,
                // ParseBuiltInLegendField takes its lookup branch, showing descriptions and
                // storing keys; a type it does not support throws NotImplementedException there.
                var legendField = ParseBuiltInLegendField(rsShapeDBSet, (EntityDBInitializer)foreign.ForeignInitializer, foreign.ForeignRelationshipPropertyType, name, descCol, entityDisplayName, out labelField, foreignFilterAttr, recordSource);
                legendFields.Add(legendField);
                if (labelField != null && foreign.GetCustomAttribute<RoadsoftLabelFieldAttribute>() != null)
                    labelFields.Add(labelField);
            }
        }

        /// <summary>
        /// Handles a view-calculated column, whose table and column come from the calculation
        /// artifact rather than from the entity's own table.
        /// </summary>
        public static void TryParseFilterLegendLabel(this IRoadsoftShapeDBSet rsShapeDBSet, ViewCalculatedColumnAttribute.ViewCalculatedColumnArtifact viewCalcColumn, PropertyInfo kvpKey, string entityDisplayName, out RSLegendFieldFlatModel legendField, out EntityMirrorFilterField filterField, out EntityMirrorLabelField labelField)
        {
            labelField = null;
            legendField = null;

            var attrFilter = kvpKey.GetCustomAttribute<FilterFieldAttribute>();
            // When an attribute marks the property as not filterable, all three outputs are null.
            // Callers skip the column in that case.
            if (attrFilter == null || attrFilter.IsFilterable)
            {
                // The entity display name becomes the display group, and the attribute may
                // override format and type.
                filterField = ParseFilterField(viewCalcColumn.TableAccess, kvpKey.PropertyType, kvpKey.DisplayName(), viewCalcColumn.ColumnAttribute, entityDisplayName, attrFilter);

                if (kvpKey.PropertyType == typeof(string))
                {
                    legendField = null; //Dont create legend fields for string types
                }

                if (labelField == null || kvpKey.GetCustomAttribute<RoadsoftLabelFieldAttribute>() == null)
                {
                    labelField = null; //Dont create label fields if the description didnt exist
                }
            }
            else
            {
                labelField = null;
                legendField = null;
                filterField = null;
            }
        }

        /// <summary>
        /// Handles a regular mapped column: the filter field always comes back, the legend field is
        /// built for every supported type and then dropped for strings, and the label field
        /// survives only when the property carries RoadsoftLabelFieldAttribute. A property type
        /// ParseBuiltInLegendField does not support throws NotImplementedException even when the
        /// column would filter without trouble.
        /// </summary>
        public static void TryParseFilterLegendLabel(this IRoadsoftShapeDBSet rsShapeDBSet, EntityDBInitializer currInitializer, PropertyInfo kvpKey, ColumnAttribute kvpValue, string entityDisplayName, out RSLegendFieldFlatModel legendField, out EntityMirrorFilterField filterField, out EntityMirrorLabelField labelField)
        {
            var attrFilter = kvpKey.GetCustomAttribute<FilterFieldAttribute>();
            
            // Filterability was already checked by the caller; here the attribute only feeds
            // format and type overrides.
            filterField = ParseFilterField(currInitializer.Table, kvpKey.PropertyType, kvpKey.DisplayName(), kvpValue, entityDisplayName, attrFilter);
            legendField = ParseBuiltInLegendField(rsShapeDBSet, currInitializer, kvpKey.PropertyType, kvpKey.DisplayName(), kvpValue, entityDisplayName, out labelField);

            if (kvpKey.PropertyType == typeof(string))
            {
                legendField = null; //Dont create legend fields for string types
            }

            if (labelField == null || kvpKey.GetCustomAttribute<RoadsoftLabelFieldAttribute>() == null)
            {
                labelField = null; //Dont create label fields if the description didnt exist
            }
        }

        /// <summary>
        /// Builds the legend field for a custom-field column when definitions change. A built-in
        /// lookup is built on its lookup initializer with CustomLookupValue's description column
        /// and the custom column's attribute, so the query joins through that column to the lookup
        /// table; other custom types read their own column in the custom fields table. Both pass
        /// the host initializer, which selects the custom-field join path.
        /// </summary>
        private static RSLegendFieldFlatModel ParseCustomColumnLegendField(IRoadsoftShapeDBSet rsShapeDBSet, ICustomFieldHelper helper, EntityDBInitializer customTypeInitializer, CustomColumn customColumn, String entityDisplayName, EntityDBInitializer customHostInitializer, out EntityMirrorLabelField labelField)
        {
            if (customColumn.CustomType.Type == CustomFieldTypes.BuiltInLookup)
            {
                ColumnAttribute descCol = typeof(CustomLookupValue).GetRuntimeProperties().First(kvp => kvp.Name == "Description").GetCustomAttribute<ColumnAttribute>();
                return ParseBuiltInLegendField(rsShapeDBSet, (EntityDBInitializer)((CustomFieldsDBSet)helper.CustomFieldsDBSet).LookupInitializer(customColumn), customColumn.CustomType.ImitationType, customColumn.DisplayName, descCol, entityDisplayName, out labelField, null, "", customHostInitializer, customColumn.Attribute);
            }

            return ParseBuiltInLegendField(rsShapeDBSet, customTypeInitializer, customColumn.CustomType.ImitationType, customColumn.DisplayName, customColumn.Attribute, entityDisplayName, out labelField, null, "", customHostInitializer);
        }

        /// <summary>
        /// Build the SQL query to retrieve the Legend field values
        /// </summary>
        private static string LegendDataSourceQuery(EntityDBInitializer shapeInitializer, EntityDBInitializer initializer, ColumnAttribute col, DRAROVELFieldType fieldType, string shapeFeaTable, bool isLookup, out string valueSource, out string labelDataSourceOut, EntityDBInitializer customHostInitializer = null, ColumnAttribute customColumnAttribute = null)
        {
            // Builds three SQL texts for one legend field: the returned statement writes each
            // shape row's legend value into LegendValue of RSUser.<layer>_FEA, labelDataSourceOut
            // writes its label text into UserLabel the same way, and valueSource lists the
            // distinct values with their display text. Shape rows are matched to entity rows by
            // shp.ID against the shape table's key.
            string valueSelect;
            string valueEntityCol;
            string valueDescCol;
            string labelDataSource;

            TableAttribute parentTable = initializer.Table;

            TableAttribute shapeTable = shapeInitializer.Table;
            ColumnAttribute shapeIdCol = shapeInitializer.KeyPair.Value;

            // A numeric lookup stores the lookup key as value and shows its description, sorted by
            // description; a plain number shows itself and is cast to DECIMAL(8,3) as value,
            // sorted by the ValueDescription alias. DECIMAL(8,3) holds values from -99999.999 to
            // 99999.999.
            if (fieldType == DRAROVELFieldType.gisFieldTypeArea || fieldType == DRAROVELFieldType.gisFieldTypeDistance || fieldType == DRAROVELFieldType.gisFieldTypeLength || fieldType == DRAROVELFieldType.gisFieldTypeNumber)
            {
                if (isLookup)
                {
                    valueEntityCol = parentTable.Name + "." + initializer.KeyPair.Value.Name;
                    valueSelect = parentTable.Name + "." + col.Name + " AS ValueDescription, " + parentTable.Name + "." + initializer.KeyPair.Value.Name + " AS Value";
                    valueDescCol = parentTable.Name + "." + col.Name;
                    labelDataSource = parentTable.Name + "." + col.Name;
                }
                else
                {
                    valueEntityCol = parentTable.Name + "." + col.Name;
                    // For column Height in table Sign this selects Sign.Height AS
                    // ValueDescription, CAST(Sign.Height AS DECIMAL(8,3)) AS Value.
                    valueSelect = parentTable.Name + "." + col.Name + " AS ValueDescription, CAST(" + parentTable.Name + "." + col.Name + " AS DECIMAL(8,3)) AS Value";
                    valueDescCol = "ValueDescription";
                    labelDataSource = parentTable.Name + "." + col.Name;
                }
            }
            else if (fieldType == DRAROVELFieldType.gisFieldTypeDate)
            {
                // Dates are reduced to their year for both the legend value and the value list, so
                // two dates in the same year fall into one legend class, while the label still
                // shows the full column value.
                valueEntityCol = "YEAR(" + parentTable.Name + "." + col.Name + ")";
                valueSelect = "YEAR(" + parentTable.Name + "." + col.Name + ") AS Value";
                valueDescCol = "YEAR(" + parentTable.Name + "." + col.Name + ")";
                labelDataSource = parentTable.Name + "." + col.Name;
            }
            else if (fieldType == DRAROVELFieldType.gisFieldTypeString)
            {
                valueEntityCol = parentTable.Name + "." + col.Name;
                valueSelect = parentTable.Name + "." + col.Name + " AS Value";
                valueDescCol = parentTable.Name + "." + col.Name;
                labelDataSource = parentTable.Name + "." + col.Name;
            }
            else
                throw new ArgumentOutOfRangeException("fieldType", fieldType, null);

            /*****************/

            //Search the Roadsoft table for the value of the given code (usually from the lookup table)
            string dataSource = "UPDATE shp SET shp.LegendValue=" + valueEntityCol + " FROM RSUser." + shapeFeaTable + " shp ";
            // The label update shares the FROM clause and joins of the legend update and differs
            // only in its target column and expression.
            string labelDataSourceOutHolding = "UPDATE shp SET shp.UserLabel=" + labelDataSource + " FROM RSUser." + shapeFeaTable + " shp ";
            // For layer SIGN, shape table dbo.Sign with key ID and numeric column Height in that
            // table, the legend statement is UPDATE shp SET shp.LegendValue=Sign.Height FROM
            // RSUser.SIGN_FEA shp INNER JOIN dbo.Sign ON shp.ID=dbo.Sign.ID.
            dataSource += "INNER JOIN " + shapeTable.Schema + "." + shapeTable.Name + " ON shp.ID=" + shapeTable.Schema + "." + shapeTable.Name + "." + shapeIdCol.Name;
            labelDataSourceOutHolding += "INNER JOIN " + shapeTable.Schema + "." + shapeTable.Name + " ON shp.ID=" + shapeTable.Schema + "." + shapeTable.Name + "." + shapeIdCol.Name;

            var sql = Common.DB.PCL.SQLLanguageService.GetImplementation(Common.DB.PCL.SqlImplementation.MSSQL);

            //If the foreign entity isnt the same as the shape entity, we need to join it back up through the tables
            if (shapeInitializer != initializer)
            {
                // When the field's table is not the shape table, one join chain is appended to
                // both updates and to the value query, so each reaches the field's table from the
                // shape row.
                string joins = "";
                // Related entities are joined by JoinTables from the shape initializer; custom
                // fields get the chain built below.
                if (customHostInitializer == null)
                {
                    joins += sql.JoinTables(shapeInitializer, initializer);
                }
                else
                {
                    TableAttribute customFieldsTable = initializer.Table;

                    // Custom-field chain: shape table to host table, skipped when the host is the
                    // shape entity; host to its custom-fields table by ID when that table differs
                    // from the field's and the host includes one; then the field's table, by the
                    // custom column in that custom-fields table for a lookup, otherwise by the
                    // host's ID.
                    if (shapeInitializer != customHostInitializer)
                        joins += sql.JoinTables(shapeInitializer, customHostInitializer);

                    TableAttribute customFieldParentComponentsTable = customHostInitializer.CustomFieldsInitializer.Table;
                    TableAttribute customFieldParentTable = customHostInitializer.Table;

                    if (customHostInitializer.CustomFieldsInitializer != null && customHostInitializer.CustomFieldsInitializer != initializer && customHostInitializer.Table.IncludeCustomFieldsTable)
                        joins += @"INNER JOIN [" + customFieldParentComponentsTable.Schema + @"].[" + customFieldParentComponentsTable.Name + @"] ON [" + customFieldParentComponentsTable.Schema + "].[" + customFieldParentComponentsTable.Name + @"].[ID]=[" + customFieldParentTable.Schema + "].[" + customFieldParentTable.Name + "].[ID]" + Environment.NewLine;

                    if (customColumnAttribute != null)
                        joins += @"INNER JOIN [" + customFieldsTable.Schema + @"].[" + customFieldsTable.Name + @"] ON [" + customFieldsTable.Schema + "].[" + customFieldsTable.Name + @"].[ID]=[" + customFieldParentComponentsTable.Schema + "].[" + customFieldParentComponentsTable.Name + "].[" + customColumnAttribute.Name + "]" + Environment.NewLine;
                    else
                        joins += @"INNER JOIN [" + customFieldsTable.Schema + @"].[" + customFieldsTable.Name + @"] ON [" + customFieldsTable.Schema + "].[" + customFieldsTable.Name + @"].[ID]=[" + customFieldParentTable.Schema + "].[" + customFieldParentTable.Name + "].[ID]" + Environment.NewLine;
                }

                dataSource += Environment.NewLine + joins;
                labelDataSourceOutHolding += Environment.NewLine + joins;
                // The value query starts from the shape table with the same joins, so it lists
                // only values reachable from shape rows.
                valueSource = "SELECT DISTINCT " + valueSelect + " FROM " + shapeTable.Schema + "." + shapeTable.Name + " " + joins + " ORDER BY " + valueDescCol;
            }
            else
            {
                // Same-table case: no joins, values read straight from the shape table.
                valueSource = "SELECT DISTINCT " + valueSelect + " FROM " + shapeTable.Schema + "." + shapeTable.Name + " ORDER BY " + valueDescCol;
            }

            labelDataSourceOut = labelDataSourceOutHolding;

            return dataSource;
        }

        /// <summary>
        /// Builds one legend field and its label field for a property. Only non-nullable DateTime
        /// gives a yearly date legend, width 9; numeric and Boolean give a number legend, width 9;
        /// string gives a Normal legend as wide as the column's varchar count; a LookupValue type
        /// gives a number legend on the lookup key, width 225. The label's name and friendly name
        /// are both the display name. Other types throw NotImplementedException.
        /// </summary>
        private static RSLegendFieldFlatModel ParseBuiltInLegendField(IRoadsoftShapeDBSet shapeDBSet, EntityDBInitializer initializer, Type propertyType, String displayName, ColumnAttribute col, String entityDisplayName, out EntityMirrorLabelField labelField, FilterFieldAttribute attr = null, String recordSource = "", EntityDBInitializer customHostInitializer = null, ColumnAttribute customColumnAttribute = null)
        {
            // Shape rows live in RSUser tables named after the layer's TatukLayerName plus _FEA;
            // TatukLayerName SIGN writes into RSUser.SIGN_FEA.
            string accessShapeFeaTable = shapeDBSet.RoadsoftLayerType.TatukLayerName + "_FEA";
            RSLegendFieldFlatModel legendField;
            string name = displayName;
            labelField = null;
            string labelDataSourceOut;

            if (propertyType == typeof(DateTime))
            {
                String colName = col.Name;
                LegendFieldType type = LegendFieldType.Query;
                DRAROVELFieldType fieldType = DRAROVELFieldType.gisFieldTypeDate;
                Int32 width = 9; //I.e. YYYY
                Int32 prec = 0;
                string valueSource;
                string dataSource = LegendDataSourceQuery((EntityDBInitializer)shapeDBSet.EntityInitializer, initializer, col, fieldType, accessShapeFeaTable, false, out valueSource, out labelDataSourceOut, customHostInitializer);
                legendField = new RSLegendFieldFlatModel(shapeDBSet.RoadsoftLayerType.ID, colName, name, type, dataSource, valueSource, fieldType, width, prec);
                labelField = new EntityMirrorLabelField(shapeDBSet.RoadsoftLayerType.ID, name, name, labelDataSourceOut);
            }
            else if (propertyType.IsNumeric() || propertyType == typeof(Boolean))
            {
                bool isLookup = false;
                String colName = col.Name;
                LegendFieldType type = LegendFieldType.Query;
                DRAROVELFieldType fieldType = DRAROVELFieldType.gisFieldTypeNumber;
                Int32 width = 9;
                Int32 prec = 0;
                string valueSource;
                string dataSource = LegendDataSourceQuery((EntityDBInitializer)shapeDBSet.EntityInitializer, initializer, col, fieldType, accessShapeFeaTable, isLookup, out valueSource, out labelDataSourceOut, customHostInitializer);
                legendField = new RSLegendFieldFlatModel(shapeDBSet.RoadsoftLayerType.ID, colName, name, type, dataSource, valueSource, fieldType, width, prec);
                labelField = new EntityMirrorLabelField(shapeDBSet.RoadsoftLayerType.ID, name, name, labelDataSourceOut);
            }
            else if (propertyType == typeof(string))
            {
                String colName = col.Name;
                LegendFieldType type = LegendFieldType.Normal;
                DRAROVELFieldType fieldType = DRAROVELFieldType.gisFieldTypeString;
                Int32 width = col.VarcharCount;
                Int32 prec = 0;
                string valueSource;
                string dataSource = LegendDataSourceQuery((EntityDBInitializer)shapeDBSet.EntityInitializer, initializer, col, fieldType, accessShapeFeaTable, false, out valueSource, out labelDataSourceOut, customHostInitializer);
                legendField = new RSLegendFieldFlatModel(shapeDBSet.RoadsoftLayerType.ID, colName, name, type, dataSource, valueSource, fieldType, width, prec);
                labelField = new EntityMirrorLabelField(shapeDBSet.RoadsoftLayerType.ID, name, name, labelDataSourceOut);
            }
            else if (typeof(Common.DB.PCL.LookupValue).GetTypeInfo().IsAssignableFrom(propertyType))
            {
                String colName = col.Name;
                LegendFieldType type = LegendFieldType.Query;
                DRAROVELFieldType fieldType = DRAROVELFieldType.gisFieldTypeNumber;
                Int32 width = 225;
                Int32 prec = 0;
                bool isLookup = true;
                string valueSource;
                // Only this lookup branch passes customColumnAttribute, so only lookups join
                // through a custom column.
                string dataSource = LegendDataSourceQuery((EntityDBInitializer)shapeDBSet.EntityInitializer, initializer, col, fieldType, accessShapeFeaTable, isLookup, out valueSource, out labelDataSourceOut, customHostInitializer, customColumnAttribute);
                legendField = new RSLegendFieldFlatModel(shapeDBSet.RoadsoftLayerType.ID, colName, name, type, dataSource, valueSource, fieldType, width, prec);
                labelField = new EntityMirrorLabelField(shapeDBSet.RoadsoftLayerType.ID, name, name, labelDataSourceOut);
            }
            else
            {
                throw new NotImplementedException("Please implement legend field building for: " + propertyType.Name);
            }

            return legendField;
        }

        /// <summary>
        /// Reads this layer's stored filter fields as base FilterField objects; all rows are
        /// retrieved and then filtered by layerType.ID in memory. The DBSet uses the MSSQL language
        /// service.
        /// </summary>
        public static List<Roadsoft.Shared.PCL.FilterField> RetrieveFilterFields<T>(this RoadsoftShapeDBSet<T> rsShapeDBSet, RoadsoftLayerType layerType) where T : class, IMirrorableShapeEntity, new()
        {
            var sqlLang = Common.DB.PCL.SQLLanguageService.GetImplementation(Common.DB.PCL.SqlImplementation.MSSQL);
            DBSet<EntityMirrorFilterField> ffDBSet = new DBSet<EntityMirrorFilterField>(rsShapeDBSet.ConnectionProvider, sqlLang);

            var fields = ffDBSet.Retrieve().Where(ff => ff.LayerTypeID == layerType.ID).Select(f => (Roadsoft.Shared.PCL.FilterField)f).ToList();
            return fields;
        }

        /// <summary>
        /// Applies a custom-field definition change to stored filter fields inside
        /// updateArgs.DBTransaction: rows for removed columns are deleted, rows for new columns
        /// inserted through the existence check of CreateFilterFields, and each remaining custom
        /// column's display name copied onto its stored row. Removal runs before insertion, so a
        /// column removed and re-added in one change ends up stored.
        /// </summary>
        public static void UpdateFilterFields<T>(this RoadsoftShapeDBSet<T> rsShapeDBSet, CustomFieldsDefinitionChangingEventArgs updateArgs) where T : class, IMirrorableShapeEntity, new()
        {
            var custHelp = updateArgs.CustomFieldHelper;

            //Remove fields not in this set
            var deleteFields = new List<EntityMirrorFilterField>();

            foreach (CustomColumn column in updateArgs.RemovedColumns)
            {
                var deleteField = ParseFilterField(custHelp, column);
                // Setting RoadsoftLayerType also sets LayerTypeID, which the insert's existence
                // check reads.
                deleteField.RoadsoftLayerType = (int)rsShapeDBSet.RoadsoftLayerType;
                deleteFields.Add(deleteField);
            }
            // Each removed column must still have a stored row with the same name, table,
            // description, type and group, or the delete throws and the exception propagates out
            // of this method before any insert.
            rsShapeDBSet.DeleteFilterFieldsByProperties(deleteFields, updateArgs.DBTransaction);

            //Add fields not in this set
            var newFields = new List<EntityMirrorFilterField>();

            foreach (CustomColumn column in updateArgs.NewColumns)
            {
                var newField = ParseFilterField(custHelp, column);
                newField.RoadsoftLayerType = (int)rsShapeDBSet.RoadsoftLayerType;
                newFields.Add(newField);
            }
            rsShapeDBSet.CreateFilterFields(newFields, updateArgs.DBTransaction);

            //Retrieve Filter fields with the new values
            DBSet<EntityMirrorFilterField> ffDBSet = new DBSet<EntityMirrorFilterField>(rsShapeDBSet.ConnectionProvider, (ISQLLanguageService)rsShapeDBSet.ConnectionProvider.LanguageService);
            // Rows are re-read on the same transaction so the rows just inserted are visible to
            // the matching below.
            var fieldsInDB = ffDBSet.Retrieve(updateArgs.DBTransaction).Where(ff => ff.LayerTypeID == rsShapeDBSet.RoadsoftLayerType.ID).ToList();

            //Check matching DisplayNames
            var customFieldColumns = updateArgs.CustomFieldHelper.CustomFieldsDBSet.CustomColumns.Where(customCol =>
            {
                // Only columns neither added nor removed in this change are checked for a new
                // display name.
                return !updateArgs.NewColumns.Contains(customCol) && !updateArgs.RemovedColumns.Contains(customCol);
            });

            foreach (CustomColumn update in customFieldColumns)
            {
                string sql = "";
                // A stored row matches a custom column when its field name equals the column name,
                // or when it is the Description column of the column's lookup table; the first
                // match in retrieval order is updated, and a column with no match is left alone.
                var filterField = fieldsInDB.FirstOrDefault((ff) =>
                {
                    //If it has the same name as a lookup column...
                    return ((ff.Name == "Description" && ff.Table == update.LookupTableName) ||
                    (ff.Name == update.Name));
                });

                if (filterField != null)
                {
                    // Only the description is rewritten; name, table and group keep their stored
                    // values, and the row is addressed by its ID.
                    sql = string.Format(@"UPDATE {0}.{1}
                                 SET [FieldDescription] = @FieldDescription
                                 WHERE [ID] = @ID", ffDBSet.EntityInitializer.Table.Schema, ffDBSet.EntityInitializer.Table.Name);
                    DALUtils.Inline.ExecuteNonQuery(updateArgs.DBTransaction, sql, "@FieldDescription", update.DisplayName, "@ID", filterField.ID);
                }
            }
        }

        public static void UpdateLegendFields<T>(this RoadsoftShapeDBSet<T> rsShapeDBSet, CustomFieldsDefinitionChangingEventArgs updateArgs) where T : class, IMirrorableShapeEntity, new()
        {
            //Recreate custom fields each time because we use custom SQL queries to get their values
            var custHelp = updateArgs.CustomFieldHelper;
            // The host entity's display name with the suffix (Custom Fields) is passed on as
            // entity display name for each custom-column legend field.
            var parentEntityName = updateArgs.CustomFieldHelper.HostDBSet.EntityInitializer.Type.DisplayName() + " (Custom Fields)";
            var deleteFields = new List<RSLegendFieldFlatModel>();

            foreach (CustomColumn column in updateArgs.RemovedColumns)
            {
                // String custom fields never get legend fields, the same rule applied when layers
                // are parsed, so they are skipped both when deleting and when creating.
                if (column.CustomType.ImitationType != typeof(string))
                {
                    EntityMirrorLabelField labelField;
                    var deleteField = ParseCustomColumnLegendField(rsShapeDBSet, custHelp, (EntityDBInitializer)custHelp.CustomFieldsDBSet.EntityInitializer, column, parentEntityName, (EntityDBInitializer)updateArgs.CustomFieldHelper.HostDBSet.EntityInitializer, out labelField);
                    deleteField.LayerID = (int)rsShapeDBSet.RoadsoftLayerType;
                    deleteFields.Add(deleteField);
                }
            }

            // Deletion matches on layer, name, friendly name and legend field type, so the rebuilt
            // model only needs those four values to equal the stored row.
            DeleteLegendFieldsByProperties(rsShapeDBSet, deleteFields, updateArgs.DBTransaction);

            var newFields = new List<RSLegendFieldFlatModel>();

            foreach (CustomColumn column in updateArgs.NewColumns)
            {
                if (column.CustomType.ImitationType != typeof(string))
                {
                    EntityMirrorLabelField labelField;
                    var newField = ParseCustomColumnLegendField(rsShapeDBSet, custHelp, (EntityDBInitializer)custHelp.CustomFieldsDBSet.EntityInitializer, column, parentEntityName, (EntityDBInitializer)updateArgs.CustomFieldHelper.HostDBSet.EntityInitializer, out labelField);
                    newFields.Add(newField);
                }
            }

            // New rows are numbered after the highest ID still stored for this layer, so after the
            // deletions above they may reuse IDs freed at the top of the range.
            rsShapeDBSet.CreateLegendFields(newFields, rsShapeDBSet.RoadsoftLayerType, updateArgs.DBTransaction);
        }

        /// <summary>
        /// Describes a filter field in Roadsoft
        /// </summary>
        [TableAttribute("zlkFILTERFields_EntityMirror", "dbo", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
        [Serializable]
        public class EntityMirrorFilterField : Roadsoft.Shared.PCL.FilterField, IDatabaseEntity
        {
            /// <summary>
            /// Both backing fields are written by each of the two layer properties, so they stay in
            /// step; only LayerTypeID is mapped to a column.
            /// </summary>
            int _LayerTypeID;
            int _RoadsoftLayerType;

            /// <summary>
            /// GUID for this particular DBSet instance
            /// </summary>
            [field: NonSerialized]
            [Browsable(false)]
            public System.String Guid { get; set; }

            /// <summary>
            /// Initialize this entity with the given context and dbset
            /// </summary>
            /// <param name="storageContext"></param>
            public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
            {
                // Every InitializeStorageContext overload only stores a DBSet reference; in this
                // overload the storage context argument is not used.
                DBSet = (IDBSet)dbSet;
            }

            /// <summary>
            /// Initialize this entity with the given DBSet
            /// </summary>
            public void InitializeStorageContext(IDBSet dbSet)
            {
                DBSet = (IDBSet)dbSet;
            }

            public void InitializeStorageContext(IStorageContext storageContext)
            {
                // Looks up the DBSet by the TableAttribute of the runtime type, which is
                // zlkFILTERFields_EntityMirror unless a subclass declares its own.
                DBSet = storageContext.GetDBSet(this.GetType().GetCustomAttribute<TableAttribute>());
            }

            public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
            {
                DBSet = (IDBSet)storageContext.GetDBSet(table);
            }

            [field: NonSerialized]
            [Browsable(false)]
            public Boolean ShowNonEditWindowFeatures { get; set; }

            public String DisplayValue { get; } = "";

			/// <summary>
			/// Creates an empty field with empty strings, zero columns and EnteredVal and Date as
			/// placeholders; its mapped properties are filled afterwards.
			/// </summary>
			public EntityMirrorFilterField() : base("", "", "", FilterFieldType.EnteredVal, FilterFieldFormat.Date, (byte)0, false, false, "", "", "", false) { }

			public EntityMirrorFilterField(String name, String table, String description, FilterFieldType type, FilterFieldFormat format, Byte columns, Boolean limitToList, Boolean allowMultipleValues,
				String operators, String displayGroup, String lookupSource, Boolean dontCacheLookupSource)
				: base(name, table, description, type, format, columns, limitToList, allowMultipleValues, operators, displayGroup, lookupSource, dontCacheLookupSource) { }

			///<var access="rw">
			///<summary>RS</summary>
			///<remarks>
			///<para>boolean YESNO</para>
			///<para>false</para>
			///<para>paraFltAllowMulti</para>
			///</remarks>
			///</var>
			[ColumnAttribute("AllowMultipleValues", SqlDbType.Bit)]
			public Boolean AllowMultipleValues
			{
				get { return base.AllowMultipleValues; }
				set { base.AllowMultipleValues = value; }
			}

			///<var access="rw">
			///<summary>RS</summary>
			///<remarks>
			///<para>Integer Short</para>
			///<para>1</para>
			///</remarks>
			///</var>
			[ColumnAttribute("Columns", SqlDbType.TinyInt)]
			public Byte Columns
			{
				get { return base.Columns; }
				set { base.Columns = value; }
			}

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>TEXT</para>
			///<para>255</para>
			///<para>paraFltDesc</para>
			///</remarks>
			///</var>
			[ColumnAttribute("FieldDescription", SqlDbType.VarChar)]
			public String Description
			{
				get { return base.Description; }
				set { base.Description = value; }
			}

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>TEXT</para>
			///<para>50</para>
			///<para>paraFltGroup</para>
			///</remarks>
			///</var>
			[ColumnAttribute("DisplayGroup", SqlDbType.VarChar, 50)]
			public String DisplayGroup
			{
				get { return base.DisplayGroup; }
				set { base.DisplayGroup = value; }
			}

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>Integer Short</para>
			///<para>2</para>
			///</remarks>
			///</var>
			[ColumnAttribute("FieldFormat", SqlDbType.TinyInt)]
			public FilterFieldFormat Format
			{
				get { return base.Format; }
				set { base.Format = value; }
			}

			///<var>
			///<summary>RO</summary>
			///<remarks>
			///<para>Long Integer</para>
			///<para>N/A</para>
			///</remarks>
			///</var>
			[System.ComponentModel.DataAnnotations.KeyAttribute]
			[IdentityAttribute(true)]
			[ColumnAttribute("ID", SqlDbType.Int)]
			public Int32 ID
			{
				get { return base.ID; }
				// The setter narrows the value through Int16, so only IDs from -32768 to 32767
				// keep their value.
				set { base.ID = (Int16)value; }
			}

			[field: NonSerialized]
			[Browsable(false)]
            public Boolean IsDatabaseStateInitialized { get; private set; }

			public Boolean IsDirty { get; }

            ///<var access="rw">
            ///<summary>RS?</summary>
            ///<remarks>
            ///<para>Primary Key of the RoadsoftLayerType table.</para>
            ///<para>N/A</para>
            ///</remarks>
            ///</var>
            [ColumnAttribute("LayerTypeID", SqlDbType.Int)]
			public Int32 LayerTypeID
            {
                get
                {
                    return _LayerTypeID;
                }
                set
                {
                    _LayerTypeID = value;
                    // The value is converted to RoadsoftLayerType and back to int before being
                    // stored as the second field.
                    _RoadsoftLayerType = (int)(RoadsoftLayerType)value;
                }
            }

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>YESNO BOOLEAN</para>
			///<para>False</para>
			///<para>paraFltLimit</para>
			///</remarks>
			///</var>
			[ColumnAttribute("LimitToList", SqlDbType.Bit)]
			public Boolean LimitToList
			{
				get { return base.LimitToList; }
				set { base.LimitToList = value; }
			}

			///<var access="rw" type="TEXT">
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>50</para>
			///<para>RS: FieldName, Database field to filter against.</para>
			///<para>FldName</para>
			///</remarks>
			///</var>
			[ColumnAttribute("FieldName", SqlDbType.VarChar, 50)]
			public String Name
			{
				get { return base.Name; }
				set { base.Name = value; }
			}

            ///<var access="rw">
            ///<summary>RS?</summary>
            ///<remarks>
            ///<para>Primary Key of the RoadsoftLayerType table.</para>
            ///<para>N/A</para>
            ///</remarks>
            ///</var>
            public Int32 RoadsoftLayerType
            {
                get
                {
                    return _RoadsoftLayerType;
                }
                set
                {
                    _RoadsoftLayerType = value;
                    _LayerTypeID = value;
                }
            }

			public IStorageContext StorageContext { get; }

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>TEXT</para>
			///<para>127</para>
			///<para>paraFltTable</para>
			///</remarks>
			///</var>
			[ColumnAttribute("FieldTable", SqlDbType.VarChar, 127)]
			public String Table
			{
				get { return base.Table; }
				set { base.Table = value; }
			}

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>Integer Short</para>
			///<para>2</para>
			///</remarks>
			///</var>
			[ColumnAttribute("FieldType", SqlDbType.TinyInt)]
			public FilterFieldType Type
			{
				get { return base.Type; }
				set { base.Type = value; }
			}

			/// <summary>
			/// Read-only public view of the operator list, whose storage is the protected
			/// DebugOperators property mapped to the Operators column.
			/// </summary>
			public String OperatorsString
			{
				 get
				{
					return DebugOperators;
				}
			}

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>TEXT</para>
			///<para>255</para>
			///<para>paraFltOpers</para>
			///</remarks>
			///</var>
			[ColumnAttribute("Operators", SqlDbType.VarChar, 255)]
            protected override String DebugOperators { get => base.DebugOperators; set => base.DebugOperators = value; }

			///<var>
			///<summary>RS FLT</summary>
			///<remarks>
			///<para>YESNO BOOLEAN</para>
			///<para>False</para>
			///<para>paraFltNoCache</para>
			///</remarks>
			///</var>
			[ColumnAttribute("DontCacheRecordSource", SqlDbType.Bit)]
			public Boolean DontCacheRecordSource
			{
				get { return base.DontCacheRecordSource; }
                // Only this type and its subclasses can change the flag; other code sets it
                // through the constructor arguments.
                protected set { base.DontCacheRecordSource = value; }
			}

            ///<var>
            ///<summary>RS FLT</summary>
            ///<remarks>
            ///<para>TEXT</para>
            ///<para>127</para>
            ///<para>paraFltsource; Source data for the filter lookup list</para>
            ///</remarks>
            ///</var>
            [ColumnAttribute("RecordSource", SqlDbType.VarChar)]
            protected string LookupSource
            {
                // Mapped to the RecordSource column, this holds the value-list query;
                // SetAttributeSpecification is the public path that replaces it.
                get { return base.LookupSource; }
                set { base.LookupSource = value; }
            }

            public void DatabaseStateInitialized()
            {
                
            }

            public void Save(DbTransaction transaction)
            {
                
            }

            public void Delete()
            {
                
            }

            public event EventHandler Saved;
            public void Save()
            {
                
            }

            public void Undo()
            {
                
            }

            /// <summary>
            /// A reference to the IDBSet representation of this entity
            /// </summary>
            [field: NonSerialized]
            [Browsable(false)]
            public IDBSet DBSet { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Apply the values given by a filter field attribute
            /// </summary>
            public void SetAttributeSpecification(FilterFieldAttribute attr)
            {
                // Overlays the non-empty values of a FilterFieldAttribute onto an already parsed
                // field; null or empty attribute values leave the derived ones in place, and a
                // null attribute changes nothing. Format, type and filterability are left alone
                // because ParseFilterField already applied them.
                if (attr == null)
                    return;

                if (!attr.RecordSource.IsNullOrEmpty())
                    LookupSource = attr.RecordSource;

                if (!attr.FieldDescription.IsNullOrEmpty())
                    Description = attr.FieldDescription;

                if (!attr.FieldName.IsNullOrEmpty())
                    Name = attr.FieldName;
            }
        }

        /// <summary>
        /// Immutable row model for zlkMAP_LabelFields: layer, name, friendly name and the UPDATE
        /// statement that writes a shape's label text. The constructor takes the friendly name
        /// before the name; ParseBuiltInLegendField passes the same text for both.
        /// </summary>
        public class EntityMirrorLabelField
        {
            public EntityMirrorLabelField(int layerTypeID, string friendlyName, string name, string dataSource)
            {
                LayerTypeID = layerTypeID;
                FriendlyName = friendlyName;
                Name = name;
                DataSource = dataSource;
            }

            public string Name { get; }
            public string FriendlyName { get; }
            public string DataSource { get; }
            public Int32 LayerTypeID { get; }
        }
    }
}
