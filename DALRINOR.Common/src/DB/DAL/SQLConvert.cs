using System;
using System.Data;
using System.Globalization;

namespace DALRINOR.Common.DB.PCL.DAL
{
	/// <summary>
	/// Turns a value read from a column into the .NET type of the property it fills.
	/// </summary>
	public static class SQLConvert
	{
		/// <summary>
		/// DBNull gives the type's default (null for reference and nullable types). Enums are
		/// read from their number or name, bools from bits or text, Guids from text; anything else
		/// goes through Convert.ChangeType with the invariant culture.
		/// </summary>
		public static object ToDotNet(object dbValue, SqlDbType columnType, Type targetType)
		{
			Type underlying = Nullable.GetUnderlyingType(targetType);
			bool nullable = underlying != null || !targetType.IsValueType;
			Type type = underlying ?? targetType;

			if (dbValue == null || dbValue is DBNull)
			{
				return nullable ? null : Activator.CreateInstance(type);
			}

			if (type.IsInstanceOfType(dbValue))
			{
				return dbValue;
			}

			if (type.IsEnum)
			{
				return dbValue is string name ? Enum.Parse(type, name, true) : Enum.ToObject(type, Convert.ToInt64(dbValue, CultureInfo.InvariantCulture));
			}

			if (type == typeof(bool) && dbValue is string text)
			{
				return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase);
			}

			if (type == typeof(Guid))
			{
				return dbValue is byte[] bytes ? new Guid(bytes) : Guid.Parse(dbValue.ToString());
			}

			if (type == typeof(string))
			{
				return Convert.ToString(dbValue, CultureInfo.InvariantCulture);
			}

			return Convert.ChangeType(dbValue, type, CultureInfo.InvariantCulture);
		}
	}
}
