using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The stored state of the sign and support records: their public writable values (custom
    /// fields and collections aside), read from a row by column name, kept as a copy and compared
    /// with it, so that a record knows whether it changed since it was read or saved and can go back.
    /// </summary>
    internal static class DetailsState
    {
        private static IEnumerable<PropertyInfo> Values(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                    && p.Name != "CustomFields" && p.Name != "Signs");

        /// <summary>Each non-null column of the row goes to the writable value of the same name.</summary>
        public static void Fill(object target, DataRow row)
        {
            foreach (PropertyInfo property in Values(target.GetType()))
            {
                if (!row.Table.Columns.Contains(property.Name) || row.IsNull(property.Name))
                    continue;
                object value = row[property.Name];
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type.IsInstanceOfType(value))
                    property.SetValue(target, value);
                else if (type.IsEnum)
                    property.SetValue(target, Enum.ToObject(type, Convert.ToInt64(value)));
                else if (typeof(IConvertible).IsAssignableFrom(type))
                    property.SetValue(target, Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture));
                else if (typeof(LookupValue).IsAssignableFrom(type) && value is IConvertible)
                    property.SetValue(target, LookupValueOf(type, property.Name, Convert.ToInt32(value)));
            }
        }

        /// <summary>
        /// The value with this code of the list that a lookup value of this type or name is chosen from (the
        /// maintenance activities and reasons, the sheeting types, the sign and support materials and types); a
        /// code the list lacks as a value of its own.
        /// </summary>
        private static LookupValue LookupValueOf(Type type, string name, int id)
        {
            IEnhancedLookup list;
            if (type == typeof(WorkTypeLookupValue))
                list = Lookups.WorkTypeLookup;
            else if (type == typeof(WorkReasonLookupValue))
                list = Lookups.WorkReasonLookup;
            else if (type == typeof(RetroTypeLookupValue))
                list = Lookups.RetroTypeLookup;
            else
            {
                switch (name)
                {
                    case "SubstrateMaterial": list = Lookups.SubstrateMaterialLookup; break;
                    case "BackgroundMaterial": list = Lookups.BackgroundMaterialLookup; break;
                    case "LegendMaterial": list = Lookups.LegendMaterialLookup; break;
                    case "Type": list = Lookups.SupportTypeLookup; break;
                    case "Material": list = Lookups.SupportMaterialLookup; break;
                    case "BaseType": list = Lookups.BaseTypeLookup; break;
                    case "LocaleType": list = Lookups.LocaleTypeLookup; break;
                    default: list = null; break;
                }
            }
            LookupValue value = list?.GetByID(id);
            if (value != null && type.IsInstanceOfType(value))
                return value;
            value = (LookupValue)Activator.CreateInstance(type);
            value.ID = id;
            return value;
        }

        public static void Copy(object from, object to)
        {
            foreach (PropertyInfo property in Values(to.GetType()))
                property.SetValue(to, property.GetValue(from));
        }

        public static bool Differs(object a, object b) =>
            Values(a.GetType()).Any(p => !Equals(p.GetValue(a), p.GetValue(b)));
    }
}
