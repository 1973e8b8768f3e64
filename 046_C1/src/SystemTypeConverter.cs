/*
 * Offers a fixed list of primitive CLR types as standard values through TypeListConverter, and
 * converts between a Type and a short name. Going out, the text up to and including the first dot
 * is cut off. Coming in, a name without a dot is prefixed with "System." and resolved by
 * Type.GetType.
 */
using System;

using System.ComponentModel;
using System.Globalization;

internal class SystemTypeConverter : TypeListConverter
{
    private static System.Type[] SupportedTypes = new System.Type[14]
    {
        typeof(string),
        typeof(DateTime),
        typeof(decimal),
        typeof(int),
        typeof(double),
        typeof(bool),
        typeof(byte),
        typeof(char),
        typeof(short),
        typeof(long),
        typeof(float),
        typeof(ushort),
        typeof(uint),
        typeof(ulong)
    };

    public SystemTypeConverter()
        : base(SupportedTypes)
    {
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
    {
        if (sourceType == typeof(string))
        {
            return true;
        }
        return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            // A null value is shown as Object, the short name of typeof(object).
            if (value == null)
            {
                value = typeof(object);
            }
            string name = value.ToString();
            // Only the first segment is removed: System.Int32 becomes Int32, but
            // System.Collections.ArrayList becomes Collections.ArrayList.
            int index = name.IndexOf('.');
            if (index > -1)
            {
                name = name.Substring(index + 1);
            }
            return name;
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value is string)
        {
            string name = (string)value;
            // Int32 becomes System.Int32 and resolves to int; a name that Type.GetType cannot find
            // yields null rather than an exception.
            if (name.IndexOf('.') < 0)
            {
                name = "System." + name;
            }
            return System.Type.GetType(name);
        }
        return base.ConvertFrom(context, culture, value);
    }
}
