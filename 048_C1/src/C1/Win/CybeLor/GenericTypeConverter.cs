using System;
using System.ComponentModel;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Use this class to help preserve objects for serialization.
	/// </summary>
	public class GenericTypeConverter : ExpandableObjectConverter  {
		/// <summary>
		/// Standard test for converting from string to object.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			// We only support conversion to compiled code (not string)
			if(sourceType == typeof(string))
				return false;
			return base.CanConvertFrom(context, sourceType);
		}
		/// <summary>
		/// Standard test for converting from object to string.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type) {
			if(type == typeof(string))
				return false;
			return base.CanConvertTo(context, type);
		}
	}
}
