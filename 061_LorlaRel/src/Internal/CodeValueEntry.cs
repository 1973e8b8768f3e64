using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Code and value pair with a name.
  /// </summary>
  internal struct CodeValueEntry
  {
    internal int Code;

    internal int Value;

    internal string Name;
  } // end of class CodeValueEntry
} // end of namespace Internal
