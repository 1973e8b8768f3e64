/*
 * Turns a custom column on sign records into the models that the map legend and the filter list
 * need, and writes or removes filter rows in zlkFILTERFields_Sign. ParseFilterField and
 * ParseLegendFields only build models from the column's imitation type, its lookup initializer and
 * the custom table, and they run no SQL themselves. CreateFilterFields and DeleteFilterFields run
 * one parameterized command per field inside the caller's transaction, so commit or rollback is
 * left to the caller. The class keeps no state between calls.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;

namespace VELVATEC.Roadsoft.Sign
{

    public static class CustomFieldUtils
    {
        /// <summary>
        /// Sends a separate DELETE for each field. A row is removed only when its name, table,
        /// description and type all match, so a row that differs in any of these four columns
        /// stays. An empty list sends no command.
        /// </summary>
        public static void DeleteFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> deleteFields, DbTransaction transaction)
        {
            var sqlDeleteFilterField = @"DELETE FROM [dbo].[zlkFILTERFields_Sign] 
                           WHERE FieldName=@FieldName AND FieldTable=@FieldTable AND FieldDescription=@FieldDescription AND FieldType=@FieldType";

            foreach (var filterField in deleteFields)
            {
                DALUtils.Inline.ExecuteNonQuery(
                    transaction,
                    sqlDeleteFilterField,
                    "@FieldName", filterField.Name,
                    "@FieldTable", filterField.Table,
                    "@FieldDescription", filterField.Description,
                    "@FieldType", filterField.Type);
            }
        }

        /// <summary>
        /// Inserts one row per field and numbers the IDs upward from the table's current maximum.
        /// The MAX query and the inserts run in the same transaction.
        /// </summary>
        public static void CreateFilterFields(List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterFields, DbTransaction transaction)
        {

            var sqlNewFilterField = @"
            INSERT INTO [dbo].[zlkFILTERFields_Sign]
                       ([ID],[FieldName],[FieldTable],[FieldDescription],[FieldType],[FieldFormat],[Columns],[LimitToList],[AllowMultValues],[Operators]
                       ,[DisplayGroup],[RecordSource],[DontCacheRecordsource])
                 VALUES (@ID, @FieldName, @FieldTable, @FieldDescription, @FieldType, @FieldFormat, @Columns, @LimitToList, @AllowMultValues, @Operators, @DisplayGroup
                       ,@RecordSource, @DontCacheRecordsource)";

            // The first new ID is the highest existing ID plus one. With MAX(ID)=40 and three
            // fields, the new rows get 41, 42 and 43.
            var filterFieldStartCount = 1 + (int)Convert.ChangeType(DALUtils.Inline.GetScalar(transaction,
                "SELECT MAX(ID) FROM [dbo].[zlkFILTERFields_Sign]"), typeof(int)); //note +1 to fix duplicate ID needed by RoadsoftServer as of Jan2016 update

            foreach (var filterField in filterFields)
            {

                DALUtils.Inline.ExecuteNonQuery(
                   transaction,
                   sqlNewFilterField,

                        "@ID", filterFieldStartCount,
                        "@FieldName", filterField.Name,
                        "@FieldTable", filterField.Table,
                        "@FieldDescription", filterField.Description,
                        "@FieldType", filterField.Type,
                        "@FieldFormat", filterField.Format,
                        "@Columns", filterField.Columns,
                        "@LimitToList", filterField.LimitToList,
                        "@AllowMultValues", filterField.AllowMultipleValues,
                        "@Operators", filterField.OperatorsString,
                        "@DisplayGroup", filterField.DisplayGroup,
                        "@RecordSource", ((FilterField)filterField).LookupSource,
                        "@DontCacheRecordsource", filterField.DontCacheRecordSource
                        );
                // Advanced after each insert so that no two rows written by this call share an ID.
                filterFieldStartCount++;
            }



        }

        /// <summary>
        /// Builds a sign-layer legend model for a custom column. The column's imitation type picks
        /// one of three SQL shapes. Each shape gives an UPDATE that copies a value into LegendValue
        /// on RSUser.TTK_Sign_FEA through SIGN_Support and the custom table, and a SELECT DISTINCT
        /// that lists the legend's possible values. Any type that is not DateTime, numeric, bool or
        /// a LookupValue throws NotImplementedException.
        /// </summary>
        public static RSLegendFieldFlatModel ParseLegendFields(CustomColumn newCol, CustomFieldsDBSet custom)
        {
            var customInit = (EntityDBInitializer)custom.EntityInitializer; //avoids dupes
            var customTable = customInit.Table;
            var name = newCol.Attribute.Name;
            var shapeTable = "TTK_Sign_FEA";
            LegendFieldType legendFldTye;
            DRAROVELFieldType drarovelType;
            int columns;
            int orderBy;
            string sqlMapLegend;
            string sqlMapValues;
            // Dates are grouped by year only. For a column InstallDate in table SignCustom, the
            // expression is YEAR(SignCustom.InstallDate). That expression serves both as
            // LegendValue and as the ordered Value list, which is declared Int with 9 columns.
            if (newCol.CustomType.ImitationType == typeof(DateTime))
            {
                legendFldTye = LegendFieldType.Gradient;
                drarovelType = DRAROVELFieldType.Int;
                columns = 9;
                orderBy = 0;
                var colEntYear = "YEAR(" + customInit.Table.Name + "." + newCol.Name + ")";
                var colValEntYear = colEntYear + " AS Value";
                var colValEntYearOrdrBy = "YEAR(" + customInit.Table.Name + "." + newCol.Name + ")";

                sqlMapLegend = "UPDATE shp SET shp.LegendValue=" + colEntYear + " FROM RSUser." + shapeTable + " shp " + Environment.NewLine;
                sqlMapLegend += "INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID" + Environment.NewLine;
                sqlMapLegend += "INNER JOIN dbo." + customTable.Name + " ON s.ID=dbo." + customTable.Name + ".ID" + Environment.NewLine;

                sqlMapValues = @"SELECT DISTINCT " + colValEntYear + @" FROM dbo.SIGN_Support s 
                              INNER JOIN dbo." + customTable.Name + @" ON s.ID=dbo." + customTable.Name + @".ID 
                             ORDER BY " + colValEntYearOrdrBy;
            }
            else if (newCol.CustomType.ImitationType.IsNumeric() || newCol.CustomType.ImitationType == typeof(bool))
            {
                legendFldTye = LegendFieldType.Gradient;
                drarovelType = DRAROVELFieldType.Float;
                columns = 9;
                orderBy = 0;
                var colEntYear = customInit.Table.Name + "." + newCol.Name;
                var colValEntYear = customInit.Table.Name + "." + newCol.Name + " AS ValueDescription, CAST(" + customInit.Table.Name + "." + newCol.Name + " AS DECIMAL(8,3)) AS Value";
                var colValEntYearOrdrBy = "ValueDescription";

                sqlMapLegend = "UPDATE shp SET shp.LegendValue=" + colEntYear + " FROM RSUser." + shapeTable + " shp ";
                sqlMapLegend += "INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID" + Environment.NewLine;
                sqlMapLegend += "INNER JOIN dbo." + customTable.Name + " ON s.ID=dbo." + customTable.Name + ".ID" + Environment.NewLine;

                sqlMapValues = @"SELECT DISTINCT " + colValEntYear + @" FROM dbo.SIGN_Support s 
                              INNER JOIN dbo." + customTable.Name + @" ON s.ID=dbo." + customTable.Name + @".ID 
                             ORDER BY " + colValEntYearOrdrBy;
            }
            else if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(newCol.CustomType.ImitationType))
            {
                var lookUpInit = (EntityDBInitializer)(custom.LookupInitializer(newCol));
                var customTableIdCol = lookUpInit.Table.Name + ".ID";
                var colValEntYear = lookUpInit.Table.Name + ".Description AS ValueDescription, " + lookUpInit.Table.Name + ".ID AS Value";
                var colValEntYearOrdrBy = lookUpInit.Table.Name + ".Description";

                legendFldTye = LegendFieldType.Gradient;
                drarovelType = DRAROVELFieldType.Float;
                columns = 225;
                orderBy = 0;
                sqlMapLegend = "UPDATE shp SET shp.LegendValue=" + customTableIdCol + " FROM RSUser." + shapeTable + " shp ";
                sqlMapLegend += "INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID" + Environment.NewLine;
                sqlMapLegend += "INNER JOIN dbo." + customTable.Name + " ON s.ID=dbo." + customTable.Name + ".ID" + Environment.NewLine;
                sqlMapLegend += "INNER JOIN " + lookUpInit.Table.Schema + "." + lookUpInit.Table.Name + @" 
                                    ON " + lookUpInit.Table.Schema + "." + lookUpInit.Table.Name + ".ID=dbo." + customTable.Name + "." + newCol.Name + Environment.NewLine;
                sqlMapValues = @"SELECT DISTINCT " + colValEntYear + @" FROM dbo.SIGN_Support s 
                              INNER JOIN dbo." + customTable.Name + @" ON s.ID=dbo." + customTable.Name + @".ID 
                              INNER JOIN " + lookUpInit.Table.Schema + "." + lookUpInit.Table.Name + " ON " + lookUpInit.Table.Schema + "." + lookUpInit.Table.Name + @".ID=dbo." + customTable.Name + "." + newCol.Name + @"
                             ORDER BY " + colValEntYearOrdrBy;
            }
            else
                throw new NotImplementedException();

            // The model is registered under the sign layer's ID. It uses the attribute name as its
            // field name and DisplayName as its label.
            var legendModel = new RSLegendFieldFlatModel(RoadsoftLayerType.Sign.ID, name, newCol.DisplayName, legendFldTye, sqlMapLegend, sqlMapValues, drarovelType, columns, orderBy);
            return legendModel;
        }

        /// <summary>
        /// Builds one filter-field model for a custom column. The model goes in the "Custom
        /// -Support" display group when isSupport is set and in "Custom -Sign" otherwise. Format,
        /// type, column width and operators come from extension methods on the attribute type and
        /// the imitation type.
        /// </summary>
        public static RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField ParseFilterField(CustomColumn newCol, CustomFieldsDBSet custom, bool isSupport)
        {


            var customInit = (EntityDBInitializer)custom.EntityInitializer; //avoids dupes
            var table = customInit.Table.Name;
            var displayGroup = "Custom -Sign";
            if (isSupport)
                displayGroup = "Custom -Support";

            FilterFieldFormat format = newCol.Attribute.Type.GetFilterFieldFormat();

            FilterFieldType filterType;
            byte columns;
            // GetFilterFieldType also returns the column width through columns. The bool case
            // below overrides that width.
            filterType = newCol.CustomType.ImitationType.GetFilterFieldType(format, out columns);

            // Operators are built here from the attribute's format, before the lookup case below
            // switches the format to Text. A lookup field therefore keeps operators chosen for its
            // attribute's format.
            var fltrOps = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldOperators(format, filterType);

            //limitToList
            var limitToList = false;
            // Bool and lookup values come from a fixed set, so the filter restricts input to the
            // listed values.
            if (newCol.CustomType.ImitationType == typeof(bool) || newCol.CustomType.ImitationType.IsLookupValue())
            {
                limitToList = true;
            }
            //allowMultipleValues
            var allowMultipleValues = true;
            // A bool filter takes a single value and gets width 2, replacing whatever
            // GetFilterFieldType returned.
            if (newCol.CustomType.ImitationType == typeof(bool))
            {
                allowMultipleValues = false;
                columns = 2;
            }

            var fieldName = newCol.Name;
            string recordSource;
            // For lookup columns, the filter points at the lookup table's Description column
            // instead of the custom table's column. Its record source is built from the column and
            // the custom initializer, and the extra ColumnAttribute output is discarded.
            if (newCol.CustomType.Type == CustomFieldTypes.Lookup)
            {
                table = ((EntityDBInitializer)custom.LookupInitializer(newCol)).Table.Name;
                fieldName = "Description";
                format = FilterFieldFormat.Text; //need text so will be displayed using lookup logic
                ColumnAttribute _;
                recordSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldLookupRecordSource(newCol, customInit, out _);
            }
            else
            {
                // Other types take their values from the custom-table column named by the
                // attribute.
                recordSource = RoadsoftDBSetFilterLegendLabelExtensions.BuildFilterFieldRecordSource(customInit.Table, newCol.Attribute);
            }
            var filterModel = new RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField(
                fieldName,
                table,
                newCol.DisplayName,
                filterType,
                format,
                columns,
                limitToList,
                allowMultipleValues,
                fltrOps,
                displayGroup,
                recordSource,
                true // all custom filter fields, don't cache...so they will always get current values
                );

            return filterModel;
        }

    }
}
