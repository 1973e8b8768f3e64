/*
 * An attribute giving a property's field type, width, decimal count and index flag, which can be
 * converted to a ShapeFieldLookupValue.
 */
#region Using Directives

using System;
using System.IO;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

#endregion

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [AttributeUsage(AttributeTargets.Property)]
    [PublicAPI]
    public sealed class ShapeFieldAttribute : Attribute
    {
        public string PropertyName { get; }
        public int Width { get; }
        public int Decimal { get; }
        public DRAROVELFieldType FieldType { get; }
        public bool Indexed { get; }

        /// <summary>
        /// CallerMemberName fills propertyName with the name of the property the attribute is
        /// applied to. Only an explicit null reaches the throw, and by then the other values are
        /// already set.
        /// </summary>
        public ShapeFieldAttribute(DRAROVELFieldType fieldType, int width, int dec, bool indexed, [CallerMemberName] string propertyName = null)
        {
            Width = width;
            Decimal = dec;
            Indexed = indexed;
            FieldType = fieldType;
            PropertyName = propertyName;
            if (propertyName == null)
                throw new InvalidDataException();
        }

        public ShapeFieldLookupValue ToLookupValue()
        {
            // FieldType is passed as its short value.
            return new ShapeFieldLookupValue(PropertyName, (short)FieldType, Width, Decimal, Indexed);
        }
    }
}
