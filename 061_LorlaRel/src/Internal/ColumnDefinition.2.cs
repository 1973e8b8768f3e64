/*
 * Plain struct of one column's index, name, type, caption, format, default, width, precision,
 * scale and description; a default instance holds null strings and zeros.
 */
using System;
using BranoMex.Elements.System;
namespace Internal
{
  internal struct ColumnDefinition
  {
    internal int Index;

    internal string Name;

    internal string TypeName;

    internal string Caption;

    internal string Format;

    internal string DefaultValue;

    internal int Width;

    internal int Precision;

    internal int Scale;

    internal string Description;
  } // end of class ColumnDefinition
} // end of namespace Internal
