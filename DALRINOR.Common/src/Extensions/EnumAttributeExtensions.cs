using System;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Reads attributes placed on enum members.
	/// </summary>
	public static class EnumAttributeExtensions
	{
		/// <summary>
		/// The attribute of type <typeparamref name="TAttribute"/> on the member of <paramref name="value"/>;
		/// null where the member has none or the value names no member.
		/// </summary>
		public static TAttribute GetEnumAttribute<TAttribute, TEnum>(this TEnum value)
			where TAttribute : Attribute
			where TEnum : struct
		{
			string name = Enum.GetName(typeof(TEnum), value);
			if (name == null)
				return null;

			return typeof(TEnum).GetField(name).GetCustomAttributes(typeof(TAttribute), false).OfType<TAttribute>().FirstOrDefault();
		}
	}
}
