using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Names the SQL (a stored procedure or a statement) that goes with an enum value; an empty string
    /// means the value needs no SQL.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class AssociatedSQLAttribute : Attribute
    {
        public AssociatedSQLAttribute(string sql)
        {
            SQL = sql;
        }

        public string SQL { get; }

        /// <summary>
        /// Maps each value of the enum <typeparamref name="T"/> that carries the attribute to its SQL.
        /// </summary>
        public static Dictionary<T, string> GetEnumAssociatedSQL<T>() where T : struct
        {
            var result = new Dictionary<T, string>();
            foreach (var field in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                var attribute = field.GetCustomAttributes(typeof(AssociatedSQLAttribute), false).Cast<AssociatedSQLAttribute>().FirstOrDefault();
                if (attribute != null)
                    result[(T)field.GetValue(null)] = attribute.SQL;
            }
            return result;
        }
    }
}
