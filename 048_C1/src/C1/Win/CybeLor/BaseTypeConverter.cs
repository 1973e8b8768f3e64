using System;
using System.Globalization;
using System.ComponentModel;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Use this class to help preserve strings for serialization.
	/// </summary>
	public abstract class BaseTypeConverter : TypeConverter
	{
		/// <summary>
		/// Convert from a string to an object.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		protected abstract object ObjFromString(string str);

		/// <summary>
		/// Convert from an object to a string.
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		protected abstract string StringFromObj(object o);

		/// <summary>
		/// Standard conversion test from string to object.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Strings are always accepted, so the designer can keep values as text.
			if(sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Standard conversion test from object to string.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if(type == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, type);
		}

		/// <summary>
		/// Convert to object from string.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			// accept an object of anytype if it's a string
			if(value is string) {
				return this.ObjFromString((string)value);
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Convert a string from an object.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type)
		{
			// if the destination type is a string, let it have it's way with it
			if(type == typeof(string)) {
				return this.StringFromObj(value);
			}
			// else, let the base have it's way
			return base.ConvertTo(context, culture, value, type);
		}
	}
}
