using BranoMex.Elements.System;
using BranoMex.Elements.EUnit;
namespace Internal
{
  /// <summary>
  /// Parameterless callback.
  /// </summary>
  internal delegate void AfterHandler();
} // end of namespace Internal
