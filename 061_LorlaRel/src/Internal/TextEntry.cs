using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Single text field; null is possible.
  /// </summary>
  internal struct TextEntry
  {
    internal string Text;
  } // end of class TextEntry
} // end of namespace Internal
