using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DALRINOR.Common.PCL.BindingLists
{
	public static partial class BindingListHelper
	{
		/// <summary>
		/// One pair per value of the enumeration, in declaration order: the key is the value's
		/// [Description] (else its name), the value the enum value itself.
		/// </summary>
		public static BindingList<KeyValuePair<string, T>> GenerateEnumerationDescriptionBindingList<T>() where T : struct
		{
			return new BindingList<KeyValuePair<string, T>>(Enum.GetValues(typeof(T)).Cast<T>()
				.Select(value => new KeyValuePair<string, T>(((Enum)(object)value).GetEnumDescription(), value))
				.ToList());
		}
	}
}
