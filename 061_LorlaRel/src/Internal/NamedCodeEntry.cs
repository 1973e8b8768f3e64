using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Name, code and description entry.
  /// </summary>
  internal struct NamedCodeEntry
  {
    internal string Name;

    internal int Code;

    internal string Description;
  } // end of class NamedCodeEntry
} // end of namespace Internal
