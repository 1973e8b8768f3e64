/*
 * Base for converters that turn objects to and from strings. CanConvertFrom and CanConvertTo
 * accept string on top of whatever TypeConverter allows. ConvertFrom and ConvertTo send string
 * cases to the two abstract hooks that a subclass fills in, and fall back to the base for any
 * other type.
 */
namespace C1.Win.GaldaTia
{
    public abstract class BaseTypeConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type type)
        {
            return type == typeof(string) || base.CanConvertTo(context, type);
        }

        /// <summary>
        /// Receives every string that ConvertFrom is given, including an empty one, and its result
        /// is returned unchanged.
        /// </summary>
        protected abstract object ObjFromString(string str);

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                return this.ObjFromString((string)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        protected abstract string StringFromObj(object o);

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type type)
        {
            if (type == typeof(string))
            {
                return this.StringFromObj(value);
            }
            return base.ConvertTo(context, culture, value, type);
        }
    }
}
