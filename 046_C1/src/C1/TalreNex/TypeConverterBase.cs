/*
 * Abstract TypeConverter that handles conversion to and from string and leaves the actual text
 * format to subclasses through ObjFromString and StringFromObj. Every other source or target type
 * goes to the base TypeConverter.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace C1.TalreNex
{
    internal abstract class TypeConverterBase : TypeConverter
    {
        #region base overridings --------------------------------------------
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom (context, sourceType);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type) 
		{
			if (type == typeof(string)) 
				return true;
			return base.CanConvertTo (context, type);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
                // The culture argument is not passed on, so ObjFromString parses the same way
                // whatever culture is given.
                return ObjFromString(context, (string)value);
			}
			return base.ConvertFrom (context, culture, value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type)
		{
			// A null value is not passed to StringFromObj. The base TypeConverter handles it,
			// which yields an empty string for a string target.
			if (type == typeof(string) && value != null)
			{
                return StringFromObj(context, value);
            }
			return base.ConvertTo (context, culture, value, type);
        }
        #endregion
        #region abstract members
        protected abstract object ObjFromString(ITypeDescriptorContext context, String str);
        protected abstract String StringFromObj(ITypeDescriptorContext context, object o);
        #endregion
    }
}
