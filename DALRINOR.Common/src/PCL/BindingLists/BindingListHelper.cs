using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Common.PCL.BindingLists
{
	/// <summary>
	/// Builds the key/value lists that combo boxes bind to (DisplayMember "Key", ValueMember "Value").
	/// </summary>
	public static partial class BindingListHelper
	{
		/// <summary>
		/// One pair per item: the key is the item's <paramref name="keyProperty"/>, the value its
		/// <paramref name="valueProperty"/>, both read by name.
		/// </summary>
		public static BindingList<KeyValuePair<TKey, TValue>> GenerateBindableList<T, TKey, TValue>(IEnumerable<T> items, string keyProperty, string valueProperty)
		{
			PropertyInfo key = typeof(T).GetProperty(keyProperty);
			PropertyInfo value = typeof(T).GetProperty(valueProperty);
			return new BindingList<KeyValuePair<TKey, TValue>>(items
				.Select(item => new KeyValuePair<TKey, TValue>((TKey)key.GetValue(item, null), (TValue)value.GetValue(item, null)))
				.ToList());
		}
	}
}
