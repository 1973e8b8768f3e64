using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk.Linq
{
    /// <summary>
    /// Typed reading of a shape's attribute fields.
    /// </summary>
    public static partial class LinqExtensionMethods
    {
        /// <summary>
        /// The field's value as <typeparamref name="T"/>; default(T) when the field holds null.
        /// </summary>
        public static T Field<T>(this DRAROVEL_Shape shape, string fieldName)
        {
            object value = shape.GetField(fieldName);
            if (value == null || value is DBNull) return default(T);
            if (value is T) return (T)value;
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
