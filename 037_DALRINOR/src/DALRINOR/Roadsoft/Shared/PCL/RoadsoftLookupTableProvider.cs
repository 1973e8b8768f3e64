/*
 * Builds a lookup table attribute for a foreign property from the entity table name, an underscore
 * and the relationship name, so Sign and Material give Sign_Material. The result keeps the same
 * schema and editability and leaves out the custom field and settings tables.
 */
using DALRINOR.Common.DB.PCL;
using System;
using System.Reflection;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class RoadsoftLookupTableProvider : TableProvider<RoadsoftLookupTableProvider>
    {
        public override TableAttribute BuildTable(Type typeWherePropertyIsDefined, PropertyInfo propertyInfo)
        {
            TableAttribute baseTable = typeWherePropertyIsDefined.GetTypeInfo().GetCustomAttribute<TableAttribute>();
            ForeignAttribute fa = propertyInfo.GetCustomAttribute<ForeignAttribute>();

            String tableName = baseTable.Name + "_" + fa.RelationshipName;
            return new TableAttribute(tableName, baseTable.Schema) { IsDataCollectEditable = baseTable.IsDataCollectEditable, IncludeCustomFieldsTable = false, IncludeSettingsTable = false };
        }
    }
}
