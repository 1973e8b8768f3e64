/*
 * Lets designer serialization turn a ColorStop into an InstanceDescriptor that recreates it by
 * calling the public ColorStop(Color, float) constructor with the stop's current Color and
 * Position. Every other conversion, and any case where that constructor cannot be found, goes to
 * the base TypeConverter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;

#nullable disable
internal class ColorStopConverter : TypeConverter
{
  public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
  {
    // Adds InstanceDescriptor to the targets the base converter already supports.
    return destinationType == typeof (InstanceDescriptor) || base.CanConvertTo(context, destinationType);
  }

  public override object ConvertTo(
    ITypeDescriptorContext context,
    CultureInfo culture,
    object value,
    Type destinationType)
  {
    if (destinationType == (Type) null)
      throw new ArgumentNullException(nameof (destinationType));
    if (destinationType == typeof (InstanceDescriptor) && value is ColorStop)
    {
      ColorStop colorStop = (ColorStop) value;
      Type[] types = (Type[]) null;
      MemberInfo member = (MemberInfo) null;
      object[] arguments = (object[]) null;
      types = new Type[2]
      {
        typeof (Color),
        typeof (float)
      };
      // GetConstructor returns null if no public constructor has exactly these parameter types;
      // the code then falls through to the base converter.
      member = (MemberInfo) typeof (ColorStop).GetConstructor(types);
      // Argument order must match the (Color, float) parameter order used to find the constructor.
      arguments = new object[2]
      {
        (object) colorStop.Color,
        (object) colorStop.Position
      };
      if (member != (MemberInfo) null)
        return (object) new InstanceDescriptor(member, (ICollection) arguments);
    }
    return base.ConvertTo(context, culture, value, destinationType);
  }
}
