using System;
using System.Linq;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Editing the values of an editable lookup list reached through its covariant interface.
	/// </summary>
	public static class EnhancedLookupExtensions
	{
		/// <summary>
		/// Stores the value through the list: a value the list holds (same ID) is updated, any other
		/// is created, and <paramref name="value"/> then is the created value (with its new ID).
		/// </summary>
		public static void CreateOrUpdate<T>(this IEnhancedLookup<T> lookup, ref T value) where T : EnhancedLookupValue
		{
			// The list is an EnhancedLookup of the value's own type, which the covariant interface hides.
			Type listType = lookup.GetType();
			Type baseType = listType;
			while (baseType != null && !(baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(EnhancedLookup<>)))
			{
				baseType = baseType.BaseType;
			}
			if (baseType == null)
			{
				throw new NotSupportedException(listType.Name + " is no editable lookup list.");
			}
			Type valueType = baseType.GetGenericArguments()[0];

			int id = value.ID;
			if (lookup.Any(v => v.ID == id))
			{
				listType.GetMethod("Update", new[] { valueType }).Invoke(lookup, new object[] { value });
				return;
			}
			var args = new object[] { value };
			listType.GetMethod("Create", new[] { valueType.MakeByRefType() }).Invoke(lookup, args);
			value = (T)args[0];
		}
	}
}
