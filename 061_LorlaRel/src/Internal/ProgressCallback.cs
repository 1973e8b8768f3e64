using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Progress callback: dfComplete runs from 0 to 1, and pProgressArg is an opaque user pointer
  /// passed back unchanged.
  /// </summary>
  internal delegate int ProgressCallback(double dfComplete, string pszMessage, nint pProgressArg);
} // end of namespace Internal
