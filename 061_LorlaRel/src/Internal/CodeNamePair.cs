using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Pairs a numeric code with its name.
  /// </summary>
  internal struct CodeNamePair
  {
    internal int Code;

    internal string Name;
  } // end of class CodeNamePair
} // end of namespace Internal
