using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Key and value text pair.
  /// </summary>
  internal struct KeyValueEntry
  {
    public string Key;
    public string Value;
  } // end of class KeyValueEntry
} // end of namespace Internal
