using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Tag directory entry: Id, data type, Count values, and an Offset to the data.
  /// </summary>
  internal struct TagEntry
  {
    internal int Id;

    internal ushort DataType;

    internal mF2 Data;

    internal int Count;

    internal int Offset;
  } // end of class TagEntry
} // end of namespace Internal
