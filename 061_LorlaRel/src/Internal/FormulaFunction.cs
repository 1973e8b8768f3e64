using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Formula callback; _count gives how many entries of _arg are in use and may be smaller than the
  /// array length.
  /// </summary>
  internal delegate object FormulaFunction(object[] _arg, int _count);
} // end of namespace Internal
