using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Small helpers on strings, sequences, types and properties.
	/// </summary>
	public static class ObjectExtensions
	{
		/// <summary>The exception's type and message, then those of each inner exception, one a line.</summary>
		public static string ToHumanReadableString(this Exception exception)
		{
			var text = new StringBuilder();
			for (Exception e = exception; e != null; e = e.InnerException)
			{
				if (text.Length > 0)
				{
					text.AppendLine().Append("  inner: ");
				}

				text.Append(e.GetType().Name).Append(": ").Append(e.Message);
			}

			return text.ToString();
		}

		/// <summary>The same moment with the milliseconds (and finer ticks) dropped.</summary>
		public static DateTime RemoveMilliseconds(this DateTime value) => new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond, value.Kind);

		public static bool IsEmpty(this IEnumerable source)
		{
			if (source is ICollection collection)
			{
				return collection.Count == 0;
			}

			IEnumerator e = source.GetEnumerator();
			return !e.MoveNext();
		}

		/// <summary>The largest value, or 0 for an empty sequence.</summary>
		public static int MaxOrDefault(this IEnumerable<int> source) => source.DefaultIfEmpty(0).Max();

		/// <summary>The largest selected value, or 0 for an empty sequence.</summary>
		public static int MaxOrDefault<T>(this IEnumerable<T> source, Func<T, int> selector) => source.Select(selector).MaxOrDefault();

		/// <summary>ToString that gives "" for null.</summary>
		public static string ToSafeString(this object value) => value?.ToString() ?? string.Empty;

		/// <summary>The value read as a yes/no; null and DBNull read as false.</summary>
		public static bool ToBool(this object value) => value != null && !(value is DBNull) && Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);

		/// <summary>The value as T; null and DBNull give T's default.</summary>
		public static T ToValueOrDefault<T>(this object value)
		{
			if (value == null || value is DBNull)
			{
				return default(T);
			}

			if (value is T typed)
			{
				return typed;
			}

			Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return (T)(type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A name usable as a column or table name: letters, digits and underscores only, not
		/// starting with a digit.
		/// </summary>
		public static string ToDatabaseSafeName(this string value)
		{
			var sb = new StringBuilder();
			foreach (char c in value ?? string.Empty)
			{
				if (char.IsLetterOrDigit(c) || c == '_')
				{
					sb.Append(c);
				}
			}

			if (sb.Length > 0 && char.IsDigit(sb[0]))
			{
				sb.Insert(0, '_');
			}

			return sb.ToString();
		}

		public static bool IsNumeric(this Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return !type.IsEnum;
				default:
					return false;
			}
		}

		/// <summary>True when type derives from or implements baseOrInterface (an open generic matches any of its closings).</summary>
		public static bool IsImplementationOf(this Type type, Type baseOrInterface)
		{
			if (baseOrInterface == null || type == null)
			{
				return false;
			}

			if (!baseOrInterface.IsGenericTypeDefinition)
			{
				return type != baseOrInterface && baseOrInterface.IsAssignableFrom(type);
			}

			for (Type t = type; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == baseOrInterface)
				{
					return true;
				}
			}

			return type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == baseOrInterface);
		}

		/// <summary>Shown unless marked [Browsable(false)].</summary>
		public static bool IsBrowsable(this PropertyInfo property) => property.GetCustomAttribute<BrowsableAttribute>()?.Browsable ?? true;

		/// <summary>Read-only when it has no public setter or is marked read-only.</summary>
		public static bool IsReadOnly(this PropertyInfo property)
		{
			if (property.SetMethod == null || !property.SetMethod.IsPublic)
			{
				return true;
			}

			return (property.GetCustomAttribute<ReadOnlyAttribute>()?.IsReadOnly ?? false)
				|| (property.GetCustomAttribute<System.ComponentModel.ReadOnlyAttribute>()?.IsReadOnly ?? false);
		}

		/// <summary>The [DisplayName] or [Display(Name)] of the property, else its name.</summary>
		public static string DisplayName(this PropertyInfo property) =>
			property.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName
			?? property.GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>()?.GetName()
			?? property.Name;

		/// <summary>The [DisplayName] of the type, else its name.</summary>
		public static string DisplayName(this Type type) => type.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? type.Name;

		/// <summary>Whether the property takes part in the defaults of new records (not marked [ExcludeFromDefaults]).</summary>
		public static bool IsDefaultIncluded(this PropertyInfo property) => property.GetCustomAttribute<ExcludeFromDefaultsAttribute>() == null;

		/// <summary>Whether the property's values come from a list named by [LookupProperty].</summary>
		public static bool IsLookupValueProperty(this PropertyInfo property, out LookupPropertyAttribute attribute)
		{
			attribute = property.GetCustomAttribute<LookupPropertyAttribute>();
			return attribute != null;
		}

		/// <summary>
		/// Whether configurationType has a property holding the units of this property, named as
		/// the property followed by "Units".
		/// </summary>
		public static bool HasUnitsProperty(this PropertyInfo property, Type configurationType, out PropertyInfo unitsPropertyInfo)
		{
			unitsPropertyInfo = configurationType?.GetRuntimeProperty(property.Name + "Units");
			return unitsPropertyInfo != null;
		}

		/// <summary>
		/// The lookup properties of type whose [Parent] names this property (its units, say), in
		/// the order of their Parent index; the list is empty when it returns false.
		/// </summary>
		public static bool HasUnitProperties(this PropertyInfo property, Type type, out List<PropertyInfo> unitProperties)
		{
			unitProperties = type.GetRuntimeProperties()
				.Select(p => new { Property = p, Parent = p.GetCustomAttribute<DB.PCL.ParentAttribute>() })
				.Where(p => p.Parent != null && p.Parent.Parent == property.Name && p.Property.IsLookupValueProperty(out _))
				.OrderBy(p => p.Parent.Index)
				.Select(p => p.Property)
				.ToList();
			return unitProperties.Count > 0;
		}

		/// <summary>The kind of editor its [View] gives the property; Default without one.</summary>
		public static ViewType ViewType(this PropertyInfo property) => property.GetCustomAttribute<ViewAttribute>()?.Type ?? PCL.ViewType.Default;

		/// <summary>The property's place among its type's: [Display(Order)], else [View] Order, else 0.</summary>
		public static int Order(this PropertyInfo property) =>
			property.GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>()?.GetOrder()
			?? property.GetCustomAttribute<ViewAttribute>()?.Order
			?? 0;

		/// <summary>
		/// Short label, as for relationships: an [Abbreviation] wins; otherwise a display name
		/// longer than 4 characters is cut to 3 and a dot.
		/// </summary>
		public static string Abbreviation(this PropertyInfo property)
		{
			var abbreviation = property.GetCustomAttribute<DB.PCL.AbbreviationAttribute>();
			if (abbreviation != null)
				return abbreviation.Abbreviation;
			string name = property.DisplayName();
			return name.Length > 4 ? name.Substring(0, 3) + "." : name;
		}

		/// <summary>The [Description] of the property, else "".</summary>
		public static string Description(this PropertyInfo property) =>
			property.GetCustomAttribute<DescriptionAttribute>()?.Description ?? string.Empty;
	}
}
