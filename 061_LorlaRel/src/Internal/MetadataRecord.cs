using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Descriptive metadata kept as text; Date is a string, not a parsed date.
  /// </summary>
  internal struct MetadataRecord
  {
    internal string Title;

    internal string Author;

    internal string Description;

    internal string Software;

    internal string Date;

    internal string Copyright;

    internal string Comment;

    internal string Units;

    internal string Format;
  } // end of class MetadataRecord
} // end of namespace Internal
