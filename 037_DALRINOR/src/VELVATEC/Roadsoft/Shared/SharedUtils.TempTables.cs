using System;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// True when the temporary table (a #name, bracketed or not) exists for the transaction's
        /// connection.
        /// </summary>
        public static bool TempTableExists(DbTransaction trans, string tableName)
        {
            object id = DALUtils.Inline.GetScalar(trans, "SELECT OBJECT_ID(@TableName)", "@TableName", "tempdb.." + tableName);
            return id != null && id != DBNull.Value;
        }

        /// <summary>
        /// True when the temporary table exists for the transaction's connection and has the column.
        /// </summary>
        public static bool TempTableColumnsExists(DbTransaction trans, string tableName, string columnName)
        {
            object found = DALUtils.Inline.GetScalar(trans,
                "SELECT COUNT(*) FROM tempdb.sys.columns WHERE object_id = OBJECT_ID(@TableName) AND name = @ColumnName",
                "@TableName", "tempdb.." + tableName, "@ColumnName", columnName);
            return found != null && found != DBNull.Value && System.Convert.ToInt32(found) > 0;
        }

        /// <summary>
        /// The label (its DisplayName, else its name) and the name of the property that the
        /// expression reads, as the property grid shows and binds it.
        /// </summary>
        public static void SmartPropertyGridInformation<T>(out string displayName, out string propertyName, Expression<Func<T>> property)
        {
            Expression body = property.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            MemberInfo member = ((MemberExpression)body).Member;
            propertyName = member.Name;
            displayName = member.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? member.Name;
        }

        /// <summary>
        /// The module that the layer belongs to; Unspecified when no module has the layer.
        /// </summary>
        public static RoadsoftModuleType GetModule(this RoadsoftLayerType layer)
        {
            return RoadsoftModuleType.Modules.FirstOrDefault(module => module.LayerID == layer.ID) ?? RoadsoftModuleType.Unspecified;
        }

        /// <summary>
        /// The layer named by the Layer attribute on the enum member; Unknown when it has none.
        /// </summary>
        public static RoadsoftLayerType GetRoadsoftLayerType(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<RoadsoftModuleTypeLookup.LayerAttribute>();
            return attribute == null ? RoadsoftLayerType.Unknown : (RoadsoftLayerType)(int)attribute.Layer;
        }

        /// <summary>The Description of the enum member, else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            return PortableUtils.GetEnumDescription(value);
        }
    }
}
