using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Parameterless error callback.
  /// </summary>
  internal delegate void ErrorHandler();
} // end of namespace Internal
